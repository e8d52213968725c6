/*
 * Subtracts health from the player when something tagged Player enters this trigger during an
 * attack clip, showing Damage and hiding it half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAttack : MonoBehaviour {

	private Player player;
	public Animator LizardManAnimations;
	private AnimatorClipInfo[] m_CurrentClipInfo;
	private AudioSource AttackAudioSource;
	public GameObject Damage;
	// Use this for initialization
	void Start () {
		
	}

	IEnumerator DeactivateDamage() {

		yield return new WaitForSeconds (0.5f);

        //one hit, deactivate Damage after half a second of simulated time
        Damage.SetActive(false);

    }
	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Player")) {
			m_CurrentClipInfo = LizardManAnimations.GetCurrentAnimatorClipInfo (0);

			// Only the first clip on animator layer 0 is checked, and only objects whose name
			// contains Collision deal damage.
			if (m_CurrentClipInfo [0].clip.name.Contains ("Attack") && gameObject.name.Contains ("Collision")) {
				// The Player component is read from the entering object's first child.
				player = other.transform.GetChild(0).GetComponent<Player> ();
				if (player != null) { 
					if (player.health > 0) {
                        Damage.SetActive(true);
						// Other clip names containing Attack show Damage without removing health.
						switch (m_CurrentClipInfo [0].clip.name) {
						case "Attack1":
							player.health -= 10.0f;
							break;
						case "Attack2":
							player.health -= 10.0f;
							break;
						case "UltimateAttack1":
							player.health -= 10.0f;
							break;
						}
						StartCoroutine (DeactivateDamage ());
					}
				}
			}
		}
	}
}
