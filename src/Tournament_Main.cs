/*
 * Runs the tournament bracket screen. On the first entry it copies the configured tournament into
 * TournamentStatus; on each later entry it reads the match day's results from MatchDayStatus,
 * moves winners into their next bracket match and advances PastRound. It then draws the chosen
 * view (block A, block B or the final) with team labels, crown, tree lines and view-switch
 * buttons. The next button either shows the champion or builds the next round's MatchStatus
 * entries and loads the match day scene. SetNextRoundData fills CurMatchSeq and CurMatchNum, which
 * SetTournamentResult reads back the next time this scene starts, so both must keep the same match
 * order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Tournament_Main : MonoBehaviour
{
    public GameObject Text_TournamantName;
    public GameObject Text_Zone;
    public GameObject[] Text_Team = new GameObject[20];
    public GameObject[] Button_ZoneChange = new GameObject[3];
    public GameObject[] Text_ZoneChange = new GameObject[3];
    public GameObject[] Image_Upstair = new GameObject[14];
    public GameObject Image_LowerRound;
    public GameObject Image_Crown;
    public GameObject Image_WinnerBack;
    public GameObject Button_GotoTitle;


    /// <summary>
    /// Bracket match indices per block in display order: four first-round matches, two second-round
    /// matches, then the block final (12 for A, 13 for B). Position i in a row selects the
    /// Image_Upstair pair i*2 and i*2+1.
    /// </summary>
    public int[,] Zone_Match = new int[2, 7] { { 0, 1, 2, 3, 8, 9, 12 }, { 4, 5, 6, 7, 10, 11, 13 } };
    /// <summary>
    /// How many of a block's matches are decided, indexed by PastRound. For example, PastRound 2
    /// gives 6, so DisplayTree draws the four first-round and two second-round entries of
    /// Zone_Match.
    /// </summary>
    public int[] PastMatch = new int[5] { 0, 4, 6, 7, 7 };

    /// <summary>
    /// Matches per round. The row is Teams/8-1 (row 0 for 8 teams, row 1 for 16) and the column is
    /// PastRound; for example, 16 teams in round 1 play 4 matches.
    /// </summary>
    public int[,] Match_Numbers = new int[2, 4] { { 4, 2, 1, 0 }, { 8, 4, 2, 1 } };
    /// <summary>
    /// Uses the same row choice as Match_Numbers. Once PastRound reaches this value,
    /// SetTournamentResult still records the winner but builds no further pairing.
    /// </summary>
    public int[] Max_Round = new int[2] { 2, 3 };






    void Start()
    {
        // The static flag survives scene loads, so only the first entry copies the defaults. Later
        // entries return from a match day and must apply its results before PastRound is
        // incremented, because SetTournamentResult reads the round that was just played.
        if (TournamentStatus.start)
        {
            SetTournamentStatus();
            TournamentStatus.start = false;
        }
        else
        {
            SetTournamentResult();

            TournamentStatus.PastRound += 1;
        }


        // A 16-team event opens on the final view (z 2) once both block finals are decided;
        // otherwise it opens on block A (z 0).
        if (TournamentStatus.PastRound >= 3 && TournamentStatus.Teams == 16)
        {
            DisplayRound(2);
        }
        else
        {
            DisplayRound(0);
        }
    }

    void Update()
    {

    }


    // セットされた大会情報をTournamentStatusへコピーする
    public void SetTournamentStatus()
    {
        TournamentStatus.Title = TournamentDefault.Title;
        for (int i = 0; i < 3; i++)
        {
            TournamentStatus.Zone[i] = TournamentDefault.Zone[i];
        }
        TournamentStatus.Teams = TournamentDefault.TournamentTeams;      // 出場チーム数
        TournamentStatus.Type = TournamentDefault.TournamentType;      // 大会の種類(1～4vs)
        // Pairs consecutive teams: team i goes to first-round match i/2, slot i%2. So 16 teams
        // fill matches 0-7 and 8 teams fill matches 0-3.
        for (int i = 0; i < TournamentStatus.Teams; i++)
        {
            TournamentStatus.Participants[i] = TournamentDefault.TeamList[i];
            // 並びは、Ａブロック1番、2番、3番……、Ｂブロック1番、2番、3番、・・・、決勝
            // 1回戦は01 vs 23 vs 45　2回戦は（0123） vs (4567)
            TournamentStatus.Matchup[i / 2, i % 2] = i;

        }


        TournamentStatus.OneDay = TournamentDefault.OneDay;   
        TournamentStatus.PastRound = 0;

    }



    // 試合結果を見て勝ち抜きチームをセットする
    public void SetTournamentResult()
    {
        // 試合結果を見て次の組み合わせをセット
        for (int i = 0; i < TournamentStatus.CurMatchNum; i++)
        {
            // TodayMatch[i] belongs to bracket match CurMatchSeq[i]; SetTournamentMatchStatus
            // fills both in the same order.
            int j = TournamentStatus.CurMatchSeq[i];

            // winside 0 means the slot-0 team won. Winside stores that as true, so the tree and
            // crown pick slot 0.
            if (MatchDayStatus.TodayMatch[i].winside == 0)
            {
                // （最終戦以外は次の組み合わせを作る）
                TournamentStatus.Winside[j] = true;
                if (Max_Round[TournamentStatus.Teams / 8 - 1] > TournamentStatus.PastRound)
                {
                    // The winner of match j moves into match 8+j/2 at slot j%2. For example, match
                    // 5 feeds slot 1 of match 10, and match 13 feeds slot 1 of the final, match
                    // 14.
                    TournamentStatus.Matchup[8+(j / 2), j % 2] = TournamentStatus.Matchup[j, 0];
                    // Only the advancing team is restored.
                    RecoverHP(TournamentStatus.Matchup[j, 0]);
                }
                
               
            }
            else
            {
                // （最終戦以外は次の組み合わせを作る）
                TournamentStatus.Winside[TournamentStatus.CurMatchSeq[i]] = false;
                if (Max_Round[TournamentStatus.Teams / 8 - 1] > TournamentStatus.PastRound)
                {
                    TournamentStatus.Matchup[8 + (j / 2), j % 2] = TournamentStatus.Matchup[j, 1];
                    RecoverHP(TournamentStatus.Matchup[j, 1]);
                }
            }

        }
    }



    public void RecoverHP(int tno)
    {
        // Type is the number of members per team, so only that many members are restored.
        for (int i = 0; i < TournamentStatus.Type; i++)
        {
            TournamentStatus.Participants[tno].member[i].RecoverHP(TournamentStatus.OneDay);
            TournamentStatus.Participants[tno].member[i].RecovSta();

        }
    }


    // 大会入力
    public void DisplayRound(int z)
    {
        // z selects the view (0 block A, 1 block B, 2 the final), and every step below is keyed on
        // it.
        SetTextData(z);

        SetCrownImage(z);

        MoveTextObject();

        DisplayTree(z);

        DisplayButton(z);
    }


    // テキストデータの書き込み
    public void SetTextData(int z)
    {
        Text_TournamantName.GetComponent<Text>().text = TournamentStatus.Title;
        Text_Zone.GetComponent<Text>().text = TournamentStatus.Zone[z];

        SetTeamText(z);
    }


    public void SetTeamText(int z)
    {
        for (int i = 0; i < 20; i++)
        {
            // Labels 0-15 belong to the block views and 16-19 to the final. When Type is below 3,
            // each team uses only its even label; the odd label carries a third member's name.
            if (z < 2 && i >= 16)
            {
                Text_Team[i].SetActive(false);
            }
            else if (z == 2 && i < 16)
            {
                Text_Team[i].SetActive(false);
            }
            else if (TournamentStatus.Type < 3 && i % 2 == 1)
            {
                Text_Team[i].SetActive(false);
            }
            else
            {
                Text_Team[i].SetActive(true);
            }

           // Teams of two or three members get the smaller font, since each label holds joined
           // names.
           if (TournamentStatus.Type >= 2)
            {
                Text_Team[i].GetComponent<Text>().fontSize = 20;
            }
            else
            {
                Text_Team[i].GetComponent<Text>().fontSize = 26;
            }
        }

        if (TournamentStatus.Type == 1)
        {
            if (z == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    // Block A shows participants 0-7 and block B shows 8-15 on the even labels, so
                    // team t sits at label (t%8)*2. SetCrownImage relies on this layout.
                    Text_Team[i*2].GetComponent<Text>().text = TournamentStatus.Participants[i].member[0].name;
                }
            }
            else if (z == 1)
            {
                for (int i = 0; i < 8; i++)
                {
                    Text_Team[i * 2].GetComponent<Text>().text = TournamentStatus.Participants[8+i].member[0].name;
                }
            }
            else
            {
                // The final view names the two teams that reached match 14, on labels 16 and 18.
                Text_Team[16].GetComponent<Text>().text = TournamentStatus.Participants[TournamentStatus.Matchup[14, 0]].member[0].name;
                Text_Team[18].GetComponent<Text>().text = TournamentStatus.Participants[TournamentStatus.Matchup[14, 1]].member[0].name;
            }
        }
        else if(TournamentStatus.Type == 2)
        {
            // Multi-member teams are shown by short names joined together; Type 3 puts the third
            // member on the odd label.
            for (int i = 0; i < 8; i++)
            {
                Text_Team[i * 2].GetComponent<Text>().text = TournamentStatus.Participants[i].member[0].name_short 
                    + "　" + TournamentStatus.Participants[i].member[1].name_short + "組";
            }
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                Text_Team[i*2].GetComponent<Text>().text = TournamentStatus.Participants[i].member[0].name_short
                    + "　" + TournamentStatus.Participants[i].member[1].name_short;
                Text_Team[i*2 + 1].GetComponent<Text>().text = TournamentStatus.Participants[i].member[2].name_short + "組";
            }
        }

    }

    // ブロック勝ち上がりチームに王冠をつける
    public void SetCrownImage(int z)
    {
        // 最終試合(Ａ:12、Ｂ:13、決勝:14)の勝者の名前の位置に王冠を置く
        int j = 12 + z;
        // A block view counts as finished when PastMatch reports all 7 of the block's matches; the
        // final view needs PastRound 4.
        bool played = (z < 2) ? PastMatch[TournamentStatus.PastRound] == 7 : TournamentStatus.PastRound == 4;
        Image_Crown.SetActive(played);
        if (played)
        {
            // Winside true picks slot 0. For example, if slot 1 of match 13 holds team 11 and
            // wins, the crown goes to label (11%8)*2 = 6. In the final view, slot 0 maps to label
            // 16 and slot 1 to label 18.
            int team = TournamentStatus.Matchup[j, TournamentStatus.Winside[j] ? 0 : 1];
            int label = (z < 2) ? (team % 8) * 2 : (TournamentStatus.Winside[j] ? 16 : 18);
            Image_Crown.GetComponent<Transform>().localPosition = Text_Team[label].GetComponent<Transform>().localPosition;
        }
    }


    // ブロック優勝チームのテキストを少し移動して場所を広げる
    public void MoveTextObject()
    {
        // Only three-member teams are adjusted: each team's two labels are spread 20 units up and
        // down. The shift is added to the current position on every call.
        if(TournamentStatus.Type == 3)
        {
            for (int i = 0; i < 20; i++)
            {
                Transform tr = Text_Team[i].GetComponent<Transform>();
                Vector3 pos = tr.localPosition;
                if(i%2 == 0)
                {
                    pos.y += 20;
                }
                else
                {
                    pos.y -= 20;
                }
                tr.localPosition = pos;
            }
        }
    }
    // トーナメント表の表示
    public void DisplayTree(int z)
    {
        int j = 0;
        if (z < 2)
        {
            Image_LowerRound.SetActive(true);
            // Each decided match lights one of its two images: the even one when slot 0 advanced,
            // the odd one when slot 1 did.
            for (int i = 0; i < PastMatch[TournamentStatus.PastRound]; i++)
            {
                j = Zone_Match[z, i];
                if (TournamentStatus.Winside[j])
                {
                    Image_Upstair[i * 2].SetActive(true);
                    Image_Upstair[i * 2 + 1].SetActive(false);
                }
                else
                {
                    Image_Upstair[i * 2].SetActive(false);
                    Image_Upstair[i * 2 + 1].SetActive(true);
                }
            }
        }
        else
        {
            Image_LowerRound.SetActive(false);
            // Images 0-11 belong to the block trees and are hidden here. Images 12-13 show the
            // final and light only once PastRound reaches 4.
            for (int i = 0; i < 12; i++)
            {
                Image_Upstair[i].SetActive(false);
            }
            if(TournamentStatus.PastRound == 4)
            {
                if (TournamentStatus.Winside[14])
                {
                    Image_Upstair[12].SetActive(true);
                    Image_Upstair[13].SetActive(false);
                }
                else
                {
                    Image_Upstair[12].SetActive(false);
                    Image_Upstair[13].SetActive(true);
                }
            }
            else
            {
                Image_Upstair[12].SetActive(false);
                Image_Upstair[13].SetActive(false);
            }
           
        }
    }


    public void DisplayButton(int z)
    {
        // Block switching exists only for 16 teams. The button for the current view is hidden, the
        // other block's button moves to x -200, and the final's button appears at x 0 once
        // PastRound is 3 or more.
        if(TournamentStatus.Teams == 16)
        {
            for (int i = 0; i < 3; i++)
            {
                Text_ZoneChange[i].GetComponent<Text>().text = TournamentStatus.Zone[i];
            }


            if (z == 0)
            {
                Button_ZoneChange[0].SetActive(false);
                Button_ZoneChange[1].SetActive(true);
                MoveButton(Button_ZoneChange[1], -200);
                if(TournamentStatus.PastRound >= 3)
                {
                    Button_ZoneChange[2].SetActive(true);
                    MoveButton(Button_ZoneChange[2], 0);
                }
                else
                {
                    Button_ZoneChange[2].SetActive(false);
                }

            }
            else if (z == 1)
            {
                Button_ZoneChange[1].SetActive(false);
                Button_ZoneChange[0].SetActive(true);
                MoveButton(Button_ZoneChange[0], -200);
                if (TournamentStatus.PastRound >= 3)
                {
                    Button_ZoneChange[2].SetActive(true);
                    MoveButton(Button_ZoneChange[2], 0);
                }
                else
                {
                    Button_ZoneChange[2].SetActive(false);
                }
            }
            else
            {
                Button_ZoneChange[2].SetActive(false);
                Button_ZoneChange[0].SetActive(true);
                MoveButton(Button_ZoneChange[0], -200);
                Button_ZoneChange[1].SetActive(true);
                MoveButton(Button_ZoneChange[1], 0);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                Button_ZoneChange[i].SetActive(false);
            }

        }
    }

    public void MoveButton(GameObject Bt, int xm)
    {
        // Sets only the local x, keeping y and z.
        Transform tr = Bt.GetComponent<Transform>();
        Vector3 pos = tr.localPosition;
        pos.x = xm;
        tr.localPosition = pos;
    }

    public void PushNextButton()
    {
        // After the last round, PastRound is one past it: 3 for 8 teams, 4 for 16. In that case
        // the champion panel is shown; otherwise the next match day is set up before the scene
        // change.
        if (TournamentStatus.Teams == 8 && TournamentStatus.PastRound == 3)
        {
            DisplayChampion();
        }
        else if (TournamentStatus.Teams == 16 && TournamentStatus.PastRound == 4)
        {
            DisplayChampion();
        }
        else
        {
            SetNextRoundData();
            SceneManager.LoadScene("MatchDayList");
        }
    }


    public void DisplayChampion()
    {
        for (int i = 0; i < 3; i++)
        {
            Button_ZoneChange[i].SetActive(false);
        }
        Image_WinnerBack.SetActive(true);
        Button_GotoTitle.SetActive(true);
    }

    public void PushGotoTitleButton()
    {
        SceneManager.LoadScene("TitleScene");
    }


    // 次のラウンドの対戦をセットする
    public void SetNextRoundData()
    {
        // 観客数
        MatchDayStatus.GameModeCode = 1;
        MatchDayStatus.MatchDay = "";
        MatchDayStatus.MatchVenue = "";


        // Random.Range with ints excludes the upper bound, so MaxSpectator is 1-60 and Spectator
        // is 1 to MaxSpectator, both then scaled by 1000. For example, 25 gives a capacity of
        // 25000 and attendance between 1000 and 25000.
        MatchDayStatus.MaxSpectator = Random.Range(1, 61);
        MatchDayStatus.Spectator = Random.Range(1, MatchDayStatus.MaxSpectator + 1) * 1000;
        MatchDayStatus.MaxSpectator *= 1000;




        // 今日の試合数
        MatchDayStatus.MatchNumbers = Match_Numbers[TournamentStatus.Teams / 8 - 1, TournamentStatus.PastRound];


        // 大会試合数を保存（勝者決定用）
        TournamentStatus.CurMatchNum = MatchDayStatus.MatchNumbers;

        // 今日の対戦をセットする
        MatchDayStatus.CurMatch = 0;

        MatchDayStatus.SelectMode = true;   // SelectModeを共有するので、試合開始後falseにする
        SetTournamentMatchStatus();
    }



    // 大会のMatchStatusをセットする
    public void SetTournamentMatchStatus()
    {
        // One row per round listing its bracket match indices, padded with 15 where the round has
        // fewer matches. Only the first MatchNumbers entries of a row are read.
        int[,] Match_Round = new int[4, 8] { { 0, 1, 2, 3, 4, 5, 6, 7 },
                                        { 8, 9, 10, 11, 15, 15, 15, 15 },
                                        { 12,13, 15, 15, 15, 15, 15, 15 },
                                        { 14, 15, 15, 15, 15, 15, 15, 15 }};

        for (int i = 0; i < MatchDayStatus.MatchNumbers; i++)
        {
            int j = Match_Round[TournamentStatus.PastRound, i];
            TournamentStatus.CurMatchSeq[i] = j;
            // Each match gets a fresh MatchStatus with both sides in Auto mode and the
            // tournament's team size.
            MatchDayStatus.TodayMatch[i] = new MatchStatus();
            MatchDayStatus.TodayMatch[i].MatchType[0] = TournamentStatus.Type;
            MatchDayStatus.TodayMatch[i].MatchType[1] = TournamentStatus.Type;
            MatchDayStatus.TodayMatch[i].MatchMode[0] = (int)Mode.Auto;
            MatchDayStatus.TodayMatch[i].MatchMode[1] = (int)Mode.Auto;
            MatchDayStatus.TodayMatch[i].WatchMode = false;
            MatchDayStatus.TodayMatch[i].WatchModeChangeable = true;


            for (int k = 0; k < TournamentStatus.Type; k++)
            {
                // Slot 0 of the bracket match fills side 0 and slot 1 fills side 1, member by
                // member up to Type. Each wrestler's ID is copied alongside.
                MatchDayStatus.TodayMatch[i].SetWrestlerStr[0, k] = TournamentStatus.Participants[TournamentStatus.Matchup[j, 0]].member[k];
                MatchDayStatus.TodayMatch[i].SetWrestlerStr[1, k] = TournamentStatus.Participants[TournamentStatus.Matchup[j, 1]].member[k];

                // タッグマッチでは赤対戦なら00、11が出場、青対戦なら02、13が出場
                MatchDayStatus.TodayMatch[i].setting_wrestler_id[0, k] = MatchDayStatus.TodayMatch[i].SetWrestlerStr[0, k].ID;
                MatchDayStatus.TodayMatch[i].setting_wrestler_id[1, k] = MatchDayStatus.TodayMatch[i].SetWrestlerStr[1, k].ID;
            }
        }

    }

}
