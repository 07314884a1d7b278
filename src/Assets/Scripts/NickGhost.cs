/*
 * Scripts the ghost's reactions in the final fight by counting spells rather than checking which
 * spell was cast. Each call to SpellCast raises spellCounter. Each of the first three calls opens
 * a dialogue whose follow-up, chosen in DialogueDone, ends with player.GhostFinished; from the
 * fourth call on, the turn ends at once. The second and third exchanges also raise stats, refresh
 * the stats UI and animate. The second also shows the goodGhost object, and the third re-enables
 * ability index 3.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NickGhost : Ghost
{
    /// <summary>
    /// Never reset in this class, so the sequence plays once per instance: cast 1 starts Dia1, cast
    /// 2 starts Dia2, cast 3 starts Dia3, and cast 4 and later skip straight to GhostFinished.
    /// </summary>
    private int spellCounter = 0;
    [SerializeField]
    private Sprite goodGhostSprite;
    [SerializeField]
    private AbilitiesContainer abilitiesContainer;
    [SerializeField]
    private GameObject goodGhost;
    [SerializeField]
    private StatChange statChange;
    private string goodGhostName = "";
    /// <summary>
    /// Neither the spell name nor castCorrectly affects which branch runs; only the count does.
    /// </summary>
    public override void SpellCast(string spell, bool castCorrectly)
    {
        spellCounter++;
        switch (spellCounter)
        {
            case 1:
                diaCon.StartDialogue(dialogueCollection["Dia1"], this, true);
                break;
            case 2:
                diaCon.StartDialogue(dialogueCollection["Dia2"], this, true);
                break;
            case 3:
                diaCon.StartDialogue(dialogueCollection["Dia3"], this, true);
                break;
            default:
                player.GhostFinished();
                break;
        }
    }

    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "Dia1":
                diaCon.StartDialogue(dialogueCollection["Dia12"], this, false);
                break;
            case "Dia12":
                player.GhostFinished();
                break;
            case "Dia2":
                diaCon.StartDialogue(dialogueCollection["Dia22"], this, false);
                // goodGhost is activated right after Dia22 is started, which is the first dialogue
                // using goodGhostSprite.
                goodGhost.SetActive(true);
                break;
            case "Dia22":
                // Dia22 grants 10 to confidence, attack and focus, then refreshes the UI and the
                // animation before the turn ends.
                StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, 10);
                StatsHandler.ChangeStat(StatsHandler.ATTACK, 10);
                StatsHandler.ChangeStat(StatsHandler.FOCUS, 10);
                statsUI.UpdateStats();
                statChange.Animate();
                player.GhostFinished();
                break;
            case "Dia3":
                diaCon.StartDialogue(dialogueCollection["Dia32"], this, false);
                // Unlike Dia22, the rewards here are applied while Dia32 is starting, not after it
                // ends, and focus rises by 81 instead of 10.
                StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, 10);
                StatsHandler.ChangeStat(StatsHandler.ATTACK, 10);
                StatsHandler.ChangeStat(StatsHandler.FOCUS, 81);
                statsUI.UpdateStats();
                statChange.Animate();
                // Makes child index 3 of the ability list active so Up and Down can select it
                // again.
                abilitiesContainer.ActivateAbility(3);
                break;
            case "Dia32":
                // Only the end of Dia32 returns control to the player after the third exchange.
                player.GhostFinished();
                break;
            default:
                break;
        }
    }

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Dia1";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[]
                {
                    "What are you trying to accomplish?" + speakBreak + "You need me, and I will never give you up!"
                },
                new Sprite[] { ghostSprite }
            )
        );

        key = "Dia12";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "I don’t need you." + speakBreak + "You only ever let me down." },
                new Sprite[] { playerSprite }
            )
        );

        key = "Dia2";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[] { "You will never be a real sorceress!" },
                new Sprite[] { ghostSprite }
            )
        );

        key = "Dia22";
        d.Add(
            key,
            new Dialogue(
                key,
                goodGhostName,
                new string[] { "You are a sorceress." },
                new Sprite[] { goodGhostSprite }
            )
        );

        key = "Dia3";
        d.Add(
            key,
            new Dialogue(
                key,
                goodGhostName,
                new string[] { "You can accomplish anything you set your mind to." },
                new Sprite[] { goodGhostSprite }
            )
        );

        key = "Dia32";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[] { "My power, it’s waning!" + speakBreak + "Stop this at once!" },
                new Sprite[] { ghostSprite }
            )
        );
    }
}
