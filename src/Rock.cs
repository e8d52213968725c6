/*
 * Makes a rock pickable: a Player-tagged collider entering the trigger shows the r1Btn prompt,
 * holding E or the R button while inside passes the rock to the player's Inventory, and leaving
 * hides the prompt. The rock destroys itself 120 seconds after Start if still present.
 */
using UnityEngine;

public class Rock : MonoBehaviour
{
    public GameObject r1Btn;
    public Transform mainCamera;
    public Inventory Inventory;

    // Start is called before the first frame update
    void Start()
    {
        Inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventory>();
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Destroy(this.gameObject, 120);
    }

    void FixedUpdate()
    {
        LookAtPlayer();
    }

    public void PickUp()
    {
        // Held input is polled on each trigger stay step, so holding the key picks up the rock as
        // soon as the player enters.
        if (Input.GetKey(KeyCode.E) || Input.GetButton("R"))
        {
            Inventory.PickUpItem(this.gameObject);
        }
    }

    void LookAtPlayer()
    {
        if (r1Btn.activeInHierarchy)
        {
            r1Btn.transform.LookAt(mainCamera);
        }
    }

    private void ActivateR1Btn()
    {
        r1Btn.SetActive(true);
    }

    private void DeactivateR1Btn()
    {
        r1Btn.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;

        ActivateR1Btn();
    }

    private void OnTriggerStay(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;

        PickUp();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;

        DeactivateR1Btn();
    }
}
