/*
 * Ghost for the baby goblin level. A Fireball cast plays a two-part exchange: first the ghost's
 * taunt after the usual two-second delay, then the player's reply at once. Only after that does
 * player.GhostFinished return control.
 */
using System.Collections.Generic;
using UnityEngine;

public class BabbyGobGhost : Ghost
{
    public override void SpellCast(string spell, bool castCorrectly)
    {
        // Only the spell name is checked here; castCorrectly is not consulted.
        if (spell == "Fireball")
        {
            diaCon.StartDialogue(dialogueCollection["FirstAttack"], this);
        }
    }

    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "FirstAttack":
                diaCon.StartDialogue(dialogueCollection["FirstAttack2"], this, false);
                break;
            case "FirstAttack2":
                player.GhostFinished();
                break;
        }
    }

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "FirstAttack";
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "Not even good enough to kill one measly baby goblin.{ Pathetic.{ You would have been a grand berserker, but you chose this."
        }, new Sprite[] { ghostSprite }));


        key = "FirstAttack2";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "Get out of my head."
        }, new Sprite[] { playerSprite }));
    }
}
