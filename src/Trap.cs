/*
 * Hits the player when the collider named PlayerHitBox enters. Because entered stays true, each
 * trap costs at most one life, one vibration and one Shake.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    public TrapSC trap;
    bool entered;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "PlayerHitBox")
        {
            TrapEnter();
        }
    }

    public void TrapEnter()
    {
        if (!entered)
        {
            entered = true;
            PlayerController.Instance.Hit();
            PlayerStatistics.Instance.AddLife(-1);
            Vibrations.TriggerVibrate();

            if (FindObjectOfType<Shake>())
            {
                FindObjectOfType<Shake>().DoShake();
            }
        }
    }
}
