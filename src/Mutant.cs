/*
 * Holds a mutant's health, dead flag and parent EnemyGenerator reference as public data only.
 */
using UnityEngine;

public class Mutant : MonoBehaviour
{
    public int Health = 100;
    public bool IsDead;
    public EnemyGenerator ParentEnemyGenerator;
}
