// Stand-in for the Everyplay SDK (gameplay video recording): captures no frames, but keeps the recorder's
// state and raises its static events as the SDK does; the video views it would open are printed.
using System.Collections.Generic;
using UnityEngine;

public class Everyplay : MonoBehaviour
{
    public delegate void ReadyForRecordingDelegate(bool enabled);
    public delegate void RecordingStartedDelegate();
    public delegate void RecordingStoppedDelegate();
    public delegate void UploadDidCompleteDelegate(int videoId);
    public delegate void UploadDidProgressDelegate(int videoId, float progress);

    private static Everyplay sInstance;
    private static ReadyForRecordingDelegate readyForRecording;
    private static bool recording;
    private static bool paused;
    private static bool hasRecording;
    private static int lastVideoId;
    private static bool lowMemoryDevice;
    private static int maxRecordingMinutes;
    private static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

    // Listening makes the recorder start up; it reports ready on its first frame, like the SDK does once
    // its native side is up.
    public static event ReadyForRecordingDelegate ReadyForRecording
    {
        add
        {
            readyForRecording += value;
            if (sInstance == null)
            {
                GameObject go = new GameObject();
                go.name = "Everyplay";
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<Everyplay>();
            }
        }
        remove
        {
            readyForRecording -= value;
        }
    }

    public static event RecordingStartedDelegate RecordingStarted;
    public static event RecordingStoppedDelegate RecordingStopped;
    public static event UploadDidCompleteDelegate UploadDidComplete;
    public static event UploadDidProgressDelegate UploadDidProgress;

    // For the engine host's reset (a fresh start of the program).
    internal static void ResetState()
    {
        recording = false;
        paused = false;
        hasRecording = false;
        lastVideoId = 0;
        lowMemoryDevice = false;
        maxRecordingMinutes = 0;
        metadata.Clear();
        readyForRecording = null;
        RecordingStarted = null;
        RecordingStopped = null;
        UploadDidComplete = null;
        UploadDidProgress = null;
    }

    void Start()
    {
        if (readyForRecording != null)
        {
            readyForRecording(IsRecordingSupported());
        }
    }

    public static bool IsRecordingSupported()
    {
        // Always true here, on every machine; the Everyplay SDK answers false on devices where it
        // cannot record.
        return true;
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static bool IsPaused()
    {
        return recording && paused;
    }

    public static void StartRecording()
    {
        if (recording)
        {
            return;
        }
        recording = true;
        paused = false;
        Debug.Log("Everyplay: recording started (low memory device: " + lowMemoryDevice + ", max minutes: " + maxRecordingMinutes + ")");
        if (RecordingStarted != null)
        {
            RecordingStarted();
        }
    }

    public static void StopRecording()
    {
        if (!recording)
        {
            return;
        }
        recording = false;
        paused = false;
        hasRecording = true;
        Debug.Log("Everyplay: recording stopped");
        if (RecordingStopped != null)
        {
            RecordingStopped();
        }
    }

    public static void PauseRecording()
    {
        if (recording)
        {
            paused = true;
        }
    }

    public static void ResumeRecording()
    {
        paused = false;
    }

    // Opens the player on the last recording, from where the player shares (uploads) it.
    public static void PlayLastRecording()
    {
        if (!hasRecording)
        {
            Debug.Log("Everyplay: no recording to play");
            return;
        }
        Debug.Log("Everyplay: playing the last recording" + MetadataText());
        // Each call here reports an upload as finished at once, with progress 1 and a new id
        // counting up from 1, even if nobody shares. The SDK raises these events only while an
        // upload the user started is actually under way.
        int videoId = ++lastVideoId;
        if (UploadDidProgress != null)
        {
            UploadDidProgress(videoId, 1f);
        }
        if (UploadDidComplete != null)
        {
            UploadDidComplete(videoId);
        }
    }

    public static void Show()
    {
        Debug.Log("Everyplay: showing the Everyplay view");
    }

    public static void SetLowMemoryDevice(bool state)
    {
        lowMemoryDevice = state;
    }

    public static void SetMaxRecordingMinutesLength(int minutes)
    {
        maxRecordingMinutes = minutes;
    }

    public static void SetMetadata(string key, object val)
    {
        metadata[key] = val;
    }

    private static string MetadataText()
    {
        string text = "";
        foreach (KeyValuePair<string, object> pair in metadata)
        {
            text += " " + pair.Key + "=" + pair.Value;
        }
        return text;
    }
}
