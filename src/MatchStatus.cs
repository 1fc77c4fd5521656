/*
 * Holds one match's setup and result: both sides' wrestlers and their IDs, each side's match type
 * and control mode, and the winning side that story mode reads after the match.
 */
using UnityEngine;

public class MatchStatus
{
    /// <summary>
    /// Index of the winning side; story mode uses it as an index into NovelControl.Branch, so it
    /// must be 0 or 1 there.
    /// </summary>
    public int winside;
    public int LimitTurn;
    public int MatchTime;
    public string FinishHold1;
    public string FinishHold2;

    public int min;
    public int sec;

    /// <summary>
    /// Indexed [side, slot], with two sides of up to three wrestlers; the story setup fills this
    /// array and SetWrestlerStr slot by slot so the two stay in step.
    /// </summary>
    public int[,] setting_wrestler_id = new int[2, 3];
    //試合に出場するレスラーデータ
    public Wrestler[,] SetWrestlerStr = new Wrestler[2, 3];
    //試合画面に戻ってきたときにウォッチモードで試合が行われているかチェックする
    public bool WatchMode = true;
    //同上　Return Via Titleの試合を行ったかチェックする
    public bool WatchModeChangeable = true;

    public int[] MatchType = new int[2];
    public int[] MatchMode = new int[2];

    //15分1230フレーム + α*2
    public int[] current = new int[2];

    // Start is called before the first frame update
    void Start()
    {
        // Each side gets zero IDs, a fresh Wrestler in each of its three slots, and match type 1.
        for (int j = 0; j < 2; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                setting_wrestler_id[j, i] = 0;
            }
            for (int i = 0; i < 3; i++)
            {
                SetWrestlerStr[j, i] = new Wrestler();
            }
            MatchType[j] = 1;
        }
    }

}
