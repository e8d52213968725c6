using System;
using UnityEngine;

/// <summary>
/// One kind of thing the ForestGenerator can lay.
/// </summary>
[Serializable]
public class Element
{
    public GameObject prefab;
}
