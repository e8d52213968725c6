/*
 * Toggles a door between two fixed rotations when the player presses E or the R button inside its
 * trigger, and shows the r1Btn prompt turned toward the main camera while the player is inside.
 * IsClosed starts false, so the first press sets the identity rotation and marks it closed, and
 * the next applies the stored open angles.
 */
using UnityEngine;

public class DoorHouse : MonoBehaviour
{
    public GameObject r1Btn;
    public Transform mainCamera;
    public GameObject Door;

    /// <summary>
    /// Tracks which of the two rotations the door last received.
    /// </summary>
    bool IsClosed;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }

    void FixedUpdate()
    {
        LookAtPlayer();
    }

    public void OpenCloseDoor()
    {
        // Both fire once per press, so a held key or button flips the door only once.
        if (Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("R"))
        {
            if (!IsClosed)
            {
                Door.transform.rotation = Quaternion.identity;
                IsClosed = true;
            }
            else
            {
                // Sets absolute angles rather than rotating by an offset, so repeated toggles
                // never drift.
                Door.transform.eulerAngles = new Vector3(-0.13f, -74.645f, 1.561f);
                IsClosed = false;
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

        OpenCloseDoor();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;

        DeactivateR1Btn();
    }
}
