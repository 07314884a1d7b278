/*
 * Ghost for the crab level that interrupts once. The second spell cast plays a four-part
 * conversation instead of ending the ghost's turn, and confidence drops when the first part
 * finishes. Every other cast calls player.GhostFinished right away, and the ghost and player
 * sprites come from the Ghost base class.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClaymoreCrabGhost : Ghost
{
    private string claymoreCrabName = "Claymore Crab";
    [SerializeField] private Sprite claymoreCrabSprite;
    [SerializeField] private StatChange statChange;

    /// <summary>
    /// Counts every cast in this level and is never reset.
    /// </summary>
    private int spellCounter;
    
    public override void SpellCast(string spell, bool castCorrectly)
    {
        spellCounter++;

        // Only the second cast matches: cast 2 plays CrabTalk, while casts 1 and 3 onward go
        // straight to GhostFinished.
        if (spellCounter == 2)
        {
            diaCon.StartDialogue(dialogueCollection["CrabTalk"], this);
            // Returning here holds back GhostFinished until CrabTalk4 is done.
            return;
        }

        player.GhostFinished();
    }

    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "CrabTalk":
                // The confidence drop and its animation happen before CrabTalk2, which starts
                // without delay.
                StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, -1);
                statsUI.UpdateStats();
                statChange.Animate();
                diaCon.StartDialogue(dialogueCollection["CrabTalk2"], this, false);
                break;
            case "CrabTalk2":
                diaCon.StartDialogue(dialogueCollection["CrabTalk3"], this, false);
                break;
            case "CrabTalk3":
                diaCon.StartDialogue(dialogueCollection["CrabTalk4"], this, false);
                break;
            case "CrabTalk4":
                // The player gets control back only after this last part.
                player.GhostFinished();
                break;
        }
    }

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "CrabTalk";
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "Unlike you, this fellow has understood the true art of war.{ He doesn’t need silly magic when his sword is grander than him.{ You will surely perish, using those childish smoke and mirrors against a real fighter such as him."
        }, new Sprite[] { ghostSprite }));


        key = "CrabTalk2";
        d.Add(key, new Dialogue(key, claymoreCrabName, new string[]
        {
            "Good sir, I necessitate to intercept!{ I must admit, that is quite a rude thing to say to a sorceress of such caliber!",
            "I say, a real duel is one held with good sportsmanship.{ Manners and respect for your opponent are necessary!{ Now let us continue, fair lady!"
        }, new Sprite[] { claymoreCrabSprite }));


        key = "CrabTalk3";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "B-but I don’t know if I can do it, and this really isn’t the time-"
        }, new Sprite[] { playerSprite }));
        
        
        key = "CrabTalk4";
        d.Add(key, new Dialogue(key, claymoreCrabName, new string[]
        {
            "You know what time it is?",
            "Claymore time!"
        }, new Sprite[] { claymoreCrabSprite }));
    }
}
