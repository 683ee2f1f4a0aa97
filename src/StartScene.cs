/*
 * When SetSpineObjectsActive is called, it enables every listed Spine object and then hides the
 * splash screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartScene : MonoBehaviour {

	#region Variables
	[SerializeField] private GameObject splash;
	[SerializeField] private List<GameObject> spineObjects;
	#endregion Variables

	public void SetSpineObjectsActive()
	{
		for (int i = 0; i < this.spineObjects.Count; i++)
		{
			this.spineObjects[i].SetActive(true);
		}

		this.splash.SetActive(false);
	}
}
