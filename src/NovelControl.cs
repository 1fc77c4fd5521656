/*
 * Static story-mode state kept across scene loads: current story file, cast with growth points,
 * cast count, and the two branch targets picked by the match result.
 */
using UnityEngine;

public class NovelControl
{
    public static int StoryNo = 0;    

    public static Wrestler[] MainCast = new Wrestler[7];

    public static int[] GrowthPt = new int[5];

    public static bool Aftermatch = false;
    public static int MatchResult = 0;
    public static int[] Branch = new int[2];

    public static int GrowCast = 0;
    public static int CullentCast = 0;
}
