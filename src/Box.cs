using UnityEngine;

/// <summary>
/// A breakable box, destroyed once its Health reaches zero.
/// </summary>
public class Box : MonoBehaviour
{
    public int Health = 30;

    void Update()
    {
        if (Health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
