using UnityEngine;

public class TreePlace : MonoBehaviour
{

    private bool isPlaced;
    private Transform parentTransform;

    void Start()
    {
        parentTransform = transform.parent.GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        FindTerrain();
    }


    void FindTerrain()
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = new Ray(transform.position, Vector3.down);

        if (!isPlaced)
        {
            // Moves the parent tree down 2 units every physics step until the ray, as long as the
            // step, touches the terrain.
            parentTransform.Translate(Vector3.down * 2);

            //Verifica se há colisão
            if (Physics.Raycast(ray, out hit, 2f))
            {
                // Only an object named exactly "TerrainIsland" stops the descent.
                if (hit.transform.name.Equals("TerrainIsland"))
                {
                    this.isPlaced = true;
                }
            }
        }

    }

}
