/*
 * Deals the zombie's melee damage to the player when its swings land. A physics sphere at
 * AttackPoint, filtered by playerLayers, finds the hit colliders. The first child of each hit
 * collider carries the Player and PlayerActions components that take the damage or report a block.
 * Attack runs after the delay set by InvokeAttack and checks which clip the zombie is playing,
 * while AttackArms and NeckBite hit without that check. Each landed hit shows the GameManager's
 * Damage overlay for half a second.
 */
using StarterAssets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EnemyZombieAttack : MonoBehaviour
{

    private Player player;
    private PlayerActions playerActions;

    public Animator ZombieAnimations;
    private AnimatorClipInfo[] m_CurrentClipInfo;
    private AudioSource AttackAudioSource;
    public GameObject GOGameManager;
    public GameManager GameManager;
    public GameObject Damage;

    public float AttackRange = 0.5f;
    public float AttackDamage = 5f;
    public float BiteDamage = 5f;
    public float attackRate = 1f;
    public Transform AttackPoint;
    public LayerMask playerLayers;

    public AudioSource[] punchs;
    public AudioSource bite;

    // Start is called before the first frame update
    void Start()
    {
        // Start finds the manager by the "GameManager" tag. Damage must be set before any hit,
        // because every damage branch activates it.
        ZombieAnimations = GetComponent<Animator>();
        GOGameManager = GameObject.FindGameObjectWithTag("GameManager");
        this.GameManager = GOGameManager.GetComponent<GameManager>();
        this.Damage = this.GameManager.Damage;
    }

    public void InvokeAttack()
    {
        // Delays the hit check by attackRate seconds (1 by default), after the attack animation
        // has been triggered. Each call schedules its own delayed Attack.
        Invoke("Attack", attackRate);
    }

    void Attack()
    {
        Collider[] hitPlayer = Physics.OverlapSphere(AttackPoint.position, AttackRange, playerLayers);
        foreach (var player in hitPlayer)
        {
            EvalAnimator(player);
        }
    }

    private void OnDrawGizmosSelected()
    {
        if (AttackPoint == null)
        {
            return;
        }

        Gizmos.DrawWireSphere(AttackPoint.position, AttackRange);
    }

    void EvalAnimator(Collider other)
    {
        if (other.tag.Equals("Player")){
            // Reads the current clip on layer 0, and its name decides the hit type. A clip whose
            // name holds both "Attack" and "NeckBite" would run both branches.
            m_CurrentClipInfo = ZombieAnimations.GetCurrentAnimatorClipInfo(0);

            if (m_CurrentClipInfo[0].clip.name.Contains("Attack"))
            {
                player = other.transform.GetChild(0).GetComponent<Player>();
                playerActions = other.transform.GetChild(0).GetComponent<PlayerActions>();
                // A block turns the swing into a punch sound only, with no damage.
                if (playerActions.IsBlocking)
                {
                    punchs[0].Play();
                }
                else
                {
                    // Damage applies only while health is above zero, so health can end below
                    // zero. For example, 3 minus the default 5 leaves -2.
                    if (player != null && player.health > 0)
                    {
                        // punchs must hold at least two sources, because the integer range picks
                        // index 0 or 1.
                        punchs[Random.Range(0, 2)].Play();
                        Damage.SetActive(true);
                        player.health -= AttackDamage;
                        StartCoroutine(DeactivateDamage());
                    }
                }
              
            }
            if (m_CurrentClipInfo[0].clip.name.Contains("NeckBite"))
            {
                player = other.transform.GetChild(0).GetComponent<Player>();
                playerActions = other.transform.GetChild(0).GetComponent<PlayerActions>();
                if (playerActions.IsBlocking)
                {
                    punchs[0].Play();
                    // Blocking a bite also plays the zombie's "HitCenter" reaction.
                    ZombieAnimations.SetTrigger("HitCenter");
                }
                else
                {
                    if (player != null && player.health > 0)
                    {
                        bite.Play();
                        Damage.SetActive(true);
                        player.health -= BiteDamage;
                        StartCoroutine(DeactivateDamage());
                    }
                }

            }
        }
    }

    public void AttackArms()
    {
        // Unlike Attack, this makes no tag, clip or block check. Every collider on playerLayers
        // whose first child has a Player with health above zero takes AttackDamage.
        Collider[] hitPlayer = Physics.OverlapSphere(AttackPoint.position, AttackRange, playerLayers);
        foreach (var enemy in hitPlayer)
        {
            player = enemy.transform.GetChild(0).GetComponent<Player>();
            if (player != null && player.health > 0)
            {
                punchs[UnityEngine.Random.Range(0, 2)].Play();
                Damage.SetActive(true);
                player.health -= AttackDamage;
                StartCoroutine(DeactivateDamage());
            }
        }        
    }

    public void NeckBite()
    {
        Collider[] hitPlayer = Physics.OverlapSphere(AttackPoint.position, AttackRange, playerLayers);
        foreach (var enemy in hitPlayer)
        {
            player = enemy.transform.GetChild(0).GetComponent<Player>();
            if (player != null && player.health > 0)
            {
                bite.Play();
                Damage.SetActive(true);
                player.health -= BiteDamage;
                StartCoroutine(DeactivateDamage());
            }
        }
    }

    /// <summary>
    /// Hides the overlay after 0.5 seconds. Overlapping hits each start their own coroutine, so the
    /// first one to finish hides the overlay.
    /// </summary>
    private IEnumerator DeactivateDamage()
    {
        yield return new WaitForSeconds(0.5f);
        Damage.SetActive(false);
    }
}
