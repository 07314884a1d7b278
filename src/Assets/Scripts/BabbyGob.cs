/*
 * Enemy whose turn is a tackle: it fires the Tackle animator trigger, then a coroutine waits half
 * a second and calls EndTurn, which hands control back to LevelController.
 */
using System.Collections;
using UnityEngine;

public class BabbyGob : Enemy
{
    [SerializeField] private Animator animator;
    private static readonly int Tackle = Animator.StringToHash("Tackle");

    public override void StartTurn()
    {
        base.StartTurn();

        GobboAttack();
    }

    private void GobboAttack()
    {
        print("GobboAttack");
        animator.SetTrigger(Tackle);
        StartCoroutine(DelayEndTurn());
    }

    private IEnumerator DelayEndTurn()
    {
        yield return new WaitForSeconds(.5f);
        EndTurn();
    }
}
