using UnityEngine;

public class RepositionForeground : MonoBehaviour
{
    public float Multiplier;

	private void Start()
	{
		// The list includes this object itself; moving it first also shifts its children before
		// they are scaled.
		foreach(Transform child in gameObject.transform.GetComponentsInChildren<Transform>())
		{
			Vector3 pos = new Vector3(child.position.x * Multiplier, child.position.y, child.position.z);
			child.position = pos;
		}
	}
}
