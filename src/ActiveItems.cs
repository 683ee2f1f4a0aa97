/*
 * Keeps the list of special items currently in effect and assigns each to one of the ActiveItem
 * slots in itemObjects. Activating or dropping an item recomputes the biome impact and refreshes
 * CaveLight. GetBiomeImpactFromItems and HasActiveSpecialItem count only items in the current
 * biome's specialItems. It subscribes to GameController.startGame so running items are cleared
 * when a game starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActiveItems : MonoBehaviour
{
    public static ActiveItems Instance;

    #region Variables

    public List<ActiveItem> itemObjects;

    public List<SpecialItem> activeItems { get; private set; }
    #endregion Variables
    void Awake()
    {
        if (Instance == null) {
            Instance = this;
        }

        this.activeItems = new List<SpecialItem>();
        GameController.startGame += DeactiveAllSpecialItems;
    }

	void OnEnable ()
    {
        FindObjectOfType<BiomeController>().CalcBiomeImpact();
	}

    public void ActiveSpecialItem(SpecialItem item)
    {
        // Slots are chosen in this order: a slot already showing this item, which restarts its
        // timer; else a free slot; else a slot whose item is not in the current biome. If none
        // matches, the item is not shown, but the impact is still recomputed.
        ActiveItem activeItem = itemObjects.Find(obj => obj.item == item);

        if (!activeItem)
        {
            activeItem = itemObjects.Find(obj => !obj.active);
        }

        if (!activeItem)
        {
            activeItem = itemObjects.Find(obj => !FindObjectOfType<BiomeController>().currentBiome.specialItems.Contains(obj.item));
        }

        if (activeItem)
        {
            // A reused slot's previous item is taken off the list first, so it stops counting
            // toward the impact.
            if (activeItem.active) this.activeItems.Remove(activeItem.item);
            activeItem.Active(item);
            // Prevents a duplicate entry when the same item is activated again in its own slot.
            if (!this.activeItems.Contains(item))
            {
                this.activeItems.Add(item);
            }
        }

        FindObjectOfType<BiomeController>().CalcBiomeImpact();
        FindObjectOfType<CaveLight>().CheckItems();
    }

    public void DeactiveSpecialItem(SpecialItem item)
    {
        if (this.activeItems.Contains(item))
        {
            this.activeItems.Remove(item);
            FindObjectOfType<BiomeController>().CalcBiomeImpact();
            FindObjectOfType<CaveLight>().CheckItems();
        }
    }

    public void DeactiveAllSpecialItems()
    {
        // Walks backward because Deactive calls back into DeactiveSpecialItem, which removes
        // entries from activeItems during the loop.
        for (int i = this.activeItems.Count - 1; i >= 0; i--)
        {
            if (itemObjects.Find(obj => obj.item == this.activeItems[i])) {
                itemObjects.Find(obj => obj.item == this.activeItems[i]).Deactive();
            }
        }
    }

    public float GetBiomeImpactFromItems()
    {
        float impact = 0;

        List<SpecialItem> biomeItems = FindObjectOfType<BiomeController>().currentBiome.specialItems;

        for (int i = 0; i < this.activeItems.Count; i++)
        {
            // Example: two active items with impacts 2 and 3, where only the first is in the
            // current biome's list, returns 2.
            if(biomeItems.Contains(this.activeItems[i])) {
                impact += this.activeItems[i].biomeImpact;
            }
        }
        return impact;
    }

    public bool HasActiveSpecialItem()
    {
        List<SpecialItem> biomeItems = FindObjectOfType<BiomeController>().currentBiome.specialItems;

        for (int i = 0; i < this.activeItems.Count; i++)
        {
            if(biomeItems.Contains(this.activeItems[i])) {
                return true;
            }
        }
        return false;
    }
}
