/*
 * Drives a boss car against the player along the x axis every frame. Update measures the
 * horizontal gap, lets WarpBoss move the boss forward when it falls too far behind, and calls
 * GasOn to pick a drive direction for the AiCar unless the game is paused without a boss false
 * start. Episodes 4 and 5 use their own warp distances, catch-up speed multipliers, push forces
 * and collision-layer swaps. The raycast helpers detect terrain by checking whether a hit object's
 * name contains Terrain.
 */
using UnityEngine;


public partial class AiBossBase : MonoBehaviour {

	public AiCar carController;
	public Car playerController;
	public Transform playerTransform;
	/// <summary>
	/// Boss x minus player x; a negative value means the boss is behind.
	/// </summary>
	public float distanceToPlayer;
	private bool warping = false;
	public bool rayFrontCheck;
	public bool rayDownCheck;
	public float speedMultiplier = 0.8f;
	/// <summary>
	/// Gap at which warping starts: -160 by default, which Start replaces with -90 in episode 4 and
	/// -70 in episode 5.
	/// </summary>
	int warpDistance = -160;

	int EscobarWarpDistance = -70;
	int CommunismWarpDistance = -90;
	// Use this for initialization
	void Start () {
		carController = GetComponent<AiCar>();
		playerTransform =GameObject.FindGameObjectWithTag("Player").transform;
		playerController = playerTransform.GetComponent<Car>();
		if (GameInfo.CurrentEpisode == 4) {
			warpDistance = CommunismWarpDistance;
		} else if (GameInfo.CurrentEpisode == 5) {
			warpDistance = EscobarWarpDistance;
		}
	}

	void WarpBoss () {

		// While the boss is farther behind than warpDistance, physics is switched off, rotation is
		// cleared and the boss slides 700 units per second along x. The warping flag makes the
		// drop below run only once when the warp ends.
		if (distanceToPlayer < warpDistance) {
			speedMultiplier = 1.0f;
				carController.rigidbody2D.isKinematic = true;
				transform.eulerAngles = Vector3.zero;
				transform.Translate(new Vector3(700,0,0)*Time.deltaTime);
				warping = true;
		} else {
			if (warping) {
				// The boss is raised 20 units and then placed where a downward ray of length 1000
				// lands, with one more attempt if the first call returns false.
				Vector3 dropPosition = transform.position;
				dropPosition.y +=20;
				if (!DoRayForLand(Vector3.down,1000,ref dropPosition)) {
					DoRayForLand(Vector3.down,1000,ref dropPosition);
				}
				transform.position = dropPosition;
				warping = false;
			}
			carController.rigidbody2D.isKinematic = false;
		}
	}

	void Update()
	{
		GetDistanceToPlayer ();
		WarpBoss ();
		if (!GameManager.IsPaused || GameManager.BossFalseStart) {
			GasOn ();
		}
	}

	void GetDistanceToPlayer () {
		distanceToPlayer = carController.transform.position.x - this.playerController.gameObject.transform.position.x;
        
		

		if (GameInfo.CurrentEpisode == 4) {

			// The body moves to the AiFrame layer while behind and returns to Default only once
			// more than 10 units ahead, so between 0 and 10 the layer stays as it was.
			if (distanceToPlayer < 0) {
				GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("AiFrame");
			} else {
				if (distanceToPlayer > 10) {
					GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("Default");
				}
			}

			// Catch-up scaling: at -45 the factor is |-45/-90| = 0.5, which gives a multiplier of
			// 1.5. Lerp clamps the factor at 1, so 1.9 is the ceiling. The push force grows with
			// the gap, for example 90 at -50, and is applied only on the ground.
			if (distanceToPlayer < -20) {
				speedMultiplier = Mathf.Lerp(1.1f,1.9f,Mathf.Abs(distanceToPlayer/CommunismWarpDistance));

				if (distanceToPlayer < -25 && !AiCarInfo.isAir) {
					carController.rigidbody2D.AddForce(Vector2.right*1.8f* Mathf.Abs(distanceToPlayer));
				} else {
					if (AiCarInfo.isAir) {
						carController.rigidbody2D.AddForce(transform.right*0);
					}
				}
			} else {
				if (distanceToPlayer > -10 && distanceToPlayer < 20) {
					speedMultiplier = 1.5f;
					carController.rigidbody2D.AddForce(transform.right*0);
				} else {
						
					speedMultiplier = 1.0f;
				}
			}
		} else {
            if (GameInfo.CurrentEpisode == 5)
            {

                if (distanceToPlayer < -10)
                {
                    // Episode 5 scales the multiplier from 1 to 3 over the 70-unit warp gap, for
                    // example 2 at -35. Between -10 and -5 the multiplier keeps its previous
                    // value.
                    speedMultiplier = Mathf.Lerp(1f, 3f, Mathf.Abs(distanceToPlayer / EscobarWarpDistance));

                    if (distanceToPlayer < -20 && !AiCarInfo.isAir)
                    {
                        carController.rigidbody2D.AddForce(Vector2.right * 3f * Mathf.Abs(distanceToPlayer));
                    }
                    else
                    {
                        if (AiCarInfo.isAir)
                        {
                            carController.rigidbody2D.AddForce(transform.right * 0);
                        }
                    }
                }
                else
                {
                    if (distanceToPlayer > -5)
                    {
                        speedMultiplier = 1.0f;
                        carController.rigidbody2D.AddForce(transform.right * 0);
                    }
                }
            }
		}
	}
   

