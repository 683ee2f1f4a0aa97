/*
 * Relays player hit-box trigger entries on this extra collider to the linked trap, when one is
 * assigned.
 */
using UnityEngine;

public class AdditionalHitBox : MonoBehaviour
{
	public Trap trap;

    private void OnTriggerEnter2D(Collider2D other)
    {
		if(other.name == "PlayerHitBox")
		{
			TrapEnter();
		}
    }

	void TrapEnter()
	{
		if(trap)
		{
			trap.TrapEnter();
		}
	}
}
