/*
 * Runs a game clock where every 10 real seconds is one hour, starting at 7 and wrapping at 24, and
 * turns the time into rotations of the hour and minute hands.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public Transform Hours, Minutes;
    const float HoursToDegrees = 30f;
    const float MinutesToDegrees = 6f;
    public int CurrentHour;
    private float _mStartTime;

    private void Awake() => _mStartTime = Time.time;

    private void Update()
    {
        CurrentHour = (7 + (int)(Time.time - _mStartTime) / 10) % 24;
        // Example: 25 seconds in gives hour 9 and a value of 30, and the minute hand turns 30 × 6
        // = 180 degrees.
        float currentMinutes = MinutesToDegrees * ((Time.time - _mStartTime) % 10f);
        Hours.localRotation = Quaternion.Euler(0f, 0f, CurrentHour * -HoursToDegrees);
        Minutes.localRotation = Quaternion.Euler(0f, 0f, currentMinutes * -MinutesToDegrees);
    }
}
