/*
 * Picks the sprite for a 1-based level, so level 1 shows LevelSprites[0].
 */
using UnityEngine;

public class LevelBar : MonoBehaviour
{
	public Sprite[] LevelSprites;
	
	public void SetLevel(int value)
	{
		GetComponent<SpriteRenderer>().sprite = LevelSprites[value - 1];
	}
}
