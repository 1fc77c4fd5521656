// Stand-in for Unity's player: a console program that starts on TitleScene and takes typed clicks.
using System;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Show(Play.Begin());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Show(Play.Click(line));
            }
        }
    }

    private static void Show(string error)
    {
        if (error != null)
        {
            Console.WriteLine(error);
        }
        foreach (string line in Play.Screen())
        {
            Console.WriteLine(line);
        }
    }
}
