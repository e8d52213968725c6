using UnityEngine;

/// <summary>
/// Stops every rain, as when entering the cave, and brings back the ones that were raining.
/// </summary>
public class Wheater : MonoBehaviour
{
    public GameObject[] Rains;
    private bool[] wasRaining;

    public void StopEveryRain()
    {
        wasRaining = new bool[Rains.Length];
        for (int i = 0; i < Rains.Length; i++)
        {
            wasRaining[i] = Rains[i].activeSelf;
            Rains[i].SetActive(false);
        }
    }

    public void StartRainAgain()
    {
        // Without an earlier stop there is nothing to bring back.
        if (wasRaining == null)
        {
            return;
        }

        for (int i = 0; i < Rains.Length; i++)
        {
            Rains[i].SetActive(wasRaining[i]);
        }
    }
}
