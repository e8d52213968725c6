using UnityEngine;

public class Proppeler : MonoBehaviour
{
    /// <summary>
    /// Degrees per frame, so spin speed follows frame rate.
    /// </summary>
    float Speed = 30;

    // Update is called once per frame
    void Update()
    {
        RotateProppeler();
    }

    void RotateProppeler()
    {
        transform.Rotate(Vector3.up * Speed);
    }
}
