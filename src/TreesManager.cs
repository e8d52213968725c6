using UnityEngine;

/// <summary>
/// Swaps a terrain tree that the axe hits for a choppable tree in the same place.
/// </summary>
public class TreesManager : MonoBehaviour
{
    public GameObject TreePrefab;

    public void PlaceTree(Collider hitTreeCollider)
    {
        Transform terrainTree = hitTreeCollider.transform;
        Instantiate(TreePrefab, terrainTree.position, terrainTree.rotation);
        Destroy(terrainTree.gameObject);
    }
}
