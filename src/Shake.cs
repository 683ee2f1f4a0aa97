/*
 * Jitters a list of objects for 0.2 s, then snaps them back to the local positions recorded in
 * Start.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
    public System.Collections.Generic.List<GameObject> objects;
    System.Collections.Generic.List<Vector3> startPositions = new System.Collections.Generic.List<Vector3>();
    private int amt = 1;

    void Update()
    {

    }

    void Start()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            startPositions.Add(objects[i].transform.localPosition);
        }
    }

    public void DoShake()
    {
        // StartShake runs every 0.02 s, about ten times, until StopShake cancels it.
        InvokeRepeating("StartShake", 0, 0.02f);
        Invoke("StopShake", 0.2f);
    }

    void StartShake()
    {
        // The sign flips on each call, so successive offsets of up to 0.02 world units alternate
        // direction on both axes.
        amt = -amt;
        for (int i = 0; i < objects.Count; i++)
        {
            Vector3 pos = objects[i].transform.position;

            float quakeAmt = UnityEngine.Random.value * amt * 0.02f;

            float quakeAmt2 = (UnityEngine.Random.value) * amt * 0.02f;
            pos.x += quakeAmt;
            pos.y += quakeAmt2;
            objects[i].transform.position = pos;
        }
    }

    void StopShake()
    {
        CancelInvoke("StartShake");
        for (int i = 0; i < objects.Count; i++)
        {
            // startPositions is indexed like objects, so the list must not change after Start.
            objects[i].transform.localPosition = startPositions[i];
        }
    }
}
