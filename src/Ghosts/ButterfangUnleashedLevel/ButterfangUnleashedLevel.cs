/*
 * Final Butterfang fight: Intro and Intro2 lead into Begin, so the player acts first, and a
 * four-part outro from Outro to Outro4 ends in End. There is no EndLevel override, so the enemy's
 * death only starts the outro.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButterfangUnleashedLevel : Level
{
    [SerializeField] private Sprite ghostSprite;
    [SerializeField] private Sprite playerSprite;

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        string key = "Intro";
        // Three sentences share one sprite: DisplayNextSentence dequeues an image only while one
        // is left, so ghostSprite stays on screen for the second and third.
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "Dear lord, we’re doomed!",
            "You just had to pretend to be a sorceress!{ Now Butterfang transformed.{ Not even your father would be a match for this!",
            "We must retreat!"
        }, new Sprite[] { ghostSprite }));


        key = "Intro2";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "I can’t let Butterfang terrorize the innocents.{ This ends now!"
        }, new Sprite[] { playerSprite }));
        

        key = "Outro";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "I-I did it?{ I defeated Butterfang!"
        }, new Sprite[] { playerSprite }));


        key = "Outro2";
        // Each sentence needs its own click once typed out; a click during typing only completes
        // the current sentence.
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "W-what?{ How can this be?",
            "There’s no way.{ The legends must have been wrong.{ Butterfang was probably not as powerful as they claimed.{ If your pathetic attempts at magic could-"
        }, new Sprite[] { ghostSprite }));


        key = "Outro3";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "Just stop.{ I am sick and tired of listening to you.{ You bring nothing but negativity!"
        }, new Sprite[] { playerSprite }));
        

        key = "Outro4";
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "And what are you going to do about it?{ Summon water in your eyes with that weak magic of yours?"
        }, new Sprite[] { ghostSprite }));
    }

    /// <summary>
    /// Every follow-up passes false, so it opens at once instead of after the two-second delay used
    /// for Intro and Outro.
    /// </summary>
    public override void DialogueDone(string key)
    {
        switch (key)
        {
            case "Intro":
                diaCon.StartDialogue(dialogueCollection["Intro2"], this, false);
                break;
            case "Intro2": 
                Begin();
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
            // End loads the scene after this one in build order.
            case "Outro4": 
                End();
                break;
        }
    }
}
