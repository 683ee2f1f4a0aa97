/// <summary>
/// Shows a biome tutorial only while playing, only in ice or cave, and only until its PlayerPrefs
/// key exists (the value is not read) or GameController disables tutorials. BiomeController writes
/// those keys when the player leaves the biome.
/// </summary>
public static class TutorialController
{
    public static bool IsComplete(string name)
    {
        return GameController.Instance.disableTutorial || DataOperations.HasInformation(name);
    }

    public static bool IsTutorialActive()
    {
        BiomeController biomeController = BiomeController.Instance;

        if (!GameController.Instance.playing)
        {
            return false;
        }
        if (biomeController.currentBiome == biomeController.bIce)
        {
            return !IsComplete("Tutorial_ice");
        }
        if (biomeController.currentBiome == biomeController.bCave)
        {
            return !IsComplete("Tutorial_cave");
        }
        return false;
    }
}
