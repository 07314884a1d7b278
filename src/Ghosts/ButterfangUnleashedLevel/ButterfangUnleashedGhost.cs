/*
 * Ghost with no dialogues for this level: every spell cast, correct or not, at once returns
 * control through player.GhostFinished.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButterfangUnleashedGhost : Ghost
{
    public override void SpellCast(string spell, bool castCorrectly)
    {
        player.GhostFinished();
    }

    public override void DialogueDone(string key) { }

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d) { }
}
