/*
 * Runs story mode as a scripted visual novel. Start loads the story file chosen by
 * NovelControl.StoryNo and steps through its comma-separated lines until one needs the player,
 * with LineNum as the cursor. Choice buttons move the cursor and resume the same loop. Match and
 * growth lines write the shared static state in MatchDayStatus and NovelControl and load another
 * scene. When this scene opens again after a match, Start turns the result into the next story
 * number through the stored branch targets.
 */
using System.Linq;
using System.IO;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NovelPart : MonoBehaviour
{
    //操作ボタン
    public GameObject MainButton;    
    /// <summary>
    /// Portrait slots; PR and PD lines index them by their second field, so that value must be 0 to
    /// 2.
    /// </summary>
    public GameObject[] CharaImage = new GameObject[3];
    //行動ボタン群

    public GameObject[] ActionButton = new GameObject[3];
    //選択肢ボタン
    public GameObject[] SelectButton = new GameObject[3];
    public GameObject[] SelectText = new GameObject[3];
    public string[] StoryLine = new string[1000];
    /// <summary>
    /// Line numbers the three choice buttons jump to, filled by an SB line and read by
    /// PushSelectButton.
    /// </summary>
    public int[] SelectJump = new int[3];
    /// <summary>
    /// SpeakerLog and MainLog hold one entry per shown TX line at index LogNum, up to their 1000
    /// entries.
    /// </summary>
    public string[] SpeakerLog = new string[1000];
    public string[] MainLog = new string[1000];
    //表示オブジェクトのセット
    public GameObject BackImage;
    public GameObject MainText;
    public GameObject SpeakerText;

    public int StoryNumber;
    /// <summary>
    /// Index in StoryLine of the next script line to run.
    /// </summary>
    public int LineNum;
    public int LogNum;

    /// <summary>
    /// Lines of the wrestler data file last read by SetWrestlerText; the split replaces this
    /// initial array.
    /// </summary>
    public string[] WrDefault = new string[24];

    /// <summary>
    /// Loads the move definitions into MatchControl.MvDefault, one entry per line, so they are in
    /// place before this scene loads a match.
    /// </summary>
    public void SetMoveTextData()
    {
        TextAsset textAsset;
        textAsset = Resources.Load("Text/MoveSet", typeof(TextAsset)) as TextAsset;
        MatchControl.MvDefault = textAsset.text.Split('\n');
    }

    // Start is called before the first frame update
    void Start()
    {
        SetMoveTextData();
        //試合の結果遷移のためのデータの更新
        if (NovelControl.Aftermatch)
        {
            // After a match, winside picks Branch[0] or Branch[1], stored by the MA line, as the
            // story to load; e.g. winside 1 with Branch {40, 55} loads story 55. Clearing the flag
            // keeps a later plain visit from redoing this.
            NovelControl.MatchResult = MatchDayStatus.TodayMatch[0].winside;
            NovelControl.StoryNo = NovelControl.Branch[NovelControl.MatchResult];
            NovelControl.Aftermatch = false;
        }

        //ノベルパートの初期設定

        //レスラーの体力回復
        for (int i = 0; i < NovelControl.GrowCast; i++)
        {
            // Restores HP and stamina for cast slots 0 to GrowCast-1; GrowCast rises once per DF
            // line.
            NovelControl.MainCast[i].RecoverHP(false);
            NovelControl.MainCast[i].RecovSta();
        }

        //ストーリー本体のロード
        StoryNumber = NovelControl.StoryNo;
        // The story file is Text/Story/<number>; each line is one command whose fields are split
        // by commas.
        TextAsset text = Resources.Load("Text/Story/" + StoryNumber, typeof(TextAsset)) as TextAsset;
        StoryLine = text.text.Split('\n');

        //最初のメインボタンから開始
        PushMainButton();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //最重要部分であり実質フレームワークである、ほぼフォーマットを読み込んで処理する。
    public string[] LineStr = new string[30];
    /// <summary>
    /// Runs script lines until one needs the player: TX, SB, MA, GR, TS, an unknown tag, or a
    /// trailing "N" on BG, PR or PD stops the loop. A "?" line is passed over.
    /// </summary>
    public void PushMainButton()
    {
        bool LineControlActive = true;
        while (LineControlActive)
        {
            // Field 0 is the tag and the rest are its arguments. LineStr is a field so
            // SetMatchData can read the MA line's arguments.
            LineStr = StoryLine[LineNum].Split(',');

            // BG,<image>,<flag>: sets the background from Image/Novel/Back; a flag of N stops
            // here, any other value goes straight on.
            if (LineStr[0] == "BG")
            {
                string Link;
                Link = "Image/Novel/Back/" + LineStr[1];
                BackImage.GetComponent<Image>().sprite = Resources.Load(Link, typeof(Sprite)) as Sprite;
                LineNum++;
                if(LineStr[2] == "N")
                {
                    LineControlActive = false;
                }
                
            }
            else if (LineStr[0] == "PR")
            {
                // PR,<slot>,<image>,<flag>: shows a portrait from Image/Novel/People in the given
                // slot.
                int Cno = int.Parse(LineStr[1]);
                string Link;
                Link = "Image/Novel/People/" + LineStr[2];
                Debug.Log(Link);
                Sprite st;
                st = Resources.Load(Link, typeof(Sprite)) as Sprite;
                CharaImage[Cno].SetActive(true);                    
                CharaImage[Cno].GetComponent<Image>().sprite = st;
                LineNum++;
                if (LineStr[3] == "N")
                {
                    LineControlActive = false;
                }
            }
            else if (LineStr[0] == "PD")
            {
                // PD,<slot>,<flag>: hides the portrait in that slot.
                int Cno = int.Parse(LineStr[1]);
                CharaImage[Cno].SetActive(false);
                LineNum++;
                if (LineStr[2] == "N")
                {
                    LineControlActive = false;
                }
            }
            else if (LineStr[0] == "SB")
            {
                //選択肢の表示
                MainButton.SetActive(false);
                // SB,<count>,<jump1>,<text1>,<jump2>,<text2>,<jump3>,<text3>: count 1, 2 or 3
                // shows that many buttons. LineNum is not advanced because the chosen button sets
                // it, and the main button is hidden so only a choice can continue.
                SelectButton[0].SetActive(true);
                SelectJump[0] = int.Parse(LineStr[2]);
                SelectText[0].GetComponent<Text>().text = LineStr[3];
                if(int.Parse(LineStr[1]) >= 2)
                {
                    SelectButton[1].SetActive(true);
                    SelectJump[1] = int.Parse(LineStr[4]);
                    SelectText[1].GetComponent<Text>().text = LineStr[5];
                }
                if (int.Parse(LineStr[1]) == 3)
                {
                    SelectButton[2].SetActive(true);
                    SelectJump[2] = int.Parse(LineStr[6]);
                    SelectText[2].GetComponent<Text>().text = LineStr[7];
                }
                LineControlActive = false;
            }
            else if (LineStr[0] == "MU")
            {
                // MU lines are passed over without stopping.
                LineNum++;
                //ヤメ
            }
            else if (LineStr[0] == "TX")
            {
                // TX,<speaker>,<line1>,<line2>,<line3>: empty second or third lines are left out,
                // so fields "A,Hi,," show only "Hi". The line needs all five fields.
                SpeakerText.GetComponent<Text>().text = LineStr[1];
                string Mt;
                Mt = LineStr[2];
                if (LineStr[3] != "")
                {
                    Mt = Mt + Environment.NewLine + LineStr[3];
                  
                }
                if(LineStr[4] != "")
                {

                    Mt = Mt + Environment.NewLine + LineStr[4];
                }

                MainText.GetComponent<Text>().text = Mt;
                // The shown text is also logged at LogNum.
                SpeakerLog[LogNum] = LineStr[1];
                MainLog[LogNum] = Mt;
                LineNum++;
                LogNum++;
                MainButton.SetActive(true);
                LineControlActive = false;
            }
            else if (LineStr[0] == "MA")
            {
                // MA,<venue>,<spectators>,<max>,<type>,<side 0 entries>,<side 1 entries>,<win
                // story>,<lose story>: SetMatchData reads fields 1 to 16, and fields 17 and 18
                // become Branch[0] and Branch[1]. LoadScene takes effect after this frame, so the
                // flag and branches below are still written first.
                SetMatchData();
                SceneManager.LoadScene("MatchdayList");

                NovelControl.Aftermatch = true;
                for (int i = 0; i < 2; i++)
                {
                    NovelControl.Branch[i] = int.Parse(LineStr[i + 17]);
                }
                    LineControlActive = false;
            }
            else if (LineStr[0] == "GR")
            {
                //レスラー情報を格納する
                //初期レスラーの情報は別に設定する（変更可能）

                CalcGrowthPoint();

                // GR,<next story>: adds growth points from the last match result, stores the story
                // to resume at, and opens the growth scene.
                NovelControl.StoryNo = int.Parse(LineStr[1]);
                SceneManager.LoadScene("GrowUpWrestler");
                LineControlActive = false;
            }
            else if (LineStr[0] == "DF")
            {
                //レスラー情報の初期設定
                //今回の場合はCastの設定の端数にのみ用いる

                int Castno = int.Parse(LineStr[1]);
                // DF,<cast slot>,<entry>,<points>: builds a cast member from line <entry> of
                // wrestler file 0 with starting growth points. The recovery loop in Start covers
                // slots 0 to GrowCast-1, so DF lines fill slots from 0 upward.
                int DefaultID = int.Parse(LineStr[2]);
                string WrDataString;
                WrDataString = SetWrestlerText(DefaultID, 0);
                NovelControl.MainCast[Castno] = new Wrestler();
                NovelControl.MainCast[Castno].setparam(WrDataString);                    
                NovelControl.GrowthPt[Castno] = int.Parse(LineStr[3]);
                NovelControl.GrowCast++;
                LineNum++;
            }
            else if(LineStr[0] == "TS")
            {
                // TS returns to the title scene.
                LineControlActive = false;
                SceneManager.LoadScene("TitleScene");
                LineNum++;
            } 
            else if(LineStr[0] == "JU")
            {
                // JU,<line>: jumps to that index and keeps running without stopping.
                LineNum = int.Parse(LineStr[1]);
            }
            else if (LineStr[0] == "?")
            {
                LineNum++;
            }
            else
            {
                // An empty script line also lands here, so a blank line waits for the next press.
                LineNum++;
                LineControlActive = false;
            }

        }
    }

    /// <summary>
    /// Fills MatchDayStatus for a single story match from the MA line held in LineStr.
    /// </summary>
    public void SetMatchData()
    {
        //試合自体の種類別データ設定(GameModeCode = 3 : Story)
        MatchDayStatus.GameModeCode = 3;
        MatchDayStatus.MatchDay = "";
        MatchDayStatus.MatchVenue = LineStr[1];
        MatchDayStatus.Spectator = int.Parse(LineStr[2]);
        MatchDayStatus.MaxSpectator = int.Parse(LineStr[3]);
        MatchDayStatus.MatchNumbers = 1;
        MatchDayStatus.CurMatch = 0;
        MatchDayStatus.SelectMode = false;
        //試合個別のデータ設定
        MatchDayStatus.TodayMatch[0] = new MatchStatus();
        // Field 4 is both the match type and the number of wrestlers per side; e.g. 2 reads two
        // entries per side.
        MatchDayStatus.TodayMatch[0].MatchType[0] = int.Parse(LineStr[4]);
        MatchDayStatus.TodayMatch[0].MatchType[1] = int.Parse(LineStr[4]);
        // Side 0 is controlled by the player and side 1 runs automatically.
        MatchDayStatus.TodayMatch[0].MatchMode[0] = (int)Mode.Manual;
        MatchDayStatus.TodayMatch[0].MatchMode[1] = (int)Mode.Auto;

        for (int j = 0; j < 2; j++)
        {
            for (int i = 0; i < int.Parse(LineStr[4]); i++)
            {
                //ここからレスラーの登録
                //どの辞書データを使用するかで分岐.
                
                int DictCode = int.Parse(LineStr[(i * 2) + (j * 6) + 5]);
                // Each entry is a pair <data code>,<number> at field i*2 + j*6 + 5; e.g. side 1,
                // slot 1 reads fields 13 and 14. Six fields per side cover three slots.
                int No = int.Parse(LineStr[(i * 2) + (j * 6) + 6]);

                MatchDayStatus.TodayMatch[0].SetWrestlerStr[j, i] = new Wrestler();

                // Code 0 places story cast member No in place of the Wrestler made just above;
                // other codes load line No of Text/Wrestler_System/<code>.
                if (DictCode == 0)
                {
                    MatchDayStatus.TodayMatch[0].SetWrestlerStr[j, i] = NovelControl.MainCast[No];                   
                    
                }
                else
                {
                    string SetCast;
                    SetCast = SetWrestlerText(DictCode,No);
                    MatchDayStatus.TodayMatch[0].SetWrestlerStr[j, i].setparam(SetCast);
                }
                // The ID is read from the placed wrestler so the ID array matches the wrestler
                // array.
                MatchDayStatus.TodayMatch[0].setting_wrestler_id[j, i] = MatchDayStatus.TodayMatch[0].SetWrestlerStr[j, i].ID;

            }
        }
    }

    /// <summary>
    /// Returns line listno of Text/Wrestler_System/&lt;dno&gt; and keeps every line in WrDefault;
    /// listno must be below the file's line count.
    /// </summary>
    public string SetWrestlerText(int dno, int listno)
    {
        TextAsset textAsset;
        textAsset = Resources.Load("Text/Wrestler_System/" + dno, typeof(TextAsset)) as TextAsset;
        WrDefault = textAsset.text.Split('\n');

        return WrDefault[listno];

    }

    public void CalcGrowthPoint()
    {
        //現在まで獲得できている成長点の加点処理
        //勝敗ごとに加算.
        //NovelControl.MatchResult (0 : Player Win / 1 : Player Lose)
        //最大値は200Pt,超過分切捨て
        

        for (int i = 0; i < NovelControl.GrowCast; i++)
        {
            if (NovelControl.MatchResult == 0)
            {
                // E.g. 185 points become min(215, 200) = 200 after a win, and 195 after a loss.
                NovelControl.GrowthPt[i] =  Math.Min((NovelControl.GrowthPt[i] + 30), 200);
            }
            else
            {
                NovelControl.GrowthPt[i] = Math.Min((NovelControl.GrowthPt[i] + 10), 200);
            }
        }
    }

    /// <summary>
    /// Called by choice button i (0 to 2): hides all three, moves the cursor to that button's jump
    /// target and resumes the script there. The main button stays hidden until a TX line shows it
    /// again.
    /// </summary>
    public void PushSelectButton(int i)
    {
        //選択肢ボタン三種
        SelectButton[0].SetActive(false);
        SelectButton[1].SetActive(false);
        SelectButton[2].SetActive(false);

        LineNum = SelectJump[i];

        PushMainButton();        
    }
}
