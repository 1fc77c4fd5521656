/*
 * Runs the setup screen for tournaments and leagues. The player picks a match type, which fixes
 * the number of teams and members per team, then clicks wrestler names to fill slots in order,
 * with undo and reset. Confirming copies the picks into TournamentDefault or LeagueDefault,
 * shuffles team order if asked, sets the start flag and loads the matching scene. SetMode, read
 * from GameControl.Game at Start, picks the target: 2 builds a tournament and any other value a
 * league.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TournamentSet : MonoBehaviour
{
    public int SetMode;
    //1:Tournament終了後にTournamentに戻る
    //2:そのままTounrament開始
    //3:そのままリーグ開始

    public GameObject[] MatchTypeButton = new GameObject[4];
    /// <summary>
    /// MatchType is members per team and Member the number of teams; PushMatchTypeButton sets both
    /// together.
    /// </summary>
    public int MatchType = 1;
    public int Member = 8;

    
    public GameObject MatchTypeSelectCambus;
    public GameObject MatchTypeSelectButtonCambus;

    /// <summary>
    /// Names from Text/Wrestlername, one per line; a button's index selects both its name here and
    /// its data line in Text/Wrestler.
    /// </summary>
    public string[] Wrestler = new string[24];
    /// <summary>
    /// Button index of each pick, in pick order.
    /// </summary>
    public int[] WreslerID = new int[24];
    public int[] WreslerDataCode = new int[24];
    /// <summary>
    /// Slot each pick was drawn into, so undo clears the right slot.
    /// </summary>
    public int[] DisplaySeq = new int[24];

    public int Selected;
    
    public GameObject[] WrTextWH = new GameObject[24];
    public GameObject[] WrTextBK = new GameObject[24];
    public GameObject[] WrestlerSlotText = new GameObject[24];
    public GameObject[] GroupText = new GameObject[8];

    public GameObject StartButton;
    public GameObject OnedayButton;
    public GameObject ShuffleText;
    public GameObject OneDayText;

    public string[] WrDefault = new string[24];

    public GameObject ConfirmCambus;
    public GameObject ConfirmBack;
    public GameObject ConfirmButton;
    public GameObject ComfirmCancelButton;
    
    
    /// <summary>
    /// Shuffle choice, applied only when the start is confirmed.
    /// </summary>
    public bool ShuffleTemp;

    // Start is called before the first frame update
    void Start()
    {             
        SetMode = GameControl.Game;

        MatchTypeSelectCambus.SetActive(true);
        MatchTypeSelectButtonCambus.SetActive(true);

        SetMoveTextData();


    }

    public void SetMoveTextData()
    {
        TextAsset textAsset;
        textAsset = Resources.Load("Text/MoveSet", typeof(TextAsset)) as TextAsset;
        MatchControl.MvDefault = textAsset.text.Split('\n');
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PushMatchTypeButton(int TP)
    {
        MatchTypeSelectCambus.SetActive(false);
        MatchTypeSelectButtonCambus.SetActive(false);
        // TP below 1 is raised to 1. Type 1 gets 16 teams and any other type 8, e.g. type 3 means
        // 8 teams of three, 24 picks.
        MatchType = Mathf.Max(1, TP);
        if(TP == 1)
        {
            Member = 16;
        }
        else
        {
            Member = 8;
        }

        DisplayOption();
        SetSelectButton();
        SetWrestlerSlot();
    }

    public void DisplayOption()
    {
        if (ShuffleTemp)
        {
            ShuffleText.GetComponent<Text>().text = "Yes";
        }
        else
        {
            ShuffleText.GetComponent<Text>().text = "No";
        }

        // The one-day option is offered only for tournaments, so its button is hidden otherwise.
        if(GameControl.Game == 2)
        {
            if (TournamentDefault.OneDay)
            {
                OneDayText.GetComponent<Text>().text = "Yes";
            }
            else
            {
                OneDayText.GetComponent<Text>().text = "No";
            }
        }
        else
        {
            OnedayButton.SetActive(false);
        }
    }

    public void SetSelectButton()
    {
        TextAsset textAsset;
        textAsset = Resources.Load("Text/Wrestlername", typeof(TextAsset)) as TextAsset;
        Wrestler = textAsset.text.Split('\n');

        // Fills both text layers of the 24 name buttons; the file needs at least 24 lines.
        for (int i = 0; i < 24; i++)
        {
            WrTextWH[i].GetComponent<Text>().text = Wrestler[i];
            WrTextBK[i].GetComponent<Text>().text = Wrestler[i];
        }
    }

    public void SetWrestlerSlot()
    {
        //選択開始前にスロットを表示する
        //人数×タイプ数と等価の箇所のみ表示

        int TNum = MatchType * Member;

        for (int i = 0; i < TNum; i++)
        {
            WrestlerSlotText[i].SetActive(true);
        }

        //ペアの場合のみそれぞれの色分けを行う
        if(MatchType >= 2)
        {
            for (int i = 0; i < 8; i++)
            {
                GroupText[i].SetActive(true);
            }         
        }
    }

    public void PushWrestlerButton(int Wr)
    {
        // Picks fill teams in order: pick p joins team p / MatchType as member p % MatchType and
        // is drawn in slot member*8 + team. E.g. with type 2, pick 5 is team 2, member 1, slot 10,
        // so each row of eight slots holds one member position of every team. Picks past the total
        // are ignored.
        if (Selected < (Member * MatchType))
        {
            //スロットの配置コントロール処理//
            int TGroup = Selected / MatchType;
            //ペアの場合のみ色を指定（パック分け）
            int SeqNo = Selected % MatchType;
            int SelectSeq = (SeqNo * 8) + TGroup;

            DisplaySeq[Selected] = SelectSeq;
            WrestlerSlotText[SelectSeq].GetComponent<Text>().text = Wrestler[Wr];
            WreslerID[Selected] = Wr;
            Selected++;

            // Start appears only once every slot is filled.
            if (Selected == (Member * MatchType))
            {
                StartButton.SetActive(true);
            }
        }
    }

    public void PushReverseButton()
    {
        // Start is hidden because a slot is about to empty; with no picks nothing else changes.
        StartButton.SetActive(false);
        if (Selected > 0)
        {
            Selected--;
            WrestlerSlotText[DisplaySeq[Selected]].GetComponent<Text>().text = "";
            DisplaySeq[Selected] = 0;
            WreslerID[Selected] = 0;
        }
    }

    /// <summary>
    /// Clears all 24 slots and picks, which covers every match type.
    /// </summary>
    public void PushResetButton()
    {
        //スロットのリセット
        for (int i = 0; i < 24; i++)
        {
            WrestlerSlotText[i].GetComponent<Text>().text = "";
            WreslerID[i] = 0;
        }

        Selected = 0;

        StartButton.SetActive(false);
    }

    public void PushGotoTitleButton()
    {
        //定義の初期化を行う
        TournamentDefault.OneDay = false;

        SceneManager.LoadScene("TitleScene");
    }

    /// <summary>
    /// Clears the picks and hides every slot and group label so a new match type starts from an
    /// empty layout.
    /// </summary>
    public void PushGotoMatchSelectButton()
    {
        //選択肢を表示し、スロットの数値を変更する
        //主な処理はStartに近い状態で開始する

        PushResetButton();
        for (int i = 0; i < 24; i++)
        {
            WrestlerSlotText[i].SetActive(false);
        }
        //ペアの場合のみ色を指定（パック分け）
        for (int i = 0; i < 8; i++)
        {
            GroupText[i].SetActive(false);
        }
        
        MatchTypeSelectCambus.SetActive(true);
        MatchTypeSelectButtonCambus.SetActive(true);
    }

    public void PushOneDaySetButton()
    {
        if (TournamentDefault.OneDay)
        {
            // The label is set to the value the flag is about to take.
            OneDayText.GetComponent<Text>().text = "No";
        }
        else
        {
            OneDayText.GetComponent<Text>().text = "Yes";
        }

        TournamentDefault.OneDay = !TournamentDefault.OneDay;

    }

    public void PushShuffleButton()
    {
        if (ShuffleTemp)
        {
            ShuffleText.GetComponent<Text>().text = "No";
        }
        else
        {
            ShuffleText.GetComponent<Text>().text = "Yes"; 
        }

        ShuffleTemp = !ShuffleTemp;
    }

    /// <summary>
    /// Shows the confirm dialog; the start itself waits for PushConfirmButton.
    /// </summary>
    public void PushStartButton()
    {
        //確認画面
        ConfirmCambus.SetActive(true);
        ConfirmBack.SetActive(true);
        ConfirmButton.SetActive(true);
        ComfirmCancelButton.SetActive(true);

    }
    public void PuchConfirmCancelButton()
    {
        //キャンセル
        ConfirmCambus.SetActive(false);
        ConfirmBack.SetActive(false);
        ConfirmButton.SetActive(false);
        ComfirmCancelButton.SetActive(false);
    }

    public void PushConfirmButton()
    {
        //レスラーデータを仮引渡し
        //引数経由ですると切りがないのでDefaultデータにあらかじめ定義をしておく。
        //その後レスラー名を織り込んで遷移

        if (SetMode == 2)
        {
            //Tournament
            StartTournament();
        }
        else
        {
            //League
            StartLeague();
        }
    }

    
    public void StartTournament()
    {
        //Default情報の代入
        TournamentDefault.Title = "トーナメント";
        // 16 teams get two named zones plus a final; 8 teams get empty zone names.
        TournamentDefault.TournamentTeams = Member;
        if (TournamentDefault.TournamentTeams == 8)
        {
            for (int i = 0; i < 3; i++)
            {
                TournamentDefault.Zone[i] = "";
            }
        }
        else
        {
            TournamentDefault.Zone[0] = "Red Zone";
            TournamentDefault.Zone[1] = "Blue Zone";
            TournamentDefault.Zone[2] = "Final";
        }
        TournamentDefault.TournamentType = MatchType;
        //レスラーの生成と代入
        for (int i = 0; i < Member; i++)
        {
            // Each team gets MatchType members taken from the picks in order.
            TournamentDefault.TeamList[i] = new Team();
            for (int j = 0; j < MatchType; j++)
            {
                SetTournamentTeamData(i, j);
            }
        }

        //抽選する場合のトーナメント抽選
        if (ShuffleTemp)
        {
            // Shuffling swaps whole teams, so members stay together.
            DrawShuffle(Member);
        }


        //トーナメント用データに遷移し、試合を開始する。      
        TournamentStatus.start = true;

        SceneManager.LoadScene("TournamentScene");
    }

    /// <summary>
    /// Member m of team t is pick t*MatchType + m, the order PushWrestlerButton filled; e.g. type
    /// 3, team 2, member 1 uses pick 7. The wrestler file is read again on each call.
    /// </summary>
    public void SetTournamentTeamData( int t, int m)
    {
        //各チームにレスラーデータを挿入
        //Stringによる初期化
        TournamentDefault.TeamList[t].member[m] = new Wrestler();

        //レスラー情報を挿入する
        //レスラー情報はすべてWreslerIDに登録されているWreslerIDをもとに決定する
        SetWrestlerText(0);
        TournamentDefault.TeamList[t].member[m].setparam(WrDefault[WreslerID[(t * MatchType) + m]]);
    }

    /// <summary>
    /// Loads Text/Wrestler into WrDefault, one wrestler per line.
    /// </summary>
    public void SetWrestlerText(int lv)
    {
        TextAsset textAsset;
        textAsset = Resources.Load("Text/Wrestler", typeof(TextAsset)) as TextAsset;
        WrDefault = textAsset.text.Split('\n');
    }

    /// <summary>
    /// Makes 1000 swaps of two random teams among the first mem; a step that picks the same index
    /// twice changes nothing. SetMode 2 swaps the tournament list and any other value the league
    /// list, matching the start method that called it.
    /// </summary>
    public void DrawShuffle(int mem)
    {
        //ランダム抽選をここで行う
        //総当たりスワップ方式

        for(int i = 0; i < 1000; i++)
        {
            int def = UnityEngine.Random.Range(0, mem);
            int atk = UnityEngine.Random.Range(0, mem);

            Team NxtTeam;

            if(SetMode == 2)
            {
                //Tournament
                NxtTeam = TournamentDefault.TeamList[def];
                TournamentDefault.TeamList[def] = TournamentDefault.TeamList[atk];
                TournamentDefault.TeamList[atk] = NxtTeam;
            }
            else
            {
                NxtTeam = LeagueDefault.TeamList[def];
                LeagueDefault.TeamList[def] = LeagueDefault.TeamList[atk];
                LeagueDefault.TeamList[atk] = NxtTeam;
            }
            
        }


    }

    public void StartLeague()
    {
        //Default情報の代入
        LeagueDefault.Title = "リーグ戦";
        // Builds the league in the same steps as StartTournament: settings, teams from picks,
        // optional shuffle, then the start flag and scene load.
        LeagueDefault.LeagueTeams = Member;
        LeagueDefault.LeagueType = MatchType;
        if(LeagueDefault.LeagueTeams == 8)
        {
            for(int i = 0; i < 3; i++)
            {
                LeagueDefault.Zone[i] = "";
            }
        }
        else
        {
            LeagueDefault.Zone[0] = "Red Zone";
            LeagueDefault.Zone[1] = "Blue Zone";
            LeagueDefault.Zone[2] = "Final";
        }

        //レスラーの生成と代入
        for (int i = 0; i < Member; i++)
        {
            LeagueDefault.TeamList[i] = new Team();
            for (int j = 0; j < MatchType; j++)
            {
                SetLeagueTeamData(i, j);
            }
        }

        //抽選する場合のトーナメント抽選
        if (ShuffleTemp)
        {
            DrawShuffle(Member);
        }
              
        LeagueStatus.start = true;
        SceneManager.LoadScene("LeagueScene");
    }

    
    /// <summary>
    /// Same pick mapping as SetTournamentTeamData, writing into LeagueDefault.
    /// </summary>
    public void SetLeagueTeamData(int t, int m)
    {
        //各チームにレスラーデータを挿入
        //Stringによる初期化
        LeagueDefault.TeamList[t].member[m] = new Wrestler();

        //レスラー情報を挿入する
        //レスラー情報はすべてWreslerIDに登録されているWreslerIDをもとに決定する
        SetWrestlerText(0);
        LeagueDefault.TeamList[t].member[m].setparam(WrDefault[WreslerID[(t * MatchType) + m]]);
    }
}
