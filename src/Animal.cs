using UnityEngine;

/// <summary>
/// A huntable animal; it dies once its Health reaches zero, as EnemyZombie does.
/// </summary>
public class Animal : MonoBehaviour
{
    public int Health = 40;
    public bool IsDead;
    private Animator AnimalAnimator;

    void Start()
    {
        AnimalAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        if (!IsDead && Health <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        AnimalAnimator.SetBool("Death", true);
        IsDead = true;
        // Left lying fifteen seconds for the Death animation, then removed.
        Destroy(gameObject, 15f);
    }
}
