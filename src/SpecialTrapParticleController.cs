/*
 * Plays a trap's particle effect when the player enters its trigger, first moving the emitter onto
 * the player's x and/or y as chosen by xAxis and yAxis.
 */
using UnityEngine;

public class SpecialTrapParticleController : MonoBehaviour
{
    public ParticleSystem particle;
    public bool xAxis;
    public bool yAxis;

    void Start()
    {
        particle.Stop();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // An effect that is already playing is left alone, so repeated entries neither restart
            // nor move it.
            if (!particle.isPlaying)
            {
                Vector3 position = particle.gameObject.transform.position;
                if (xAxis) position.x = other.transform.position.x;
                if (yAxis) position.y = other.transform.position.y;
                particle.gameObject.transform.position = position;
                particle.Play();
            }
        }
    }
}
