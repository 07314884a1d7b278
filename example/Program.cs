using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: loads scene 0 of the build list, then reads one word a line from standard input.
/// A key's name (or Mouse0) is pressed for one frame; a number runs that many seconds of game time.
/// After each line it prints what changed on screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.FillBuildList();
        SceneManager.LoadScene(0);
        ShowChanges();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string word = line.Trim();
            if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Engine.Run(seconds);
            }
            else if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
            {
                Engine.Press(key);
            }
            else
            {
                Console.WriteLine("unknown word: " + word);
                continue;
            }
            ShowChanges();
        }
    }

    private static void ShowChanges()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        foreach (string change in Engine.Changes())
        {
            Console.WriteLine("  " + change);
        }
    }
}
