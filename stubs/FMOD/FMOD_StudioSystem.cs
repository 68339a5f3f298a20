// Stand-in for the legacy FMOD Studio Unity integration's FMODAsset, FMOD_StudioSystem and FMOD_Listener:
// no sound device; GetEvent hands out event instances that keep what the game did to them.
using UnityEngine;

// An event reference saved as an asset (the game assigns these in the inspector or loads them from Resources).
public class FMODAsset : ScriptableObject
{
}

// Marks the object that hears 3D sound; nothing to do without a sound device.
public class FMOD_Listener : MonoBehaviour
{
}

public class FMOD_StudioSystem : MonoBehaviour
{
    private static FMOD_StudioSystem sInstance;
    private readonly FMOD.Studio.System system = new FMOD.Studio.System();

    // Created on first use on its own object that survives scene loads.
    public static FMOD_StudioSystem instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject();
                go.name = "FMOD_StudioSystem";
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<FMOD_StudioSystem>();
            }
            return sInstance;
        }
    }

    public FMOD.Studio.System System
    {
        get { return system; }
    }

    public FMOD.Studio.EventInstance GetEvent(FMODAsset asset)
    {
        return new FMOD.Studio.EventInstance(asset);
    }

    // Fire and forget: the instance is started and released at once.
    public void PlayOneShot(FMODAsset asset, Vector3 position)
    {
        FMOD.Studio.EventInstance e = GetEvent(asset);
        e.start();
        e.release();
    }
}
