/*
 * On contact with a Player-tagged collider, gives one life plus 5 energy when health is below
 * maximum, or 15 energy when health is full.
 */
using UnityEngine;

public class HeartToCollect : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (!PlayerStatistics.Instance.HasMaxHealth())
            {
                PlayerStatistics.Instance.AddLife(1);
                PlayerStatistics.Instance.AddEnergy(5f);
            }
            else
            {
                PlayerStatistics.Instance.AddEnergy(15f);
            }
        }
    }
}
