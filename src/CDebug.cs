/*
 * Routes log messages to Unity's console through one static helper.
 */
using UnityEngine;

public static class CDebug
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
