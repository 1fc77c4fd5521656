/*
 * Pre-bout screen for the bout in CurMatchStatus. It lists both sides' names at the same positions
 * MatchResult uses and lets the player switch the control mode and choose whether to watch. An
 * unwatched bout loads MatchScene straight from Start. The watch choice is kept in a private flag
 * and only written to WatchMode when the start button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MatchStart : MonoBehaviour
{
    ///ユーザーが登録した選手
	private int[,] wrestler_id = new int[2,3];
    //レスラー名
    private string[] Wrestler = new string[24];
    //遷移先のWorldCanvas上のGWオブジェクト
    public GameObject[] wr_text = new GameObject[6];
    //マニュアル・オート選択ボタン
    public GameObject[] MMButton = new GameObject[2];
    public GameObject[] MMButtonText = new GameObject[2];
    //観戦・非観戦直接変更ボタン
    public GameObject WatchButtonText;
    private bool Watch =true;
    public GameObject AutoCover;

    // Start is called before the first frame update
    void Start()
    {
        if(MatchDayStatus.CurMatchStatus.WatchMode ==false){
            AutoCover.SetActive(true);
            SceneManager.LoadScene("MatchScene");
        }
        //直近の対戦結果を受け取って、レスラー名を用意して、対戦相手をプラチナム座標に配置
        TextAsset tex = Resources.Load("Text/Wrestlername", typeof(TextAsset)) as TextAsset;	
        // Each line of the text resource is one name, looked up below by the IDs in
        // setting_wrestler_id.
        this.Wrestler=tex.text.Split('\n');
        //Visual対策用ローカル変数
        for(int j=0;j<2;j++){
			for(int i=0;i<3;i++){
				wrestler_id[j,i] = MatchDayStatus.CurMatchStatus.setting_wrestler_id[j,i];
			}
		}
			
        //そうなんですよね...って事で配列を自由に参照するためのローカル変数を用意する君...
		for(int j=0;j<2;j++){
            int memnum=MatchDayStatus.CurMatchStatus.MatchType[j];
			//メイン選手である0のみです super,labの場合は最初からアクティブだった二人目三人目もアクティブに切り替える
			//ちなみに二人目三人目がメインだった場合はホーム側の一人目のみそのままでその代わり二三も当然アクティブへ
			for(int i=0;i<memnum;i++){
                // Slots j*3 to j*3+2 belong to side j, and only the first MatchType[j] of them are
                // activated and named.
                wr_text[j*3+i].SetActive(true);
                wr_text[j*3+i].GetComponent<Text>().text = Wrestler[wrestler_id[j,i]];
            }
            Vector3 pos;
			//座標変更
			if(MatchDayStatus.CurMatchStatus.MatchType[j] ==1){	//一人だけ
				Transform obj_pos = wr_text[j*3].GetComponent<Transform>();
				pos = obj_pos.localPosition;
				// Same layout as the result screen. One name per side goes at 120 or -120; two go
				// at 145/95 and -95/-145; three go at 170/120/70 and -70/-120/-170.
				pos.y =120f-80f*j*3f;
				obj_pos.localPosition = pos;
			}
			else if(MatchDayStatus.CurMatchStatus.MatchType[j] ==2){	//二人
				for(int i=0;i<2;i++){
					Transform obj_pos = wr_text[j*3+i].GetComponent<Transform>();
					pos = obj_pos.localPosition;
					if(j ==0){
						pos.y =145f-50f*(j*3+i);
					}
					else{
						pos.y =55f-50f*(j*3+i);
					}
					obj_pos.localPosition = pos;
				}
			}
			else if(MatchDayStatus.CurMatchStatus.MatchType[j] ==3){	//トリプルス
				for(int i=0;i<3;i++){
					Transform obj_pos = wr_text[j*3+i].GetComponent<Transform>();
					pos = obj_pos.localPosition;
					if(j ==0){
						pos.y =170f-50f*(j*3+i);
					}
					else{
						pos.y =80f-50f*(j*3+i);
					}
					obj_pos.localPosition = pos;
				}
			}
		}
        //マニュアルオートボタンのテキスト変更
        if(MatchDayStatus.CurMatchStatus.WatchMode ==true){
            MMButton[0].SetActive(true);
            MMButTextChange(0);
        }
        else{
            for(int i=0;i<2;i++){
			    MMButton[i].SetActive(false);
		    }
        }
        return;
    }

    // Update is called once per frame
    void Update()
    {
        return;
    }
    public void PushMatchstartButton(){
        // Watch starts true, so starting without touching the watch button sets WatchMode to true.
        MatchDayStatus.CurMatchStatus.WatchMode = Watch;
        SceneManager.LoadScene("MatchScene");        
    }

    //マッチモードボタン
    public void PushMatchModeButton(int i){
        //数値確認
        if(MatchDayStatus.CurMatchStatus.MatchMode[i] ==(int)Mode.Manual){
            //マニュアルの場合
            MatchDayStatus.CurMatchStatus.MatchMode[i] =(int)Mode.Auto;
            MMButTextChange(i);
        }
        else{
             //オートの場合
            MatchDayStatus.CurMatchStatus.MatchMode[i] =(int)Mode.Manual;
            MMButTextChange(i);
        }
    }

    /// <summary>
    /// Labels button si from MatchMode[si] alone: Mode.Manual shows the manual label and any other
    /// value the auto label. PushMatchModeButton flips the mode between Manual and Auto and calls
    /// this after each change.
    /// </summary>
    public void MMButTextChange(int si){
        if(MatchDayStatus.CurMatchStatus.MatchMode[si] ==(int)Mode.Manual){
            MMButtonText[si].GetComponent<Text>().text = "マニュアル";
        }
        else{
            MMButtonText[si].GetComponent<Text>().text = "オート";
        }
    }

    //観戦変更ボタン
    public void PushWatchButton(){
        // The flag becomes the bout's WatchMode when the bout starts.
        if(Watch ==true){
            Watch =false;
            WatchButtonText.GetComponent<Text>().text = "非観戦";
        }
        else{
            Watch =true;
            WatchButtonText.GetComponent<Text>().text = "観戦";
        }
    }

}
