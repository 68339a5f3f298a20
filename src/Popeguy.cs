/*
 * Counts hard hits. Each collision whose relative speed exceeds HitLimit costs one Energy, and at
 * zero every object under the parent that holds a SpringJoint2D is deactivated.
 */
using UnityEngine;

public class Popeguy : MonoBehaviour 
{
	public SpringJoint2D LeftHand;
	public SpringJoint2D RightHand;

	public int HitLimit=10;
	public int Energy=3;
	// Use this for initialization
	void Start ()  
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		Debug.Log(collision.relativeVelocity.magnitude);

		if(collision.relativeVelocity.magnitude>HitLimit)
		{
			Energy--;
			// With the default Energy of 3, the third hard hit triggers this, and every hard hit
			// after it repeats the deactivation.
			if(Energy<=0)
			{
				foreach(SpringJoint2D j in transform.parent.GetComponentsInChildren<SpringJoint2D>())
				{
					j.gameObject.SetActive(false);
				}
			}
		}
	}
}
