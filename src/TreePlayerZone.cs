/*
 * Turns on the tree colliders of the linked TreeZone when an object named Player enters this
 * trigger, and turns them off when it leaves.
 */
using UnityEngine;

public class TreePlayerZone : MonoBehaviour
{

    public TreeZone treeZone;


    void OnTriggerEnter(Collider other)
    {
        if (!other.transform.name.Equals("Player"))
            return;

        treeZone.ActivationTreesColliders(true);


    }

    void OnTriggerExit(Collider other)
    {
        if (!other.transform.name.Equals("Player"))
            return;

        treeZone.ActivationTreesColliders(false);
       
    }
}
