/*
 * Sets up the menu scene each time it loads. On the first load, while
 * PlayerProgression.Initialized is false, it loads the init scene additively, reads the ad
 * counters from PlayerPrefs, makes sure a curtain exists and starts ads and Facebook. On every
 * load it frees unused memory, updates the achievement notification, fuel and analytics, and keeps
 * the back button disabled until EnableButtons runs two seconds later. The static instance
 * property finds the component lazily and caches it. Pause, focus and quit callbacks save player
 * data or recompute fuel, then refresh the menu stats.
 */
using System;
using UnityEngine;

public class MenuInit : MonoBehaviour
{
    static MenuInit _instance;
    public GameObject CurtainPanelPrefab;
    GameObject instantiatedCurtain;

    public static MenuInit instance
    {
        get
        {
            // On the first access, or after the cached object is destroyed, this searches the
            // scene; it returns null if no MenuInit exists.
            if (_instance == null) _instance = FindObjectOfType<MenuInit>();
            return _instance;
        }
    }
    void Awake()
    {
        Translatable.Init();
        BellariaUtils.SetScreenSettings();

        // When progression is already initialized, the menu was reached from another screen, and
        // analytics is told so.
        if (PlayerProgression.Initialized) AnalyticsUI.Instance.NotFromStart();

        if (!PlayerProgression.Initialized)
        {
            // The init scene is loaded additively and only from the menu scene, so its objects are
            // added to the menu instead of replacing it.
            if (Application.loadedLevelName == Constants.MENU_SCENE) Application.LoadLevelAdditive(Constants.INIT_SCENE);

            BillingService.Instance.CheckIfReady();

            // GetInt returns 0 for a missing key, so on a fresh install both counters start at
            // zero.
            PlayerProgression.TimesPlayedWithoutAd = PlayerPrefs.GetInt("TimesPlayedWithoutAd");
            PlayerProgression.TimesPlayedWithoutForcedAd = PlayerPrefs.GetInt("TimesPlayedWithoutForcedAd");

            GameInfo.CurrentWindow = Enums.Window.Start;
            BellariaUtils.SetFrameCap();
            BellariaUtils.InitGame();


            // A curtain panel already in the scene, found by its tag, is reused, so a second one
            // is not instantiated here.
            GameObject Siirtofade = GameObject.FindGameObjectWithTag("Curtain Panel");
            if (Siirtofade == null)
            {
                Siirtofade = Instantiate(CurtainPanelPrefab) as GameObject;
                Siirtofade.name = "Curtain";
            }
            Debug.Log("Init ads");
            if (UnityEngine.Advertisements.Advertisement.isSupported)
            {
                Debug.Log("Platform is supported for ads");

                UnityEngine.Advertisements.Advertisement.debugLevel = UnityEngine.Advertisements.Advertisement.DebugLevel.NONE;
                UnityEngine.Advertisements.Advertisement.allowPrecache = true;
                // The second argument is false here, while the splash scene passes true.
                UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
            }
            else
            {
                Debug.Log("Platform not supported");
            }


            // FacebookInited runs as the callback once the Facebook SDK has initialized.
            FB.Init(FacebookInited);			

        }

        // This runs on every menu load and frees assets left over from the previous scene before
        // forcing a garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // The notification is enabled only while some achievements are unclaimed. A
        // LevelNotification must exist in the scene, or the enabled access throws.
        if (AchievementManager.IsUnreclaimedAchievements) FindObjectOfType<LevelNotification>().enabled = true;
        else FindObjectOfType<LevelNotification>().enabled = false;


        BellariaUtils.InitFuel(true);

        // Exceptions from analytics are swallowed so they cannot stop the rest of Awake.
        try
        {
            AnalyticsServices.Instance.Connect();
            AnalyticsUI.Instance.StartUIAnalytics();
        }
        catch
        {

        }
        // Back stays blocked until EnableButtons clears this flag two seconds later through
        // Invoke.
        MenuEvents.instance.BackButtonDisabled = true;

        // Once the shop tutorial is done, its manager object is destroyed.
        if (PlayerProgression.ShopTutorialCompleted) Destroy(TutorialShopManager.instance.gameObject);
        Invoke("EnableButtons", 2f);
    }

    /// <summary>
    /// Posts OnFacebookInitDone to listeners. If the user already has a Facebook session, it logs
    /// in through Backend; otherwise it hides the Facebook buttons.
    /// </summary>
    public void FacebookInited()
    {
        Debug.Log("Facebook initialized");
        NotificationCenter.DefaultCenter.PostNotification(this, "OnFacebookInitDone");
        if (FB.IsLoggedIn)
        {
            Feisbuuk.SilentLogin = true;
            Debug.Log("Already logged in to Facebook, proceeding with login");
            if (!Feisbuuk.SilentLogin)
            {
                UIManagerMenu.instance.SetLoadingMask(true, "Facebook.Processing");
                Invoke("FacebookLoginInvoke", 2f);
            }
            else FacebookLoginInvoke();
        }
        else UIManagerMenu.instance.SetFacebookButtons(false);
    }
    void FacebookLoginInvoke()
    {
        Backend.instance.Login();
    }
    void EnableButtons()
    {
        MenuEvents.instance.BackButtonDisabled = false;
    }

    void OnApplicationQuit()
    {
        BellariaUtils.SavePlayerData();
    }

    void OnApplicationFocus(bool value)
    {
        // Once the stored full-tank time has passed, fuel is set to maximum; otherwise InitFuel
        // recomputes it. This runs on both focus gain and focus loss, because the flag is not
        // read.
        if (DateTime.Now.CompareTo(GameInfo.TimeForFullTank) >= 0) PlayerProgression.Fuel = PlayerProgression.MaxFuel;
        else BellariaUtils.InitFuel(true);
        UIManagerMenu.instance.UpdateStats();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Data is saved on both pause and resume, because pauseStatus is only logged.
        BellariaUtils.SavePlayerData();
        Debug.Log("OnApplicationPause: " + pauseStatus);
        if (DateTime.Now.CompareTo(GameInfo.TimeForFullTank) >= 0) PlayerProgression.Fuel = PlayerProgression.MaxFuel;
        else BellariaUtils.InitFuel(true);
        UIManagerMenu.instance.UpdateStats();
    }
}
