/*
 * Static fields shared across scenes. MatchDayList fills TodayMatch and copies
 * TodayMatch[CurMatch] into CurMatchStatus. MatchResult writes that status back and advances
 * CurMatch.
 */
using UnityEngine;

//講座情報を一時的に保持するためのクラス
public class MatchDayStatus{
	//ゲームモード
	public static int GameModeCode;
    //試合日
	public static string MatchDay;
    //試合会場
    public static string MatchVenue;
    //観客動員数
    public static int Spectator;
    public static int MaxSpectator;
    //試合数
    public static int MatchNumbers;
    public static int CurMatch;
    //アクセス用のVisual用
    public static MatchStatus CurMatchStatus;
    public static MatchStatus[] TodayMatch = new MatchStatus[12];

    //MatchListで習得情報　現状は「観戦チェックするのも今の情報量多いかな～」と思って超特殊な変数に移し替え
    public static bool SelectMode = true;
}
