/*
 * Plays leagues from the title through every match day and checks the result table, the team
 * points and the final. Setup picks a league type and calls FillSlotsAndConfirm. PlayDay opens a
 * day and clicks start until the card list gives way to the league scene. AssertTable compares a
 * group's stored results with the screen. Types 0, 2 and 3 run one group of eight; type 1 runs two
 * groups and a final. The draw test forces a timed-out draw by raising HP.
 */
using System.Linq;
using Xunit;
using static Driver;

public class LeagueTests
{
    private static void Setup(int type)
    {
        Title();
        Click("PushLeagueButton", "PushMatchTypeButton " + type);
        FillSlotsAndConfirm();
        Assert.Equal("LeagueScene", Scene);
    }

    private static void PlayDay()
    {
        Click("PushNextButton");
        Assert.Equal("MatchDayList", Scene);
        // Each start click plays or computes the next bout, and the loop ends once the day's last
        // bout hands back to the league.
        while (Scene == "MatchDayList")
        {
            Click("PushMatchstartButton");
        }
        Assert.Equal("LeagueScene", Scene);
    }

    // Win 2, draw 1, loss 0; unplayed (3) cells are blank and count for nothing; the table is mirrored.
    private static void AssertTable(int zone)
    {
        League league = LeagueStatus.LeagueZone[zone];
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                int res = league.Result[i, j];
                // Seen from the other side, a result res is 2 - res, so a win (2) faces a loss (0)
                // and a draw (1) faces a draw. An unplayed 3 stays 3.
                Assert.Equal(res == 3 ? 3 : 2 - res, league.Result[j, i]);
                // The cell label is 8*i+j; row 2, column 5 is Text_Result[21]. The diagonal shows
                // nothing.
                Assert.Equal(i == j ? null : new[] { "×", "△", "○", null }[res], Shown("Text_Result[" + (8 * i + j) + "]"));
            }
            // Unplayed 3s are skipped, so a team earns 2 per win and 1 per draw.
            int points = Enumerable.Range(0, 8).Sum(j => league.Result[i, j] == 3 ? 0 : league.Result[i, j]);
            Assert.Equal(points.ToString(), Shown("Text_TeamPoints[" + i + "]"));
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    [InlineData(3)]
    public void EightTeamLeagueIsPlayedToTheChampion(int type)
    {
        Setup(type);
        for (int day = 1; day <= 7; day++)
        {
            PlayDay();
            // Eight teams play four bouts a day, and seven days complete the round robin.
            Assert.Equal(4, MatchDayStatus.MatchNumbers);
            Assert.Equal(day, LeagueStatus.PastDay);
            AssertTable(0);
        }
        // Each of the 28 bouts gives out 2 points in all (2+0 or 1+1), so the eight totals sum to
        // 56.
        Assert.Equal(56, Enumerable.Range(0, 8).Sum(i => LeagueStatus.LeagueZone[0].TotalPoint[i]));
        LeagueMain main = Script<LeagueMain>();
        // After day 7, next shows the winner image and the title button.
        Click("PushNextButton");
        Assert.Equal("LeagueScene", Scene);
        Assert.True(main.Image_WinnerBack.activeSelf && main.Button_GotoTitle.activeSelf);
        Click("PushGotoTitleButton");
        Assert.Equal("TitleScene", Scene);
    }

