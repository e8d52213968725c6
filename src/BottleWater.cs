/*
 * Makes a bottle pickable: a Player-tagged collider entering the trigger shows the r1Btn prompt,
 * holding E or the R button while inside hands the object to the player's Inventory, and leaving
 * hides the prompt. Start must find objects tagged MainCamera and Player, the latter carrying an
 * Inventory, before any trigger call uses them.
 */
using UnityEngine;

public class BottleWater : MonoBehaviour
{
    public GameObject r1Btn;
    public GameObject Player;
    public Transform mainCamera;
    public Inventory Inventory;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Player = GameObject.FindGameObjectWithTag("Player");
        Inventory = Player.GetComponent<Inventory>();
    }

    /// <summary>
    /// Runs each physics step, turning the prompt toward the camera only while it is shown.
    /// </summary>
    void FixedUpdate()
    {
        LookAtPlayer();
    }

    public void PickUp()
    {
        // GetKey and GetButton read held state, so pickup fires on any trigger step while the key
        // is down.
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
