using System.Collections;
using UnityEngine;

/// <summary>
/// Sleeping through the night: EndDay runs as a coroutine and wakes the player next morning.
/// </summary>
public class GameActions : MonoBehaviour
{
    public bool IsSleeping;
    public float SleepSeconds = 3f;
    public float WakeUpHour = 7f;

    private CycleDayNight CycleDayNight;

    void Start()
    {
        CycleDayNight = GetComponent<CycleDayNight>();
    }

    public IEnumerator EndDay()
    {
        IsSleeping = true;
        yield return new WaitForSeconds(SleepSeconds);
        CycleDayNight.SetTime(WakeUpHour);
        IsSleeping = false;
    }
}
