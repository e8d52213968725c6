/*
 * Makes a herb pickable: a Player-tagged collider entering the trigger shows the prompt, holding E
 * or the R button inside passes it to the player's Inventory, and leaving hides it. The herb
 * removes itself 180 seconds after Start whether or not it is taken.
 */
using UnityEngine;

public class HerbMedicine : MonoBehaviour
{
    public GameObject r1Btn;
    public Transform mainCamera;
    public Inventory Inventory;

    // Start is called before the first frame update
    void Start()
    {
        Inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventory>();
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Destroy(this.gameObject, 180);
    }
    
    /// <summary>
    /// Turns the shown prompt toward the camera each physics step.
    /// </summary>
    void FixedUpdate()
    {
        LookAtPlayer();
    }

    public void PickUp()
    {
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
