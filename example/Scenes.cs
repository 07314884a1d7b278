/*
 * Registers eight scene builders with Engine in build order; when a builder runs, it creates that
 * scene's objects, named after the fields they fill, and sets those fields through
 * Engine.SetField. Each builder first calls BuildCommon for the parts every scene shares: game UI,
 * combat panel, ability and stat texts, dialogue, enemy, player and level controller. These come
 * back in a Parts object. AddLevel and AddGhost then read Parts to wire a scene-specific Level and
 * Ghost into the level controller and the player. The two chest scenes add BuildChest's objects
 * before the level.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the eight level scenes as the engine's scene loader would: the objects each scene holds,
/// named after the fields they fill, with those fields set. Sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Carries shared objects from BuildCommon to the later steps, so every builder calls
    /// BuildCommon before BuildChest, AddLevel or AddGhost.
    /// </summary>
    private class Parts
    {
        public GameObject gameUI;
        public GameObject enemy;
        public Player player;
        public LevelController levelController;
        public DialogueController diaCon;
        public StatChange statChange;
        public StatsUI statsUI;
        public AbilitiesContainer abilities;
        public Animator sunCircleAnimator;
    }

    public static void FillBuildList()
    {
        // The order sets each build index: Babby Gob is 0, the scene Program loads first, and
        // Credits is 7.
        Engine.SetBuildList(
            ("Babby Gob", BuildBabbyGob),
            ("Mimic Chest", BuildMimicChest),
            ("Meemeek", BuildMeemeek),
            ("Claymore Crab", BuildClaymoreCrab),
            ("Butterfang", BuildButterfang),
            ("Butterfang Unleashed", BuildButterfangUnleashed),
            ("Nick", BuildNick),
            ("Credits", BuildCredits));
    }

    private static void BuildBabbyGob()
    {
        Parts parts = BuildCommon(10, "Fireball");
        AddLevel<BabbyGobLevel>(parts, Placeholder("ghostSprite"), Placeholder("babbyGobSprite"), ("statsUI", parts.statsUI));
        AddGhost<BabbyGobGhost>(parts);
    }

    private static void BuildMimicChest()
    {
        Parts parts = BuildCommon(20, "Fireball", "Flame");
        (SpriteChanger spriteChanger, TextMeshProUGUI bossName) = BuildChest(parts, "mimicChestSprite");
        AddLevel<MimicChestLevel>(parts, Placeholder("ghostSprite"), Placeholder("mimicChestSprite"), ("spriteChanger", spriteChanger),
            ("bossName", bossName), ("statsUI", parts.statsUI));
        AddGhost<MimicChestGhost>(parts, ("abilitiesContainer", parts.abilities), ("statChange", parts.statChange));
    }

    private static void BuildMeemeek()
    {
        Parts parts = BuildCommon(10, "Fireball");
        (SpriteChanger spriteChanger, TextMeshProUGUI bossName) = BuildChest(parts, "meemeekSprite");
        AddLevel<MeemeekLevel>(parts, Placeholder("ghostSprite"), Placeholder("meemeekSprite"), ("spriteChanger", spriteChanger),
            ("bossName", bossName));
        AddGhost<DummyGhost>(parts);
    }

    private static void BuildClaymoreCrab()
    {
        Parts parts = BuildCommon(30, "Fireball", "Explosion");
        AddLevel<ClaymoreCrabLevel>(parts, Placeholder("ghostSprite"), Placeholder("claymoreCrabSprite"), ("statsUI", parts.statsUI));
        AddGhost<ClaymoreCrabGhost>(parts, Placeholder("claymoreCrabSprite"), ("statChange", parts.statChange));
    }

    private static void BuildButterfang()
    {
        Parts parts = BuildCommon(30, "Fireball", "Flame", "Explosion");
        // Three sprite objects go under the enemy; only defaultSprite starts active, and both dead
        // sprites start hidden.
        AddLevel<ButterfangLevel>(parts, Placeholder("ghostSprite"), ("defaultSprite", Make("defaultSprite", parts.enemy)),
            ("dead1Sprite", Make("dead1Sprite", parts.enemy, false)), ("dead2Sprite", Make("dead2Sprite", parts.enemy, false)));
        AddGhost<ButterfangGhost>(parts);
    }

    private static void BuildButterfangUnleashed()
    {
        Parts parts = BuildCommon(40, "Fireball", "Flame", "Explosion");
        AddLevel<ButterfangUnleashedLevel>(parts, Placeholder("ghostSprite"));
        AddGhost<ButterfangUnleashedGhost>(parts);
    }

    private static void BuildNick()
    {
        Parts parts = BuildCommon(100, "Fireball", "Flame", "Explosion");
        AddLevel<NickLevel>(parts, Placeholder("ghostSprite"), ("gameUI", parts.gameUI), ("nick", parts.enemy), ("player", parts.player),
            ("sunCircleAnimator", parts.sunCircleAnimator));
        // goodGhost is a hidden root object with no parent, not a child of the player or the
        // ghost.
        AddGhost<NickGhost>(parts, Placeholder("goodGhostSprite"), ("abilitiesContainer", parts.abilities),
            ("goodGhost", Make("goodGhost", null, false)), ("statChange", parts.statChange));
    }

    private static void BuildCredits()
    {
        // With no abilities named, all four ability texts start hidden.
        Parts parts = BuildCommon(10);
        AddLevel<CreditsLevel>(parts);
        AddGhost<DummyGhost>(parts);
    }

    /// <summary>
    /// hP goes to the enemy, for example 100 for Nick, and abilitiesShown picks which ability texts
    /// start active.
    /// </summary>
    private static Parts BuildCommon(int hP, params string[] abilitiesShown)
    {
        Parts parts = new Parts();
        parts.gameUI = Make("gameUI");
        GameObject healthBarYellow = Make("enemyHealthBarYellow", parts.gameUI);
        GameObject healthBar = Make("enemyHealthBar", parts.gameUI);

        // combatUI starts inactive, which hides timerBar under it as well; the five arrow objects
        // are also inactive themselves.
        GameObject castBar = Make("combatUI", parts.gameUI, false);
        GameObject timerBar = Make("timerBar", castBar);
        // Makes actionButtons[0] to actionButtons[4], each holding an Image, and hands the array
        // to CombatUI's actionButtons field.
        Image[] arrows = Enumerable.Range(0, 5).Select(i => Add<Image>(Make("actionButtons[" + i + "]", castBar, false))).ToArray();
        CombatUI combatUI = Add<CombatUI>(castBar, ("timerBar", timerBar), ("actionButtons", arrows), Placeholder("combatUIUp"),
            Placeholder("combatUIRight"), Placeholder("combatUIDown"), Placeholder("combatUILeft"));

        GameObject abilitiesPanel = Make("abilities", parts.gameUI);
        foreach (string ability in new[] { "Fireball", "Flame", "Explosion", "Purging Sunlight" })
        {
            // A text starts active only if abilitiesShown names it; no builder names Purging
            // Sunlight, so it always starts hidden, and names outside these four change nothing.
            Add<TextMeshProUGUI>(Make(ability, abilitiesPanel, abilitiesShown.Contains(ability))).text = ability;
        }
        parts.abilities = Add<AbilitiesContainer>(abilitiesPanel);

        GameObject statsPanel = Make("statsUI", parts.gameUI);
        foreach (string stat in new[] { "skill", "confidence", "attack", "focus" })
        {
            Add<TextMeshProUGUI>(Make(stat, statsPanel));
        }
        parts.statsUI = Add<StatsUI>(statsPanel);
        GameObject statChange = Make("statChange", parts.gameUI);
        parts.statChange = Add<StatChange>(statChange, ("animator", Add<Animator>(statChange)));

        GameObject dialogueBox = Make("dialogueBox");
        // The dialogue box is its own active root object whose name text, dialogue text and image
        // children are wired into DialogueController.
        parts.diaCon = Add<DialogueController>(Make("dialogueController"), ("dialogueBox", dialogueBox),
            ("nameText", Add<Text>(Make("nameText", dialogueBox))), ("dialogueText", Add<Text>(Make("dialogueText", dialogueBox))),
            ("image", Add<Image>(Make("image", dialogueBox))));

        parts.enemy = Make("enemy");
        // Every scene's enemy carries a BabbyGob component, whatever the level; only hP differs
        // between scenes.
        BabbyGob enemy = Add<BabbyGob>(parts.enemy, ("animator", Add<Animator>(parts.enemy)), ("hP", hP));

        GameObject playerObject = Make("player");
        // sunCircle starts inactive; its Animator is kept in Parts for NickLevel's
        // sunCircleAnimator field.
        GameObject sunCircle = Make("sunCircle", playerObject, false);
        parts.sunCircleAnimator = Add<Animator>(sunCircle);
        parts.player = Add<Player>(playerObject, ("abilities", parts.abilities), ("combatUI", combatUI), ("sunCircle", sunCircle),
            ("basicSprite", Make("basicSprite", playerObject)));
        foreach (string sprite in new[] { "combatSprite", "catalystSprite", "chargeUp", "fireReady", "fireball", "flame", "explosionReady",
            "explosion1", "explosion2", "explosion3", "blueFireReady", "sunlightBeams", "sunlightBeams2" })
        {
            // Each of these thirteen sprite objects is a hidden child of the player, set into the
            // Player field of the same name.
            Engine.SetField(parts.player, sprite, Make(sprite, playerObject, false));
        }

        // The level field of LevelController stays unset here and is filled by AddLevel.
        parts.levelController = Add<LevelController>(Make("levelController"), ("player", parts.player), ("enemy", enemy),
            ("enemyHealthBar", healthBar), ("enemyHealthBarYellow", healthBarYellow));
        return parts;
    }

    /// <summary>
    /// Puts a chest child under the enemy showing chestSprite, with a SpriteChanger holding the
    /// sprite named by changeTo, and adds a bossName text under gameUI; both go back to the caller
    /// for the level's fields.
    /// </summary>
    private static (SpriteChanger, TextMeshProUGUI) BuildChest(Parts parts, string changeTo)
    {
        GameObject chest = Make("chest", parts.enemy);
        Add<SpriteRenderer>(chest).sprite = new Sprite("chestSprite");
        SpriteChanger spriteChanger = Add<SpriteChanger>(chest, ("changeToSprite", new Sprite(changeTo)));
        return (spriteChanger, Add<TextMeshProUGUI>(Make("bossName", parts.gameUI)));
    }

    /// <summary>
    /// Sets diaCon, statChange and a playerSprite placeholder on the new level first, then the
    /// caller's fields after them, and finally links the level into the level controller.
    /// </summary>
    private static void AddLevel<T>(Parts parts, params (string field, object value)[] fields) where T : Level, new()
    {
        T level = Add<T>(Make("level"), ("diaCon", parts.diaCon), ("statChange", parts.statChange), Placeholder("playerSprite"));
        SetFields(level, fields);
        Engine.SetField(parts.levelController, "level", level);
    }

    private static void AddGhost<T>(Parts parts, params (string field, object value)[] fields) where T : Ghost, new()
    {
        // Ghost defaults are diaCon, the ghostSprite and playerSprite placeholders and statsUI;
        // caller fields follow, then the ghost becomes the player's ghost field.
        T ghost = Add<T>(Make("ghost"), ("diaCon", parts.diaCon), Placeholder("ghostSprite"),
            Placeholder("playerSprite"), ("statsUI", parts.statsUI));
        SetFields(ghost, fields);
        Engine.SetField(parts.player, "ghost", ghost);
    }

    /// <summary>
    /// A null parent leaves the object at the root; shown false makes it inactive from the start.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, bool shown = true)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.SetActive(shown);
        return made;
    }

    private static T Add<T>(GameObject target, params (string field, object value)[] fields) where T : Component, new()
    {
        // Fields are set only on the component just added, not on others on the same object.
        T component = target.AddComponent<T>();
        SetFields(component, fields);
        return component;
    }

    private static void SetFields(Component target, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
        {
            Engine.SetField(target, field, value);
        }
    }

    /// <summary>
    /// The field name doubles as the sprite's name: Placeholder("ghostSprite") gives
    /// ("ghostSprite", a Sprite named ghostSprite).
    /// </summary>
    private static (string, object) Placeholder(string spriteField) => (spriteField, new Sprite(spriteField));
}
