/*
 * A distance marker leapfrogs ahead of the car. Start puts it at the level start. When the car is
 * more than 300 units past it, Update moves it 200 units ahead of the car, resets its prop and
 * label, and snaps it onto terrain with raycasts. When the car touches it, the trigger plays a
 * splash, launches the prop, plays a sound and moves the radar torch. PlayerReached switches
 * between waiting to be passed (false) and ready to be moved (true).
 */
using UnityEngine;
using System.Collections;

public class EndlessMilestone : MonoBehaviour {
	public GameObject WaterSplash;
	public GameObject Cheerleader;
	public GameObject LoosingObject;
	public TextMesh MilestoneValue;
	public Transform Car { get; set; }
	public bool PlayerReached = true;
	
	float flameReverseTimer;
	float flameWaitTimer;
	public float offset=2;
	
	int MilestoneLengthValue;
	
	public Vector2 loosingObjectInitialPosition;
	public Vector2 loosingObjectInitialAngle;
	SpriteRenderer loosingObjectSprite;

	
	void Start () {
			Car = FindObjectOfType<Car>().transform;
			transform.position = new Vector2(Constants.LEVEL_START_OFFSET, transform.position.y);
			flameReverseTimer = RalvarexGenerator.instance.FlameReverseTimer;
			flameWaitTimer = RalvarexGenerator.instance.FlameWaitTimer;
			if(LoosingObject){
				loosingObjectSprite = LoosingObject.GetComponentInChildren<SpriteRenderer>();
				loosingObjectInitialPosition = LoosingObject.transform.localPosition;
				loosingObjectInitialAngle = LoosingObject.transform.localEulerAngles;
			}
	}
	void Update () {
		// This branch only detects the car passing. It sets the flag and returns, so the move
		// cannot happen in the same frame.
		if(!PlayerReached){
			if((Car.position - transform.position).x > 0){
				PlayerReached = true;
				return;
			}
		}
			
		if(PlayerReached){
			// Example: with the car at 1000 and the marker at 650, the gap is 350, so the marker
			// jumps to 1200.
			if((Car.position - transform.position).x > 300){
				if(collider2D != null) collider2D.enabled = false;

				transform.position = new Vector2(Car.position.x + 200, transform.position.y);
				if(LoosingObject){
					// Stopping ScaleIn keeps an earlier launch from re-enlarging the sprite after
					// it has been reset.
					StopCoroutine("ScaleIn");
					LoosingObject.transform.localPosition = loosingObjectInitialPosition;
					LoosingObject.transform.localEulerAngles = loosingObjectInitialAngle;
					LoosingObject.rigidbody2D.isKinematic = true;
					loosingObjectSprite.transform.localScale = Vector3.one;
				}
				// The label shows the marker's own distance from the start, truncated to an int.
				MilestoneLengthValue = (int)GameManager.CalculateDistance(Constants.LEVEL_START_OFFSET, transform.position.x);
				MilestoneValue.text = MilestoneLengthValue.ToString();										
				
				WaterSplash.SetActive(false);
				if(Cheerleader)
					Cheerleader.SetActive(true);	
				
				// The upward ray is cast first, for the case where the marker sits below the
				// ground. The downward ray is the fallback. If neither hits terrain, PlayerReached
				// stays true and the collider stays off until the car is again 300 units past the
				// marker.
				RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up);
				if(hit.collider != null)
					if(hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain")){
					transform.position = new Vector2 (transform.position.x, hit.point.y + offset);
					PlayerReached = false;
						if(collider2D != null) collider2D.enabled = true;
						
						return;
				} 
				
				hit = Physics2D.Raycast(transform.position, Vector2.up * -1);
				if(hit.collider != null)
					if(hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain")){
					transform.position = new Vector2 (transform.position.x, hit.point.y + offset);
					PlayerReached = false;
						collider2D.enabled = true;
						if(collider2D != null) collider2D.enabled = true;
				}
			}	
		}
	}
	
			
	void OnTriggerEnter2D(Collider2D collider){
		
		// Only colliders whose root is tagged Car Container count. Disabling the trigger right
		// away stops further hits until the next placement.
		if(collider.transform.root.CompareTag("Car Container")){
			if(collider2D != null) collider2D.enabled = false;

			EndlessManager.instance.waterDrippingParticlePlay();
			WaterSplash.SetActive(true);
			if(Cheerleader)
				Cheerleader.SetActive(false);
			if(LoosingObject){
				LoosingObject.rigidbody2D.isKinematic = false;
				// The upward impulse of 40 plus the car's horizontal velocity throws the prop
				// along with the car. A random torque between -400 and 400 sets its spin.
				LoosingObject.rigidbody2D.AddForce(Vector2.up * 40 + Vector2.right * Car.transform.rigidbody2D.velocity.x, ForceMode2D.Impulse);
				LoosingObject.rigidbody2D.AddTorque(Random.Range(-400, 400));
				StartCoroutine("ScaleIn");
			}
			GameSoundManager.instance.PlayEndlessMilestone();
			RadarScript.instance.TranslateTorch(flameReverseTimer, flameWaitTimer);
		}
	}

	/// <summary>
	/// Grows the prop sprite from scale 1 to 3 over 2 seconds, updating once per frame. At 1 second
	/// the scale is 2. The z scale is set to 0.
	/// </summary>
	IEnumerator ScaleIn(){
		float duration = 2;
		float currentTime = 0;
		float scaleMultiplier = 0;
		while(currentTime < duration){
			scaleMultiplier = Mathf.Lerp(1,3, currentTime / duration);
			loosingObjectSprite.transform.localScale = new Vector3(scaleMultiplier, scaleMultiplier, 0);
			currentTime = currentTime + Time.deltaTime;
			yield return null;
		}
	}
}
