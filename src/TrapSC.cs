/*
 * Asset data holding a trap prefab; Biome lists these.
 */
using UnityEngine;

public class TrapSC : ScriptableObject
{
    public GameObject prefab;
}
