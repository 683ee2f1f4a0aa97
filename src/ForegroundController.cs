/*
 * Spawns and moves decorative foreground objects. Once spawning is allowed and the game runs
 * unpaused, Update schedules one biome foreground object, the desert or ice prefab depending on
 * the BiomeController's current biome. The inited flag blocks further spawns until DestroyMe
 * removes that object. Cave tops are spawned on request through InitCaveTop. Every spawn is
 * followed by CheckSpeed, which gives all tracked objects a velocity taken from MovingObjects.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForegroundController : MonoBehaviour
{
    public float speed;

    public GameObject caveTopEnterPrefab;
    public GameObject caveTopExitPrefab;
    public GameObject desertPrefab;
    public GameObject icePrefab;

    public GameObject position;

    /// <summary>
    /// Biome objects and cave tops are tracked apart because they move at different speeds, and
    /// only biome objects gate respawning.
    /// </summary>
    List<GameObject> initedObjects;
    List<GameObject> initedCaveTops;

    Vector2 velocity;
    Vector2 caveTopVelocity;

    bool inited;
    // Start is called before the first frame update
    void Start()
    {
        initedObjects = new List<GameObject>();
        initedCaveTops = new List<GameObject>();
        inited = false;
    }

    #region CheckSpeed
    /// <summary>
    /// Biome objects get MovingObjects' x velocity times speed and no vertical motion, so -4 with a
    /// speed of 0.5 gives (-2, 0). Cave tops take the full velocity. Every tracked object needs a
    /// Rigidbody2D.
    /// </summary>
    public void CheckSpeed()
    {
        velocity = FindObjectOfType<MovingObjects>().velocity;
        velocity = new Vector2(velocity.x * speed, 0);
        caveTopVelocity = FindObjectOfType<MovingObjects>().velocity;
        for (int i = 0; i < initedObjects.Count; i++)
        {
            initedObjects[i].GetComponent<Rigidbody2D>().velocity = velocity;
        }
        for (int i = 0; i < initedCaveTops.Count; i++)
        {
            initedCaveTops[i].GetComponent<Rigidbody2D>().velocity = caveTopVelocity;
        }
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
        if (!inited && FindObjectOfType<BiomeController>().canSpawnForeground && GameController.Instance.playing && !GameController.Instance.pause)
        {
            inited = true;
            // The int overload of Random.Range excludes its maximum, so the delay is 1 or 2
            // seconds.
            float delay = Random.Range(1, 3);
            Invoke("InitBiomeForeground", delay);
        }
    }

    #region InitCaveTop
    public void InitCaveTop(GameObject gObject)
    {
        // Spawns while the game runs unpaused, or at any time until the cave tutorial is complete.
        // The tag picks the enter or exit prefab, and any other tag spawns nothing but still
        // reapplies speeds.
        if((GameController.Instance.playing && !GameController.Instance.pause) || !TutorialController.IsComplete("Tutorial_cave"))
        {
            GameObject go;
            if (gObject.tag == "CaveTopEnter")
            {
                go = Instantiate(caveTopEnterPrefab, gObject.transform.position, Quaternion.identity, transform);
                go.transform.position = gObject.transform.position;
                initedCaveTops.Add(go);
            }
            else if (gObject.tag == "CaveTopExit")
            {
                go = Instantiate(caveTopExitPrefab, gObject.transform.position, Quaternion.identity, transform);
                go.transform.position = gObject.transform.position;
                initedCaveTops.Add(go);
            }
        }
        CheckSpeed();
    }
    #endregion
    public void InitBiomeForeground()
    {
        GameObject go;
        if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bDesert)
        {
            // The marker's local position becomes the spawn point under this transform. Biomes
            // other than desert and ice spawn nothing.
            go = Instantiate(desertPrefab, position.transform.localPosition, Quaternion.identity, transform);
            go.transform.localPosition = position.transform.localPosition;
            initedObjects.Add(go);
        }
        else if (FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bIce)
        {
            go = Instantiate(icePrefab, position.transform.localPosition, Quaternion.identity, transform);
            go.transform.localPosition = position.transform.localPosition;
            initedObjects.Add(go);
        }
        CheckSpeed();
    }
    #region DestroyMe
    public void DestroyMe(GameObject gObject)
    {
        if (initedObjects.Contains(gObject))
        {
            // Only removing a biome object re-arms Update to schedule the next one.
            inited = false;
            initedObjects.Remove(gObject);
            Destroy(gObject);
        }
        else if (initedCaveTops.Contains(gObject))
        {
            initedCaveTops.Remove(gObject);
            Destroy(gObject);
        }
        else
        {
            // Objects not tracked here are logged and left alive.
            Debug.LogWarning("don't contains gObject: " + gObject);
        }
    }
    #endregion

    #region DestroyAll
    public void DestroyAll()
    {
        for (int i = 0; i < initedObjects.Count; i++)
        {
            Destroy(initedObjects[i]);
        }
        for (int i = 0; i < initedCaveTops.Count; i++)
        {
            Destroy(initedCaveTops[i]);
        }
        initedObjects.Clear();
        initedCaveTops.Clear();
    }
    #endregion
}
