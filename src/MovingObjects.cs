/*
 * Spawns and scrolls a chain of chunks. Each new chunk is instantiated at the previous chunk's
 * placeForNext point as a child of this object, added to movingObjects and given the shared
 * leftward velocity. Any speed change, and each checkPause event, pushes that velocity to every
 * listed chunk, the background and the foreground. Start places the current biome's first chunk,
 * and InstantiateNextObject extends the chain from there.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingObjects : MonoBehaviour
{
    #region Variables
    public static MovingObjects Instance;

    //the first chunk of each biome
    public List<MovingObject> startObjects;
    public GameObject startPosition;

    public List<MovingObject> movingObjects { get; private set; }
    public float speed { get; private set; }
    #endregion Variables

    public Vector2 velocity
    {
        get
        {
            // While paused, chunks are given zero velocity but speed is kept, so the next
            // SetVelocity after unpausing restores -speed on x.
            if (GameController.Instance.pause)
            {
                return Vector2.zero;
            }
            return new Vector2(-this.speed, 0);
        }
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        this.movingObjects = new List<MovingObject>();
        GameController.startGame += GameController_startGame;
        GameController.checkPause += SetVelocity;
    }

    void Start()
    {
        InitWorld();
    }

    private void GameController_startGame()
    {
        ChangeSpeed(GameController.Instance.speed);
    }

    public void ChangeSpeed(float speed)
    {
        this.speed = speed;
        SetVelocity();
    }

    public void IncreaseSpeed(float speed)
    {
        // Clamped at zero so the world never scrolls right: speed 3 with a change of -5 gives 0,
        // not -2.
        ChangeSpeed(Mathf.Max(0, this.speed + speed));
    }

    public void StopWorld()
    {
        ChangeSpeed(0);
    }

    void SetVelocity()
    {
        for (int i = 0; i < this.movingObjects.Count; i++)
        {
            this.movingObjects[i].rgBd.velocity = this.velocity;
        }
        BackgroundController.Instance.SetSpeed();
        FindObjectOfType<ForegroundController>().CheckSpeed();
    }

    public void InitWorld()
    {
        // Requires a start chunk whose biome is the current one; with none, Find gives null and
        // startObject.gameObject throws.
        MovingObject startObject = this.startObjects.Find(obj => obj.biome == BiomeController.Instance.currentBiome);
        InitObject(startObject.gameObject, this.startPosition.transform.position);
    }

    public void InstantiateNextObject()
    {
        MovingObject last = this.movingObjects[this.movingObjects.Count - 1];
        GameObject next = last.biomeExit ? last.biomeExit : last.GetNextObject();
        GameObject go = InitObject(next, last.placeForNext.transform.position);

        // GetComponentsInChildren includes the root and, by default, only active children; each
        // transform tagged as a cave-top enter or exit is passed to the foreground.
        Transform[] children = go.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].tag == "CaveTopEnter" || children[i].tag == "CaveTopExit")
            {
                FindObjectOfType<ForegroundController>().InitCaveTop(children[i].gameObject);
            }
        }
    }

    GameObject InitObject(GameObject prefab, Vector3 position)
    {
        GameObject go = Instantiate(prefab, position, Quaternion.identity, transform);
        MovingObject movingObject = go.GetComponent<MovingObject>();
        this.movingObjects.Add(movingObject);
        movingObject.Init();
        movingObject.rgBd.velocity = this.velocity;
        return go;
    }

    public void DestroyMe(MovingObject movingObject)
    {
        this.movingObjects.Remove(movingObject);
        Destroy(movingObject.gameObject);
    }

    public void DestroyAll()
    {
        // Destroy takes effect at the end of the frame, so the chunks stay in the scene until then
        // even though the list is cleared at once.
        for (int i = 0; i < this.movingObjects.Count; i++)
        {
            Destroy(this.movingObjects[i].gameObject);
        }
        this.movingObjects.Clear();
    }

    public void ResetPosition()
    {
        this.movingObjects[0].transform.position = this.startPosition.transform.position;
        StopWorld();
    }
}
