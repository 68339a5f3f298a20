using UnityEngine;

public class StatsCounter : MonoBehaviour 
{
	private const int SPIN_SCORE = 500;

	private static StatsCounter _instance;
	public static StatsCounter instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType<StatsCounter>();
			}
			
			return _instance;
		}
	}
	
	private Transform myTransform;
	private Enums.Direction torqueDirection;
	
	private TextMesh levelText;
	
	private float spin, checkInterval;
	private float airTime;
	private float airMultiplier = 1.0f;
	private Stats stats;

	private bool airTimerEnabled;
	private bool jumpFailed;
	
	private float startAngle;
	private float angleCounter;
	private float startTime;

	
	private float flipCounter;
	
	private float startPosition;
	private float lastPosition;
	
	public static bool Scoring;

	private int airScore;
	private int spinScore;
	private int wheelieScore;

	
	private Vector2 lastForward;
	
	void Start ()
	{
		stats = PlayerProgression.Stats;
		myTransform = transform;
		startPosition = myTransform.position.x;
		lastPosition = startPosition;
		lastForward = myTransform.right;
		InvokeRepeating ("UpdateAchievementsInvoke", 0f, 1f);
		
	}

	
	void Update () 
	{
		if(GameManager.IsRunning)
		{
			stats.OverallGametime += Time.deltaTime;
			
			if (!CarInfo.isAir) 
			{
				checkInterval += Time.deltaTime;
			}
			else
			{
				checkInterval = 0;
			}
			
			Vector2 newForward = myTransform.right;

			// Vector3.Angle is unsigned, so the cross product's z gives the direction. Changes of
			// 0.01 degrees or less keep the old reference, so slow turns still add up.
			float angleChange = Vector3.Angle(newForward,lastForward);
			
			if( angleChange > 0.010f )
			{
				
				if( Vector3.Cross( newForward , lastForward).z < 0)
				{
					angleChange = -angleChange;
				}
				spin += angleChange;
				lastForward = newForward;
			}
			
			if (Mathf.Abs(spin) > 270) 
			{
				if(spin > 0)
				{
					stats.FrontFlips++;
					if(GameInfo.EndlessLevel)
						EndlessManager.instance.PlayerTricks(0);
				}
				else
				{
					stats.BackFlips++;
					if(GameInfo.EndlessLevel)
						EndlessManager.instance.PlayerTricks(1);
				}
				
				spinScore+=SPIN_SCORE;
				GameEvents.instance.SpinScoreTrigger(true);
				GameEvents.instance.SpinScoreTrigger(spinScore);
				// Spin restarts 90 degrees back from zero, so another flip in the same direction
				// needs a full 360 degrees more.
				spin = spin > 0 ? -90 : 90;
			   	Scoring = true;
			}
			
			if (!airTimerEnabled) {														//Check if the jump is valid
				if(CarInfo.isAir 														//Must be in the air
				   && CarInfo.airTime > 0.75f											//Must be in the air for some time
				   && GameManager.IsRunning											//Must be running
				   && !GameManager.IsPaused											//Must not be paused
				   && !GameManager.IsDead)												//Must not be dead	
				{	
					if(Car.instance.transform.rigidbody2D.velocity.magnitude > 1)					//Extra highspeed check to make sure the stats are valid
					{
						//has just become air
						Scoring = true;
						airTimerEnabled = true;
						startTime = CarInfo.airTime;
						GameEvents.instance.AirScoreTrigger(true);
						// Air score is 100 times the multiplier, which grows by one each half
						// second: 100, 200, 300 and so on.
						airScore = (int)(100.0f * airMultiplier);
						GameEvents.instance.AirScoreTrigger(airScore);
						airMultiplier += 1.0f;		
					}
				}
			} 
			else 
			{
				if(CarInfo.isAir)																				//Scoring continues only if it is air
				{
					if(Car.instance.transform.rigidbody2D.velocity.magnitude > 1)										//Invalid velocity means that scoring is terminated
					{
						airTime += Time.deltaTime;
						if (CarInfo.airTime > startTime + 0.5f) 
						{
							// Caps the air score at 3000; the multiplier keeps growing, but the
							// score stays.
							if(airMultiplier <= 30.0f){
								airScore = (int)(100.0f * airMultiplier);
							}
							GameEvents.instance.AirScoreTrigger(airScore);
							startTime = CarInfo.airTime;
							airMultiplier += 1.0f;
						}
						
						// Returning here keeps the score from being committed while still
						// airborne.
						return;
					}
				}
				airTimerEnabled = false;																		//Calculations terminated
				spin = 0;
				startTime = 0;
				airMultiplier = 1.0f;
			}
			if(Scoring)
			{
				// A trick is committed once grounded over 0.5 s or nearly stopped.
				if(checkInterval > 0.5f || Car.instance.transform.rigidbody2D.velocity.magnitude <= 1)								//Must not have been grounded for too long and be at a reasonable speed
				{
					CheckSuccession();
				}
			}
		}
	}
	
	public void AddDeath()
	{
		stats.Deaths++;
	}
	
	
	public void AddRoadKill()
	{
		stats.RoadKills++;
	}
	

	
	
	public void FailScore()
	{

	}

	
	
	private void CheckSuccession()
	{
		if (!jumpFailed) {
			stats.AirTime += airTime;
			GameManager.UpdateExperience(airScore + spinScore + wheelieScore);
			GameManager.UpdateAchievements(stats);
			
			GameEvents.instance.AirScoreTrigger(false);
			GameEvents.instance.SpinScoreTrigger(false);
			GameEvents.instance.ScoreSuccesfull();
		} else {
			GameEvents.instance.AirScoreTrigger(false);
			GameEvents.instance.SpinScoreTrigger(false);
		}
		ResetScore();
	}
	
	private void UpdateAchievementsInvoke()
	{
		// Runs each second; 50 world units count as one metre here.
		stats.MetersTravelled += Mathf.Abs((lastPosition - myTransform.position.x) / 50f);
		GameManager.UpdateAchievements (stats);
		lastPosition = myTransform.position.x;
	}
	
	private void ResetScore()
	{
		airScore = 0;
		airTime = 0;
		spinScore = 0;
		wheelieScore = 0;
		checkInterval = 0;
		Scoring = false;
		jumpFailed = false;
	}
	
	void OnDisable()
	{
		GameInfo.MagnetEnabled = false;
		GameInfo.BallonEnabled = false;
		// Only the stretch since the last repeating update, which counted the rest.
		if (startPosition > 0) {
			stats.MetersTravelled += Mathf.Abs((lastPosition - myTransform.position.x) / 50f);
		}
		// Writes the run's stats back to player progression.
		PlayerProgression.Stats = stats;
		
	}
}
