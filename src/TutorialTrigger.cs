/*
 * A terrain trigger that starts one tutorial lesson the first time a tire, body or head collider
 * enters it, calling the TutorialManager method chosen by Arrows.
 */
using UnityEngine;

public class TutorialTrigger : TerrainObject
{
	public Enums.TutorialArrows Arrows;

	private bool trigged = false;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(!trigged)
		{
			if(other.CompareTag("front_tire") || other.CompareTag("rear_tire") || other.CompareTag("Body") || other.CompareTag("Head"))
			{
        // Set before dispatch so later contacts by other car parts are ignored.
        trigged = true;

        switch(Arrows)
        {
					case Enums.TutorialArrows.BrakeSpin:
            TutorialManager.instance.ShowBrakeSpin();
            break;
          case Enums.TutorialArrows.GasSpin:
            TutorialManager.instance.ShowGasSpin();
            break;
        }
			}
		}
	}

	void Reset()
	{

	}
}
