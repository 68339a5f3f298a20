/*
 * Persistent singleton that runs the Everyplay video recorder around level play. Awake publishes
 * Instance and hooks the recorder's callbacks, and the ready callback sets initDone. IsReady
 * combines initDone with platform support and the Android SDK level. OnLevelStarted, received by
 * notification, starts recording only when the recorder is ready and the player has enabled it.
 * OnLevelCompleted stops a running recording, marks a clip as available and switches recording
 * off, so recording must be re-enabled for each level. ShowEveryplay then replays that clip, or
 * opens Everyplay when there is none.
 */
using System;
using UnityEngine;

public class EveryplayManager : MonoBehaviour
{
    private bool initDone;

    public static EveryplayManager Instance;

    private bool recordingEnabled;
    public bool RecordingEnabled { get { return recordingEnabled; } set { recordingEnabled = value; } }

    private bool hasRecorded;
    public bool HasRecorded { get { return hasRecorded; } set { hasRecorded = value; } }

    private bool tutorialShown;
    /// <summary>
    /// Only true is written to PlayerPrefs. Setting false changes the field alone.
    /// </summary>
    public bool TutorialShown { get { return tutorialShown; } set { if (value == true) PlayerPrefs.SetInt("EveryplayTutorialShown", 1); Debug.Log("EveryplayManager tutorial shown: " + value); tutorialShown = value; } }

    void Awake()
    {
        Instance = this;
        // The object survives scene loads, so the callbacks hooked below stay bound to this one
        // object.
        DontDestroyOnLoad(gameObject);
        Everyplay.ReadyForRecording += OnReadyForRecording;
        Everyplay.RecordingStarted += RecordingStartedDelegate;
        Everyplay.RecordingStopped += RecordingStoppedDelegate;
        Everyplay.UploadDidProgress += UploadDidProgressDelegate;
        Everyplay.UploadDidComplete += UploadDidCompleteDelegate;
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelCompleted");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelStarted");
    }

    void OnDestroy()
    {
        // Unhooks the static events so they stop calling a destroyed object. Any exception raised
        // while doing so is ignored.
        try {
            Everyplay.ReadyForRecording -= OnReadyForRecording;
            Everyplay.RecordingStarted -= RecordingStartedDelegate;
            Everyplay.RecordingStopped -= RecordingStoppedDelegate;
            Everyplay.UploadDidProgress -= UploadDidProgressDelegate;

            Everyplay.UploadDidComplete -= UploadDidCompleteDelegate;
        }
        catch (Exception) {

        }
    }

    public void UploadDidProgressDelegate(int videoId, float progress)
    {
        Debug.Log("Everyplay UploadComplete " + videoId + " progress: " + progress);
    }

    public void UploadDidCompleteDelegate(int videoId)
    {
        Debug.Log("Everyplay UploadComplete " + videoId);
        // Once a clip is uploaded, it no longer counts as available for replay.
        hasRecorded = false;
    }

    public void RecordingStartedDelegate()
    {
        // Your code that is called when recording was started
        Debug.Log("Recording has started");
    }

    public void RecordingStoppedDelegate()
    {
        // Your code that is called when recording was stopped
        Debug.Log("Recording ended");

        // Update metadata before playback starts if required
        Everyplay.SetMetadata("level", "leveli");
    }

    public void OnReadyForRecording(bool ready)
    {
        Debug.Log("************OnReadyForRecording " + ready + "  " + gameObject);

        if (ready)
        {
            initDone = true;
        }
    }

    private int GetSDKLevel()
    {
        // Reads android.os.Build.VERSION.SDK_INT through JNI.
        IntPtr versionClass = AndroidJNI.FindClass("android.os.Build$VERSION");
        IntPtr sdkIntField = AndroidJNI.GetStaticFieldID(versionClass, "SDK_INT", "I");
        int sdkInt = AndroidJNI.GetStaticIntField(versionClass, sdkIntField);
        // FindClass gives a local reference, which this frame-less caller must free itself.
        AndroidJNI.DeleteLocalRef(versionClass);
        return sdkInt;
    }

    public bool IsReady()
    {
        if (!Everyplay.IsRecordingSupported())
            return false;
        // SDK levels below 5 report not ready, even when recording is supported.
        if (GetSDKLevel() < 5)
            return false;
        return initDone;
    }

    void Update()
    {

        
    }

    public void OnResetLevel()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
        hasRecorded = false;
    }
    
    public void StartRecording()
    {
        // Low-memory mode and a three-minute cap apply to each recording started here.
        Everyplay.SetLowMemoryDevice(true);        
        Everyplay.SetMaxRecordingMinutesLength(3);

        Everyplay.StartRecording();
    }

    public void ShowEveryplay()
    {
        Debug.Log("ShowEveryplay hasRecorded " + HasRecorded);
        if (HasRecorded)
        {
            Everyplay.PlayLastRecording();
        }
        else
        {
            Everyplay.Show();
        }
    }

    public void OnLevelCompleted()
    {
        Debug.Log("***********Everyplay OnLevelCompleted isReady:" + IsReady() + " OnLevelCompleted recording enabled: " + RecordingEnabled + " LastActiveCheckpoint: " + PlayerProgression.LastActiveCheckpoint);
        if (Everyplay.IsRecording())
        {
            StopRecording();
        }
    }

    public void OnLevelStarted()
    {
        Debug.Log("***********Everyplay OnLevelStarted isReady:" + IsReady() + " OnLevelCompleted recording enabled: " + RecordingEnabled + " LastActiveCheckpoint: " + PlayerProgression.LastActiveCheckpoint);

        if (IsReady() && RecordingEnabled)
        {
            StartRecording();
        }

        // Cleared after every level start, so a clip from an earlier level is not replayed.
        HasRecorded = false;
    }

    public void StopRecording()
    {
        Everyplay.StopRecording();
        HasRecorded = true;
        // Turning recording off here means the next level records only if the player enables it
        // again.
        RecordingEnabled = false;
    }

    public void ToggleRecording()
    {
        // Does nothing unless a recording is running; otherwise it flips between paused and
        // resumed.
        if (!Everyplay.IsRecording())
            return;

        if (Everyplay.IsPaused())
        {
            Everyplay.ResumeRecording();
        }
        else
        {
            Everyplay.PauseRecording();
        }
    }

}
