/*
 * Closing credits: the intro's three sentences are shown with one sprite, and once they finish,
 * DialogueDone calls EndGame, which loads scene 0; no turns ever start.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreditsLevel : Level
{
    [SerializeField] private Sprite playerSprite;

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Intro";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "Thank you for playing our first game jam game!{ Hope you enjoyed it as much as we enjoyed creating it!",
            "All coding created by @LorriFen on Twitter. All art created by @JalreMex on Twitter. Design was done together.",
            "Have a nice day <3"
        }, new Sprite[] { playerSprite }));
    }

    public override void DialogueDone(string key)
    {
        // Only the Intro key matters here, as it is the only dialogue defined.
        if (key == "Intro")
        {
            EndGame();
        }
    }
}
