/*
 * Ghost with no dialogues for this level: any spell, correct or not, immediately hands control
 * back through player.GhostFinished.
 */
using System.Collections.Generic;

public class ButterfangGhost : Ghost
{
    public override void SpellCast(string spell, bool castCorrectly)
    {
        player.GhostFinished();
    }

    public override void DialogueDone(string key) { }

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d) { }
}
