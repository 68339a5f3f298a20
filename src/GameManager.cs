/*
 * Runs the in-level clock and time scale. Start sets the time limit from the checkpoint's FastTime
 * objective, or no limit for tutorial, boss and endless play; it also arms the boss countdown and
 * spawns the gore pool. Update advances the timers while the game runs and makes the HUD timer
 * blink near the limit. Most state is static, so other scripts read and set the flags directly.
 * The static coroutines share bulletTimer to ease Time.timeScale down, stop it, set it or raise
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager : MonoBehaviour
{
	public GameObject ObjectPool;
	public int Bunnies;
	public int RoadKills;

	#region Key properties
	static GameManager _instance;
	static bool _isDead;
	public static bool IsPaused;
	public static bool IsBossChallenge;
	public static bool IsRunning;
	public static bool DynamiteRunning;
	public static bool DamageTaken	;
	public static bool BossCountDown;
	public static bool BossFalseStart;

	public static float DescendingTimer;
	public static float AscendingTimer;
	public static float SessionTimer;
	public static float TimeLimit;

	public static int UIDescendingTimer;
	public static int UIAscendingTimer;
	public static int FailCounter;
	#endregion

	#region Private Fields
	private static float bulletTimer;
	private bool starRemoved = false;
	#endregion

	#region Properties
	/// <summary>
	/// Found lazily with FindObjectOfType and cached; it returns null, searching again each time,
	/// while no GameManager exists.
	/// </summary>
	public static GameManager instance {
		
		get {
			
			if(_instance == null) {
				_instance = FindObjectOfType<GameManager>();
			}

			return _instance;
		}
	}

	public static bool IsDead {

		get {
			return _isDead;
		} 
		
		// IsRunning is always set to the opposite of IsDead, so dying stops the timers in Update.
		set {
			_isDead = value;
			IsRunning = !value;
		}
	}
	#endregion

	#region Lifecycle Events

	// Use this for initialization
	void Start () {
		// Start resets bulletTimer to 1, matching normal time, so TimeSlower starts easing down
		// from full speed.
		bulletTimer = 1f;

		if (GameInfo.Tutorial == false && GameInfo.BossBattle == false && GameInfo.EndlessLevel == false) {
			// First throws if the checkpoint has no FastTime objective; its Requirement becomes
			// both the countdown and the limit.
			DescendingTimer = GameInfo.CurrentCheckpointData.Objectives.OfType<FastTime>().First().Requirement;
			TimeLimit = DescendingTimer;
		} else {
			// With float.MaxValue, the limit minus 10 or 5 still equals MaxValue, so none of
			// Update's colour windows is ever entered.
			TimeLimit = float.MaxValue;
		}

		UIDescendingTimer = (int) DescendingTimer;
		UIManagerGame.instance.UpdateTimer(0);
		UIDescendingTimer --;
		
		AscendingTimer = 0f;
		UIAscendingTimer = (int) AscendingTimer;

		SessionTimer = 0.0f;
		DamageTaken = false;

		if (GameInfo.BossBattle == true) {
			IsPaused = true;
			BossCountDown = true;
			BossFalseStart = false;
			// IsPaused is already set, so the level waits one second before StartCountdown begins
			// the visible countdown.
			Invoke("StartCountdown", 1);
		}

		if (GameInfo.GoreEnabled == true && GameInfo.Tutorial == false) {
			RoadKills = 0;
			Bunnies = 0;
			Instantiate(ObjectPool);
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsPaused == false && IsDead == false && IsRunning == true) {
			SessionTimer += Time.deltaTime;
			DescendingTimer -= Time.deltaTime;
			AscendingTimer += Time.deltaTime;
		}

		if( starRemoved == false && DescendingTimer < 0 ) {
			starRemoved = true;
		}

		// Once UIAscendingTimer is floored to the elapsed seconds this holds every frame, and the
		// fraction past the whole second sets the colour. With TimeLimit 60, the timer blinks once
		// a second between 50 and 55 and twice a second between 55 and 60, then stays red after
		// 60.
		if (AscendingTimer >= UIAscendingTimer) {
			UIManagerGame.instance.UpdateTimer(UIAscendingTimer);
			UIAscendingTimer = (int) AscendingTimer;
			if ( AscendingTimer > TimeLimit - 10 && AscendingTimer <= TimeLimit - 5)
			{
				if(AscendingTimer - UIAscendingTimer > 0.5f) UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_WHITE);
				else UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED);
			}
			else if( AscendingTimer > TimeLimit - 5 && AscendingTimer <= TimeLimit)
			{
				float counter = AscendingTimer - UIAscendingTimer;

				if(counter <= 0.25f) { UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED); }
				else if (counter > 0.25f && counter <= 0.5f) { UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_WHITE);}
				else if (counter > 0.5f && counter <= 0.75f) { UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED); }
				else { UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_WHITE); }

			}
			else if (AscendingTimer > TimeLimit )
			{
				UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED);
			}
		}
	}
	#endregion

	public static void UpdateExperience( int value ) {
		PlayerProgression.Experience += value;

		// Only one level is gained per call, and only when Experience strictly exceeds the need:
		// 90 plus 20 against 100 leaves 10 and adds a level.
		if( PlayerProgression.Experience > GameInfo.ExpNeededForNextLevel ) {
			PlayerProgression.Experience -= GameInfo.ExpNeededForNextLevel;
			PlayerProgression.Level++;
		}
	}

	public static void UpdateAchievements( Stats stats ) {
		Achievement achievement = AchievementManager.IsCompleted(stats);
		if(achievement != null) {
			UIManagerGame.instance.ShowNotification(achievement);
		}
	}

	void UpdateFrontFlips () {
		
	}

	/// <summary>
	/// With the defaults it shows 3, then 2, 1 and 0 as each second passes, because the final step
	/// fires on the frame the timer reaches zero. It then unpauses.
	/// </summary>
	public static IEnumerator StartBossCountDown( float countdownTimer = 3f, float step = 1f ) {
		//START CONTDOWN
		bool soundPlayed = false;
		IsPaused = true;
		float nextCountDown = countdownTimer - step;
		int clock = (int) countdownTimer;

		GameEvents.instance.ToggleCountdown((int) countdownTimer);

		while (countdownTimer > 0) {
			countdownTimer -= Time.deltaTime;

			if(countdownTimer <= nextCountDown){
				clock-- ;
				nextCountDown -= step;
				
				GameEvents.instance.ToggleCountdown(clock);

			}
			
			//FAKE START CHECK
			if( countdownTimer < (3 - 1.2f) && GameInfo.CurrentEpisode == 4 ){
				BossFalseStart = true;
				if (soundPlayed == false){
					if(Random.Range(0, 2) > 0.5f)
						GameSoundManager.instance.PlayYouSuckl();
					else
						GameSoundManager.instance.PlayLaceIsOn();
					soundPlayed = true;
					}
			}
			
			yield return null;
		}
		
		IsPaused = false;
		BossCountDown = false;
	}

	/// <summary>
	/// Unscaled time is used because timeScale itself is shrinking. From 1 with multiplier 2, time
	/// reaches a stop in about half a real second.
	/// </summary>
	public static IEnumerator TimeSlower(float minimum = 0f, float multiplier = 2f) {

		while (bulletTimer > minimum && bulletTimer > 0) {
			bulletTimer -= Time.unscaledDeltaTime * multiplier;
			
			if(bulletTimer > 0)
				Time.timeScale = bulletTimer;
			else
				Time.timeScale = 0;
			
			yield return null;
		}
		
		bulletTimer = minimum;
		
	}

	public static IEnumerator TimeStop() {

		Debug.Log("TimeStop");

		Time.timeScale = 0;
		bulletTimer = 0;

		yield return null;
		
	}

	public static IEnumerator SetTime(float time = 0.5f) {

		Time.timeScale = time;
		bulletTimer = time;
		yield return null;

	}

	/// <summary>
	/// ComparableRecordValue reverses this: it multiplies by the same divider, adds the level start
	/// offset and subtracts the caller's offset.
	/// </summary>
	public static float CalculateDistance(float startPosition, float currentPosition) {

		return ((currentPosition - startPosition) / Constants.DISTANCE_DIVIDER);

	}

	public static float ComparableRecordValue(float readableRecordValue, float offset) {

		float coeficiente = readableRecordValue * Constants.DISTANCE_DIVIDER + Constants.LEVEL_START_OFFSET;
		coeficiente -= offset;

		return coeficiente;

	}
	
	
	/// <summary>
	/// Raises timeScale by one per real second from wherever bulletTimer was left, capping both at
	/// maximum.
	/// </summary>
	public static IEnumerator TimeFastener(float maximum = 1f) {

		while (bulletTimer < maximum) {
			bulletTimer += Time.unscaledDeltaTime;
			
			if(bulletTimer < maximum)
				Time.timeScale = bulletTimer;
			else
				Time.timeScale = maximum;
			
			yield return null;
		}
		
		bulletTimer = maximum;
		
	}

	private void StartCountdown() {
		StartCoroutine(StartBossCountDown());
	}

	void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus == false) Debug.Log("Away from game");
		else Debug.Log("Back to Game");
	}
}
