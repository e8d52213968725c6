using UnityEngine;

/// <summary>
/// Holds the colliders of the terrain trees in one zone, switched on only while the player is near.
/// </summary>
public class TreeZone : MonoBehaviour
{
    public Collider[] TreesColliders;

    public void ActivationTreesColliders(bool activate)
    {
        foreach (var treeCollider in TreesColliders)
        {
            // A tree already replaced by a choppable one has lost its collider.
            if (treeCollider != null)
            {
                treeCollider.enabled = activate;
            }
        }
    }
}
