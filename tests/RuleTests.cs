/*
 * Checks the rules under the jobs one at a time: clock formats, the record, item and chunk draws,
 * slot filling, statistic limits, the combo, the countdown and tutorial state. Most tests load the
 * scene and call a component directly instead of playing through it. Random draws are repeated
 * 1000 times and checked against a range around their expected share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the jobs rest on.
public class RuleTests : GameTest
{
    /// <summary>
    /// Picks a biome's special item by index. As the slot tests show, index 0 is parasol in desert,
    /// scarf in ice and lamp in cave, and index 1 in desert is fan.
    /// </summary>
    static SpecialItem Special(Biome biome, int index = 0) => biome.specialItems[index];
    static BiomeController Biomes => BiomeController.Instance;

    [Fact]
    public void ClockFormatterWritesItsThreeFormats()
    {
        var clock = new ClockFormatter();
        // MinSec rounds to the nearest second, so 0.4 gives 00:00 and 64.6 gives 65 s, shown as
        // 01:05. Minutes are not capped, so 3700 s is 61:40. HourMin drops the seconds, giving
        // 01:01, and HourMinSec writes 36009 as 10:00:09.
        Assert.Equal("00:00", clock.MinSec(0.4f));
        Assert.Equal("01:05", clock.MinSec(64.6f));
        Assert.Equal("61:40", clock.MinSec(3700));
        Assert.Equal("01:01", clock.HourMin(3700));
        Assert.Equal("10:00:09", clock.HourMinSec(36009));
    }

    [Fact]
    public void TheRecordRisesOnlyToAHigherScore()
    {
        // A lower score is kept as the last score but leaves the record at 100, and 120 replaces
        // it.
        var statistics = new StatisticsData(100, 20);
        statistics.CheckRecord(80);
        Assert.Equal(100, statistics.GetRecord());
        Assert.Equal(80, statistics.GetLastScore());
        statistics.CheckRecord(120);
        Assert.Equal(120, statistics.GetRecord());
    }

    [Fact]
    public void PlaceForItemDrawsNothingByItsShareAndLegendsWhenLivesAreShort()
    {
        Load();
        Engine.Step();
        // Each InitItem call that draws something leaves an ItemToCollect under the place, so the
        // child count is the number of non-empty draws out of 1000.
        int Draw(int healthy, int fastFood, int nothing)
        {
            var place = new GameObject("place").AddComponent<PlaceForItem>();
            place.placesForSameItem = new List<PlaceForItem>();
            place.healthyChance = healthy;
            place.fastFoodChance = fastFood;
            place.specialChance = 0;
            place.nothing = nothing;
            for (int i = 0; i < 1000; i++) place.InitItem(Biomes.bDesert);
            return place.GetComponentsInChildren<ItemToCollect>().Length;
        }
        // With nothing weighted 2 of 4, about half the draws are empty. With healthy and fast food
        // both at 0, about half still yield an item, and after one lost life about three quarters
        // do. With only healthy weighted, every draw yields an item.
        Assert.InRange(Draw(1, 1, 2), 430, 570);
        Assert.InRange(Draw(0, 0, 2), 430, 570);
        PlayerStatistics.Instance.AddLife(-1);
        Assert.InRange(Draw(0, 0, 2), 680, 820);
        Assert.Equal(1000, Draw(1, 0, 0));
    }

    [Fact]
    public void NextChunksFollowTheirChances()
    {
        Load();
        // The weights are 0, 30 and 70 out of 100, so desertHole never comes up and desertHeart
        // comes up about 300 times in 1000.
        Chances("desertFlat", ("desertHole", 0), ("desertHeart", 30), ("desertBoost", 70));
        var chunk = Find("desertFlat").GetComponent<MovingObject>();
        var drawn = Enumerable.Range(0, 1000).Select(i => chunk.GetNextObject().name).ToList();
        Assert.DoesNotContain("desertHole", drawn);
        Assert.InRange(drawn.Count(n => n == "desertHeart"), 250, 350);
    }

    [Fact]
    public void ActiveItemsTakeAFreeSlotOrOneOfAnotherBiomeAndOffsetTheBiome()
    {
        Load();
        Run();
        // Desert is the current biome. A second parasol takes no new slot, so the two slots hold
        // parasol and scarf, and the impact is 0. With no free slot, the fan takes the place of
        // the scarf, which belongs to another biome, and the impact rises to 2. Deactivating both
        // gives -2, which a biome change leaves as it is.
        ActiveItems items = ActiveItems.Instance;
        items.ActiveSpecialItem(Special(Biomes.bDesert));
        items.ActiveSpecialItem(Special(Biomes.bDesert));
        items.ActiveSpecialItem(Special(Biomes.bIce));
        Assert.Equal(new[] { "parasol", "scarf" }, items.itemObjects.Select(o => o.item.name));
        Assert.Equal(0, Biomes.biomeImpact);
        items.ActiveSpecialItem(Special(Biomes.bDesert, 1));
        Assert.Equal(new[] { "parasol", "fan" }, items.itemObjects.Select(o => o.item.name));
        Assert.Equal(2, Biomes.biomeImpact);
        Assert.True(items.HasActiveSpecialItem());
        Engine.Step();
        items.itemObjects[0].Deactive();
        items.itemObjects[1].Deactive();
        Assert.Equal(-2, Biomes.biomeImpact);
        Assert.False(items.HasActiveSpecialItem());
        Biomes.ChangeBiome(Biomes.bIce);
        Assert.Equal(-2, Biomes.biomeImpact);
    }

    [Fact]
    public void ItemsToChooseStackTheSameItemOrTakeAFreeSlotOrOneOfAnotherBiome()
    {
        Load();
        Run();
        var items = Object.FindObjectOfType<ItemsToChoose>();
        // There are three slots. The second parasol stacks to a count of 2, scarf and lamp take
        // the free slots, and the fan then takes the scarf's slot.
        foreach (Biome biome in new[] { Biomes.bDesert, Biomes.bDesert, Biomes.bIce, Biomes.bCave }) items.AddItem(Special(biome));
        Assert.Equal(new[] { "parasol 2", "scarf 1", "lamp 1" }, items.itemObjects.Select(o => o.item.name + " " + o.count));
        items.AddItem(Special(Biomes.bDesert, 1));
        Assert.Equal(new[] { "parasol 2", "fan 1", "lamp 1" }, items.itemObjects.Select(o => o.item.name + " " + o.count));
    }

    [Fact]
    public void PlayerStatisticsKeepLivesAndEnergyWithinTheirLimits()
    {
        Load();
        Run();
        PlayerStatistics stats = PlayerStatistics.Instance;
        // Lives are capped at 3 and energy at 100. Energy reaching 0 stops play, and lives do not
        // go below 0.
        stats.AddLife(2);
        stats.AddEnergy(50);
        Assert.Equal(3, stats.lifes);
        Assert.Equal(100, stats.energy);
        Assert.True(stats.HasMaxHealth());
        stats.AddLife(-1);
        Assert.False(stats.HasMaxHealth());
        stats.AddEnergy(-150);
        Assert.Equal(0, stats.energy);
        Assert.False(GameController.Instance.playing);
        stats.AddLife(-5);
        Assert.Equal(0, stats.lifes);
    }

    [Fact]
    public void TheComboFillsUpToSuperspeedAndBreaks()
    {
        Load(game => game.disableTutorial = true);
        Next("desertStart", "desertFlat");
        Next("desertFlat", "desertFlat");
        Items("desertStart", 0);
        Items("desertFlat", 0);
        Run();
        var combo = Object.FindObjectOfType<Combo>();
        Image bar = combo.energy_symbol;
        // Each AddCombo(1) fills a fifth of the bar. Four give 0.8, which already shows ComboFull,
        // and the fifth starts superspeed at speed 13.
        for (int i = 0; i < 4; i++)
        {
            combo.AddCombo(1);
            Engine.Run(0.5f);
        }
        Assert.Equal(0.8f, bar.fillAmount, 2);
        Assert.True(Active("ComboFull"));
        combo.AddCombo(1);
        Engine.Run(0.5f);
        Assert.True(Object.FindObjectOfType<Superspeed>().superspeed);
        Assert.Equal(13, MovingObjects.Instance.speed);
        // After superspeed, the next addition leaves the bar at 0 and the speed at 8. One more
        // gives 0.2, and BreakCombo empties the bar.
        Engine.Run(5);
        combo.AddCombo(1);
        Engine.Run(1);
        Assert.Equal(0, bar.fillAmount, 2);
        Assert.Equal(8, MovingObjects.Instance.speed);
        combo.AddCombo(1);
        Engine.Run(0.5f);
        Assert.Equal(0.2f, bar.fillAmount, 2);
        combo.BreakCombo();
        Engine.Run(0.5f);
        Assert.Equal(0, bar.fillAmount, 2);
    }

    [Fact]
    public void TheCounterCountsDownThenCalls()
    {
        Load();
        Engine.Step();
        int calls = 0;
        // The counter shows 3, 2 and 1 a second apart, calls the action once, then reads 0 and
        // hides.
        Object.FindObjectOfType<Counter>().StartCounting(() => calls++);
        var texts = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            texts.Add(Text("CounterText"));
            Engine.Run(1);
        }
        Assert.Equal(new[] { "3", "2", "1" }, texts);
        Assert.Equal(1, calls);
        Assert.Equal("0", Text("CounterText"));
        Assert.False(Active("CounterText"));
    }

    [Fact]
    public void TutorialsAreActiveInIceAndCaveUntilCompleted()
    {
        Load();
        Run();
        // A tutorial is active in ice until leaving it marks Tutorial_ice complete. The cave
        // tutorial is then active, but a second ice visit is not, and after exiting to the menu
        // none is active. disableTutorial makes IsComplete report true.
        Assert.False(TutorialController.IsComplete("Tutorial_ice"));
        Assert.False(TutorialController.IsTutorialActive());
        Biomes.ChangeBiome(Biomes.bIce);
        Assert.True(TutorialController.IsTutorialActive());
        Biomes.ChangeBiome(Biomes.bCave);
        Assert.True(TutorialController.IsComplete("Tutorial_ice"));
        Assert.True(TutorialController.IsTutorialActive());
        Biomes.ChangeBiome(Biomes.bIce);
        Assert.False(TutorialController.IsTutorialActive());
        GameController.Instance.ExitToMenu();
        Biomes.ChangeBiome(Biomes.bCave);
        Assert.False(TutorialController.IsTutorialActive());
        GameController.Instance.disableTutorial = true;
        Assert.True(TutorialController.IsComplete("Tutorial_cave"));
    }
}
