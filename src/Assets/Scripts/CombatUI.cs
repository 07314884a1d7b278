/*
 * Runs a timed directional-input minigame for casting a spell. Activate chooses how many random
 * arrow prompts to show and how fast the timer drains. Update then polls the keys and shrinks the
 * timer bar each frame. CastSpell reports success or failure to the Player and then calls
 * Deactivate, which hides and resets everything. Matching every prompt in order succeeds, while an
 * empty timer fails the cast, and so does a wrong key for any spell that is not a Purging one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CombatUI : MonoBehaviour
{
    [SerializeField]
    private GameObject timerBar;

    [SerializeField]
    private Image[] actionButtons;

    [SerializeField]
    private Sprite combatUIUp;
    [SerializeField]
    private Sprite combatUIRight;
    [SerializeField]
    private Sprite combatUIDown;
    [SerializeField]
    private Sprite combatUILeft;

    private Player player;

    /// <summary>
    /// Gates Update. It is cleared by Deactivate and also by WrongAction, so the timer freezes
    /// during the red-flash delay.
    /// </summary>
    private bool active = false;

    /// <summary>
    /// Working copy of the bar's scale. Only x is changed; y and z keep the values read in Start.
    /// </summary>
    private Vector3 timerBarScale;

    private string spellBeingCast;

    private int actionsNeeded;
    /// <summary>
    /// Index of the prompt the player must match next. Prompts are consumed in array order,
    /// starting at 0.
    /// </summary>
    private int nextActionButton;

    /// <summary>
    /// Divides the drain rate together with FOCUS, so a larger value gives more time to cast.
    /// </summary>
    private float timeToCastMultiplier;

    private void Start()
    {
        timerBarScale = timerBar.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            CheckInput();

            // The bar drains from 1 to 0 over FOCUS * multiplier seconds. For example, focus 8
            // with Fireball's 0.5 gives 4 seconds, and with Explosion's 0.2 gives 1.6 seconds.
            timerBarScale.x -= (1 * Time.deltaTime) / (StatsHandler.GetStat(StatsHandler.FOCUS) * timeToCastMultiplier);
            if (timerBarScale.x <= 0)
            {
                // A timeout counts as a failed cast. CastSpell deactivates, so this branch runs
                // only once per cast.
                CastSpell(false);
            }
            timerBar.transform.localScale = timerBarScale;
        }
    }

    /// <summary>
    /// Needs actionButtons to hold at least amount entries. Buttons beyond amount are not touched
    /// here.
    /// </summary>
    void CreateActionButtons(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            actionButtons[i].sprite = GetRandomDirectionSprite();
            actionButtons[i].gameObject.SetActive(true);
        }

        actionsNeeded = amount;
    }

    public void Activate(string spell, Player player)
    {
        this.player = player;

        gameObject.SetActive(true);

        // Refills the timer bar; the new scale reaches the bar on the next Update.
        timerBarScale.x = 1;

        nextActionButton = 0;

        spellBeingCast = spell;

        // A name not listed here creates no prompts and keeps the previous multiplier and prompt
        // count.
        switch(spellBeingCast)
        {
            case "Fireball":
                CreateActionButtons(3);
                timeToCastMultiplier = 0.5f;
                break;
            case "Flame":
                CreateActionButtons(5);
                timeToCastMultiplier = 0.3f;
                break;
            case "Explosion":
                CreateActionButtons(5);
                timeToCastMultiplier = 0.2f;
                break;
            case "Purging Sunlight":
                CreateActionButtons(5);
                timeToCastMultiplier = 1f;
                break;
            case "Purging Sunlight2":
                CreateActionButtons(5);
                timeToCastMultiplier = 1f;
                break;
            case "Purging Sunlight3":
                CreateActionButtons(5);
                timeToCastMultiplier = 1f;
                break;
            case "Purging Sunlight4":
                CreateActionButtons(5);
                timeToCastMultiplier = 1f;
                break;
        }

        active = true;
    }

    void Deactivate()
    {
        active = false;

        foreach (Image i in actionButtons)
        {
            i.sprite = null;
            i.gameObject.SetActive(false);
            // Undoes the red tint that WrongAction may have applied.
            i.color = new Color(255, 255, 255);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each key is checked by comparing the next prompt's sprite with the serialized direction
    /// sprite. A correct key returns at once, so other keys pressed in the same frame are not
    /// checked.
    /// </summary>
    void CheckInput()
    {
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (actionButtons[nextActionButton].sprite.Equals(combatUIUp))
            {
                CorrectAction();
                return;
            }
            else
            {
                StartCoroutine(WrongAction());
            }
        }

        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (actionButtons[nextActionButton].sprite.Equals(combatUIRight))
            {
                CorrectAction();
                return;
            }
            else
            {
                StartCoroutine(WrongAction());
            }
        }

        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (actionButtons[nextActionButton].sprite.Equals(combatUIDown))
            {
                CorrectAction();
                return;
            }
            else
            {
                StartCoroutine(WrongAction());
            }
        }

        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (actionButtons[nextActionButton].sprite.Equals(combatUILeft))
            {
                CorrectAction();
                return;
            }
            else
            {
                StartCoroutine(WrongAction());
            }
        }
    }

    IEnumerator WrongAction()
    {
        // Purging spells forgive mistakes: a wrong key is ignored, and only the timer can make
        // them fail.
        if (spellBeingCast.Contains("Purging"))
        {
            yield break;
        }

        // Stops input and the timer so the red prompt shows for half a second before the failed
        // cast.
        active = false;

        actionButtons[nextActionButton].color = new Color(255, 0, 0);

        yield return new WaitForSeconds(0.5f);

        CastSpell(false);
    }

    Sprite GetRandomDirectionSprite()
    {
        // The int overload of Random.Range excludes 4, giving 0 to 3 with equal odds.
        switch (Random.Range(0, 4))
        {
            case 0:
                return combatUIUp;
            case 1:
                return combatUIRight;
            case 2:
                return combatUIDown;
            case 3:
                return combatUILeft;
            default:
                return null;
        }
    }

    void CorrectAction()
    {
        actionButtons[nextActionButton].gameObject.SetActive(false);
        nextActionButton++;
        // Reaching the count set by CreateActionButtons succeeds. CastSpell then deactivates, so
        // input stops before nextActionButton can pass the last prompt.
        if (actionsNeeded == nextActionButton)
        {
            CastSpell(true);
        }
    }

    /// <summary>
    /// Dispatches on the same spell names as Activate. Every path ends in Deactivate, including an
    /// unknown name.
    /// </summary>
    void CastSpell(bool castCorrectly)
    {
        switch (spellBeingCast)
        {
            case "Fireball":
                player.CastFireball(castCorrectly);
                break;
            case "Flame":
                player.CastFlame(castCorrectly);
                break;
            case "Explosion":
                player.CastExplosion(castCorrectly);
                break;
            case "Purging Sunlight":
                player.CastPurgingSunlight(castCorrectly);
                break;
            case "Purging Sunlight2":
                player.CastPurgingSunlight2(castCorrectly);
                break;
            case "Purging Sunlight3":
                player.CastPurgingSunlight3(castCorrectly);
                break;
            case "Purging Sunlight4":
                player.CastPurgingSunlight4(castCorrectly);
                break;
        }

        Deactivate();
    }
}
