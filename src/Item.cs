/*
 * Carries the Texture that Inventory uses as a slot icon and match key.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public Texture Texture;

    public Texture GetTexture()
    {
        return Texture;
    }
}
