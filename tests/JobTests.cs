/*
 * Each job of the game is played through the real scene. A test loads it, fixes which chunk
 * follows which and what the item places draw, then starts a run through Run. It then advances the
 * engine by fixed times or with Until and checks the UI, statistics, hero position and animation
 * tracks. Saved data lives in a fresh prefs file for each test, so tutorials and records start
 * unset unless a test writes them first. Track 1 carries the face_ animations, and track 0 carries
 * run, trickle and tired.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game, driven as a player drives it.
public class JobTests : GameTest
{
    [Fact]
    public void MenuStartCountsDownAndTheHeroRuns()
    {
        Load();
        // The start button is clicked only after one step, once the scene has run its first frame.
        Engine.Step();
        Assert.True(Program.Click("startButton"));
        // The countdown shows 3 right on the click and drops by one each second. Playing turns on
        // only after all three seconds, hence the further 2.1 s.
        Assert.Equal("3", Text("CounterText"));
        Engine.Run(1);
        Assert.Equal("2", Text("CounterText"));
        Assert.False(GameController.Instance.playing);
        Engine.Run(2.1f);
        Assert.True(GameController.Instance.playing);
        Assert.True(Active("GameUI") && !Active("MenuCanvas") && !Active("CounterText"));
        Engine.Run(1);
        Assert.Equal("run", Animation(0));
        // At the base speed of 8 checked in other tests, one second of running plus the 0.1 s left
        // over from the countdown gives about 8.8 m, checked as 8 to 9.6.
        Assert.InRange(Stats.distance, 8, 9.6f);
    }

    [Fact]
    public void TheWorldFollowsChunksItemsAndLayers()
    {
        // God mode keeps the run going through the traps, so the chunk chain can be watched for
        // the full 20 seconds.
        Load(game => game.godMode = true);
        Next("desertStart", "desertTraps");
        Next("desertTraps", "desertTraps");
        // Every item place in desertTraps draws healthy food, so the last chunk must hold a
        // collectible.
        Items("desertTraps", 100);
        // Starting x of each mountain piece, kept to show later that the layer has pieces farther
        // ahead than any started.
        float[] layer = Find("DesertMountains").GetComponentsInChildren<BackgroundObject>().Select(p => p.transform.position.x).ToArray();
        Run();
        float start = Time.time;
        // A foreground object must appear within 4 s and be gone within 6 more, so the layer both
        // spawns and removes them.
        Assert.True(Until(() => Object.FindObjectOfType<ForegroundObject>() != null, 4));
        Assert.True(Until(() => Object.FindObjectOfType<ForegroundObject>() == null, 6));
        // Runs out the rest of 20 s from the start of play, so the distance is about 20 × 8 = 160
        // m, checked as 155 to 165.
        Engine.Run(20 - (Time.time - start));
        var chunks = MovingObjects.Instance.movingObjects;
        // Only two or three chunks are alive at once, and all are clones of desertTraps because it
        // was set to follow itself.
        Assert.InRange(chunks.Count, 2, 3);
        Assert.All(chunks, c => Assert.Equal("desertTraps(Clone)", c.name));
        Assert.NotNull(chunks.Last().GetComponentInChildren<ItemToCollect>());
        Assert.NotNull(chunks.Last().GetComponentInChildren<Trap>());
        // No mountain piece has drifted past x = -41, and the farthest piece now lies beyond the
        // starting maximum, so the layer keeps pieces ahead of the hero.
        Assert.All(Find("DesertMountains").GetComponentsInChildren<BackgroundObject>(), p => Assert.True(p.transform.position.x > -41));
        Assert.True(Find("DesertMountains").GetComponentsInChildren<BackgroundObject>().Max(p => p.transform.position.x) > layer.Max());
        Assert.InRange(Stats.distance, 155, 165);
        // The world-end collider is expected to be 20 high.
        Assert.Equal(20, Find("TheEndOfTheWorld").GetComponent<BoxCollider>().size.y);
    }

    [Fact]
    public void BiomesChangeFromDesertThroughTheCaveToIceAndBack()
    {
        // Only three links are set. The chunks after caveEntry and caveExit come from the scene's
        // own settings, and they must lead into ice and back to desert for the waits to pass.
        Load(game => game.godMode = true);
        Next("desertStart", "caveEntry");
        Next("cave", "caveExit");
        Next("iceFlat", "caveEntry");
        BiomeController biomes = BiomeController.Instance;
        Run();
        // Until waits up to 20 s by default. The face and the cave light change about a second
        // after the biome does, hence the 1.1 s run.
        Assert.True(Until(() => biomes.currentBiome == biomes.bCave));
        Engine.Run(1.1f);
        Assert.Equal("face_darkness", Animation(1));
        // Alpha is compared as a byte: 180 darkens the screen in the cave, and it is back to 0
        // once in ice.
        Assert.Equal(180, ((Color32)Find("CaveLightImage").GetComponent<Image>().color).a);
        // The Mountains layer is hidden in the cave and comes back showing the ice mountains
        // instead of the desert ones.
        Assert.True(Until(() => !Active("Mountains")));
        Assert.True(Until(() => Active("Mountains")));
        Assert.True(Active("IceMountains") && !Active("DesertMountains"));
        Assert.True(Until(() => biomes.currentBiome == biomes.bIce));
        Engine.Run(1.1f);
        Assert.Equal("face_cold", Animation(1));
        Assert.True(Active("Cold") && !Active("Heat") && Active("BoyCold"));
        Assert.Equal(0, ((Color32)Find("CaveLightImage").GetComponent<Image>().color).a);
        // Reaching ice has already stored Tutorial_cave in prefs. The loop back to desert runs
        // through the cave again and is given 30 s, after which Tutorial_ice is stored too.
        Assert.True(PlayerPrefs.HasKey("Tutorial_cave"));
        Assert.True(Until(() => biomes.currentBiome == biomes.bDesert, 30));
        Assert.True(Active("DesertMountains") && PlayerPrefs.HasKey("Tutorial_ice"));
    }

    [Fact]
    public void TapsJumpSwipesSlideAndCornersAndCaveTopsBlockJumps()
    {
        // No god mode here, and desertStart draws no items, so food cannot change the speed or
        // position being checked.
        Load();
        Next("desertStart", "caveEntry");
        Items("desertStart", 0);
        Run();
        // Taps at these two screen points must not make the hero jump, so y stays at the ground
        // height of 1.
        Program.Tap(1800, 1000);
        Program.Tap(1500, 100);
        Assert.Equal(1, HeroPosition.y, 2);
        // Right after three taps the speed reads 9.6 to 9.8, above the base 8. After landing, one
        // step brings it back to 8.
        Program.Tap();
        Program.Tap();
        Program.Tap();
        Assert.InRange(Speed, 9.6f, 9.8f);
        Engine.Run(0.2f);
        Assert.True(HeroPosition.y > 2);
        Assert.True(Until(() => PlayerController.Instance.isGrounded, 2));
        Engine.Step();
        Assert.Equal(8, Speed, 2);
        // A swipe starts the trickle animation. After 1.3 s it turns to trickleToRun, and within
        // another second to run.
        Program.Swipe();
        Assert.Equal("trickle", Animation(0));
        Engine.Run(1.3f);
        Assert.Equal("trickleToRun", Animation(0));
        Assert.True(Until(() => Animation(0) == "run", 1));
        // Once a cave top is just past the hero, a tap must leave the hero on the ground.
        Assert.True(Until(() => Object.FindObjectOfType<CaveTop>().transform.position.x < -1));
        Program.Tap();
        Engine.Run(0.2f);
        Assert.Equal(1, HeroPosition.y, 2);
        // Losing focus pauses the game. Restarting from the pause panel and waiting out the 3 s
        // countdown gives a fresh run in which a tap jumps again.
        Program.Focus(false);
        Assert.True(Program.Click("pauseRestartButton"));
        Engine.Run(3.1f);
        Program.Tap();
        Engine.Run(0.2f);
        Assert.True(HeroPosition.y > 2);
    }

    [Fact]
    public void FoodFillsOrDrainsEnergyAndHeartsHeal()
    {
        // Tutorials are off so food counts toward the combo. desertStart draws fast food,
        // desertTraps healthy food, and desertHeart draws nothing but its heart.
        Load(game => game.disableTutorial = true);
        Items("desertStart", 0, 100);
        Next("desertStart", "desertTraps");
        Items("desertTraps", 100);
        Next("desertTraps", "desertHeart");
        Items("desertHeart", 0);
        Run();
        // Log captures console output during the wait, where the vibration call is written. Fast
        // food takes the energy down to 88–90.
        string log = Log(() => Assert.True(Until(() => Stats.energy < 95, 1)));
        Assert.Contains("Handheld.Vibrate", log);
        Assert.InRange(Stats.energy, 88, 90);
        Assert.True(PlayerController.Instance.unhealthyFoodCollected.isPlaying);
        float energy = Stats.energy;
        // Healthy food then raises the energy again and starts filling the combo bar.
        Assert.True(Until(() => Stats.energy > energy, 3));
        Assert.True(PlayerController.Instance.healthyFoodCollected.isPlaying);
        Engine.Run(0.1f);
        Assert.True(Find("Combo").GetComponent<Image>().fillAmount > 0);
        // A trap in desertTraps costs one of the three lives, and the heart in desertHeart brings
        // the count back to 3.
        Assert.True(Until(() => Stats.lifes == 2, 2));
        Assert.True(Until(() => Stats.lifes == 3, 4));
    }

    [Fact]
    public void SpecialItemsArePickedIntoSlotsAndUsed()
    {
        // Tutorials stay on. The cave chunk follows itself, and every place draws a special item,
        // which in the cave is a lamp.
        Load();
        Next("desertStart", "caveEntry");
        Next("cave", "cave");
        Items("caveEntry", 0, 0, 100);
        Items("cave", 0, 0, 100);
        Run();
        var slot = Find("Slot1").GetComponent<ItemToChoose>();
        // Two lamps stack in Slot1, and its text shows the count.
        Assert.True(Until(() => slot.count == 2, 6));
        Assert.Equal("lamp", slot.item.name);
        Assert.Equal("2", slot.countText.text);
        float energy = Stats.energy;
        // Using a lamp takes one from the stack, adds 5 energy and starts a 10 s timer, and while
        // it runs the biome drain is 0.
        Assert.True(Program.Click("Slot1"));
        Assert.Equal(1, slot.count);
        Assert.InRange(Stats.energy, energy + 4.9f, energy + 5.01f);
        Assert.Equal("00:10", Find("ActiveItem1").GetComponent<ActiveItem>().timeText.text);
        Assert.Equal(0, BiomeController.Instance.biomeImpact);
        Engine.Run(1.1f);
        // After a second the cave light image is scaled to about 2.15 and the timer reads 00:09.
        // After the remaining 9 s the item is gone and the drain is back to -1.
        Assert.Equal(2.15f, Find("CaveLightImage").transform.localScale.x, 2);
        Assert.Equal("00:09", Find("ActiveItem1").GetComponent<ActiveItem>().timeText.text);
        Engine.Run(9);
        Assert.False(Active("ActiveItem1"));
        Assert.Equal(-1, BiomeController.Instance.biomeImpact);
    }

    [Fact]
    public void AFullComboGivesSuperspeedOverHolesAndABoostAgain()
    {
        // Three food chunks come first, then a hole, then ice chunks ending in iceBoost; only the
        // first three draw food.
        Load(game => game.disableTutorial = true);
        Next("desertStart", "desertFlat");
        Next("desertFlat", "desertHeart");
        Next("desertHeart", "desertHole");
        Next("desertHole", "iceFlat");
        Next("iceFlat", "iceHeart");
        Next("iceHeart", "iceBoost");
        Items("desertStart", 100);
        Items("desertFlat", 100);
        Items("desertHeart", 100);
        foreach (string chunk in new[] { "desertHole", "iceFlat", "iceHeart", "iceBoost" }) Items(chunk, 0);
        Run();
        Image bar = Find("Combo").GetComponent<Image>();
        // Enough healthy food fills the combo and lifts the speed above 12, and half a second
        // later the bar reads full.
        Assert.True(Until(() => Speed > 12, 7));
        Engine.Run(0.5f);
        Assert.Equal(1, bar.fillAmount, 2);
        Hole hole = Object.FindObjectOfType<Hole>();
        // Under superspeed the hole shows its bridge, so the hero crosses at ground height without
        // losing a life.
        Assert.True(hole.bridge.activeSelf);
        Assert.True(Until(() => hole.transform.position.x < -12, 4));
        Assert.Equal(3, Stats.lifes);
        Assert.Equal(1, HeroPosition.y, 2);
        // The speed falls below 9 once superspeed ends, then iceBoost lifts it above 12 again.
        Assert.True(Until(() => Speed < 9, 6));
        Assert.True(Until(() => Speed > 12, 6));
    }

    [Fact]
    public void TrapsAndHolesCostLivesUntilTheRunEnds()
    {
        // Neither tutorials nor god mode are disabled here, so hits count, and traps and a hole
        // alternate.
        Load();
        Next("desertStart", "desertTraps");
        Next("desertTraps", "desertHole");
        Next("desertHole", "desertTraps");
        Run();
        // A trap takes the first life and shows face_hit on the face track.
        Assert.True(Until(() => Stats.lifes == 2, 5));
        Assert.Equal("face_hit", Animation(1));
        // Falling into the hole stops the world and costs a second life. A countdown then restarts
        // the run with the hero back on the ground at speed 8.
        Assert.True(Until(() => Speed == 0, 5));
        Assert.True(Until(() => Stats.lifes == 1, 1));
        Assert.True(Until(() => Active("CounterText"), 2));
        Engine.Step();
        Assert.Equal(1, HeroPosition.y, 2);
        Engine.Run(3.1f);
        Assert.Equal(8, Speed, 2);
        Engine.Run(0.5f);
        Assert.Equal(1, HeroPosition.y, 2);
        // The last life ends the run: playing stops, the end panel shows, the face reaches deadSit
        // and the world stands still.
        Assert.True(Until(() => Stats.lifes == 0, 5));
        Assert.False(GameController.Instance.playing);
        Assert.True(Active("EndPanel"));
        Assert.True(Until(() => Animation(1) == "deadSit", 2));
        Assert.Equal(0, Speed);
    }

    [Fact]
    public void TheEndPanelShowsTheScoreAndTheRecord()
    {
        // A drain of 50 energy per second empties 100 energy in 2 s. At speed 8 that is 16 m,
        // which is the score shown and the first record saved.
        Load(game => game.GetComponent<BiomeController>().bDesert.biomeImpact = -50);
        // desertStart draws no food, so nothing refills the energy.
        Items("desertStart", 0);
        Run();
        Assert.True(Until(() => Active("EndPanel"), 3));
        Assert.Equal("tired", Animation(0));
        Assert.Equal("16m", Text("Score"));
        Assert.True(Active("NewRecord"));
        Assert.Equal(16, PlayerPrefs.GetInt("record"));
        // Restart counts down from 3 and resets the distance, and the same 16 m in the next run is
        // not a new record.
        Assert.True(Program.Click("endRestartButton"));
        Assert.Equal("3", Text("CounterText"));
        Engine.Run(3.1f);
        Assert.True(GameController.Instance.playing && !Active("EndPanel"));
        Assert.InRange(Stats.distance, 0, 1.5f);
        Assert.True(Until(() => Active("EndPanel"), 3));
        Assert.False(Active("NewRecord"));
        // Exit returns to the menu and hides the game UI.
        Assert.True(Program.Click("endExitButton"));
        Assert.True(Active("MenuCanvas") && !Active("GameUI"));
    }

    [Fact]
    public void PauseStopsTheWorldAndResumeCountsDown()
    {
        // Tutorials are off, so the pause button can be used; the tutorial test shows it disabled
        // while a tutorial runs.
        Load(game => game.disableTutorial = true);
        Run();
        Assert.True(Program.Click("pauseButton"));
        // The distance and the first chunk's x are kept to show that nothing moves during the
        // pause, and the hero's Spine animation is disabled as well.
        float distance = Stats.distance, x = MovingObjects.Instance.movingObjects[0].transform.position.x;
        Engine.Run(1);
        Assert.True(Active("PausePanel") && Active("pauseExitButton") && !Active("GameButtons"));
        Assert.Equal(distance, Stats.distance);
        Assert.Equal(x, MovingObjects.Instance.movingObjects[0].transform.position.x);
        Assert.False(PlayerController.Instance.hero.enabled);
        Assert.True(Program.Click("resumeButton"));
        // Resume runs a 3 s countdown: the game is still paused after 2 s and running after 3.1 s.
        Engine.Run(2);
        Assert.True(GameController.Instance.pause);
        Engine.Run(1.1f);
        Assert.False(GameController.Instance.pause);
        Assert.True(PlayerController.Instance.hero.enabled && Stats.distance > distance);
        // Losing focus also pauses. Restarting from there resets the distance, and exiting returns
        // to the menu with play stopped.
        Program.Focus(false);
        Assert.True(GameController.Instance.pause);
        Assert.True(Program.Click("pauseRestartButton"));
        Engine.Run(3.1f);
        Assert.True(GameController.Instance.playing && !GameController.Instance.pause);
        Assert.InRange(Stats.distance, 0, 1);
        Program.Focus(false);
        Assert.True(Program.Click("pauseExitButton"));
        Assert.True(Active("MenuCanvas") && !GameController.Instance.playing);
    }

    [Fact]
    public void SettingsAreToggledSavedAndApplied()
    {
        Load(game => game.ice = true);
        Engine.Step();
        Assert.True(Program.Click("settingsButton"));
        foreach (string option in new[] { "music", "sfx", "notif", "snow", "vibrations" })
        {
            // Each of the five options is clicked off once, so its pref becomes 0 and the button's
            // first child shows.
            Assert.True(Program.Click(option + "Button"));
            Assert.Equal(0, PlayerPrefs.GetInt(option));
            Assert.True(Find(option + "Button").transform.GetChild(0).gameObject.activeSelf);
        }
        Assert.False(Vibrations.active);
        Assert.False(Active("Snowflakes"));
        Assert.True(Program.Click("closeSettingsButton"));
        Assert.False(Active("SettingsPanel"));
        // Loading again reads the saved prefs: both mixer volumes are at -80, and snow and
        // vibration stay off. Turning music back on sets -15.
        Load(game => game.ice = true);
        Engine.Step();
        Object.FindObjectOfType<Options>().audioMixer.GetFloat("musicVolume", out float music);
        Object.FindObjectOfType<Options>().audioMixer.GetFloat("sfxVolume", out float sfx);
        Assert.Equal(-80, music);
        Assert.Equal(-80, sfx);
        Assert.False(Active("Snowflakes") || Vibrations.active);
        Assert.True(Program.Click("settingsButton"));
        Assert.True(Program.Click("musicButton"));
        Object.FindObjectOfType<Options>().audioMixer.GetFloat("musicVolume", out music);
        Assert.Equal(-15, music);
    }

    [Fact]
    public void TheGenderIsChosenSavedAndRestored()
    {
        // Choosing the girl sets her skin, avatar, tutorial figure and button sprite. A reload
        // restores her from prefs, and choosing the boy saves gender 1.
        Load();
        Engine.Step();
        Assert.True(Program.Click("girlButton"));
        SkeletonAnimation hero = PlayerController.Instance.hero;
        Assert.Equal("dziewczyna", hero.initialSkinName);
        Assert.True(Find("AvatarGirl").activeSelf && !Find("AvatarBoy").activeSelf && Active("TutGirl") && !Active("TutBoy"));
        Assert.Equal("girl_enabled", Find("girlButton").GetComponent<Image>().sprite.name);
        Load();
        Engine.Step();
        Assert.Equal("dziewczyna", PlayerController.Instance.hero.initialSkinName);
        Assert.True(Program.Click("boyButton"));
        Assert.Equal("synek", PlayerController.Instance.hero.initialSkinName);
        Assert.Equal(1, PlayerPrefs.GetInt("gender"));
    }

    [Fact]
    public void TutorialsGateThePauseTheCombosAndTheSpider()
    {
        // With no tutorials saved, the first run keeps pause disabled, food adds nothing to the
        // combo, the cave spider stays hidden and the slot shows its hint hand. Losing focus then
        // offers no exit button.
        Load();
        Next("desertStart", "caveEntry");
        Items("desertStart", 100);
        Items("caveEntry", 0, 0, 100);
        Run();
        var slot = Find("Slot1").GetComponent<ItemToChoose>();
        Assert.False(Find("pauseButton").GetComponent<Button>().interactable);
        Assert.True(Until(() => PlayerController.Instance.healthyFoodCollected.isPlaying, 1));
        Engine.Run(0.5f);
        Assert.Equal(0, Find("Combo").GetComponent<Image>().fillAmount);
        Assert.False(Object.FindObjectOfType<CaveTop>()._spider.activeSelf);
        Assert.True(Until(() => slot.tutHand.activeSelf, 4));
        Program.Focus(false);
        Assert.False(Active("pauseExitButton"));

        // With both tutorials marked done, the second run enables pause, spawns the spider and
        // fills the combo. It also hides the hint hand one step after a pickup, and the pause
        // panel offers exit.
        PlayerPrefs.SetInt("Tutorial_ice", 1);
        PlayerPrefs.SetInt("Tutorial_cave", 1);
        Load();
        Next("desertStart", "desertFlat");
        Next("desertFlat", "caveEntry");
        Items("desertStart", 100);
        Items("caveEntry", 0, 0, 100);
        Run();
        slot = Find("Slot1").GetComponent<ItemToChoose>();
        Assert.True(Find("pauseButton").GetComponent<Button>().interactable);
        Assert.True(Until(() => Object.FindObjectOfType<Spider>() != null, 1));
        Assert.True(Until(() => slot.count > 0, 7));
        Assert.True(Find("Combo").GetComponent<Image>().fillAmount > 0);
        Engine.Step();
        Assert.False(slot.tutHand.activeSelf);
        Program.Focus(false);
        Assert.True(Active("pauseExitButton"));
    }

    [Fact]
    public void TestSwitchesSetTheSpeedGodModeAndResetData()
    {
        Load();
        Engine.Step();
        // Eight speed-up clicks reach 15, and twenty speed-down clicks stop at 1. The message
        // hides after 2 s.
        for (int i = 0; i < 8; i++) Assert.True(Program.Click("speedUpButton"));
        Assert.Equal("15", Text("Message"));
        for (int i = 0; i < 20; i++) Program.Click("speedDownButton");
        Assert.Equal("1", Text("Message"));
        Engine.Run(2.1f);
        Assert.False(Active("Message"));

        // resetData removes the stored record at load. With god mode, the run keeps playing at 0
        // energy, and after losing all lives the hit box is still active.
        PlayerPrefs.SetInt("record", 50);
        Load(game => { game.resetData = true; game.godMode = true; game.GetComponent<BiomeController>().bDesert.biomeImpact = -50; });
        Assert.False(PlayerPrefs.HasKey("record"));
        Run();
        Assert.True(Until(() => Stats.energy == 0, 3));
        Engine.Run(0.5f);
        Assert.True(GameController.Instance.playing && !Active("EndPanel"));
        Assert.Equal("run", Animation(0));
        Stats.AddLife(-3);
        Engine.Step();
        Assert.True(Active("PlayerHitBox"));
    }

    [Fact]
    public void EffectsAndCreaturesPlay()
    {
        Load(game => game.disableTutorial = true);
        Next("desertStart", "desertBirds");
        Next("desertBirds", "desertTraps");
        Next("desertTraps", "caveEntry");
        // The splash shows first and gives way to the menu hero after a second, and the settings
        // scroll bar has size 0.3.
        Assert.True(Active("Splash") && !Active("MenuHero"));
        Engine.Run(1.1f);
        Assert.True(!Active("Splash") && Active("MenuHero"));
        Assert.True(Program.Click("settingsButton"));
        Assert.Equal(0.3f, Find("ScrollBar").GetComponent<Scrollbar>().size);
        Assert.True(Program.Click("closeSettingsButton"));
        Run();
        // The bird waits with its idle trigger, one to three units up, and a jump raises the
        // camera above 3.5.
        Bird bird = Object.FindObjectOfType<Bird>();
        Assert.Equal("idle", bird.GetComponent<Animator>().trigger);
        Assert.InRange(bird.transform.localPosition.y, 1, 3);
        Program.Tap();
        Engine.Run(0.3f);
        Assert.True(Find("Main Camera").transform.position.y > 3.5f);
        // The first lost life shakes the camera sideways, and it is back at x = 0 within 0.3 s.
        Assert.True(Until(() => Stats.lifes < 3));
        Assert.NotEqual(0, Find("Main Camera").transform.position.x);
        Engine.Run(0.3f);
        Assert.Equal(0, Find("Main Camera").transform.position.x);
        // The special trap's particles start, and the spider plays an _up_ animation before
        // settling on idle_down_short.
        Assert.True(Until(() => Object.FindObjectOfType<SpecialTrapParticleController>().particle.isPlaying, 4));
        Spider spider = Object.FindObjectOfType<Spider>();
        Assert.Contains("_up_", spider.spider.AnimationState.Tracks.Items[0].animation.name);
        Assert.True(Until(() => spider.spider.AnimationState.Tracks.Items[0].animation.name == "idle_down_short", 4));
    }
}
