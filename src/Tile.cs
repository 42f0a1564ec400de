/*
 * Sets the Animator float Direction from contact state each frame. While something touches the
 * tile, Direction is 1 until layer 0's normalized time exceeds 1, then 0. Without contact,
 * Direction is -1 until that time falls below 0, then 0.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Animator))]
public class Tile : MonoBehaviour
{
    /// <summary>
    /// Up starts true, so an untouched tile is driven toward the start of the clip.
    /// </summary>
    private bool Up = true;
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (animator != null)
        {
            // Only layer 0 is read. normalizedTime is 0 at the start of the clip and 1 at its end.
            AnimatorStateInfo animateState = animator.GetCurrentAnimatorStateInfo(0);
            if (Up)
            {
                //Если анимация проиграна, то выставляем статику
                if (animateState.normalizedTime < 0)
                {
                    animator.SetFloat("Direction", 0);
                }
                else
                {
                    animator.SetFloat("Direction", -1);
                }
            }
            else
            {
                if (animateState.normalizedTime > 1)
                {
                    animator.SetFloat("Direction", 0);
                }
                else
                {
                    animator.SetFloat("Direction", 1);
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Any collision counts, and contacts are not tallied, so one exit resets Up.
        Up = false;
    }

    void OnCollisionExit(Collision collision)
    {
        Up = true;
    }
}
