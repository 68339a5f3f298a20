/*
 * Sets up a gameplay scene. Awake resets GameManager's static flags, then Start raises the curtain
 * panel and takes one of two paths: a debug path that builds progression from the scene's
 * RalvarexGenerator, or a normal path that instantiates the current checkpoint's level prefab. It
 * then spawns the player vehicle. Prefabs come from Resources or, when LauncherManager reports
 * asset bundles in use, from EpisodeManager or carInstantiator. State is shared through the static
 * GameInfo and PlayerProgression, so SeedData must run before the episode and vehicle steps read
 * them.
 */
using UnityEngine;
using System.Collections;

public class GameInit : MonoBehaviour 
{
	static GameInit _instance;
	public GameObject TutorialObject;
	public GameObject EndlessObject;
	public GameObject CurtainPanelObject;

	[Range(1,1)]
	GameObject aiCar;
	GameObject car;

	public GameObject[] panels;

	public CarInstantiator carInstantiator;

	#region Properties
	/// <summary>
	/// Found lazily with FindObjectOfType and cached; if the scene has no GameInit it returns null
	/// and searches again on the next access.
	/// </summary>
	public static GameInit instance { 

		get {
			if( _instance == null ) {
				_instance = FindObjectOfType<GameInit>();
			}
			return _instance;
		} 
	}
	#endregion

	#region Lifecycle Events
	void Awake() {
		
		// Setting IsDead to false also sets IsRunning to true through its setter, so IsRunning is
		// cleared afterwards to begin the scene not running.
		GameManager.IsDead = false;
		GameManager.IsPaused = false;
		GameManager.BossCountDown = false;
		GameManager.IsRunning = false;
		GameManager.DynamiteRunning = false;

		//RalvarexGenerator Fix
		if( ( PlayerProgression.Initialized ) && ( FindObjectOfType<RalvarexGenerator>() != null ) ) {
			// With real progression loaded, a scene RalvarexGenerator is removed; it is only read by
			// SeedData.
			Destroy( FindObjectOfType<RalvarexGenerator>() );
		}
	}

	/// <summary>
	/// Keeps every panel active for one frame so Unity runs their activation and start callbacks,
	/// then hides them all on the next frame.
	/// </summary>
	IEnumerator InitPanels() {
		foreach( GameObject go in panels ) {
			go.SetActive(true);
		}

		yield return null;

		foreach( GameObject go in panels ) {
			go.SetActive(false);
		}

		yield return null;
	}

	void Start()
	{
		// The buttons stay disabled until EnableButtons runs one second later; it then re-enables
		// them and posts OnLevelStarted.
		StartCoroutine( InitPanels() );

		Translatable.Init();

		//Disable buttons on start
		if (CurtainPanel.instance != null) {
			CurtainPanel.instance.Toggle();
			Invoke("EnableButtons", 1); //Set priority
		}
		else {
			// The next lines call CurtainPanel.instance, so instantiating the prefab must leave
			// that instance set.
			Instantiate(CurtainPanelObject);

			CurtainPanel.instance.DestroyButtons();
			CurtainPanel.instance.Toggle();
			Invoke("EnableButtons", 1); //Set priority
		}

		GameInfo.NextScene = Enums.Scene.Menu;

		//Debug Mode
		if( PlayerProgression.Initialized == false ) {
			// Progression is not initialized when the scene is started directly, so state is built
			// from the scene's RalvarexGenerator.
			SeedData();
		}
		//Normal Mode
		else
		{
			string checkpointPrefab; 

			// The level prefab is named after the checkpoint number, so checkpoint 3 loads
			// LevelFolder + "/3", while endless play loads "Endless" instead.
			checkpointPrefab = GameInfo.CurrentCheckpoint.ToString();
			if( GameInfo.EndlessLevel ) 
				checkpointPrefab = "Endless";

			if( LauncherManager.Instance == null || LauncherManager.Instance.useAssetBundle == false )
				Instantiate( Resources.Load(GameInfo.CurrentEpisodeData.LevelFolder + "/" + checkpointPrefab ) );
			else
				Instantiate( EpisodeManager.Instance.GetEpisodePrefab( ( Enums.Episode ) GameInfo.CurrentEpisode ).GetLevel( checkpointPrefab ) );
		}

		//Episode 0
		if( GameInfo.CurrentEpisodeData.Code == Enums.Episode.Prologue ) {
			// The prologue always forces tutorial mode, helmet and boost, and replaces the chosen
			// vehicle with a DolanCar at 5 of every upgrade.
			GameInfo.Tutorial = true;
			TutorialObject.SetActive(true);
			GameInfo.HelmetEnabled = true;
			GameInfo.BoostEnabled = true;

			GameInfo.CurrentVehicle = new FreakData.DolanCar() { TopSpeedUpgrades = 5, TireUpgrades = 5, SpinUpgrades = 5, SuspensionUpgrades = 5 };
		}
		else if (GameInfo.EndlessLevel == true) {
			EndlessObject.SetActive(true);
		}

		// Both HUD labels are found by object name and must exist in the scene, or GetComponent is
		// called on null.
		GameObject.Find("Coins Text").GetComponent<TextMesh>().text = PlayerProgression.Credits.ToString();
		GameObject.Find("Food Text").GetComponent<TextMesh>().text = PlayerProgression.PremiumCredits.ToString();

        //CAR INSTANTIATION
        if ( GameInfo.CurrentVehicle != null && GameObject.FindGameObjectWithTag("Player") == null )
        {
            // A car is spawned only when a vehicle is chosen and no Player-tagged object is
            // already present, so a scene with its own player keeps it.
            if ( LauncherManager.Instance == null || LauncherManager.Instance.useAssetBundle == false)
            {
                car = (GameObject)Instantiate( Resources.Load<GameObject>(GameInfo.CurrentVehicle.Path), Vector3.zero, Quaternion.identity);
            }
				else
				{
					car = (GameObject)Instantiate(carInstantiator.GetVehicle(), Vector3.zero, Quaternion.identity);
				}

				// The clone is renamed to the vehicle's PrefabName, replacing the name Instantiate
				// gives it.
				car.name = GameInfo.CurrentVehicle.PrefabName;
			}

		}
		#endregion
	
