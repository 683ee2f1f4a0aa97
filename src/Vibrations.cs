/*
 * Global switch around Handheld.Vibrate; DataManager sets it from the saved option.
 */
using UnityEngine;

public static class Vibrations
{
    public static bool active;

    public static void TriggerVibrate()
    {
        if (active)
        {
            Handheld.Vibrate();
        }
    }
}
