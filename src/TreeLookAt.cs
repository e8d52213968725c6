/*
 * Turns this object in each physics step to face the object tagged MainCamera.
 */
using UnityEngine;

public class TreeLookAt : MonoBehaviour
{
    public Transform mainCamera;

    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }

    void FixedUpdate()
    {
        this.transform.LookAt(mainCamera);
    }
}
