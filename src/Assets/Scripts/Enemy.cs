/*
 * Abstract base for enemies. LevelController passes itself in through Initialize, and a subclass
 * ends its turn by calling EndTurn, which hands control back to it. TakeDamage tracks health,
 * which Start sets to hP.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour
{
    // Script scope
    private LevelController levelCon;
    private bool enemysTurn;
    private int currentHP;
    
    // Inspector scope
    public int hP = 10;

    private void Start()
    {
        currentHP = hP;
    }

    private void Update() { }
    public virtual void Initialize(LevelController levelController)
    {
        levelCon = levelController;
    }

    public virtual void StartTurn() => enemysTurn = true;

    protected virtual void EndTurn()
    {
        enemysTurn = false;
        levelCon.EndTurn();
    }

    public virtual int TakeDamage(int damage)
    {
        print("Taking " + damage + " damage. HP was " + currentHP);
        
        // Health clamps at zero instead of going negative: 3 HP taking 5 damage returns 0, and
        // LevelController treats 0 as death.
        if (currentHP < damage) {
            currentHP = 0;
        }
        else {
            currentHP -= damage;
        }

        print("HP is now " + currentHP);
        return currentHP;
    }
}
