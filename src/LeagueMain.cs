/*
 * Runs the league screen across repeated scene loads and keeps all progress in the static
 * LeagueStatus. The first load seeds the groups from LeagueDefault. Each later load comes after a
 * match day: it writes the MatchDayStatus.TodayMatch outcomes into Result, recomputes points and
 * advances PastDay. For 16 teams, once day 7 is reached it also builds a final between the two
 * group leaders in LeagueZone[2]. The next button stores the coming day's pairings and CurMatchNum
 * before loading the match list, so the return visit reads back the same matches in the same
 * order.
 */
using UnityEngine;
using UnityEngine.UI;//UIパーツを取得してテキストを書き換えるために必要
using UnityEngine.SceneManagement;//ボタンでシーン遷移するために必要

// リーグ戦のメインクラス
public class LeagueMain : MonoBehaviour
{
    // Editorから指定する変数
    // 2次元配列は宣言できないので1次元配列で管理
    public GameObject[]Text_Team = new GameObject[8]; // 8チームの組名を表示
    public GameObject[]Text_Result = new GameObject[64]; // 8*8 の対戦表示
    public GameObject[]Text_TeamPoints = new GameObject[8]; // 8チームの得点表示
    public GameObject[]Button_ZoneChange = new GameObject[3];
    public GameObject[]Text_ZoneChange = new GameObject[3];
    public GameObject Text_LeagueName; // リーグ名
    public GameObject Text_Zone; // 1組、2組
    public GameObject Image_WinnerBack; // リーグ終了で表示
    public GameObject Button_GotoTitle; // リーグ終了で表示

    //一度のみしたい初期化
    void Start()
    {
        // The start flag is cleared in this branch, so later loads of this scene record results
        // instead of reseeding the league.
        if(LeagueStatus.start) {
            SetLeagueStatus();
            LeagueStatus.start = false;
        }
        else {
            // Results are stored before points are summed, and PastDay is raised only afterwards,
            // because SetLeagueResult uses it as the Matchup row of the day just played.
            SetLeagueResult(); // 試合結果をリーグ戦配列にセット
            CalcPoint(); // チームごとに得点を集計
            LeagueStatus.PastDay++;
            // Day rows 0 to 6 cover the round robin, so reaching 7 here means the group stage has
            // just ended.
            if(LeagueStatus.PastDay == 7 && LeagueStatus.Teams == 16) {
                SetFinal(); // 16チームは両組の首位で決勝
            }
        }
        // 条件を満たせば優勝者表示に、そうでなければ総当たり表を1組から表示
        if(LeagueStatus.PastDay >= 7 && LeagueStatus.Teams == 16) {
            DisplayTable(2);
        }
        else {
            DisplayTable(0);
        }
    }

    //リアルタイム更新
    void Update()
    {
    }

    /// <summary>
    /// Teams/8 gives one zone for 8 teams and two for 16. Team i goes to zone i/8, slot i%8, so
    /// team 11 lands in zone 1, slot 3. InitLeague does not touch Participants, so running it after
    /// placement is fine.
    /// </summary>
    public void SetLeagueStatus() {
        LeagueStatus.Title = LeagueDefault.Title;
        for(int i = 0; i < 3; i++) {
            LeagueStatus.Zone[i] = LeagueDefault.Zone[i];
        }
        LeagueStatus.Teams = LeagueDefault.LeagueTeams;
        LeagueStatus.Type = LeagueDefault.LeagueType;
        for(int i = 0; i < LeagueStatus.Teams/8; i++) {
            LeagueStatus.LeagueZone[i] = new League();
        }
        for(int i = 0; i < LeagueStatus.Teams; i++) {
            LeagueStatus.LeagueZone[i/8].Participants[i%8] = LeagueDefault.TeamList[i];
        }
        for(int i = 0; i < LeagueStatus.Teams/8; i++) {
            LeagueStatus.LeagueZone[i].InitLeague();
        }
        LeagueStatus.PastDay = 0;
    }

    // 16チームの決勝を用意する。各組の首位（同点なら枠番号の小さい方）が8日目に対戦
    public void SetFinal() {
        // The final reuses League with an all-zero eight-day Matchup. Only row 7, match 0 is set,
        // to {0,1}, so day index 7 pits participant 0 (group 1 leader) against participant 1
        // (group 2 leader).
        League final = new League();
        final.InitLeague();
        final.Matchup = new int[8, 4, 2];
        final.Matchup[7, 0, 1] = 1;
        for(int lno = 0; lno < 2; lno++) {
            int top = 0;
            for(int i = 1; i < 8; i++) {
                // The strict comparison keeps the earlier slot on a tie: with 10 points in slots 2
                // and 5, top stays 2.
                if(LeagueStatus.LeagueZone[lno].TotalPoint[i] > LeagueStatus.LeagueZone[lno].TotalPoint[top]) {
                    top = i;
                }
            }
            final.Participants[lno] = LeagueStatus.LeagueZone[lno].Participants[top];
        }
        LeagueStatus.LeagueZone[2] = final;
    }
    
