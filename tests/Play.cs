using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that the example program builds as a player would: keys, game time and what is on screen.
/// </summary>
internal static class Play
{
    /// <summary>
    /// Yellow and white, written as Engine.Describe writes a colour.
    /// </summary>
    public const string Yellow = "(1, 1, 0)";
    public const string White = "(1, 1, 1)";

    private static readonly Dictionary<string, KeyCode> arrowKeys = new Dictionary<string, KeyCode>
    {
        { "combatUIUp", KeyCode.UpArrow },
        { "combatUIRight", KeyCode.RightArrow },
        { "combatUIDown", KeyCode.DownArrow },
        { "combatUILeft", KeyCode.LeftArrow }
    };

    public static void Load(int scene)
    {
        // The stats are static and would carry over from the previous test. These are the values
        // every test counts from.
        StatsHandler.skill = 10;
        StatsHandler.confidence = 6;
        StatsHandler.attack = 5;
        StatsHandler.focus = 8;
        Scenes.FillBuildList();
        SceneManager.LoadScene(scene);
        // Marks the loaded scene as seen, so the next Changes or Fired call holds only what
        // follows.
        Engine.Changes();
    }

    public static string Shown(string path) => Engine.Screen.TryGetValue(path, out string value) ? value : null;

    public static void Run(float seconds) => Engine.Run(seconds);

    public static void Press(KeyCode key) => Engine.Press(key);

    /// <summary>
    /// Reads the dialogue on screen to the end of its chain: each sentence is shown whole, then moved on from.
    /// </summary>
    /// <returns>each sentence as "name: text"</returns>
    public static List<string> Talk()
    {
        List<string> sentences = new List<string>();
        // Capped at 100 presses so that a box that never closes still ends the read.
        for (int i = 0; i < 100 && Shown("dialogueBox") != null; i++)
        {
            string sentence = Shown("dialogueBox/dialogueText.text");
            string name = Shown("dialogueBox/nameText.text");
            Press(KeyCode.Return);
            // A press that only finishes the typing leaves text that starts with what was shown. A
            // sentence counts only once the box closes or other text appears.
            if (Shown("dialogueBox") == null || !Shown("dialogueBox/dialogueText.text").StartsWith(sentence))
            {
                sentences.Add(name + ": " + sentence);
            }
        }
        return sentences;
    }

    /// <summary>
    /// Waits for the intro, reads it, and waits for the player's turn.
    /// </summary>
    public static void ToPlayersTurn()
    {
        Run(3.1f);
        Talk();
        Run(1.1f);
    }

    public static string[] Arrows() =>
        Enumerable.Range(0, 5).Select(i => Shown("gameUI/combatUI/actionButtons[" + i + "].sprite")).Where(s => s != null).ToArray();

    public static KeyCode KeyFor(string arrow) => arrowKeys[arrow];

    public static KeyCode WrongKeyFor(string arrow) => arrowKeys.First(a => a.Key != arrow).Value;

    public static void CastCorrectly()
    {
        foreach (string arrow in Arrows())
        {
            Press(KeyFor(arrow));
        }
    }

    /// <summary>
    /// Casts the highlighted spell correctly and waits for it to hit.
    /// </summary>
    public static void CastAndHit(float animation = 1.2f)
    {
        Press(KeyCode.Return);
        CastCorrectly();
        Run(animation + 0.1f);
    }

    public static string[] Stats(params string[] names) => names.Select(n => Shown("gameUI/statsUI/" + n + ".text")).ToArray();

    public static List<string> Fired() => Engine.Changes().Where(c => c.Contains(" fires ")).ToList();

    public static List<string> Speakers(IEnumerable<string> sentences)
    {
        List<string> speakers = new List<string>();
        foreach (string name in sentences.Select(s => s.Substring(0, s.IndexOf(':'))))
        {
            if (speakers.Count == 0 || speakers[speakers.Count - 1] != name)
            {
                speakers.Add(name);
            }
        }
        return speakers;
    }
}
