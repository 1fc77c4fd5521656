/*
 * Plays tournaments end to end through the Driver helpers and checks the bracket records in
 * TournamentStatus and MatchDayStatus after each round. Setup goes from the title to a confirmed
 * bracket. PlayRound then runs one day of bouts and checks each result against Matchup and
 * Winside. Calls must follow that order: Setup first, then PlayRound once per round. PlaceLabels
 * also plays a round before it moves labels, so it counts as one of those rounds. Every test
 * begins again from Title.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Driver;

public class TournamentTests
{
    // From the title: a match type, every slot filled in order, then confirmed.
    private static void Setup(int type, bool oneDay)
    {
        Title();
        Click("PushTournamentButton", "PushMatchTypeButton " + type);
        // The one-day button flips the option, so it is pressed only when the default differs, and
        // the next assert confirms the result.
        if (TournamentDefault.OneDay != oneDay)
        {
            Click("PushOneDaySetButton");
        }
        Assert.Equal(oneDay ? "Yes" : "No", Shown("OneDayText"));
        FillSlotsAndConfirm();
        Assert.Equal("TournamentScene", Scene);
    }

    // One round: the day's bouts, unwatched, then back to the tournament.
    private static int PlayRound()
    {
        Click("PushNextButton");
        Assert.Equal("MatchDayList", Scene);
        int bouts = MatchDayStatus.MatchNumbers;
        // The expected line count is bouts times TournamentStatus.Type, so 4 bouts with Type 2
        // give 8 red-side lines.
        Assert.Equal(bouts * TournamentStatus.Type, Screen.Count(l => l.StartsWith("Text_Redwr[")));
        while (Scene == "MatchDayList")
        {
            Click("PushMatchstartButton");
        }
        Assert.Equal("TournamentScene", Scene);
        for (int i = 0; i < bouts; i++)
        {
            // CurMatchSeq maps the day's bout index to its bracket slot, and a day winside of 0
            // must show as Winside true for that slot.
            int j = TournamentStatus.CurMatchSeq[i];
            Assert.Equal(MatchDayStatus.TodayMatch[i].winside == 0, TournamentStatus.Winside[j]);
            // The last slot is the final, with no slot after it; for 8 teams, slot 8 sends its
            // winner to slot 12, side 0.
            if (j < (TournamentStatus.Teams == 8 ? 12 : 14))
            {
                // The winner moves on to slot 8 + j/2, on side j%2.
                Assert.Equal(TournamentStatus.Matchup[j, TournamentStatus.Winside[j] ? 0 : 1], TournamentStatus.Matchup[8 + j / 2, j % 2]);
            }
        }
        return bouts;
    }

    [Theory]
    [InlineData(0, new[] { 4, 2, 1 })]
    [InlineData(1, new[] { 8, 4, 2, 1 })]
    [InlineData(2, new[] { 4, 2, 1 })]
    [InlineData(3, new[] { 4, 2, 1 })]
    public void TournamentIsPlayedToTheChampion(int type, int[] bouts)
    {
        Setup(type, false);
        Tournament_Main main = Script<Tournament_Main>();
        Assert.False(main.Image_Crown.activeSelf);
        // Select calls PlayRound once per expected entry, in order, and ToArray forces the calls,
        // so each round's bout count must halve.
        Assert.Equal(bouts, bouts.Select(_ => PlayRound()).ToArray());
        // Fetched again because the scene was entered again after the rounds.
        main = Script<Tournament_Main>();
        int final = bouts.Length == 3 ? 12 : 14;
        int champion = TournamentStatus.Matchup[final, TournamentStatus.Winside[final] ? 0 : 1];
        Assert.True(main.Image_Crown.activeSelf);
        if (bouts.Length == 4)
        {
            // The screen opens on the final view, with the two finalists.
            Assert.Equal("Final", Shown("Text_Zone"));
            Assert.Equal(TournamentStatus.Participants[TournamentStatus.Matchup[14, 0]].member[0].name, Shown("Text_Team[16]"));
            Assert.Equal(TournamentStatus.Participants[TournamentStatus.Matchup[14, 1]].member[0].name, Shown("Text_Team[18]"));
            Click("DisplayRound 1");
            Assert.Equal("Blue Zone", Shown("Text_Zone"));
            Assert.Equal(TournamentStatus.Participants[8].member[0].name, Shown("Text_Team[0]"));
        }
        Click("PushNextButton");
        Assert.Equal("TournamentScene", Scene);
        Assert.True(main.Image_WinnerBack.activeSelf && main.Button_GotoTitle.activeSelf);
        Assert.All(main.Button_ZoneChange, b => Assert.False(b.activeSelf));
        // The champion must be a first-round entrant, for example 0 to 7 when the first round has
        // 4 bouts.
        Assert.InRange(champion, 0, bouts[0] * 2 - 1);
        Click("PushGotoTitleButton");
        Assert.Equal("TitleScene", Scene);
    }

    [Fact]
    public void PicksFillSlotsInOrderAndReverseAndResetClearThem()
    {
        Title();
        Click("PushTournamentButton", "PushMatchTypeButton 2");
        TournamentSet set = Script<TournamentSet>();
        // Index 23 is the last of the 24 pick labels.
        Assert.Equal(set.Wrestler[23], Shown("WrTextWH[23]"));
        Click("PushWrestlerButton 5", "PushWrestlerButton 6", "PushWrestlerButton 7");
        // A tag team's partner goes to the slot 8 below it.
        Assert.Equal(set.Wrestler[5], Shown("WrestlerSlotText[0]"));
        Assert.Equal(set.Wrestler[6], Shown("WrestlerSlotText[8]"));
        Assert.Equal(set.Wrestler[7], Shown("WrestlerSlotText[1]"));
        Click("PushReverseButton");
        // Reverse undoes only the latest pick, slot 1, and keeps the tag pair in slots 0 and 8.
        Assert.Null(Shown("WrestlerSlotText[1]"));
        Assert.Equal(2, set.Selected);
        Click("PushWrestlerButton 9");
        Assert.Equal(set.Wrestler[9], Shown("WrestlerSlotText[1]"));
        Click("PushResetButton");
        Assert.Equal(0, set.Selected);
        // A cleared slot line has no value after ": ".
        Assert.DoesNotContain(Screen, l => l.StartsWith("WrestlerSlotText") && l.Contains(": "));
        Click("PushShuffleButton");
        Assert.Equal("Yes", Shown("ShuffleText"));
        Click("PushGotoMatchSelectButton", "PushMatchTypeButton 0", "PushGotoTitleButton");
        Assert.Equal("TitleScene", Scene);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WinnersRecoverByTheOneDayOption(bool oneDay)
    {
        Setup(0, oneDay);
        Click("PushNextButton");
        while (MatchDayStatus.CurMatch < MatchDayStatus.MatchNumbers)
        {
            Click("PushMatchstartButton");
        }
        // The first-day bouts are slots 0 to 3, so day bout j picks its winner from Matchup row j;
        // HP is read before the last click applies recovery.
        Wrestler[] winners = Enumerable.Range(0, 4).Select(j => TournamentStatus.Participants[
            TournamentStatus.Matchup[j, MatchDayStatus.TodayMatch[j].winside == 0 ? 0 : 1]].member[0]).ToArray();
        int[] before = winners.Select(w => w.HP).ToArray();
        Click("PushMatchstartButton");
        Assert.Equal("TournamentScene", Scene);
        for (int i = 0; i < 4; i++)
        {
            // Recovery adds 60% of Max_HP, capped at Max_HP, so Max_HP 100 takes HP 30 to 90 and
            // HP 50 to 100; without the option HP is fully restored.
            int expected = oneDay ? System.Math.Min(winners[i].Max_HP, before[i] + winners[i].Max_HP * 6 / 10) : winners[i].Max_HP;
            Assert.Equal(expected, winners[i].HP);
        }
    }

    // Plays a round, then puts each team label at x = its index, so the crown's place names its label.
    private static Tournament_Main PlaceLabels()
    {
        PlayRound();
        Tournament_Main main = Script<Tournament_Main>();
        for (int i = 0; i < 20; i++)
        {
            main.Text_Team[i].GetComponent<Transform>().localPosition = new Vector3(i, 0, 0);
        }
        return main;
    }

    [Fact]
    public void CrownSitsAtTheWinnerOfEachViewsLastMatch()
    {
        Setup(1, true);
        PlayRound();
        PlayRound();
        Tournament_Main main = Script<Tournament_Main>();
        Click("DisplayRound 0");
        // After two rounds, zone 0's last match, slot 12, is still unplayed, so no crown shows.
        Assert.False(main.Image_Crown.activeSelf);
        main = PlaceLabels();
        for (int z = 0; z < 2; z++)
        {
            Click("DisplayRound " + z);
            int winner = TournamentStatus.Matchup[12 + z, TournamentStatus.Winside[12 + z] ? 0 : 1];
            Assert.True(main.Image_Crown.activeSelf);
            // The crown lands at twice the winner's index within its zone, so winner 11 in zone 1
            // gives (11 - 8) * 2 = 6.
            Assert.Equal((winner - 8 * z) * 2, main.Image_Crown.GetComponent<Transform>().localPosition.x);
        }
        Click("DisplayRound 2");
        // The final, slot 14, is unplayed until PlaceLabels runs the fourth round.
        Assert.False(main.Image_Crown.activeSelf);
        main = PlaceLabels();
        Click("DisplayRound 2");
        // The finalists' labels are 16 and 18, so the crown sits on side 0 or side 1 of the final.
        Assert.Equal(TournamentStatus.Winside[14] ? 16 : 18, main.Image_Crown.GetComponent<Transform>().localPosition.x);
    }
}
