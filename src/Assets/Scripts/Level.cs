using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-scene script that plays intro and outro dialogues and tells LevelController when fighting
/// begins or ends.
/// </summary>
public abstract class Level : MonoBehaviour, IDialogueStarter
{
    // Inspector scope
    [SerializeField] protected DialogueController diaCon;
    [SerializeField] protected StatChange statChange;

    // Local scope
    private LevelController levelCon;
    protected Dictionary<string, Dialogue> dialogueCollection;
    protected const string speakBreak = "{ ";
    
    private void Start()
    {
        dialogueCollection = new Dictionary<string, Dialogue>();
        PopulateDialogueCollection(dialogueCollection);
    }
    
    /// <summary>
    /// Needs an "Intro" entry, and Start must already have filled the collection.
    /// </summary>
    public void StartLevel(LevelController levelController)
    {
        levelCon = levelController;
        diaCon.StartDialogue(dialogueCollection["Intro"], this);
    }

    /// <summary>
    /// Needs an "Outro" entry; it opens after the default two-second delay.
    /// </summary>
    public virtual void EndLevel()
    {
        diaCon.StartDialogue(dialogueCollection["Outro"], this);
    }
    
    /// <summary>
    /// Begin gives the player the first turn; BeginEnemyTurn gives it to the enemy.
    /// </summary>
    protected void Begin() => levelCon.Begin();
    protected void BeginEnemyTurn() => StartCoroutine(levelCon.StartTurn(1));
    protected void End() => levelCon.End();
    protected void EndGame() => levelCon.EndGame();

    /// <summary>
    /// Puts all dialogues that this level has into the dictionary
    /// </summary>
    /// <param name="d">reference to the dictionary</param>
    protected abstract void PopulateDialogueCollection(Dictionary<string, Dialogue> d);

    /// <summary>
    /// Called by diacon to let level know specific dialogue is done
    /// </summary>
    /// <param name="key">key to the dialogue that is done</param>
    public virtual void DialogueDone(string key) { }
}
