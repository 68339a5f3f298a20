/*
 * Walks a transform hierarchy depth-first and calls DoInit on each Translatable, parents before
 * children; ToggleTranslatables does the same for several roots.
 */
using UnityEngine;

public class TalvinoUtils : ScriptableObject 
{
	public TalvinoUtils()
	{ }

	public static void ChangeTexts(Transform tr)
	{
		Translatable translatable = tr.GetComponent<Translatable>();

		if(translatable != null)
		{
			translatable.DoInit();
		}

		foreach(Transform child in tr)
		{
			ChangeTexts(child);
		}
	}

	public static void ToggleTranslatables(GameObject[] textContainers)
	{
		foreach(GameObject current in textContainers)
		{
			ChangeTexts(current.transform);
		}
	}
}
