using UnityEngine;

/// <summary>
/// Collects water over time up to MaxWater; the player drinks all of it at once.
/// </summary>
public class WaterCollectorController : MonoBehaviour
{
    public float WaterCollected;
    public float MaxWater = 60f;
    public float CollectRate = 0.5f;

    private Player Player;

    void Start()
    {
        // The Player component sits on the first child of the object tagged "Player".
        Player = GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).GetComponent<Player>();
    }

    void Update()
    {
        WaterCollected = Mathf.Clamp(WaterCollected + CollectRate * Time.deltaTime, 0f, MaxWater);
    }

    public void DrinkWaterCollected()
    {
        Player.Drink((int)WaterCollected);
        WaterCollected = 0f;
    }
}
