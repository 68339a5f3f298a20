/*
 * Drives a segmented meter: Awake caches one SpriteRenderer per child of levelSprites plus the
 * empty and full backgrounds, and UpdateSprites redraws them from currentLevel. Update refills the
 * level by one unit per second, while Fill and Empty jump it to either end.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpringMeter : MonoBehaviour 
{
	private SpriteRenderer[] barSprites;
	private SpriteRenderer emptyBg;
	private SpriteRenderer fullBg;

	public int levelCount;
	public float currentLevel;

	void Awake()
	{
		Transform levelSprites = transform.Find("levelSprites");

		List<SpriteRenderer> cacheList = new List<SpriteRenderer>();

		foreach (Transform child in levelSprites) 
		{
			cacheList.Add (child.GetComponent<SpriteRenderer>());
		}

		barSprites = cacheList.ToArray ();

		emptyBg = transform.Find ("gui-springmeter-empty").GetComponent<SpriteRenderer>();
		fullBg = transform.Find ("gui-springmeter-full").GetComponent<SpriteRenderer>();

	}

	void Start () 
	{
		// Overrides any inspector value with 5, so levelSprites needs at least five children.
		currentLevel = levelCount = 5;
		UpdateSprites ();
	}
	
	private void UpdateSprites()
	{
		bool full = true;

		if (currentLevel < levelCount) 
		{
			full = false;
		}
		
		emptyBg.enabled = !full;
		fullBg.enabled = full;

		for (int i = 0; i < levelCount; i++) 
		{
		
			// The level is truncated, so 3.7 lights bars 0 to 2 only.
			if((int)currentLevel >= i+1)
			{
				barSprites[i].enabled = true;
			}
			else
			{
				barSprites[i].enabled = false;
			}
		}
	}
	

	void Update () 
	{
		if(currentLevel < levelCount+1)
		{
			currentLevel += Time.deltaTime;
			UpdateSprites();
		}
	}

	public void Fill()
	{
		currentLevel = levelCount;
		UpdateSprites ();
	}

	public void Empty()
	{
		currentLevel = 0.0f;
		UpdateSprites ();
	}
}
