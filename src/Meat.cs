/*
 * Makes a piece of meat pickable only when it is not cooking: while IsCooking is true the prompt
 * stays hidden and input is ignored. Otherwise a Player-tagged collider in the trigger sees the
 * r1Btn prompt facing the main camera and can take the meat with E or the R button, which also
 * clears MealOnPlace. IsCooking and MealOnPlace are public fields for other code to set and read.
 */
using UnityEngine;

public class Meat : MonoBehaviour
{
    public GameObject r1Btn;
    public Transform mainCamera;
    public Inventory Inventory;

    GameObject Player;

    public bool IsCooking;
    public bool MealOnPlace;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Player = GameObject.FindGameObjectWithTag("Player");
        Inventory = Player.GetComponent<Inventory>();
    }

    void FixedUpdate()
    {
        LookAtPlayer();
    }

    public void PickUp()
    {
        if (!IsCooking)
        {
            // As with the other items, held E or "R" triggers pickup on any trigger step.
            if (Input.GetKey(KeyCode.E) || Input.GetButton("R"))
            {
                Inventory.PickUpItem(this.gameObject);
                MealOnPlace = false;
            }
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

        // Rechecked on every stay step, so the prompt follows IsCooking as it changes while the
        // player stands here.
        if(!IsCooking)
        {
            ActivateR1Btn();
        }
        else
        {
            DeactivateR1Btn();
            return;
        }

        PickUp();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;

        DeactivateR1Btn();
    }
}
