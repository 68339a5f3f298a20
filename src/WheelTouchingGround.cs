/*
 * Each frame decides whether a wheel is grounded by raycasting for colliders whose names contain
 * "Terrain", then stores the result in the AI controller's front or rear flag. It first casts
 * along the car frame's down axis for the wheel radius plus 0.2. If that gives fewer than three
 * hits, it tries world down for 1.5, then right and left for 1 each.
 */
using UnityEngine;

public class WheelTouchingGround : MonoBehaviour {

    public AiCarController carController;
    float wheelSize;
    public bool isTouching;

	// Use this for initialization
	void Start () {
        // Start needs a CircleCollider2D on the same object.
        wheelSize = GetComponent<CircleCollider2D>().radius;
	}
	
	// Update is called once per frame
	void Update () {
        isTouching = IsGrounded();
        // Any name containing an uppercase F anywhere sets the front flag; all others set the rear
        // flag.
        if (gameObject.name.Contains("F"))
        {
            carController.fWheelDown = isTouching;
        }
        else
        {
            carController.rWheelDown = isTouching;
        }
	}



    bool IsGrounded() {
        if (!isTouching)
        {
            Debug.DrawRay(transform.position, -carController.frame.transform.up, Color.red); 
        }
        else
        {
            Debug.DrawRay(transform.position, -carController.frame.transform.up, Color.green); 
        }
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, -carController.frame.transform.up, wheelSize+0.2f);

        // The list is searched only when there are three or more hits, starting at index 1 so the
        // first hit is skipped; two hits, even if one is named Terrain, go to the fallback casts.
        if (hits.Length > 2)
        {
            for (int i = 1; i < hits.Length; i++)
            {
                if (hits[i].transform.name.Contains("Terrain"))
                {
                    return true;
                }
            }
        }
        else
        {
            bool terrainFound = false;
            // Each fallback cast applies the same three-hit rule, and the method returns early on
            // the first success.
            terrainFound = DoRayCastCheck(-Vector3.up, ref terrainFound, 1.5f);
            if (terrainFound)
            {
                return true;
            }
            terrainFound = DoRayCastCheck(Vector3.right, ref terrainFound, 1f);
            if (terrainFound)
            {
                return true;
            }
            terrainFound = DoRayCastCheck(-Vector3.right, ref terrainFound, 1f);
            if (terrainFound)
            {
                return true;
            }
        }
        return false;
    }


    bool DoRayCastCheck(Vector3 direction, ref bool thingToCheck , float distance)
    {
        if (!thingToCheck)
        {
            Debug.DrawRay(transform.position, direction, Color.red);
        }
        else
        {
            Debug.DrawRay(transform.position, direction, Color.green);
        }
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, direction, distance);
        if (hits.Length > 2)
        {
            for (int i = 1; i < hits.Length; i++)
            {
                if (hits[i].transform.name.Contains("Terrain"))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
