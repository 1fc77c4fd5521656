// Stand-in for Unity's player: knows the scenes, delivers button clicks and reads the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Begin copies SceneTable into SceneManager.Scenes and queues TitleScene, so it must run before
/// Click or Screen read the current script. Click turns a typed name with an optional integer into
/// a reflective call of a public method whose parameters are all int. Apply then performs the
/// queued scene loads and turns any thrown exception into an "Error:" line. Screen lists the
/// current script's public GameObject and GameObject or Button array fields, ordered by metadata
/// token.
/// </summary>
public static class Play
{
    public static readonly Dictionary<string, Type> SceneTable = new Dictionary<string, Type>
    {
        { "TitleScene", typeof(TitleManager) },
        { "ExhibisionSelect", typeof(ExSelectManager) },
        { "TournamentSet", typeof(TournamentSet) },
        { "TournamentScene", typeof(Tournament_Main) },
        { "LeagueScene", typeof(LeagueMain) },
        { "MatchDayList", typeof(MatchDayList) },
        { "MatchStart", typeof(MatchStart) },
        { "MatchScene", typeof(MatchControl) },
        { "MatchResult", typeof(MatchResult) },
        { "NovelPart", typeof(NovelPart) },
        { "GrowUpWrestler", typeof(GrowUpWrestler) },
        { "ShowProfile", typeof(ShowProfile) },
    };

    // Opens the title scene; returns the error line, or null.
    public static string Begin()
    {
        foreach (KeyValuePair<string, Type> scene in SceneTable)
        {
            SceneManager.Scenes[scene.Key] = scene.Value;
        }
        SceneManager.LoadScene("TitleScene");
        return Apply(() => { });
    }

    // A line "Method" or "Method 3": a click on the button whose OnClick calls that method of the
    // current scene's script. Returns the error line, or null.
    public static string Click(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return null;
        }
        object[] args = words.Length > 1 && int.TryParse(words[1], out int number) ? new object[] { number } : new object[0];
        MonoBehaviour script = SceneManager.CurrentScript;
        MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == args.Length
                && m.GetParameters().All(p => p.ParameterType == typeof(int)));
        if (method == null || words.Length > 2 || args.Length < words.Length - 1)
        {
            return "No button calls " + line.Trim() + " on " + SceneManager.CurrentScene;
        }
        return Apply(() => method.Invoke(script, args));
    }

    private static string Apply(Action click)
    {
        try
        {
            click();
            SceneManager.ApplyPendingLoads();
            return null;
        }
        catch (Exception e)
        {
            Exception cause = e is TargetInvocationException ? e.InnerException : e;
            try
            {
                SceneManager.ApplyPendingLoads();
            }
            catch (Exception)
            {
            }
            return "Error: " + cause.GetType().Name + ": " + cause.Message;
        }
    }

    // The screen: the scene's name, then one line per shown object that shows something, in field order;
    // a shown object that a script has toggled and that shows nothing prints as its label alone.
    public static List<string> Screen()
    {
        List<string> lines = new List<string> { "[" + SceneManager.CurrentScene + "]" };
        MonoBehaviour script = SceneManager.CurrentScript;
        IEnumerable<FieldInfo> fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
            .Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(UnityEngine.Object))
            .OrderBy(f => f.MetadataToken);
        foreach (FieldInfo field in fields)
        {
            object value = field.GetValue(script);
            if (value is GameObject single)
            {
                AddLine(lines, field.Name, single);
            }
            else if (value is GameObject[] || value is Button[])
            {
                Array array = (Array)value;
                for (int i = 0; i < array.Length; i++)
                {
                    object item = array.GetValue(i);
                    AddLine(lines, field.Name + "[" + i + "]", item is Button button ? button.gameObject : (GameObject)item);
                }
            }
        }
        return lines;
    }

    private static void AddLine(List<string> lines, string label, GameObject shown)
    {
        if (shown == null || !shown.activeSelf)
        {
            return;
        }
        Text text = (Text)shown.FindComponent(typeof(Text));
        Image image = (Image)shown.FindComponent(typeof(Image));
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            lines.Add(label + ": " + text.text.Replace("\r\n", " ").Replace('\n', ' '));
        }
        else if (image != null && image.sprite != null)
        {
            lines.Add(label + ": " + image.sprite.name);
        }
        else if (shown.toggled)
        {
            lines.Add(label);
        }
    }
}
