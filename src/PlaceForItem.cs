/*
 * Fills one spot with a random collectible. InitItem(Biome) draws a weighted category, picks a
 * random item from that category's biome list and spawns it here. It then repeats the same item at
 * each linked place in placesForSameItem. The remaining weight, nothing, leaves the spot empty.
 * OnValidate prints the category percentages when showPercent is ticked.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaceForItem : MonoBehaviour
{
    public List<PlaceForItem> placesForSameItem;

    [Range(0, 100)] public int healthyChance = 40, specialChance = 10, fastFoodChance = 40, legendaryChance = 1, nothing = 10;

    public bool showPercent;

    int chance;
    GameObject item;

    private void OnValidate()
    {
        if (showPercent)
        {
            float sum = healthyChance + specialChance + fastFoodChance + legendaryChance + nothing;
            if (sum != 0)
            {
                Debug.Log("Healthy: " + Mathf.RoundToInt((healthyChance / sum) * 100) + "%");
                Debug.Log("Special: " + Mathf.RoundToInt((specialChance / sum) * 100) + "%");
                Debug.Log("FastFood: " + Mathf.RoundToInt((fastFoodChance / sum) * 100) + "%");
                Debug.Log("Legendary: " + Mathf.RoundToInt((legendaryChance / sum) * 100) + "%");
                Debug.Log("Nothing: " + Mathf.RoundToInt((nothing / sum) * 100) + "%");
            }
            else
            {
                Debug.Log("0%");
            }
            // Reset so the checkbox acts as a one-shot button; the defaults print 40/101, which
            // rounds to 40% healthy.
            showPercent = false;
        }
    }

    public void InitItem(Biome biome)
    {
        SetLegendaryItemChance();
        Item _item = null;
        // Bands run healthy, fast food, special, legendary, then nothing. With the defaults and
        // legendary reset to 0 the total is 100, so a draw of 85 falls in special (80 to 89) and
        // 95 falls in nothing.
        chance = Random.Range(0, healthyChance + fastFoodChance + specialChance + legendaryChance + nothing);
        if (chance < healthyChance)
        {
            _item = biome.healthyItems[Random.Range(0, biome.healthyItems.Count)];
        }
        else if (chance < healthyChance + fastFoodChance)
        {
            _item = biome.fastFoodItems[Random.Range(0, biome.fastFoodItems.Count)];
        }
        else if (chance < healthyChance + fastFoodChance + specialChance)
        {
            _item = biome.specialItems[Random.Range(0, biome.specialItems.Count)];
        }
        else if (chance < healthyChance + fastFoodChance + specialChance + legendaryChance)
        {
            _item = biome.legendaryItems[Random.Range(0, biome.legendaryItems.Count)];
        }
        InitItem(_item);
        
        for (int i = 0; i < placesForSameItem.Count; i++)
        {
            placesForSameItem[i].InitItem(_item);
        }
    }

    /// <summary>
    /// The prefab must carry ItemToCollect; a null item spawns nothing.
    /// </summary>
    public void InitItem(Item _item)
    {
        if (_item != null)
        {
            item = Instantiate(_item.prefab, new Vector3(0, 0, 0), Quaternion.identity, transform);
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.GetComponent<ItemToCollect>().item = _item;
        }
    }

    void SetLegendaryItemChance()
    {
        // Overrides the inspector value: 0, or 2 when fast food is disabled, then tripled when the
        // player lacks full health, giving 6 at most.
        legendaryChance = 0;
        if(fastFoodChance < 1)
        {
            legendaryChance = 2;
        }
        if (!PlayerStatistics.Instance.HasMaxHealth())
        {
            legendaryChance *= 3;
        }
    }
}
