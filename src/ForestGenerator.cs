/*
 * Places a randomly chosen element prefab at each point of a square grid at start, with a random
 * offset and tilt for each copy.
 */
using UnityEngine;

public class ForestGenerator : MonoBehaviour
{
    public int forestSize;
    public int elementSpacing;

    public Element[] elements;

    void Start()
    {

        // With forestSize 10 and elementSpacing 5, i and j each take 0 and 5, giving four places.
        for (int i = 0; i < forestSize; i += elementSpacing)
        {
            for (int j = 0; j < forestSize; j += elementSpacing)
            {

                // Each place takes one of the elements at random.
                Element curElement = elements[Random.Range(0, elements.Length)];

                Vector3 elementPosition = new Vector3(transform.position.x + i, transform.position.y, transform.position.z + j);
                // The height offset is i + j, so places farther along the grid start higher; the x
                // and z offsets run from -15 to 14.
                Vector3 randomPosition = new Vector3(Random.Range(-15, 15), j + i, Random.Range(-15, 15));

                Vector3 elementRotation = new Vector3(Random.Range(0, 5), Random.Range(0, 360), Random.Range(0, 5));

                var go = Instantiate(curElement.prefab);
                go.transform.position = elementPosition + randomPosition;
                go.transform.eulerAngles = elementRotation;
            }
        }

    }

}
