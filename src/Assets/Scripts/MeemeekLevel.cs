/*
 * Plays a scripted conversation with the Meemeek Chest as a fixed chain of eleven dialogues.
 * PopulateDialogueCollection registers each entry under a key from Intro to Intro11. DialogueDone
 * is called with the key of the dialogue that just finished and starts the next one through
 * diaCon. When Intro2 ends, the boss sprite and displayed name are swapped before Intro3 starts.
 * After Intro11 the class calls End; nothing in this class calls Begin, so the level goes from
 * Intro11 straight to End.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MeemeekLevel : Level
{
    /// <summary>
    /// Speaker name for the chest's own lines; the boss label set in DialogueDone holds the same
    /// text as a separate literal, so both need changing together.
    /// </summary>
    private string meemeekName = "Meemeek Chest";
    [SerializeField]
    private Sprite ghostSprite;
    [SerializeField]
    private Sprite playerSprite;
    [SerializeField]
    private Sprite meemeekSprite;
    [SerializeField]
    private SpriteChanger spriteChanger;
    [SerializeField]
    private TextMeshProUGUI bossName;
    /// <summary>
    /// Fills the shared dialogue map. Each key passed to d.Add must be unique, since Dictionary.Add
    /// throws ArgumentException on a repeated key, and each must match a case in DialogueDone for
    /// the chain to continue past it.
    /// </summary>
    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Intro";
        // Each Dialogue gets its key, the speaker name, its text entries and the portrait sprites;
        // speakBreak is concatenated between sentences inside one entry.
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[]
                {
                    "This again?" + speakBreak + "I’m not falling for it twice, this one is even obviously staring at me!"
                },
                new Sprite[] { playerSprite }
            )
        );

        // The numbering in the keys is only a name; the actual playing order comes from the switch
        // in DialogueDone.
        key = "Intro2";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[] { "A real hero would have just smashed it to bits already." },
                new Sprite[] { ghostSprite }
            )
        );

        // Intro3 carries two separate text entries for the chest but a single portrait sprite.
        key = "Intro3";
        d.Add(
            key,
            new Dialogue(
                key,
                meemeekName,
                new string[]
                {
                    "H-hold on!" + speakBreak + "You’re the first adventurer I’ve ever seen!" + speakBreak + "I just want to help!",
                    "I never really wanted to be a mimic, you know?" + speakBreak + "I just wanted to help adventurers, but my dad always told me that it’s all I’ll ever be." + speakBreak + "S-so I decided!" + speakBreak + "What if I just become a real chest giving away treasure!"
                },
                new Sprite[] { meemeekSprite }
            )
        );

        key = "Intro4";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "So…" + speakBreak + "You’ll give me something cool?" },
                new Sprite[] { playerSprite }
            )
        );

        key = "Intro5";
        d.Add(
            key,
            new Dialogue(
                key,
                meemeekName,
                new string[] { "W-well I don’t actually have any treasure…" + speakBreak + "B-but I have advice!" },
                new Sprite[] { meemeekSprite }
            )
        );

        key = "Intro6";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[] { "This is a waste of time." + speakBreak + "Slay this foolish fool!" },
                new Sprite[] { ghostSprite }
            )
        );

        key = "Intro7";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[]
                {
                    "Advice, huh?" + speakBreak + "Well, your situation does resemble mine a little…" + speakBreak + "What do you have for me?"
                },
                new Sprite[] { playerSprite }
            )
        );

        key = "Intro8";
        d.Add(
            key,
            new Dialogue(
                key,
                meemeekName,
                new string[]
                {
                    "Y-you want to hear it?" + speakBreak + "Finally!" + speakBreak + "I knew I could do it, dad!",
                    "If you just submit to your self-doubt and become what you were meant to be, life would be so much easier!",
                    "Wait no…" + speakBreak + "If you fill yourself with treasure, then everybody will like you!"
                },
                new Sprite[] { meemeekSprite }
            )
        );

        key = "Intro9";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "This doesn’t seem right either..." },
                new Sprite[] { playerSprite }
            )
        );

        key = "Intro10";
        d.Add(
            key,
            new Dialogue(
                key,
                meemeekName,
                new string[]
                {
                    "W-wait, I got it!" + speakBreak + "You’ll never be happy if you only try filling others’ expectations of you." + speakBreak + "Even if you do fulfil the expectations, you will only ever be a mimic.",
                    "You might have big scary teeth that scare people away, and little to no treasure to give, but that doesn’t mean you can’t be a real treasure chest on the inside." + speakBreak + "And that’s what really matters." + speakBreak + "Th-that’s at least what I think."
                },
                new Sprite[] { meemeekSprite }
            )
        );

        key = "Intro11";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "Well, I think there was something resembling advice in there." + speakBreak + "Thanks!" },
                new Sprite[] { playerSprite }
            )
        );
    }

    /// <summary>
    /// Advances the chain by looking up the next key in dialogueCollection. Renaming a key in
    /// PopulateDialogueCollection without changing it here makes the indexer throw
    /// KeyNotFoundException. Keys not listed fall through to default and do nothing, which stops
    /// the chain.
    /// </summary>
    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "Intro":
                diaCon.StartDialogue(dialogueCollection["Intro2"], this, false);
                break;
            case "Intro2":
                // The SpriteChanger swaps its renderer to its configured sprite and the boss label
                // is rewritten, just before the chest's first line (Intro3) starts, so the Intro
                // and Intro2 lines play before the reveal.
                spriteChanger.ChangeSprite();
                bossName.text = "Meemeek Chest";
                diaCon.StartDialogue(dialogueCollection["Intro3"], this, false);
                break;
            case "Intro3":
                diaCon.StartDialogue(dialogueCollection["Intro4"], this, false);
                break;
            case "Intro4":
                diaCon.StartDialogue(dialogueCollection["Intro5"], this, false);
                break;
            case "Intro5":
                diaCon.StartDialogue(dialogueCollection["Intro6"], this, false);
                break;
            case "Intro6":
                diaCon.StartDialogue(dialogueCollection["Intro7"], this, false);
                break;
            case "Intro7":
                diaCon.StartDialogue(dialogueCollection["Intro8"], this, false);
                break;
            case "Intro8":
                diaCon.StartDialogue(dialogueCollection["Intro9"], this, false);
                break;
            case "Intro9":
                diaCon.StartDialogue(dialogueCollection["Intro10"], this, false);
                break;
            case "Intro10":
                diaCon.StartDialogue(dialogueCollection["Intro11"], this, false);
                break;
            // The last dialogue hands control back to the level through End rather than starting
            // another dialogue.
            case "Intro11":
                End();
                break;
            default:
                break;
        }
    }
}
