/*
 * Turns a duration in seconds into zero-padded clock strings. Each method first rounds to whole
 * seconds, then splits the value with integer division and remainder.
 */
using UnityEngine;
using System;


public class ClockFormatter
{
    public string MinSec(float _time)
    {
        string time = "00:00";

        int roundTime = Mathf.RoundToInt(_time);

        // Example: 125.4 rounds to 125, giving 2 minutes and 5 seconds, shown as "02:05". Minutes
        // are not capped at 59.
        int min  = roundTime / 60;
        int sec  = roundTime % 60;
        

        time = string.Format("{0}:{1}", Convert(min), Convert(sec));

        return time;
    }

    public string HourMin(float _time)
    {
        string time = "00:00";

        int roundTime = Mathf.RoundToInt(_time);

        int hour = roundTime / 3600;
        // Example: 3725 seconds gives hour 1 and minute 2, shown as "01:02"; the seconds are
        // dropped.
        int min  = (roundTime % 3600) / 60;
    

        time = string.Format("{0}:{1}", Convert(hour), Convert(min));

        return time;
    }

    public string HourMinSec(float _time)
    {
        string time = "00:00:00";

        int roundTime = Mathf.RoundToInt(_time);

        int hour = roundTime / 3600;
        int min  = (roundTime % 3600) / 60;
        int sec  = roundTime % 60;

        time = string.Format("{0}:{1}:{2}", Convert(hour), Convert(min), Convert(sec));

        return time;
    }

    private string Convert(int time)
    {
        string _time = "00";

        // Pads single-digit values with a leading zero, so 7 becomes "07"; values of 10 or more
        // are written as they are.
        if (time < 10)
        {
            _time = string.Format("0{0}", time);
        }
        else if (time >= 10)
        {
            _time = string.Format("{0}", time);
        }

        return _time;

    }
}
