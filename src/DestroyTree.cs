/*
 * Destroys this object once it falls below a height of -20.
 */
using UnityEngine;

public class DestroyTree : MonoBehaviour
{
    void FixedUpdate()
    {

        if (this.transform.position.y < -20)
        {
            Destroy(this.transform.gameObject);
        }

    }

}
