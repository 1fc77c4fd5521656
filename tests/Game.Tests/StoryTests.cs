/*
 * Runs the story from the title through the opening lines, a choice, a story bout and the growth
 * screen, then back to the title. Along the way it checks the text, the growth points and the cast
 * object that is carried between scenes. OpenStory leads to the chosen branch, and the bout's
 * winside decides which line follows and how many growth points are added.
 */
using System.Linq;
using Xunit;
using static Driver;

public class StoryTests
{
    // From the title through the story's opening lines and the choice numbered choice.
    private static void OpenStory(int choice)
    {
        Title();
        Click("PushStoryStartButton");
        Assert.Equal("NovelPart", Scene);
        Assert.Equal("今日から新人レスラーとしてデビューだ！", Shown("MainText"));
        Assert.Equal("星野 あかり", Shown("SpeakerText"));
        // Two clicks advance to the choice.
        Click("PushMainButton", "PushMainButton");
        Assert.Equal("はい！", Shown("SelectText[0]"));
        Assert.Equal("少し不安です…", Shown("SelectText[1]"));
        Click("PushSelectButton " + choice);
        Assert.Equal(choice == 0 ? "はい！よろしくお願いします！" : "大丈夫だ。思い切りぶつかってこい！", Shown("MainText"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void StoryBoutReturnsOnTheBranchForItsResultAndGrows(int choice)
    {
        OpenStory(choice);
        // The story has granted 30 growth points before the bout.
        Assert.Equal(30, NovelControl.GrowthPt[0]);
        Click("PushMainButton");
        Assert.Equal("MatchDayList", Scene);
        Assert.Equal("新人道場", Shown("Text_MatchVenue"));
        // The story's wrestler is the very object placed in the bout's red slot.
        Assert.Same(NovelControl.MainCast[0], MatchDayStatus.TodayMatch[0].SetWrestlerStr[0, 0]);
        Assert.Equal("月島 しずく", Shown("Text_Bluewr[0]"));
        Click("PushMatchstartButton", "PushMatchstartButton");
        Bouts.PlayOut();
        Click("PushReturnButton", "PushMatchstartButton");
        Assert.Equal("NovelPart", Scene);
        bool won = MatchDayStatus.TodayMatch[0].winside == 0;
        Assert.Equal(won ? "よくやった！見事な勝利だ！" : "負けはしたが、いい動きだったぞ。 次に向けて鍛え直そう。", Shown("MainText"));
        // HP is back at its maximum after the bout.
        Assert.Equal(NovelControl.MainCast[0].Max_HP, NovelControl.MainCast[0].HP);
        Click("PushMainButton");
        Assert.Equal("GrowUpWrestler", Scene);
        // A win adds 30 to the 30 points and a loss adds 10, so the screen shows 60 or 40.
        Assert.Equal(won ? "60" : "40", Shown("APText"));
        Click("PushPlusButton 0", "PushNextSceneButton");
        // One stat bought for 10 leaves 50 or 30.
        Assert.Equal(won ? 50 : 30, NovelControl.GrowthPt[0]);
        Assert.Equal(3, NovelControl.MainCast[0].attack_default[0]);
        Assert.Equal("もっと強くなって、いつかチャンピオンに！", Shown("MainText"));
        // The closing lines pass over a "?" line on the way to the title.
        Assert.True(System.Threading.Tasks.Task.Run(() => Click("PushMainButton")).Wait(10000), "the story hangs on its ? line");
        Assert.Equal("TitleScene", Scene);
    }

    [Fact]
    public void GrowthPointsAreCappedAt200()
    {
        OpenStory(0);
        NovelPart novel = Script<NovelPart>();
        NovelControl.GrowthPt[0] = 185;
        NovelControl.MatchResult = 0;
        // A win adds 30, but 185 + 30 = 215 is capped at 200; a loss adds 10, giving 195.
        novel.CalcGrowthPoint();
        Assert.Equal(200, NovelControl.GrowthPt[0]);
        NovelControl.GrowthPt[0] = 185;
        NovelControl.MatchResult = 1;
        novel.CalcGrowthPoint();
        Assert.Equal(195, NovelControl.GrowthPt[0]);
    }

    [Fact]
    public void GrowthDemoFromTheTitleGrowsTheFirstWrestlerAndReturns()
    {
        // The cast slot and story counters are cleared so the demo starts from the first wrestler.
        NovelControl.MainCast[0] = null;
        NovelControl.StoryNo = 0;
        NovelControl.GrowCast = 0;
        Title();
        Click("PushGrowUpDemoButton");
        Assert.Equal("GrowUpWrestler", Scene);
        GrowUpWrestler grow = Script<GrowUpWrestler>();
        // The shown name is the first comma-separated field of WrDefault[0].
        Assert.Equal(Script<GrowUpWrestler>().WrDefault[0].Split(',')[0], Shown("NameText"));
        Assert.Equal(grow.GrowWr.Moves[0, 0].name, Shown("MoveNameText[0]"));
        Click("PushNextSceneButton");
        Assert.Equal("TitleScene", Scene);
    }
}
