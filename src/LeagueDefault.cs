/*
 * Static league settings that the setup screen fills before it loads the league scene, so the
 * choices outlive the scene change.
 */
using UnityEngine;

public class LeagueDefault
{
    public static string Title;
    public static string[] Zone = new string[3];    
    public static Team[] TeamList = new Team[16];
    public static int LeagueType = 1;
    public static int LeagueTeams = 8;
    public static bool Shuffle = false;
}