    [Fact]
    public void SixteenTeamLeagueAlternatesGroupsAndEndsWithTheFinal()
    {
        Setup(1);
        Click("PushNextButton");
        // Day 1 of two groups holds eight bouts that alternate between the groups: even bouts come
        // from group 0 and odd bouts from group 1, and bout i takes matchup i / 2 of its group.
        Assert.Equal(8, MatchDayStatus.MatchNumbers);
        for (int i = 0; i < 8; i++)
        {
            League group = LeagueStatus.LeagueZone[i % 2];
            Assert.Same(group.Participants[group.Matchup[0, i / 2, 0]].member[0], MatchDayStatus.TodayMatch[i].SetWrestlerStr[0, 0]);
            Assert.Same(group.Participants[group.Matchup[0, i / 2, 1]].member[0], MatchDayStatus.TodayMatch[i].SetWrestlerStr[1, 0]);
        }
        while (Scene == "MatchDayList")
        {
            Click("PushMatchstartButton");
        }
        for (int day = 2; day <= 7; day++)
        {
            // Before day 7 the final's zone button stays hidden.
            Assert.False(Script<LeagueMain>().Button_ZoneChange[2].activeSelf);
            PlayDay();
        }
        // From day 7 on the screen opens on the final, and offers it.
        Assert.Equal("Final", Shown("Text_Zone"));
        Click("DisplayTable 0");
        Assert.True(Script<LeagueMain>().Button_ZoneChange[2].activeSelf);
        Click("DisplayTable 1");
        AssertTable(1);
        Click("DisplayTable 2");
        // The final: each group's leader, the lower slot on a tie.
        for (int g = 0; g < 2; g++)
        {
            int[] points = LeagueStatus.LeagueZone[g].TotalPoint;
            // IndexOf returns the first maximum, so a tie goes to the lower slot.
            int leader = System.Array.IndexOf(points, points.Max());
            Assert.Same(LeagueStatus.LeagueZone[g].Participants[leader], LeagueStatus.LeagueZone[2].Participants[g]);
            Assert.Equal(LeagueStatus.LeagueZone[g].Participants[leader].member[0].name, Shown("Text_Team[" + g + "]"));
        }
        Assert.Equal("Final", Shown("Text_Zone"));
        // The final holds two teams, so no third team line is shown.
        Assert.Null(Shown("Text_Team[2]"));
        Click("PushNextButton");
        Assert.Equal(1, MatchDayStatus.MatchNumbers);
        // Group 1's leader is the blue side of the one final bout.
        Assert.Same(LeagueStatus.LeagueZone[2].Participants[1].member[0], MatchDayStatus.TodayMatch[0].SetWrestlerStr[1, 0]);
        Click("PushMatchstartButton", "PushMatchstartButton");
        Assert.Equal("LeagueScene", Scene);
        Assert.Equal(8, LeagueStatus.PastDay);
        Assert.Equal("Final", Shown("Text_Zone"));
        // In the final's table, cell 1 is row 0, column 1 and cell 8 is row 1, column 0: the two
        // views of the same bout.
        string[] result = { Shown("Text_Result[1]"), Shown("Text_Result[8]") };
        int winside = MatchDayStatus.TodayMatch[0].winside;
        // winside 0 is a red win, 1 is a blue win, and anything else is a draw.
        Assert.Equal(winside == 0 ? new[] { "○", "×" } : winside == 1 ? new[] { "×", "○" } : new[] { "△", "△" }, result);
        LeagueMain main = Script<LeagueMain>();
        Click("PushNextButton");
        Assert.Equal("LeagueScene", Scene);
        Assert.True(main.Image_WinnerBack.activeSelf);
    }

    [Fact]
    public void WatchedDrawScoresOneEach()
    {
        Setup(0);
        Click("PushNextButton", "PushWatchSelectButton 0", "PushMatchstartButton", "PushMatchModeButton 0");
        MatchStatus bout = MatchDayStatus.CurMatchStatus;
        for (int side = 0; side < 2; side++)
        {
            Wrestler w = bout.SetWrestlerStr[side, 0];
            // With a million on every HP value nobody falls or gives up within the 40-turn league
            // limit, so the bout is drawn.
            w.Max_HP = w.HP = w.MAX_HPArm = w.HPArm = w.MAX_HPLeg = w.HPLeg = 1000000;
        }
        Click("PushMatchstartButton");
        Bouts.PlayOut();
        Assert.Equal(40, bout.LimitTurn);
        Click("PushReturnButton");
        while (Scene == "MatchDayList")
        {
            Click("PushMatchstartButton");
        }
        League league = LeagueStatus.LeagueZone[0];
        // The draw is stored as 1 in the first team's row, and the mirrored cell in the second
        // team's row shows the draw mark.
        Assert.Equal(1, league.Result[league.Matchup[0, 0, 0], league.Matchup[0, 0, 1]]);
        Assert.Equal("△", Shown("Text_Result[" + (8 * league.Matchup[0, 0, 1] + league.Matchup[0, 0, 0]) + "]"));
        AssertTable(0);
    }
}
