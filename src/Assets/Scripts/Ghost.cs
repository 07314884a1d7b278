using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Commentator that answers the player's spells with dialogue, then hands control back through
/// player.GhostFinished.
/// </summary>
public abstract class Ghost : MonoBehaviour, IDialogueStarter
{
    // Script scope
    [SerializeField] protected DialogueController diaCon;
    [SerializeField] protected Sprite ghostSprite;
    [SerializeField] protected Sprite playerSprite;
    [SerializeField] protected StatsUI statsUI;
    
    protected  Player player;
    protected Dictionary<string,Dialogue> dialogueCollection;
    /// <summary>
    /// Pause marker read by DialogueController; "{" waits punctuationTime and is never shown.
    /// </summary>
    protected const string speakBreak = "{ ";

    void Start()
    {
        // Filled in Start, so no dialogue can be looked up before that. Keys must be unique, since
        // Dictionary.Add throws on duplicates.
        dialogueCollection = new Dictionary<string, Dialogue>();
        PopulateDialogueCollection(dialogueCollection);
    }

    // Called by level script to pass reference to Player
    public void Initialize(Player player) => this.player = player;

    // Called by player to let ghost object "talk" to let level handle reaction
    public abstract void SpellCast(string spell, bool castCorrectly);

    /// <summary>
    /// Called by diacon to let level know specific dialogue is done
    /// </summary>
    /// <param name="key">key to the dialogue that is done</param>
    public abstract void DialogueDone(string key);

    /// <summary>
    /// Puts all dialogues that this level has into the dictionary
    /// </summary>
    /// <param name="d">reference to the dictionary</param>
    protected abstract void PopulateDialogueCollection(Dictionary<string, Dialogue> d);
}
