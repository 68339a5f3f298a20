using UnityEngine;

public class Dude : MonoBehaviour {												//The boxguy's logic-space who reacts to cars impacts as a driver would, and operates faces
	
	private static Dude _instance;
	/// <summary>
	/// Found once by scene search, then cached until the Dude is destroyed.
	/// </summary>
	public static Dude instance{
		get{
			if(_instance == null)
				_instance = FindObjectOfType<Dude>();
			return _instance;
		}
	}


	public SpriteRenderer Mouth;																	//Renderers for the body, mouth and face
	public SpriteRenderer Face;
	public SpriteRenderer Body;
	public GameObject RedBullCan;
	
	private bool wearingHelmet;																		//If the driver is wearing a helmet or not
	private bool wearingUnlimitedHelmet;															//If the driver is wearing an unlimited helmet
	private bool isDrinking;																		//If the driver is drinking boost
	
	private int health;
	
	private DudeGraphics dudeGraphics;																//Graphics for pain, death and other animations
	
	void Start()
	{
		dudeGraphics = GetComponent<DudeGraphics>();
		// One unprotected hit leaves health 0 and shows heads[0]; the next drops it to -1 and the
		// car explodes.
		health = 1;
		
		if(GameInfo.BoostEnabled)
		{
			Body.sprite = dudeGraphics.bodies[2];
		}
		
		if(GameInfo.UnlimitedHelmetEnabled)
		{
			wearingHelmet = GameInfo.UnlimitedHelmetEnabled;
		}
		else
		{
			wearingHelmet = GameInfo.HelmetEnabled;
		}
	}
	
	
	
	void FixedUpdate()
	{
		// Half a second of airtime brings the happy face; the faces[3] check avoids reassigning it
		// every physics step.
		if(!GameManager.IsDead)
		{
			//Check if BoxGuy is in the air
			if(CarInfo.airTime > 0.5f)
				if(Mouth.sprite != dudeGraphics.faces[3])
					HappyFace();
		}
	}
	
	public void TakeHit(float force)
	{
		// The hit sound plays even in the tutorial or while paused; only the damage is skipped
		// there.
		if(GameInfo.SFXEnabled)
			GameSoundManager.instance.PlayHeadHitEffect(force);
		
		if(!GameInfo.Tutorial && !GameManager.IsPaused)
		{
			if(!wearingHelmet)																			//If you are not wearing a helmet you take damage
			{
				GameManager.DamageTaken = true;
				
				if(!GameManager.IsDead)
				{
					//Toke damage and play animations
					health--;
					if(health < 0)
					{
						Die(Enums.DeathType.Explode);
					}
					else
					{
						PainFace();
						// The heads sprite is picked by the remaining health, so heads needs an
						// entry for every health value reached.
						Face.sprite = dudeGraphics.heads[health];
					}
				}
			}
			else
			{
				// A helmet absorbs one hit completely and is then gone.
				wearingHelmet = false;
				
			}
		}
	}
	
	
	public void FartFace()																			//Boxguy gets ready to drink some bloody boost-soda
	{
		isDrinking = true;
		Body.sprite = dudeGraphics.bodies[1];
		Mouth.sprite = dudeGraphics.faces[4];
		RedBullCan.SetActive(true);
	}
	
	public void StopFarting()																		//The soda is exhausted and boxguy changes back to his usual face and body
	{
		RedBullCan.SetActive(false);
		
		isDrinking = false;
		if(GameInfo.BoostCount>0)
		{
			// Keeps the boost body while boost drinks remain.
			Body.sprite = dudeGraphics.bodies[2];
		}
		else
		{
			Body.sprite = dudeGraphics.bodies[0];
		}
		
		DefaultFace();
	}
	
	public void Land()										//This method is called from the Tires when they collide against the terrain.
	{
		// The drinking face survives landings; it is reset only by StopFarting.
		if(!GameManager.IsDead && Mouth.sprite != dudeGraphics.faces[0] &&!isDrinking)
		{
			DefaultFace();
		}
	}
	public void DrinkFace()																			//Boxguy changes into an AND1-mixtape dude
	{
		if(!GameManager.IsDead)
		{
			Mouth.sprite = dudeGraphics.faces[4];
			Body.sprite = dudeGraphics.bodies[1];
			
			if(Mouth.sprite != dudeGraphics.faces[4])
				Mouth.sprite = dudeGraphics.faces[4];

		}
	}
	
	public void Die(Enums.DeathType deathType)														//Boxguy dies in different ways and animations depending on circumstances
	{
		// The death position is stored even on repeat calls after death.
		GameEvents.instance.PointOfDeath = transform.parent.transform.position;
		// This guard makes the fail count, analytics and the death stat count once per death.
		if(!GameManager.IsDead)
		{
			GameManager.FailCounter++;
			
			switch(deathType)
			{
			case Enums.DeathType.Damage:
				DeadFace();
				break;
				
			case Enums.DeathType.TimeUp:
				DeadFace();
				break;
		
			case Enums.DeathType.Explode:
				DeadFace();
				Car.instance.Explode();							//The car explodes, duh.
				break;
				
			case Enums.DeathType.BossLose:
				DeadFace();
				break;
				
			default:
				break;
			}
			
			AnalyticsServices.Instance.CustomEvent("death_event_level", new System.Collections.Generic.Dictionary<string, object>()
			{
				{"death_level", GameInfo.CurrentCheckpoint}
			});
			
			AnalyticsServices.Instance.CustomEvent("death_event_type", new System.Collections.Generic.Dictionary<string, object>()
			{
				{"death_type", (int)deathType}
			});
			
			AnalyticsServices.Instance.CustomEvent("death_event_location", new System.Collections.Generic.Dictionary<string, object>()
			{
				{"death_location", Car.instance.transform.position}
			});
			
			GameManager.IsDead = true;
			StatsCounter.instance.AddDeath();
			Car.instance.DisableMotors(false);
		}
	}
	
	private void DeadFace()																			//Boxguy changes into a visible deadguy
	{
		Mouth.sprite = dudeGraphics.faces[2];
	}
	
	private void HappyFace()																		//Boxguy changes into a visible happyguy
	{
		// Never replaces the drinking face.
		if(Mouth.sprite != dudeGraphics.faces[4])
			Mouth.sprite = dudeGraphics.faces[3];
		
	}
	
	private void PainFace()																			//Shit. Car hit us.
	{
		Mouth.sprite = dudeGraphics.faces[1];
		// The string must match the method name, or the pain face stays.
		Invoke("DefaultFace", 1);
	}
	
	private void DefaultFace()																		//Temporary changes to faces that calls upon this
	{ 
		Mouth.sprite = dudeGraphics.faces[0];
	}
	
	/// <summary>
	/// A revive restores one health and grants a one-time helmet, also shown on the Head.
	/// </summary>
	public void ReviveDude()
	{
		health = 1;
		DefaultFace();
		GameInfo.HelmetEnabled = true;
		GameManager.IsDead = false;
		wearingHelmet = GameInfo.HelmetEnabled;
		Face.sprite = dudeGraphics.heads[4];
		transform.GetComponentInChildren<Head>().WearHelmet();
	}
	

}
