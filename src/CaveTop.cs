/*
 * Blocks the player's jump while an object tagged Player is inside this trigger. It also hides the
 * spider until the ice tutorial is complete.
 */
using UnityEngine;

public class CaveTop : MonoBehaviour
{
	public GameObject _spider;
	public TrapSC stalactities;
	public TrapSC spider;

	private void Start()
	{
		if(!TutorialController.IsComplete("Tutorial_ice"))
		{
			_spider.SetActive(false);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			PlayerController.Instance.BlockJump(true);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.tag == "Player")
		{
			PlayerController.Instance.BlockJump(false);
		}
	}
}
