/*
 * Shows leaves or snow particles while a Player-tagged collider is inside the zone during the day,
 * and hides them on exit or once night begins. isLeaves takes precedence, so with both flags set
 * only leaves are handled.
 */
using UnityEngine;

public class ParticlesZone : MonoBehaviour
{
    public GameObject leaves;
    public GameObject snow;

    public bool isLeaves;
    public bool isSnow;

    public CycleDayNight CycleDayNightSC;

    private void OnTriggerEnter(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;
        // Entering at night shows nothing; OnTriggerStay turns the particles on if day returns
        // while the player is inside.
        if (!CycleDayNightSC.isDay)
            return;

        if(isLeaves)
        {
            leaves.SetActive(true);
        }else if(isSnow)
        {
            snow.SetActive(true);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;
        if (!CycleDayNightSC.isDay)
        {
            // Night falling while the player is inside turns the particles off.
            OnTriggerExit(other);
            return;
        }

        // Re-enables only when inactive, avoiding a SetActive call every physics step.
        if (isLeaves && !leaves.activeInHierarchy)
        {
            leaves.SetActive(true);
        }
        else if (isSnow && !snow.activeInHierarchy)
        {
            snow.SetActive(true);
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (!other.tag.Contains("Player"))
            return;
        if (isLeaves)
        {
            leaves.SetActive(false);
        }
        else if (isSnow)
        {
            snow.SetActive(false);
        }
    }
}
