/*
 * Runs the boot sequence in the init scene. It reconciles saved player data with a cloud copy,
 * then loads the start scene additively while showing a percentage. Next it downloads the game or
 * prologue bundles, waits for the OnFacebookInitDone message and slides the splash away. Other
 * code reaches LoadScene and IsSceneLoaded through Instance, and EpisodeManager polls
 * IsLoadingScene before asking for another bundle. Scene names move from scenesToLoad to
 * loadedScenes as their downloads finish.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using System.Collections.Generic;
using FullSerializer;
using System;

public class LauncherManager : MonoBehaviour
{
	public static LauncherManager Instance;

	public GameObject root;
	public GameObject tank;
	public GameObject processing;
	public GameObject percentage;
	
	public UnityEngine.UI.Text percentageText;
	
	public string startScene = Constants.MENU_SCENE;
	private bool startDone = false;
    public List<string> scenesToLoad;
    private List<string> loadedScenes = new List<string>();
	public bool allLevelsAvailable;
	public bool useAssetBundle;
	private bool isLoadingScene;
    public int bundleVersion = 1;
	private bool facebookLoaded = false;

    public int hackBolts;
    public int hackDiamonds;

    /// <summary>
    /// Sorts the more advanced copy first. Higher OverallGametime gives -1; on a tie, the larger
    /// total of the four upgrade counts over all bought vehicles decides. Local gametime 100
    /// against cloud gametime 200 gives 1, which means the second argument is ahead.
    /// </summary>
    public static int ComparePlayerDatas(SerializablePlayerData data1, SerializablePlayerData data2)
    {
        int result = 0;

        if (data1 != null && data2 != null)
        {
            if (data1.Stats.OverallGametime > data2.Stats.OverallGametime)
            {
                result = -1;
            }
            else if (data1.Stats.OverallGametime < data2.Stats.OverallGametime)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }

            if (result == 0)
            {
                int vehicleUpgrades1sum = 0;
                int vehicleUpgrades2sum = 0;

                if (data1.BoughtVehicles != null)
                {
                    foreach (SerializableVehicle v in data1.BoughtVehicles)
                    {
                        vehicleUpgrades1sum += v.SpinUpgrades + v.SuspensionUpgrades + v.TireUpgrades + v.TopSpeedUpgrades;
                    }
                }

                if (data2.BoughtVehicles != null)
                {
                    foreach (SerializableVehicle v in data2.BoughtVehicles)
                    {
                        vehicleUpgrades2sum += v.SpinUpgrades + v.SuspensionUpgrades + v.TireUpgrades + v.TopSpeedUpgrades;
                    }
                }

                if (vehicleUpgrades1sum > vehicleUpgrades2sum)
                {
                    result = -1;
                }
                else if (vehicleUpgrades1sum < vehicleUpgrades2sum)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
            }
        }

        // These checks run after the comparison above and decide the result when either side is
        // null: null sorts after non-null, and two nulls are equal.
        if (data1 == null && data2 != null)
        {
            result = 1;
        }
        else if (data1 != null && data2 == null)
        {
            result = -1;
        }
        else if (data1 == null && data2 == null)
        {
            result = 0;
        }

        Debug.Log("Comparing data, result " + result);
        return result;
    }

    /// <summary>
    /// Stores the serialization version in PlayerPrefs, then writes the data as compressed JSON to
    /// persistentDataPath plus path, replacing any existing file.
    /// </summary>
    public static void WriteAsLocalData(SerializablePlayerData playerData, string path = Constants.PLAYER_DATA_FILE)
    {
        Debug.Log("LauncherManager: Trying to serialize file...");

        PlayerPrefs.SetString(Constants.SERIALIZATION_STRING, Constants.SERIALIZATION_VERSION);

        fsData _data;
        fsSerializer _serializer = new fsSerializer();

        // AssertSuccess throws when serialization fails, so no file is written in that case.
        _serializer.TrySerialize(playerData.GetType(), playerData, out _data).AssertSuccess();
        string _serializedData = fsJsonPrinter.CompressedJson(_data);

        Debug.Log("Success! Saving it to hard disk...");

        File.WriteAllText(Application.persistentDataPath + path, _serializedData);
    }
	
	void Awake()
	{
		// Only the InitScene copy runs. Disabling a copy also runs OnDisable, which leaves the
		// running launcher's Instance as it is.
		if( Application.loadedLevelName != Constants.INIT_SCENE )
		{
            this.gameObject.SetActive(false);
            return;
		}
		
		// Without asset bundles Instance is never set here, so code that reads it has to handle
		// null.
		if(useAssetBundle)
		{
			LauncherManager.Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}

        // The OnFacebookInitDone message sets facebookLoaded, which Start waits for before it can
        // finish.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnFacebookInitDone");
	}

	void OnDisable()
	{
		if (LauncherManager.Instance == this) LauncherManager.Instance = null;
	}

    /// <summary>
    /// Raises Credits and PremiumCredits to at least hackBolts and hackDiamonds and keeps higher
    /// values. For example, Credits 50 with hackBolts 200 becomes 200. Zero for both settings
    /// returns before anything is saved.
    /// </summary>
    private void SetHackCredits()
    {
        if (hackBolts == 0 && hackDiamonds == 0)
            return;

        if (hackBolts > 0)
            PlayerProgression.Credits = PlayerProgression.Credits < hackBolts ? hackBolts : PlayerProgression.Credits;

        if (hackDiamonds > 0)
            PlayerProgression.PremiumCredits = PlayerProgression.PremiumCredits < hackDiamonds ? hackDiamonds : PlayerProgression.PremiumCredits;

        BellariaUtils.SavePlayerData();
        PlayerPrefs.Save();
    }


	IEnumerator Start()
	{
        TalvinoUtils.ChangeTexts(tank.transform);
		
		yield return null;
			
		processing.SetActive(true);
		percentage.SetActive(false);

        // Cloud sync has to finish before the start scene begins loading.
        yield return StartCoroutine(CloudRoutine());

        int progress = 0;
        int fullProgress = 100;
		
		percentageText.text = progress + "" ;
		
		// When the prologue bundles follow, the start scene fills only 60 percent, because
		// LoadPrologue adds 20 for each of its two bundles to reach 100.
		if (!PlayerProgression.TutorialCompleted && useAssetBundle)
		{
			fullProgress = 60;
		}

        AsyncOperation startLoad = Application.LoadLevelAdditiveAsync(startScene);

        while (!startLoad.isDone)
        {
            if (!percentage.activeSelf)
            {
                ToggleIndicators();
            }
			// With fullProgress 60 and load progress 0.5, the text shows 30.
			percentageText.text = "" + Mathf.Round(startLoad.progress * fullProgress + progress) ;
			
            yield return new WaitForSeconds(0.01f);
        }

        if (useAssetBundle)
        {
            if (!PlayerProgression.TutorialCompleted)
            {
                yield return StartCoroutine(LoadPrologue());
            }
            else
            {
                yield return StartCoroutine(LoadScene(Constants.GAME_SCENE));
            }
        }

		percentageText.text = "100" ;

		// If the init message has not arrived yet, the indicators switch back and Start polls
		// until the message comes.
		if( facebookLoaded == false )
		{
			ToggleIndicators();
			while( facebookLoaded == false )
				yield return new WaitForSeconds(0.01f);
		}

        tank.GetComponent<Animation>().Stop();
        iTween.MoveTo(tank, iTween.Hash("time", 0.5f, "y", -1000, "isLocal", true));
        // Lowering the camera depth and hiding root only after the 0.75 second wait lets the 0.5
        // second tank slide finish first.
        root.GetComponent<Camera>().depth = -2;
        yield return new WaitForSeconds(0.75f);
        root.SetActive(false);
 
        SetHackCredits();
	}

	/// <summary>
	/// Downloads the game bundle and then the prologue bundle. Each name moves from scenesToLoad to
	/// loadedScenes, and each adds 20 to the shown percentage.
	/// </summary>
	private IEnumerator LoadPrologue()
	{
		isLoadingScene = true;

        // Continues from the number shown at that moment.
        int progress = int.Parse(percentageText.text);

        string[] scenes = new string[]
        {
            Constants.GAME_SCENE, "PrologueScene"
        };

        foreach (string scene in scenes)
        {
            yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(scene, bundleVersion));
            scenesToLoad.Remove(scene);
            loadedScenes.Add(scene);

            progress += 20;
            percentageText.text = progress + "";
        }

        isLoadingScene = false;
	}

	public bool IsLoadingScene
	{
		get { return isLoadingScene; }
		set { isLoadingScene = value; }
	}

	/// <summary>
	/// Downloads one listed scene bundle while the shown percentage creeps up about five per
	/// second, capped at 95, until AssetBundleManager stops reporting isLoading.
	/// </summary>
	public IEnumerator LoadScene(string scene)
	{
		// A scene not in scenesToLoad, including one already loaded through here, returns at once
		// and leaves IsLoadingScene unchanged.
		if (!scenesToLoad.Contains(scene)) yield break;

		isLoadingScene = true;
		// Started without waiting, so the loop below can update the text while the download runs.
		StartCoroutine(AssetBundleManager.DownloadAssetBundle(scene, bundleVersion));

		float progress = float.Parse(percentageText.text);

		while(AssetBundleManager.isLoading)
		{
			// Starting from 60, the text reaches 95 after roughly seven seconds and stays there.
			float newProgress = progress + Time.deltaTime*5;
			progress = newProgress < 95 ? newProgress : 95;
			percentageText.text = "" + Mathf.Round(progress);

			yield return new WaitForSeconds(0.01f);
		}

		loadedScenes.Add(scene);
		scenesToLoad.Remove(scene);
		isLoadingScene = false;
	}

	public IEnumerator LoadAllScenes()
	{
		isLoadingScene = true;

		foreach(string s in scenesToLoad)
		{
			yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(s, bundleVersion));
			loadedScenes.Add(s);
		}

		isLoadingScene = false;
	}

	/// <summary>
	/// Shows progress times 50, so 0.5 reads 25 and 1 reads 50; startDone is set once progress
	/// reaches 1.
	/// </summary>
	public void StartProgress(float progress)
	{
		percentageText.text = "" + Mathf.Round(progress * 50);
		
		Debug.Log(progress);

		if(progress >= 1)
		{
			startDone = true;
		}
	}

	public bool IsSceneLoaded(string scene)
	{
		if(loadedScenes.Contains(scene))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Swaps which of processing and percentage is visible; Start calls it once when loading shows
	/// and again while waiting for the init message.
	/// </summary>
	private void ToggleIndicators()
	{
		processing.SetActive(!processing.activeSelf);
		percentage.SetActive(!percentage.activeSelf);
	}

	private void OnFacebookInitDone()
	{
		facebookLoaded = true;
	}

	void Update()
	{
	}

	/// <summary>
	/// Loads the local data and initializes cloud storage. When that storage is available, the
	/// downloaded string goes to HandleCloudData. Every callback path sets loadComplete, and the
	/// coroutine polls until one of them has.
	/// </summary>
	private IEnumerator CloudRoutine()
	{
		SerializablePlayerData data = BellariaUtils.LoadPlayerData(Constants.PLAYER_DATA_FILE);
		bool loadComplete = false;

		CloudDataManager.Instance.Init(
		delegate() {
			if (CloudDataManager.Instance.IsInitialized)
			{
				CloudDataManager.Instance.LoadData(
					delegate(string s) { DebugPanel.Log(s); HandleCloudData(s, data); loadComplete = true; });
			}
			else
			{
				Debug.Log("no connection to iCloud..");
				loadComplete = true;
			}
		});
		
		while (!loadComplete)
		{
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Only a cloud copy that compares newer (result 1) passes: it is written as the local data.
	/// Older, equal, corrupt or empty data is logged, and the thrown exceptions are caught below.
	/// </summary>
	private void HandleCloudData(string dataAsString, SerializablePlayerData localPlayerData)
	{
		if (!string.IsNullOrEmpty(dataAsString))
		{
			try
			{
				fsData data = fsJsonParser.Parse(dataAsString);
				
				object deserialized = null;
				fsSerializer serializer = new fsSerializer();
				
				serializer.TryDeserialize(data, typeof(SerializablePlayerData), ref deserialized).AssertSuccess();
				
				SerializablePlayerData cloudPlayerData = deserialized as SerializablePlayerData;
				
				if (cloudPlayerData != null)
				{
					if (ComparePlayerDatas(localPlayerData, cloudPlayerData) == 1)
					{
						DebugPanel.Log("Succesfully parsed data from cloud!");
						WriteAsLocalData(cloudPlayerData);
					}
					else
					{
						string errorMessage = "Using local data, cloud was older";
						DebugPanel.Log(errorMessage);
						throw new Exception(errorMessage);
					}
				}
				else
				{
					string errorMessage = "Corrupt data";
					DebugPanel.Log(errorMessage);
					throw new Exception(errorMessage);
				}
			}
			catch (Exception ex)
			{
				DebugPanel.Log(ex.Message);
			}
		}
		else
		{
			DebugPanel.Log("Empty data from cloud");
		}
	}
}
