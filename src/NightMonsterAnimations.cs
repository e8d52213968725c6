/*
 * Drives the Animator on the same GameObject through method calls from other scripts. The "Moving"
 * and "Attaking" bools hold ongoing states, the "Movement" float picks walk or run, and triggers
 * fire one-shot scream and attack clips. Start must run before any of these calls.
 */
using UnityEngine;

public class NightMonsterAnimations : MonoBehaviour
{
    //---------
    // SECTION ANIMATIONS MONSTER
    //---------
    Animator NightMonsterAnimator;

    //---------
    // START METHOD
    //---------
    void Start()
    {
        // The Animator is cached here, so calling any method below before Start has run throws a
        // null reference.
        NightMonsterAnimator = GetComponent<Animator>();
    }

    public void Idle()
    {
        // Idle only clears "Moving" and leaves "Attaking" and "Movement" as they were.
        NotMoving();
    }

    public void Moving()
    {
        NightMonsterAnimator.SetBool("Moving", true);
    }

    public void NotMoving()
    {
        NightMonsterAnimator.SetBool("Moving", false);
    }

    public void Attaking()
    {
        NightMonsterAnimator.SetBool("Attaking", true);
    }

    public void NotAttaking()
    {
        NightMonsterAnimator.SetBool("Attaking", false);
    }

    public void Walk()
    {
        // Walk writes 0 and Run writes 1 to the same float, so whichever ran last decides the
        // gait.
        NightMonsterAnimator.SetFloat("Movement", 0);
    }

    public void Run()
    {
        NightMonsterAnimator.SetFloat("Movement", 1);
    }

    public void Scream()
    {
        // A trigger stays set until the Animator consumes it in a transition.
        NightMonsterAnimator.SetTrigger("Scream");
    }

    public void Attack()
    {
        NightMonsterAnimator.SetTrigger("Attack");
    }

    public void Attack2()
    {
        NightMonsterAnimator.SetTrigger("Attack2");
    }

    public void Attack3()
    {
        NightMonsterAnimator.SetTrigger("Attack3");
    }

    public void AttackCombo()
    {
        NightMonsterAnimator.SetTrigger("AttackCombo");
    }
}
