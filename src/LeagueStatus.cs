using UnityEngine;

// C#はデータをclass parentにまとめて`parent.data`と参照可能
public class LeagueStatus
{
    // "テスト第〇〇リーグ"とか
    public static string Title;
    // 組の名前
    public static string[] Zone = new string[3];

    // 一度のみする初期化に使う
    public static bool start = true;

    /// <summary>
    /// Only 8 and 16 are handled. Group count is Teams/8.
    /// </summary>
    public static int Teams = 0; // チーム数。8か16
    /// <summary>
    /// Also the member count looped over per team and the factor in the turn limit.
    /// </summary>
    public static int Type = 1; // タッグとかか。1 ソロ、2 タッグ、3 ユニット。
    /// <summary>
    /// While the league runs, this is also the Matchup row (0 to 6, and 7 for the 16-team final) for
    /// the day being played.
    /// </summary>
    public static int PastDay = 0; // 経過した日数
    /// <summary>
    /// Two groups for 16 teams, the largest league, and slot 2 for their final.
    /// </summary>
    public static League[] LeagueZone = new League[3];
    /// <summary>
    /// Set before each match day and read back after it.
    /// </summary>
    public static int CurMatchNum = 0;
}
