/*
 * Turns the hour, minute and second hands to the device's local time. OnEnable sets all three, and
 * LateUpdate re-reads the time every frame and rotates only the hands whose value changed since
 * the last frame.
 */
using UnityEngine;


using System;

public class Clock : MonoBehaviour
{
    [SerializeField] Transform hourTrans;
    [SerializeField] Transform minuteTrans;
    [SerializeField] Transform secondsTrans;

    int prevSec;
    int prevMinute;
    int prevHour;
    void OnEnable()
    {
        var time = DateTime.Now;
        var minutes = time.Minute;
        var seconds = time.Second;
        prevSec = seconds;
        var hour = time.Hour;

        // 6 degrees per minute or second and 30 per hour, with negative z turning clockwise; at
        // 15:20:45 the minute hand is at -120, the second hand at -270, and the hour hand at -450,
        // the same angle as 3 o'clock.
        float degPerTick = 6;
        float degPerHour = 30;

        float minuteDeg = degPerTick * minutes;
        float secondsDeg = degPerTick * seconds;
        float hourDeg = degPerHour * hour;

        minuteTrans.localRotation = Quaternion.Euler(0, 0, -minuteDeg);
        secondsTrans.localRotation = Quaternion.Euler(0, 0, -secondsDeg);
        hourTrans.localRotation = Quaternion.Euler(0, 0, -hourDeg);
    }
     private void LateUpdate()
     {
        var time = DateTime.Now;
        var seconds = time.Second;
        var minutes = time.Minute;
        var hour = time.Hour;

        if (prevSec != seconds)
        {
            float degPerTick = 6;
            float secondsDeg = degPerTick * seconds;
            secondsTrans.localRotation = Quaternion.Euler(0, 0, -secondsDeg);
        }      
        if(prevMinute != minutes)
        {
            float degPerTick = 6;
            float minuteDeg = degPerTick * minutes;
            minuteTrans.localRotation = Quaternion.Euler(0, 0, -minuteDeg);
        }
        if (prevHour != hour)
        {
            float degPerHour = 30;
            float hourDeg = degPerHour * hour;
            hourTrans.localRotation = Quaternion.Euler(0, 0, -hourDeg);
        }
        prevSec = seconds;
        prevMinute = minutes;
        prevHour = hour;
    }
}