	void GasOn () {
		rayFrontCheck = DoRayCastCheck (Vector3.right,ref rayFrontCheck, 10);
		rayDownCheck = DoRayCastCheck (Vector3.down, ref rayDownCheck, 2);

		carController.Direction = 1;
        if (!AiCarInfo.isAir)
        {
            // On the ground, a z angle between 50 and 200 with no terrain within 2 units below
            // reverses the drive.
            if (transform.rotation.eulerAngles.z > 50 && transform.rotation.eulerAngles.z < 200 && !rayDownCheck)
            {
                carController.Direction = -1;
            }
            else
            {
                if (GameInfo.CurrentEpisode == 5)
                {
					// In episode 5, when the boss is more than 10 behind, the body and the
					// parent's Harvester child switch to Default and drive forward. When the boss
					// is ahead of -6, they switch to AiFrame and drive in reverse. In between, the
					// layers stay as they were and the drive stays forward.
					if (distanceToPlayer < -10) {
						GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("Default");

						transform.parent.FindChild("Harvester").gameObject.layer = LayerMask.NameToLayer("Default");
						
						carController.Direction = 1;

					} else if (distanceToPlayer > -6) {
						GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("AiFrame");

						transform.parent.FindChild("Harvester").gameObject.layer = LayerMask.NameToLayer("AiFrame");

						carController.Direction = -1;


						
					}
					
					
                }
                else
                {
                    carController.Direction = 1;
                }

            }

            
        }
        else
        {
            if (!rayDownCheck)
            {
                if (transform.rotation.eulerAngles.z > 20 && transform.rotation.eulerAngles.z < 120)
                {
                    carController.Direction = -1;
                }
                else
                {
                    carController.Direction = 1;
                }
                // This check runs after the one above and sets Direction in both branches, so it
                // alone decides the airborne result: 1 for z between 240 and 340, and -1
                // otherwise.
                if (transform.rotation.eulerAngles.z > 240 && transform.rotation.eulerAngles.z < 340)
                {
                    carController.Direction = 1;
                }
                else
                {
                    carController.Direction = -1;
                }
            }
        }
        
	}

	void RayCastDown () {
		
	}

	

	/// <summary>
	/// thingToCheck only picks the debug ray colour from the previous result. The method returns
	/// true if any hit within distance has Terrain in its name.
	/// </summary>
	bool DoRayCastCheck (Vector3 direction, ref bool thingToCheck, float distance) {
		if (!thingToCheck) {
			Debug.DrawRay(transform.position, direction, Color.red,2f);
		} else {
			Debug.DrawRay(transform.position, direction, Color.green,3f);
		}
		
		RaycastHit2D[] hits2D = Physics2D.RaycastAll(transform.position, direction, distance);
		
		if (hits2D.Length >= 1) {
			for (int i = 0; i < hits2D.Length; i++) {
				if (hits2D[i].transform.name.Contains("Terrain")) {
					return true;
				}
			}
		}

		return false;
	}

	bool IsSomethingFront () {
		if (!rayDownCheck) {
			Debug.DrawRay(transform.position, Vector3.right, Color.red);
		} else {
			Debug.DrawRay(transform.position, Vector3.right, Color.green);
		}
		
		RaycastHit2D[] hits2D = Physics2D.RaycastAll(transform.position, Vector3.right, 4);
		
		// The loop starts at index 1, so at least two hits are needed and the nearest hit is never
		// tested. IsGrounded does the same in the downward direction.
		if (hits2D.Length > 1) {
			for (int i = 1; i < hits2D.Length; i++) {
				if (hits2D[i].transform.name.Contains("Terrain")) {
					return true;
				}
			}
		}
		return false;
	}

	bool IsGrounded () {
		if (!rayDownCheck) {
			Debug.DrawRay(transform.position, Vector3.down, Color.red);
		} else {
			Debug.DrawRay(transform.position, Vector3.down, Color.green);
		}
		
		RaycastHit2D[] hits2D = Physics2D.RaycastAll(transform.position, Vector3.down, 4);
		
		if (hits2D.Length > 1) {
			for (int i = 1; i < hits2D.Length; i++) {
				if (hits2D[i].transform.name.Contains("Terrain")) {
					return true;
				}
			}
		}

		return false;
	}

	void BreakOn () {
		carController.Direction = 0;
	}



}