	private void EnableButtons()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelStarted");
		GameEvents.instance.BackButtonDisabled = false;
		GameEvents.instance.GUIButtonsDisabled = false;
	}

	#region Events/Observers
	/// <summary>
	/// Player data is saved on quit and on every focus or pause change, whether the game is leaving
	/// or returning.
	/// </summary>
	void OnApplicationQuit() {
		BellariaUtils.SavePlayerData();
	}

	void OnApplicationFocus( bool value ) {
		BellariaUtils.SavePlayerData();
	}

	void OnApplicationPause( bool pauseStatus ) {
		BellariaUtils.SavePlayerData();
	}
	#endregion

	#region Debug & General methods
	private void SeedData() {

		// With no generator in the scene, the Hillbilly level 1 prefab is instantiated and its
		// RalvarexGenerator supplies the debug settings.
		RalvarexGenerator generator = FindObjectOfType<RalvarexGenerator>();

		BellariaUtils.SetFrameCap();

		PlayerProgression.Episodes = BellariaUtils.CreateBaseEpisodes();
		PlayerProgression.FreakItems = BellariaUtils.CreateFreakItems();

		if( generator == null ) {
			if( LauncherManager.Instance == null || LauncherManager.Instance.useAssetBundle == false )
				generator = ( Instantiate( Resources.Load("Episodes/Hillbilly/Levels/" + 1) ) as GameObject ).GetComponent<RalvarexGenerator>();
			else
				generator = ( Instantiate( EpisodeManager.Instance.GetEpisodePrefab( ( Enums.Episode ) GameInfo.CurrentEpisode ).GetLevel("1") ) as GameObject ).GetComponent<RalvarexGenerator>();
		}

		// Vehicle, upgrades and episode are all copied from the generator's inspector values, so
		// the scene can be tested without progression.
		GameInfo.EndlessLevel = generator.EndlessLevel;
		GameInfo.CurrentVehicle = BellariaUtils.CreateVehicle(generator.Car);
		GameInfo.CurrentVehicle.TopSpeedUpgrades = generator.SpeedUpgrades;
		GameInfo.CurrentVehicle.SpinUpgrades = generator.SpinUpgrades;
		GameInfo.CurrentVehicle.SuspensionUpgrades = generator.SuspensionUpgrades;
		GameInfo.CurrentVehicle.TireUpgrades = generator.TireUpgrades;
		GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(generator.CurrentEpisode);

		GameInfo.HelmetEnabled = true;
		GameInfo.BoostEnabled = true;
		BellariaUtils.GetFreakItem<FreakData.Boost>().Bought = true;
		GameInfo.BoostCount = 69;

		GameInfo.CurrentEpisode = (int) generator.CurrentEpisode;

		//Episode 0
		if( GameInfo.CurrentEpisode == 0 ) {
			GameInfo.Tutorial = true;
			TutorialObject.SetActive(true);
		}

		// Episodes and checkpoints are stored 1-based here and 0-based in the arrays: episode 2,
		// checkpoint 3 reads Episodes[1].Checkpoints[2]. Episode 0 is tutorial and skips this,
		// avoiding index -1.
		if (GameInfo.Tutorial == false) {
			GameInfo.CurrentCheckpoint = generator.Checkpoint;
			GameInfo.CurrentEpisodeData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1];
			if (GameInfo.EndlessLevel == false) {
				GameInfo.CurrentCheckpointData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1].Checkpoints[generator.Checkpoint - 1];
			}

		}
	}

	public GameObject CreateBoss( Enums.Episode episode ) {

		// In the asset-bundle branch the boss comes from GameInfo.CurrentEpisode, and the episode
		// argument only chooses the Resources path. An episode with no case leaves aiCar at its
		// previous value.
		if( LauncherManager.Instance != null && LauncherManager.Instance.useAssetBundle == true )
			aiCar = Instantiate( EpisodeManager.Instance.GetEpisodePrefab( ( Enums.Episode ) GameInfo.CurrentEpisode ).boss ) as GameObject;
		else
		{
			switch( episode ) {
			case Enums.Episode.Hillbilly:
				aiCar = (GameObject)Instantiate( Resources.Load("Episodes/Hillbilly/Boss") );
				break;
			case Enums.Episode.Ghetto:
				aiCar = (GameObject)Instantiate( Resources.Load("Episodes/Ghetto/Boss") );
				break;
			case Enums.Episode.Scifi:
				aiCar = (GameObject)Instantiate( Resources.Load("Episodes/Scifi/Boss") );
				break;
			case Enums.Episode.Communism:
				aiCar = (GameObject)Instantiate( Resources.Load("Episodes/Communism/Boss") );
				break;
			case Enums.Episode.Escobar:
				aiCar = (GameObject)Instantiate( Resources.Load("Episodes/Escobar/Boss") );
				break;
			}
		}

		return aiCar;
	}
	#endregion
}
