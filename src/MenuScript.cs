using UnityEngine;

/// <summary>
/// Ring menu: the Horizontal and Vertical axes point at one of its segments, counted clockwise
/// from the top (0 up, 2 right, 4 down, 6 left with eight segments).
/// </summary>
public class MenuScript : MonoBehaviour
{
    public int Segments = 8;
    public int selection;

    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        // A centred stick keeps the last segment chosen.
        if (horizontal * horizontal + vertical * vertical < 0.25f)
        {
            return;
        }

        float angle = Mathf.Atan2(horizontal, vertical) * Mathf.Rad2Deg;
        selection = (Mathf.RoundToInt(angle / (360f / Segments)) + Segments) % Segments;
    }
}
