// Stand-in for Unity's Time, Input, Screen, Debug, PlayerPrefs, Handheld, the inspector attributes and
// the devices and renderers the game talks to (AudioSource, ParticleSystem, Animator): they keep or print
// what they were told. Input and Screen are set by the host; PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    // The host sets the pointer: where it is, and whether it went down or up in this frame.
    public static class Input
    {
        static bool down, up;
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// The button index is ignored here, so every button reads the same state; Unity tracks
        /// each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static void SetMouseButton(bool pressed) { down = pressed; up = !pressed; }
        internal static void EndFrame() { down = false; up = false; }
        internal static void Reset() { EndFrame(); mousePosition = new Vector3(); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, whereas Unity reports the real screen size in pixels.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs a line here, whereas Unity vibrates the device.
        /// </summary>
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-playerprefs");
        static Dictionary<string, int> values;

        internal static void Reload() => values = null;
        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        static void Write() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        /// <summary>
        /// Each SetInt rewrites the file at once here, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource.PlayOneShot: " + clip);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
    }
}
