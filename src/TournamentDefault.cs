/*
 * Static tournament settings, filled by the setup screen before it loads the tournament scene so
 * the choices outlive the scene change.
 */
using UnityEngine;

public class TournamentDefault
{

    public static string Title;
    //トーナメントタイトルが書かれているので、このままそれをToppanel上に表示する

    public static string[] Zone = new string[3];
    //16人の場合は赤と青で区切られるので、その名称を表示して判別できるようにする。
    //8人の場合は空文字のため何も表示されることはない

    public static Team[] TeamList = new Team[16];

    /// <summary>
    /// Members per team, copied from the setup screen's match type.
    /// </summary>
    public static int TournamentType = 1;
    public static int TournamentTeams = 8;
    public static bool OneDay = false;
    public static bool Shuffle = false;
}
