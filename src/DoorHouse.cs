using UnityEngine;

/// <summary>
/// Toggles a door between two fixed rotations while the player is inside the trigger.
/// </summary>
public class DoorHouse : MonoBehaviour
{
    public GameObject r1Btn;
    public Transform mainCamera;
    public GameObject Door;

    /// <summary>
    /// Starts false, so the first press sets the zero rotation and marks the door closed.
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
        // GetKeyDown fires once per press, but GetButton stays true while held, so holding "R"
        // flips the door on every trigger step.
        if (Input.GetKeyDown(KeyCode.E) || Input.GetButton("R"))
        {
            if (!IsClosed)
            {
                // A Quaternion with all four parts zero is not a unit rotation; Unity treats the
                // result as the identity only by normalising.
                Door.transform.rotation = new Quaternion(0, 0, 0, 0);
                IsClosed = true;
            }
            else
            {
                // Fixed world angles for the open pose; moving the door's parent does not change
                // them.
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
