/*
 * Passes the world's state to each background layer in the list, so callers never handle the
 * layers one by one. Start applies the biome that BiomeController holds at that moment, and
 * SetBiome, ShowBackground and SetSpeed each loop over the same list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    #region Variables
    public static BackgroundController Instance;

    public List<BackgroundObjects> backgroundObjects;
    #endregion Variables

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        // Runs in Start, after the scene's Awake calls, so BiomeController.Instance and its
        // starting biome are already set.
        SetBiome(BiomeController.Instance.currentBiome);
    }

    public void ShowBackground(bool show)
    {
        for (int i = 0; i < this.backgroundObjects.Count; i++)
        {
            this.backgroundObjects[i].gameObject.SetActive(show);
        }
    }

    public void SetBiome(Biome biome)
    {
        for (int i = 0; i < this.backgroundObjects.Count; i++)
        {
            this.backgroundObjects[i].ChangeBiome(biome);
        }
    }

    public void SetSpeed()
    {
        for (int i = 0; i < this.backgroundObjects.Count; i++)
        {
            this.backgroundObjects[i].SetSpeed();
        }
    }
}
