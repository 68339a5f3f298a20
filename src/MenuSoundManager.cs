/*
 * Plays the menu's FMOD music, ambience and one-shot effects. The inspector FMODAsset fields name
 * the events. Start creates music only when no MusicManager exists, and LoadSFX creates the effect
 * instances and the ambience, whose "level" parameter Update drives from the map's horizontal
 * scroll. GameInfo flags choose between normal and gore events and gate playback on MusicEnabled
 * and SFXEnabled, while PreviousWindow and CurrentWindow decide whether music, the map mix and the
 * jingle start. The Toggle methods react to settings changes, and OnDisable stops and releases
 * every instance the component holds.
 */
using System.Collections;
using FMOD.Studio;
using UnityEngine;

public class MenuSoundManager : MonoBehaviour {

    #region INSPECTOR

    static MenuSoundManager _instance;

    public FMODAsset MenuMusic;
    public FMODAsset MenuAmbience;
    public FMODAsset GoreMenuMusic;
    public FMODAsset GoreMenuAmbience;
    public FMODAsset ClickSound;
    public FMODAsset CurtainSound;
    public FMODAsset TabChangeSound;
    public FMODAsset CashRegisterSound;
    public FMODAsset UpgradeEffectSound;
    public FMODAsset Gasoline;
    public FMODAsset Splitter;
    public FMODAsset Jingle;
    public FMODAsset CheckpointJingle;
    public FMODAsset MapMix;

    #endregion

    /// <summary>
    /// Instances created from the assets above. They are null until LoadSFX or InitMusic creates
    /// them, and OnDisable releases them.
    /// </summary>
    FMOD.Studio.EventInstance music;
    FMOD.Studio.EventInstance menuAmbience;
    FMOD.Studio.EventInstance click;
    FMOD.Studio.EventInstance curtain;
    FMOD.Studio.EventInstance tab;
    FMOD.Studio.EventInstance cashRegister;
    FMOD.Studio.EventInstance upgradeEffect;
    FMOD.Studio.EventInstance gasolineEffect;
    FMOD.Studio.EventInstance splitterEffect;
    FMOD.Studio.EventInstance jingleEffect;
    FMOD.Studio.EventInstance checkpointJingleEffect;
    FMOD.Studio.EventInstance mapMix;


    FMOD.Studio.ParameterInstance musicMIX;
    /// <summary>
    /// Handle to the ambience's "level" parameter. It is fetched again whenever menuAmbience is
    /// replaced, so it always refers to the current instance.
    /// </summary>
    FMOD.Studio.ParameterInstance ambienceLEVEL;

