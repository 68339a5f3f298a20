/*
 * Runs the endless mode around the player's car. Start attaches water particle effects to the car,
 * spawns optional pickups, and builds playerProfiles, a queue of scores to chase: the backend's
 * top scores when FB.IsLoggedIn is true, otherwise the saved personal best. Update checks the car
 * against comparableRecordValue, which is derived from the head of that queue; when the car passes
 * it, Update shows a record sign and moves to the next entry. On the first frame of death, Update
 * hands the distance to CheckResult, which saves and sends a new best. Other scripts call
 * PlayerTricks, waterDrippingParticlePlay and moveBumpyRoadsign to trigger effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EndlessManager : MonoBehaviour {
	public GameObject EndlessRecordSign;
	public GameObject FacebookFriendPrefab;
	public GameObject ClownJuice;
	public GameObject CollectableGem;
	public GameObject WaterDripping;
	public GameObject SmallWaterSplash;
	public GameObject NewRecordStar;
	public GameObject BumpyRoadSignPrefab;
	public GameObject Explosive;
	GameObject				BumpyRoadsignGO;
	List<FacebookFace>		playerProfiles = new List<FacebookFace>();
	GameObject				waterDripping;
	GameObject				smallWaterSplash;
	ParticleSystem			waterDrippingParticle;
	ParticleSystem			smallWaterSplashParticle;
	Car						carController;
	bool					playerDead;
	bool					headWind;
	int						listIndex;
	float					comparableRecordValue;

	List<Backend.EndlessScore> endlessScores;
	private static EndlessManager _instance;
	public static EndlessManager instance {
		get {
			if (_instance == null) {
				// The scene lookup is cached. If no EndlessManager exists, the cache stays null
				// and the lookup repeats on the next access.
				_instance = FindObjectOfType (typeof(EndlessManager)) as EndlessManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Holds the last positive distance passed to CheckResult, whether or not it beat the saved
	/// best.
	/// </summary>
	private float _result;
	public float Result {
		set { _result = value; }
		get { return _result; }
	}

	void Start () {
		// Both effect objects are parented to the car, so later Play calls show them wherever the
		// car is.
		waterDripping = Instantiate(WaterDripping, Car.instance.transform.position, WaterDripping.transform.rotation) as GameObject;
		waterDripping.transform.parent = Car.instance.transform;
		waterDrippingParticle = waterDripping.GetComponent<ParticleSystem>();
		smallWaterSplash = Instantiate(SmallWaterSplash, Car.instance.transform.position, SmallWaterSplash.transform.rotation) as GameObject;
		smallWaterSplash.transform.parent = Car.instance.transform;
		smallWaterSplashParticle = smallWaterSplash.GetComponent<ParticleSystem>();
		// If no object is tagged Player, GetComponent on the null result throws. The exception is
		// only logged, and carController stays null.
		try{
			carController = GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
		}catch(Exception e){
			Debug.Log("couldn't find player object: " + e.Message);
		}
		if(RalvarexGenerator.instance.SpawnClownjuice)
			Instantiate(ClownJuice);
		
		if(RalvarexGenerator.instance.SpawnGem)
			Instantiate(CollectableGem);
		
		if (FB.IsLoggedIn) {
			endlessScores = Backend.instance.GetTopEndlessScores (GameInfo.CurrentEpisode);
			// After the reversal, the entry that was last in the returned list becomes
			// playerProfiles[0], which is the only entry Update ever checks.
			endlessScores.Reverse();
			foreach(Backend.EndlessScore score in endlessScores){
				playerProfiles.Add (new FacebookFace { Name = score.user.name, ProfilePicture = score.user.picture,  
					Score = score.user.gameData.Get <float> (Backend.EncodeEndless (GameInfo.CurrentEpisode))});
			}
		}
		// The fallback entry has only a score. It has no name or picture.
		if(playerProfiles.Count == 0){
			float personalBest = GameInfo.CurrentEpisodeData.EndlessScore;
			if( personalBest > 0){
				playerProfiles.Add (new FacebookFace { Score = personalBest});
			}
		}

			if (playerProfiles.Count > 0) {
				RadarScript.instance.OtaNaamat (playerProfiles);
				comparableRecordValue = GameManager.ComparableRecordValue(playerProfiles[0].Score, 200f);
			}
	}

	void Update(){
		if (playerProfiles.Count > 0) {
			// Each queue head fires once. When the car's x passes the threshold, a sign is spawned
			// if the score is above 20, and then the entry is removed. A score of 15 is dropped
			// silently, and the next entry's threshold is computed straight away.
			if (carController.transform.position.x > comparableRecordValue) {
				if(playerProfiles[0].Score > 20f){
					GameObject signObject = Instantiate(EndlessRecordSign) as GameObject;
					EndlessRecordSign recordSign = signObject.GetComponent<EndlessRecordSign>();
					recordSign.recordValue = playerProfiles[0].Score;
					if(FB.IsLoggedIn){
						// The own-best entry used when no scores were loaded has no picture.
						if(playerProfiles[0].ProfilePicture != null)
							recordSign.ProfilePicture.sprite = Sprite.Create(playerProfiles[0].ProfilePicture, new Rect(0, 0, 80, 80),new Vector2(0.5f, 0.5f), 32f);
						recordSign.PlayerName.text = playerProfiles[0].Name;
					}
				}
				playerProfiles.RemoveAt (0);
				if(playerProfiles.Count > 0)
					comparableRecordValue = GameManager.ComparableRecordValue(playerProfiles[0].Score, 200f);
			}
		}
		
		// playerDead latches, so CheckResult runs once per death even though IsDead stays true on
		// later frames.
		if (GameManager.IsDead && !playerDead) {
			playerDead = true;

			CheckResult(GameManager.CalculateDistance(Constants.LEVEL_START_OFFSET, carController.transform.position.x));
		}
	}
	
	/// <summary>
	/// Trick numbers 0 and 1 both play the same splash sound, particles and radar timer increases.
	/// Any other number does nothing.
	/// </summary>
	public void PlayerTricks (int trickNumber){
		switch (trickNumber) {
		case 0:
			GameSoundManager.instance.PlayWaterSplash();
			waterDrippingParticle.Play();
			smallWaterSplashParticle.Play();
			RadarScript.instance.increaseFlameBackwardTimer(1);
			RadarScript.instance.increaseFlameWaitTimer(1);
			break;
		case 1:
			GameSoundManager.instance.PlayWaterSplash();
			waterDrippingParticle.Play();
			smallWaterSplashParticle.Play();
			RadarScript.instance.increaseFlameBackwardTimer(1);
			RadarScript.instance.increaseFlameWaitTimer(1);
			break;
		}
	}

	public void CheckResult(float carCurrentXPos)
	{
			// A zero or negative distance is ignored entirely. For a positive one, analytics are
			// logged first. Only a distance above the stored best, for example 180 against 150, is
			// saved, sent and marked with the star.
			if (carCurrentXPos > 0) {
				float previousScore = GameInfo.CurrentEpisodeData.EndlessScore;
				AnalyticsServices.Instance.CustomEvent ("endless", 
				                                        new Dictionary <string, object>
				                                        {
					{ "clown_hills", carCurrentXPos }
				});

				if (previousScore < carCurrentXPos) {

					GameInfo.CurrentEpisodeData.EndlessScore = carCurrentXPos;
					SendScore ();
					if(!NewRecordStar.activeSelf)
						NewRecordStar.SetActive(true);
				}
				Result = carCurrentXPos;
			}
	}
	
	void SendScore()
	{
		// The score is sent only while Parse has a current user. Otherwise the new best stays
		// local.
		if(Parse.ParseUser.CurrentUser != null){
			Backend.instance.PlayerEndlessed (false);
		}
	}

	public void waterDrippingParticlePlay()
	{
		instance.waterDrippingParticle.Play ();
	}

	public void moveBumpyRoadsign()
	{
		// The sign is spawned 280 units ahead of the car at the car's height. SpawnAboveRoad then
		// handles its final placement.
		BumpyRoadsignGO = Instantiate (BumpyRoadSignPrefab) as GameObject;
		BumpyRoadsignGO.transform.position = new Vector2(Car.instance.transform.position.x + 280, Car.instance.transform.position.y);
		BumpyRoadsignGO.GetComponent<SpawnAboveRoad>().MoveRoadsign();
	}
}
