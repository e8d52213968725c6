/*
 * Holds references for enemy attack animation; it defines no behavior.
 */
using UnityEngine;

public class AttackEnemy : MonoBehaviour
{
    EnemyZombie Enemy;

    public Animator ArmsAnimations;
    AnimatorClipInfo[] m_CurrentClipInfo;

    Animator EnemyAnimator;
}
