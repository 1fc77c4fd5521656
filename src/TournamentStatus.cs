/*
 * Static tournament state that keeps its values across scene loads: 16 team slots, 15 bracket
 * matches of two slots each, a winner flag per match, and the bracket indices and match count of
 * the current match day, all read and written by Tournament_Main.
 */
using UnityEngine;

public class TournamentStatus
{
    public static string Title;
    public static string[] Zone = new string[3];
    public static bool start = true;

    public static int Teams = 0;
    public static int Type = 1;

    public static Team[] Participants = new Team[16];

    public static int[,] Matchup = new int[15, 2];

    public static MatchStatus[] Matches = new MatchStatus[15];
    public static bool OneDay = false;

    public static int PastRound = 0;        //    第何回戦か

    public static bool[] Winside = new bool[15];

    public static int[] CurMatchSeq = new int[8];

    public static int CurMatchNum = 0;

    /*
     * trueの時、偶数番号が勝って次へ
     * 
     */


}
