/*
 * Plays the game's FMOD sounds from one scene object. Start picks assets for the current vehicle
 * and episode, LoadMusic and LoadSFX turn them into event instances, and OnDisable stops and
 * releases them. Continuous sounds (engine, ambient, music, tire screech, brake) are started once
 * and afterwards only paused or resumed, while hits and UI cues are restarted or fired as
 * one-shots by the public Play methods. FixedUpdate reads CarInfo each physics step to drive
 * engine RPM, ambient excitement, screech and brake toggles and landing hits. Most Play methods do
 * nothing unless GameInfo.SFXEnabled is set.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using FMOD;
using FMOD.Studio;

// Handles all sounds/FX/music in the game
public class GameSoundManager : MonoBehaviour {

	private static GameSoundManager _instance;
    /// <summary>
    /// Looks up the scene's GameSoundManager on first use and caches it; while none exists it
    /// returns null and searches again on the next call.
    /// </summary>
    public static GameSoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameSoundManager>();
            }
            return _instance;
        }
    }

    #region FMOD Asset Definitions
    [Header("Car sounds")]
	public FMODAsset HeadHit;
	public FMODAsset BodyHit;
	public FMODAsset TireHit;

	[Header("Coin FX")]
	public FMODAsset CoinPickupSmall;
	public FMODAsset CoinPickupLarge;

	[Header("UI FX")]
	public FMODAsset PauseEffect;
	public FMODAsset AirScoreEffect;
	public FMODAsset ClickSound;
	public FMODAsset FlipSound;
	public FMODAsset SwooshEffect;
	public FMODAsset ChingEffect;

	/// <summary>
	/// PlayCountDownTick indexes this array directly, so callers pass 0 to 3 unless its size is
	/// changed in the inspector.
	/// </summary>
	public FMODAsset[] CountdownTicks = new FMODAsset[4];
    
	[Header("Explosion sounds")]
	public FMODAsset Explode;
	public FMODAsset ExplodeLaugh;

    [Header("Dialog Victory screen voiceovers")]
    public FMODAsset VictoryFanfare;
    public FMODAsset VictoryWindow;
    public FMODAsset VictoryStar;

    [Header("Special FX for certain cars")]
    public FMODAsset Gasoline;
    public FMODAsset BoardClank;
    public FMODAsset MetalBoardClank;

    [Header("Mixing")]
    public FMODAsset VictoryMix;
    public FMODAsset FailMix;
    public FMODAsset ExplodeMix;

    [Header("Special powerup sounds")]
    public FMODAsset RedBullSlurb;
    public FMODAsset LaceIsOn;
    public FMODAsset YouSuckl;

    [Header("New car SFX and components")]
    public FMODAsset AsphaltScreech;
    public FMODAsset GravelScreech;
    public FMODAsset AsphaltBrake;
    public FMODAsset GravelBrake;
    public FMODAsset WaterSplash;

    //Endless sounds
    public FMODAsset EndlessMilestoneSound;
    public FMODAsset DiamondCollectSound;

    //Bunny sounds
    public FMODAsset BunnyJump;
    public FMODAsset BunnyHit;
    #endregion

    /// <summary>
    /// Debug overlay; once ready, FixedUpdate reads its gameObject every step, so it must be
    /// assigned, and while it is hidden the stats work is skipped.
    /// </summary>
    public GUIText DSPUsage;
	private Transform cameraTransform;  

	/// <summary>
	/// Assets chosen in Start for the current vehicle and episode; LoadSFX and LoadMusic build the
	/// event instances below from them.
	/// </summary>
	private FMODAsset engineSoundInstance;
	private FMODAsset musicInstance;
	private FMODAsset jumpEffectInstance;
    private FMODAsset tireScreechInstance;
    private FMODAsset brakeEffectInstance;
    /// <summary>
    /// Engine parameter range taken from the current vehicle; FixedUpdate eases car load into this
    /// range.
    /// </summary>
    private float MIN_RPM;
    private float MAX_RPM;
    private float currentRPM;
    /// <summary>
    /// Seconds spent airborne, carried over short hops until a landing after more than 0.5 s plays
    /// a tire hit.
    /// </summary>
    private float tireTimer;

    // FMOD event instances and parameters
    private EventInstance engine;
    private EventInstance music;
    /// <summary>
    /// Despite its name, holds the event built from the episode's AmbientPath, whose excitement
    /// parameter follows air time.
    /// </summary>
    private EventInstance jumpEffect;
    private EventInstance headHit;
    private EventInstance bodyHit;
    private EventInstance tireHit;
    private EventInstance coinPickupSmall;
    private EventInstance coinPickupLarge;
    private EventInstance pauseEffect;
    private EventInstance airScoreEffect;
    private EventInstance clickEffect;
    private EventInstance bunnyJump;
    private EventInstance bunnyHit;
    private EventInstance swooshEffect;
    private EventInstance flipSound;
    private EventInstance chingEffect;
    private EventInstance explodeEffect;
    private EventInstance tireScreechEffect;
    private EventInstance brakeEffect;
    private EventInstance explodeLaugh;
    private EventInstance victoryFanfare;
    private EventInstance victoryWindow;
    private EventInstance victoryStar;
    private EventInstance boardClank;
    private EventInstance victoryMix;
    private EventInstance failMix;
    private EventInstance explodeMix;
    private EventInstance redBullSlurb;
    private ParameterInstance engineRPM;
    private ParameterInstance ambientEXCITEMENT;
    private ParameterInstance headHitINTENSITY;
    private ParameterInstance tireHitINTENSITY;
    private ParameterInstance bodyHitINTENSITY;
    private ParameterInstance musicSWEEP;
    private ParameterInstance airScorePITCH;
    private ParameterInstance bunnyHitPITCH;

    private FMOD.Studio.PLAYBACK_STATE state;
    private FMOD.Channel channel;

	/// <summary>
	/// Air-time ramp behind the ambient excitement parameter; only the part above 0.25 is sent to
	/// FMOD.
	/// </summary>
	private float boosterTimer = 0f;

	// DSP thing
    private List<float> dspStats;
	private float dspAverage;

	// Booleans
	private bool ready = false;
    /// <summary>
    /// Last screech and brake states seen, so FixedUpdate pauses or resumes those events only when
    /// the car's flag changes, not on every step.
    /// </summary>
    private bool isScreeching;
    private bool isBraking;
    /// <summary>
    /// Set when the vehicle is a FreakData.ScifiCar; FixedUpdate then leaves the screech and brake
    /// events untouched.
    /// </summary>
    private bool disableTireSounds;

    [Header("Used to select AB sound type")]
    public SoundsInstantiator soundsInstantiator;

    /// <summary>
    /// Order matters: the asset fields must be chosen before LoadMusic and LoadSFX build events
    /// from them, and Camera.main must exist because one-shots play at its position.
    /// </summary>
    void Start() {	
		dspStats = new List<float>();
		cameraTransform = Camera.main.transform;

        //if car is scifi, turn tire sounds off
        if (GameInfo.CurrentVehicle is FreakData.ScifiCar)
        {
            disableTireSounds = true;
        }

        //Set rpm values for the engine sound
        MIN_RPM = GameInfo.CurrentVehicle.MinRpm;
        MAX_RPM = GameInfo.CurrentVehicle.MaxRpm;

        //Initialize sound components based on current vehicle and episode
        engineSoundInstance = GetSoundAsset(GameInfo.CurrentVehicle.EngineSoundPath);
		jumpEffectInstance = GetSoundAsset(GameInfo.CurrentEpisodeData.AmbientPath);

		if (musicInstance == null) {
			if (GameInfo.BossBattle) {
				musicInstance = GetSoundAsset(GameInfo.CurrentEpisodeData.BossMusicPath);
			} else {
				musicInstance = GetSoundAsset(GameInfo.CurrentEpisodeData.MusicPath);
			}
        }

        if (tireScreechEffect == null)
        {
            // A path matching neither constant leaves tireScreechInstance unset; the brake check
            // below behaves the same way.
            if (GameInfo.CurrentEpisodeData.TireEffectPath == Constants.ASPHALT_EFFECT)
            {
                tireScreechInstance = AsphaltScreech;
            }
            else if (GameInfo.CurrentEpisodeData.TireEffectPath == Constants.GRAVEL_EFFECT)
            {
                tireScreechInstance = GravelScreech;
            }
        }

        if (brakeEffect == null)
        {
            if (GameInfo.CurrentEpisodeData.BrakeEffectPath == Constants.ASPHALT_BRAKE_EFFECT)
            {
                brakeEffectInstance = AsphaltBrake;
            }
            else if (GameInfo.CurrentEpisodeData.BrakeEffectPath == Constants.GRAVEL_BRAKE_EFFECT)
            {
                brakeEffectInstance = GravelBrake;
            }
        }
        
        LoadMusic();
        LoadSFX();
        // Holds off FixedUpdate's work for a quarter second through the ready flag; the method is
        // invoked by its name string, so renaming BugFix breaks this call.
        Invoke("BugFix", 0.25f);
    }

    /// <summary>
    /// Takes the bundle instantiator when LauncherManager exists and has useAssetBundle set,
    /// otherwise Resources.Load; the same path string is passed either way.
    /// </summary>
    private FMODAsset GetSoundAsset(string soundPath)
	{
		FMODAsset sfx = null;

		//using asset bundle instantiation method?
		if (LauncherManager.Instance != null && LauncherManager.Instance.useAssetBundle)
		{
			sfx = soundsInstantiator.GetSound(soundPath);
		}
		else//otherwise, load directly from resources
		{
			sfx = Resources.Load<FMODAsset>(soundPath);
		}

		return sfx;
	}
		
	// When scene changes, release all FMOD instances from memory
    void OnDisable()
    {
        // Events that can keep sounding (engine, ambient, music, screech, brake, the three mixes
        // and redBullSlurb) are stopped before release; music may fade out, the others end at
        // once.
        if (engine != null)
        {
            engine.stop(STOP_MODE.IMMEDIATE);
            engine.release();
        }

        if (jumpEffect != null)
        {
            jumpEffect.stop(STOP_MODE.IMMEDIATE);
            jumpEffect.release();
        }

        if (music != null)
        {
            music.stop(STOP_MODE.ALLOWFADEOUT);
            music.release();
        }     

        if (tireScreechEffect != null)
        {
            tireScreechEffect.stop(STOP_MODE.IMMEDIATE);
            tireScreechEffect.release();
        }

        if (brakeEffect != null)
        {
            brakeEffect.stop(STOP_MODE.IMMEDIATE);
            brakeEffect.release();
        }

        // Hit and UI events are released without an explicit stop.
        if (headHit != null)
        {
            headHit.release();
        }
        if (bodyHit != null)
        {
            bodyHit.release();
        }
        if (tireHit != null)
        {
            tireHit.release();
        }
        if (bunnyHit != null)
        {
            bunnyHit.release();
        }
        if (bunnyJump != null)
        {
            bunnyJump.release();
        }
        if (coinPickupSmall != null)
        {
            coinPickupSmall.release();
        }
        if (coinPickupLarge != null)
        {
            coinPickupLarge.release();
        }
        if (pauseEffect != null)
        {
            pauseEffect.release();
        }
        if (airScoreEffect != null)
        {
            airScoreEffect.release();
        }
        if (clickEffect != null)
        {
            clickEffect.release();
        }
        if (swooshEffect != null)
        {
            swooshEffect.release();
        }
        if (chingEffect != null)
        {
            chingEffect.release();
        }
        if (explodeEffect != null)
        {
            explodeEffect.release();
        }
        if (explodeLaugh != null)
        {
            explodeLaugh.release();
        }
        if (victoryStar != null)
        {
            victoryStar.release();
        }
        if (victoryFanfare != null)
        {
            victoryFanfare.release();
        }
        if (victoryWindow != null)
        {
            victoryWindow.release();
        }
        if (boardClank != null)
		{
			boardClank.release();
        }
        if (flipSound != null)
        {
            flipSound.release();
        }
        if (victoryMix != null)
        {
            victoryMix.stop(STOP_MODE.IMMEDIATE);
            victoryMix.release();
        }
        if (failMix != null)
        {
            failMix.stop(STOP_MODE.IMMEDIATE);
            failMix.release();
        }
        if (explodeMix != null)
        {
            explodeMix.stop(STOP_MODE.IMMEDIATE);
            explodeMix.release();
        }
        if (redBullSlurb != null)
        {
            redBullSlurb.stop(STOP_MODE.IMMEDIATE);
            redBullSlurb.release();
        }
    }
    
    void FixedUpdate () {
		if (ready) {
			FMOD.Studio.CPU_USAGE usage;
			FMOD.Studio.BUFFER_USAGE bufferUsage;
			FMOD.Studio.ADVANCEDSETTINGS advanced;
			
            // Each sample is appended, so the average covers all steps since the overlay was first
            // shown, not a recent window.
            if (DSPUsage.gameObject.activeSelf)
            {
                StringBuilder dspStatsString = new StringBuilder();
                FMOD_StudioSystem.instance.System.getCPUUsage(out usage);
                FMOD_StudioSystem.instance.System.getBufferUsage(out bufferUsage);
                int numBanks;
                FMOD_StudioSystem.instance.System.getBankCount(out numBanks);
                FMOD_StudioSystem.instance.System.getAdvancedSettings(out advanced);
                dspStats.Add(usage.dspUsage);
                float total = 0;
                foreach (float stat in dspStats)
                {
                    total += stat;
                }
                dspAverage = total / dspStats.Count;

                dspStatsString.AppendLine("DSP usage: " + usage.dspUsage.ToString() + " %");
                dspStatsString.AppendLine("Average: " + dspAverage.ToString() + " %");
                dspStatsString.AppendLine("Banks loaded: " + numBanks.ToString());
                DSPUsage.text = dspStatsString.ToString();
            }          

			// Set values
			if (GameInfo.SFXEnabled) {
               // Edge-triggered: a screech or brake event is resumed only when its CarInfo flag
               // turns on and paused only when it turns off.
               if (!disableTireSounds)
                {
                    if (CarInfo.isScreeching && !isScreeching)
                    {
                        isScreeching = true;
                        PlayTireScreech();
                    }
                    else if (!CarInfo.isScreeching && isScreeching)
                    {
                        isScreeching = false;
                        StopTireScreech();
                    }

                    if (CarInfo.isBraking && !isBraking)
                    {
                        isBraking = true;
                        PlayBrakeEffect();
                    }
                    else if (!CarInfo.isBraking && isBraking)
                    {
                        isBraking = false;
                        StopBrakeEffect();
                    }

                    // Screech fades with speed; Lerp clamps its factor to 0..1, so with MaxSpeed
                    // 40 a car at 5 gives 5/10 = 0.5 volume, and at 10 or faster it is silent.
                    tireScreechEffect.setVolume(Mathf.Lerp(1, 0, CarInfo.Speed / (CarInfo.MaxSpeed * 0.25f)));
                }
				
                // Load is the RPM share minus 65% of the speed share, clamped to 0..1 by
                // SmoothStep and eased into the vehicle's range: an RPM share of 0.8 and a speed
                // share of 0.5 give 0.475, which lands about 46% of the way from MIN_RPM to
                // MAX_RPM.
                currentRPM = Mathf.SmoothStep(MIN_RPM, MAX_RPM, Mathf.Abs(CarInfo.RPM / CarInfo.MaxRPM - CarInfo.Speed / CarInfo.MaxSpeed * 0.65f));
				engineRPM.setValue(currentRPM);

				// In the air the ramp grows at 0.75 per second; the first 0.25 (about a third of a
				// second) is a silent lead-in, then excitement rises from 0 toward 1, and the
				// value is capped at 1.25 once it passes it.
				if (CarInfo.isAir) {                    
                    tireTimer += Time.deltaTime;
					if (boosterTimer < 0.25f) {
						boosterTimer += Time.deltaTime * 0.75f;
					} else {
						if (boosterTimer > 1.25f) {
							boosterTimer = 1.25f;
						} else {
							boosterTimer += Time.deltaTime * 0.75f;
						}
						ambientEXCITEMENT.setValue(boosterTimer - 0.25f);
					}
				} else {
					// Landing after more than 0.5 s airborne plays a tire hit with 0.75 of the air
					// time; shorter air time is kept, so two 0.3 s hops reach 0.6 on the second
					// landing and pass 0.45.
					if(tireTimer > 0.5f){
						PlayTireHitEffect(tireTimer * 0.75f);
						tireTimer = 0f;
					}
					// On the ground excitement decays at 0.5 per second, taking 2 s from the 1.25
					// cap back to 0.25; the ramp then snaps to 0, so the next jump starts with the
					// silent lead-in again.
					if (boosterTimer > 0.25f) {
						boosterTimer -= Time.deltaTime * 0.5f;
						ambientEXCITEMENT.setValue(boosterTimer - 0.25f);
					} else {
						boosterTimer = 0f;
					}
				}
			}
        }     
    }

	/// <summary>
	/// Builds every event instance and fetches the parameters each one exposes by name; body and
	/// tire hit intensities start at 1.
	/// </summary>
	void LoadSFX() {
		// The engine event is created only once; the other events are replaced on each call.
		if (engine == null) {
			engine = FMOD_StudioSystem.instance.GetEvent(engineSoundInstance);
		}
		engine.getParameter("RPM", out engineRPM);

		headHit = FMOD_StudioSystem.instance.GetEvent(HeadHit);
		headHit.getParameter("intensity", out headHitINTENSITY);

		bodyHit = FMOD_StudioSystem.instance.GetEvent(BodyHit);
		bodyHit.getParameter("intensity", out bodyHitINTENSITY);
		// Body intensity starts at 1 here; later PlayBodyHitEffect calls overwrite it.
		bodyHitINTENSITY.setValue(1);

		tireHit = FMOD_StudioSystem.instance.GetEvent(TireHit);
		tireHit.getParameter("intensity", out tireHitINTENSITY);
		tireHitINTENSITY.setValue(1);

		bunnyHit = FMOD_StudioSystem.instance.GetEvent(BunnyHit);
        bunnyHit.getParameter("speed", out bunnyHitPITCH);

        bunnyJump = FMOD_StudioSystem.instance.GetEvent(BunnyJump);

        jumpEffect = FMOD_StudioSystem.instance.GetEvent(jumpEffectInstance);

		airScoreEffect = FMOD_StudioSystem.instance.GetEvent(AirScoreEffect);
		airScoreEffect.getParameter("pitch", out airScorePITCH);

		clickEffect = FMOD_StudioSystem.instance.GetEvent(ClickSound);
        swooshEffect = FMOD_StudioSystem.instance.GetEvent(SwooshEffect);
        chingEffect = FMOD_StudioSystem.instance.GetEvent(ChingEffect);
        tireScreechEffect = FMOD_StudioSystem.instance.GetEvent(tireScreechInstance);
        brakeEffect = FMOD_StudioSystem.instance.GetEvent(brakeEffectInstance);
        explodeEffect = FMOD_StudioSystem.instance.GetEvent(Explode);
        explodeLaugh = FMOD_StudioSystem.instance.GetEvent(ExplodeLaugh);
        victoryStar = FMOD_StudioSystem.instance.GetEvent(VictoryStar);
        victoryWindow = FMOD_StudioSystem.instance.GetEvent(VictoryWindow);
        victoryFanfare = FMOD_StudioSystem.instance.GetEvent(VictoryFanfare);
        victoryMix = FMOD_StudioSystem.instance.GetEvent(VictoryMix);
        failMix = FMOD_StudioSystem.instance.GetEvent(FailMix);
        explodeMix = FMOD_StudioSystem.instance.GetEvent(ExplodeMix);
        redBullSlurb = FMOD_StudioSystem.instance.GetEvent(RedBullSlurb);

        // Loops are started once and then paused, so later code only flips the paused flag. With
        // SFX off, the engine and ambient start paused and the screech and brake events are not
        // started at all.
        if (GameInfo.SFXEnabled) {
			engine.start();
            tireScreechEffect.start();
            tireScreechEffect.setPaused(true);
            brakeEffect.start();
            brakeEffect.setPaused(true);
            jumpEffect.start();
		} else {
			engine.start();
			jumpEffect.start();
            engine.setPaused(true);
            jumpEffect.setPaused(true);
        }
        
		// Fetched only after the ambient event has started; FixedUpdate writes to it every step.
		jumpEffect.getParameter("excitement", out ambientEXCITEMENT);
		
		coinPickupSmall = FMOD_StudioSystem.instance.GetEvent(CoinPickupSmall);
		coinPickupLarge = FMOD_StudioSystem.instance.GetEvent(CoinPickupLarge);
		pauseEffect = FMOD_StudioSystem.instance.GetEvent(PauseEffect);
		flipSound = FMOD_StudioSystem.instance.GetEvent(FlipSound);
		boardClank = FMOD_StudioSystem.instance.GetEvent(BoardClank);
    }

    // Started when needed, toggled on/off
	public void LoadMusic() {		
		if (music == null) {
			music = FMOD_StudioSystem.instance.GetEvent(musicInstance);
		}

		if (GameInfo.MusicEnabled) {
        	music.start();
		}
		else {
			music.start();
			music.setPaused(true);
		}
    }

	/// <summary>
	/// Despite the name, these match the paused state to the current setting instead of stopping
	/// anything.
	/// </summary>
	private void StopMusic() {
		if (music != null) {
			music.setPaused(!GameInfo.MusicEnabled);
		}
	}

	private void StopSFX() {
		if (engine != null) {
			engine.setPaused(!GameInfo.SFXEnabled);
		}
	}

    /// <summary>
    /// Pausing silences every loop. Resuming restores each loop from the settings, so a disabled
    /// channel stays quiet. Screech and brake stay paused after resuming until FixedUpdate sees
    /// their CarInfo flag turn off and on again.
    /// </summary>
    public void TogglePause(bool pause)
    {
        if (pause)
        {
            music.setPaused(pause);            
            engine.setPaused(pause);
            jumpEffect.setPaused(pause);
            StopTireScreech();
            StopBrakeEffect();
            // The gyro copter's engine is a separate event, reached only when an object with that
            // tag exists.
            if (GameObject.FindGameObjectWithTag("gyro_copter"))
            {
                GyroCaptain.instance.engineEvent.setPaused(pause);
            }
            
        }
        else
        {
            music.setPaused(!GameInfo.MusicEnabled);
            engine.setPaused(!GameInfo.SFXEnabled);
            jumpEffect.setPaused(!GameInfo.SFXEnabled);
            if (GameObject.FindGameObjectWithTag("gyro_copter"))
            {
                GyroCaptain.instance.engineEvent.setPaused(!GameInfo.SFXEnabled);
            }
        }
    }

	public void PlayHeadHitEffect(float value){
		if (GameInfo.SFXEnabled){
			headHitINTENSITY.setValue(1);
			headHit.start();
		}
	}

	/// <summary>
	/// Intensity is updated on every call, but a hit arriving while the previous one is still
	/// PLAYING does not restart it.
	/// </summary>
	public void PlayBodyHitEffect(float value){
		FMOD.Studio.PLAYBACK_STATE state;
		if (GameInfo.SFXEnabled){
			bodyHit.getPlaybackState(out state);
			bodyHitINTENSITY.setValue(value);
			if(state != PLAYBACK_STATE.PLAYING) {
				bodyHit.start();
            }
		}
	}

	public void PlayTireHitEffect(float value){
		if (GameInfo.SFXEnabled){
			tireHit.start();
		}
	}

	public void PlayBunnyHitEffect(float value){
		if (GameInfo.SFXEnabled){
			bunnyHitPITCH.setValue(value);
			bunnyHit.start();
		}
	}

    public void PlayBunnyJumpEffect()
    {
		if (GameInfo.SFXEnabled){
            bunnyJump.start();
        }
    }

    public void PlayCountDownTick(int index)
	{
		if (GameInfo.SFXEnabled) {            
            // One-shot played at the camera position; no instance is kept, so there is nothing to
            // release.
            FMOD_StudioSystem.instance.PlayOneShot(CountdownTicks [index], cameraTransform.position);
		}
	}

	/// <summary>
	/// Values 5 and 25 use the small sound and 100 and 500 the large one; any other value plays
	/// nothing. A sound still playing, sustaining or stopping is cut and restarted, so each pickup
	/// is heard from its start.
	/// </summary>
	public void PlayCoinPickupEffect(int value){
		FMOD.Studio.PLAYBACK_STATE smallState;
		FMOD.Studio.PLAYBACK_STATE largeState;
		if (GameInfo.SFXEnabled){
			if (value == 5 || value == 25){
				coinPickupSmall.getPlaybackState(out smallState);
				if (smallState == PLAYBACK_STATE.PLAYING || smallState == PLAYBACK_STATE.SUSTAINING || smallState == PLAYBACK_STATE.STOPPING) {
                    coinPickupSmall.stop(STOP_MODE.IMMEDIATE);
                    coinPickupSmall.start();
				} else {
					coinPickupSmall.start();
				}
			}
			else if (value == 100 || value == 500) {
				coinPickupLarge.getPlaybackState(out largeState);
				if (largeState == PLAYBACK_STATE.PLAYING || largeState == PLAYBACK_STATE.SUSTAINING || largeState == PLAYBACK_STATE.STOPPING) {
					coinPickupLarge.stop(STOP_MODE.IMMEDIATE);
                    coinPickupLarge.start();
				} else {
					coinPickupLarge.start();
				}
			}
		}
	}

	public void PlayAirScoreEffect(float value){
		// Also silent while GameManager reports a pause.
		if (GameInfo.SFXEnabled && !GameManager.IsPaused) {
			airScorePITCH.setValue(value);
			airScoreEffect.start();
        }
	}

	public void PlayFlipScoreEffect(){
		if (GameInfo.SFXEnabled && !GameManager.IsPaused) {
			flipSound.start();
        }
	}

	public void PlayPauseEffect(){
		if (GameInfo.SFXEnabled){
			pauseEffect.start();
		}
	}

	/// <summary>
	/// Drops music, ambient and engine to 20% volume; nothing in this class raises them again.
	/// </summary>
	public void SetBossDialogueVolume(){
		music.setVolume(0.2f);
		jumpEffect.setVolume(0.2f);
		engine.setVolume(0.2f);
	}

	public void PlayClick() {
		if (GameInfo.SFXEnabled) {
            FMOD_StudioSystem.instance.PlayOneShot(ClickSound, cameraTransform.position);
        }
    }
		
    public void PlayChing() {
		if (GameInfo.SFXEnabled) {
            FMOD_StudioSystem.instance.PlayOneShot(ChingEffect, cameraTransform.position);
        }
    }
		
    public void PlaySwoosh() {
		if (GameInfo.SFXEnabled) {
            FMOD_StudioSystem.instance.PlayOneShot(SwooshEffect, cameraTransform.position);
        }
    }

    public void PlayTireScreech() {
        if (GameInfo.SFXEnabled)
        {
            tireScreechEffect.setPaused(false);
        }
    }

    public void PlayBrakeEffect()
    {
        if (GameInfo.SFXEnabled)
        {
            brakeEffect.setPaused(false);
        }
    }

    /// <summary>
    /// Pauses only when SFX is on; with SFX off the screech event was never started.
    /// </summary>
    public void StopTireScreech() {
        if (GameInfo.SFXEnabled)
        {
            tireScreechEffect.setPaused(true);
        }
    }

    public void StopBrakeEffect()
    {
        if (GameInfo.SFXEnabled)
        {
            brakeEffect.setPaused(true);
        }
    }

    public void PlayExplode(bool laugh = true){
		if (GameInfo.SFXEnabled){
			if(laugh){
	            explodeLaugh.start();
			} else {
	            explodeEffect.start();
			}
		}
    }

	/// <summary>
	/// Skips the start while a previous clank is PLAYING, so rapid clanks don't restart it.
	/// </summary>
	public void PlayBoardClank(){
        FMOD.Studio.PLAYBACK_STATE state;
		if (GameInfo.SFXEnabled){
            boardClank.getPlaybackState(out state);
			if(state != (FMOD.Studio.PLAYBACK_STATE.PLAYING)){
	            boardClank.start();
			}
		}
	}

	public void PlayMetalBoardClank(){
		if (GameInfo.SFXEnabled){
            FMOD_StudioSystem.instance.PlayOneShot(MetalBoardClank, cameraTransform.position);
        }
	}

	public void PlayStarHit(){
		if (GameInfo.SFXEnabled){
            victoryStar.start();
        }
	}

	public void PlayVictoryWindow(){
		if (GameInfo.SFXEnabled){
            victoryWindow.start();
        }
	}

	/// <summary>
	/// Starts the victory mix, lets the music fade out and plays the fanfare. The window sound
	/// follows 1 s later through Invoke by name, which WindowSound depends on.
	/// </summary>
	public void PlayFanfare(bool windowEffect){
		if (GameInfo.SFXEnabled){
			victoryMix.start();
    		music.stop(STOP_MODE.ALLOWFADEOUT); 
            victoryFanfare.start();

            if (windowEffect)
            {
                Invoke("WindowSound", 1f);
            }
        }
    }

	/// <summary>
	/// Unlike most Play methods, these two start whether or not SFX is enabled.
	/// </summary>
	public void PlayExplodeMix(){
        explodeMix.start();
    }

	public void PlayFail(){
        failMix.start();
    }

    /// <summary>
    /// Invoked by name from PlayFanfare, so its name must stay as it is.
    /// </summary>
    private void WindowSound()
    {
        PlayVictoryWindow();
    }

    /// <summary>
    /// At 0.1 per frame the music goes from full to silent in about ten frames; the event itself is
    /// not stopped.
    /// </summary>
    public void FadeOutMusic()
    {
        StartCoroutine(FadeOut(0.1f, music));
    }

    public void PlayRedBullSlurb()
    {
		if (GameInfo.SFXEnabled){
            redBullSlurb.start();
        }
    }

    public void PlayLaceIsOn()
    {
		if (GameInfo.SFXEnabled){
            FMOD_StudioSystem.instance.PlayOneShot(LaceIsOn, cameraTransform.position);
        }
    }

    public void PlayYouSuckl()
    {
		if (GameInfo.SFXEnabled){
			FMOD_StudioSystem.instance.PlayOneShot(YouSuckl, cameraTransform.position);
		}
	}

    public void PlayWaterSplash()
    {
		if (GameInfo.SFXEnabled){
            FMOD_StudioSystem.instance.PlayOneShot(WaterSplash, cameraTransform.position);
        }
	}

    public void PlayEndlessMilestone()
    {
        if (GameInfo.SFXEnabled) 
        {
            FMOD_StudioSystem.instance.PlayOneShot(EndlessMilestoneSound, cameraTransform.position);
        }
    }

    public void PlayDiamondCollect()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(DiamondCollectSound, cameraTransform.position);
        }
    }

    public void PlayDestructableEffect()
    {
        if (GameInfo.SFXEnabled)
        {
		}
    }

	// Fading out any sound effect
	private IEnumerator FadeOut(float speed, EventInstance sound)
	{
		if (sound != null){
			float fader = 1;
			while(fader > 0){
				fader -= speed;
	            sound.setVolume(fader);
	            yield return null;
			}
		}
	}

	/// <summary>
	/// Only sets ready; see the delayed Invoke in Start.
	/// </summary>
	private void BugFix(){
		ready = true;
	}

}
