/*
 * Runs the dialogue around the Mimic Chest fight as two key chains that share one DialogueDone
 * handler. The intro chain goes Intro, Intro2, Intro3, Intro4 and then calls Begin; after Intro2
 * the boss sprite and name label are switched. The outro chain goes Outro, Outro2, Outro3 and then
 * calls End. EndLevel extends the base level ending by raising skill, confidence and attack by one
 * each and refreshing the stats UI.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MimicChestLevel : Level
{
    /// <summary>
    /// Speaker name for the mimic's line; the label text set in DialogueDone duplicates it as a
    /// separate literal.
    /// </summary>
    private string mimicName = "Mimic Chest";
    [SerializeField]
    private Sprite mimicChestSprite;
    [SerializeField]
    private Sprite ghostSprite;
    [SerializeField]
    private Sprite playerSprite;
    [SerializeField]
    private SpriteChanger spriteChanger;
    [SerializeField]
    private TextMeshProUGUI bossName;
    [SerializeField]
    private StatsUI statsUI;
    /// <summary>
    /// Registers all seven dialogues up front; keys must be unique for Dictionary.Add and must
    /// match the cases in DialogueDone.
    /// </summary>
    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Intro";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "A treasure chest?..." + speakBreak + "I could really use a gear upgrade." },
                new Sprite[] { playerSprite }
            )
        );

        key = "Intro2";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[]
                {
                    "You wouldn’t have needed any equipment other than your father’s axe, if you had just followed in his footsteps."
                },
                new Sprite[] { ghostSprite }
            )
        );

        key = "Intro3";
        d.Add(
            key,
            new Dialogue(
                key,
                mimicName,
                new string[] { "Arawr!" },
                new Sprite[] { mimicChestSprite }
            )
        );

        key = "Intro4";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "What?!" + speakBreak + "A mimic?!" + speakBreak + "And why does everything keep making that noise?!" },
                new Sprite[] { playerSprite }
            )
        );

        key = "Outro";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[]
                {
                    "You know what? I CAN do this! I will become the sorceress I’ve always wanted to be, and you can’t stop me."
                },
                new Sprite[] { playerSprite }
            )
        );

        key = "Outro2";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[]
                {
                    "I don’t need to stop you." + speakBreak + "You will stop yourself, when you inevitably fail this quest and realize your folly."
                },
                new Sprite[] { ghostSprite }
            )
        );

        key = "Outro3";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[]
                {
                    "It didn’t even have any treasure… Well, I don’t need that anyway! Let’s go!"
                },
                new Sprite[] { playerSprite }
            )
        );
    }

    /// <summary>
    /// Called with the key of the dialogue that just ended. Unknown keys do nothing, and a key
    /// missing from dialogueCollection makes the indexer throw KeyNotFoundException.
    /// </summary>
    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "Intro":
                diaCon.StartDialogue(dialogueCollection["Intro2"], this, false);
                break;
            case "Intro2":
                // Swaps the boss artwork through SpriteChanger and renames the label just before
                // the mimic's own line, so the first two lines play before the reveal.
                spriteChanger.ChangeSprite();
                bossName.text = "Mimic Chest";
                diaCon.StartDialogue(dialogueCollection["Intro3"], this, false);
                break;
            case "Intro3":
                diaCon.StartDialogue(dialogueCollection["Intro4"], this, false);
                break;
            case "Intro4":
                // The intro chain ends by starting the fight rather than another dialogue.
                Begin();
                break;
            case "Outro":
                diaCon.StartDialogue(dialogueCollection["Outro2"], this, false);
                break;
            case "Outro2":
                diaCon.StartDialogue(dialogueCollection["Outro3"], this, false);
                break;
            case "Outro3":
                End();
                break;
            default:
                break;
        }
    }

    public override void EndLevel()
    {
        // The base ending runs first, then the rewards are applied.
        base.EndLevel();
        statChange.Animate();
        StatsHandler.ChangeStat(StatsHandler.SKILL, 1);
        StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, 1);
        StatsHandler.ChangeStat(StatsHandler.ATTACK, 1);
        // The UI refresh comes after all three ChangeStat calls, so the display reads the values
        // after every change.
        statsUI.UpdateStats();
    }
}
