/*
 * Polls health every frame and, once it is zero or below, disables the movement controller, sets
 * the animator's Death flag, marks the zombie dead and schedules its removal.
 */
using UnityEngine;

public class EnemyZombie : MonoBehaviour
{
    public int Health = 100;
    public bool IsDead;
    private Animator ZombieAnimator;
    private EnemyZombieAnimator EnemyZombieAnimator;
    private EnemyZombieController EnemyZombieController;

    // Start is called before the first frame update
    void Start()
    {
        ZombieAnimator = GetComponent<Animator>();
        EnemyZombieAnimator = GetComponent<EnemyZombieAnimator>();
        EnemyZombieController = GetComponent<EnemyZombieController>();
    }

    // Update is called once per frame
    void Update()
    {
        HealthIsZero();
    }

    private void HealthIsZero()
    {
        if (Health <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        EnemyZombieController.enabled = false;
        ZombieAnimator.SetBool("Death", true);
        IsDead = true;
        // The object stays 15 seconds, leaving the death animation visible before it is removed.
        Destroy(gameObject, 15f);
    }

}
