/*
 * Runs the audio for the daily scene: a music loop started in Start and sound effects gated by
 * GameInfo.SFXEnabled. Most effects are FMOD one-shots played at the main camera's position. The
 * head hit uses one instance whose "force" parameter is set before each start. FadeOutMusic lowers
 * the music volume frame by frame, and OnDisable and OnDestroy release the long-lived instances.
 */
using UnityEngine;
using System.Collections;


using System.Collections.Generic;
using System.Linq;//for use with Lists

public class DailySoundManager : MonoBehaviour
{
    #region CONSTANTS
    private const float FRAME_SKIP = 5f;
    #endregion

    #region Instantiation
    private static DailySoundManager _instance;
    public static DailySoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<DailySoundManager>();
            }

            return _instance;
        }
    }
    #endregion

    public FMODAsset CannonBoom;
    public FMODAsset DailyMusic;
    public FMODAsset Diamond_pick;
    public FMODAsset HeadHitAsset;
    public FMODAsset WindowShow;
    public FMODAsset victoryFanfareAsset;
    public FMODAsset ButtonClick;
    public FMODAsset Rope_break;

    /// <summary>
    /// Cached in Start, so Camera.main must exist by then for the one-shot effects to play.
    /// </summary>
    private Transform cameraTransform;

    private FMODAsset musicInstance;
    FMOD.Studio.EventInstance music;

    FMOD.Studio.EventInstance headHit;
    /// <summary>
    /// Handle to the head-hit event's "force" parameter, bound once in LoadSFX.
    /// </summary>
    FMOD.Studio.ParameterInstance headHitINTENSITY;

    FMOD.Studio.ParameterInstance victoryFanfareINTENSITY;

    FMOD.Studio.PLAYBACK_STATE state;
    FMOD.Channel channel;

    float dspAverage;
    bool isScreeching;
    
    void Start(){
        cameraTransform = Camera.main.transform;
        LoadMusic();
        LoadSFX();
    }

    void OnDisable()
    {
        if (music != null)
        {
            // Stop the sound.
            music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            music.release();
        }
    }

    void OnDestroy()
    {
        // The head-hit instance from LoadSFX is reused while the scene lasts, and released with it.
        if (headHit != null)
        {
            headHit.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            headHit.release();
        }
    }

    #region Methodes
    void LoadSFX()
    {
        headHit = FMOD_StudioSystem.instance.GetEvent(HeadHitAsset);
        headHit.getParameter("force", out headHitINTENSITY);
    }

    /// <summary>
    /// The instance is created only on the first call, and later calls restart that same one. With
    /// music off it starts paused, so it can be resumed later.
    /// </summary>
    void LoadMusic()
    {
        musicInstance = DailyMusic;
        if(music == null) {
            music = FMOD_StudioSystem.instance.GetEvent(musicInstance);
        }

        if (GameInfo.MusicEnabled)
        {
            music.start();
        }
        else
        {
            music.start();
            music.setPaused(true);
        }
    }

    /// <summary>
    /// Pauses or resumes the music to match GameInfo.MusicEnabled rather than stopping it.
    /// </summary>
    void StopMusic()
    {
        if (music != null)
        {
            music.setPaused(!GameInfo.MusicEnabled);
        }
    }
	#endregion

    /// <summary>
    /// The force is set before start, so the hit plays at the new strength; starting the same
    /// instance again restarts it.
    /// </summary>
    public void PlayHeadHitEffect(float force)
    {
        if (GameInfo.SFXEnabled)
        {
            headHitINTENSITY.setValue(force);
            headHit.start();
        }     
    }
    
    public void PlayCannonBoom() {
        if (GameInfo.SFXEnabled) {
            FMOD_StudioSystem.instance.PlayOneShot(CannonBoom, cameraTransform.position);
        }
    }
    
    public void PlayRope() {
        if (GameInfo.SFXEnabled) {
            FMOD_StudioSystem.instance.PlayOneShot(Rope_break, cameraTransform.position);
        }
    }

    public void PlayButtonClick()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(ButtonClick, cameraTransform.position);
        }
    }

    public void PlayPickDiamond()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(Diamond_pick, cameraTransform.position);
        }
    }
    
    public void PlayWindowShow()
    {
        if (GameInfo.SFXEnabled)
        {
            WindowSound();
        }
    }

    private void WindowSound()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(WindowShow, cameraTransform.position);
        }
    }

    public void FadeOutMusic()
    {
        StartCoroutine(FadeOut(0.1f, music));
    }

    /// <summary>
    /// Lowers the volume by speed each frame from 1 and does not stop or release the event. At the
    /// 0.1 used by FadeOutMusic it reaches about 0 after ten frames, and float rounding can leave
    /// it just below 0.
    /// </summary>
    IEnumerator FadeOut(float speed, FMOD.Studio.EventInstance sound)
    {
        if(sound != null)
        {
            float fader = 1;
            while (fader > 0)
            {
                fader -= speed;
                sound.setVolume(fader);
                yield return null;
            }
        }
    }
}
