/*
 * Reacts to the player's spells in the Mimic Chest fight when Player reports a hit through
 * SpellCast. A Fireball hands the turn straight back through player.GhostFinished. A Flame plays
 * two dialogues; once the second ends, it lowers confidence by one, refreshes the stats display,
 * plays the stat-change animation and hides the second ability entry before ending the turn. Any
 * other spell name matches no case here.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MimicChestGhost : Ghost
{
    [SerializeField]
    private AbilitiesContainer abilitiesContainer;
    [SerializeField]
    private StatChange statChange;
    public override void SpellCast(string spell, bool castCorrectly)
    {
        switch (spell)
        {
            case "Fireball":
                player.GhostFinished();
                break;
            case "Flame":
                diaCon.StartDialogue(dialogueCollection["Flame"], this, true);
                break;
            default:
                break;
        }
    }

    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "Flame":
                diaCon.StartDialogue(dialogueCollection["Flame2"], this, false);
                break;
            case "Flame2":
                StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, -1);
                statsUI.UpdateStats();
                statChange.Animate();
                // Hides child index 1 of the ability list, which AbilitiesContainer's Up and Down
                // then skip over.
                abilitiesContainer.DeactivateAbility(1);
                // GhostFinished ends the player's turn, so it comes after the stat and menu
                // updates.
                player.GhostFinished();
                break;
            default:
                break;
        }
    }

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Flame";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[]
                {
                    "You can’t even control that spell properly." + speakBreak + "You’re a worthless sorceress, you were meant to be a berserker and it is all you ever will be!"
                },
                new Sprite[] { ghostSprite }
            )
        );
        key = "Flame2";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[]
                {
                    "Dammit…" + speakBreak + "Maybe you’re right, I can’t even use this spell right." + speakBreak + "I should just stick to the simple stuff..."
                },
                new Sprite[] { playerSprite }
            )
        );
    }
}
