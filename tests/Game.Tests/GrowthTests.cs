/*
 * Checks the growth screen's point economy on the first story wrestler: stat purchases, move
 * learning, rank changes, signature choice and reset. Open clears the cast slot and sets 200
 * points, so every test starts from the same wrestler with a known budget. DefWr keeps the
 * starting values that GrowWr is measured against, and the shown texts are checked against both.
 */
using System.Linq;
using Xunit;
using static Driver;

public class GrowthTests
{
    // The growth demo on the first wrestler, with 200 points to spend.
    private static GrowUpWrestler Open()
    {
        NovelControl.MainCast[0] = null;
        NovelControl.GrowthPt[0] = 200;
        Title();
        Click("PushGrowUpDemoButton");
        Assert.Equal("200", Shown("APText"));
        return Script<GrowUpWrestler>();
    }

    /// <summary>
    /// Returns the six move IDs of category cat, slots 0 to 5, so that slots can be compared before
    /// and after a change.
    /// </summary>
    private static int[] Slots(Wrestler w, int cat) => Enumerable.Range(0, 6).Select(m => w.MoveID[cat, m]).ToArray();

    [Fact]
    public void StatsCostTenPointsStayCappedAndNeverDropBelowTheStart()
    {
        GrowUpWrestler grow = Open();
        Wrestler start = grow.DefWr;
        // Minus at the starting value does nothing, because a stat never falls below DefWr.
        Click("PushMinusButton 0");
        Assert.Equal(start.attack[0], grow.GrowWr.attack[0]);
        Click("PushPlusButton 0");
        // Each plus costs 10 points (200 goes to 190), and minus refunds them.
        Assert.Equal(start.attack[0] + 1, grow.GrowWr.attack[0]);
        Assert.Equal("190", Shown("APText"));
        Click("PushMinusButton 0", "PushMinusButton 0");
        Assert.Equal(start.attack[0], grow.GrowWr.attack[0]);
        Assert.Equal("200", Shown("APText"));

        // Attack stops at 15, defence and stamina at 10, and nothing is bought without 10 points.
        foreach (int button in new[] { 1, 5, 10 })
        {
            // Fifteen presses exceed any cap, so each stat ends at its cap unless the points run
            // out first.
            for (int i = 0; i < 15; i++)
            {
                Click("PushPlusButton " + button);
            }
        }
        int bought = (grow.GrowWr.attack[1] - start.attack[1]) + (grow.GrowWr.defense[0] - start.defense[0]) + (grow.GrowWr.physical[0] - start.physical[0]);
        // Every bought point costs 10. For example, gains of 5, 3 and 2 leave 200 - 100 = 100.
        Assert.Equal(200 - 10 * bought, grow.WrAP);
        Assert.True(grow.WrAP < 10 || (grow.GrowWr.attack[1] == 15 && grow.GrowWr.defense[0] == 10 && grow.GrowWr.physical[0] == 10));
        Assert.InRange(grow.GrowWr.attack[1], start.attack[1], 15);
        Assert.InRange(grow.GrowWr.defense[0], start.defense[0], 10);
        // HP is 100 plus 20 per point of physical[2] plus 10 per point of physical[3]; values of 3
        // and 2 give 180.
        Assert.Equal(100 + grow.GrowWr.physical[2] * 20 + grow.GrowWr.physical[3] * 10, int.Parse(Shown("HPText")));
    }

