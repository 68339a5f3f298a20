/*
 * Acts as the in-game event hub: it handles HUD and pause-menu buttons, score popups, boosts and
 * springs, revives, and the finishing of levels and episodes. Most state is static and shared
 * through GameInfo, GameManager and PlayerProgression, so these methods mainly flip that state and
 * then call the UI, sound and camera singletons. Scene changes go through two steps: the curtain
 * is toggled first, then LoadMenu or Restart is scheduled with Invoke about 0.75 s later. A revive
 * uses the same kind of delay: ReSpawn freezes the car at a recomputed point, and ReleaseCarReset
 * restores physics 0.5 s later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Parse;
using UnityEngine.Advertisements;

public class GameEvents : MonoBehaviour {
	#region Singleton
	private static GameEvents _instance;
	/// <summary>
	/// Lazily looks up the scene's GameEvents the first time it is read and caches it; it stays
	/// null while no such component exists in the scene.
	/// </summary>
	public static GameEvents instance {	
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(GameEvents)) as GameEvents;
			}
			return _instance;	
		}
	}
	#endregion
	
	#region PublicVariables
	public static bool IsDragging { get; set; }
	public static bool IsScrolling { get; set; }

	public static Vector3 MouseWP;
	public static Vector3 OldMouseWP;

	public bool BackButtonDisabled { get; set; }
	public bool GUIButtonsDisabled { get; set; }

	/// <summary>
	/// Raw position stored by the setter; the getter never returns it directly but snaps it back to
	/// a terrain block boundary.
	/// </summary>
	private Vector3 _pointOfDeath;
	/// <summary>
	/// Walks BlockTypes in order, adding up their widths, and stops at the first block whose
	/// running end reaches the death x; Safety is the end of the blocks before it. Example: widths
	/// 100, 100, 100 and death x 250 give Safety 200. A ray cast upward from (Safety, 0) then uses
	/// the first hit whose name contains "Terrain", and the point sits 20 units above that hit. If
	/// nothing matches, the result is Vector3.zero.
	/// </summary>
	public Vector3 PointOfDeath {
		get {
			GameObject levelGenerator = FindObjectOfType<RalvarexGenerator>().gameObject;
			TerrainBlock[] terrainBlocks = levelGenerator.GetComponent<RalvarexGenerator>().BlockTypes;

			float ToMeasure = 0f;
			float Safety = 0f;

			foreach(TerrainBlock tb in terrainBlocks){
				ToMeasure += tb.GetComponent<TerrainEditor2D>().Width;

				if(ToMeasure >= _pointOfDeath.x){
					break;
				}

				Safety = ToMeasure;
			}

			Vector3 correctedPoP = Vector3.zero;
			RaycastHit2D[] hits;

			hits = Physics2D.RaycastAll(new Vector2(Safety,0),Vector3.up,1000);

			for(int i=0;i<hits.Length;i++){
				if(hits[i].transform.name.Contains("Terrain")){
					correctedPoP = new Vector3(Safety,(hits[i].point.y + 20),_pointOfDeath.z);
					break;
				}
			}

			return correctedPoP;
		}
		set {
			_pointOfDeath = value;
		}
	}

	private Collider2D onPressCollider;
	private Collider2D onReleaseCollider;
	private GameObject _pressedButton;
	public GameObject PressedButton {
		get { return _pressedButton; }
		set { _pressedButton = value; }
	}
	#endregion
	#region UnityMethods
	/// <summary>
	/// Both flags start set, so Escape and the GUI buttons are ignored until other code clears
	/// them.
	/// </summary>
	void Awake() {
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;
	}
	
	/// <summary>
	/// Escape is read only while the back button is enabled: it resumes from Pause, pauses from
	/// Game, and exits to the menu from every other window. The F, W and O keys are read whatever
	/// the flags say.
	/// </summary>
	void Update() {
		if(!BackButtonDisabled){
			if(Input.GetKeyUp(KeyCode.Escape)){
				switch(GameInfo.CurrentWindow) {
				case Enums.Window.Pause:
					OnResumeButtonClick();
					break;
				case Enums.Window.Game:
					OnPauseButtonClick();
					break;
				case Enums.Window.Dead:
					OnExitButtonClick();
					break;
				case Enums.Window.Victory:
					OnExitButtonClick();
					break;
				case Enums.Window.OutOfFuel:
					OnExitButtonClick();
					break;
				default:
					OnExitButtonClick();
					break;
				}
			}
		}
		if(Input.GetKeyUp(KeyCode.F)){			
			FinishLevel(FindObjectOfType<Car>().transform);
		} 
		if(Input.GetKeyUp(KeyCode.W)){
			OnBossVictory();
		}
		// Respawns without any credit cost, but only when FarEnoughToRevive allows it.
		if(Input.GetKeyUp(KeyCode.O) && FarEnoughToRevive()){
			ReSpawn();
		}
	}
	#endregion
	#region PublicFunctions
	#region Common
	/// <summary>
	/// Zeroes the car's motion and makes it kinematic so it stays where it is placed;
	/// ReleaseCarReset turns physics back on 0.5 s later. Reading PointOfDeath here recomputes the
	/// snapped terrain position at this moment.
	/// </summary>
	void ReSpawn () {
		Transform TargetTransform = Car.instance.transform;
		Rigidbody2D TargetRigidBody = Car.instance.rigidbody2D;

		TargetRigidBody.velocity = Vector2.zero;
		TargetRigidBody.angularVelocity = 0;
		TargetRigidBody.rotation = 0;
		TargetRigidBody.isKinematic = true;

		Invoke("ReleaseCarReset",0.5f);

		TargetTransform.position = PointOfDeath;
		TargetTransform.eulerAngles = Vector3.zero;

		RadarScript.instance.ResetFlameBackToStart();

		Dude.instance.ReviveDude();
		Car.instance.ResetPlayer();
	}

	/// <summary>
	/// Runs through Invoke from ReSpawn; it points the camera back at the car, hides the game-over
	/// notice and returns the window state to Game.
	/// </summary>
	void ReleaseCarReset () {
		SmoothCamera2D.instance.SetTarget(Car.instance.transform);
		UIManagerGame.instance.HideGameOverNotification();
		Car.instance.rigidbody2D.isKinematic = false;
		GameInfo.CurrentWindow = Enums.Window.Game;
	}

	public void PlayUISound(Enums.UISounds sound = Enums.UISounds.Default) {
		switch(sound) {
		case Enums.UISounds.Default:
			GameSoundManager.instance.PlayClick();
			break;
		case Enums.UISounds.CheckpointChing:
			GameSoundManager.instance.PlayChing();
			break;
		default:
			GameSoundManager.instance.PlayClick();
			break;
		}
	}

	/// <summary>
	/// Time.timeScale 0 freezes physics and any scaled-time Invoke until OnResumeButtonClick or an
	/// exit sets it back to 1.
	/// </summary>
	public void OnPauseButtonClick(){
		GameInfo.CurrentWindow = Enums.Window.Pause;
		GameManager.IsPaused = true;
		GameSoundManager.instance.TogglePause(true);
		GameSoundManager.instance.PlayPauseEffect();
		Time.timeScale = 0;
		
		UIManagerGame.instance.ShowPauseMenu();
	}
			
	/// <summary>
	/// Time scale is restored first because Invoke runs on scaled time, and the LoadMenu call below
	/// would never fire while paused.
	/// </summary>
	public void OnExitButtonClick(){	
		Time.timeScale = 1;
		NotificationCenter.DefaultCenter.PostNotification(this,"OnLevelCompleted");
		GameManager.IsPaused = false;
		GameManager.IsRunning = false;
		GameInfo.EndlessLevel = false;
		GameInfo.BossBattle = false;
		FindObjectOfType<Car>().rigidbody2D.isKinematic = true;
		FindObjectOfType<Head>().rigidbody2D.isKinematic = true;
		// Goes to the Tuning window when the player can afford the cheapest item for the current
		// vehicle, otherwise to the episode selector.
		if(Shop.GetCheapestPrice(GameInfo.CurrentVehicle) <= PlayerProgression.Credits) {
			GameInfo.CurrentWindow = Enums.Window.Tuning;
		} else {
			GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
		}
		CurtainPanel.instance.Toggle();
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;
		PlayerProgression.ShopTutorialCompleted = true;
		GameInfo.TutorialShop = Enums.TutorialShopState.Done;
		Invoke("LoadMenu", 0.75f);
	}
	
	/// <summary>
	/// Counts a failure, resets the sort order of every Hilight label, freezes the car, then
	/// charges fuel unless fuel is unlimited.
	/// </summary>
	public void OnRestartButtonClick(){
		GameManager.FailCounter++;
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;
		foreach(Hilight hilight in FindObjectsOfType<Hilight>()) {
			hilight.GetComponentInChildren<TextMesh>().renderer.sortingOrder = 0;
		}
		FindObjectOfType<Car>().rigidbody2D.isKinematic = true;
		if(PlayerProgression.UnlimitedFuel) {
			Time.timeScale = 1;
			CurtainPanel.instance.Toggle();
			Invoke("Restart", 0.75f);
		} else {
			// A restart needs Fuel >= its cost, EndlessFuelCost in endless mode, FuelCost otherwise.
			// Example: fuel 3 with cost 5 shows the out-of-fuel window and keeps the fuel.
			if(PlayerProgression.Fuel - (GameInfo.EndlessLevel ? GameInfo.CurrentEpisodeData.EndlessFuelCost : GameInfo.CurrentEpisodeData.FuelCost) < 0) {
				Time.timeScale = 1;
				GameInfo.CurrentWindow = Enums.Window.OutOfFuel;
				UIManagerGame.instance.OutOfFuel();
			} else {
				if(GameInfo.EndlessLevel) {
					PlayerProgression.Fuel -= GameInfo.CurrentEpisodeData.EndlessFuelCost;
				} else {
					PlayerProgression.Fuel -= GameInfo.CurrentEpisodeData.FuelCost;
				}
				Time.timeScale = 1;
				CurtainPanel.instance.Toggle();
				Invoke("Restart", 0.75f);
			}
		}
	}
	
	/// <summary>
	/// Counts exits without an ad and decides whether one is shown; paid players only ever have the
	/// counter increased. From 6 exits on, the non-skippable "noSkipAd" placement is used once at
	/// least 3 skippable ads have been shown since the last forced one, and that resets both
	/// counters. Otherwise the default placement is shown and the forced counter rises. During a
	/// boss battle or when no ad is ready, the counter just keeps climbing, so the next exit tries
	/// again. Every branch saves progress and loads PreloaderScene.
	/// </summary>
	void LoadMenu() {
		if(PlayerProgression.TimesPlayedWithoutAd >= 6 && !PlayerProgression.Paid) {
			if(PlayerProgression.TimesPlayedWithoutForcedAd >= 3) {
				if(!GameInfo.BossBattle && Advertisement.isReady("noSkipAd") && !PlayerProgression.Paid) {
					Advertisement.Show("noSkipAd", new ShowOptions {
						resultCallback = result => {
							return;
						}
					});
					Debug.Log("noSkipAd");
					PlayerProgression.TimesPlayedWithoutAd = 0;
					PlayerProgression.TimesPlayedWithoutForcedAd = 0;
					PlayerPrefs.SetInt("TimesPlayedWithoutAd", PlayerProgression.TimesPlayedWithoutAd);
					PlayerPrefs.SetInt("TimesPlayedWithoutForcedAd", PlayerProgression.TimesPlayedWithoutForcedAd);
					PlayerPrefs.Save();
					Time.timeScale = 1f;
					GameInfo.PreviousWindow = Enums.Window.Game;
					BellariaUtils.SavePlayerData();
					Application.LoadLevel("PreloaderScene");
				} else {
					PlayerProgression.TimesPlayedWithoutAd++;
					Time.timeScale = 1f;
					GameInfo.PreviousWindow = Enums.Window.Game;
					PlayerPrefs.SetInt("TimesPlayedWithoutAd", PlayerProgression.TimesPlayedWithoutAd);
					PlayerPrefs.Save();
					BellariaUtils.SavePlayerData();
					Application.LoadLevel("PreloaderScene");
				}
			} else {
				if(!GameInfo.BossBattle && Advertisement.isReady() && !PlayerProgression.Paid) {
					Advertisement.Show(null, new ShowOptions {
						resultCallback = result => {
							return;
						}
					});
					Debug.Log("Skip ad");
					PlayerProgression.TimesPlayedWithoutAd = 0;
					PlayerProgression.TimesPlayedWithoutForcedAd++;
					PlayerPrefs.SetInt("TimesPlayedWithoutAd", PlayerProgression.TimesPlayedWithoutAd);
					PlayerPrefs.SetInt("TimesPlayedWithoutForcedAd", PlayerProgression.TimesPlayedWithoutForcedAd);
					PlayerPrefs.Save();
					Time.timeScale = 1f;
					GameInfo.PreviousWindow = Enums.Window.Game;
					BellariaUtils.SavePlayerData();
					Application.LoadLevel("PreloaderScene");
				} else {
					PlayerProgression.TimesPlayedWithoutAd++;
					Time.timeScale = 1f;
					GameInfo.PreviousWindow = Enums.Window.Game;
					PlayerPrefs.SetInt("TimesPlayedWithoutAd", PlayerProgression.TimesPlayedWithoutAd);
					PlayerPrefs.Save();
					BellariaUtils.SavePlayerData();
					Application.LoadLevel("PreloaderScene");
				}
			}
		} else {
			PlayerProgression.TimesPlayedWithoutAd++;
			Time.timeScale = 1f;
			GameInfo.PreviousWindow = Enums.Window.Game;
			PlayerPrefs.SetInt("TimesPlayedWithoutAd", PlayerProgression.TimesPlayedWithoutAd);
			PlayerPrefs.Save();
			BellariaUtils.SavePlayerData();
			Application.LoadLevel("PreloaderScene");
		}
	}

	/// <summary>
	/// The premium credits are deducted only when the revive will actually happen, so a revive that
	/// FarEnoughToRevive refuses costs nothing.
	/// </summary>
	public void ReviceButtonClicked(ShopItem shopItem) {
		if(Shop.CanAfford(Enums.CreditType.PremiumCredits, shopItem.Price)) {
			if(FarEnoughToRevive()) {
				PlayerProgression.PremiumCredits -= shopItem.Price;
				ReSpawn();
			}
		}	
	}
	
	/// <summary>
	/// Uses the same block-width walk as the PointOfDeath getter and refuses when the snapped point
	/// is under 50 units. For example, dying inside the first block gives Safety 0 and returns
	/// false.
	/// </summary>
	bool FarEnoughToRevive() {
		GameObject levelGenerator = FindObjectOfType<RalvarexGenerator>().gameObject;
		TerrainBlock[] terrainBlocks = levelGenerator.GetComponent<RalvarexGenerator>().BlockTypes;
		
		float ToMeasure = 0f;
		float Safety = 0f;
		
		foreach(TerrainBlock tb in terrainBlocks){
			ToMeasure += tb.GetComponent<TerrainEditor2D>().Width;
			
			if(ToMeasure >= _pointOfDeath.x){
				break;
			}
			
			Safety = ToMeasure;
		}

		if(Safety < 50f) {
			return false;
		} else return true;
	}
	
	/// <summary>
	/// Runs through Invoke after the curtain closes and reloads the game scene with the window
	/// state set to Game.
	/// </summary>
	private void Restart() {
		GameInfo.CurrentWindow = Enums.Window.Game;
		BellariaUtils.SavePlayerData();
		Application.LoadLevel(Constants.GAME_SCENE);
	}

	public void OnResumeButtonClick(){		
		Time.timeScale = 1;
		// While a boss countdown is running, the game stays flagged as paused even after the menu
		// closes.
		if(!GameManager.BossCountDown) {
			GameManager.IsPaused = false;
		}
		GameInfo.CurrentWindow = Enums.Window.Game;
		GameSoundManager.instance.TogglePause(false);
		UIManagerGame.instance.HidePauseMenu();
	}
	
	public void OnSFXButtonClick() {
		GameInfo.SFXEnabled = !GameInfo.SFXEnabled;
		// The option is stored as "TRUE" or "FALSE"; the child sprite named Disabled is shown
		// while sound effects are off.
		BellariaUtils.SetOption(Constants.SFX_ENABLED, GameInfo.SFXEnabled.ToString().ToUpper());
		GameObject.Find("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.SFXEnabled;
	}
	
	public void OnMusicButtonClick() {
		GameInfo.MusicEnabled = !GameInfo.MusicEnabled;
		BellariaUtils.SetOption(Constants.MUSIC_ENABLED, GameInfo.MusicEnabled.ToString().ToUpper());
		GameObject.Find("Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.MusicEnabled;
	}
	#endregion
	
	#region ScoreEventTriggers
	public void AirScoreTrigger(bool value) {
		if(value) {
			UIManagerGame.instance.ShowAirScore();
		} else {
			UIManagerGame.instance.HideAirScore();
		}
	}
	/// <summary>
	/// Air score trigger.
	/// </summary>
	/// <param name="value">Subscore</param>
	public void AirScoreTrigger(int value) {
		// Ignored after death. The value is passed to the sound effect scaled by 0.001, so 500
		// becomes 0.5.
		if(!GameManager.IsDead) {
			UIManagerGame.instance.SetAirScore(value);
			GameSoundManager.instance.PlayAirScoreEffect(value * 0.001f);
		}
	}
	
	public void SpinScoreTrigger(bool value) {
		if(value) {
			UIManagerGame.instance.ShowSpinScore();
		} else {
			UIManagerGame.instance.HideSpinScore();
		}
	}
	/// <summary>
	/// Spin score trigger.
	/// </summary>
	/// <param name="value">Subscore</param>
	public void SpinScoreTrigger(int value) {
		if(!GameManager.IsDead) {
			UIManagerGame.instance.SetSpinScore(value);
			GameSoundManager.instance.PlayFlipScoreEffect();
		}
	}
	
	public void ScoreSuccesfull() {
		UIManagerGame.instance.UpdateExperience();
	}
	
	/// <summary>
	/// Sets the pre-level cutscene as the next scene, then closes the curtain while LoadMenu is
	/// pending.
	/// </summary>
	public void FinishTutorial() {
		GameInfo.NextScene = Enums.Scene.CutScene;
		GameInfo.CutScene = Enums.CutScene.PreScene;
		Invoke("LoadMenu", 0.75f);
		CurtainPanel.instance.Toggle();
	}
	#endregion
	
	/// <summary>
	/// Episode and checkpoint numbers are 1-based, so 1 is subtracted before indexing. A next
	/// checkpoint exists only when CurrentCheckpoint is below the count; on the last checkpoint
	/// FinishGame queues the ending cutscene instead.
	/// </summary>
	public void FinishLevel(Transform cameraTarget) {
		GameManager.FailCounter = 0;
		UIManagerGame.instance.DisableBottomUI();
		CheckpointData currentCheckpoint = null;
		CheckpointData nextCheckpoint = null;
		currentCheckpoint = PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints[GameInfo.CurrentCheckpoint-1];
		if(GameInfo.CurrentCheckpoint < PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints.Count) {
			nextCheckpoint = PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints[GameInfo.CurrentCheckpoint];
			// A BestTime of 0 counts as never finished, and only then does the last active
			// position move on to the next checkpoint.
			if(currentCheckpoint.BestTime == 0) {
				PlayerProgression.LastActiveEpisode = GameInfo.CurrentEpisode;
				PlayerProgression.LastActiveCheckpoint = GameInfo.CurrentCheckpoint + 1;
			}
		} else {
			FinishGame();
		}

		GameInfo.CurrentCheckpointData = currentCheckpoint;

		GameManager.IsPaused = true;
		bool IsNewRecord = false;
		bool IsFirstTime = true;
		int objectivesCompleted = 0;
		
		// CALCULATE COMPLETED OBJECTIVES
		CalculateObjectives(currentCheckpoint, ref objectivesCompleted);
		
		if(currentCheckpoint.BestTime == 0) {
			int level = 0;
			// Builds a level code by putting the episode, then "0", then the checkpoint together
			// as text: episode 2, checkpoint 5 gives 205, and checkpoint 12 gives 2012.
			int.TryParse(GameInfo.CurrentEpisode.ToString() + "0" + GameInfo.CurrentCheckpoint.ToString(), out level);
			AnalyticsServices.Instance.CustomEvent("finish_level_for_first_time", new Dictionary<string, object>{{ "level_number", level }});
			currentCheckpoint.BestTime = GameManager.AscendingTimer;
			IsNewRecord = true;
		} else {
			IsFirstTime = false;
			if(currentCheckpoint.BestTime > GameManager.AscendingTimer) {
				currentCheckpoint.BestTime = GameManager.AscendingTimer;
				IsNewRecord = true;
			}
		}
		// Relies on CalculateObjectives having run above: the next checkpoint unlocks once any
		// objective of this one is done.
		if(currentCheckpoint.Objectives.Any(item => item.Done == true) && nextCheckpoint != null) {
			nextCheckpoint.Unlocked = true;
		}
		SmoothCamera2D.instance.SetTarget(cameraTarget);
		GameInfo.CurrentWindow = Enums.Window.Victory;
		UIManagerGame.instance.ShowVictoryWindow(objectivesCompleted, currentCheckpoint.Objectives, IsNewRecord, IsFirstTime);
		GameSoundManager.instance.PlayFanfare(true);
		Car.instance.DisableMotors(true);
		AnalyticsServices.Instance.CustomEvent("finish_level", new Dictionary<string, object>{{ "level_number", GameInfo.CurrentCheckpoint }});
		// Progress is pushed to the backend only when a Parse user is logged in.
		if(ParseUser.CurrentUser != null) {
			Backend.instance.PlayerProgressed();
		}
		NotificationCenter.DefaultCenter.PostNotification(this,"OnLevelCompleted");
	}
	
	/// <summary>
	/// currentEpisode is the zero-based index of this episode and nextEpisode the zero-based index
	/// of the next one. Example: finishing episode 2 uses index 1 for rewards and index 2 for
	/// episode 3.
	/// </summary>
	private void OnBossVictory(){
		int currentEpisode = GameInfo.CurrentEpisode - 1;
		int nextEpisode = GameInfo.CurrentEpisode;
		Time.timeScale = 1;
		GameManager.IsPaused = false;
		GameManager.IsDead = false;
		GameManager.FailCounter = 0;
		// Rewards and the move to the next episode happen only the first time the boss is beaten.
		if(!GameInfo.CurrentEpisodeData.BossBeaten) {
			PlayerProgression.Credits += PlayerProgression.Episodes[currentEpisode].CreditsReward;
			PlayerProgression.PremiumCredits += PlayerProgression.Episodes[currentEpisode].PremiumCreditsReward;
			GameInfo.PlayEndlesOpenAnimation = true;
			PlayerProgression.LastActiveEpisode = nextEpisode + 1;
			PlayerProgression.LastActiveCheckpoint = 1;
		}
		GameInfo.CurrentEpisodeData.BossBeaten = true;
		// The bounds checks keep nextEpisode inside both lists; on the last episode nothing is
		// unlocked. Otherwise the next vehicle is granted and selected.
		if(GameInfo.CurrentEpisode < PlayerProgression.Episodes.Count) {
			PlayerProgression.Episodes[nextEpisode].Available = true;
			PlayerProgression.Episodes[nextEpisode].Checkpoints[0].Unlocked = true;
		}
		if(GameInfo.CurrentEpisode < PlayerProgression.Vehicles.Count) {
			PlayerProgression.Vehicles[nextEpisode].Bought = true;
			GameInfo.CurrentVehicle = PlayerProgression.Vehicles[nextEpisode];
			GameInfo.AutomaticShare = true;
		}
		GameInfo.IsRetry = true;
		GameInfo.NextScene = Enums.Scene.CutScene;
		GameInfo.PreviousWindow = Enums.Window.Game;
		GameInfo.CurrentWindow = Enums.Window.Garage;
		GameInfo.CutScene = Enums.CutScene.AfterScene;
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;
		Invoke("LoadMenu", 0.75f);
		CurtainPanel.instance.Toggle();
	}
	
	private void OnBossLose() {
		Time.timeScale = 1f;
		Dude.instance.Die(Enums.DeathType.BossLose);
	}
	
	private void PlayVictoryWindow() {
		GameSoundManager.instance.PlayVictoryWindow();
	}
	
	public void FinishEpisode(bool playerWin = true) {
		if(playerWin) {
			AnalyticsServices.Instance.CustomEvent("finish_episode", new Dictionary<string, object>{{ "episode_finished", GameInfo.CurrentEpisodeData.Code }});
			GameSoundManager.instance.PlayFanfare(true);
			OnBossVictory();
		} else {
			OnBossLose();
		}
	}
	
	/// <summary>
	/// Sets only the cutscene routing; the scene is loaded later through LoadMenu.
	/// </summary>
	public void FinishGame() {
		GameInfo.NextScene = Enums.Scene.CutScene;
		GameInfo.CutScene = Enums.CutScene.AfterScene;
		GameInfo.NextScene = Enums.Scene.CutScene;
	}
	
	/// <summary>
	/// The slurp sound plays on every press. A boost fires only while shots remain:
	/// GameInfo.BoostCount outside the tutorial, and TutorialManager.BoostShots inside it.
	/// </summary>
	public void UseBoost() {
		GameSoundManager.instance.PlayRedBullSlurb();
		if(!GameInfo.Tutorial) {
			if(GameInfo.BoostCount > 0) {
				Car.instance.IsFarting = true;
				Dude.instance.FartFace();
				GameInfo.BoostCount--;
				UIManagerGame.instance.HideFartButton(GameInfo.BoostCount);
			}
		} else {
			if(TutorialManager.instance.BoostShots > 0) {
				Car.instance.IsFarting = true;
				Dude.instance.FartFace();
				TutorialManager.instance.BoostShots--;
				UIManagerGame.instance.HideFartButton(TutorialManager.instance.BoostShots);
			}
		}
	}

	/// <summary>
	/// Fires a boost without spending from any count, and refreshes the button with the current
	/// BoostCount.
	/// </summary>
	public void UseStaticBoost() {
		GameSoundManager.instance.PlayRedBullSlurb();
		Car.instance.IsFarting = true;
		Dude.instance.FartFace();
		UIManagerGame.instance.HideFartButton(GameInfo.BoostCount);
	}
	
	/// <summary>
	/// Moves on through the restart path, so the fuel check and fuel cost also apply to going to
	/// the next checkpoint.
	/// </summary>
	public void OnNextButtonClick() {
		GameInfo.CurrentCheckpoint++;
		GameInfo.CurrentCheckpointData = (PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints[GameInfo.CurrentCheckpoint-1]);
		OnRestartButtonClick();
	}
	
	/// <summary>
	/// A tick sound plays from 2 down, and every count updates the sprite.
	/// </summary>
	public void ToggleCountdown(int count) {
		if(count <= 2) {
			GameSoundManager.instance.PlayCountDownTick(count);
		}
		UIManagerGame.instance.SetCountdownSprite(count);
		if(count <= 0) {
			EndCountdown();
		}
	}

	public void EndCountdown() {

	}
	
	/// <summary>
	/// Does nothing while either wheel flag reports air, so a spring can be used only when the car
	/// is grounded.
	/// </summary>
	public void UseSpring() {
		if(CarInfo.isFrontAir || CarInfo.isRearAir) {
			return;
		}
		GameInfo.SpringCount--;
		Car.instance.DoJump();
		UIManagerGame.instance.HideSpringButton(GameInfo.SpringCount);
	}
	
	/// <summary>
	/// Counts every objective of the checkpoint that is done, including ones finished on earlier
	/// runs; newly met ones are marked done and get a star. A Completed objective is always met on
	/// finishing. BallSack and FireWindows objectives are checked only when their counter object
	/// exists in the scene, and otherwise are not counted at all.
	/// </summary>
	private void CalculateObjectives(CheckpointData currentCheckpoint, ref int objectivesCompleted) {
		foreach(Objective currentObjective in currentCheckpoint.Objectives) {
			if(currentObjective is Completed) {
				if(!currentObjective.Done) {
					currentObjective.Done = true;
					objectivesCompleted++;
					Stars.instance.SetStar(currentObjective);
				} else {
					objectivesCompleted++;
				}
			} else if(currentObjective is FastTime) {
				if(!currentObjective.Done) {
					// The run must be strictly faster than the requirement; equal times do not
					// earn the star.
					if(GameManager.AscendingTimer < (currentObjective as FastTime).Requirement) {
						currentObjective.Done = true;
						objectivesCompleted++;
						Stars.instance.SetStar(currentObjective);
					}
				} else {
					objectivesCompleted++;
				}
			} else if(currentObjective is NoDamage) {
				if(!currentObjective.Done) {
					if(!GameManager.DamageTaken) {
						currentObjective.Done = true;
						objectivesCompleted++;
						Stars.instance.SetStar(currentObjective);
					}
				} else {
					objectivesCompleted++;
				}
			} else if(currentObjective is BallSack) {
				BallSack ballSack = currentObjective as BallSack;
				if(SackCounter.instance != null) {
					if(!ballSack.Done) {
						if(SackCounter.instance.SackCount >= ballSack.Requirement) {
							objectivesCompleted++;
							currentObjective.Done = true;
							Stars.instance.SetStar(currentObjective);
						}
					} else {
						objectivesCompleted++;
					}
				} else {
					
				}
			} else if(currentObjective is FireWindows) {
				FireWindows fires = currentObjective as FireWindows;
				if(Firehose.instance != null) {
					if(!fires.Done) {
						if(Firehose.instance.ExtunguishedFiresCount >= fires.Requirement) {
							objectivesCompleted++;
							currentObjective.Done = true;
							Stars.instance.SetStar(currentObjective);
						}
					} else {
						objectivesCompleted++;
					}
				} else {
					
				}
			}
		}
	}
	#endregion
}
