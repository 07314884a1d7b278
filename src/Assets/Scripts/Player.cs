/*
 * Runs the player's half of a combat turn. StartTurn shows the combat sprites, opens the ability
 * menu and enables input. A confirm key then sends the selected ability's label text to CastSpell,
 * which shows the charge-up sprite and passes the spell name to combatUI.Activate. Each public
 * Cast method starts an animation coroutine that ends in a hit; the hit calls levelCon.DamageEnemy
 * and, when that returns false, lets the ghost react. The ghost hands control back through
 * GhostFinished, which ends the turn through the LevelController. Purging Sunlight runs in four
 * stages chained through combatUI.Activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set by Initialize, not the Inspector; it must be assigned before EndTurn or any hit runs,
    /// since both call into it.
    /// </summary>
    LevelController levelCon;
    [SerializeField]
    private AbilitiesContainer abilities;
    [SerializeField]
    private CombatUI combatUI;
    [SerializeField]
    private Ghost ghost;
    [SerializeField]
    private GameObject basicSprite;
    [SerializeField]
    private GameObject combatSprite;
    [SerializeField]
    private GameObject catalystSprite;
    [Header("Fireball")]
    [SerializeField]
    private GameObject chargeUp;
    [SerializeField]
    private GameObject fireReady;
    [SerializeField]
    private GameObject fireball;
    [Header("Flame")]
    [SerializeField]
    private GameObject flame;
    [Header("Explosion")]
    [SerializeField]
    private GameObject explosionReady;
    [SerializeField]
    private GameObject explosion1;
    [SerializeField]
    private GameObject explosion2;
    [SerializeField]
    private GameObject explosion3;
    [Header("Purging Sunlight")]
    [SerializeField]
    private GameObject blueFireReady;
    [SerializeField]
    private GameObject sunlightBeams;
    [SerializeField]
    private GameObject sunlightBeams2;
    [SerializeField]
    private GameObject sunCircle;
    [SerializeField]
    private float expansionSpeed = 5f;
    /// <summary>
    /// While true, Update grows sunCircle each frame; only PurgingSunlight4Animation sets and
    /// clears it.
    /// </summary>
    private bool expandSun;

    /// <summary>
    /// Gates CheckForInput. It is on only between StartTurn and a confirm key press, so keys
    /// pressed during a spell animation are ignored.
    /// </summary>
    bool acceptInput = false;

    // Start is called before the first frame update
    void Start()
    {
        // Passes this Player to the ghost; the ghost scripts call player.GhostFinished to end the
        // turn.
        ghost.Initialize(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (acceptInput)
            CheckForInput();
        // Runs every frame whatever the input state, because the sun keeps growing while input is
        // off during the spell.
        ExpandSun();
    }

    public void Initialize(LevelController levelController)
    {
        levelCon = levelController;
    }

    public void StartTurn()
    {
        basicSprite.SetActive(false);
        combatSprite.SetActive(true);
        catalystSprite.SetActive(true);
        abilities.Activate();
        acceptInput = true;
    }
    public void EndTurn()
    {
        // acceptInput is cleared first so no key is handled while the level controller decides
        // what happens next.
        acceptInput = false;
        levelCon.EndTurn();
    }
    private void CheckForInput()
    {
        // Up and Down are checked before confirm, so a movement key and confirm pressed in the
        // same frame cast the newly selected ability.
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            abilities.Up();
        }
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            abilities.Down();
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            // Input is closed and the menu unhighlighted before casting, so a second confirm
            // during the animation starts nothing.
            acceptInput = false;
            abilities.Deactivate();
            print("Selected " + abilities.GetSelectedAbility());
            CastSpell(abilities.GetSelectedAbility());
        }
    }

    private void CastSpell(string spell)
    {
        // Matches on the label text of the selected ability, so each case string must equal a menu
        // child's TextMeshPro text exactly; unmatched text only logs a message.
        switch (spell)
        {
            case "Fireball":
                ChargeUp();
                combatUI.Activate("Fireball", this);
                break;
            case "Flame":
                ChargeUp();
                combatUI.Activate("Flame", this);
                break;
            case "Explosion":
                ChargeUp();
                combatUI.Activate("Explosion", this);
                break;
            case "Purging Sunlight":
                ChargeUp();
                combatUI.Activate("Purging Sunlight", this);
                break;
            default:
                print("Spell selected not implemented properly");
                break;
        }
    }
    private void ChargeUp()
    {
        combatSprite.SetActive(false);
        chargeUp.SetActive(true);
    }

    public void CastFireball(bool castCorrectly)
    {
        StartCoroutine(FireBallAnimation(castCorrectly));
    }
    public void CastFlame(bool castCorrectly)
    {
        StartCoroutine(FlameAnimation(castCorrectly));
    }
    public void CastExplosion(bool castCorrectly)
    {
        StartCoroutine(ExplosionAnimation(castCorrectly));
    }
    public void CastPurgingSunlight(bool castCorrectly)
    {
        StartCoroutine(PurgingSunlightAnimation(castCorrectly));
    }
    public void CastPurgingSunlight2(bool castCorrectly)
    {
        StartCoroutine(PurgingSunlight2Animation(castCorrectly));
    }
    public void CastPurgingSunlight3(bool castCorrectly)
    {
        StartCoroutine(PurgingSunlight3Animation(castCorrectly));
    }
    public void CastPurgingSunlight4(bool castCorrectly)
    {
        StartCoroutine(PurgingSunlight4Animation(castCorrectly));
    }

    /// <summary>
    /// The hit lands 1.2 seconds after the coroutine starts (0.3 + 0.3 + 0.6), and the combat
    /// sprite returns 0.3 seconds later.
    /// </summary>
    private IEnumerator FireBallAnimation(bool castCorrectly)
    {
        yield return new WaitForSeconds(0.3f);
        chargeUp.SetActive(false);
        fireReady.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        fireReady.SetActive(false);
        fireball.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        FireballHit(castCorrectly);
        yield return new WaitForSeconds(0.3f);
        fireball.SetActive(false);
        combatSprite.SetActive(true);
    }
    private IEnumerator FlameAnimation(bool castCorrectly)
    {
        yield return new WaitForSeconds(0.3f);
        chargeUp.SetActive(false);
        fireReady.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        fireReady.SetActive(false);
        flame.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        FlameHit(castCorrectly);
        yield return new WaitForSeconds(0.3f);
        flame.SetActive(false);
        combatSprite.SetActive(true);
    }
    private IEnumerator ExplosionAnimation(bool castCorrectly)
    {
        yield return new WaitForSeconds(0.3f);
        chargeUp.SetActive(false);
        fireReady.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        fireReady.SetActive(false);
        explosionReady.SetActive(true);
        explosion1.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        explosion1.SetActive(false);
        explosion2.SetActive(true);
        // When castCorrectly is true, an extra 0.3-second stage swaps explosion2 for explosion3,
        // so the hit comes at 1.8 seconds instead of 1.5.
        if (castCorrectly)
        {
            yield return new WaitForSeconds(0.3f);
            explosion2.SetActive(false);
            explosion3.SetActive(true);
        }
        yield return new WaitForSeconds(0.6f);
        ExplosionHit(castCorrectly);
        yield return new WaitForSeconds(0.3f);
        // Both explosion stages are turned off because either may still be showing, depending on
        // castCorrectly.
        explosion2.SetActive(false);
        explosion3.SetActive(false);
        explosionReady.SetActive(false);
        combatSprite.SetActive(true);
    }
    /// <summary>
    /// Stage one of four. This coroutine does not hit; it calls combatUI.Activate with the next
    /// stage's name, and stages two and three do the same until stage four.
    /// </summary>
    private IEnumerator PurgingSunlightAnimation(bool castCorrectly)
    {
        yield return new WaitForSeconds(0.3f);
        chargeUp.SetActive(false);
        blueFireReady.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        combatUI.Activate("Purging Sunlight2", this);
    }
    private IEnumerator PurgingSunlight2Animation(bool castCorrectly)
    {
        yield return new WaitForSeconds(0.3f);
        sunlightBeams.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        combatUI.Activate("Purging Sunlight3", this);
    }
    private IEnumerator PurgingSunlight3Animation(bool castCorrectly)
    {
        yield return new WaitForSeconds(0.3f);
        sunlightBeams2.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        combatUI.Activate("Purging Sunlight4", this);
    }
    private IEnumerator PurgingSunlight4Animation(bool castCorrectly)
    {
        yield return new WaitForSeconds(0.3f);
        sunCircle.SetActive(true);
        expandSun = true;
        // With expansionSpeed at 5, two seconds of expansion add about 10 to each axis of
        // sunCircle's local scale, depending on frame timing.
        yield return new WaitForSeconds(2f);
        expandSun = false;
        // The combat sprite, disabled in ChargeUp, is not restored here; FinishPurgingSunlight
        // shows the basic sprite instead.
        PurgingSunlightHit(castCorrectly);
    }
    public void FinishPurgingSunlight()
    {
        sunlightBeams.SetActive(false);
        sunlightBeams2.SetActive(false);
        basicSprite.SetActive(true);
        blueFireReady.SetActive(false);
    }

    private void FireballHit(bool castCorrectly)
    {
        int damage = 5;
        if (castCorrectly)
        {
            damage = 8;
        }
        // A correct cast deals 8 instead of 5; the ghost reacts only when DamageEnemy returns
        // false.
        if (!levelCon.DamageEnemy(damage))
        {
            ghost.SpellCast("Fireball", castCorrectly);
        }
    }
    private void FlameHit(bool castCorrectly)
    {
        int damage = 7;
        if (castCorrectly)
        {
            damage = 12;
        }
        if (!levelCon.DamageEnemy(damage))
        {
            ghost.SpellCast("Flame", castCorrectly);
        }
    }
    private void ExplosionHit(bool castCorrectly)
    {
        int damage = 10;
        if (castCorrectly)
        {
            damage = 16;
        }
        if (!levelCon.DamageEnemy(damage))
        {
            ghost.SpellCast("Explosion", castCorrectly);
        }
    }
    private void PurgingSunlightHit(bool castCorrectly)
    {
        // Damage here is far above the other spells: 100000, or 10000000 when cast correctly.
        int damage = 100000;
        if (castCorrectly)
        {
            damage = 10000000;
        }
        if (!levelCon.DamageEnemy(damage))
        {
            ghost.SpellCast("Purging Sunlight", castCorrectly);
        }
    }

    public void GhostFinished()
    {
        // Entry point for ghost scripts to end the turn once their reaction is done.
        EndTurn();
    }

    private void ExpandSun()
    {
        if (expandSun)
            sunCircle.transform.localScale += Vector3.one * (expansionSpeed * Time.deltaTime);
    }
}
