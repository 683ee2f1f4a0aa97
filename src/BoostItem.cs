/*
 * Starts the scene's Superspeed effect when the player hit-box enters this trigger.
 */
using UnityEngine;

public class BoostItem : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
		if(other.name == "PlayerHitBox")
		{
			FindObjectOfType<Superspeed>().ActiveSuperspeed();
		}
    }
}
