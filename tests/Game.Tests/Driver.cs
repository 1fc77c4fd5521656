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

    // The text on the screen after "Field: ", or null when it is not shown.
    public static string Shown(string field)
    {
        string line = Screen.FirstOrDefault(l => l.StartsWith(field + ": "));
        return line?.Substring(field.Length + 2);
    }
}
