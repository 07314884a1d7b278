/*
 * Runs a battle. On Start it wires itself into the player and enemy, waits a second, then lets the
 * Level play its intro. Turns alternate through StartTurn coroutines, each delayed one second, and
 * playersTurn records whose turn is running so EndTurn can start the other. DamageEnemy shrinks
 * the red health bar at once, Update lets the yellow bar tick down to it, and a zero result hands
 * over to the Level's outro.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    // Inspector scope
    [SerializeField] private Player player;
    [SerializeField] private Enemy enemy;
    [SerializeField] private GameObject enemyHealthBar;
    [SerializeField] private GameObject enemyHealthBarYellow;
    [SerializeField] private Level level;
    [SerializeField] private float tickdownRate = 1;
    
    // Private Scope
    private bool playersTurn;
    private Vector3 healthBarScale;
    private bool tickDownHealth = false;

    void Start()
    {
        player.Initialize(this);
        enemy.Initialize(this);
        
        // The scale is cached so that later code changes only x, while y and z keep their scene
        // values.
        healthBarScale = enemyHealthBar.transform.localScale;

        StartCoroutine(DelayedStart());
    }

    private void Update()
    {
        if (tickDownHealth)
            TickDownHealth();
    }

    private IEnumerator DelayedStart()
    {
        yield return new WaitForSeconds(1);
        level.StartLevel(this);
    }

    public void Begin() => StartCoroutine(StartTurn(0));

    public void End()
    {
        print("You Won!");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void EndGame() => SceneManager.LoadScene(0);

    /// <summary>
    /// Flips the turn: if the player was acting, the enemy goes next, and vice versa.
    /// </summary>
    public void EndTurn()
    {
        if (playersTurn) StartCoroutine(StartTurn(1));
        else StartCoroutine(StartTurn(0));
    }

    /// <summary>
    /// 0 starts the player's turn and 1 starts the enemy's; any other value only waits.
    /// </summary>
    public IEnumerator StartTurn(int i)
    {
        yield return new WaitForSeconds(1);
        switch (i)
        {
            case 0:
                playersTurn = true;
                player.StartTurn();
                break;
            case 1:
                playersTurn = false;
                enemy.StartTurn();
                break;
        }
    }

    /// <summary>
    /// Publicly accessible method to let enemy take damage.
    /// </summary>
    /// <param name="damage">amount of damage the enemy takes</param>
    /// <returns>True if enemy is dead, false if still alive</returns>
    public bool DamageEnemy(int damage)
    {
        // Reduce hp by damage
        float healthValue = enemy.TakeDamage(damage);

        if (healthValue == 0)
        {
            healthBarScale.x = 0;
        }
        else
        {
            // healthValue is a float, so this divides in floating point: 7 HP left of 10 gives
            // 0.7, where int division would give 0.
            healthBarScale.x = healthValue / enemy.hP;
        }

        enemyHealthBar.transform.localScale = healthBarScale;
        
        // Update now shrinks the yellow bar each frame until it reaches the red one.
        tickDownHealth = true;

        // If dead return true, else false
        if (healthValue == 0)
        {
            EnemyDead();
            return true;
        }

        return false;
    }

    private void EnemyDead()
    {
        level.EndLevel();
    }

    private void TickDownHealth()
    {
        var newScale = enemyHealthBarYellow.transform.localScale;
        // The bar moves tickdownRate scale units per second, so at rate 1 a drop from 1.0 to 0.7
        // takes about 0.3 s.
        newScale.x -= tickdownRate * Time.deltaTime;

        // On overshoot the bar snaps to the red bar's width and ticking stops.
        if (newScale.x < healthBarScale.x)
        {
            newScale.x = healthBarScale.x;
            tickDownHealth = false;
        }
        
        enemyHealthBarYellow.transform.localScale = newScale;
    }
}
