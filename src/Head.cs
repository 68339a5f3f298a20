using UnityEngine;

public class Head : MonoBehaviour															//Head is the collider for the dude, recieving impacts from cars on terrain.
{
	
	public Dude dude;																		//The dude dies from heavy wheelimpacts
	
	private bool stillTouching;																//If the head is still touching the terrain
	private bool wearingHelmet;																//If the dude is wearing the helmet
	
	public GameObject hitParticle;															//This particlesystem belongs to the head but collides with the terrain in a more sophisticated way
	
	public GameObject HelmetHolder;															//Helmet one-time use
	public GameObject UnlimitedHelmetHolder;												//Helmet unlimited
	
	public GameObject Magnet;																//Magnetized coins
	
	public GameObject Blood;																//Overkill blood
	
	void Start()																			//Disabled, removed or included depending on what equipments is selected
	{
		if(GameInfo.UnlimitedHelmetEnabled)
		{
			wearingHelmet = GameInfo.UnlimitedHelmetEnabled;
			UnlimitedHelmetHolder.SetActive(true);
			HelmetHolder.SetActive(false);
		}
		else
		{
			wearingHelmet = GameInfo.HelmetEnabled;
			UnlimitedHelmetHolder.SetActive(false);
		}
		// Without a helmet both holders are hidden.
		if(!wearingHelmet)
		{
			HelmetHolder.SetActive(false);
			UnlimitedHelmetHolder.SetActive(false);
		}
		if(Magnet != null)
		{
			Magnet.SetActive(GameInfo.MagnetEnabled);
		}

		if(Blood != null)
		{
			Blood.SetActive(GameInfo.GoreEnabled);
			// The blood sprites start hidden; FixedUpdate reveals one according to the road kill
			// count.
			Blood.transform.FindChild("Blood 1").GetComponent<SpriteRenderer>().enabled = false;
			Blood.transform.FindChild("Blood 2").GetComponent<SpriteRenderer>().enabled = false;
			Blood.transform.FindChild("Blood 3").GetComponent<SpriteRenderer>().enabled = false;
		}

	}
	
	void FixedUpdate()
	{
		if(Blood == null)
			return;

		// 6 to 10 kills shows Blood 1, 11 to 15 shows Blood 2, 16 or more shows Blood 3; 5 or
		// fewer leaves them as they are.
		if(GameManager.instance.RoadKills > 15)
		{
			Blood.transform.FindChild("Blood 1").GetComponent<SpriteRenderer>().enabled = false;
			Blood.transform.FindChild("Blood 2").GetComponent<SpriteRenderer>().enabled = false;
			Blood.transform.FindChild("Blood 3").GetComponent<SpriteRenderer>().enabled = true;
		}
		else if(GameManager.instance.RoadKills > 10)
		{
			Blood.transform.FindChild("Blood 1").GetComponent<SpriteRenderer>().enabled = false;
			Blood.transform.FindChild("Blood 2").GetComponent<SpriteRenderer>().enabled = true;
			Blood.transform.FindChild("Blood 3").GetComponent<SpriteRenderer>().enabled = false;
		}
		else if(GameManager.instance.RoadKills > 5)
		{
			Blood.transform.FindChild("Blood 1").GetComponent<SpriteRenderer>().enabled = true;
			Blood.transform.FindChild("Blood 2").GetComponent<SpriteRenderer>().enabled = false;
			Blood.transform.FindChild("Blood 3").GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	void OnCollisionStay2D(Collision2D coll)
	{
		if (!GameManager.IsPaused && GameManager.IsRunning) {
			// stillTouching lets one contact count as one hit until ResetGroundHit rearms it after
			// 0.6 or 0.7 s.
			if(!stillTouching)
			{
				if(coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board"))
				{
					// Landing on the head without a helmet during a trick calls FailScore.
					if(CarInfo.isAir && StatsCounter.Scoring && !wearingHelmet)
					{
						StatsCounter.instance.FailScore();
					}
					
					CarInfo.isAir = false;
					stillTouching = true;
					hitParticle.transform.position = coll.contacts [0].point;			//Particle burst from where the collider touches the terrain
					hitParticle.GetComponent<ParticleSystem> ().Play ();
					
					float currentVelocity = coll.relativeVelocity.magnitude;			//Damage receiver
					// Lerp clamps to 0..1, so a relative speed of 10 gives 0.5 and 20 or more
					// gives 1.
					float clampedVelocity = Mathf.Lerp (0, 1, Mathf.Abs (currentVelocity / 20));
					
					// Dude keeps its own helmet flag, so it decides about damage before this Head
					// clears its own.
					dude.TakeHit (clampedVelocity);
					
					if (wearingHelmet) 
					{
						wearingHelmet = false;								//The helmet is removed in case
						
						if(GameInfo.UnlimitedHelmetEnabled)
						{
							UnlimitedHelmetHolder.transform.FindChild("Helmet Particles").GetComponent<ParticleSystem>().Play();	//Effects must be played when blocking with the unlimited helmet
							UnlimitedHelmetHolder.GetComponentInChildren<SpriteRenderer>().enabled = false;
						}
						else
						{
							HelmetHolder.transform.FindChild("Helmet Particles").GetComponent<ParticleSystem>().Play();			//Effects must be played when blocking the one-time use helmet
							HelmetHolder.GetComponentInChildren<SpriteRenderer>().enabled = false;
							// Only the one-time helmet is cleared from GameInfo; the unlimited one
							// stays available.
							GameInfo.HelmetEnabled = false;
						}
						
						// A helmeted hit bounces 1.3 times harder and stays debounced 0.1 s
						// longer.
						Car.instance.rigidbody2D.AddForce (Vector2.up * GameInfo.CurrentVehicle.BounceForce*1.3f, ForceMode2D.Impulse);
						Invoke ("ResetGroundHit", 0.7f);
					} 
					else 
					{
						Car.instance.rigidbody2D.AddForce (Vector2.up * GameInfo.CurrentVehicle.BounceForce, ForceMode2D.Impulse);
						Invoke ("ResetGroundHit", 0.6f);
					}
					
				}
			}
		}
	}

 	
	/// <summary>
	/// Called by Dude.ReviveDude so the Head's helmet matches the Dude's.
	/// </summary>
	public void WearHelmet()
	{
		if(GameInfo.UnlimitedHelmetEnabled)
		{
			UnlimitedHelmetHolder.GetComponentInChildren<SpriteRenderer>().enabled = true;
		}
		else
		{
			HelmetHolder.SetActive(true);
			HelmetHolder.GetComponentInChildren<SpriteRenderer>().enabled = true;
		}
		wearingHelmet = true;
	}
	
	private void ResetGroundHit()
	{
		stillTouching = false;
	}
	
	public void EnableMagnetByCar()								//Magnetizes the coin for a short while
	{
		if(Magnet == null)										//If the magnet is disabled in the current vehicle
		{
			Debug.LogWarning("Missing Magnet-object");
			return;
		}
		
		// Another pickup while the magnet is active does not extend its 15 seconds.
		if(Magnet.activeSelf)									//Already currently enabled
			return;
		
		Magnet.SetActive(true);
		Invoke("DisableMagnet", 15);							//Disabling call in 15 seconds
	}
	
	private void DisableMagnet()								//Disabling the magnet
	{
		if(Magnet != null) 
		{
			Magnet.SetActive (false);
		}
	}
}
