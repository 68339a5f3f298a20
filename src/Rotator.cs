/*
 * Turns the object clockwise about Z by Speed degrees per unscaled second, even while
 * Time.timeScale is 0.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
	public float Speed;

	private void Update()
	{
		transform.Rotate(Vector3.forward * -Speed * Time.unscaledDeltaTime);
	}
}
