/*
 * Plays an animation by firing the Animator's Animate trigger on request.
 */
using UnityEngine;

public class StatChange : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    public void Animate()
    {
        animator.SetTrigger("Animate");
    }
}
