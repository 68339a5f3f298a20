/*
 * Drives the level radar, whose icons map progress along RalvarexGenerator.Length onto local x
 * from -2 to 2. Boss battles track the player and boss icons. Ordinary levels light a torch once
 * the player icon passes -1.25 and kill the player by explosion when the torch catches up. Endless
 * levels show a trip meter, spawn queued RadarRecord markers one at a time, and let TranslateTorch
 * push the torch back or hold it. Other scripts reach this class through the lazily found
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Enums;

public class RadarScript : MonoBehaviour {

	public GameObject PlayerIcon;
	public GameObject BossIcon;
	public GameObject TorchIcon;
	public GameObject FinishIcon;
	public GameObject RecordIconSpawnpoint;
	public GameObject EndlessRadarRecord;
	public Transform Fuse;
	public TextMesh TripMeter;

	/// <summary>
	/// Counts record markers that have been spawned and not yet removed. RadarRecord decrements it,
	/// and both scripts use count/10 as a z offset.
	/// </summary>
	public int numberOfMovingRecords;

	/// <summary>
	/// Set when a marker spawns and cleared by that marker when it starts moving, so at most one
	/// marker waits at the spawn point.
	/// </summary>
	public bool nextFaceIsWaitingToMove;

	private Car carController;
	private AiCar bossController;
	private Vector3 torchFullScale;
	private Vector3 torchHalfScale;
	private float fuseInitialXScale;
	private float torchInitialXLocation;
	/// <summary>
	/// Seconds of torch reversal left, capped at 5. The wait timer below is capped at 8.
	/// </summary>
	private float flameReverseTimer;
	private float flameWaitTimer;
	private float flameForwardSpeed;
	private float flameReverseSpeed;
	private static RadarScript _instance;
	public static RadarScript instance
	{
		get
		{
			// The result is cached after the first successful scene search. While no RadarScript
			// exists, each access searches again and returns null.
			if(_instance==null)
			{
				_instance=FindObjectOfType<RadarScript>();
			}
			
			return _instance;
		}
	}

	private List<FacebookFace> playerProfiles=new List<FacebookFace>();

	// Use this for initialization
	void Start ()
	{
		try
		{
			carController=GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
		}
		catch(System.Exception e)
		{
			Debug.Log("couldn't find player object: "+e.Message);
		}

		bossController=FindObjectOfType<AiCar>();

		torchFullScale=TorchIcon.transform.localScale;
		// Half scale is the size the torch shrinks toward while reversing. The initial fuse scale
		// and torch x are restored by ResetFlameBackToStart.
		torchHalfScale=TorchIcon.transform.localScale/2;
		fuseInitialXScale=Fuse.localScale.x;
		torchInitialXLocation=TorchIcon.transform.position.x;

		if(GameInfo.EndlessLevel)
		{
			TripMeter.gameObject.SetActive(true);

			FinishIcon.gameObject.SetActive(false);
			// Endless levels have no finish, so the player icon stays at the radar's centre and
			// the torch moves against it at speeds set by the generator.
			PlayerIcon.transform.localPosition=new Vector2(0,PlayerIcon.transform.localPosition.y);

			flameForwardSpeed=RalvarexGenerator.instance.FlameForwardSpeed;
			flameReverseSpeed=RalvarexGenerator.instance.FlameReverseSpeed;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The Length check keeps the x / Length ratios below from dividing by zero.
		if(!GameManager.IsPaused && !GameManager.IsDead && RalvarexGenerator.Length!=0)
		{	
			if(GameInfo.BossBattle)
			{
				// A car halfway along the level gives Lerp(-2, 2, 0.5) = 0. Lerp clamps, so the
				// icon stops at either end.
				PlayerIcon.transform.localPosition=new Vector2(Mathf.Lerp(-2,2,carController.transform.position.x/RalvarexGenerator.Length),PlayerIcon.transform.localPosition.y);

				// The boss may not exist yet, so the search repeats each frame. Once it is found,
				// the boss icon takes the torch icon's place.
				if(bossController==null)
				{
					bossController=FindObjectOfType<AiCar>();
				}
				else
				{
					if(!BossIcon.activeSelf)
					{
						BossIcon.SetActive(true);
						TorchIcon.SetActive(false);
					}
					
					BossIcon.transform.localPosition=new Vector2(Mathf.Lerp(-2,2,bossController.transform.position.x/RalvarexGenerator.Length),BossIcon.transform.localPosition.y);
				}
			}
			else if(GameInfo.EndlessLevel)
			{
				EndlessLevelsStuff();
			}
			else
			{
				PlayerIcon.transform.localPosition=new Vector2(Mathf.Lerp(-2,2,carController.transform.position.x/RalvarexGenerator.Length),PlayerIcon.transform.localPosition.y);
				
				if(!GameInfo.Tutorial && !GameManager.DynamiteRunning)
				{
					// Radar x -1.25 is 18.75% of the level length; on a 1000-unit level the car
					// must pass x 187.5.
					if(PlayerIcon.transform.localPosition.x>-1.25f)
					{
						GameManager.DynamiteRunning=true;
						TorchIcon.SetActive(true);
					}
				}
				
				if(GameManager.DynamiteRunning && !GameManager.IsDead)
				{
					// Torch speed falls as level length grows. The fuse shrinks by 0.08 of the
					// torch's movement each frame.
					TorchIcon.transform.Translate(Vector2.right*Time.deltaTime*(65f/RalvarexGenerator.Length));
					
					if(Fuse.localScale.x>0)
					{
						Fuse.localScale=new Vector3(Fuse.localScale.x-Time.deltaTime*(65f/RalvarexGenerator.Length)*0.08f,Fuse.localScale.y,Fuse.localScale.z);
					}
					// The player dies once the torch is within 0.16 radar units of the player icon
					// or past it.
					if(TorchIcon.transform.localPosition.x+0.16f >PlayerIcon.transform.localPosition.x && !GameManager.IsDead)
					{
						Dude.instance.Die(DeathType.Explode);
					}
				}
			}
		}
	}

	public void DecreaseMovingRecords()
	{
		numberOfMovingRecords--;
	}

	public void IncreaseMovingRecords()
	{
		numberOfMovingRecords++;
	}

	/// <summary>
	/// Copies the list, so later changes to the caller's list do not alter the queue of faces.
	/// </summary>
	public void OtaNaamat(List<FacebookFace> naamat)
	{
		playerProfiles=new List<FacebookFace>(naamat);
	}

	private void EndlessLevelsStuff()
	{
		// Distance is clamped at 0, then truncated to whole units for display.
		var dist=GameManager.CalculateDistance(Constants.LEVEL_START_OFFSET,carController.transform.position.x);

		if(dist<0)
		{
			dist=0;
		}
		TripMeter.text=((int)dist).ToString();

		if(playerProfiles.Count>0 && !nextFaceIsWaitingToMove)
		{
			// The count rises before placement, so the first marker spawns at the spawn point's z
			// plus 0.1, the second at plus 0.2, and so on.
			IncreaseMovingRecords();

			GameObject recordObject = Instantiate(EndlessRadarRecord) as GameObject;
			recordObject.transform.parent=transform;
			recordObject.transform.position=new Vector3(RecordIconSpawnpoint.transform.position.x,RecordIconSpawnpoint.transform.position.y,RecordIconSpawnpoint.transform.position.z+(numberOfMovingRecords/10f));
			
			RadarRecord radarRecord=recordObject.GetComponent<RadarRecord>();
			// Faces are taken from the front of the queue. Without a Facebook login the marker is
			// flagged as the local player's, which makes it show the single-player icon.
			radarRecord.recordValue=playerProfiles[0].Score;

			if(FB.IsLoggedIn)
			{
				// The profile texture must be at least 80 by 80 pixels for this rect. The own-best
				// entry used when no scores were loaded has none.
				if(playerProfiles[0].ProfilePicture!=null)
					radarRecord.ProfilePicture.sprite=Sprite.Create(playerProfiles[0].ProfilePicture,new Rect(0,0,80,80),new Vector2(0.5f,0.5f));
			}
			else
			{
				radarRecord.localPlayer=true;
			}

			playerProfiles.RemoveAt(0);

			nextFaceIsWaitingToMove=true;
		}

		// Reversal takes precedence. While time remains, the torch backs off and the fuse regrows,
		// stopping once it passes its initial scale. The timer only runs down while the dynamite
		// runs and the player is alive.
		if(flameReverseTimer>0)
		{	
			if(GameManager.DynamiteRunning && !GameManager.IsDead)
			{
				if(Fuse.localScale.x <= fuseInitialXScale)
				{
					TorchIcon.transform.Translate(-Vector2.right*Time.deltaTime * flameReverseSpeed);
					Fuse.localScale=new Vector3(Fuse.localScale.x+Time.deltaTime*flameReverseSpeed*0.08f,Fuse.localScale.y,Fuse.localScale.z);
				}

				if(TorchIcon.transform.localScale.x > torchHalfScale.x)
				{
					// Lerp with deltaTime closes about that fraction of the remaining gap each
					// frame, so the torch shrinks smoothly toward half size.
					TorchIcon.transform.localScale=new Vector3(Mathf.Lerp(TorchIcon.transform.localScale.x,torchHalfScale.x,Time.deltaTime),Mathf.Lerp(TorchIcon.transform.localScale.y,torchHalfScale.y,Time.deltaTime),TorchIcon.transform.localScale.z);
				}

				flameReverseTimer-=Time.deltaTime;
			}
		}
		else
		{
			// After reversal the torch holds still until the wait timer runs out.
			if(flameWaitTimer>0)
			{
				flameWaitTimer-=Time.deltaTime;
			}
			else
			{
				//Go forward
				if(TorchIcon.transform.localScale.x < torchFullScale.x)
				{
					TorchIcon.transform.localScale=new Vector3(Mathf.Lerp(TorchIcon.transform.localScale.x,torchFullScale.x,Time.deltaTime),Mathf.Lerp(TorchIcon.transform.localScale.y,torchFullScale.y,Time.deltaTime),TorchIcon.transform.localScale.z);
				}

				if(!GameManager.DynamiteRunning)
				{
					// Here the fuse is lit when the car's world x passes 100, not by the icon's
					// radar position.
					if(carController.transform.position.x>100)
					{
						GameManager.DynamiteRunning=true;
						TorchIcon.SetActive(true);
					}
				}

				if(GameManager.DynamiteRunning && !GameManager.IsDead)
				{
					TorchIcon.transform.Translate(Vector2.right*Time.deltaTime * flameForwardSpeed);
					
					if(Fuse.localScale.x>0)
					{
						Fuse.localScale=new Vector3(Fuse.localScale.x-Time.deltaTime*flameForwardSpeed*0.08f,Fuse.localScale.y,Fuse.localScale.z);
					}
					if(TorchIcon.transform.localPosition.x+0.16f >PlayerIcon.transform.localPosition.x && !GameManager.IsDead)
					{
						Dude.instance.Die(DeathType.Explode);

					}
				}
			}
		}
	}

	public void increaseFlameBackwardTimer(float seconds)
	{
		flameReverseTimer+=seconds;

		// For example, 4 seconds left plus 3 more gives 5, not 7.
		if(flameReverseTimer > 5)
		{
			flameReverseTimer=5;
		}
	}	
	
	public void increaseFlameWaitTimer(float seconds)
	{
		flameWaitTimer+=seconds;

		if(flameWaitTimer > 8)
		{
			flameWaitTimer=8;
		}

	}

	public void TranslateTorch(float backwardTime, float waitTime)
	{
		// Requests are dropped while the dynamite is not running or the player is dead, so none
		// build up before the fuse is lit.
		if(GameManager.DynamiteRunning && !GameManager.IsDead)
		{
			increaseFlameBackwardTimer(backwardTime);
			increaseFlameWaitTimer(waitTime);
		}
	}

	public void ResetFlameBackToStart()
	{
		// Only fuse length and torch x are restored; the timers and torch scale keep their values.
		Fuse.localScale=new Vector3(fuseInitialXScale,Fuse.localScale.y,Fuse.localScale.z);
		TorchIcon.transform.position=new Vector3(torchInitialXLocation,TorchIcon.transform.position.y,TorchIcon.transform.position.z);
	}
}
