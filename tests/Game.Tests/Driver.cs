using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the real scripts through the player, as a person at the console does.
public static class Driver
{
    public static void Title()
    {
        Assert.Null(Play.Begin());
        Assert.Equal("TitleScene", Scene);
    }

    public static void Click(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Null(Play.Click(line));
        }
    }

    public static string Scene => SceneManager.CurrentScene;

    public static T Script<T>() where T : MonoBehaviour => (T)SceneManager.CurrentScript;

    public static List<string> Screen => Play.Screen();

    // On the tournament and league setup screen: every slot filled in pick order, then confirmed.
    public static void FillSlotsAndConfirm()
    {
        TournamentSet set = Script<TournamentSet>();
        for (int i = 0; i < set.Member * set.MatchType; i++)
        {
            Click("PushWrestlerButton " + i);
        }
        Click("PushStartButton", "PushConfirmButton");
    }

    // The text on the screen after "Field: ", or null when it is not shown.
    public static string Shown(string field)
    {
        string line = Screen.FirstOrDefault(l => l.StartsWith(field + ": "));
        return line?.Substring(field.Length + 2);
    }
}

public static class Bouts
{
    // Sets up an exhibition from the title: format "ClickSingle", "ClickTag" or "ClickSixtag", then
    // red and blue picks by slot, and opens the card list.
    public static void Exhibition(string format, int[] red, int[] blue)
    {
        Driver.Title();
        Driver.Click("PushExhibisionButton", format);
        for (int i = 0; i < red.Length; i++)
        {
            Driver.Click("PushRedcornar " + i, "PushWrestler " + red[i], "PushBluecornar " + i, "PushWrestler " + blue[i]);
        }
        Driver.Click("PushMatchstartButton");
        Assert.Equal("MatchDayList", Driver.Scene);
    }

    // Plays the bout on the match screen to its end: the red corner by hand when it is on
    // マニュアル, answering holds by struggling; then on to the result screen.
    public static MatchControl PlayOut()
    {
        MatchControl match = Driver.Script<MatchControl>();
        for (int guard = 0; Driver.Scene == "MatchScene"; guard++)
        {
            Assert.True(guard < 20000, "the bout does not end");
            if (match.MainRing.MatchMode[0] == Mode.Manual && !match.Corners[0].selected)
            {
                Driver.Click("PushCard 0", "PushMoveRed 0");
                continue;
            }
            Driver.Click("ClickMainControl");
            if (match.DispCtrl == DisplayMode.SubmissionScene && match.SubResButton[0].activeSelf)
            {
                Driver.Click("SubmissionPhase " + guard % 2);
            }
        }
        Assert.Equal("MatchResult", Driver.Scene);
        return match;
    }
}
