using UnityEngine;

public class RepositionForeground : MonoBehaviour
{
    public float Multiplier;

	private void Start()
	{
		// The list includes this object itself, first. Moving it also moves its children, so
		// below it only each child's offset from its parent is multiplied.
		foreach(Transform child in gameObject.transform.GetComponentsInChildren<Transform>())
		{
			if(child != transform)
			{
				child.localPosition = new Vector3(child.localPosition.x * Multiplier, child.localPosition.y, child.localPosition.z);
				continue;
			}
			child.position = new Vector3(child.position.x * Multiplier, child.position.y, child.position.z);
		}
	}
}
