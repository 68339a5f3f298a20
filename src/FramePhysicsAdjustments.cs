/*
 * When enableCenterOfMass is set, Start moves the 2D rigidbody's centre of mass to the local
 * position of the centerOfMass marker. If the scene's AiCarController has debugging on, Start
 * keeps a reference to it, and Update then copies the marker position every frame, so moving the
 * marker takes effect while running.
 */
using FreakData;
using UnityEngine;

public class FramePhysicsAdjustments : MonoBehaviour
{
    public bool enableCenterOfMass;
    public AiCarController carController;
    public Transform centerOfMass;



    // Use this for initialization
	void Start () {
	    if (enableCenterOfMass)
	    {

	        rigidbody2D.centerOfMass = centerOfMass.localPosition;
	    }

	    if (FindObjectOfType<AiCarController>().debugging)
	    {
	        carController = FindObjectOfType<AiCarController>();
	    }

        Debug.Log(rigidbody2D.centerOfMass);
    }

    void Update()
    {
        if (carController != null)
        if (carController.debugging)
        {
            // Runs in debugging mode even when enableCenterOfMass is false.
            rigidbody2D.centerOfMass = centerOfMass.localPosition;
        }
    }
}