    public void SetLeagueResult() {
        // CurMatchNum was set by SetNextRoundData before the match scene loaded, so i walks the
        // same TodayMatch entries. With 16 teams the matches alternate between groups, so i = 5
        // means lno 1, pairing row 2.
        for(int i = 0; i < LeagueStatus.CurMatchNum; i++) {
            int lno, tno;
            if(LeagueStatus.Teams == 8) { // LeagueStatus.CurMatchNum == 4
                lno = 0;
                tno = i;
            }
            else { // LeagueStatus.CurMatchNum == 8
                lno = i%2;
                tno = i/2;
            }
            // PastDay is 7 here only for the 16-team final, whose single match is stored in zone
            // 2.
            if(LeagueStatus.PastDay == 7) {
                lno = 2; // 決勝
            }
            // The two Matchup slots are the red and blue corners; the outcome comes from winside.
            int red = LeagueStatus.LeagueZone[lno].Matchup[LeagueStatus.PastDay, tno, 0];
            int blue = LeagueStatus.LeagueZone[lno].Matchup[LeagueStatus.PastDay, tno, 1];
            // 引き分け以外はwinsideは0か1
            if(MatchDayStatus.TodayMatch[i].winside == 0) {
                LeagueStatus.LeagueZone[lno].Result[red, blue] = 2; // 勝利は2
                LeagueStatus.LeagueZone[lno].Result[blue, red] = 0; // 敗北は0
            }
            else if(MatchDayStatus.TodayMatch[i].winside == 1) {
                LeagueStatus.LeagueZone[lno].Result[red, blue] = 0; // 敗北は0
                LeagueStatus.LeagueZone[lno].Result[blue, red] = 2; // 勝利は2
            }
            else {
                LeagueStatus.LeagueZone[lno].Result[red, blue] = 1; // 引き分けは1
                LeagueStatus.LeagueZone[lno].Result[blue, red] = 1; // 引き分けは1
            }
            RecoverHP(lno, red);
            RecoverHP(lno, blue);
        }
    }

    // 試合終了後にHPとスタミナを回復
    public void RecoverHP(int lno, int tno) {
        // Covers member slots 0 to Type-1, the same slots that SetLeagueMatchStatus sends into a
        // match.
        for(int i = 0; i < LeagueStatus.Type; i++) {
            LeagueStatus.LeagueZone[lno].Participants[tno].member[i].RecoverHP(false);
            LeagueStatus.LeagueZone[lno].Participants[tno].member[i].RecovSta();
        }
    }
    
    // 横軸を足して得点集計。勝利で2ポイント、引き分けで1ポイント
    public void CalcPoint() {
        // Only the group zones are summed; the final in zone 2 keeps TotalPoint 0 and its points
        // are never shown.
        for(int lno = 0; lno < LeagueStatus.Teams/8; lno++) {
            for(int i = 0; i < 8; i++) {
                int total = 0;
                for(int j = 0; j < 8; j++) {
                    int p = LeagueStatus.LeagueZone[lno].Result[i,j];
                    // 3は未対戦を意味し、まだ点数には加算しない
                    if(p <= 2) {
                        total += p;
                    }
                }
                LeagueStatus.LeagueZone[lno].TotalPoint[i] = total;
            }
        }
    }

    // 任意の数値をもらい、そのz組の総当たり表示
    // ボタンはtrueにしてあれば画面内に表示
    public void DisplayTable(int z) {
        SetTextData(z);
        DisplayMatchResult(z);
        DisplayPoint(z);
        DisplayButton(z);
    }
    
    public void SetTextData(int z) {
        Text_LeagueName.GetComponent<Text>().text = LeagueStatus.Title; // リーグ戦名
        Text_Zone.GetComponent<Text>().text = LeagueStatus.Zone[z]; // 第z組
        SetTeamText(z); // 8チームの名前
    }
    
