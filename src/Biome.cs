using System.Collections.Generic;
using UnityEngine;

public class Biome : ScriptableObject
{
    public List<Item> healthyItems;
    public List<Item> fastFoodItems;
    public List<Item> legendaryItems;
    public List<SpecialItem> specialItems;
    public List<TrapSC> traps;

    //energy per second taken by the biome (negative)
    public float biomeImpact;
}
