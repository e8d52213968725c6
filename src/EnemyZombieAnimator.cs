/*
 * Drives the zombie's Animator from calls made by its controller. Movement poses are one "Speed"
 * float, actions are triggers, and death is a bool. Start fetches the Animator and the
 * EnemyZombieController, so no other method may run before it. Attack reads the controller's
 * BiteRecently flag and current clip name to decide whether to fire an attack trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class EnemyZombieAnimator : MonoBehaviour
{
    private Animator animator;
    private EnemyZombieController enemyZombieController;

    public bool IsDead;
    public bool IsWalk;

    public float AttackDistance = 2f;

    private string[] attacks = new string[] { "Attack", "Attack2" };
    private int randomAttack;

    public Collider MainCollider;
    public Collider[] AllColliders;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        enemyZombieController = GetComponent<EnemyZombieController>();
    }

    /// <summary>
    /// Speed values rise from 0 for idle through 0.1, 0.3, 0.4 and 0.6 up to 1 for the fastest run.
    /// Each helper below writes only one of them.
    /// </summary>
    public void Idle()
    {
        SetSpped(0f);
    }

    public void AlertIdle()
    {
        SetSpped(0.1f);
    }

    public void Walk()
    {
        SetSpped(0.3f);
    }

    public void IdleToAttackTransition()
    {
        SetSpped(0.4f);
    }

    public void Run()
    {
        SetSpped(0.6f);
    }

    public void RunFaster()
    {
        SetSpped(1f);
    }

    public void SetSpped(float speed)
    {
        animator.SetFloat("Speed", speed);
    }

    public void Scream()
    {
        animator.SetTrigger("Scream");
    }

    public void Jump()
    {
        animator.SetTrigger("Jump");
    }

    public void Attack(Transform target)
    {
        float distance = Vector3.Distance(transform.position, target.position);
        // Random.Range with integer bounds excludes the upper bound, so index is 0 or 1 and picks
        // "Attack" or "Attack2" with even odds.
        var index = Random.Range(0, 2);
        var randomAttack = attacks[index];
        // When the target is in range and there was no recent bite, the attack is skipped while a
        // clip whose name contains "ReactionHit" is playing. In every other case the trigger
        // fires.
        if (distance < AttackDistance && !enemyZombieController.BiteRecently)
        {
            var clipHit = enemyZombieController.GetCurrentClipName(animator);
            var isHitted = clipHit.Contains("ReactionHit");
            if (!isHitted)
            {
                animator.SetTrigger(randomAttack);
            }
        }
        else
        {
            animator.SetTrigger(randomAttack);
        }
    }

    IEnumerator PlayerCanMove(FirstPersonController firstPersonController)
    {
        yield return new WaitForSeconds(3.5f);
        firstPersonController.CanMove = true;
    }

    /// <summary>
    /// Freezes the player's FirstPersonController and starts a coroutine that restores CanMove 3.5
    /// seconds later. A second call starts a second, independent timer.
    /// </summary>
    public void PlayerCannotMove(FirstPersonController firstPersonController)
    {
        firstPersonController.CanMove = false;
        StartCoroutine(PlayerCanMove(firstPersonController));
    }

    public void Attack1()
    {
        animator.SetTrigger("attack1");
    }

    public void Attack2()
    {
        animator.SetTrigger("attack2");
    }

    public void UltimateAttack()
    {
        animator.SetTrigger("ultimate");
    }

    public void Death(bool isDeath)
    {
        animator.SetBool("death", isDeath);
    }
}
