/*
 * Crab level: defines a four-part intro and a four-part outro chained through DialogueDone, with
 * each follow-up starting without the two-second delay. Unlike the other levels, the intro ends by
 * giving the enemy the first turn. The outro's last part calls End to load the next scene, and
 * EndLevel raises stats when the crab falls.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClaymoreCrabLevel : Level
{
    /// <summary>
    /// Speaker name for the crab's lines; ClaymoreCrabGhost holds the same text separately.
    /// </summary>
    private string enemyName = "Claymore Crab";
    [SerializeField] private Sprite claymoreCrabSprite;
    [SerializeField] private Sprite ghostSprite;
    [SerializeField] private Sprite playerSprite;
    [SerializeField] private StatsUI statsUI;

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Intro";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "Is that a…{ Is that a crab?{ With a claymore!?"
        }, new Sprite[] { playerSprite }));


        key = "Intro2";
        d.Add(key, new Dialogue(key, enemyName, new string[]
        {
            "Well met, fair sorceress.{ Care for a duel?"
        }, new Sprite[] { claymoreCrabSprite }));

        key = "Intro3";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "Actually, I’m kind of in a hurr-"
        }, new Sprite[] { playerSprite }));
        
        key = "Intro4";
        d.Add(key, new Dialogue(key, enemyName, new string[]
        {
            "Steel thyself!"
        }, new Sprite[] { claymoreCrabSprite }));


        key = "Outro";
        // Three '{' breaks split this line into four paused beats under one sprite.
        d.Add(key, new Dialogue(key, enemyName, new string[]
        {
            "I am bested!{ I, General Claymore Crab the 9th of the Shallow Sea.{ It was my honor to duel a grand sorceress such as yourself.{ The crabbards will sing of this glorious moment for centuries!"
        }, new Sprite[] { claymoreCrabSprite }));

        key = "Outro2";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "I really am not that great-"
        }, new Sprite[] { playerSprite }));

        key = "Outro3";
        d.Add(key, new Dialogue(key, enemyName, new string[]
        {
            "Poppycock!{ You are the greatest duelist that I have ever had the pleasure to spar with.{ You have a bright future ahead of you, young lady."
        }, new Sprite[] { claymoreCrabSprite }));


        key = "Outro4";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "I…{ Thank you.{ I’m starting to feel I really do have what’s necessary to complete this quest, and thanks to you, I feel stronger than ever."
        }, new Sprite[] { playerSprite }));
    }

    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "Intro":
                diaCon.StartDialogue(dialogueCollection["Intro2"], this, false);
                break;
            case "Intro2":
                diaCon.StartDialogue(dialogueCollection["Intro3"], this, false);
                break;
            case "Intro3":
                diaCon.StartDialogue(dialogueCollection["Intro4"], this, false);
                break;
            case "Intro4":
                // BeginEnemyTurn runs levelCon.StartTurn(1), so the crab acts first; when it calls
                // EndTurn, playersTurn is false, so the player's turn follows.
                BeginEnemyTurn();
                break;
            case "Outro":
                diaCon.StartDialogue(dialogueCollection["Outro2"], this, false);
                break;
            case "Outro2":
                diaCon.StartDialogue(dialogueCollection["Outro3"], this, false);
                break;
            case "Outro3":
                diaCon.StartDialogue(dialogueCollection["Outro4"], this, false);
                break;
            case "Outro4":
                // End loads the next scene by build index.
                End();
                break;
        }
    }

    /// <summary>
    /// The outro appears only after its two-second delay, so these stat changes and the animation
    /// are applied first.
    /// </summary>
    public override void EndLevel()
    {
        base.EndLevel();
        
        statChange.Animate();
        StatsHandler.ChangeStat(StatsHandler.SKILL, 1);
        StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, 1);
        StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, 1);
        // Refreshes the stat display once all changes are in.
        statsUI.UpdateStats();
    }
}
