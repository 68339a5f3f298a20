/*
 * Drives the wheel flipper from the spin progress. While the wheel turns, the flipper is kinematic
 * with its colliders off and plays its flap animation. Near the end of the spin it becomes a
 * dynamic physics body with colliders on.
 */
using UnityEngine;

public class SpinWheelFlipper : MonoBehaviour {

	public Transform checkPoint;
	// Use this for initialization
	void Start () {
		rigidbody2D.isKinematic = true;
		ToggleCollider(false);
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWheelMenuRoutine");
	}

	void OnWheelMenuRoutine() {
		rigidbody2D.isKinematic = true;
	}
	
	/// <summary>
	/// t is spin progress. Below 0.1 the animation runs at half speed. At 0.99 or more it is
	/// rewound and stopped, and the body turns dynamic with colliders enabled, but only once while
	/// it is still kinematic.
	/// </summary>
	public void HandleSpin(float t) {
		if (!rigidbody2D.isKinematic) rigidbody2D.isKinematic = true;
		ToggleCollider(false);
		if (!GetComponent<Animation>().isPlaying) GetComponent<Animation>().Play();
		if (t < .1f) GetComponent<Animation>()["flipperAnim"].speed = .5f;
		else GetComponent<Animation>()["flipperAnim"].speed = 1f;
		if (t >= .99f) {
			if (gameObject.GetComponent<Animation>().isPlaying) {
				GetComponent<Animation>()["flipperAnim"].time = 0;
				GetComponent<Animation>().Stop();
			}
			if (rigidbody2D.isKinematic) {
				rigidbody2D.isKinematic = false;
				ToggleCollider(true);
			}
		}
	}
	
	/// <summary>
	/// Enables or disables whichever of the three 2D collider types are present, and skips any that
	/// are absent.
	/// </summary>
	void ToggleCollider(bool active) {
		if (GetComponent<BoxCollider2D>() != null) GetComponent<BoxCollider2D>().enabled = active;
		if (GetComponent<CircleCollider2D>() != null ) GetComponent<CircleCollider2D>().enabled = active;
		if (GetComponent<PolygonCollider2D>() != null ) GetComponent<PolygonCollider2D>().enabled = active;
	}

	void Flap() {
		SpinSoundManager.Instance.OnFlipperPassed();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
