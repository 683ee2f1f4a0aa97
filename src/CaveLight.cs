/*
 * Drives a cave light image that follows the player upward from its starting height. It fades to
 * alpha 180 over one second only in the cave biome, and widens while any active item is one of the
 * cave's special items. CheckVisible and CheckItems update the light only when they are called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CaveLight : MonoBehaviour
{

    [SerializeField] private PlayerController PlayerController;
    public ActiveItems ActiveItems;
	public Image caveLight;

	bool isItemActive;
	bool isLightOn;
	Vector3 startPosition;
	Vector3 position;
	Vector3 offset;

	private void Start()
	{
		caveLight.color = new Color32(255,255,255,0);
		// The offset keeps the light at the same vertical distance from the player as at start.
		offset = PlayerController.transform.position - caveLight.transform.position;
		startPosition = caveLight.transform.position;
	}

	private void Update()
	{
		// MOVE WITH THE PLAYER 
		if(FindObjectOfType<PlayerController>().transform.position.y - offset.y >= startPosition.y)
		{
			// Reached only when the target height is at or above the start, so the light never
			// sinks below where it began.
			position = caveLight.transform.position;
			position.y = FindObjectOfType<PlayerController>().transform.position.y - offset.y;
			
			caveLight.transform.position = position;
		}
	}

	public void CheckVisible()
	{
		isLightOn = FindObjectOfType<BiomeController>().currentBiome == FindObjectOfType<BiomeController>().bCave;

		if(isLightOn)
		{
			caveLight.DOColor(new Color32(255,255,255,180), 1.0f);
		}
		else
		{
			caveLight.DOColor(new Color32(255,255,255,0), 1.0f);
		}
	}

	public void CheckItems()
	{
		isItemActive = ActiveItems.activeItems.Exists(obj => FindObjectOfType<BiomeController>().bCave.specialItems.Contains(obj));

		if(isItemActive)
		{
			caveLight.transform.DOScale(new Vector3(2.15f, 1.25f, 1), 1.0f);
		}
		else
		{
			caveLight.transform.DOScale(new Vector3(1f, 1f, 1), 1.0f);
		}
	}
}