    /// <summary>
    /// Lazy lookup, cached after the first successful search; returns null when no MenuSoundManager
    /// exists in the scene.
    /// </summary>
    public static MenuSoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuSoundManager>();
            }
            return _instance;
        }
    }

    void Start()
    {
        // Only when no MusicManager exists does this component add an FMOD_Listener and load its
        // own music, based on the window the player came from.
        if (MusicManager.Instance == null)
        {
            gameObject.AddComponent<FMOD_Listener>();
            LoadMusic(GameInfo.PreviousWindow);
        }

        // Effects are loaded whether or not this component loaded music.
        LoadSFX();
    }

    void Update()
    {
        // Maps the map's x position to 0..5. Lerp clamps x / -100 to 0..1, so x = -50 gives 2.5,
        // any x at or right of 0 gives 0, and anything at -100 or further left gives 5.
        if (ambienceLEVEL != null) ambienceLEVEL.setValue(Mathf.Lerp(0, 5, UIManagerMenu.instance.MapHolder.position.x / -100));
    }

    void OnDisable()
    {
        // Each instance is faded out and released; the null checks cover instances that were never
        // created.
        if (music != null)
        {
            music.stop(STOP_MODE.ALLOWFADEOUT);
            music.release();
        }

        if (menuAmbience != null)
        {
            menuAmbience.stop(STOP_MODE.ALLOWFADEOUT);
            menuAmbience.release();
        }

        if (click != null)
        {
            click.stop(STOP_MODE.ALLOWFADEOUT);
            click.release();
        }
        if (tab != null)
        {
            tab.stop(STOP_MODE.ALLOWFADEOUT);
            tab.release();
        }

        if (cashRegister != null)
        {
            cashRegister.stop(STOP_MODE.ALLOWFADEOUT);
            cashRegister.release();
        }

        if (curtain != null)
        {
            curtain.stop(STOP_MODE.ALLOWFADEOUT);
            curtain.release();
        }

        if (upgradeEffect != null)
        {
            upgradeEffect.stop(STOP_MODE.ALLOWFADEOUT);
            upgradeEffect.release();
        }

        if (gasolineEffect != null)
        {
            gasolineEffect.stop(STOP_MODE.ALLOWFADEOUT);
            gasolineEffect.release();
        }

        if (splitterEffect != null)
        {
            splitterEffect.stop(STOP_MODE.ALLOWFADEOUT);
            splitterEffect.release();
        }

        if (jingleEffect != null)
        {
            jingleEffect.stop(STOP_MODE.ALLOWFADEOUT);
            jingleEffect.release();
        }

        if (checkpointJingleEffect != null)
        {
            checkpointJingleEffect.stop(STOP_MODE.ALLOWFADEOUT);
            checkpointJingleEffect.release();
        }

        if (mapMix != null)
        {
            mapMix.stop(STOP_MODE.ALLOWFADEOUT);
            mapMix.release();
        }
    }

    void LoadSFX()
    {
        // GetEvent creates an instance for each asset. PlayClick, PlayCurtain, PlayTab and
        // PlayCashRegister call this method again when their instance is missing.
        click = FMOD_StudioSystem.instance.GetEvent(ClickSound);
        curtain = FMOD_StudioSystem.instance.GetEvent(CurtainSound);
        tab = FMOD_StudioSystem.instance.GetEvent(TabChangeSound);
        cashRegister = FMOD_StudioSystem.instance.GetEvent(CashRegisterSound);
        upgradeEffect = FMOD_StudioSystem.instance.GetEvent(UpgradeEffectSound);
        gasolineEffect = FMOD_StudioSystem.instance.GetEvent(Gasoline);
        splitterEffect = FMOD_StudioSystem.instance.GetEvent(Splitter);
        jingleEffect = FMOD_StudioSystem.instance.GetEvent(Jingle);
        checkpointJingleEffect = FMOD_StudioSystem.instance.GetEvent(CheckpointJingle);
        if (!GameInfo.GoreEnabled) menuAmbience = FMOD_StudioSystem.instance.GetEvent(MenuAmbience);
        else menuAmbience = FMOD_StudioSystem.instance.GetEvent(GoreMenuAmbience);

        // The parameter handle is taken from the ambience just created, so Update drives the
        // instance that is actually playing.
        menuAmbience.getParameter("level", out ambienceLEVEL);

        mapMix = FMOD_StudioSystem.instance.GetEvent(MapMix);

        // The map mix starts only when the player comes back from Daily, SpinWheel,
        // GoreNotificationDialog or Game straight into the episode selector; with SFX on, the
        // jingle and the ambience also start. Any other combination stops the map mix.
        if (GameInfo.PreviousWindow == Enums.Window.Daily ||
            GameInfo.PreviousWindow == Enums.Window.SpinWheel ||
            GameInfo.PreviousWindow == Enums.Window.GoreNotificationDialog ||
            GameInfo.PreviousWindow == Enums.Window.Game)
        {
            if (GameInfo.CurrentWindow == Enums.Window.EpisodeSelector)
            {
                mapMix.start();
                if (GameInfo.SFXEnabled)
                {
                    PlayJingle();
                    menuAmbience.start();
                }
            }
            else mapMix.stop(STOP_MODE.ALLOWFADEOUT);
        }
        else mapMix.stop(STOP_MODE.ALLOWFADEOUT);
    }

    /// <summary>
    /// Defaults to Garage, which passes the window test. Music starts only when it is enabled and
    /// the previous window is none of the five listed, or the current window is Tuning or Garage.
    /// For example, Game into Garage starts music, but Game into EpisodeSelector does not.
    /// InitMusic runs again just before start, so the new instance follows the current gore
    /// setting.
    /// </summary>
    void LoadMusic(Enums.Window previousWindow = Enums.Window.Garage)
    {
        if (music == null) InitMusic();
        if (GameInfo.MusicEnabled)
        {
            if ((previousWindow != Enums.Window.Daily &&
               previousWindow != Enums.Window.SpinWheel &&
               previousWindow != Enums.Window.Game &&
               previousWindow != Enums.Window.EpisodeSelector &&
               previousWindow != Enums.Window.GoreNotificationDialog) ||
               (GameInfo.CurrentWindow == Enums.Window.Tuning ||
               GameInfo.CurrentWindow == Enums.Window.Garage))
            {
                InitMusic();
                music.start();
            }
        }
    }
    void InitMusic()
    {
        // The instance it replaces is stopped and released, so it neither plays on nor leaks.
        StopMusic();
        if (music != null) music.release();
        if (!GameInfo.GoreEnabled) music = FMOD_StudioSystem.instance.GetEvent(MenuMusic);
        else music = FMOD_StudioSystem.instance.GetEvent(GoreMenuMusic);
    }

    void InitSFX()
    {
        // The ambience it replaces is stopped and released, and the map's "level" follows the new one.
        StopSFX();
        if (menuAmbience != null) menuAmbience.release();
        if (!GameInfo.GoreEnabled) menuAmbience = FMOD_StudioSystem.instance.GetEvent(MenuAmbience);
        else menuAmbience = FMOD_StudioSystem.instance.GetEvent(GoreMenuAmbience);
        menuAmbience.getParameter("level", out ambienceLEVEL);
    }

    void StopMusic()
    {
        if (music != null) music.stop(STOP_MODE.ALLOWFADEOUT);
    }

    void StopSFX()
    {
        if (menuAmbience != null) menuAmbience.stop(STOP_MODE.ALLOWFADEOUT);
    }

    /// <summary>
    /// With a MusicManager present, its StopMusic coroutine runs regardless of MusicEnabled.
    /// Otherwise music is loaded when enabled and stopped when disabled.
    /// </summary>
    public void ToggleMusic(Enums.Window previousWindow)
    {
        if (GameInfo.MusicEnabled && MusicManager.Instance == null) LoadMusic(previousWindow);
        else if (MusicManager.Instance != null)
        {
            StartCoroutine(MusicManager.Instance.StopMusic(gameObject));
        }
        else StopMusic();
    }

    /// <summary>
    /// The check reads GameInfo.PreviousWindow, not the argument. Turning SFX off stops only the
    /// ambience, because each one-shot checks SFXEnabled when it is played.
    /// </summary>
    public void ToggleSFX(Enums.Window previousWindow)
    {
        if (GameInfo.SFXEnabled)
        {
            if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector) menuAmbience.start();
        }
        else StopSFX();
    }
    /// <summary>
    /// On a gore toggle, music is stopped and reloaded through LoadMusic, which picks the event
    /// from GoreEnabled. This is skipped when coming from the episode selector. Ambience is made
    /// anew for GoreEnabled and, with sound effects on, started.
    /// </summary>
    public void ToggleGore(Enums.Window previousWindow)
    {
        if (GameInfo.MusicEnabled)
        {
            if (previousWindow != Enums.Window.EpisodeSelector)
            {
                if (MusicManager.Instance != null)
                {
                    StartCoroutine(MusicManager.Instance.StopMusic(gameObject));
                }
                else StopMusic();
                LoadMusic(previousWindow);
            }
        }
        // InitSFX runs regardless of the settings, so the ambience event matches the gore setting
        // before any later start.
        InitSFX();
        if (GameInfo.SFXEnabled)
        {
            StopSFX();
            menuAmbience.start();
        }
    }

    /// <summary>
    /// When the click instance is missing, LoadSFX rebuilds all effects. It also reruns the map-mix
    /// and jingle logic, so this path can start those too.
    /// </summary>
    public void PlayClick()
    {
        if (GameInfo.SFXEnabled)
        {
            if (click != null) click.start();
            else
            {
                LoadSFX();
                click.start();
            }
        }

    }

    public void PlayCurtain()
    {
        if (GameInfo.SFXEnabled)
        {
            if (curtain != null) curtain.start();
            else
            {
                LoadSFX();
                curtain.start();
            }
        }
    }

    public void PlayTab()
    {
        if (GameInfo.SFXEnabled)
        {
            if (tab != null) tab.start();
            else
            {
                LoadSFX();
                tab.start();
            }
        }
    }

    public void PlayCashRegister()
    {
        if (GameInfo.SFXEnabled)
        {
            if (cashRegister != null) cashRegister.start();
            else
            {
                LoadSFX();
                cashRegister.start();
            }
        }
    }

    /// <summary>
    /// Unlike click, curtain, tab and cash register, these five do not rebuild a missing instance;
    /// LoadSFX must already have run.
    /// </summary>
    public void PlayUpgradeEffect()
    {
        if (GameInfo.SFXEnabled) upgradeEffect.start();
    }

    public void PlayGasolineEffect()
    {
        if (GameInfo.SFXEnabled) gasolineEffect.start();
    }

    public void PlaySplitter()
    {
        if (GameInfo.SFXEnabled) splitterEffect.start();
    }

    public void PlayJingle()
    {
        if (GameInfo.SFXEnabled) jingleEffect.start();
    }

    public void PlayCheckpointJingle()
    {
        if (GameInfo.SFXEnabled) checkpointJingleEffect.start();
    }

    /// <summary>
    /// Starts the map mix, and also the ambience when SFX is on and the ambience is stopped; music
    /// itself is not touched.
    /// </summary>
    public void FadeOutMusic()
    {
        mapMix.start();
        PLAYBACK_STATE state;

        menuAmbience.getPlaybackState(out state);
        if (GameInfo.SFXEnabled && state == PLAYBACK_STATE.STOPPED) menuAmbience.start();

    }

    /// <summary>
    /// First waits for an external MusicManager to stop, then loads this component's music with
    /// Garage as the previous window, which always passes the window test. After the map mix fades
    /// out, LoadMusic runs again if music is enabled but this instance is stopped.
    /// </summary>
    public IEnumerator FadeInMusic()
    {
        if (MusicManager.Instance != null)
        {
            yield return StartCoroutine(MusicManager.Instance.StopMusic(gameObject));
            LoadMusic(Enums.Window.Garage);
        }
        mapMix.stop(STOP_MODE.ALLOWFADEOUT);
        PLAYBACK_STATE state;
        music.getPlaybackState(out state);
        if (GameInfo.MusicEnabled && state == PLAYBACK_STATE.STOPPED) LoadMusic(Enums.Window.Garage);
    }
}
