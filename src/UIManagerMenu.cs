/*
 * Drives the menu scene by switching inspector-assigned panels and dialogs on and off, and keeps
 * GameInfo.CurrentWindow and GameInfo.PreviousWindow in step with what is shown. On Start it
 * chooses the screen to open from the window left in GameInfo, initialising the game through
 * BellariaUtils first when PlayerProgression is not yet initialized, then fills the currency, fuel
 * and level readouts. Most Show methods copy the current window into PreviousWindow before
 * switching, and their Hide partners copy it back, so only one step of back-navigation is held.
 * Tuning moves the selected car object out of its garage slot and under TuningPanel, recording the
 * slot in GameInfo.GarageSlot. Fade coroutines hand off between the episode selector and tuning
 * behind a full-screen Fader sprite, and many lookups go through child names, so renaming scene
 * objects breaks them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

/// <summary>
/// A single instance is expected per scene and is reached through the static instance property.
/// </summary>
public class UIManagerMenu : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Backing field for instance, filled lazily on first access rather than in Awake.
    /// </summary>
    private static UIManagerMenu _instance;

    /// <summary>
    /// Returns the cached component, or searches the scene when the cache is null; Unity's
    /// overloaded null check also treats a destroyed component as null, so the search runs again
    /// after a scene reload. If no UIManagerMenu exists, the property returns null.
    /// </summary>
    public static UIManagerMenu instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<UIManagerMenu>();

            return _instance;
        }
    }

    public MapSlider MapSlider;

    public GameObject Background;
    public GameObject EpisodePanel;
    public GameObject GaragePanel;
    public GameObject TuningPanel;
    public GameObject OptionsPanel;
    public GameObject ShopPanel;
    public GameObject OutOfOrderMask;
    public GameObject TopBar;
    public GameObject BottomBar;
    public GameObject TabContainer;
    public GameObject LevelPanel;
    public GameObject BossPanel;
    public GameObject EndlessPanel;
    public GameObject StatsPanel;
    public GameObject FuelPanel;
    public GameObject GoreDialog;
    public GameObject SpinWheelDropDown;
    public GameObject NotificationDialog;
    public GameObject StatsContainer;
    public GameObject FuelContainer;
    public GameObject OutOfCoinsDialog;
    public GameObject BuyGemsDialog;
    public GameObject ExitConfirmationDialog;
    public GameObject GarageButton;
    public GameObject NextButton;
    public GameObject PreviousButton;
    public GameObject ExtraButton;
    /// <summary>
    /// Full-screen sprite whose alpha the fade coroutines animate; it is active only while a fade
    /// runs.
    /// </summary>
    public GameObject Fader;
    /// <summary>
    /// Overlay switched by SetLoadingMask, which also writes its translated "Text" child.
    /// </summary>
    public GameObject LoadingMask;
    public GameObject AdRewardGuy;
    public GameObject FacebookConnectDialog;
    public GameObject UpgradeDialog;
    public GameObject ExtraLevelsPanel;

    /// <summary>
    /// Set once in Start from the "Map Holder" child of EpisodePanel.
    /// </summary>
    public Transform MapHolder { get; set; }

    public TextMesh CreditsText;
    public TextMesh PremiumCreditsText;
    public TextMesh GooglePlayConnectButton;

    public Sprite GooglePlayConnect;
    public Sprite GooglePlayDisconnect;
    public GameObject GooglePlayConnectButtonGO;
    public GameObject GooglePlayServiceButton;

    /// <summary>
    /// Indices used in this class: 0, 1 and 3 for the bottom-bar arrow icons, 4 for an unselected
    /// tab and 5 for the selected tab, so the array needs at least six entries.
    /// </summary>
    public Sprite[] ExtraIcons;
    public Sprite[] UpgradeSprites;
    public Sprite[] StarIcons;
    public Sprite[] CheckpointIcons;

    /// <summary>
    /// Set to true by SetFacebookData once Facebook data has arrived.
    /// </summary>
    public bool FacebookFriendsReady { get; set; }

    /// <summary>
    /// The tab and tab-content fields are looked up in LoadTuning and read by UpdateTabs, so
    /// UpdateTabs and ChangeTab depend on LoadTuning having run first.
    /// </summary>
    private GameObject carTab;
    private GameObject carTabContent;
    private GameObject characterTab;
    private GameObject characterTabContent;
    private GameObject freakStuffTab;
    private GameObject freakStuffTabContent;
    private GameObject carPrefab;
    private GameObject bossAvailableContainer;
    private GameObject bossNotAvailableContainer;
    private Sprite mask;
    #endregion

    #region Unity Methods

    /// <summary>
    /// Unity entry point for the menu scene; it decides which screen is shown when the scene loads.
    /// </summary>
    void Start()
    {
        // MapHolder must be assigned before the gore check below, which looks up a child of it.
        MapHolder = EpisodePanel.transform.FindChild("Map Holder");

        // With gore on, the map bunny's BoxCollider2D is switched off.
        if (GameInfo.GoreEnabled)
            MapHolder.transform.FindChild("Map Bunny Container/Map Bunny").gameObject.GetComponent<BoxCollider2D>().enabled = false;
        
        // SetupUI runs first because it may call BellariaUtils.InitGame, and UpdateStats reads
        // PlayerProgression values.
        SetupUI();
        UpdateStats();
    }

    #endregion Unity Methods

    #region Public Methods

    /// <summary>
    /// Maps the window stored in GameInfo to a screen: Daily reopens the episode selector, Game
    /// reopens tuning, and Start or any unlisted window falls back to the start screen.
    /// </summary>
    private void SetupUI()
    {
        switch(GameInfo.CurrentWindow)
        {
            // Start only initialises the game when PlayerProgression has not been set up yet, so
            // returning to Start later skips InitGame.
            case Enums.Window.Start:
                if (PlayerProgression.Initialized == false)
                {
                    BellariaUtils.SetFrameCap();
                    BellariaUtils.InitGame();
                }
                LoadStartScreen(true);
                break;
            case Enums.Window.EpisodeSelector:
                LoadEpisodeSelector();
                break;
            case Enums.Window.Daily:
                LoadEpisodeSelector();
                break;
            case Enums.Window.Garage:
                LoadGarage();
                break;
            case Enums.Window.Tuning:
                LoadTuning();
                break;
            // Coming back from a game lands on tuning; LoadTuning then sees PreviousWindow and
            // handles the curtain and the car deliverer.
            case Enums.Window.Game:
                LoadTuning();
                break;
            default:
                // On a cold start the loaded scene index picks a provisional window (0 gives
                // Splash, 2 gives Start, 3 gives Game, any other index leaves it unchanged) before
                // InitGame runs; LoadStartScreen below then sets the window to Start.
                if (PlayerProgression.Initialized == false)
                {
                    switch (Application.loadedLevel)
                    {
                        case 0:
                            GameInfo.CurrentWindow = Enums.Window.Splash;
                            break;
                        case 2:
                            GameInfo.CurrentWindow = Enums.Window.Start;
                            break;
                        case 3:
                            GameInfo.CurrentWindow = Enums.Window.Game;
                            break;
                    }
                    BellariaUtils.SetFrameCap();
                    BellariaUtils.InitGame();
                }
                LoadStartScreen(true);
                break;
        }
    }

    /// <summary>
    /// With softReset true it switches to the Start window and activates GaragePanel in this scene;
    /// with false it sets the next scene to Menu and loads the preloader scene instead.
    /// </summary>
    public void LoadStartScreen(bool softReset = true)
    {
        GameInfo.CurrentWindow = Enums.Window.Start;
        if (softReset)
        {
            this.GaragePanel.SetActive(true);
        }
        else
        {
            GameInfo.NextScene = Enums.Scene.Menu;
            Application.LoadLevel(Constants.PRELOADER_SCENE);
        }
    }

    /// <summary>
    /// Opens the episode selector and extra-levels panel, and may pop the Facebook connect dialog
    /// once.
    /// </summary>
    public void LoadEpisodeSelector()
    {
        GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
        this.EpisodePanel.SetActive(true);
        ExtraLevelsPanel.SetActive(true);

        // A missing "NumOfStartUps" key reads as 0, so the dialog condition below cannot match
        // until the count has been saved elsewhere.
        int numOfStartUps = PlayerPrefs.GetInt("NumOfStartUps");

        // All three must hold: the dialog has never been shown, the start-up count is exactly 3,
        // and the Facebook reward has not been claimed. For example, a count of 3 with both flags
        // at 0 shows it, while a count of 4 never does.
        if (PlayerPrefs.GetInt("isFacebookDialogShown", 0) == 0 && numOfStartUps == 3 && PlayerPrefs.GetInt("isFacebookRewardClaimed", 0) == 0)
        {
            // The shown flag is written before the dialog opens, so closing the dialog without
            // connecting still keeps it from appearing again.
            PlayerPrefs.SetInt("isFacebookDialogShown", 1);
            ShowFacebookConnectDialog();
        }
    }

    /// <summary>
    /// Sets the "wave" bool on the Animator of the "Garage Button" child; StopAnimation clears it.
    /// </summary>
    private void StartAnimation()
    {
        GarageButton.transform.FindChild("Garage Button").GetComponent<Animator>().SetBool("wave", true);
    }

    private void StopAnimation()
    {
        GarageButton.transform.FindChild("Garage Button").GetComponent<Animator>().SetBool("wave", false);
    }

    /// <summary>
    /// Only hides the panels; CurrentWindow is left for the next screen to set, as FadeInTuning
    /// does through LoadTuning.
    /// </summary>
    public void HideEpisodeSelector()
    {
        this.EpisodePanel.SetActive(false);
        ExtraLevelsPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the garage screen, lays out the bottom bar for it and refreshes every car's upgrade
    /// graphics from saved progression.
    /// </summary>
    public void LoadGarage()
    {
        GameInfo.CurrentWindow = Enums.Window.Garage;
        this.GaragePanel.SetActive(true);

        if(BottomBar.activeSelf == false)
            BottomBar.SetActive(true);

        if(PreviousButton.activeSelf == true)
            PreviousButton.SetActive(false);

        if (ExtraButton.activeSelf == true)
            ExtraButton.SetActive(false);

        if (Background.activeSelf == false)
            Background.SetActive(true);

        // The garage puts the Previous button at x = -5.2, while LoadTuning moves the same button
        // to x = 2.5, so each screen must set its own position.
        BottomBar.transform.FindChild("Previous Button").localPosition = new Vector3(-5.2f, -0.9f, 0);

        GameObject nextIcon = BottomBar.transform.FindChild("Next Button").FindChild("Next Icon Sprite").gameObject;
        GameObject previousIcon = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Icon Sprite").gameObject;

        TextMesh previousText = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Text").GetComponent<TextMesh>();
        TextMesh nextText = BottomBar.transform.FindChild("Next Button").FindChild("Next Text").GetComponent<TextMesh>();

        if (nextIcon != null)
        {
            // Garage uses icons 3 and 1 for Next and Previous; tuning uses 1 and 0.
            nextIcon.GetComponent<SpriteRenderer>().sprite = ExtraIcons[3];
            previousIcon.GetComponent<SpriteRenderer>().sprite = ExtraIcons[1];
            nextText.text = Translatable.GetTranslation("Common.Next");
            previousText.text = Translatable.GetTranslation("Common.Previous");
        }

        // Each UpgradeGraphics in the scene is matched by CarCode to a fixed index into
        // PlayerProgression.Vehicles, First to 0 through Fifth to 4; any other code is left
        // untouched.
        foreach (UpgradeGraphics graphics in FindObjectsOfType<UpgradeGraphics>())
        {
            switch (graphics.CarCode)
            {
                case Enums.Vehicle.First:
                    graphics.UpdateParts(PlayerProgression.Vehicles[0]);
                    break;
                case Enums.Vehicle.Second:
                    graphics.UpdateParts(PlayerProgression.Vehicles[1]);
                    break;
                case Enums.Vehicle.Third:
                    graphics.UpdateParts(PlayerProgression.Vehicles[2]);
                    break;
                case Enums.Vehicle.Fourth:
                    graphics.UpdateParts(PlayerProgression.Vehicles[3]);
                    break;
                case Enums.Vehicle.Fifth:
                    graphics.UpdateParts(PlayerProgression.Vehicles[4]);
                    break;
            }
        }

        // Arriving from a game or a daily run closes the curtain transition and removes the "Car
        // Deliverer" object.
        if (GameInfo.PreviousWindow == Enums.Window.Game || GameInfo.PreviousWindow == Enums.Window.Daily)
        {
            CurtainPanel.instance.Toggle();
            Destroy(GameObject.Find("Car Deliverer"));
        }
    }

    /// <summary>
    /// Shows the tuning screen, always starting on the Car tab, and places the current car object
    /// on the tuning panel.
    /// </summary>
    public void LoadTuning()
    {
        GameInfo.CurrentWindow = Enums.Window.Tuning;
        GameInfo.CurrentTab = Enums.Tab.Car;
        
        if(TopBar.activeSelf == false)
            TopBar.SetActive(true);

        if (Background.activeSelf == false)
            Background.SetActive(true);

        BottomBar.SetActive(true);
        PreviousButton.SetActive(true);
        NextButton.SetActive(true);
        ExtraButton.SetActive(true);
        // The garage button is hidden here; LoadGarage does not turn it back on.
        GarageButton.SetActive(false);

        // Moves the Previous button to the tuning layout; compare the -5.2 position set by
        // LoadGarage.
        BottomBar.transform.FindChild("Previous Button").localPosition = new Vector3(2.5f, -0.9f, 0);

        GameObject nextIcon = BottomBar.transform.FindChild("Next Button").FindChild("Next Icon Sprite").gameObject;
        GameObject previousIcon = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Icon Sprite").gameObject;

        TextMesh previousText = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Text").GetComponent<TextMesh>();
        TextMesh nextText = BottomBar.transform.FindChild("Next Button").FindChild("Next Text").GetComponent<TextMesh>();

        if (nextIcon != null)
        {
            nextIcon.GetComponent<SpriteRenderer>().sprite = ExtraIcons[1];
            previousIcon.GetComponent<SpriteRenderer>().sprite = ExtraIcons[0];
            nextText.text = Translatable.GetTranslation("Common.Next");
            previousText.text = Translatable.GetTranslation("Common.Previous");
        }

        this.TuningPanel.SetActive(true);

        // The garage path: only when a car object is already chosen and the player came from the
        // garage (HideGarage sets that PreviousWindow) is that object carried over as is.
        if (GameInfo.CarPrefab != null && GameInfo.PreviousWindow == Enums.Window.Garage)
        {
            // The car's current parent is remembered as the garage slot before it is reparented,
            // so it can be returned to the garage later.
            GameInfo.GarageSlot = GameInfo.CarPrefab.transform.parent.gameObject;

            GameInfo.CarPrefab.transform.parent = TuningPanel.transform;
            GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().SetUpgrades(true);

            // The "Item" anchor is repositioned before its position is read, so the car lands on
            // the updated spot.
            TuningPanel.transform.FindChild("Item").GetComponent<RepositionGUI>().Reposition();
            GameInfo.CarPrefab.transform.position = TuningPanel.transform.FindChild("Item").position;
            TuningPanel.GetComponent<TuningPanel>().SetDude(GameInfo.CarPrefab.transform.FindChild("Dude Point"));
        }
        else
        {
            Debug.Log(GameInfo.PreviousWindow);
            // Arrivals from a game, a daily run or the spin wheel close the curtain and remove the
            // "Car Deliverer" first; other sources go straight to choosing the car.
            if (GameInfo.PreviousWindow == Enums.Window.Game || GameInfo.PreviousWindow == Enums.Window.Daily ||
                GameInfo.PreviousWindow == Enums.Window.SpinWheel)
            {
                CurtainPanel.instance.Toggle();
                Destroy(GameObject.Find("Car Deliverer"));
            }

            // SetCarPrefab chooses the car from GameInfo.CurrentVehicle; SetDude then reads the
            // "Dude Point" child of whatever GameInfo.CarPrefab holds afterwards.
            SetCarPrefab();
            TuningPanel.GetComponent<TuningPanel>().SetDude(GameInfo.CarPrefab.transform.FindChild("Dude Point"));
        }

        // Tab objects are looked up here on every call and then used by UpdateTabs.
        carTab = TabContainer.transform.FindChild("Tab 1").gameObject;
        characterTab = TabContainer.transform.FindChild("Tab 2").gameObject;
        freakStuffTab = TabContainer.transform.FindChild("Tab 3").gameObject;

        carTabContent = TabContainer.transform.FindChild("Tab 1 Content").gameObject;
        characterTabContent = TabContainer.transform.FindChild("Tab 2 Content").gameObject;
        freakStuffTabContent = TabContainer.transform.FindChild("Tab 3 Content").gameObject;

        UpdateTabs();
        MenuEvents.instance.ShowAdRewardGuy();
    }

    /// <summary>
    /// Finds the garage car whose CarCode equals the current vehicle's ID, refreshes its parts and
    /// moves it under TuningPanel at the "Item" position.
    /// </summary>
    public void SetCarPrefab()
    {
        // GaragePanel is switched on for the search because GetComponentsInChildren without
        // includeInactive skips inactive objects; it is switched off again at the end, after the
        // chosen car has left it.
        this.GaragePanel.SetActive(true);
        foreach (UpgradeGraphics graphics in this.GaragePanel.GetComponentsInChildren<UpgradeGraphics>())
        {
            // Every matching entry is processed, so with duplicate codes the last match ends up in
            // GameInfo.CarPrefab.
            if (graphics.CarCode == GameInfo.CurrentVehicle.GetID())
            {
                graphics.UpdateParts(GameInfo.CurrentVehicle);

                GameInfo.CarPrefab = graphics.gameObject;
                GameInfo.GarageSlot = GameInfo.CarPrefab.transform.parent.gameObject;

                GameInfo.CarPrefab.transform.parent = TuningPanel.transform;
                GameInfo.CarPrefab.transform.position = TuningPanel.transform.FindChild("Item").position;
            }
        }

        // On this path upgrades are only shown when a boost is enabled, while the garage path in
        // LoadTuning always calls SetUpgrades(true).
        if(GameInfo.BoostEnabled)
            GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().SetUpgrades(true);

        this.GaragePanel.SetActive(false);
    }
    
    /// <summary>
    /// Loads tuning behind an opaque Fader, then lowers alpha by deltaTime each frame from 1 until
    /// it drops below 0, about one second; at 60 fps that is roughly 60 frames of about 0.0167
    /// each.
    /// </summary>
    IEnumerator FadeInTuning()
    {
        LoadTuning();

        float alpha = 1;
        Fader.SetActive(true);

        while(alpha >= 0)
        {
            Fader.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            alpha -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Fader.SetActive(false);

        // The back button is re-enabled only once the fade has finished.
        MenuEvents.instance.BackButtonDisabled = false;
    }

    /// <summary>
    /// Raises the Fader alpha from 0 until it passes 1, about one second, then hides tuning and
    /// chains into FadeInEpisodeSelector; callers must start it with StartCoroutine.
    /// </summary>
    public IEnumerator FadeOutTuning()
    {
        float alpha = 0;
        Fader.SetActive(true);

        while (alpha <= 1)
        {
            Fader.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            alpha += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // HideTuning records Tuning as the previous window before the episode selector loads.
        HideTuning();

        StartCoroutine(FadeInEpisodeSelector());
    }

    /// <summary>
    /// Same shape as FadeInTuning, but alpha falls by twice deltaTime, so the fade lasts about half
    /// a second.
    /// </summary>
    IEnumerator FadeInEpisodeSelector()
    {
        LoadEpisodeSelector();

        float alpha = 1f;
        Fader.SetActive(true);

        while (alpha >= 0)
        {
            Fader.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            alpha -= Time.deltaTime * 2;
            yield return new WaitForEndOfFrame();
        }
        Fader.SetActive(false);

        MenuEvents.instance.BackButtonDisabled = false;
    }

    /// <summary>
    /// Fades to opaque in about half a second, hides the episode selector and then runs the
    /// one-second FadeInTuning.
    /// </summary>
    public IEnumerator FadeOutEpisodeSelector()
    {
        float alpha = 0;
        Fader.SetActive(true);

        while (alpha <= 1)
        {
            Fader.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            alpha += Time.deltaTime * 2;
            yield return new WaitForEndOfFrame();
        }
        HideEpisodeSelector();

        StartCoroutine(FadeInTuning());

    }

    /// <summary>
    /// Recording Tuning as the previous window lets later screens tell where the player came from.
    /// </summary>
    public void HideTuning()
    {
        this.TuningPanel.SetActive(false);
        GameInfo.PreviousWindow = Enums.Window.Tuning;
    }

    /// <summary>
    /// Recording Garage here is what sends LoadTuning down its branch that carries the existing car
    /// object over.
    /// </summary>
    public void HideGarage()
    {
        this.GaragePanel.SetActive(false);
        GameInfo.PreviousWindow = Enums.Window.Garage;
    }

    /// <summary>
    /// Remembers the current window, closes the shop if open and shows options with each toggle's
    /// "Disabled" overlay matched to the settings.
    /// </summary>
    public void ShowOptions()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Options;

        if(ShopPanel.activeSelf == true)
            ShopPanel.SetActive(false);

        this.OptionsPanel.SetActive(true);

        // For sound effects and music the overlay is only switched off when the setting is on; the
        // gore overlay is set in both directions.
        if (GameInfo.SFXEnabled)
            GameObject.Find("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;

        if (GameInfo.MusicEnabled)
            GameObject.Find("Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;

        if (GameInfo.GoreEnabled)
            GameObject.Find("Gore Button/Gore Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
        else
            GameObject.Find("Gore Button/Gore Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = true;
    }

    public void HideOptions()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        this.OptionsPanel.SetActive(false);
    }

    /// <summary>
    /// The dialog is activated before the search because GetComponentInChildren without
    /// includeInactive skips inactive objects; the coin and gem numbers are passed through only
    /// when a GemDialog is found.
    /// </summary>
    public void ShowOutOfCoinsDialog(int missingCoins, int gemPrice, int price)
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.UseGems;
        OutOfCoinsDialog.SetActive(true);

        GemDialog gemDialog = OutOfCoinsDialog.GetComponentInChildren<GemDialog>();
        if (gemDialog != null)
        {
            gemDialog.Setup(missingCoins, gemPrice, price);
        }
        
    }

    public void HideOutOfCoinsDialog()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        OutOfCoinsDialog.SetActive(false);
    }

    /// <summary>
    /// This does not save the current window, so hiding it returns to the window stored earlier.
    /// For example, from Tuning, ShowOutOfCoinsDialog stores Tuning and sets UseGems;
    /// ShowBuyGemConfirmation sets BuyGems; HideBuyGemConfirmation goes back to Tuning.
    /// </summary>
    public void ShowBuyGemConfirmation()
    {
        GameInfo.CurrentWindow = Enums.Window.BuyGems;
        BuyGemsDialog.SetActive(true);
    }

    public void HideBuyGemConfirmation()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        BuyGemsDialog.SetActive(false);
    }

    public void ShowExitConfirmationDialog()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.QuitConfirmation;
        ExitConfirmationDialog.SetActive(true);
    }

    public void HideExitConfirmationDialog()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        ExitConfirmationDialog.SetActive(false);
    }

    public void ShowFacebookConnectDialog()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.FacebookConnectDialog;
        FacebookConnectDialog.SetActive(true);
    }

    /// <summary>
    /// Restores the previous window, then closes the dialog only if its root is currently open,
    /// since Toggle would otherwise open it.
    /// </summary>
    public void CloseUpgradeNotificationDialog()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;

        if(UpgradeDialog.GetComponent<TogglePanel>().root.activeSelf)
            UpgradeDialog.GetComponent<TogglePanel>().Toggle();
    }

    /// <summary>
    /// Closes the dialog if open without touching the window state, unlike
    /// CloseUpgradeNotificationDialog.
    /// </summary>
    public void HideUpgradeNotificationDialog()
    {
        if (UpgradeDialog.GetComponent<TogglePanel>().root.activeSelf)
            UpgradeDialog.GetComponent<TogglePanel>().Toggle();
    }

    /// <summary>
    /// Copies the clicked button's Parameter and its parent's name onto the dialog's Play Button,
    /// then opens the dialog; go needs a Button component and a parent.
    /// </summary>
    public void ShowUpgradeNotificationDialog(GameObject go)
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.UpgradeNotificationDialog;

        UpgradeDialog.transform.FindChild("root/Play Button").GetComponent<Button>().Parameter = go.GetComponent<Button>().Parameter;
        UpgradeDialog.transform.FindChild("root/Play Button").GetComponent<Button>().EpisodeName = go.transform.parent.name;

        UpgradeDialog.GetComponent<TogglePanel>().Toggle();
    }

    public void ShowGoreNotificationDialog()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.GoreNotificationDialog;
        GoreDialog.GetComponent<TogglePanel>().Toggle();
    }

    /// <summary>
    /// Restores the previous window and closes the dialog only if its root is open;
    /// HideGoreNotificationDialog does the same steps.
    /// </summary>
    public void CloseGoreNotificationDialog()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        if(GoreDialog.GetComponent<TogglePanel>().root.activeSelf)
            GoreDialog.GetComponent<TogglePanel>().Toggle();
    }

    public void HideGoreNotificationDialog()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        if (GoreDialog.GetComponent<TogglePanel>().root.activeSelf)
            GoreDialog.GetComponent<TogglePanel>().Toggle();
    }

    public void HideFacebookConnectDialog()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        FacebookConnectDialog.SetActive(false);
    }

    /// <summary>
    /// The panel's current state decides the bookkeeping: closing restores the saved window and
    /// records ExtraLevels as previous, opening saves the current window first.
    /// </summary>
    public void ToggleExtraLevels()
    {
        if (ExtraLevelsPanel.GetComponent<TogglePanel>().root.activeSelf)
        {
            GameInfo.CurrentWindow = GameInfo.PreviousWindow;
            GameInfo.PreviousWindow = Enums.Window.ExtraLevels;
        }
        else
        {
            GameInfo.PreviousWindow = GameInfo.CurrentWindow;
            GameInfo.CurrentWindow = Enums.Window.ExtraLevels;
        }

        ExtraLevelsPanel.GetComponent<TogglePanel>().Toggle();
    }

    /// <summary>
    /// "Escobar" uses the "Map.Escobar2" key while any other episode uses "Map." plus its name; the
    /// result is passed as the argument of the "ExtraLevels.BeatBoss" text.
    /// </summary>
    public void ToggleExtraLevelsNotification(string episode)
    {
        string translation;

        if (episode == "Escobar")
            translation = Translatable.GetTranslation("Map." + episode + "2");
        else
            translation = Translatable.GetTranslation("Map." + episode);

        ExtraLevelsPanel.transform.FindChild("root/Notification Dialog/root/Notification Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("ExtraLevels.BeatBoss", translation);
        // Toggle opens the notification here; ToggleExtraLevelsNotificationClose toggles the same
        // dialog again.
        ExtraLevelsPanel.transform.FindChild("root/Notification Dialog").GetComponent<TogglePanel>().Toggle();
    }

    public void ToggleExtraLevelsNotificationClose()
    {
        ExtraLevelsPanel.transform.FindChild("root/Notification Dialog").GetComponent<TogglePanel>().Toggle();
    }

    /// <summary>
    /// The previous window comes from the caller rather than from CurrentWindow, so HideShop
    /// returns to whatever window the caller passed.
    /// </summary>
    public void ShowShop(Enums.Window previousWindow)
    {
        GameInfo.PreviousWindow = previousWindow;
        GameInfo.CurrentWindow = Enums.Window.Shop;

        if (OptionsPanel.activeSelf == true)
            OptionsPanel.SetActive(false);

        if (LevelPanel.activeSelf == true)
            LevelPanel.SetActive(false);

        if (BossPanel.activeSelf == true)
            BossPanel.SetActive(false);

        if (EndlessPanel.activeSelf == true)
            EndlessPanel.SetActive(false);

        // Each FrontMostHack under "Shop Button" is set while the shop is open; HideShop clears
        // them again.
        foreach (FrontMostHack frontHack in GameObject.Find("Shop Button").GetComponentsInChildren<FrontMostHack>())
        {
            frontHack.Set(true);
        }

        ShopPanel.SetActive(true);
        // Runs after ShopPanel is activated; FindObjectOfType returns only active objects.
        FindObjectOfType<IAPItems>().InitAndFormat();
    }

    public void ShowLevelPreview()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.LevelPreview;

        LevelPanel.SetActive(true);
    }

    public void ShowEndlessPreview()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.EndlessPreview;

        EndlessPanel.SetActive(true);
    }

    public void ShowBossPreview()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.BossPreview;

        BossPanel.SetActive(true);
    }

    public void HideBossPreview()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        BossPanel.SetActive(false);
    }

    public void HideLevelPreview()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        LevelPanel.SetActive(false);
    }
    public void HideEndlessPreview()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        EndlessPanel.SetActive(false);
    }

    public void HideShop()
    {
        foreach (FrontMostHack frontHack in GameObject.Find("Shop Button").GetComponentsInChildren<FrontMostHack>())
        {
            frontHack.Set(false);
        }

        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        ShopPanel.SetActive(false);
    }

    /// <summary>
    /// Writes fuel, credits, gems and level progress into the top-bar text and bar scales, then
    /// refreshes every ShopItem in the scene.
    /// </summary>
    public void UpdateStats()
    {
        // With unlimited fuel the fuel text, warning icon and bar are left as they are.
        if (!PlayerProgression.UnlimitedFuel)
        {
            FuelContainer.transform.FindChild("Fuel Text").GetComponent<TextMesh>().text = BellariaUtils.GetFuelText();

            // Below one unit of fuel the FuelNotification on the icon is enabled; otherwise it is
            // disabled.
            if (PlayerProgression.Fuel < 1)
                FuelContainer.transform.FindChild("Fuel Icon").GetComponent<FuelNotification>().enabled = true;
            else
                FuelContainer.transform.FindChild("Fuel Icon").GetComponent<FuelNotification>().enabled = false;

            Transform progress = FuelContainer.transform.FindChild("Fuel Progress Bar");
            // Mathf.Lerp clamps its factor to 0..1, so the bar width runs from 0 to 0.68 and stops
            // at 0.68 if Fuel exceeds MaxFuel. For example, Fuel 3 of MaxFuel 5 gives 0.6 and an
            // x-scale of 0.408.
            progress.localScale = new Vector3(Mathf.Lerp(0, 0.68f, (float)PlayerProgression.Fuel/(float)PlayerProgression.MaxFuel), progress.localScale.y, progress.localScale.z);
        }

        CreditsText.text = PlayerProgression.Credits.ToString();
        PremiumCreditsText.text = PlayerProgression.PremiumCredits.ToString();

        Transform levelProgress = StatsContainer.transform.FindChild("Progress Bar");
        // Same mapping onto 0..0.36 for experience toward the next level; 50 of 200 gives 0.25 and
        // an x-scale of 0.09.
        levelProgress.localScale = new Vector3(Mathf.Lerp(0, 0.36f, (float)PlayerProgression.Experience / (float)GameInfo.ExpNeededForNextLevel), levelProgress.localScale.y, levelProgress.localScale.z);
        StatsContainer.transform.FindChild("Level Text").GetComponent<TextMesh>().text = PlayerProgression.Level.ToString();

        foreach (ShopItem shopItem in FindObjectsOfType<ShopItem>())
        {
            shopItem.Refresh();
        }
    }

    /// <summary>
    /// Relies on the tab objects cached by LoadTuning.
    /// </summary>
    public void ChangeTab(Enums.Tab tab)
    {
        GameInfo.CurrentTab = tab;
        UpdateTabs();
    }

    public void ShowStatsWindow()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Stats;
        StatsPanel.SetActive(true);
    }

    public void ShowFuelWindow()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Fuel;
        FuelPanel.SetActive(true);
    }

    public void HideFuelWindow()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        FuelPanel.SetActive(false);
    }

    public void HideStatsWindow()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        StatsPanel.SetActive(false);
    }

    public void UpdateProgression()
    {
    }

    /// <summary>
    /// FindObjectOfType sees only active objects, so this works once a StatsDialog is active in the
    /// scene; ShowStatsTab works the same way.
    /// </summary>
    public void ShowAchievementsTab()
    {
        StatsDialog dialog = FindObjectOfType<StatsDialog>();

        dialog.SwitchTab(Enums.StatsTab.Achievements);
    }

    public void ShowStatsTab()
    {
        StatsDialog dialog = FindObjectOfType<StatsDialog>();

        dialog.SwitchTab(Enums.StatsTab.Stats);
    }

    /// <summary>
    /// The message is translated and written even when value is false, so the text is replaced on
    /// every call.
    /// </summary>
    public void SetLoadingMask(bool value, string messageKey = "Facebook.Processing")
    {
        LoadingMask.transform.FindChild("Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(messageKey);
        LoadingMask.SetActive(value);
    }

    /// <summary>
    /// Same as the overload above, then also sets the LoadingMask component's Timeout.
    /// </summary>
    public void SetLoadingMask(bool value, float timeout, string messageKey = "Facebook.Processing")
    {
        LoadingMask.transform.FindChild("Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(messageKey);
        LoadingMask.SetActive(value);
        LoadingMask.GetComponent<LoadingMask>().Timeout = timeout;
    }

    /// <summary>
    /// Passes value to SetState on every FacebookButton currently found in the scene.
    /// </summary>
    public void SetFacebookButtons(bool value)
    {
        FacebookButton[] facebook = FindObjectsOfType<FacebookButton>();

        if (facebook != null && facebook.Length > 0)
        {
            for (int i = 0; i < facebook.Length; i++)
            {
                facebook[i].SetState(value);
            }
        }
    }

    /// <summary>
    /// Called once Facebook data is ready: clears the silent-login flag, marks friends ready and
    /// refreshes whichever view is showing.
    /// </summary>
    public void SetFacebookData()
    {
        Feisbuuk.SilentLogin = false;
        FacebookFriendsReady = true;
        ScoreBoard board = FindObjectOfType<ScoreBoard>();

        // The scoreboard refresh is chosen by window: LevelPreview calls Refresh, EndlessPreview
        // calls EndlessRefresh, and other windows skip it.
        if (GameInfo.CurrentWindow == Enums.Window.LevelPreview)
        {
            if(board != null)
                board.Refresh();
        }
        else if (GameInfo.CurrentWindow == Enums.Window.EndlessPreview)
        {
            if (board != null)
                board.EndlessRefresh();
        }

        if (EpisodePanel.activeSelf)
        {
            EpisodePanel.GetComponent<EpisodePanel>().Refresh();
        }
    }
    #endregion Public Methods

    #region Helper Methods
    /// <summary>
    /// The selected tab is moved to z = -1 and the others to z = 0.1; it also gets sprite 5 while
    /// the others get sprite 4, and only its content object stays active. Any tab value not listed
    /// falls back to the Car layout.
    /// </summary>
    private void UpdateTabs()
    {
        float zFront = -1;
        float zBack = 0.1f;
        switch (GameInfo.CurrentTab)
        {
            case Enums.Tab.Car:
                carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, zFront);
                characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, zBack);
                freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, zBack);

                carTabContent.SetActive(true);
                characterTabContent.SetActive(false);
                freakStuffTabContent.SetActive(false);

                carTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[5];
                characterTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                freakStuffTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                break;
            case Enums.Tab.Character:
                carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, zBack);
                characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, zFront);
                freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, zBack);

                carTabContent.SetActive(false);
                characterTabContent.SetActive(true);
                freakStuffTabContent.SetActive(false);

                carTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                characterTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[5];
                freakStuffTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                break;
            case Enums.Tab.FreakStuff:
                carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, zBack);
                characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, zBack);
                freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, zFront);

                carTabContent.SetActive(false);
                characterTabContent.SetActive(false);
                freakStuffTabContent.SetActive(true);

                carTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                characterTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                freakStuffTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[5];
                break;
            default:
                carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, zFront);
                characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, zBack);
                freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, zBack);

                carTabContent.SetActive(true);
                characterTabContent.SetActive(false);
                freakStuffTabContent.SetActive(false);

                carTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[5];
                characterTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                freakStuffTab.GetComponent<SpriteRenderer>().sprite = ExtraIcons[4];
                break;
        }
    }

    private void ShowNotification()
    {
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
        }
    }

    /// <summary>
    /// FindObjectOfType sees only active objects, so an OptionsDialog must be active; the Services
    /// and Credits variants below work the same way.
    /// </summary>
    public void ShowOptionsTab()
    {
        OptionsDialog dialog = FindObjectOfType<OptionsDialog>();
        dialog.SwitchTab(Enums.OptionsTab.Options);
    }

    public void ShowServicesTab()
    {
        OptionsDialog dialog = FindObjectOfType<OptionsDialog>();
        dialog.SwitchTab(Enums.OptionsTab.Services);
    }

    public void ShowCreditsTab()
    {
        OptionsDialog dialog = FindObjectOfType<OptionsDialog>();
        dialog.SwitchTab(Enums.OptionsTab.Credits);
    }

    /// <summary>
    /// Object.Destroy takes effect later in the frame, so the dialog is deactivated first to hide
    /// it at once.
    /// </summary>
    public void HideShareWindow(GameObject dialog)
    {
        dialog.SetActive(false);
        Destroy(dialog);
    }

    #endregion Helper Methods
}
