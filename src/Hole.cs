/*
 * Turns this object into a gap the player can fall into. On the player's first hit it saves the
 * player's position and the world speed, stops the world and disables the solid box colliders.
 * After 1.5 seconds, if lives remain, it restores the colliders, forces the bridge on and returns
 * the player, idle, to the saved spot. Counter then calls Continue, which restores the speed.
 * Until that happens, the bridge is shown only during superspeed.
 */
using UnityEngine;
using UnityEngine.Events;

public class Hole : MonoBehaviour
{
    public GameObject bridge;

    bool entered;
    bool enable = true;
    bool checkSuperspeed = true;
    BoxCollider[] colliders;

    Vector3 position;
    float speed;

    void Start()
    {
        // Collects this object's own BoxColliders and those of its parents; SetColliders toggles
        // only the non-trigger ones.
        colliders = GetComponentsInParent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (checkSuperspeed)
        {
            bridge.SetActive(FindObjectOfType<Superspeed>().superspeed);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "PlayerHitBox" && !entered)
        {
            // entered is never reset, so each hole triggers only once.
            entered = true;
            position = FindObjectOfType<PlayerController>().transform.position;
            speed = FindObjectOfType<MovingObjects>().speed;
            FindObjectOfType<MovingObjects>().ChangeSpeed(0);
            SetColliders(false);
            Invoke("EnableColliders", 1.5f);
        }
    }

    void EnableColliders()
    {
        if(FindObjectOfType<PlayerStatistics>().lifes > 0)
        {
            checkSuperspeed = false;
            SetColliders(true);
            bridge.SetActive(true);
            FindObjectOfType<PlayerController>().idle = true;
            FindObjectOfType<PlayerController>().transform.position = position;
            FindObjectOfType<Counter>().StartCounting(Continue);
        }
    }

    void Continue()
    {
        Debug.Log("Saved speed: " + speed);
        FindObjectOfType<PlayerController>().idle = false;
        FindObjectOfType<MovingObjects>().ChangeSpeed(speed);
    }

    void SetColliders(bool enabled)
    {
        enable = enabled;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (!colliders[i].isTrigger)
            {
                colliders[i].enabled = enabled;
            }
            
        }
    }
}
