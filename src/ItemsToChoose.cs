/*
 * Routes collected pickups. Food items change energy, then either break the combo with the
 * unhealthy reaction or extend it with the healthy one. Special items extend the combo and go into
 * an ItemToChoose slot. All slots are emptied at each game start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemsToChoose : MonoBehaviour
{
    #region Variables

    public List<ItemToChoose> itemObjects;
    #endregion Variables

    private void Start()
    {
        GameController.startGame += DeleteAllItems;
    }

    public void AddItem(Item item)
    {
        FindObjectOfType<PlayerStatistics>().AddEnergy(item.energyImpact);
        // An energy impact of zero changes energy by nothing and leaves the combo alone.
        if (item.energyImpact < 0)
        {
            FindObjectOfType<PlayerController>().UnhealthyFoodCollected();
            FindObjectOfType<Combo>().BreakCombo();
        }
        else if (item.energyImpact > 0)
        {
            FindObjectOfType<PlayerController>().HealthyFoodCollected();
            FindObjectOfType<Combo>().AddCombo(1);
        }
    }

    public void AddItem(SpecialItem item)
    {
        FindObjectOfType<Combo>().AddCombo(1);

        // Slots are chosen in this order: one already holding this item, else an empty one, else
        // one whose item is not in the current biome. If none matches, the pickup is dropped,
        // after the combo has already been counted.
        if(itemObjects.Find( obj => obj.item == item))
        {
            itemObjects.Find( obj => obj.item == item).AddItem(item);
        }
        else if (itemObjects.Find(obj => obj.count <= 0))
        {
            itemObjects.Find(obj => obj.count <= 0).AddItem(item);
        }
        else if (itemObjects.Find(obj => !FindObjectOfType<BiomeController>().currentBiome.specialItems.Contains(obj.item)))
        {
            itemObjects.Find(obj => !FindObjectOfType<BiomeController>().currentBiome.specialItems.Contains(obj.item)).AddItem(item);
        }
    }

    public void DeleteAllItems()
    {
        for (int i = 0; i < this.itemObjects.Count; i++)
        {
            this.itemObjects[i].DeleteItem();
        }
    }
}
