/*
 * Runs an endless scrolling background for two biomes by recycling pieces. Start fills the desert
 * list from the first child's pieces and the ice list from the second child's. When a piece
 * reaches the end, Back moves it to the anchor of its list's last piece and makes it the new last
 * one. ChangeBiome toggles which root is visible, and SetSpeed gives every piece the MovingObjects
 * velocity with its x scaled by speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundObjects : MonoBehaviour
{
	BiomeController BiomeController;
	GameController GameController;
	public float speed;

	public Biome bDesert;
	public Biome bIce;

	public GameObject desert;
	public GameObject ice;

	public List<BackgroundObject> backgroundDesert;
	public List<BackgroundObject> backgroundIce;

	Vector2 velocity;

	void Start()
	{
		BiomeController = FindObjectOfType<BiomeController>();
		GameController = GameController.Instance;

		GetObjects();
	}

	public void Back(GameObject backgroundObject)
	{
		if(backgroundDesert.Contains(backgroundObject.GetComponent<BackgroundObject>()))
		{
			if(backgroundDesert.Count > 0)
			{
				// The first child of the last piece marks where the next piece should start, so
				// the recycled piece joins the chain directly behind it.
				Vector3 pos = backgroundDesert[backgroundDesert.Count - 1].transform.GetChild(0).transform.position;

                backgroundObject.transform.position = pos;
                // Remove then Add moves the piece to the end of the list, so the next recycled
                // piece attaches behind this one.
                backgroundDesert.Remove(backgroundObject.GetComponent<BackgroundObject>());
                backgroundDesert.Add(backgroundObject.GetComponent<BackgroundObject>());
			}
		}
		else if(backgroundIce.Contains(backgroundObject.GetComponent<BackgroundObject>()))
		{
			if(backgroundIce.Count > 0)
			{
                Vector3 pos = backgroundIce[backgroundIce.Count - 1].transform.GetChild(0).transform.position;

                backgroundObject.transform.position = pos;
                backgroundIce.Remove(backgroundObject.GetComponent<BackgroundObject>());
                backgroundIce.Add(backgroundObject.GetComponent<BackgroundObject>());
			}
		}
	}

    public void SetSpeed()
    {
	    velocity = FindObjectOfType<MovingObjects>().velocity;
	    // Only horizontal speed is scaled: with speed 0.5 and a base velocity of (-8, 0), the
	    // pieces move at (-4, 0).
	    velocity = new Vector2(velocity.x * speed, velocity.y);
	    
	    for(int i = 0; i < backgroundDesert.Count; i++)
	    {
		    backgroundDesert[i].GetComponent<Rigidbody2D>().velocity = velocity;
	    }
	    
	    for(int i = 0; i < backgroundIce.Count; i++)
	    {
		    backgroundIce[i].GetComponent<Rigidbody2D>().velocity = velocity;
	    }        
    }

	void GetObjects()
	{
        backgroundDesert = new List<BackgroundObject>();
		backgroundIce = new List<BackgroundObject>();

		BackgroundObject[] tab = transform.GetChild(0).GetComponentsInChildren<BackgroundObject>();
		for(int i = 0; i < tab.Length; i++)
		{
			backgroundDesert.Add(tab[i]);
		}

		tab = transform.GetChild(1).GetComponentsInChildren<BackgroundObject>();
		for(int i = 0; i < tab.Length; i++)
		{
			backgroundIce.Add(tab[i]);
		}
	}

	public void ChangeBiome(Biome biome)
	{
		if(biome == bDesert)
		{
			desert.SetActive(true);
			ice.SetActive(false);
		}
		else if(biome == bIce)
		{
			desert.SetActive(false);
			ice.SetActive(true);
		}
		SetSpeed();
	}
}
