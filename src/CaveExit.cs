/*
 * On Awake, when BiomeController allows a biome change, points this object's MovingObject at the
 * exit that matches the next biome. Otherwise the exit is left as set.
 */
using UnityEngine;

public class CaveExit : MonoBehaviour
{
	public GameObject desertExit;
	public GameObject iceExit;

	private void Awake()
	{
		if (FindObjectOfType<BiomeController>().canChangeBiome == true)
		{
			if(FindObjectOfType<BiomeController>().nextBiome == FindObjectOfType<BiomeController>().bDesert)
			{
				GetComponent<MovingObject>().biomeExit = desertExit;
			}
			else if(FindObjectOfType<BiomeController>().nextBiome == FindObjectOfType<BiomeController>().bIce)
			{
				GetComponent<MovingObject>().biomeExit = iceExit;
			}
		}
	}
}
