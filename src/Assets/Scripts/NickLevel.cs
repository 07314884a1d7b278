/*
 * Frames the final fight with an intro line that calls Begin and a two-part outro that takes down
 * the battle scene. When Outro ends, the game UI and the Nick object are hidden, the sun circle
 * animator is triggered and the player's sunlight effects are cleared. Outro2 then plays before
 * End is called.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NickLevel : Level
{
    [SerializeField]
    private Sprite ghostSprite;
    [SerializeField]
    private Sprite playerSprite;
    [SerializeField]
    private GameObject gameUI;
    [SerializeField]
    private GameObject nick;
    [SerializeField]
    private Player player;
    [SerializeField]
    private Animator sunCircleAnimator;
    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Intro";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "I’ll show you how weak my magic is first hand." },
                new Sprite[] { playerSprite }
            )
        );
        key = "Outro";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.ghostName,
                new string[] { "Noooooooooooo!" },
                new Sprite[] { ghostSprite }
            )
        );

        key = "Outro2";
        d.Add(
            key,
            new Dialogue(
                key,
                StatsHandler.playerName,
                new string[] { "...", "I feel, so much lighter.", "Come, let’s go take on the world!" },
                new Sprite[] { playerSprite }
            )
        );
    }

    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "Intro":
                Begin();
                break;
            case "Outro":
                gameUI.SetActive(false);
                nick.SetActive(false);
                // The trigger name must match a trigger parameter in the Animator controller, or
                // SetTrigger has no effect.
                sunCircleAnimator.SetTrigger("Animate");
                // Clears the beams and blue fire left active by the Purging Sunlight animation and
                // shows the player's basic sprite.
                player.FinishPurgingSunlight();
                diaCon.StartDialogue(dialogueCollection["Outro2"], this, false);
                break;
            case "Outro2":
                End();
                break;
            default:
                break;
        }
    }
}
