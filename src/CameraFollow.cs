using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;

	void Start(){

		if(target == null){

			target = Camera.main.transform;
		}
	}


	// Update is called once per frame
	void LateUpdate () {
		// Keeps the camera's own z so its depth stays fixed. LateUpdate runs after the target has
		// moved this frame.
		transform.position = new Vector3(target.position.x,target.position.y,transform.position.z);
	}
}
