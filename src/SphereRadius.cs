/*
 * Draws a yellow wire sphere of size Radius around the object in the editor.
 */
using UnityEngine;

public class SphereRadius : MonoBehaviour
{

    public float Radius = 10;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, Radius);
    }
}
