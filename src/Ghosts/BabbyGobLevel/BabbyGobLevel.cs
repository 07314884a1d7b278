/*
 * Baby goblin level: defines the intro and outro dialogues and chains them through DialogueDone,
 * with each follow-up starting without the two-second delay. Intro through Intro3 ends in Begin,
 * which gives the player the first turn. Outro through Outro3 ends in End, which loads the next
 * scene, and EndLevel also raises stats when the enemy dies.
 */
using System.Collections.Generic;
using UnityEngine;

public class BabbyGobLevel : Level
{
    private string babbyGobName = "Babby Gob";
    [SerializeField] private Sprite babbyGobSprite;
    [SerializeField] private Sprite ghostSprite;
    [SerializeField] private Sprite playerSprite;
    [SerializeField] private StatsUI statsUI;

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
        // Level.StartLevel and EndLevel look up Intro and Outro by these exact keys, so both must
        // exist; Dictionary.Add throws if a key is added twice.
        string key = "Intro";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "A baby goblin?",
            "If this is the kind of monsters protecting Butterfang’s nest, it shouldn’t be an issue killing it before it completes its metamorphosis."
        }, new Sprite[] { playerSprite }));
        
        
        key = "Intro2";
        // Each '{' makes DialogueController pause for punctuationTime without printing the brace,
        // so the sentence is shown in beats.
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "At least it wouldn’t be, if you used your father’s battle axe.{ The weapon you were meant to hold, not some coward’s magic crystal."
        }, new Sprite[] { ghostSprite }));
        
        
        key = "Intro3";
        d.Add(key, new Dialogue(key, babbyGobName, new string[]
        {
            "Arawr!"
        }, new Sprite[] { babbyGobSprite }));
        
        
        key = "Outro";
        d.Add(key, new Dialogue(key, babbyGobName, new string[]
        {
            "Waah!"
        }, new Sprite[] { babbyGobSprite }));
        
        
        key = "Outro2";
        d.Add(key, new Dialogue(key, StatsHandler.ghostName, new string[]
        {
            "Couldn’t even finish it off, your father would be so ashamed."
        }, new Sprite[] { ghostSprite }));
        
        
        key = "Outro3";
        d.Add(key, new Dialogue(key, StatsHandler.playerName, new string[]
        {
            "I am not my father!{ Ugh…{ Maybe I can’t do it…{ But damn it all, I have to try!{ We need to press on."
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
        }
    }

    /// <summary>
    /// base.EndLevel only schedules the outro after a two-second delay, so the stat animation and
    /// the SKILL, CONFIDENCE and ATTACK increases land before the dialogue box opens.
    /// </summary>
    public override void EndLevel()
    {
        base.EndLevel();
        
        statChange.Animate();
        StatsHandler.ChangeStat(StatsHandler.SKILL, 1);
        StatsHandler.ChangeStat(StatsHandler.CONFIDENCE, 1);
        StatsHandler.ChangeStat(StatsHandler.ATTACK, 1);
        // Refreshes the stat display after all three changes are applied.
        statsUI.UpdateStats();
    }
}
