/*
 * Switches the avatar's visual effects to match the current biome and whether an item for that
 * biome is active. Each frame while playing and unpaused, CheckBiomeAndItems compares the current
 * biome with the ice, desert and cave biomes and toggles the heat and cold objects. It then picks
 * an effect index when no matching item is active: 1 for ice, 2 for desert, 3 for cave, and
 * otherwise 0. SetActive shows only that index in both the boy and girl effect lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarController : MonoBehaviour {

    public ActiveItems ActiveItems;
    public GameObject boy;
    public GameObject girl;
    public List<GameObject> boy_effects;
    public List<GameObject> girl_effects;
    public GameObject heat;
    public GameObject cold;

	void Update ()
    {
        if (GameController.Instance.playing && !GameController.Instance.pause)
        {
            CheckBiomeAndItems();
        }
	}

    public void CheckBiomeAndItems()
    {
        // Any other biome leaves the current effects and the heat and cold objects untouched.
        if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bIce) {
            this.heat.SetActive(false);
            this.cold.SetActive(true);

            if (!this.ActiveItems.HasActiveSpecialItem())
            {
                SetActive(1);
            }else {
                SetActive(0);
            }
        }
        else if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bDesert)
        {
            this.heat.SetActive(true);
            this.cold.SetActive(false);

            if (!this.ActiveItems.HasActiveSpecialItem())
            {
                SetActive(2);
            }
            else {
                SetActive(0);
            }
        }
        else if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bCave)
        {
            this.heat.SetActive(false);
            this.cold.SetActive(false);
            if (!this.ActiveItems.HasActiveSpecialItem())
            {
                SetActive(3);
            }
            else {
                SetActive(0);
            }
        }
    }

    private void SetActive(int number)
    {
        // An index past the end of the list falls back to 0; for example, index 3 with only three
        // boy effects shows effect 0.
        if (number >= this.boy_effects.Count) {
            number = 0;
        }
        for (int i = 0; i < this.boy_effects.Count; i++)
        {
            if ( i == number)
            {
                this.boy_effects[i].SetActive(true);
            }else {
                this.boy_effects[i].SetActive(false);
            }
        }
        // Checked again because the girl list may be shorter. If the boy list already reset the
        // index to 0, the girl list also uses 0.
        if (number >= this.girl_effects.Count) {
            number = 0;
        }
        for (int i = 0; i < this.girl_effects.Count; i++)
        {
            if ( i == number)
            {
                this.girl_effects[i].SetActive(true);
            }else {
                this.girl_effects[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Exactly one of the two avatars is visible.
    /// </summary>
    public void SetGender(bool boy)
    {
        this.boy.SetActive(boy);
        this.girl.SetActive(!boy);
    }
}
