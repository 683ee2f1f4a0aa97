/*
 * Keeps the current biome and what follows from it: whether foreground may spawn (not in the
 * cave), which open-air biome a cave leads to, and the energy rate per second. Awake starts in ice
 * or desert from the GameController flag and leaves the rate at 0 until CalcBiomeImpact runs.
 * ChangeBiome saves the tutorial key of the biome being left, switches biome, recomputes the rate
 * and has the CaveLight recheck itself.
 */
using UnityEngine;

public class BiomeController : MonoBehaviour
{
    #region Variables
    public static BiomeController Instance;

    public Biome bDesert;
    public Biome bIce;
    public Biome bCave;
    public bool canChangeBiome = true;

    public Biome currentBiome { get; private set; }
    //where a cave leads: the other open-air biome
    public Biome nextBiome { get; private set; }
    public bool canSpawnForeground { get; private set; }
    public float biomeImpact { get; private set; }
    #endregion Variables

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        SetBiome(FindObjectOfType<GameController>().ice ? this.bIce : this.bDesert);
    }

    public void ChangeBiome(Biome biome)
    {
        if (biome == this.currentBiome)
        {
            return;
        }

        if (this.currentBiome == this.bIce)
        {
            DataOperations.Save("Tutorial_ice", true);
        }
        else if (this.currentBiome == this.bCave)
        {
            DataOperations.Save("Tutorial_cave", true);
        }

        SetBiome(biome);
        CalcBiomeImpact();
        FindObjectOfType<CaveLight>().CheckVisible();
    }

    void SetBiome(Biome biome)
    {
        this.currentBiome = biome;
        this.canSpawnForeground = biome != this.bCave;
        // A cave leaves nextBiome unchanged, so it still names the biome opposite to the one
        // before the cave: desert sets ice, and a cave entered from desert keeps ice.
        if (biome == this.bDesert)
        {
            this.nextBiome = this.bIce;
        }
        else if (biome == this.bIce)
        {
            this.nextBiome = this.bDesert;
        }
    }

    public void CalcBiomeImpact()
    {
        this.biomeImpact = this.currentBiome.biomeImpact;
        if (ActiveItems.Instance)
        {
            this.biomeImpact += ActiveItems.Instance.GetBiomeImpactFromItems();
        }
    }
}
