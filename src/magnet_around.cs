/*
 * Logs a warning every frame while target is unassigned; nothing else runs.
 */
using UnityEngine;

public class magnet_around : MonoBehaviour {
    public Transform target;
    private Vector3 axis = new Vector3(0, 0, 1.0f);

	[Range(1f, 20f)]
	public float Speed = 2f;
	void Update () {

		if (target == null)
		{
			Debug.LogWarning("No target on rotation");
		}
	}
}
