/*
 * Asset data: a prefab, an energyImpact value and a take sound; SpecialItem extends it.
 */
using UnityEngine;

public class Item : ScriptableObject
{
    public GameObject prefab;
    public float energyImpact;
    public AudioClip takeSound;
}
