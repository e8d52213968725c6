/*
 * Applies the mutant's melee hit when AttackPlayer is called. A sphere of radius 1 at
 * MutantAttackPoint is checked on PlayerLayer, and only the first collider tagged "Player" takes
 * damage through its first child's Player component. The UI's damage overlay is shown for half a
 * second per hit.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MutantAttack : MonoBehaviour
{
    public GameObject MutantAttackPoint;
    public LayerMask PlayerLayer;
    public GameObject CanvasUI;
    public GameObject Damage;
    
    private float Radius = 1.0f;
    public float AttackDamage = 18f;
    private readonly string TagTarget = "Player";

    private void Start()
    {
        CanvasUI = GameObject.FindGameObjectWithTag("CanvasUI");
        // Takes the CanvasUI object's child at index 5 as the overlay, so that child order must
        // hold.
        Damage = CanvasUI.transform.GetChild(5).gameObject;
    }

    public void AttackPlayer()
    {
        Collider[] hitPlayer = Physics.OverlapSphere(MutantAttackPoint.transform.position, Radius, PlayerLayer);
       
        if (hitPlayer.Any())
        {
            // Even when several colliders match, each call lands only one hit.
            var player = hitPlayer.Where(x => x.tag.Equals(TagTarget))
                .FirstOrDefault();
            
            if (player != null)
            {
                var playerScript = player.transform.GetChild(0).GetComponent<Player>();
                playerScript.ReduceHealth(AttackDamage);
                playerScript.HurtPlayer();
                Damage.SetActive(true);
                StartCoroutine(DeactivateDamage());
            }
        }
    }

    private IEnumerator DeactivateDamage()
    {
        yield return new WaitForSeconds(0.5f);
        Damage.SetActive(false);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(MutantAttackPoint.transform.position, Radius);
    }
}