    public void SetTeamText(int z) {
        // A final zone fills only slots 0 and 1, so the other six rows go blank. Larger teams get
        // longer names and smaller fonts: 40 for Type 1, 32 for Type 2, otherwise 24.
        for(int i = 0; i < 8; i++) {
            Team t_st = LeagueStatus.LeagueZone[z].Participants[i];
            if(t_st == null) { // 決勝は2チームのみ
                Text_Team[i].GetComponent<Text>().text = "";
                continue;
            }
            if(LeagueStatus.Type == 1) {
                Text_Team[i].GetComponent<Text>().fontSize = 40;
                Text_Team[i].GetComponent<Text>().text = t_st.member[0].name;
            }
            else if(LeagueStatus.Type == 2) {
                Text_Team[i].GetComponent<Text>().fontSize = 32;
                Text_Team[i].GetComponent<Text>().text = t_st.member[0].name_short + "　" + t_st.member[1].name_short + "組";
            }
            else {
                Text_Team[i].GetComponent<Text>().fontSize = 24;
                Text_Team[i].GetComponent<Text>().text = t_st.member[0].name_short + "　" + t_st.member[1].name_short + "　" + t_st.member[2].name_short + "組";
            }
        }
    }

    // 1~8行目 1~8列目の8×8の総当たり表。斜めは空白。
    // ×は敗北、△は引き分け、○は勝利。
    public void DisplayMatchResult(int z) {
        // Text_Result is the 8×8 grid flattened row by row, so row 2, column 5 is element 21.
        // Diagonal cells are never written and keep whatever text the scene set.
        for(int i = 0; i < 8; i++) {
            for(int j = 0; j < 8; j++) {
                int res = LeagueStatus.LeagueZone[z].Result[i,j];
                if(i != j) {
                    if(res == 0) { // 敗北
                        Text_Result[8*i+j].GetComponent<Text>().text = "×";
                    }
                    else if(res == 1) { // 引き分け
                        Text_Result[8*i+j].GetComponent<Text>().text = "△";
                    }
                    else if(res == 2) { // 勝利
                        Text_Result[8*i+j].GetComponent<Text>().text = "○";
                    }
                    else { // 未入力。まだ対戦していない
                        Text_Result[8*i+j].GetComponent<Text>().text = "";
                    }
                }
            }
        }
    }
    
    // 各チームの得点表示
    public void DisplayPoint(int z) {
        for(int i = 0; i < 8; i++) {
            // 決勝(z=2)に得点はない
            Text_TeamPoints[i].GetComponent<Text>().text = z == 2 ? "" : LeagueStatus.LeagueZone[z].TotalPoint[i].ToString();
        }
    }

