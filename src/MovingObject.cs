/*
 * Represents a level segment that scrolls toward the player. MovingObjects calls Init to fill the
 * segment's item and trap places for its biome. Touching the end marker destroys the segment
 * through MovingObjects, and touching the player switches the current biome to this one. The first
 * touch of the beginning marker asks MovingObjects to spawn the next segment, which GetNextObject
 * picks by weighted chance.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    private GameController GameController;
    public Biome biome;
    public Rigidbody rgBd;
    public List<PlaceForItem> placesForItems;
    public List<PlaceForTrap> placesForTraps;
    public GameObject biomeExit;
    public GameObject placeForNext;

    /// <summary>
    /// Pairs a candidate next segment with its weight; the weights need not sum to 100.
    /// </summary>
    [System.Serializable] public struct SerializedEntry { public GameObject nextObject; [Range(0, 100)] public int chance; }
    [SerializeField] List<SerializedEntry> nextObjects = new List<SerializedEntry>();

    Vector2 velocity = new Vector2(0, 0), velocity0 = new Vector2(0, 0);
    bool initNext = true;

    private void OnValidate()
    {
        float sum = 0;
        for (int i = 0; i < nextObjects.Count; i++)
        {
            sum += nextObjects[i].chance;
        }
        if (sum > 0)
        {
            foreach (var entry in nextObjects)
            {
                float probability = entry.chance / sum;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "TheEndOfTheWorld")
        {
            FindObjectOfType<MovingObjects>().DestroyMe(GetComponent<MovingObject>());
        }
        if (other.tag == "Player")
        {
            FindObjectOfType<BiomeController>().ChangeBiome(biome);
        }
        else if (other.tag == "TheBeginningOfTheWorld" && initNext)
        {
            // Cleared before spawning, so a segment spawns only one successor.
            initNext = false;
            FindObjectOfType<MovingObjects>().InstantiateNextObject();
        }
    }

    public void Init()
    {
        GameController = GameController.Instance;
        rgBd = GetComponent<Rigidbody>();

        InitItems();
        InitTraps();
    }

    #region
    void InitItems()
    {
        if (placesForItems.Count > 0)
        {
            for (int i = 0; i < placesForItems.Count; i++)
            {
                placesForItems[i].InitItem(biome);
            }
        }
    }
    #endregion
    #region
    void InitTraps()
    {
        if (placesForTraps.Count > 0)
        {
            for (int i = 0; i < placesForTraps.Count; i++)
            {
                placesForTraps[i].InitTrap(biome);
            }
        }
    }
    #endregion

    public GameObject GetNextObject()
    {
        GameObject go = null;
        int sum = 0;
        for (int i = 0; i < nextObjects.Count; i++)
        {
            sum += nextObjects[i].chance;
        }

        // Draws a weighted integer in [0, sum). With chances 30 and 70, a draw of 45 fails 45 <
        // 30, drops to 15, and picks the second entry. An empty list or all-zero chances returns
        // null.
        var randomPoint = Random.Range(0, sum);
        for (int i = 0; i < nextObjects.Count; i++)
        {
            if (randomPoint < nextObjects[i].chance)
            {
                go = nextObjects[i].nextObject;
                break;
            }

            randomPoint -= nextObjects[i].chance;
        }

        return go;
    }
}
