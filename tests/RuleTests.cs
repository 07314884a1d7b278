/*
 * Drives scripted play sessions through the Play helper by loading a level, pressing keys and
 * advancing time. Each test then asserts on what the UI shows, on dialogue speakers, stats and
 * fired events.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void CastFailsOnAWrongKeyAndWhenFocusTimeRunsOut()
    {
        Play.Load(0);
        Play.ToPlayersTurn();
        Play.Press(KeyCode.Return);
        // Presses a wrong key for the first arrow, and expects the first action button's colour to
        // read (1, 0, 0).
        Play.Press(Play.WrongKeyFor(Play.Arrows()[0]));
        Assert.Equal("(1, 0, 0)", Play.Shown("gameUI/combatUI/actionButtons[0].colour"));
        Play.Press(Play.KeyFor(Play.Arrows()[0]));
        // After the right key, the combat UI still shows at 0.4 s and is gone by 0.5 s. Then the
        // enemy health bar settles at 0.5.
        Play.Run(0.4f);
        Assert.Equal("shown", Play.Shown("gameUI/combatUI"));
        Play.Run(0.1f);
        Assert.Null(Play.Shown("gameUI/combatUI"));
        Play.Run(1.3f);
        Assert.Equal("0.5", Play.Shown("gameUI/enemyHealthBar.scale"));

        Play.Load(0);
        // With focus at 4 and no key pressed, the timer bar reads 0.5 after 1 s. The UI still
        // shows at 1.9 s and is gone by 2.1 s.
        StatsHandler.focus = 4;
        Play.ToPlayersTurn();
        Play.Press(KeyCode.Return);
        Play.Run(1f);
        Assert.Equal("0.5", Play.Shown("gameUI/combatUI/timerBar.scale"));
        Play.Run(0.9f);
        Assert.Equal("shown", Play.Shown("gameUI/combatUI"));
        Play.Run(0.2f);
        Assert.Null(Play.Shown("gameUI/combatUI"));
        Play.Run(1.3f);
        Assert.Equal("0.5", Play.Shown("gameUI/enemyHealthBar.scale"));
    }

    [Fact]
    public void MenuWrapsRoundAndSkipsHiddenAbilities()
    {
        Play.Load(6);
        Play.ToPlayersTurn();
        // Up from the start highlights Explosion rather than Fireball, and Down brings the
        // highlight back to Fireball.
        Play.Press(KeyCode.UpArrow);
        Assert.Equal(Play.White, Play.Shown("gameUI/abilities/Fireball.colour"));
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Explosion.colour"));
        Play.Press(KeyCode.DownArrow);
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Fireball.colour"));
        Assert.Equal(Play.White, Play.Shown("gameUI/abilities/Explosion.colour"));
    }

    [Fact]
    public void ClaymoreCrabGhostTalksOnTheSecondSpellOnly()
    {
        Play.Load(3);
        Play.Run(3.1f);
        Play.Talk();
        Play.Run(2.6f);
        Play.CastAndHit();
        Play.Run(2f);
        // No dialogue box appears after the first cast.
        Assert.Null(Play.Shown("dialogueBox"));

        Play.Run(0.6f);
        Play.CastAndHit();
        Play.Run(2f);
        Play.Fired();
        Assert.Equal(new[] { "Nick Ghastley", "Claymore Crab", "", "Claymore Crab" }, Play.Speakers(Play.Talk()));
        Assert.Equal(new[] { "5" }, Play.Stats("confidence"));
        Play.Run(1.1f);
        // After the second cast, exactly these two events are expected, in this order.
        Assert.Equal(new[] { "gameUI/statChange fires Animate", "enemy fires Tackle" }, Play.Fired());
    }
}