    // 組を移動するボタン。見ている組に応じて変化。2組は16チームのリーグのみ存在。
    public void DisplayButton(int z) {
        // Buttons 0 to 2 are labelled with the names of zones 0 to 2. The button for the zone on
        // screen is hidden, and the others are placed at x = -200 and x = 0. The final's button
        // appears only once PastDay is 7 or more. An 8-team league hides all three.
        if(LeagueStatus.Teams == 16) {
            for(int i = 0; i < 3; i++) {
                Text_ZoneChange[i].GetComponent<Text>().text = LeagueStatus.Zone[i];
            }
            if(z == 0) { // 1組を見ている
                Button_ZoneChange[0].SetActive(false);
                Button_ZoneChange[1].SetActive(true);
                MoveButton(Button_ZoneChange[1], -200);
                // 7日目終了でリーグ戦の対戦は終了
                if(LeagueStatus.PastDay >= 7) {
                    Button_ZoneChange[2].SetActive(true);
                    MoveButton(Button_ZoneChange[2], 0);
                }
                else {
                    Button_ZoneChange[2].SetActive(false);
                }
                return;
            }
            else if(z == 1) { // 2組を見ている
                Button_ZoneChange[1].SetActive(false);
                Button_ZoneChange[0].SetActive(true);
                MoveButton(Button_ZoneChange[0], -200);
                // 7日目終了でリーグ戦の対戦は終了
                if(LeagueStatus.PastDay >= 7) {
                    Button_ZoneChange[2].SetActive(true);
                    MoveButton(Button_ZoneChange[2], 0);
                }
                else {
                    Button_ZoneChange[2].SetActive(false);
                }
                return;
            }
            else { // それ以外は1組と2組へのボタンを表示
                Button_ZoneChange[2].SetActive(false);
                Button_ZoneChange[0].SetActive(true);
                MoveButton(Button_ZoneChange[0], -200);
                Button_ZoneChange[1].SetActive(true);
                MoveButton(Button_ZoneChange[1], 0);
                return;
            }
        }
        else {
            for(int i = 0; i < 3; i++) {
                Button_ZoneChange[i].SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Changes only x of the position relative to the parent; y and z are kept.
    /// </summary>
    public void MoveButton(GameObject Bt, int xm) {
        Transform B_t = Bt.GetComponent<Transform>();
        Vector3 Bt_pos = B_t.localPosition;
        Bt_pos.x = xm;
        B_t.localPosition = Bt_pos;
    }

    // ButtonGotoMatch
    // 次に戦う試合をセットして試合一覧へ
    public void PushNextButton() {
        // リーグ戦が終了していたら優勝者を表示
        if(LeagueStatus.Teams == 8 && LeagueStatus.PastDay == 7) {
            DisplayChampion();
            return;
        }
        else if(LeagueStatus.Teams == 16 && LeagueStatus.PastDay == 8) {
            DisplayChampion();
            return;
        }
        SetNextRoundData();
        SceneManager.LoadScene("MatchDayList");
    }
    
    // 優勝者表示
    public void DisplayChampion() {
        for(int i = 0; i < 3; i++) {
            Button_ZoneChange[i].SetActive(false);
        }
        Image_WinnerBack.SetActive(true);
        Button_GotoTitle.SetActive(true);
    }
    
    // ButtonGotoTitle
    public void PushGotoTitleButton() {
        SceneManager.LoadScene("TitleScene");
    }
    
    // ButtonGotoMatchDayListScene
    // 次の進行予定をMatchStatusに入れて、試合が進行できるように
    public void SetNextRoundData() {
        MatchDayStatus.GameModeCode = 2;
        // PastDay counts finished days, so the label is one higher; after two days it reads 第3日.
        int d = LeagueStatus.PastDay + 1;
        MatchDayStatus.MatchDay = "第" + d.ToString() + "日";
        MatchDayStatus.MatchVenue = "";
        // 集客は最大6万人
        MatchDayStatus.MaxSpectator = Random.Range(1, 61);
        // 観客数は1000人から最大集客数まで
        MatchDayStatus.Spectator = Random.Range(1, MatchDayStatus.MaxSpectator + 1) * 1000;
        MatchDayStatus.MaxSpectator *= 1000;
        // 16チームなら毎日8試合、8チームなら1日4試合
        MatchDayStatus.MatchNumbers = (LeagueStatus.Teams)/2;
        if(LeagueStatus.PastDay == 7) {
            MatchDayStatus.MatchNumbers = 1; // 決勝は1試合
        }
        // Saved so that SetLeagueResult, on the next visit to this scene, reads exactly this many
        // results.
        LeagueStatus.CurMatchNum = MatchDayStatus.MatchNumbers;
        MatchDayStatus.CurMatch = 0;
        MatchDayStatus.SelectMode = true;
        SetLeagueMatchStatus();
    }
    
    // リーグ戦の場合の次の試合
    public void SetLeagueMatchStatus() {
        // Every match uses automatic play on both sides and the league's team size. LimitTurn
        // grows with the team size, so Type 2 gives 20 + 40 = 60 turns.
        for(int i = 0; i < MatchDayStatus.MatchNumbers; i++) {
            MatchDayStatus.TodayMatch[i] = new MatchStatus();
            MatchDayStatus.TodayMatch[i].MatchType[0] = LeagueStatus.Type;
            MatchDayStatus.TodayMatch[i].MatchType[1] = LeagueStatus.Type;
            MatchDayStatus.TodayMatch[i].MatchMode[0] = (int)Mode.Auto;
            MatchDayStatus.TodayMatch[i].MatchMode[1] = (int)Mode.Auto;
            MatchDayStatus.TodayMatch[i].WatchMode = false;
            MatchDayStatus.TodayMatch[i].WatchModeChangeable = true;
            MatchDayStatus.TodayMatch[i].LimitTurn = 20 + LeagueStatus.Type * 20;
            for(int j = 0; j < LeagueStatus.Type; j++) {
                int lno = 0;
                int tno = i;
                // Uses the same match-to-zone mapping as SetLeagueResult, so the result at index i
                // goes back to the pairing it came from.
                if(LeagueStatus.Teams == 16) {
                    lno = i%2;
                    tno = i/2;
                }
                if(LeagueStatus.PastDay == 7) {
                    lno = 2; // 決勝
                }
                // Side 0 takes the red Matchup slot and side 1 the blue slot, which matches how
                // SetLeagueResult reads winside 0 and 1.
                MatchDayStatus.TodayMatch[i].SetWrestlerStr[0,j] = LeagueStatus.LeagueZone[lno].Participants[LeagueStatus.LeagueZone[lno].Matchup[LeagueStatus.PastDay,tno,0]].member[j];
                MatchDayStatus.TodayMatch[i].SetWrestlerStr[1,j] = LeagueStatus.LeagueZone[lno].Participants[LeagueStatus.LeagueZone[lno].Matchup[LeagueStatus.PastDay,tno,1]].member[j];
                MatchDayStatus.TodayMatch[i].setting_wrestler_id[0,j] = MatchDayStatus.TodayMatch[i].SetWrestlerStr[0,j].ID;
                MatchDayStatus.TodayMatch[i].setting_wrestler_id[1,j] = MatchDayStatus.TodayMatch[i].SetWrestlerStr[1,j].ID;
            }
        }
    }
}
