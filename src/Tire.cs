/*
 * Tracks whether each wheel is off the ground and shares that through static CarInfo flags. A
 * collision with terrain or board starts the run, tells the driver it landed, and clears that
 * wheel's air flag and timer; a downward raycast every 0.2 seconds sets the flag again. The two
 * air flags together then mark a front or rear wheelie.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tire : MonoBehaviour																//Tire logic
{
	
	private string currentTire;																	//What kind of tire this is, respecting different settings
	private bool inAir;
	
	/// <summary>
	/// Shared by all Tire instances, and every instance's Update adds to both, so with a front and
	/// a rear tire each timer rises by twice the frame time per frame.
	/// </summary>
	private static float rearAirTime;															//Put static to optimize a bit more
	private static float frontAirTime;
	
	private static Dictionary<string, int> DicUp;
	private static Dictionary<string, int> DicDown;

	private Dude dude;
	
	void Start()									//Magic happens
	{
		dude = GameObject.FindObjectOfType<Dude>();
		// Only the tags "front_tire" and "rear_tire" take part in the switches below.
		currentTire = tag;
		// RayCast is found by its name string, so renaming it stops the air checks silently.
		InvokeRepeating ("RayCast", 0, 0.2f);

	}
	
	void Update()
	{
		rearAirTime += Time.deltaTime;
		frontAirTime += Time.deltaTime;
	}
	
	
	void OnCollisionEnter2D(Collision2D coll)									//Basic logic when tire hits terrain
	{

		if(coll.gameObject.CompareTag("terrain")
		   || coll.gameObject.CompareTag("board")){
			
			// Head and StatsCounter only react once IsRunning is set here.
			GameManager.IsRunning = true;												//Start the game
		
			CarInfo.isAir = false;
		dude.Land();


		switch(currentTire)														//Switch depending on front or rearwheel disabling the dude or wheel to do things
		{ 
		case "front_tire":
			frontAirTime = 0;
			CarInfo.isWheeling = false;
			CarInfo.isFrontAir = false;
			break;
				
		case "rear_tire":
			rearAirTime = 0;
			CarInfo.isRearWheeling = false;
			CarInfo.isRearAir = false;
			break;
		} 

	}
	}

	void RayCast()
	{
		int layerMask = LayerMask.GetMask("Default",
		                                  "TransparentFx",
		                                  "Ignore Raycast",
		                                  "Water",
		                                  "UI",
		                                  "Magnet",
		                                  "Wheel",
		                                  "Frame",
		                                  "Head",
		                                  "NewDude",
		                                  "Scroll",
		                                  "AiWheel",
		                                  "AiFrame",
		                                  "AiHead",
		                                  "Token",
		                                  "PickupBasket",
		                                  "BackCounterArea",
		                                  "Sacks",
		                                  "MovingObstacles",
		                                  "Terrain");
		// Inverting the mask makes the ray hit only colliders on layers outside this list.
		layerMask = ~layerMask;
		RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up, Mathf.Infinity, layerMask);
		
		if(hit.collider != null)
		{
			// A wheel counts as airborne once the ground is more than one unit below and its timer
			// has passed 0.01 seconds; only a collision clears the flag again.
			float distance = Vector2.Distance(hit.point, transform.position);
			switch(currentTire)
			{
			case "front_tire":
				if(distance > 1 && frontAirTime > 0.01f)
					CarInfo.isFrontAir = true;
				break;
				
			case "rear_tire":
				if(distance > 1 && rearAirTime > 0.01f)
					CarInfo.isRearAir = true;
				break;
			}
			
			// For example, front in the air with rear grounded sets isWheeling; these flags are
			// cleared on collision, not here.
			if(CarInfo.isFrontAir && !CarInfo.isRearAir)
				CarInfo.isWheeling = true;
			else if(!CarInfo.isFrontAir && CarInfo.isRearAir)
				CarInfo.isRearWheeling = true;
		}
	}
}
