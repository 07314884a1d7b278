using System.Collections.Generic;

public class DummyGhost : Ghost
{
    /// <summary>
    /// Ignores spells and never calls player.GhostFinished.
    /// </summary>
    public override void SpellCast(string spell, bool castCorrectly)
    {
        // Do nothing, dummy ghost. Ha Ha Ha.
    }

    public override void DialogueDone(string key) { }

    protected override void PopulateDialogueCollection(Dictionary<string, Dialogue> d)
    {
    }
}
