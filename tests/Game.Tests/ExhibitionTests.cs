/*
 * Drives exhibition bouts through the scene scripts with button-method clicks, then checks what
 * reaches the screen and the shared match state. Each test starts from the title or from
 * Bouts.Exhibition with a single, tag or six-person format, and reads results back from
 * MatchDayStatus and the match script. Bouts run in auto, manual or unwatched mode. Several tests
 * change the bout's data between the start screen and the start click: they raise HP, cut the turn
 * limit or rewrite move values. This forces the outcome under test whatever the rolls give.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;
using static Driver;

public class ExhibitionTests
{
    [Fact]
    public void StartDoesNothingWhileASlotIsEmpty()
    {
        Title();
        // Red gets slots 0 and 1 and blue gets slot 0, while the fourth slot stays empty, so the
        // final start click must leave the scene where it is.
        Click("PushExhibisionButton", "ClickTag", "PushRedcornar 0", "PushWrestler 1", "PushRedcornar 1", "PushWrestler 2",
            "PushBluecornar 0", "PushWrestler 3", "PushMatchstartButton");
        Assert.Equal("ExhibisionSelect", Scene);
        // Nothing was picked for the fourth slot, so its shown text must still equal the script's
        // own Wrestler[3] entry.
        Assert.Equal(Shown("CornerTextWH[3]"), Script<ExSelectManager>().Wrestler[3]);
        Click("PushGotoTitle");
        Assert.Equal("TitleScene", Scene);
    }

    [Theory]
    [InlineData("ClickSingle", new[] { 0 }, new[] { 1 })]
    [InlineData("ClickTag", new[] { 2, 3 }, new[] { 4, 5 })]
    [InlineData("ClickSixtag", new[] { 6, 7, 8 }, new[] { 9, 10, 11 })]
    public void AutoBoutIsDecidedAndWrittenBackToTheCard(string format, int[] red, int[] blue)
    {
        Bouts.Exhibition(format, red, blue);
        Assert.Equal("エキシビション", Shown("Text_MatchDay"));
        Assert.Equal("道場", Shown("Text_MatchVenue"));
        // The last blue member (index 2 in the six-person case) must be on the card, which shows
        // that the whole team was copied.
        Assert.Equal(MatchDayStatus.TodayMatch[0].SetWrestlerStr[1, blue.Length - 1].name, Shown("Text_Bluewr[" + (blue.Length - 1) + "]"));
        // The default mode is manual, and one press of mode button 0 turns the first bout to auto.
        Click("PushMatchstartButton", "PushMatchModeButton 0");
        Assert.Equal("オート", Shown("MMButtonText[0]"));
        Click("PushMatchstartButton");
        MatchControl match = Bouts.PlayOut();
        // PlayOut must leave the bout ended either by a fall count of 6 or by a give-up.
        Assert.True(match.CullentTurn.fallcount == 6 || match.CullentTurn.callgiveup);
        for (int side = 0; side < 2; side++)
        {
            // Only the first red.Length members of each corner take part, and no damage may push
            // HP, arm HP or leg HP below zero.
            Assert.All(match.Corners[side].member.Take(red.Length), w => Assert.True(w.HP >= 0 && w.HPArm >= 0 && w.HPLeg >= 0));
        }
        // One side carries ○ and the other ●, in either order.
        string[] marks = { Shown("win_lose[0]"), Shown("win_lose[1]") };
        Assert.Contains("○", marks);
        Assert.Contains("●", marks);
        Assert.Matches("^[0-9]+分 [0-9]+秒$", Shown("MatchTimeText"));
        Assert.Contains(" → ", Shown("FinishHoldText"));

        // Time and finish are kept so that they can be compared with the card list after
        // returning.
        string time = Shown("MatchTimeText");
        string finish = Shown("FinishHoldText");
        Click("PushReturnButton");
        Assert.Equal("MatchDayList", Scene);
        Assert.Equal(time, Shown("Text_ResultTime[0]"));
        Assert.Equal(finish, Shown("Text_ResultFinish[0]"));
        MatchStatus bout = MatchDayStatus.TodayMatch[0];
        // Each side's mark is read from the cell that its bout.current entry picks, not from cell
        // 0.
        Assert.Equal(marks[0], Shown("Text_Redwin[" + bout.current[0] + "]"));
        Assert.Equal(marks[1], Shown("Text_Bluewin[" + bout.current[1] + "]"));
        // The watch toggle for the played bout is not on the screen.
        Assert.Null(Shown("WatchSelectText[0]"));
        // With the only bout played, start leads back to the exhibition select.
        Click("PushMatchstartButton");
        Assert.Equal("ExhibisionSelect", Scene);
    }

    [Fact]
    public void HandPlayedSixPersonTurnsRunToTheResult()
    {
        Bouts.Exhibition("ClickSixtag", new[] { 0, 1, 2 }, new[] { 3, 4, 5 });
        Click("PushMatchstartButton");
        // Manual is the default, so start is pressed with no mode change.
        Assert.Equal("マニュアル", Shown("MMButtonText[0]"));
        Click("PushMatchstartButton");
        MatchControl match = Script<MatchControl>();
        // The pattern asks for a sprite index of 1 or more, with no leading zero, on red's card;
        // blue's card is shown as sprite 0.
        Assert.Matches(@"^CardSprite\[[1-9][0-9]*\]$", Shown("RedCardButton[2]"));
        Assert.Equal("CardSprite[0]", Shown("BlueCardButton[2]"));

        // Playing card 2 opens red's move list and locks the card buttons until the choice is
        // cancelled.
        Click("PushCard 2");
        Assert.Equal(match.Corners[0].availablemv[0].name, Shown("RedMoveName[0]"));
        Assert.False(match.RedCardButton[0].interactable);
        Click("MoveButtonCancel 0");
        Assert.False(match.RedMoveButton[0].activeSelf);
        Assert.True(match.RedCardButton[0].interactable);

        // Fall and then touch offer red's member 1 as the partner to tag in.
        Click("PushFall 0", "PushTouch 0");
        Assert.Equal(match.Corners[0].member[1].name, Shown("RedPartnerName[0]"));
        Click("PushPartnerRed 0");
        Assert.Equal("ActionSprite[4]", Shown("RedActionButton[0]"));
        Assert.Equal("ActionSprite[6]", Shown("RedActionButton[2]"));
        Assert.Null(Shown("RedPartnerName[0]"));
        // The partner is kept so the tag-in can be checked by identity once the turn has run.
        Wrestler partner = match.Corners[0].member[1];
        Click("PushCard 2", "PushMoveRed 0");
        Assert.Equal(match.CullentTurn.attackmove.comment, Shown("ResultText"));
        // The tag-in takes effect only when red wins the exchange with MainRing.position within
        // -2..2 and the display ends on FinishDuel.
        bool tags = match.CullentTurn.winside == Side.Red && System.Math.Abs(match.MainRing.position) <= 2
            && match.DispCtrl == DisplayMode.FinishDuel;
        // The loop steps the turn while MainRing.turn is 0. A shown submission prompt is answered
        // with button 1 so the loop cannot stall on it.
        while (match.MainRing.turn == 0 && Scene == "MatchScene")
        {
            Click("ClickMainControl");
            if (match.DispCtrl == DisplayMode.SubmissionScene && match.SubResButton[0].activeSelf)
            {
                Click("SubmissionPhase 1");
            }
        }
        // If the bout ended on that turn, by a fall count of 6 or a give-up, the swap is not
        // checked.
        if (tags && match.CullentTurn.fallcount != 6 && !match.CullentTurn.callgiveup)
        {
            Assert.Same(partner, match.Corners[0].member[0]);
            Assert.Equal(partner.name, Shown("RedName[0]"));
        }
        Bouts.PlayOut();
        Assert.Contains("○", new[] { Shown("win_lose[0]"), Shown("win_lose[1]") });
        Click("GotoTitleButton");
        Assert.Equal("TitleScene", Scene);
    }

    [Fact]
    public void BoutStartedUnwatchedIsCalculatedToTheResult()
    {
        Bouts.Exhibition("ClickSingle", new[] { 12 }, new[] { 13 });
        // The exhibition's watch mode is locked: the card list's toggles leave it alone.
        Click("PushAllNotWatchButton", "PushWatchSelectButton 0");
        Assert.Equal("観戦", Shown("WatchSelectText[0]"));
        // Three presses of the watch button leave the bout unwatched, and the second press
        // restores the watched label. Start then computes the bout without opening the match
        // scene.
        Click("PushAllWatchButton", "PushMatchstartButton", "PushWatchButton");
        Assert.Equal("非観戦", Shown("WatchButtonText"));
        Click("PushWatchButton");
        Assert.Equal("観戦", Shown("WatchButtonText"));
        Click("PushWatchButton", "PushMatchstartButton");
        Assert.Equal("MatchDayList", Scene);
        // CurMatch moves from 0 to 1 because the only bout is done.
        Assert.Equal(1, MatchDayStatus.CurMatch);
        // A computed single bout must have a winner, 0 or 1; 2 is the draw value seen below.
        Assert.Contains(MatchDayStatus.TodayMatch[0].winside, new[] { 0, 1 });
        Assert.Matches("^[0-9]+分 [0-9]+秒$", Shown("Text_ResultTime[0]"));
        Assert.Contains("○", new[] { Shown("Text_Redwin[0]"), Shown("Text_Bluewin[0]") });
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TurnLimitEndsABoutInADraw(bool watched)
    {
        Bouts.Exhibition("ClickSingle", new[] { 14 }, new[] { 15 });
        Click("PushMatchstartButton", "PushMatchModeButton 0", "PushMatchModeButton 0", "PushMatchModeButton 0");
        MatchStatus bout = MatchDayStatus.CurMatchStatus;
        // With the limit cut to 3, the bout stops at MatchTime 4. The watched and unwatched paths
        // must then show the same time text.
        bout.LimitTurn = 3;
        for (int side = 0; side < 2; side++)
        {
            // Nobody can be pinned or give up at this strength within the limit.
            Wrestler w = bout.SetWrestlerStr[side, 0];
            w.Max_HP = w.HP = w.MAX_HPArm = w.HPArm = w.MAX_HPLeg = w.HPLeg = 10000;
        }
        if (!watched)
        {
            Click("PushWatchButton");
        }
        Click("PushMatchstartButton");
        if (watched)
        {
            Bouts.PlayOut();
            Assert.StartsWith("時間切れ引き分け", Shown("FinishHoldText"));
            Assert.Null(Shown("win_lose[0]"));
            Assert.Equal("2分 15秒", Shown("MatchTimeText"));
            Click("PushReturnButton");
        }
        Assert.Equal("MatchDayList", Scene);
        Assert.Equal(4, bout.MatchTime);
        // winside 2 marks the draw on both paths.
        Assert.Equal(2, bout.winside);
        Assert.StartsWith("時間切れ引き分け", Shown("Text_ResultFinish[0]"));
        Assert.Equal("2分 15秒", Shown("Text_ResultTime[0]"));
    }

    [Fact]
    public void LoserOfEveryExchangeRollsForBlood()
    {
        Bouts.Exhibition("ClickSingle", new[] { 16 }, new[] { 17 });
        Click("PushMatchstartButton", "PushMatchModeButton 0");
        for (int side = 0; side < 2; side++)
        {
            // Every move draws blood, and none is countered.
            foreach (WrestlingMove move in MatchDayStatus.CurMatchStatus.SetWrestlerStr[side, 0].Moves)
            {
                move.blood = 100;
                move.counter = 0;
            }
        }
        Click("PushMatchstartButton");
        MatchControl match = Script<MatchControl>();
        while (Scene == "MatchScene")
        {
            // DispCtrl is read before the click because the click moves it on; only a click taken
            // from AutoTurnStart settles an exchange that can be checked.
            bool duel = match.DispCtrl == DisplayMode.AutoTurnStart;
            Click("ClickMainControl");
            if (duel)
            {
                // 1 - winside picks the loser's corner, and that corner's front member must be
                // bleeding.
                Assert.True(match.Corners[1 - (int)match.CullentTurn.winside].member[0].blood);
            }
        }
    }

    [Fact]
    public void SpectatorsGetThousandsCommas()
    {
        Bouts.Exhibition("ClickSingle", new[] { 0 }, new[] { 1 });
        MatchDayList list = Script<MatchDayList>();
        // Thousands are grouped with commas: 1005 gives 1,005, 60000 gives 60,000, and values
        // under 1000 get none.
        Assert.Equal("999", list.AddComma(999));
        Assert.Equal("1,005", list.AddComma(1005));
        Assert.Equal("60,000", list.AddComma(60000));
        Assert.Equal(list.AddComma(MatchDayStatus.Spectator), Shown("Text_Spectator"));
        // The shown crowd never exceeds MaxSpectator.
        Assert.True(MatchDayStatus.Spectator <= MatchDayStatus.MaxSpectator);
    }
}
