// The host: loads the scene, runs the stand-in's loop and takes a player's input as typed commands,
// one a line. Arguments name the GameController's test switches to turn on (godMode, resetData...).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from the console: Main loads the scene and reads commands, and each command that
/// acts on the game (click, tap, swipe, focus, send) calls Engine.Step afterwards so the game
/// reacts before the next command is read.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The callback runs inside Scene.Load after the scene is built but before its root is
        // activated, so the switches are already set when the components wake. Each argument must
        // be the exact, case-sensitive name of a public bool field of GameController.
        Scene.Load(game => { foreach (string arg in args) typeof(GameController).GetField(arg).SetValue(game, true); });
        // Advances the engine once after loading, before the first command.
        Engine.Step();
        Console.WriteLine("Commands: click NAME, tap [X Y], swipe, wait S, focus on|off, send NAME METHOD [ARG], show [NAME], quit");
        string line;
        // The loop ends at the end of input (ReadLine returns null) or on a line that reads "quit"
        // after trimming.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Empty entries are dropped, so "tap   10  20" gives three words and a blank line
            // gives none and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // When input comes from a file or pipe the typed line is not visible, so it is echoed
            // to show which output belongs to which command.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            // A command that throws, for example "click" with no name or "wait abc", only prints
            // its exception and the loop goes on.
            try { Command(words); }
            catch (Exception e) { Console.WriteLine(e); }
        }
    }

    static void Command(string[] words)
    {
        // Only the first word chooses the command, and extra words are ignored. "tap 100" has
        // fewer than three words, so it taps the default point 960,540.
        switch (words[0])
        {
            case "click": Click(words[1]); break;
            case "tap": if (words.Length > 2) Tap(Number(words[1]), Number(words[2])); else Tap(); break;
            case "swipe": Swipe(); break;
            case "wait": Engine.Run(Number(words[1])); break;
            case "focus": Focus(words[1] == "on"); break;
            // Value converts the optional fourth word to a bool, int, float or string, and without
            // it SendMessage gets null. An unknown object name gives a null from Scene.Find, and
            // the exception is caught in Main.
            case "send": Scene.Find(words[1]).SendMessage(words[2], words.Length > 3 ? Value(words[3]) : null); Engine.Step(); break;
            // The remaining words are joined with single spaces, so names with a space such as
            // "Main Camera" can be looked up.
            case "show": Console.WriteLine(words.Length > 1 ? Show(string.Join(" ", words.Skip(1))) : Show()); break;
            default: Console.WriteLine("Unknown command: " + words[0]); break;
        }
    }

    #region Input
    // a finger on the button: it answers when it is on screen, not under the open menu, and interactable
    public static bool Click(string name)
    {
        // MenuCanvas is looked up on every call because Scene.Load can rebuild the scene.
        GameObject go = Scene.Find(name), menu = Scene.Find("MenuCanvas");
        if (go == null)
        {
            Console.WriteLine("There is no object named " + name + " in the scene");
            return false;
        }
        Button button = go.GetComponent<Button>();
        // While MenuCanvas is active, only buttons inside it count as reachable: the parent chain
        // includes the object's own Transform, so the canvas object itself is not covered. With
        // the menu inactive, nothing is covered. Example: "pauseButton" under GameCanvas is
        // covered while the menu shows.
        bool covered = menu.activeInHierarchy && !go.GetComponentsInParent<Transform>().Contains(menu.transform);
        if (button == null || !go.activeInHierarchy || covered || !button.interactable)
        {
            Console.WriteLine(name + " is not a button on screen that can be clicked");
            return false;
        }
        // Runs the button's listeners directly rather than through pointer events.
        button.onClick.Invoke();
        Engine.Step();
        return true;
    }

    /// <summary>
    /// Holds the mouse down for one step, then releases it and steps twice so the release is
    /// processed. The defaults are the point 960,540.
    /// </summary>
    public static void Tap(float x = 960, float y = 540)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(true);
        Engine.Step();
        Input.SetMouseButton(false);
        Engine.Step(2);
    }

    // a finger that goes down the screen
    public static void Swipe()
    {
        // Presses at y 600, moves 200 units down to y 400 and holds for two steps, then releases
        // with one more step.
        Input.mousePosition = new Vector3(960, 600, 0);
        Input.SetMouseButton(true);
        Engine.Step();
        Input.mousePosition = new Vector3(960, 400, 0);
        Engine.Step(2);
        Input.SetMouseButton(false);
        Engine.Step();
    }

    public static void Focus(bool hasFocus)
    {
        // The focus message is sent to the game object of every Transform that FindObjectsOfType
        // returns.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) t.gameObject.SendMessage("OnApplicationFocus", hasFocus);
        Engine.Step();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse on any locale, and a decimal comma fails.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// The order of the checks decides the type: "true" or "False" becomes a bool, "3" becomes an
    /// int rather than a float, "1.5" becomes a float, and anything else stays a string.
    /// </summary>
    static object Value(string word)
    {
        if (bool.TryParse(word, out bool b)) return b;
        if (int.TryParse(word, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return word;
    }
    #endregion

    #region Show
    /// <summary>
    /// Every name here must exist in the scene, because Show() reads activeInHierarchy on
    /// Scene.Find's result without a null check.
    /// </summary>
    static readonly string[] panels = { "Splash", "MenuHero", "MenuCanvas", "SettingsPanel", "GameUI", "GameButtons", "PausePanel", "EndPanel", "NewRecord", "pauseExitButton", "ComboFull" };
    /// <summary>
    /// Only keys present in PlayerPrefs are printed, and each is read as an int.
    /// </summary>
    static readonly string[] keys = { "record", "lastScore", "music", "sfx", "notif", "snow", "vibrations", "gender", "Tutorial_ice", "Tutorial_cave" };

    static string Show(string name) => Scene.Find(name) is GameObject go ? Show(go) : "There is no object named " + name + " in the scene";

    public static string Show()
    {
        GameController game = GameController.Instance;
        PlayerStatistics stats = PlayerStatistics.Instance;
        BiomeController biomes = BiomeController.Instance;
        SkeletonAnimation hero = PlayerController.Instance.hero;
        UnityEngine.Audio.AudioMixer mixer = UnityEngine.Object.FindObjectOfType<Options>().audioMixer;
        // The mixer's exposed volumes are read into the out variables for the Mixer line.
        mixer.GetFloat("musicVolume", out float music);
        mixer.GetFloat("sfxVolume", out float sfx);
        // Builds one line per subsystem. "On screen" lists panels active in the hierarchy, "Texts"
        // skips empty labels, and the hero's animation line takes only the first Count track
        // slots, printing an empty name for a free slot.
        return string.Join("\n",
            "On screen: " + string.Join(", ", panels.Where(p => Scene.Find(p).activeInHierarchy)),
            "Texts: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => t.text != "").Select(t => t.name + " \"" + t.text + "\"")),
            "Buttons off: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Where(b => !b.interactable).Select(b => b.name)),
            $"Game: playing {game.playing}, pause {game.pause}, speed setting {game.speed}",
            $"Player: lives {stats.lifes}, energy {stats.energy:0.#}, distance {stats.distance:0.#} m",
            $"Biome: {biomes.currentBiome}, next {biomes.nextBiome}, energy per second {biomes.biomeImpact}",
            $"World: speed {MovingObjects.Instance.speed:0.##}, velocity {MovingObjects.Instance.velocity.x:0.##}, superspeed {UnityEngine.Object.FindObjectOfType<Superspeed>().superspeed}, chunks {string.Join(" ", MovingObjects.Instance.movingObjects.Select(m => m.name.Replace("(Clone)", "")))}",
            "Slots: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<ItemToChoose>().Select(s => s.name + " " + (s.count > 0 ? s.item.name + " x" + s.count : "-"))),
            "Active items: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<ActiveItem>().Select(a => a.item.name + " " + a.timeText.text)),
            $"Hero: skin {hero.initialSkinName}, at {hero.transform.position}, animations " + string.Join(" ", hero.AnimationState.Tracks.Items.Take(hero.AnimationState.Tracks.Count).Select(t => t?.animation.name)),
            $"Mixer: music {music}, sfx {sfx}",
            "Saved: " + string.Join(", ", keys.Where(PlayerPrefs.HasKey).Select(k => k + " " + PlayerPrefs.GetInt(k))));
    }

    // one object's components with their public values
    public static string Show(GameObject go)
    {
        // GetComponentsInParent also returns the ancestors' components, so the filter keeps only
        // this object's own. The members shown are public instance fields and non-indexed
        // properties, excluding those declared on Component and UnityEngine.Object.
        var lines = go.GetComponentsInParent<Component>().Where(c => c.gameObject == go).Select(c => "  " + c.GetType().Name + ": " + string.Join(", ",
            c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => m.Name + " " + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)))));
        // Inactive objects get an "(inactive)" mark after their name.
        return go.name + (go.activeInHierarchy ? "" : " (inactive)") + "\n" + string.Join("\n", lines);
    }

    /// <summary>
    /// Lists other than arrays are printed element by element, recursively, inside brackets. Arrays
    /// and other values use ToString, and null prints as "-".
    /// </summary>
    static string Format(object value) =>
        value is IList list && !(value is Array) ? "[" + string.Join(" ", list.Cast<object>().Select(Format)) + "]" : value?.ToString() ?? "-";
    #endregion
}
