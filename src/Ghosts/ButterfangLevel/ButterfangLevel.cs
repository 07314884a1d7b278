/*
 * Butterfang level: chains Intro through Intro3 into Begin, and Outro into Outro2 into End, with
 * each follow-up dialogue starting without the two-second delay. When the enemy dies, EndLevel
 * plays a three-frame sprite death sequence alongside the outro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButterfangLevel : Level
{
    [SerializeField] private Sprite ghostSprite;
    [SerializeField] private Sprite playerSprite;
    
    // Inspector scope
    [SerializeField] GameObject defaultSprite;
    [SerializeField] GameObject dead1Sprite;
    [SerializeField] GameObject dead2Sprite;

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Intro";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "Oh no, Butterfang has grown much faster than anticipated. We must kill it before it can transform!"
        }, new Sprite[] { playerSprite }));


        key = "Intro2";
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "Then put away the magic and embrace your inner berserker!"
        }, new Sprite[] { ghostSprite }));


        key = "Intro3";
        // The '{' marks are pauses in typing, and the single playerSprite stays up for the whole
        // sentence.
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "No.{ I don’t need you, or my father’s approval.{ I am a sorceress."
        }, new Sprite[] { playerSprite }));


        key = "Outro";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "D-did we do it?"
        }, new Sprite[] { playerSprite }));


        key = "Outro2";
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "You were lucky you caught it before it could transform.{ Your feeble magic wouldn’t stand a chance against fully transformed Butterfang!"
        }, new Sprite[] { ghostSprite }));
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
                Begin();
                break;
            case "Outro":
                diaCon.StartDialogue(dialogueCollection["Outro2"], this, false);
                break;
            // Outro2 is the last link, so End loads the next scene by build index.
            case "Outro2":
                End();
                break;
        }
    }
    
    /// <summary>
    /// The death coroutine starts first and finishes after one second, well before the outro
    /// dialogue appears two seconds later.
    /// </summary>
    public override void EndLevel()
    {
        StartCoroutine(DeathAnimation());
        base.EndLevel();
    }

    /// <summary>
    /// Timeline: at 0.2 s the default sprite gives way to dead1, at 0.6 s dead1 gives way to dead2,
    /// and at 1.0 s dead2 is hidden, leaving none of the three visible.
    /// </summary>
    private IEnumerator DeathAnimation()
    {
        yield return new WaitForSeconds(.2f);
        defaultSprite.SetActive(false);
        dead1Sprite.SetActive(true);
        yield return new WaitForSeconds(.4f);
        dead1Sprite.SetActive(false);
        dead2Sprite.SetActive(true);
        yield return new WaitForSeconds(.4f);
        dead2Sprite.SetActive(false);
    }
}
