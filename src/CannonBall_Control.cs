/*
 * Passes the cannonball's physics contacts on to the CannonPlayer on the Cannon object. Diamonds
 * are collected, and reaching the safety net or hitting terrain ends the round. Striking net parts
 * breaks their joints. Start must run before any contact, because it finds the Head body, the
 * player controller and the net transform by scene name.
 */
using UnityEngine;

public class CannonBall_Control : MonoBehaviour {
	 
	CannonPlayer Plr_control;
	Transform safetyNetTrans;
	
	bool HeadHitPlaying;
	Rigidbody2D HeadRigidbody;
	float HeadHitForce = 1f;
	
	// Use this for initialization
	void Start () {
		HeadRigidbody = GameObject.Find ("Head").GetComponent<Rigidbody2D>();
		Plr_control = GameObject.Find("Cannon").GetComponent<CannonPlayer> ();
		safetyNetTrans = GameObject.Find ("SafetyNet").GetComponent<Transform> ();
	}

	// Update is called once per frame
	void Update () {
					
	}
	
	void OnTriggerEnter2D(Collider2D collision) 
	{	
		if (collision.name.Equals("Diamond"))
		{
			Plr_control.pickDiamond(collision.gameObject);
		}
		if (collision.name.Equals("SafetyNet"))
		{
			GameObject.Find("Main Camera").GetComponent<SmoothCameraDailyBonus>().setNewTarget(safetyNetTrans);
			Plr_control.GameFinish();
		}
	}

	void OnCollisionEnter2D(Collision2D collision)	
	{
		if (collision.transform.name.Equals("Terrains") || collision.transform.name.Equals("staypoint"))
		{
			// Only the part named Head plays the hit sound. Other parts carrying this script still
			// end the round and injure the player.
			if(!HeadHitPlaying && name.Equals("Head"))
			{
				HeadHitPlaying = true;
				// The hit volume is the vertical speed at impact scaled by 0.75: a speed of 4
				// gives 3.
				HeadHitForce = HeadRigidbody.velocity.y * 0.75f;
				Plr_control.PlayHeadHitSound(HeadHitForce);
				
				// HeadHitPlaying holds back further head-hit sounds until NextHeadHitReady clears
				// it 0.5 s later.
				Invoke("NextHeadHitReady",0.5f);
			}
			// Repeated terrain contacts do not restart GameFinish, but InjurePlayer swaps the
			// sprites every time.
			Plr_control.GameFinish();
			Plr_control.InjurePlayer();
		}
		if (collision.transform.name.Equals("netPart") || collision.transform.name.Equals("staypoint"))
		{
			Plr_control.PlayRopeBreakSound();
			
			DistanceJoint2D[] Joints = collision.gameObject.GetComponents<DistanceJoint2D>();
			foreach (DistanceJoint2D joint in Joints)
			{
				// Setting joint.name renames the net part's GameObject, so each joint is checked by
				// itself: every joint still holding is broken.
				if(joint.enabled)
				{
					joint.enabled = false;
					joint.name = "brokenNetPart";
				}
			}
			// Disabling the collider stops any further contacts with this net part.
			collision.collider.enabled = false;
        }
    }
	
	void NextHeadHitReady() { HeadHitPlaying = false; }
}