    [Fact]
    public void MovesAreLearnedRankedAndMadeSignatureButNeverLearnedOverIt()
    {
        GrowUpWrestler grow = Open();
        int[] before = Slots(grow.GrowWr, 1);
        Click("PushCatChangeButton 1");
        Assert.Equal("◎", Shown("SelectCatText[1]"));
        Click("PushNewMoveButton");
        Assert.Equal("腕ひしぎ逆十字固め", Shown("NewMoveNameText[0]"));
        Click("PushNMoveSelectButton 0");
        Assert.Equal("1", Shown("NewMoveRankText[0]"));
        Assert.Equal("14", Shown("NewMoveRankAPText[2]"));
        // Rank button 2 is rank 3, which the screen prices at 14, so 200 - 14 = 186.
        Click("PushMvRankButton 2", "PushMoveButton 5");
        Assert.Equal(186, grow.WrAP);
        // Slot 5 was clicked, but moves are kept in rank order, so the new move is found by its
        // ID, 101.
        int slot = System.Array.IndexOf(Slots(grow.GrowWr, 1), 101);
        Assert.Equal(3, grow.GrowWr.MoveRank[1, slot]);
        Assert.Equal("腕ひしぎ逆十字固め", Shown("MoveNameText[" + slot + "]"));
        // Filled slots (rank above 0) must run in ascending rank.
        int[] ranks = Enumerable.Range(0, 6).Select(m => grow.GrowWr.MoveRank[1, m]).Where(r => r > 0).ToArray();
        Assert.Equal(ranks.OrderBy(r => r), ranks);

        // Rank 3 to rank 1 costs the distance's price, 10.
        Click("PushRankChangeButton", "PushMoveButton " + slot, "PushMvRankButton 0");
        Assert.Equal(176, grow.WrAP);
        // Moved to rank 1, the move sorts to slot 0.
        Assert.Equal(1, grow.GrowWr.MoveRank[1, 0]);
        Assert.Equal(101, grow.GrowWr.MoveID[1, 0]);

        // Making the move the signature costs 10 more (176 goes to 166) and puts ID 101 into
        // category 6, slot 0.
        Click("PushSPChangeButton", "PushMoveButton 0");
        Assert.Equal(166, grow.WrAP);
        Assert.Equal((1, 0), (grow.GrowWr.SPCat, grow.GrowWr.SPMv));
        Assert.Equal(101, grow.GrowWr.MoveID[6, 0]);
        Assert.Equal("★", Shown("SPMoveText[0]"));

        // Learning over slot 0, where the signature sits, is refused, so the ID and the points
        // stay as they were.
        Click("PushNewMoveButton", "PushNMoveSelectButton 1", "PushMvRankButton 0", "PushMoveButton 0");
        Assert.Equal(101, grow.GrowWr.MoveID[1, 0]);
        Assert.Equal(166, grow.WrAP);
        // Reset refunds all 200 points, restores the slots and the signature, and selects category
        // 0 again.
        Click("PushMoveCancelButton", "PushReset");
        Assert.Equal(200, grow.WrAP);
        Assert.Equal(before, Slots(grow.GrowWr, 1));
        Assert.Equal(grow.DefWr.SPCat, grow.GrowWr.SPCat);
        Assert.Equal("◎", Shown("SelectCatText[0]"));

        // A rank change on a move she came with is undone too, on the screen and in the move the bouts read.
        Click("PushRankChangeButton", "PushMoveButton 0", "PushMvRankButton 1");
        Assert.Equal("2", Shown("MoveRankText[0]"));
        // Rank 1 to rank 2 costs 5 here: 200 - 5 = 195.
        Assert.Equal(195, grow.WrAP);
        Click("PushReset");
        Assert.Equal("1", Shown("MoveRankText[0]"));
        Assert.Equal(200, grow.WrAP);
        Click("PushNextSceneButton");
        Assert.Equal(1, NovelControl.MainCast[0].Moves[0, 0].rank);
    }

    [Fact]
    public void SignatureMarkFollowsItsMoveAndIsNeverBoughtForNothing()
    {
        GrowUpWrestler grow = Open();
        // A rank change leaves the signature in the specials where it started.
        Click("PushRankChangeButton", "PushMoveButton 0", "PushMvRankButton 1");
        // (6, 0) is category 6, slot 0. Because the signature is there, the normal slot 0 shows no
        // mark.
        Assert.Equal((6, 0), (grow.GrowWr.SPCat, grow.GrowWr.SPMv));
        Assert.Null(Shown("SPMoveText[0]"));

        Click("PushSPChangeButton", "PushMoveButton 1");
        // 5 for the rank change plus 10 for the signature gives 200 - 15 = 185.
        Assert.Equal(185, grow.WrAP);
        Assert.Equal("★", Shown("SPMoveText[1]"));
        // Picking the signature again, or an empty slot, changes nothing and costs nothing.
        Click("PushSPChangeButton", "PushMoveButton 1", "PushMoveButton 4", "PushMoveCancelButton");
        Assert.Equal(185, grow.WrAP);
        Assert.Equal((0, 1), (grow.GrowWr.SPCat, grow.GrowWr.SPMv));
        Assert.Null(Shown("SPMoveText[4]"));

        // A lower-ranked move learned in front of the signature pushes it, and its mark, one slot on.
        Click("PushNewMoveButton", "PushNMoveSelectButton 4", "PushMvRankButton 1", "PushMoveButton 5");
        // The new move takes slot 1 ahead of the signature, which moves from slot 1 to slot 2 and
        // takes its mark with it.
        Assert.Equal("フロント・ネックロック", Shown("MoveNameText[1]"));
        Assert.Equal((0, 2), (grow.GrowWr.SPCat, grow.GrowWr.SPMv));
        Assert.Null(Shown("SPMoveText[1]"));
        Assert.Equal("★", Shown("SPMoveText[2]"));
    }
}
