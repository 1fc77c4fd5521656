using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The title menu: each button sets GameControl.Game and loads the matching setup or story scene.
/// </summary>
public class TitleManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //ゲームの種類算出ID
        //０：未選択状態（TOPに遷移するときに再び０になる）
        //１：展示試合
        //２：トーナメント
        //３：リーグ戦
        // ４：ストーリー
        GameControl.Game = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PushExhibisionButton()
    {
        //展示試合
        GameControl.Game = 1;
        SceneManager.LoadScene("ExhibisionSelect");
    }

    public void PushTournamentButton()
    {
        //トーナメント
        GameControl.Game = 2;
        SceneManager.LoadScene("TournamentSet");
        
    }


    public void PushLeagueButton()
    {
        //リーグ戦
        GameControl.Game = 3;
        SceneManager.LoadScene("TournamentSet");
    }

    public void PushGrowUpDemoButton()
    {
        //レスラー育成デモ
        SceneManager.LoadScene("GrowUpWrestler");
    }

    public void PushStoryStartButton()
    {
        //ストーリーモード
        GameControl.Game = 4;
        // ストーリーモード試合開始
        NovelControl.StoryNo = 1;
        // キャストはストーリーのDF行で最初から数え直す
        NovelControl.GrowCast = 0;
        SceneManager.LoadScene("NovelPart");
        
    }

    public void PushShowProfileButton()
    {
        SceneManager.LoadScene("ShowProfile");
    }
}
