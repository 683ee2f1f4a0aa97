using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene of example/, each test with its own saved data; the player drives it through Program.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        // PlayerPrefs.path is static, so each test gets its own file and tests must not run in
        // parallel; a second Load within one test keeps the saved data.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    }

    public void Dispose()
    {
        // File.Delete does not throw when nothing was ever saved to the file.
        File.Delete(PlayerPrefs.path);
    }

    // the designer's values can still be changed until time passes
    protected static void Load(Action<GameController> settings = null) => Scene.Load(settings);

    protected static void Run()
    {
        // One step first so the menu is up; 3.1 s then covers the three-second countdown.
        Engine.Step();
        Assert.True(Program.Click("startButton"));
        Engine.Run(3.1f);
    }

    // steps until the condition holds, at most the seconds given
    protected static bool Until(Func<bool> condition, float seconds = 20)
    {
        // The bound counts steps, so 20 s at a deltaTime of 0.02 gives 1000 steps; the condition
        // is checked once more so a success on the last step counts.
        for (int i = 0; i < seconds / Time.deltaTime && !condition(); i++) Engine.Step();
        return condition();
    }

    protected static GameObject Find(string name) => Scene.Find(name);
    protected static bool Active(string name) => Find(name).activeInHierarchy;
    protected static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    protected static PlayerStatistics Stats => PlayerStatistics.Instance;
    protected static float Speed => MovingObjects.Instance.speed;
    protected static Vector3 HeroPosition => PlayerController.Instance.transform.position;
    protected static string Animation(int track) => PlayerController.Instance.hero.AnimationState.Tracks.Items[track].animation.name;

    // the chunk after this one is always the one named
    protected static void Next(string chunk, string next) => Chances(chunk, (next, 100));

    /// <summary>
    /// Replaces the whole private list, so chunks not named here are never drawn after this chunk.
    /// </summary>
    protected static void Chances(string chunk, params (string name, int chance)[] next) =>
        typeof(MovingObject).GetField("nextObjects", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Find(chunk).GetComponent<MovingObject>(),
            next.Select(n => new MovingObject.SerializedEntry { nextObject = Find(n.name), chance = n.chance }).ToList());

    // every place for an item of the chunk draws this kind of item
    protected static void Items(string chunk, int healthy, int fastFood = 0, int special = 0)
    {
        foreach (PlaceForItem place in Find(chunk).GetComponent<MovingObject>().placesForItems)
        {
            place.healthyChance = healthy;
            place.fastFoodChance = fastFood;
            place.specialChance = special;
            place.nothing = healthy + fastFood + special == 0 ? 1000 : 0;
        }
    }

    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // The finally restores the console even when an assertion inside fails.
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
