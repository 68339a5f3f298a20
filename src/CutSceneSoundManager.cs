/*
 * Plays one FMOD music event per cutscene, chosen from the current episode and whether
 * GameInfo.CutScene marks the scene before or after it. LoadMusic releases any earlier instance,
 * creates the chosen event in the shared music field, and starts it, pausing it at once when music
 * is off. StopMusic and TogglePause act on that same field, so they need LoadMusic or StartMusic
 * to have run first. OnDisable fades the instance out and releases it.
 */
using UnityEngine;

public class CutSceneSoundManager : MonoBehaviour {

    #region Instantiation
    private static CutSceneSoundManager _instance;
    /// <summary>
    /// Finds the component in the scene on first use; there is no Awake here, so the getter returns
    /// null when none is present.
    /// </summary>
    public static CutSceneSoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CutSceneSoundManager>();
            }

            return _instance;
        }
    }
    #endregion

    #region Episodestorylines
    /// <summary>
    /// Every episode other than the prologue has one asset for before its cutscene and one for
    /// after; the prologue has a single asset.
    /// </summary>
    public FMODAsset PrologueMusic;
    public FMODAsset HillbillyPreMusic;
    public FMODAsset HillbillyMusic;
    public FMODAsset GhettoPreMusic;
    public FMODAsset GhettoMusic;
    public FMODAsset ScifiPreMusic;
    public FMODAsset ScifiMusic;
    public FMODAsset CommunismPreMusic;
    public FMODAsset CommunismMusic;
    public FMODAsset EscobarPreMusic;
    public FMODAsset EscobarMusic;
    public FMODAsset NorvaVelPreMusic;
    public FMODAsset NorvaVelMusic;
    #endregion

    #region FMODInstances
    /// <summary>
    /// The single live cutscene event, replaced on each LoadMusic.
    /// </summary>
    FMOD.Studio.EventInstance music;
    #endregion

	/// <summary>
	/// A fade-out stop is followed by release, so the event ends softly and its instance is freed
	/// when the component goes away.
	/// </summary>
	void OnDisable ()
    {
        if (music != null)
        {
            // Stop the sound.
            music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            music.release();
        }
    }

    /// <summary>
    /// Setting the correct FMODAsset to play based on the player's current stage.
    /// </summary>
    public void LoadMusic() {
        // An instance loaded before is stopped and released, so it neither plays on under the new
        // track nor leaks.
        if (music != null)
        {
            music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            music.release();
        }
        switch (GameInfo.CurrentEpisodeData.Code) {
            // The prologue ignores GameInfo.CutScene and always gets the same track.
            case Enums.Episode.Prologue:
                music = FMOD_StudioSystem.instance.GetEvent(PrologueMusic);
                break;
            case Enums.Episode.Hillbilly:
                switch (GameInfo.CutScene) {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyMusic);
                        break;
                }
                break;
            case Enums.Episode.Ghetto:
                switch (GameInfo.CutScene) {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(GhettoPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(GhettoMusic);
                        break;
                }
                break;
            case Enums.Episode.Scifi:
                switch (GameInfo.CutScene) {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(ScifiPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(ScifiMusic);
                        break;
                }
                break;
            case Enums.Episode.Communism:
                switch (GameInfo.CutScene) {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(CommunismPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(CommunismMusic);
                        break;
                }
                break;
            case Enums.Episode.Escobar:
                switch (GameInfo.CutScene) {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(EscobarPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(EscobarMusic);
                        break;
                }
                break;
            case Enums.Episode.NorvaVel:
                switch (GameInfo.CutScene) {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(NorvaVelPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(NorvaVelMusic);
                        break;
                }
                break;
            // Any other episode plays the Hillbilly events. If CutScene is neither value, music
            // keeps its previous (released) instance, or stays null.
            default:
                switch (GameInfo.CutScene) {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyMusic);
                        break;
                }
                break;
        }

        // With music off, the event is still started and then paused, so TogglePause(false) can
        // resume it once music is enabled.
        if (GameInfo.MusicEnabled) {
            music.start();
        } else {
            music.start();
            music.setPaused(true);
        }
    }

    /// <summary>
    /// Cuts the sound at once without a fade and without releasing it; the release happens in the
    /// next LoadMusic or in OnDisable.
    /// </summary>
    public void StopMusic() {
        music.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }

    /// <summary>
    /// Pausing always pauses, but unpausing resumes only when GameInfo.MusicEnabled is true, so the
    /// music stays paused while music is off.
    /// </summary>
    public void TogglePause(bool pause) {
        if (pause) {
            music.setPaused(pause);
        } else {
            music.setPaused(!GameInfo.MusicEnabled);
        }
    }

    /// <summary>
    /// Reloads the event for whatever episode and cutscene are current at call time.
    /// </summary>
    public void StartMusic() {
        LoadMusic();
    }
}
