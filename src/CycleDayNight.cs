using UnityEngine;

/// <summary>
/// Runs the time of day on the sun: the sun turns with the hour, isDay follows it and the light
/// dims at night. LikeNight keeps the light dimmed as at night, as inside the cave.
/// </summary>
public class CycleDayNight : MonoBehaviour
{
    /// <summary>
    /// Hour of the day, 0 to 24.
    /// </summary>
    public float TimeOfDay = 8f;
    public float DayLengthSeconds = 600f;
    public float SunriseHour = 6f;
    public float SunsetHour = 18f;
    public float DayIntensity = 1f;
    public float NightIntensity = 0.1f;

    public bool isDay;
    private bool isLikeNight;
    private Light sunLight;

    void Start()
    {
        sunLight = GetComponent<Light>();
        SetTime(TimeOfDay);
    }

    void Update()
    {
        SetTime(TimeOfDay + Time.deltaTime * 24f / DayLengthSeconds);
    }

    public void SetTime(float hour)
    {
        TimeOfDay = hour % 24f;
        isDay = TimeOfDay >= SunriseHour && TimeOfDay < SunsetHour;
        // The sun rises at SunriseHour (0 degrees) and stands highest half a day later.
        transform.eulerAngles = new Vector3((TimeOfDay - SunriseHour) / 24f * 360f, -30f, 0f);
        sunLight.intensity = isDay && !isLikeNight ? DayIntensity : NightIntensity;
    }

    public void LikeNight()
    {
        isLikeNight = true;
        SetTime(TimeOfDay);
    }

    public void NotLikeNight()
    {
        isLikeNight = false;
        SetTime(TimeOfDay);
    }
}
