/*
 * A background piece that, on touching the collider tagged as the background's end, asks the
 * nearest parent BackgroundObjects to reposition it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class BackgroundObject : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "TheEndOfTheBackground")
		{
			Back();
		}	
	}

	void Back()
	{
		// Without that parent, the piece only logs a warning and is not moved.
		if(!GetComponentInParent<BackgroundObjects>()) Debug.LogWarning("NIE MAM TATY :(  -  " + gameObject.name);

		if(GetComponentInParent<BackgroundObjects>())
		{
			GetComponentInParent<BackgroundObjects>().Back(gameObject);
		}
	}
}
