/*
 * Routes menu input in a Unity scene to the menu's UI, sound, shop, fuel, progression and
 * scene-loading code. A lazily found single instance receives button callbacks, and Update maps
 * the Escape key to a close or back action chosen by GameInfo.CurrentWindow. Most handlers read or
 * write the static GameInfo and PlayerProgression state, call UIManagerMenu to show or hide
 * panels, and refresh the wallet display with UpdateStats. Purchase handlers check Shop.CanAfford,
 * deduct from Credits or PremiumCredits, and on failure open the shop or an out-of-coins dialog;
 * several report the sound to play through a ref parameter. Leaving the menu sets
 * GameInfo.NextScene, disables the back key, toggles the curtain and invokes LoadGame after 0.75
 * s, which saves player data and loads the preloader scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;
using System.Linq;

using Facebook;


public class MenuEvents : MonoBehaviour
{
    /// <summary>
    /// Cached reference filled on first access to instance; it starts empty for every newly loaded
    /// class state.
    /// </summary>
    static MenuEvents _instance;
    /// <summary>
    /// Finds the MenuEvents in the scene on first use and caches it. Unity's overloaded == treats a
    /// destroyed object as null, so a reference left over from an unloaded scene triggers a fresh
    /// search. The property returns null when no MenuEvents is in the scene.
    /// </summary>
    public static MenuEvents instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<MenuEvents>();
            }

            return _instance;
        }
    }

    public Camera MainCamera;
    /// <summary>
    /// Static flags shared by all instances and kept across scene loads, because static members are
    /// not reset when a scene changes.
    /// </summary>
    public static bool IsDragging { get; set; }
    public static bool IsScrolling { get; set; }
    public static bool IsVerticalScrolling { get; set; }
    public static bool IsHorizontalScrolling { get; set; }
    /// <summary>
    /// Guards the Escape handling in Update; the scene-leaving handlers set it to true so the back
    /// key can't act on a menu that is fading or unloading.
    /// </summary>
    public bool BackButtonDisabled { get; set; }

    /// <summary>
    /// Static world-space mouse positions, current and previous, shared across instances.
    /// </summary>
    public static Vector3 MouseWP, OldMouseWP;
    Collider2D onPressCollider, onReleaseCollider;
    GameObject _pressedButton;
    public GameObject PressedButton
    {
        get { return _pressedButton; }
        set { _pressedButton = value; }
    }

    #region Unity Methods

    void Start()
    {
        // Calls TimedEvents by name, first after 0.5 s and then every 0.5 s. Because the call goes
        // by string, renaming TimedEvents without changing this string would stop the fuel timer
        // without any compile error.
        InvokeRepeating("TimedEvents", 0.5f, 0.5f);
    }

    void Update()
    {
        if (!BackButtonDisabled)
        {
            // On Android, Unity reports the hardware back button as KeyCode.Escape, so this branch
            // handles both.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Each window maps to its own close or back action; a window not listed here, such
                // as Game or Daily, makes the key do nothing. The Start window quits the
                // application, while Garage asks for confirmation first.
                switch (GameInfo.CurrentWindow)
                {
                    case Enums.Window.EpisodeSelector:
                        // Escape on the episode selector behaves like the garage button, which
                        // fades the selector out and disables the back key.
                        OnGarageButtonClick();
                        break;
                    case Enums.Window.Start:
                        Application.Quit();
                        break;
                    case Enums.Window.Garage:
                        UIManagerMenu.instance.ShowExitConfirmationDialog();
                        break;
                    case Enums.Window.Tuning:
                        // Escape in Tuning goes back to the Garage the same way the on-screen
                        // previous button does.
                        OnPreviousButtonClick();
                        break;
                    case Enums.Window.Shop:
                        UIManagerMenu.instance.HideShop();
                        break;
                    case Enums.Window.Options:
                        UIManagerMenu.instance.HideOptions();
                        break;
                    case Enums.Window.Fuel:
                        UIManagerMenu.instance.HideFuelWindow();
                        break;
                    case Enums.Window.LevelPreview:
                        UIManagerMenu.instance.HideLevelPreview();
						break;
					case Enums.Window.Stats:
						UIManagerMenu.instance.HideStatsWindow();
						break;
                    case Enums.Window.UseGems:
                        UIManagerMenu.instance.HideOutOfCoinsDialog();
                        break;
                    case Enums.Window.BuyGems:
                        UIManagerMenu.instance.HideBuyGemConfirmation();
                        break;
                    case Enums.Window.BossPreview:
                        UIManagerMenu.instance.HideBossPreview();
                        break;
                    case Enums.Window.EndlessPreview:
                        UIManagerMenu.instance.HideEndlessPreview();
                        break;
                    case Enums.Window.QuitConfirmation:
                        UIManagerMenu.instance.HideExitConfirmationDialog();
                        break;
                    case Enums.Window.FacebookConnectDialog:
                        UIManagerMenu.instance.HideFacebookConnectDialog();
                        break;
					case Enums.Window.UpgradeNotificationDialog:
						UIManagerMenu.instance.CloseUpgradeNotificationDialog();
						break;
                    case Enums.Window.GoreNotificationDialog:
                        UIManagerMenu.instance.CloseGoreNotificationDialog();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Runs every 0.5 s from Start. UpdateFuelTimer returns the time left until the next fuel unit;
    /// a negative value means that unit is overdue.
    /// </summary>
    void TimedEvents()
    {
        TimeSpan remaining = BellariaUtils.UpdateFuelTimer();

        // At most one unit is added per tick. If three units are overdue, the first goes in now
        // and the other two follow on the next two ticks, half a second apart.
        if (remaining < TimeSpan.Zero)
        {
            PlayerProgression.Fuel = PlayerProgression.Fuel + 1;
            // remaining is negative here, so the next period starts when this unit fell due (now
            // minus the overdue amount), and any further overdue units follow on the next ticks.
            PlayerProgression.LastRefuel = DateTime.Now + remaining;
            // Refreshes the stats display so the new fuel value shows at once.
            UIManagerMenu.instance.UpdateStats();
        }
    }

    /// <summary>
    /// Unity calls OnDisable when this component is disabled or destroyed, including when its scene
    /// unloads. Hiding the car sprites keeps the car prefab from being drawn while no menu owns it.
    /// </summary>
    void OnDisable()
    {
        if (GameInfo.CarPrefab != null)
        {
            // GetComponentsInChildren without the includeInactive argument skips inactive
            // children, so renderers under inactive objects are not touched.
            SpriteRenderer[] srs = GameInfo.CarPrefab.transform.GetComponentsInChildren<SpriteRenderer>();

            foreach (SpriteRenderer sr in srs)
            {
                sr.enabled = false;
            }
        }
    }

    #endregion

    #region Functional Methods

    /// <summary>
    /// Maps a sound choice to a MenuSoundManager call. Handlers that take a ref Enums.UISounds set
    /// the value this method is then expected to receive; Default and any value not listed fall
    /// back to the plain click.
    /// </summary>
    public void PlayClickSound(Enums.UISounds sound = Enums.UISounds.Default)
    {
        switch (sound)
        {
            case Enums.UISounds.Default:
                MenuSoundManager.instance.PlayClick();
                break;
            case Enums.UISounds.Curtain:
                MenuSoundManager.instance.PlayCurtain();
                break;
            case Enums.UISounds.Tab:
                MenuSoundManager.instance.PlayTab();
                break;
            case Enums.UISounds.CashRegister:
                MenuSoundManager.instance.PlayCashRegister();
                break;
            case Enums.UISounds.UpgradeSound:
                MenuSoundManager.instance.PlayUpgradeEffect();
                break;
            case Enums.UISounds.Gasoline:
                MenuSoundManager.instance.PlayGasolineEffect();
                break;
            case Enums.UISounds.Splitter:
                MenuSoundManager.instance.PlaySplitter();
                break;
            case Enums.UISounds.Jingle:
                MenuSoundManager.instance.PlayJingle();
                break;
            case Enums.UISounds.CheckpointJingle:
                MenuSoundManager.instance.PlayCheckpointJingle();
                break;
            default:
                MenuSoundManager.instance.PlayClick();
                break;
        }
    }

    /// <summary>
    /// Only refreshes the stats display after an ad; any reward itself is granted by other code.
    /// </summary>
    public void ADWatched()
    {
        UIManagerMenu.instance.UpdateStats();

    }

    /// <summary>
    /// Closes the connect dialog first when it is the current window. With FB.IsInitialized true,
    /// the loading mask is shown and LateLogin runs 0.35 s later. Otherwise FB.Init is passed
    /// MenuInit.instance.FacebookInited and no login is started from here.
    /// </summary>
    public void OnFacebookButtonClicked()
    {
        if (GameInfo.CurrentWindow == Enums.Window.FacebookConnectDialog)
        {
            UIManagerMenu.instance.HideFacebookConnectDialog();
        }

        if (FB.IsInitialized)
        {
            UIManagerMenu.instance.SetLoadingMask(true, "Facebook.Processing");

            // Invoke goes by method name, so this string has to match LateLogin exactly.
            Invoke("LateLogin", 0.35f);
        }
        else
        {
            FB.Init(MenuInit.instance.FacebookInited);
        }
    }
    /// <summary>
    /// Acts as a toggle on the connection state: connected clears the default account and stores 1
    /// under "Google_play_connect", while disconnected or uninitialized calls Init(false) and
    /// stores 2. Any other state, such as a connection in progress, does nothing.
    /// </summary>
    public void OnGooglePlayButtonClicked()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            CloudPlayServices.instance.clearDefaultAccount();
            PlayerPrefs.SetInt("Google_play_connect",1);
            // PlayerPrefs.Save writes the stored flag to disk right away, so it survives even if
            // the app is killed before it quits normally.
            PlayerPrefs.Save();
            Debug.Log("Disconnect");
        }
        else if (GooglePlayConnection.state==GPConnectionState.STATE_DISCONNECTED || GooglePlayConnection.state == GPConnectionState.STATE_UNINITIALIZED)
        {
            CloudPlayServices.instance.Init(false);
            PlayerPrefs.SetInt("Google_play_connect", 2);
            PlayerPrefs.Save();
            Debug.Log("Google play");
        } 
    } 
    /// <summary>
    /// Target of the delayed Invoke in OnFacebookButtonClicked.
    /// </summary>
    void LateLogin()
    {
        Backend.instance.ToggleLogin();
    }

    /// <summary>
    /// The clicked object must carry a SlideOut component, because its IsSliding is set without a
    /// null check. The Facebook button is found by its full hierarchy path and only slides out if
    /// that path and component exist.
    /// </summary>
    public void OnPlayButtonClicked(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        GameObject fbButton = GameObject.Find("Curtain/Content/Facebook Button");

        if (fbButton != null)
        {
            SlideOut fbSlide = fbButton.GetComponent<SlideOut>();

            if (fbSlide != null)
            {
                fbSlide.IsSliding = true;
            }
        }

        if (button != null)
        {
            // Disabling the button stops a second tap from starting the transition twice.
            button.Disabled = true;
        }

        go.GetComponent<SlideOut>().IsSliding = true;

        // Go to the prologue if the TUTORIAL hasn't been seen yet
        if (!PlayerProgression.TutorialCompleted)
        {
            // The prologue is set up as episode 0 with Tutorial on, and the scene is loaded
            // through LoadGame after the same 0.75 s delay that the other scene changes use.
            GameInfo.CurrentWindow = Enums.Window.Garage;
            GameInfo.NextScene = Enums.Scene.Game;
            GameInfo.Tutorial = true;
            GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(Enums.Episode.Prologue);
            GameInfo.CurrentEpisode = 0;

            Invoke("LoadGame", 0.75f);
        }
        // Go to episode selector
        else
        {
            // Players who finished the tutorial stay in the menu: the curtain toggles and the
            // garage content loads, with CurrentWindow set to EpisodeSelector.
            CurtainPanel.instance.Toggle();
            GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
            UIManagerMenu.instance.LoadGarage();
        }
    }

    /// <summary>
    /// Used from the upgrade notification dialog. It records the episode selector as the previous
    /// window, closes the dialog and goes to the garage.
    /// </summary>
    public void OnGoToGarageButtonClick()
    {
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        UIManagerMenu.instance.HideUpgradeNotificationDialog();
        OnGarageButtonClick();
    }

    /// <summary>
    /// The other choice in the same dialog: it closes the dialog and opens the checkpoint preview
    /// for go as if the checkpoint had been clicked directly.
    /// </summary>
    public void OnPlayAnywayButtonClick(GameObject go)
    {
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        UIManagerMenu.instance.HideUpgradeNotificationDialog();
        OnCheckpointButtonClick(go);
    }

    /// <summary>
    /// Button.Parameter holds a 1-based checkpoint number, and the number parsed from EpisodeName
    /// is a 1-based episode, so both are reduced by one for the list lookups. For example, an
    /// episode number of 2 and a Parameter of 3 read Episodes[1].Checkpoints[2]. The GameInfo
    /// fields set here are read later by OnPlayCheckpointButtonClick.
    /// </summary>
    public void OnCheckpointButtonClick(GameObject go)
    {
        int checkpoint = go.GetComponent<Button>().Parameter;
        GameInfo.CurrentCheckpoint = checkpoint;
        GameInfo.CurrentEpisode =  BellariaUtils.ParseNumber(go.GetComponent<Button>().EpisodeName);
        
        GameInfo.CurrentEpisodeData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1];
        GameInfo.CurrentCheckpointData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1].Checkpoints[checkpoint - 1];

        // Boss checkpoints also set the pre-fight cut scene and open the boss preview instead of
        // the level preview.
        if (GameInfo.CurrentCheckpointData.Boss)
        {
            GameInfo.CutScene = Enums.CutScene.PreScene;
            UIManagerMenu.instance.ShowBossPreview();
        }
        else
        {
            UIManagerMenu.instance.ShowLevelPreview();
        }
    }

    /// <summary>
    /// Only opens the gore confirmation dialog; the Yes and No handlers below do the work.
    /// </summary>
    public void OnGoreMapButtonClick()
    {
        UIManagerMenu.instance.ShowGoreNotificationDialog();
    }
	
    /// <summary>
    /// Turns gore on, tells the sound manager, and disables the collider on the map bunny so it can
    /// no longer be tapped. The option is stored as the upper-cased bool text, so true is saved as
    /// "TRUE".
    /// </summary>
    public void OnGoreMapYesButtonClick()
    {
        GameInfo.GoreEnabled = true;
        MenuSoundManager.instance.ToggleGore(GameInfo.PreviousWindow);
		UIManagerMenu.instance.MapHolder.transform.FindChild("Map Bunny Container/Map Bunny").gameObject.GetComponent<BoxCollider2D>().enabled =false;
        BellariaUtils.SetOption(Constants.GORE_ENABLED, GameInfo.GoreEnabled.ToString().ToUpper());
        Debug.Log("GoreMode: " + GameInfo.GoreEnabled);

        UIManagerMenu.instance.HideGoreNotificationDialog();
    }

    /// <summary>
    /// Sets gore off and closes the dialog; unlike the Yes path, it neither stores the option nor
    /// changes the bunny collider.
    /// </summary>
    public void OnGoreMapNoButtonClick()
    {
        GameInfo.GoreEnabled = false;
        UIManagerMenu.instance.HideGoreNotificationDialog();
    }

	/// <summary>
	/// Shows the upgrade notification when the cheapest upgrade for the current vehicle is
	/// affordable and PlayerProgression.Level is below 4, so levels 0 to 3 get the prompt.
	/// Otherwise the button's parent object name is copied into EpisodeName, because
	/// OnCheckpointButtonClick parses the episode number from it.
	/// </summary>
	public void CheckCheckpointButtonClick(GameObject go)
	{
		if (Shop.GetCheapestPrice(GameInfo.CurrentVehicle) <= PlayerProgression.Credits && PlayerProgression.Level < 4)
		{
			UIManagerMenu.instance.ShowUpgradeNotificationDialog(go);	
		}
		else
		{
			go.GetComponent<Button>().EpisodeName = go.transform.parent.name;
			OnCheckpointButtonClick(go);
		}
	}

    /// <summary>
    /// The ref parameter returns the sound the caller should play: Gasoline when fuel is short,
    /// CheckpointJingle when the level starts.
    /// </summary>
    public void OnPlayCheckpointButtonClick(ref Enums.UISounds currentSound)
    {
        // The check allows the fuel to reach exactly zero. With 3 fuel and a cost of 3 the result
        // is 0 and the level starts; with 2 fuel it is -1 and the fuel window opens. UnlimitedFuel
        // skips the check entirely.
        if(!PlayerProgression.UnlimitedFuel && (PlayerProgression.Fuel - GameInfo.CurrentEpisodeData.FuelCost) < 0)
        {
            currentSound = Enums.UISounds.Gasoline;
            // Both previews are hidden because the same button exists in the level and the boss
            // preview.
            UIManagerMenu.instance.HideLevelPreview();
            UIManagerMenu.instance.HideBossPreview();
            UIManagerMenu.instance.ShowFuelWindow();

        }else{
        currentSound = Enums.UISounds.CheckpointJingle;

        BellariaUtils.UseFuel(GameInfo.CurrentEpisodeData.FuelCost);

        // Go to game
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        GameInfo.CurrentWindow = Enums.Window.Game;

        // The car prefab has to exist before it is reparented under the "Car Deliverer" object,
        // which in turn has to be present in the scene for the Find call to return it.
        if (GameInfo.CarPrefab == null)
        {
            UIManagerMenu.instance.SetCarPrefab();
        }

        GameInfo.CarPrefab.transform.parent = GameObject.Find("Car Deliverer").transform;
        // Stores the episode and checkpoint just started, so the progression data points at them
        // when LoadGame saves it.
        PlayerProgression.LastActiveEpisode = GameInfo.CurrentEpisode;
        PlayerProgression.LastActiveCheckpoint = GameInfo.CurrentCheckpoint;
		BackButtonDisabled = true;

		CurtainPanel.instance.Toggle();

		GameObject mapHolder = GameObject.Find("Map Holder");

		if (mapHolder != null)
		{
			// The absolute x position of the map is kept in GameInfo, so the map can be placed
			// back at the same spot on return.
			GameInfo.PreviousMapPosition = Mathf.Abs(mapHolder.transform.position.x);
		}
		else
		{
			Debug.Log("Map Holder not found");
		}

        AnalyticsUI.Instance.PostActionWithTime("Start_Racing");


        // A boss checkpoint goes through the cut-scene scene first, while a normal checkpoint
        // clears the boss and endless flags and goes straight to the game scene.
        if (GameInfo.CurrentCheckpointData.Boss)
        {
            GameInfo.BossBattle = true;
            GameInfo.NextScene = Enums.Scene.CutScene;

        }
        else
        {
            GameInfo.BossBattle = false;
            GameInfo.EndlessLevel = false;
            GameInfo.NextScene = Enums.Scene.Game;
        }

        // By this point BackButtonDisabled is set, so Escape can't interrupt the 0.75 s wait
        // before the scene changes.
        Invoke("LoadGame", 0.75f);
        }
    }

    /// <summary>
    /// Same flow as starting a checkpoint, but it charges EndlessFuelCost and sets EndlessLevel. It
    /// relies on CurrentEpisodeData having been set by OnEndlessPreviewButtonClicked, and it
    /// records only the episode, not a checkpoint.
    /// </summary>
    public void OnEndlessPlayButtonClicked()
    {
        if (!PlayerProgression.UnlimitedFuel && (PlayerProgression.Fuel - GameInfo.CurrentEpisodeData.EndlessFuelCost) < 0)
        {
            UIManagerMenu.instance.HideEndlessPreview();
            UIManagerMenu.instance.ShowFuelWindow();

        }
        else
        {
            BellariaUtils.UseFuel(GameInfo.CurrentEpisodeData.EndlessFuelCost);

            // Go to game
            GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
            GameInfo.CurrentWindow = Enums.Window.Game;

            if (GameInfo.CarPrefab == null)
            {
                UIManagerMenu.instance.SetCarPrefab();
            }

            GameInfo.CarPrefab.transform.parent = GameObject.Find("Car Deliverer").transform;
            PlayerProgression.LastActiveEpisode = GameInfo.CurrentEpisode;
			BackButtonDisabled = true;

			CurtainPanel.instance.Toggle();

            // Go to Endless Level
            GameInfo.NextScene = Enums.Scene.Game;
            GameInfo.EndlessLevel = true;
            GameInfo.BossBattle = false;
            Invoke("LoadGame", 0.75f);
        }
    }
    /// <summary>
    /// Takes a 1-based episode number: episode 1 reads Episodes[0]. The data is stored in GameInfo
    /// for OnEndlessPlayButtonClicked.
    /// </summary>
    public void OnEndlessPreviewButtonClicked(int episode)
    {
        GameInfo.CurrentEpisode = episode;
        GameInfo.CurrentEpisodeData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1];

        UIManagerMenu.instance.ShowEndlessPreview();
    }

    /// <summary>
    /// Picks the close action from the window's tag, which has to match one of these strings
    /// exactly. Any other tag just deactivates go itself, and a null go does nothing.
    /// </summary>
    public void OnCloseButtonClick(GameObject go)
    {
        if (go != null)
        {
            switch (go.tag)
            {
                case "shop_window":
                    UIManagerMenu.instance.HideShop();
                    break;

                case "options_window":
                    UIManagerMenu.instance.HideOptions();
                    break;

                case "checkpoint_window":
                    UIManagerMenu.instance.HideLevelPreview();
                    break;

                case "endless_window":
                    UIManagerMenu.instance.HideEndlessPreview();
                    break;

                case "boss_window":
                    UIManagerMenu.instance.HideBossPreview();
                    break;

                case "stats_window":
                    UIManagerMenu.instance.HideStatsWindow();
                    break;

                case "fuel_window":
                    UIManagerMenu.instance.HideFuelWindow();
                    break;

                case "out_of_coins_window":
                    UIManagerMenu.instance.HideOutOfCoinsDialog();
                    break;

                case "buy_more_gems_dialog":
                    UIManagerMenu.instance.HideBuyGemConfirmation();
                    break;
                case "exit_confirmation_dialog":
                    UIManagerMenu.instance.HideExitConfirmationDialog();
                    break;
                case "facebook_connect_dialog":
                    UIManagerMenu.instance.HideFacebookConnectDialog();
                    break;

                default:              
                    go.SetActive(false);
                    break;
            } 
        }
    }

    public void OnOptionsButtonClick()
    {
        UIManagerMenu.instance.ShowOptions();
    }
  // aqui se carga la tienda de gemas
    public void OnShopButtonClick(GameObject previousWindow)
    {
        // The shop is given the window to return to: Tuning when the tuning panel is active, else
        // Garage when the garage panel is active, else the episode selector. Tuning is checked
        // first, so it wins if both panels are active.
        Enums.Window nextWindow = Enums.Window.EpisodeSelector;

        // coger el nombre del menu anterior.
        if (previousWindow.CompareTag("buy_more_gems_dialog"))
        {
            // previousWindow must not be null, since CompareTag is called on it; only the
            // buy-more-gems dialog is closed before the shop opens.
            previousWindow.SetActive(false);
        }

        if (UIManagerMenu.instance.TuningPanel.activeSelf)
        {
            nextWindow = Enums.Window.Tuning;
        }
        else if (UIManagerMenu.instance.GaragePanel.activeSelf)
        {
            nextWindow = Enums.Window.Garage;
        }

        UIManagerMenu.instance.ShowShop(nextWindow);
    }

    /// <summary>
    /// The price is fixed at 2 and the credits are added only when Shop.BuyCredits returns true,
    /// but the stats display is refreshed in both cases.
    /// </summary>
    public void OnCreditButtonClick(int value)
    {
        float price = 2f;

        if (Shop.BuyCredits(value, price))
        {
            PlayerProgression.Credits += value;
        }

        UIManagerMenu.instance.UpdateStats();
    }
    
    /// <summary>
    /// With a purchasable item, the purchase goes through Shop.BuyPremiumCredits and this method
    /// adds nothing itself. With a null item, value is added straight to PremiumCredits.
    /// </summary>
    public void OnPremiumCreditButtonClick(int value, PurchasableItem purchasableItem)
    {
        float price = 2f;
        if (purchasableItem != null)
        {
            Debug.Log(purchasableItem.description);
            if (Shop.BuyPremiumCredits(value, price, purchasableItem))
            {
            }
        }
        else
        {
            PlayerProgression.PremiumCredits += value;
        }
        
        

        UIManagerMenu.instance.UpdateStats();
    }

    /// <summary>
    /// Only acts in the Garage and Tuning windows; in any other window nothing happens and
    /// currentSound keeps the value the caller passed.
    /// </summary>
    public void OnNextButtonClick(ref Enums.UISounds currentSound)
    {
        switch (GameInfo.CurrentWindow)
        {
            // The only "NEXT" button is located in the Garage BANNER.
            // Clicking it causes the user to select the active vehicle or inspect a new one;
            case Enums.Window.Garage:
                // if the current vehicle is purchased, take the player to the tuning panel
                if (GameInfo.CurrentVehicle.Bought)
                {
                    currentSound = Enums.UISounds.Splitter;

                    UIManagerMenu.instance.HideGarage();
                    UIManagerMenu.instance.LoadTuning();

                    if (!PlayerProgression.ShopTutorialCompleted && GameInfo.TutorialShop == Enums.TutorialShopState.Tuning)
                    {
                        TutorialShopManager.instance.ShowTutorial();
                    }
                      
                }
                // if the car is not bought, automatically click on it to initiate the purchase process
                else
                {
                    // The unbought car is found by comparing each CarItem's CarCode with the
                    // current vehicle's ID. The first match goes through OnCarButtonClick, which
                    // runs the purchase; if none matches, nothing happens.
                    CarItem[] carItems = GameObject.FindObjectsOfType<CarItem>();

                    foreach (CarItem carItem in carItems)
                    {
                        if (carItem.CarCode == GameInfo.CurrentVehicle.GetID())
                        {
                            OnCarButtonClick(carItem,ref currentSound);
                            break;
                        }
                    }
                }
                break;
            case Enums.Window.Tuning:
				// go to game
				instance.BackButtonDisabled = true;
                currentSound = Enums.UISounds.Jingle;
                MenuSoundManager.instance.FadeOutMusic();

				// The tuning fade-out runs as a coroutine, so this method returns before the
				// transition is done; the back key is disabled first so it can't act during the
				// fade.
				StartCoroutine(UIManagerMenu.instance.FadeOutTuning());
                break;
        }
    }

    /// <summary>
    /// Every delayed scene change reaches this method through Invoke("LoadGame", ...). It saves
    /// player data first, so fuel use and progress recorded before the call are written before the
    /// preloader scene loads.
    /// </summary>
    void LoadGame()
    {
        BellariaUtils.SavePlayerData();
        Application.LoadLevel(Constants.PRELOADER_SCENE);
    }
    /// <summary>
    /// Records the episode selector as the previous window and heads for the Daily scene through
    /// the usual curtain, back-key lock and 0.75 s delay. The analytics call is
    /// DailyChallengeClick.
    /// </summary>
    public void OnDailyChallengeButtonClicked()
    {
        AnalyticsUI.Instance.DailyChallengeClick();
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        GameInfo.CurrentWindow = Enums.Window.Daily;
        GameInfo.NextScene = Enums.Scene.Daily;

        CurtainPanel.instance.Toggle();
		BackButtonDisabled = true;

		Invoke("LoadGame", 0.75f);
    }
    /// <summary>
    /// Same pattern as the daily challenge, aimed at the SpinWheel scene; it also reports
    /// DailyChallengeClick.
    /// </summary>
    public void OnSpinWheelClicked()
    {
        AnalyticsUI.Instance.DailyChallengeClick();
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        GameInfo.CurrentWindow = Enums.Window.SpinWheel;
        GameInfo.NextScene = Enums.Scene.SpinWheel;

        CurtainPanel.instance.Toggle();
        BackButtonDisabled = true;

        Invoke("LoadGame", 0.75f);
    }

    public void OnPreviousButtonClick()
    {
        switch (GameInfo.CurrentWindow)
        {
            // Back to episode selector.
            // This overlaps with the physical back button.
            case Enums.Window.Garage:
                UIManagerMenu.instance.HideGarage();
                UIManagerMenu.instance.LoadEpisodeSelector();
                break;

            // Back to the Garage.
            // This overlaps with the physical back button.
            case Enums.Window.Tuning:
                // Before the garage reloads, the car is reparented to the garage slot and moved to
                // the position of that slot's "Garage Slot" child, which has to exist.
                GameInfo.CarPrefab.transform.parent = GameInfo.GarageSlot.transform;
                GameInfo.CarPrefab.transform.position = GameInfo.GarageSlot.transform.FindChild("Garage Slot").position;

                UIManagerMenu.instance.HideTuning();
                UIManagerMenu.instance.LoadGarage();
                break;
        }
    }

    /// <summary>
    /// Flips the SFX setting, tells the sound manager, and stores it as upper-case "TRUE" or
    /// "FALSE". The "Disabled" overlay sprite is shown when SFX is off. GameObject.Find only
    /// returns active objects, so the button has to be visible when this runs.
    /// </summary>
    public void OnSFXButtonClick(GameObject go)
    {
        GameInfo.SFXEnabled = !GameInfo.SFXEnabled;
        MenuSoundManager.instance.ToggleSFX(GameInfo.PreviousWindow);
        BellariaUtils.SetOption(Constants.SFX_ENABLED, GameInfo.SFXEnabled.ToString().ToUpper());

        GameObject.Find("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.SFXEnabled;
    }

    /// <summary>
    /// Same toggle pattern as SFX, applied to music and its own "Disabled" overlay.
    /// </summary>
    public void OnMusicButtonClick(GameObject go)
    {
        GameInfo.MusicEnabled = !GameInfo.MusicEnabled;
        MenuSoundManager.instance.ToggleMusic(GameInfo.PreviousWindow);
        BellariaUtils.SetOption(Constants.MUSIC_ENABLED, GameInfo.MusicEnabled.ToString().ToUpper());

        GameObject.Find("Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.MusicEnabled;
    }


    /// <summary>
    /// Flips gore. The map bunny collider is enabled exactly when gore is off, which matches the
    /// state the gore map Yes handler leaves.
    /// </summary>
    public void OnGoreButtonClick(GameObject go)
    {
        GameInfo.GoreEnabled = !GameInfo.GoreEnabled;
        MenuSoundManager.instance.ToggleGore(GameInfo.PreviousWindow);
		if (GameInfo.GoreEnabled == false)
		{
            UIManagerMenu.instance.MapHolder.transform.FindChild("Map Bunny Container/Map Bunny").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
		else
		{
            UIManagerMenu.instance.MapHolder.transform.FindChild("Map Bunny Container/Map Bunny").gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}
		 
		BellariaUtils.SetOption(Constants.GORE_ENABLED, GameInfo.GoreEnabled.ToString().ToUpper());

        GameObject.Find("Gore Button/Gore Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.GoreEnabled;

        Debug.Log("GoreMode: " + GameInfo.GoreEnabled);
    }

    public void OnNextFlagButtonClick()
    {
        FlagSelector.instance.NextLanguage();
    }

    public void OnPreviousFlagButtonClick()
    {
        FlagSelector.instance.PreviousLanguage();
    }

    public void OnExitButtonClick(GameObject go)
    {
        Application.Quit();
    }

    /// <summary>
    /// The first click on a car that isn't the current vehicle only snaps the scroll to it; a click
    /// on the current vehicle opens tuning, buys the car, or explains why it can't.
    /// </summary>
    public void OnCarButtonClick(CarItem carItem, ref Enums.UISounds currentSound)
    {
        // carItem.Vehicle should be a car
        if (carItem.Vehicle == GameInfo.CurrentVehicle)
        {
            // The clicked vehicle has been bought already
            if (carItem.Vehicle.Bought)
            {
                currentSound = Enums.UISounds.Splitter;

                // The vehicle index is the number parsed from the item's object name minus one; a
                // name whose number parses as 3 gives index 2.
                PlayerProgression.LastActiveVehicle = BellariaUtils.ParseNumber(carItem.name) - 1;
                UIManagerMenu.instance.HideGarage();
                UIManagerMenu.instance.LoadTuning();
                if (!PlayerProgression.ShopTutorialCompleted && GameInfo.TutorialShop == Enums.TutorialShopState.Tuning)
                {
                    TutorialShopManager.instance.ShowTutorial();
                }
            }
            // Check whether the new vehicle can be bought
            else if (Shop.CanAfford(carItem.CreditType, carItem.Vehicle.BasePrice))
            {
                currentSound = Enums.UISounds.CashRegister;
                carItem.Vehicle.Bought = true;

                // Decide whether to take out credits or premium credits from the wallet
                switch (carItem.CreditType)
                {
                    case Enums.CreditType.Credits:
                        PlayerProgression.Credits -= carItem.Vehicle.BasePrice;
                        break;
                    case Enums.CreditType.PremiumCredits:
                        PlayerProgression.PremiumCredits -= carItem.Vehicle.BasePrice;
                        break;
                }
                // After the purchase the item and its upgrade graphics are redrawn, and a share
                // prompt is created.
                GaragePanel.instance.InstantiateFacebookShare();
                carItem.Refresh();
                carItem.GetComponentInChildren<UpgradeGraphics>().SetUpgrades( true );

                UIManagerMenu.instance.UpdateStats();
            }
            // The player can't afford the vehicle
            else
            {
                currentSound = Enums.UISounds.Default;

                int price = carItem.Price;

                switch (carItem.CreditType)
                {
                       
                    case Enums.CreditType.Credits:

                        // Gems are one thousandth of the missing coins, truncated, with a floor of
                        // 10. A price of 25000 with 5000 credits gives 20000 coins and 20 gems;
                        // 12500 missing gives 12; 5000 missing gives 5, raised to 10.
                        int coinsNeeded = carItem.Price - PlayerProgression.Credits;
                        int gemsNeeded = (int)(coinsNeeded * 0.001f);

                        // Make sure it's at least 10 gems
                        if (gemsNeeded < 10)
                        {
                            gemsNeeded = 10;
                        }

                        UIManagerMenu.instance.ShowOutOfCoinsDialog(coinsNeeded, gemsNeeded, price);
                        break;

                    case Enums.CreditType.PremiumCredits:
                        // Premium cars that can't be afforded open the shop and return to the
                        // Garage afterwards.
                        UIManagerMenu.instance.ShowShop(Enums.Window.Garage);
                        break;
                }
            }
        }
        else
        {
            CarScroll.instance.SetSnapPoint(carItem);
        }
    }
    /// <summary>
    /// On success, one level of the chosen upgrade is added to the current vehicle, the price is
    /// taken from its wallet, and every visible UpgradeItem and the car's graphics are refreshed.
    /// On failure, coin upgrades offer gems for the missing coins and gem upgrades ask to buy gems.
    /// </summary>
    public void OnUpgradeButtonClick(UpgradeItem upgradeItem, ref Enums.UISounds currentSound)
    {
        if (Shop.CanAfford(upgradeItem.CreditType, upgradeItem.Price))
        {
            currentSound = Enums.UISounds.UpgradeSound;

            GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();

            // IndexOf finds the current vehicle by reference equality unless Equals is overridden;
            // the vehicle has to be in PlayerProgression.Vehicles for the index to be valid.
            int carIndex = PlayerProgression.Vehicles.IndexOf(GameInfo.CurrentVehicle);

            // Increase the count of the specified upgrade by 1 level
            switch (upgradeItem.UpgradeType)
            {
                case Enums.CarUpgrade.TopSpeed:
                    PlayerProgression.Vehicles[carIndex].TopSpeedUpgrades++;
                    break;
                case Enums.CarUpgrade.Spin:
                    PlayerProgression.Vehicles[carIndex].SpinUpgrades++;
                    break;
                case Enums.CarUpgrade.Suspension:
                    PlayerProgression.Vehicles[carIndex].SuspensionUpgrades++;
                    break;
                case Enums.CarUpgrade.Tires:
                    PlayerProgression.Vehicles[carIndex].TireUpgrades++;
                    break;
            }

            // Remove the price of the upgrade from the respective wallet
            if (upgradeItem.CreditType == Enums.CreditType.Credits)
            {
                PlayerProgression.Credits -= upgradeItem.Price;
            }
            else if (upgradeItem.CreditType == Enums.CreditType.PremiumCredits)
            {
                PlayerProgression.PremiumCredits -= upgradeItem.Price;
            }

            // We need to refresh all of the upgrade items to show the correct sprites and texts.
            foreach (UpgradeItem item in GameObject.FindObjectsOfType<UpgradeItem>())
            {
                item.Refresh();
            }

            // We need to refresh the player in the animation... so this is super necessary to make it work.
            GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().UpdateParts(GameInfo.CurrentVehicle);

            // Finally, the stats that count the player wallets are updated to show new values.
            UIManagerMenu.instance.UpdateStats();
        }
        else if (upgradeItem.CreditType == Enums.CreditType.Credits)
        {
            currentSound = Enums.UISounds.Default;

           int price = upgradeItem.Price;

            // Uses the same gem rule as the car purchase: the missing coins divided by 1000,
            // truncated, and at least 10.
            int coinsNeeded = upgradeItem.Price - PlayerProgression.Credits;
            int gemsNeeded = (int)(coinsNeeded * 0.001f);

            // Make sure it's at least 10 gems
            if (gemsNeeded < 10)
            {
                gemsNeeded = 10;
            }

            UIManagerMenu.instance.ShowOutOfCoinsDialog(coinsNeeded, gemsNeeded, price);
        }
        else
        {
            UIManagerMenu.instance.ShowBuyGemConfirmation();
        }
    }

    /// <summary>
    /// Items that haven't been bought are bought when affordable, and otherwise open the shop;
    /// items already bought switch GhostCar on or off and force Helmet on. On every path the method
    /// then refreshes the tuning panel, upgrade graphics, item and stats, so a TuningPanel and an
    /// UpgradeGraphics have to be in the scene.
    /// </summary>
    public void OnFreakStuffButtonClick(FreakShopItem freakShopItem, ref Enums.UISounds currentSound)
    {
        // if the item has not been bought, try to purchase it
        if (!freakShopItem.Bought)
        {
            if (Shop.CanAfford(freakShopItem.CreditType, freakShopItem.Price))
            {
                currentSound = Enums.UISounds.CashRegister;
                // Affordability is checked against the item's CreditType, and the price is taken
                // from PremiumCredits.
                PlayerProgression.PremiumCredits -= freakShopItem.Price;

                if (freakShopItem.FreakItemCode == Enums.FreakItem.Boost)
                {
                    AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "boost", 1 } });
                    GameInfo.BoostEnabled = true;
                    // Buying the boost sets the boost count to 3 and marks the stored boost item
                    // as bought.
                    GameInfo.BoostCount = 3;

                    BellariaUtils.GetFreakItem<FreakData.Boost>().Bought = true;

                    if (GameInfo.CurrentWindow == Enums.Window.Tuning)
                    {
                        GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
                        GameObject.FindObjectOfType<TuningPanel>().Refresh();
                        GameObject.FindObjectOfType<UpgradeGraphics>().SetUpgrades( true );
                    }

                    freakShopItem.GetComponent<BoostItem>().RefreshItem();
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.GhostCar)
                {
                    BellariaUtils.GetFreakItem<FreakData.GhostCar>().Bought = true;
                    GameInfo.GhostEnabled = true;
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.Helmet)
                {
                    AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "helmet", 1 } });
                    if (GameInfo.CurrentWindow == Enums.Window.Tuning)
                    {
                        GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
                    }
                    GameInfo.HelmetEnabled = true;
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.UnlimitedHelmet)
                {
                    AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "unlimited_helmet", 1 } });

                    if (GameInfo.CurrentWindow == Enums.Window.Tuning)
                    {
                        GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
                    }

                    GameInfo.HelmetEnabled = true;
                    GameInfo.UnlimitedHelmetEnabled = true;
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.Magnet)
                {
                    AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "magnet", 1 } });

                    if (GameInfo.CurrentWindow == Enums.Window.Tuning)
                    {
                        GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
                    }

                    GameInfo.MagnetEnabled = true;
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.ballon)
                {
                    AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "balloon", 1 } });
                    if (GameInfo.CurrentWindow == Enums.Window.Tuning)
                    {
                        GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
                    }

                    GameInfo.BallonEnabled = true;
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.Spring)
                {
                    // The spring and power grip cases only log analytics; their counts are handled
                    // by OnBuySpringButtonClicked and OnBuyGripButtonClicked.
                    AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "spring", 1 } });
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.PowerGrip)
                {
                    AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "power_grip", 1 } });
                }
                
                freakShopItem.Refresh();
                UIManagerMenu.instance.UpdateStats();
            }
            // if the purchase fails, open the shop
            else
            {
                currentSound = Enums.UISounds.Default;

                // The shop returns to the episode selector when that is the previous window, and
                // to Tuning in every other case.
                if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
                {
                    UIManagerMenu.instance.ShowShop(Enums.Window.EpisodeSelector);
                }
                else
                {
                    UIManagerMenu.instance.ShowShop(Enums.Window.Tuning);
                }
            }
        }
        // if it has already been bought, it is enabled
        else
        {
            switch (freakShopItem.FreakItemCode)
            {
                case Enums.FreakItem.GhostCar:
                    GameInfo.GhostEnabled = !GameInfo.GhostEnabled;
                    break;

                case Enums.FreakItem.Helmet:
                    GameInfo.HelmetEnabled = true;
                    break;
            }
        }

        GameObject.FindObjectOfType<TuningPanel>().Refresh();
        GameObject.FindObjectOfType<UpgradeGraphics>().SetUpgrades( true );
        freakShopItem.Refresh();
        UIManagerMenu.instance.UpdateStats();
    }
    /// <summary>
    /// When called repeatedly under the name SetTimer, it logs a tick until the current time
    /// reaches GameInfo.TimeForNextStoreRewardAd, then cancels its own repeating calls.
    /// CancelInvoke only affects invocations on this component.
    /// </summary>
    public void SetTimer()
    {
        if(DateTime.Now.CompareTo(GameInfo.TimeForNextStoreRewardAd) < 0)
        {
            Debug.Log("Tick");
        }
        else
        {
            CancelInvoke("SetTimer");
        }
    }

    /// <summary>
    /// The item has to be a GripItem, since the cast yields null otherwise and the shop path is
    /// taken. The new count is the stored PowerGrip count plus one, kept in GameInfo.GripCount.
    /// </summary>
    public void OnBuyGripButtonClicked(Component item,ref Enums.UISounds currentSound)
    {
        GripItem info = item as GripItem;
        if (info != null && Shop.CanAfford(Enums.CreditType.PremiumCredits,info.Price))
        {
            currentSound = Enums.UISounds.CashRegister;
            PlayerProgression.PremiumCredits -= info.Price;
            UIManagerMenu.instance.UpdateStats();
            

            GameInfo.GripCount = BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Count;
            GameInfo.GripCount++;
            GameInfo.PowerGripEnabled = true;

            AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "power_grip", 1 } });
            // The sparkles play only on the purchase that makes the count exactly 3: a stored
            // count of 2 becomes 3 and sparkles, while 3 becomes 4 and doesn't.
            if (GameInfo.CurrentWindow == Enums.Window.Tuning && GameInfo.GripCount == 3)
            {
                GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
                GameObject.FindObjectOfType<UpgradeGraphics>().SetUpgrades( true );
            }

            info.RefreshItem();

        }
        else
        {
            currentSound = Enums.UISounds.Default;
            if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.EpisodeSelector);
            }
            else
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.Tuning);
            }
        }
        
    }

    /// <summary>
    /// Same flow as the grip purchase for springs: the stored Spring count plus one goes to
    /// GameInfo.SpringCount, and the upgrade graphics are redrawn in Tuning.
    /// </summary>
    public void OnBuySpringButtonClicked(Component item, ref Enums.UISounds currentSound)
    {
        SpringItem info = item as SpringItem;
        if (info != null && Shop.CanAfford(Enums.CreditType.PremiumCredits, info.Price))
        {
            currentSound = Enums.UISounds.CashRegister;
            PlayerProgression.PremiumCredits -= info.Price;
            UIManagerMenu.instance.UpdateStats();

            GameInfo.SpringCount = BellariaUtils.GetFreakItem<FreakData.Spring>().Count;
            GameInfo.SpringCount++;
            GameInfo.SpringEnabled = true;

            AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "spring", 1 } });
            if (GameInfo.CurrentWindow == Enums.Window.Tuning)
            {
                GameObject.FindObjectOfType<UpgradeGraphics>().SetUpgrades( true );
            }

            info.RefreshItem();

        }
        else
        {
            currentSound = Enums.UISounds.Default;
            if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.EpisodeSelector);
            }
            else
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.Tuning);
            }
        }
        
    }

    /// <summary>
    /// Adds one boost to the stored boost count in GameInfo.BoostCount; item is cast to BoostItem
    /// and its Price is read directly.
    /// </summary>
    public void OnBuyShotButtonClicked(Component item, ref Enums.UISounds currentSound)
    {
        BoostItem boostItem = item as BoostItem;
        if (Shop.CanAfford(Enums.CreditType.PremiumCredits, boostItem.Price))
        {
            currentSound = Enums.UISounds.CashRegister;
            PlayerProgression.PremiumCredits -= boostItem.Price;
            UIManagerMenu.instance.UpdateStats();
            

            GameInfo.BoostCount = BellariaUtils.GetFreakItem<FreakData.Boost>().Count;
            GameInfo.BoostCount++;

            if (GameInfo.CurrentWindow == Enums.Window.Tuning)
            {
                GameObject.FindObjectOfType<TuningPanel>().Refresh();
            }

            boostItem.RefreshItem();

        }
        else
        {
            currentSound = Enums.UISounds.Default;
            if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.EpisodeSelector);
            }
            else
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.Tuning);
            }
        }
    }

    /// <summary>
    /// Each of the three listed tabs is passed to ChangeTab; any other tab value is ignored.
    /// </summary>
    public void TabButtonClick(Enums.Tab tab)
    {
        switch (tab)
        {
            case Enums.Tab.Car:
                UIManagerMenu.instance.ChangeTab(tab);
                break;
            case Enums.Tab.Character:
                UIManagerMenu.instance.ChangeTab(tab);
                break;
            case Enums.Tab.FreakStuff:
                UIManagerMenu.instance.ChangeTab(tab);
                break;
        }
    }

    /// <summary>
    /// Unlike the other scene changes, this loads the preloader right away, without the delay, the
    /// curtain or SavePlayerData.
    /// </summary>
    public void ChallengeButtonClick()
    {
        GameInfo.CurrentGameMode = Enums.GameMode.Challenge;
        GameInfo.NextScene = Enums.Scene.Game;
        Application.LoadLevel(Constants.PRELOADER_SCENE);
    }

    public void OnDailyDropDownClicked(GameObject go)
    {
        go.GetComponent<DropDown>().Toggle();
    }

    public void BuyFreakStuffButtonClick(FreakData.FreakItem freakItem)
    {

    }

    public void OnFuelButtonClick()
    {
        UIManagerMenu.instance.ShowFuelWindow();
    }

    public void OnStatsButtonClick()
    {
        UIManagerMenu.instance.ShowStatsWindow();
    }

    /// <summary>
    /// Fades out the episode selector and fades the music in, running both coroutines side by side.
    /// The back key is disabled for the transition.
    /// </summary>
    public void OnGarageButtonClick()
    {
        UIManagerMenu.instance.HideUpgradeNotificationDialog();
        BackButtonDisabled = true;
        

		StartCoroutine(UIManagerMenu.instance.FadeOutEpisodeSelector());
		StartCoroutine(MenuSoundManager.instance.FadeInMusic());
    }

    /// <summary>
    /// Both parameters have to be of the cast types: the prize and achievement code come from
    /// componentParameter's achievement, and the reclaim type comes from objectParameter.
    /// </summary>
    public void OnReclaimButtonClicked(object objectParameter, Component componentParameter)
	{
		AchievementItem achievementItem = componentParameter as AchievementItem;
		Achievement achievement = objectParameter as Achievement;

		// The prize is the PrizeLevels entry at LevelsReclaimed, read before the increment below,
		// so the first reclaim pays PrizeLevels[0].
		PlayerProgression.PremiumCredits = PlayerProgression.PremiumCredits + (achievementItem.Achievement.PrizeLevels)[achievementItem.Achievement.LevelsReclaimed];
        // The code is ACHIEVEMENT_ID_START, then the enum name of the achievement type, a dot, and
        // the pre-increment level, so the first reclaim reports the code that ends in ".0".
        string achievementCode = Constants.ACHIEVEMENT_ID_START+ Enum.GetName(typeof(Enums.Achievement), (int)achievementItem.AchievementType) + "." + achievementItem.Achievement.LevelsReclaimed.ToString();
        CloudPlayServices.instance.ReportAchievement(achievementCode);
		int matchCount = 0;
		// Every stored reclaim of the same type moves up one level; when there is none, a new
		// entry starts at Level 1, which matches one level reclaimed.
		foreach (Reclaim reclaim in PlayerProgression.Reclaims)
		{
			if(reclaim.AchievementType == achievement.AchievementType)
			{
				matchCount = matchCount + 1;
				reclaim.Level = reclaim.Level + 1;
			}
		}
		
		if (matchCount == 0)
		{
			PlayerProgression.Reclaims.Add(new Reclaim(){AchievementType = achievement.AchievementType,Level = 1});
		}
        // se le suma uno a nivel y se actualiza la info del item
		achievementItem.Achievement.LevelsReclaimed++;
		// Redraws the item after the increment so it shows the next prize level.
		achievementItem.RefreshItem();
		UIManagerMenu.instance.UpdateStats();
	}

    /// <summary>
    /// Reports the code for the latest reclaimed level of each stored reclaim again. Level 2 gives
    /// index 1, the same code that OnReclaimButtonClicked sent when LevelsReclaimed was 1.
    /// </summary>
    public void ReclaimAchievementsToSendForGooglePlay()
    {
        foreach (Reclaim reclaim in PlayerProgression.Reclaims)
        {
            int index = reclaim.Level - 1;

            string achievementCode = Constants.ACHIEVEMENT_ID_START + Enum.GetName(typeof(Enums.Achievement), (int)reclaim.AchievementType)+ "."+ index.ToString();
         CloudPlayServices.instance.ReportAchievement(achievementCode);
        }
    }

    /// <summary>
    /// Toggles go's CheckBox and does nothing when go has none.
    /// </summary>
    public void OnCheckBoxClick(GameObject go)
    {
        if (go.GetComponent<CheckBox>() != null)
        {
            go.GetComponent<CheckBox>().Toggle();
        }
    }
	/// <summary>
	/// Shares the current vehicle by its ID through Feisbuuk.BragVehicle, passing the clicked
	/// object along.
	/// </summary>
	public void OnFacebookShareButtonClicked(GameObject go)
	{
        Feisbuuk.BragVehicle(GameInfo.CurrentVehicle.GetID(),go);
	}
    public void OnTwitterShareButtonClicked(GameObject go)
    {
        // The Twitter share is a coroutine, so it runs across frames after this method returns.
        StartCoroutine(Feisbuuk.ShareCarToTwitter(GameInfo.CurrentVehicle.GetID(),go));
    }
    public void OnShareCancelButtonClicked(GameObject go)
    {
        
        // GetComponentInParent also checks go itself, so the panel is the nearest object up the
        // hierarchy that has a FacebookShare.
        GameObject panelToHide = go.transform.GetComponentInParent<FacebookShare>().gameObject;
        
        if (panelToHide != null)
        {
            UIManagerMenu.instance.HideShareWindow(panelToHide);
        }
    }

    /// <summary>
    /// Returns the sound to play instead of using a ref parameter. The out-of-coins dialog is
    /// closed before the gem check, so a failed check replaces it with the buy-gem confirmation. If
    /// the item isn't a GemDialog, only the stats are refreshed and Default is returned.
    /// </summary>
    public Enums.UISounds OnUseGemsButtonClicked(Component item)
    {
        Enums.UISounds currentSound = Enums.UISounds.Default;

        if (item != null && item is GemDialog)
        {
            GemDialog gemDialogItem = item as GemDialog;

            UIManagerMenu.instance.HideOutOfCoinsDialog();

            // Trades gems for the missing coins worked out when the dialog was opened; for a
            // 20000-coin shortfall that is 20 gems for 20000 credits.
            if (Shop.CanAfford(Enums.CreditType.PremiumCredits, gemDialogItem.GemsNeeded))
            {
                currentSound = Enums.UISounds.CashRegister;

                // Remove premium credits from the wallet and add the credits in the game
                PlayerProgression.PremiumCredits -= gemDialogItem.GemsNeeded;
                PlayerProgression.Credits += gemDialogItem.CoinsMissing;
            }
            else
            {
                currentSound = Enums.UISounds.Default;

                UIManagerMenu.instance.ShowBuyGemConfirmation();
            }
        }

        UIManagerMenu.instance.UpdateStats();

        return currentSound;
    }
	public void OnAchievementsTabClicked()
	{
		UIManagerMenu.instance.ShowAchievementsTab();
	}
	public void OnStatsTabClicked()
	{
		UIManagerMenu.instance.ShowStatsTab();
	}

    /// <summary>
    /// Nothing happens and currentSound stays unchanged when the tank is already full or the gems
    /// aren't enough. A successful refill sets fuel to MaxFuel, cancels the local notification with
    /// id 200, and saves the player data right away.
    /// </summary>
    public void OnBuyRefillFuelClicked(ShopItem parameter, ref Enums.UISounds currentSound)
    {
        // Only players with less than the max fuel can refill
        if ( (PlayerProgression.Fuel < PlayerProgression.MaxFuel) && Shop.CanAfford(Enums.CreditType.PremiumCredits, parameter.Price))
        {
            currentSound = Enums.UISounds.CashRegister;
			
            // fill the tank
            PlayerProgression.Fuel = PlayerProgression.MaxFuel;
            PlayerProgression.PremiumCredits -= parameter.Price;

            // update statistics and fuel remaining
            UIManagerMenu.instance.UpdateStats();

            // cancel fuel notification when the player already has 100% fuel
            LocalNotificationService.Instance.CancelScheculedLocalNotification(200);

            BellariaUtils.SavePlayerData();

            AnalyticsServices.Instance.CustomEvent("gem_purchase", new Dictionary<string, object> { { "fuel_refill", 1 } });
      
        }
    }

    /// <summary>
    /// Needs a FuelGod and a FuelDialog in the scene to refresh. When the gems aren't enough, the
    /// fuel window closes and the shop opens, returning to GameInfo.PreviousWindow.
    /// </summary>
    public void OnBuyUnlimitedFuelClicked(ShopItem parameter, ref Enums.UISounds currentSound)
    {
        if (Shop.CanAfford(Enums.CreditType.PremiumCredits, parameter.Price))
        {
            currentSound = Enums.UISounds.CashRegister;
            PlayerProgression.PremiumCredits -= parameter.Price;
            PlayerProgression.UnlimitedFuel = true;

            // Cancel all notifications to avoid a notification when we get new fuel from levels
            LocalNotificationService.Instance.CancelAllScheculedLocalNotifications();
            
            // update statistics and fuel remaining
            UIManagerMenu.instance.UpdateStats();

            // refresh the TimerText in FuelGod
            GameObject.FindObjectOfType<FuelGod>().Refresh();

            // refresh the FuelText in FuelDialog
            GameObject.FindObjectOfType<FuelDialog>().Refresh();
        }
        else
        {
            // If the user doesn't have enough credits, show the shop.
            UIManagerMenu.instance.HideFuelWindow();
            UIManagerMenu.instance.ShowShop(GameInfo.PreviousWindow);
        }
    }
    #endregion
   /// <summary>
   /// If "NextStoreRewardAd" is missing or can't be parsed, TryParse leaves nextRewardAd at
   /// DateTime.MinValue, so any current time counts as later. The ad reward character is then shown
   /// as soon as the "noSkipAd" placement is ready. This method only ever activates it.
   /// </summary>
   public void ShowAdRewardGuy()
    {
        DateTime nextRewardAd;
        DateTime.TryParse(PlayerPrefs.GetString("NextStoreRewardAd"), out nextRewardAd);
        if (Advertisement.isReady("noSkipAd"))
        {
            if (DateTime.Now.CompareTo(nextRewardAd) > 0)
            {
                UIManagerMenu.instance.AdRewardGuy.SetActive(true);
            }
        }
    }


    #region Options Panel Methods

    /// <summary>
    /// The options panel tabs are only passed on to UIManagerMenu.
    /// </summary>
    public void OnOptionsTabClicked()
    {
        UIManagerMenu.instance.ShowOptionsTab();
    }

    public void OnServicesTabClicked()
    {
        UIManagerMenu.instance.ShowServicesTab();
    }

    public void OnCreditsTabClicked()
    {
        UIManagerMenu.instance.ShowCreditsTab();
    }

    #endregion
    #region Facebook Events
    /// <summary>
    /// Opens the page in the browser, stores Constants.TRUE under "Liked", and hides the clicked
    /// button.
    /// </summary>
    public void OnFacebookLikeButtonClicked(GameObject go)
    {
        Application.OpenURL("https://social.example/pages/game-page");

        PlayerPrefs.SetString("Liked", Constants.TRUE);

        go.SetActive(false);
    }
    #endregion

    #region ExtraLevels
    /// <summary>
    /// The extra-levels handlers only pass the click on to UIManagerMenu, with the episode string
    /// unchanged where there is one.
    /// </summary>
    public void OnExtraLevelsToggleClicked()
    {
        UIManagerMenu.instance.ToggleExtraLevels();
    }
    public void OnExtraLevelsNotificationClicked(string episode)
    {
        UIManagerMenu.instance.ToggleExtraLevelsNotification(episode);
    }
    public void OnExtraLevelsNotificationCloseClicked()
    {
        UIManagerMenu.instance.ToggleExtraLevelsNotificationClose();
    }
    #endregion
}
