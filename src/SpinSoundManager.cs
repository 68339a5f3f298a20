/*
 * Plays the wheel scene's audio through two systems: a Unity AudioSource for the spin and flipper
 * clips, and FMOD for the background music and one-shot UI sounds. Sound effects on both paths are
 * skipped while SFX is disabled. The music is always started, but it is paused at once when music
 * is disabled. Other scripts reach this through the static Instance, which is set in Awake.
 */
using UnityEngine;

public class SpinSoundManager : MonoBehaviour
{
    public AudioClip spinStart;
    public AudioClip spinSingle;
    public AudioClip spinLoop;

    public FMODAsset musicAsset;
    public FMODAsset numberTick;
    public FMODAsset buttonSound;
    public FMODAsset winEffect;
    public FMODAsset dialogSound;
    public FMODAsset fanfair;
    public FMODAsset mapJingle;
    private FMODAsset musicInstance;
    private FMOD.Studio.EventInstance music;
    /// <summary>
    /// Replaced in Start by a new AudioSource added to this object, so the inspector value is not
    /// kept.
    /// </summary>
    public AudioSource audioFlipper;

    public static SpinSoundManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        audioFlipper = SetAudio(audioFlipper);
        LoadMusic();

        NotificationCenter.DefaultCenter.AddObserver(this, "OnButtonPressed");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnFlipperPassed");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnShowSpinEffect");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEndDialogShown");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinRewardShown");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnWheelMenuRoutine");
    }

    void Update()
    {

    }

    #region methods

    /// <summary>
    /// Fetches the music event only when none is held yet and then starts it. With music disabled,
    /// the event is started and immediately paused rather than left unstarted.
    /// </summary>
    private void LoadMusic()
    {
        musicInstance = this.musicAsset;
        if (this.music == null)
        {
            this.music = FMOD_StudioSystem.instance.GetEvent(musicInstance);
        }

        if (GameInfo.MusicEnabled)
        {
            this.music.start();
        }
        else
        {
            this.music.start();
            this.music.setPaused(true);
        }
    }

    private AudioSource SetAudio(AudioSource source)
    {
        // The passed-in source is ignored. A fresh component is added and returned, with
        // playOnAwake off so it stays silent until PlayAudio is called.
        source = gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        return source;
    }

    private void PlayAudio(AudioSource source, AudioClip clip, bool loop = false)
    {
        if (!GameInfo.SFXEnabled)
        {
            return;
        }

        source.loop = loop;
        source.clip = clip;
        source.Play();
    }

    private void PlayFmodSingle(FMODAsset asset)
    {
        if (!GameInfo.SFXEnabled)
        {
            return;
        }

        FMOD_StudioSystem.instance.PlayOneShot(asset, Camera.main.transform.position);
    }

    private void OnSpinEndDialogShown()
    {
        PlayFmodSingle(dialogSound);
    }

    private void OnShowSpinEffect()
    {
        PlayFmodSingle(winEffect);
    }

    private void OnSpinRewardShown()
    {
        PlayFmodSingle(fanfair);
    }

    private void OnWheelMenuRoutine()
    {
        if (this.music != null)
        {
            // Fades the music out while the curtain closes before the scene change, and releases it
            // with the scene it belongs to.
            this.music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            this.music.release();
        }
    }

    #endregion

    #region public

    public void PlayNumberTick()
    {
        PlayFmodSingle(numberTick);
    }

    public void OnButtonPressed()
    {
        PlayFmodSingle(buttonSound);
    }

    public void OnFlipperPassed()
    {
        PlayAudio(audioFlipper, spinSingle);
    }

    /// <summary>
    /// spinTime is the wheel's animation-curve value for the current frame. Below 0.1 the start
    /// clip plays once. Between 0.1 and 0.95 the looping clip starts as soon as the source is free,
    /// and because it loops, isPlaying stays true so it is not restarted. Above 0.95 the loop is
    /// stopped so the per-peg flipper clicks can take over. For example, 0.05 plays spinStart, 0.5
    /// plays spinLoop and 0.97 stops it. A value of exactly 0.1 matches no branch and leaves the
    /// source as it is.
    /// </summary>
    public void HandleSpinAudio(float spinTime)
    {
        if (!GameInfo.SFXEnabled)
        {
            return;
        }

        if (spinTime < 0.1f)
        {
            if (!audioFlipper.isPlaying)
            {
                PlayAudio(audioFlipper, spinStart);
            }
        }
        else if (spinTime > 0.1f && spinTime <= 0.95f)
        {
            if (!audioFlipper.isPlaying)
            {
                PlayAudio(audioFlipper, spinLoop, true);
            }
        }
        else if(spinTime > 0.95f)
        {
            // Only the loop is stopped, so a single flipper click that is already playing
            // finishes.
            if(audioFlipper.isPlaying && audioFlipper.clip == spinLoop)
            {
                audioFlipper.Stop();
            }
        }
    }

    #endregion
}
