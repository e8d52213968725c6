/*
 * Deals melee damage to the player. AttackPlayer checks a sphere around the attack point on
 * PlayerLayer and takes the first collider tagged "Player". It then calls ReduceHealth and
 * HurtPlayer and flashes a UI damage indicator for half a second. Start finds that indicator, so
 * it must run before any attack.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class NightMonsterAttack : MonoBehaviour
{
    //---------
    // SECTION REFERENCE TO ATTACK
    //---------
    public GameObject NightMonsterAttackPoint;
    public LayerMask PlayerLayer;
    public GameObject CanvasUI;
    public GameObject Damage;

    private readonly string TagTarget = "Player";

    private float Radius = 1f;
    public float AttackDamage = 18f;

    void Start()
    {
        CanvasUI = GameObject.FindGameObjectWithTag("CanvasUI");
        // The indicator is the sixth child (index 5) of the object tagged "CanvasUI", so
        // reordering the canvas children changes which object flashes.
        Damage = CanvasUI.transform.GetChild(5).gameObject;
    }

    //---------
    // SECTION RANGE OF ATTACK
    //---------
    public void AttackPlayer()
    {
        // With no collider on PlayerLayer within Radius (1 unit) of the attack point, the array is
        // empty and nothing happens.
        Collider[] Target = Physics.OverlapSphere(NightMonsterAttackPoint.transform.position, Radius, PlayerLayer);

        if (Target.Any())
        {
            //Find component only in variable same Tag that i wanted
            Collider PlayerFound = Target.Where(x => x.tag.Equals(TagTarget)).FirstOrDefault();
            
            // This is null when colliders on the layer were found but none carries the "Player"
            // tag.
            if (PlayerFound != null) {
                // The Player script is read from the first child of the tagged object, not from
                // the collider itself.
                Player _Player = PlayerFound.transform.GetChild(0).GetComponent<Player>();
                _Player.ReduceHealth(AttackDamage);
                _Player.HurtPlayer();
                Damage.SetActive(true);
                StartCoroutine(DeactivateDamage());
            }
        }
    }

    IEnumerator DeactivateDamage()
    {
        // Each hit starts its own coroutine. After hits at 0 s and 0.3 s, the first coroutine
        // hides the indicator at 0.5 s, only 0.2 s after the second hit.
        yield return new WaitForSeconds(0.5f);
        Damage.SetActive(false);
    }

    //---------
    // RANGE ATTACK GIZMOS
    //---------
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // This draws the same sphere that OverlapSphere tests, so the reach shows in the editor.
        Gizmos.DrawWireSphere(NightMonsterAttackPoint.transform.position, Radius);
    }
}
