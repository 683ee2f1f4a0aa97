/*
 * Switches the scrolling background once, when this object crosses one of the world's edge
 * markers. With show set, crossing the beginning marker applies the BiomeController's next biome
 * if there is one, shows the background and resets its speed. That crossing is caught by trigger
 * entry, by trigger exit, or by Update finding this object's x left of the marker. With show
 * cleared, touching the end marker hides the background. The done flag makes the first path that
 * fires the only one.
 */
using UnityEngine;

public class ChangeBackground : MonoBehaviour
{
    public bool show;
    /// <summary>
    /// Latches after the first switch and is never cleared here, so each instance acts at most
    /// once.
    /// </summary>
    bool done;

    void Update()
    {
        // Compares x positions every frame, so the crossing is still caught if neither trigger
        // callback runs.
        if(transform.position.x < GameObject.FindGameObjectWithTag("TheBeginningOfTheWorld").transform.position.x)
        {
            if(show && !done)
            {
                if(FindObjectOfType<BiomeController>().nextBiome)
                {
                    BackgroundController.Instance.SetBiome(FindObjectOfType<BiomeController>().nextBiome);
                }
                BackgroundController.Instance.ShowBackground(show);
                BackgroundController.Instance.SetSpeed();
                done = true;
            }
            
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "TheBeginningOfTheWorld" && show && !done)
        {
            if (FindObjectOfType<BiomeController>().nextBiome)
            {
                BackgroundController.Instance.SetBiome(FindObjectOfType<BiomeController>().nextBiome);
            }
            BackgroundController.Instance.ShowBackground(show);
            BackgroundController.Instance.SetSpeed();
            // Also latches the first entry in MovingObjects.movingObjects that carries a
            // ChangeBackground, so that instance does not repeat the switch.
            FindObjectOfType<MovingObjects>().movingObjects.Find(obj => obj.GetComponent<ChangeBackground>()).GetComponent<ChangeBackground>().done = true;
            done = true;
        }
        else if (other.tag == "TheEndOfTheWorld" && !show && !done)
        {
            BackgroundController.Instance.ShowBackground(show);
            done = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "TheBeginningOfTheWorld" && show && !done)
        {
            if (FindObjectOfType<BiomeController>().nextBiome)
            {
                BackgroundController.Instance.SetBiome(FindObjectOfType<BiomeController>().nextBiome);
            }
            BackgroundController.Instance.ShowBackground(show);
            BackgroundController.Instance.SetSpeed();
            FindObjectOfType<MovingObjects>().movingObjects.Find(obj => obj.GetComponent<ChangeBackground>()).GetComponent<ChangeBackground>().done = true;
            done = true;
        }
    }
}
