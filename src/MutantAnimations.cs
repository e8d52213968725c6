/*
 * Wraps the mutant's Animator. Movement modes are codes 0 to 6 in one "Movement" float, one-shot
 * actions are triggers, and crawling and death are bools. The readonly durations tell
 * MutantController how long to wait for the matching clips before acting again.
 */
using UnityEngine;

public class MutantAnimations : MonoBehaviour
{
    private Animator MutantAnimator;

    public readonly float Attack2AnimationTime = 2.7f;
    public readonly float StandUpAnimationTime = 0.8f;
    public readonly float LieDownAnimationTime = 0.8f;

    void Start()
    {
        MutantAnimator = GetComponent<Animator>();
    }

    /// <summary>
    /// Kept alongside the Movement code. MutantController sets it when lying down and clears it
    /// once that clip has had time to play.
    /// </summary>
    public void SetIsCrawling(bool IsCrawling)
    {
        MutantAnimator.SetBool("Crawling", IsCrawling);
    }

    public void Idle()
    {
        MutantAnimator.SetFloat("Movement", 0);
    }

    public void Walk()
    {
        MutantAnimator.SetFloat("Movement", 1);
    }

    public void CrouchedWalk()
    {
        MutantAnimator.SetFloat("Movement", 2);
    }

    public void Run()
    {
        MutantAnimator.SetFloat("Movement", 3);
    }

    public void RunBack()
    {
        MutantAnimator.SetFloat("Movement", 4);
    }

    public void LowCrawl()
    {
        MutantAnimator.SetFloat("Movement", 5);
    }

    public void RunCrawl()
    {
        MutantAnimator.SetFloat("Movement", 6);
    }

    public void StandUp()
    {
        MutantAnimator.SetTrigger("Stand Up");
    }

    public void LieDown()
    {
        MutantAnimator.SetTrigger("Lie Down");
    }

    public void Die()
    {
        MutantAnimator.SetBool("Dead", true);
    }

    public void Attack2()
    {
        MutantAnimator.SetTrigger("Attack2");
    }
}
