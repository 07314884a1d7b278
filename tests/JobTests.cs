/*
 * Drives the game's scenes through Play and the stubbed engine, and checks the screen text that
 * the engine reports. Each test starts with Play.Load, which resets the four stats and refills the
 * build list before loading. The engine keeps objects, time and pending triggers in static fields
 * that every test shares. Time moves only in whole frames of 1/60 s, so Run(3.1f) is
 * Math.Round(186.0), which is 186 frames, and the waits are sized to land just before or just
 * after points the scenes are expected to reach. Play.Fired empties the engine's change list, so
 * calling it before an action keeps later assertions to that action's triggers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, each through the scenes that the example program builds.
/// </summary>
public class JobTests
{
    [Fact]
    public void GameStartsOnSceneZeroAndLevelsFollowInBuildOrderBackToZero()
    {
        Play.Load(0);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        string[] order = Enumerable.Range(0, 8).Select(i =>
        {
            // This runs outside a frame, so RequestLoad loads at once and the name read on the
            // next line is already the new scene's. The loop leaves Credits, index 7, active.
            SceneManager.LoadScene(i);
            return SceneManager.GetActiveScene().name;
        }).ToArray();
        Assert.Equal(new[] { "Babby Gob", "Mimic Chest", "Meemeek", "Claymore Crab", "Butterfang", "Butterfang Unleashed", "Nick", "Credits" }, order);

        // That is 186 frames, after which Credits is expected to have its dialogue open with
        // exactly three sentences.
        Play.Run(3.1f);
        Assert.Equal(3, Play.Talk().Count);
        // Six more frames. A load requested inside a frame runs at that frame's end, so the return
        // to scene 0 is already done.
        Play.Run(0.1f);

        Assert.Equal("Babby Gob", SceneManager.GetActiveScene().name);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DialogueOpensThenTypesPausesSkipsAndChains()
    {
        Play.Load(0);
        // At 174 frames the box must still be hidden. The next 12 frames make 186, by which time
        // it must be open and partly typed.
        Play.Run(2.9f);
        Assert.Null(Play.Shown("dialogueBox"));

        Play.Run(0.2f);
        string typed = Play.Shown("dialogueBox/dialogueText.text");
        // The typed text must be a strict prefix of the first sentence, proving that typing is
        // gradual rather than instant.
        Assert.True(typed.Length < 14 && "A baby goblin?".StartsWith(typed), typed);
        Assert.Equal("playerSprite", Play.Shown("dialogueBox/image.sprite"));
        // Mouse0 must finish the sentence at once instead of moving on.
        Play.Press(KeyCode.Mouse0);
        Assert.Equal("A baby goblin?", Play.Shown("dialogueBox/dialogueText.text"));
        // Return, Space and KeypadEnter are each expected to work as a "next" key, which brings
        // the dialogue to Nick's sentence.
        Play.Press(KeyCode.Return);
        Play.Press(KeyCode.Space);
        Play.Press(KeyCode.KeypadEnter);

        Assert.Equal("Nick Ghastley", Play.Shown("dialogueBox/nameText.text"));
        Assert.Equal("ghostSprite", Play.Shown("dialogueBox/image.sprite"));
        // After 30 frames the text must stop at the comma and still be there 6 frames later. That
        // pins a pause in the middle of the typing.
        Play.Run(0.5f);
        Assert.Equal("At least it wouldn’t be,", Play.Shown("dialogueBox/dialogueText.text"));
        Play.Run(0.1f);
        Assert.Equal("At least it wouldn’t be,", Play.Shown("dialogueBox/dialogueText.text"));
        // Steps one frame at a time, capped at 200 frames, until "axe." is reached. The 54 frames
        // after that must show no progress, and 12 more must resume with " Th".
        for (int i = 0; i < 200 && !Play.Shown("dialogueBox/dialogueText.text").EndsWith("axe."); i++)
        {
            Play.Run(Engine.frameTime);
        }
        Play.Run(0.9f);
        Assert.EndsWith("axe.", Play.Shown("dialogueBox/dialogueText.text"));
        Play.Run(0.2f);
        Assert.Contains("axe. Th", Play.Shown("dialogueBox/dialogueText.text"));
        // No brace may ever reach the screen while a sentence is being typed.
        Assert.DoesNotContain("{", Play.Shown("dialogueBox/dialogueText.text"));
        // Return during typing shows the whole sentence, with its pauses skipped.
        Play.Press(KeyCode.Return);
        Assert.Equal("At least it wouldn’t be, if you used your father’s battle axe. The weapon you were meant to hold, not some coward’s magic crystal.",
            Play.Shown("dialogueBox/dialogueText.text"));

        Play.Press(KeyCode.Return);
        Assert.Equal("Babby Gob", Play.Shown("dialogueBox/nameText.text"));
        Play.Press(KeyCode.Return);
        Play.Press(KeyCode.Return);
        Assert.Null(Play.Shown("dialogueBox"));
        // After the dialogue closes, 66 frames are expected to reach the player's turn, which
        // shows as Fireball highlighted yellow.
        Play.Run(1.1f);
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Fireball.colour"));

        Sprite[] portraits = { new Sprite("first"), new Sprite("second"), new Sprite("third"), new Sprite("fourth") };
        // Starts a dialogue directly rather than through the scene. With four portraits for two
        // sentences, the test expects "a}b}c" to show as "abc" with the third portrait, and "d"
        // with the fourth.
        Object.FindObjectOfType<DialogueController>().StartDialogue(
            new Dialogue("Portraits", "Nick Ghastley", new[] { "a}b}c", "d" }, portraits), Object.FindObjectOfType<Level>(), false);
        Play.Press(KeyCode.Return);
        Assert.Equal("abc", Play.Shown("dialogueBox/dialogueText.text"));
        Assert.Equal("third", Play.Shown("dialogueBox/image.sprite"));
        Play.Press(KeyCode.Return);
        Assert.Equal("fourth", Play.Shown("dialogueBox/image.sprite"));
    }

    [Fact]
    public void TurnsAlternateWithTheEnemyFirstInClaymoreCrab()
    {
        Play.Load(3);
        Play.Run(3.1f);
        // Talk reads the intro and Fired throws away the triggers from it, so the next assertion
        // sees only those of the following 66 frames.
        Play.Talk();
        Play.Fired();
        Play.Run(1.1f);
        Assert.Equal(new[] { "enemy fires Tackle" }, Play.Fired());
        // During the enemy's attack no ability is highlighted. The highlight returns 90 frames
        // later.
        Assert.Equal(Play.White, Play.Shown("gameUI/abilities/Fireball.colour"));

        Play.Run(1.5f);
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Fireball.colour"));
        Play.CastAndHit();
        Play.Fired();
        Play.Run(1.1f);
        // Each player cast is expected to be answered by another Tackle from the enemy.
        Assert.Equal(new[] { "enemy fires Tackle" }, Play.Fired());
    }

    [Fact]
    public void AbilityMenuMovesTheHighlightAndCastsTheHighlighted()
    {
        Play.Load(4);
        Play.ToPlayersTurn();
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Fireball.colour"));

        // DownArrow moves the highlight from Fireball to Flame. S and W are then expected to act
        // as down and up, ending on Explosion.
        Play.Press(KeyCode.DownArrow);
        Assert.Equal(Play.White, Play.Shown("gameUI/abilities/Fireball.colour"));
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Flame.colour"));
        Play.Press(KeyCode.S);
        Play.Press(KeyCode.W);
        Play.Press(KeyCode.S);
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Explosion.colour"));

        // KeypadEnter casts, clearing the highlight and showing five arrows. Arrows reads action
        // button slots 0 to 4 and keeps those that are shown.
        Play.Press(KeyCode.KeypadEnter);
        Assert.Equal(Play.White, Play.Shown("gameUI/abilities/Explosion.colour"));
        Assert.Equal(5, Play.Arrows().Length);
    }

    [Fact]
    public void CastingCorrectlyDealsEachSpellsDamage()
    {
        Play.Load(5);
        Play.ToPlayersTurn();
        // Fireball shows three arrows. The correct key for the first one removes it, leaving two,
        // and CastCorrectly then presses the keys for the rest.
        Play.Press(KeyCode.Return);
        Assert.Equal(3, Play.Arrows().Length);
        Play.Press(Play.KeyFor(Play.Arrows()[0]));
        Assert.Equal(2, Play.Arrows().Length);
        Play.CastCorrectly();
        Play.Run(1.3f);
        // Scale is printed as "0.###", so the exact values can be checked. The bar is expected to
        // go from 1 to 0.8, then 0.5 after Flame, then 0.1 after Explosion, whose animation is
        // given 1.8 s.
        Assert.Equal("0.8", Play.Shown("gameUI/enemyHealthBar.scale"));

        Play.Run(2.6f);
        Play.Press(KeyCode.DownArrow);
        Play.CastAndHit();
        Assert.Equal("0.5", Play.Shown("gameUI/enemyHealthBar.scale"));

        Play.Run(2.6f);
        Play.Press(KeyCode.DownArrow);
        Play.Press(KeyCode.DownArrow);
        Play.CastAndHit(1.8f);
        Assert.Equal("0.1", Play.Shown("gameUI/enemyHealthBar.scale"));
    }

    [Fact]
    public void EnemyHealthBarFollowsHpNeverBelowZeroAndTheOutroFollows()
    {
        Play.Load(0);
        Play.ToPlayersTurn();
        Play.Press(KeyCode.Return);
        Play.CastCorrectly();
        Play.Run(1.25f);
        Assert.Equal("0.2", Play.Shown("gameUI/enemyHealthBar.scale"));
        // The yellow bar must trail the red one, lying strictly between the old and new sizes 75
        // frames after the hit. A second later it must have caught up to 0.2.
        Assert.InRange(float.Parse(Play.Shown("gameUI/enemyHealthBarYellow.scale")), 0.25f, 0.99f);
        Play.Run(1f);
        Assert.Equal("0.2", Play.Shown("gameUI/enemyHealthBarYellow.scale"));

        Play.Run(1f);
        Play.Talk();
        Play.Run(2.6f);
        Play.CastAndHit();
        // A finishing hit must leave the bar at exactly "0", not below it.
        Assert.Equal("0", Play.Shown("gameUI/enemyHealthBar.scale"));
        Play.Run(1f);
        Assert.Equal("0", Play.Shown("gameUI/enemyHealthBarYellow.scale"));
        Play.Run(1f);
        // The outro is expected to open after one more second, with these two sentences first.
        Assert.Equal(new[] { "Babby Gob: Waah!", "Nick Ghastley: Couldn’t even finish it off, your father would be so ashamed." },
            Play.Talk().Take(2));
    }

    [Fact]
    public void MimicChestGhostTakesFlameAwayAndLowersConfidence()
    {
        Play.Load(1);
        Play.ToPlayersTurn();
        Play.Press(KeyCode.DownArrow);
        // With Flame cast, the bar is expected to drop to 0.4 in this scene.
        Play.CastAndHit();
        Assert.Equal("0.4", Play.Shown("gameUI/enemyHealthBar.scale"));
        Play.Run(2f);
        Assert.Equal("Nick Ghastley", Play.Shown("dialogueBox/nameText.text"));
        Play.Fired();

        Assert.Equal(2, Play.Talk().Count);
        Assert.Equal(new[] { "5" }, Play.Stats("confidence"));
        Assert.Null(Play.Shown("gameUI/abilities/Flame"));
        // The triggers checked here include those fired during Talk's key presses, since the Fired
        // call above only cleared the earlier ones.
        Assert.Equal(new[] { "gameUI/statChange fires Animate" }, Play.Fired());
        Play.Run(1.1f);
        // Even after the ghost's interruption, the enemy's turn still follows after 66 frames.
        Assert.Equal(new[] { "enemy fires Tackle" }, Play.Fired());
    }

    [Fact]
    public void StatsRiseAtTheEndOfMimicChest()
    {
        Play.Load(1);
        Play.ToPlayersTurn();
        // These are the values Play.Load sets. After three Fireball hits, skill, confidence and
        // attack are each expected to rise by one while focus stays at 8.
        Assert.Equal(new[] { "10", "6", "5", "8" }, Play.Stats("skill", "confidence", "attack", "focus"));

        Play.CastAndHit();
        Play.Run(2.6f);
        Play.CastAndHit();
        Play.Run(2.6f);
        // This clears earlier triggers, so only the final cast's stat animation is seen.
        Play.Fired();
        Play.CastAndHit();

        Assert.Equal(new[] { "11", "7", "6", "8" }, Play.Stats("skill", "confidence", "attack", "focus"));
        Assert.Equal(new[] { "gameUI/statChange fires Animate" }, Play.Fired());
    }

    [Fact]
    public void MimicChestIsRevealedAfterTheGhostsLine()
    {
        Play.Load(1);
        Play.Run(3.1f);
        Assert.Equal("chestSprite", Play.Shown("enemy/chest.sprite"));
        // The boss name is shown but has empty text, which is why it reads as "" rather than null.
        Assert.Equal("", Play.Shown("gameUI/bossName.text"));
        Play.Press(KeyCode.Return);
        Play.Press(KeyCode.Return);
        Play.Press(KeyCode.Return);
        Assert.Equal("Nick Ghastley", Play.Shown("dialogueBox/nameText.text"));
        Assert.Equal("chestSprite", Play.Shown("enemy/chest.sprite"));

        Play.Press(KeyCode.Return);
        // The chest sprite and boss name must change only on the Return that moves past Nick's
        // line, not before it.
        Assert.Equal("mimicChestSprite", Play.Shown("enemy/chest.sprite"));
        Assert.Equal("Mimic Chest", Play.Shown("gameUI/bossName.text"));
        Assert.Equal("Mimic Chest", Play.Shown("dialogueBox/nameText.text"));
    }

    [Fact]
    public void PurgingSunlightEndsNickAfterHisThreeTalks()
    {
        Play.Load(6);
        Play.ToPlayersTurn();
        Play.CastAndHit();
        Play.Run(2f);
        // Speakers merges runs of the same name. Nick speaks first, then someone with an empty
        // name.
        Assert.Equal(new[] { "Nick Ghastley", "" }, Play.Speakers(Play.Talk()));
        Play.Run(2.6f);

        Play.CastAndHit();
        Play.Run(2f);
        Play.Talk();
        Assert.Equal("shown", Play.Shown("goodGhost"));
        // The stats after the second and third talks come from the scene, not from Play.Load's
        // values.
        Assert.Equal(new[] { "16", "15", "18" }, Play.Stats("confidence", "attack", "focus"));
        Play.Run(2.6f);

        // Purging Sunlight must be missing from the menu until Nick's third talk, and afterwards
        // one UpArrow must reach it.
        Assert.Null(Play.Shown("gameUI/abilities/Purging Sunlight"));
        Play.CastAndHit();
        Play.Run(2f);
        Play.Talk();
        Assert.Equal(new[] { "26", "25", "99" }, Play.Stats("confidence", "attack", "focus"));
        Play.Run(2.6f);

        Play.Press(KeyCode.UpArrow);
        Assert.Equal(Play.Yellow, Play.Shown("gameUI/abilities/Purging Sunlight.colour"));
        Play.Press(KeyCode.Space);
        // WrongKeyFor gives the first direction in Play's table that differs from the shown arrow.
        // A wrong press must keep five arrows and leave the first button white.
        Play.Press(Play.WrongKeyFor(Play.Arrows()[0]));
        Assert.Equal(5, Play.Arrows().Length);
        Assert.Equal(Play.White, Play.Shown("gameUI/combatUI/actionButtons[0].colour"));
        // The spell is expected to take four rounds of five arrows. The first three are each
        // followed, after 42 frames, by a fresh set of five.
        for (int stage = 0; stage < 3; stage++)
        {
            Play.CastCorrectly();
            Play.Run(0.7f);
            Assert.Equal(5, Play.Arrows().Length);
        }
        Play.CastCorrectly();
        Play.Run(1.3f);
        Assert.True(float.Parse(Play.Shown("player/sunCircle.scale")) > 1);
        Play.Run(1f);
        Assert.Equal("0", Play.Shown("gameUI/enemyHealthBar.scale"));

        Play.Run(2f);
        Play.Press(KeyCode.Return);
        Assert.Equal("Nick Ghastley: Noooooooooooo!", Play.Shown("dialogueBox/nameText.text") + ": " + Play.Shown("dialogueBox/dialogueText.text"));
        Play.Fired();
        Play.Press(KeyCode.Return);
        // After Nick's last line, the battle UI, the enemy and the beams must be gone, and the sun
        // circle's Animate must be the only trigger fired.
        Assert.Null(Play.Shown("gameUI"));
        Assert.Null(Play.Shown("enemy"));
        Assert.Null(Play.Shown("player/sunlightBeams"));
        Assert.Equal("shown", Play.Shown("player/basicSprite"));
        Assert.Equal(new[] { "player/sunCircle fires Animate" }, Play.Fired());

        Assert.Equal(3, Play.Talk().Count);
        Play.Run(0.1f);
        // Six frames after the closing talk, the end-of-frame load must have moved on to Credits.
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ButterfangDiesInTwoFrames()
    {
        Play.Load(4);
        Play.ToPlayersTurn();
        Play.Press(KeyCode.UpArrow);
        Play.CastAndHit(1.8f);
        Play.Run(2.6f);
        Play.Press(KeyCode.UpArrow);
        Play.CastAndHit(1.8f);
        Assert.Equal("0", Play.Shown("gameUI/enemyHealthBar.scale"));
        // At the killing hit, the default sprite is still shown.
        Assert.Equal("shown", Play.Shown("enemy/defaultSprite"));

        Play.Run(0.2f);
        // Twelve frames later only the first death frame is shown, then only the second, then
        // none, spaced 24 frames apart.
        Assert.Equal(new[] { "enemy/dead1Sprite" }, Frames());
        Play.Run(0.4f);
        Assert.Equal(new[] { "enemy/dead2Sprite" }, Frames());
        Play.Run(0.4f);
        Assert.Empty(Frames());

        // Lists which of the three enemy sprites are on screen at this moment.
        static string[] Frames() => new[] { "enemy/defaultSprite", "enemy/dead1Sprite", "enemy/dead2Sprite" }.Where(s => Play.Shown(s) != null).ToArray();
    }

    [Fact]
    public void MeemeekRunsItsElevenDialoguesThenTheNextLevel()
    {
        Play.Load(2);
        Play.Run(3.1f);
        // Four Returns move past the first sentences, after which the chest must show as Meemeek.
        for (int i = 0; i < 4; i++)
        {
            Play.Press(KeyCode.Return);
        }
        Assert.Equal("meemeekSprite", Play.Shown("enemy/chest.sprite"));
        Assert.Equal("Meemeek Chest", Play.Shown("gameUI/bossName.text"));

        // The two speakers of the sentences already passed go first. Each run of one speaker in
        // the rest counts once, and eleven runs are expected in all.
        string[] speakers = new[] { "", "Nick Ghastley" }.Concat(Play.Speakers(Play.Talk())).ToArray();
        Assert.Equal(11, speakers.Length);
        Play.Run(0.1f);
        // Scene 2 must be followed by scene 3.
        Assert.Equal("Claymore Crab", SceneManager.GetActiveScene().name);
    }
}
