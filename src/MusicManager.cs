/*
 * Plays the menu music event, the gore variant when that setting is on, and stays alive across
 * scene loads. StopMusic fades the music out and hands the FMOD listener to another object.
 */
using UnityEngine;
using System.Collections;
using FMOD.Studio;

public class MusicManager : MonoBehaviour 
{
	private EventInstance music;

    public FMODAsset MenuMusic;
    public FMODAsset MenuMusicGore;

	public static MusicManager Instance;
	private bool isPlaying = false;

	void Awake () 
	{
		Instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start () 
	{
        if (BellariaUtils.GetMusicEnabled())
        {
            if (BellariaUtils.GetGoreEnabled())
                music = FMOD_StudioSystem.instance.GetEvent(MenuMusicGore);

            else
                music = FMOD_StudioSystem.instance.GetEvent(MenuMusic);
	
		    music.start();

		    isPlaying = true;
        }
        else
        {
            // Deactivating runs OnDisable, which removes the listener and clears Instance.
            gameObject.SetActive(false);
        }
	}

	void OnDisable()
	{
		DestroyObject(this.gameObject.GetComponent<FMOD_Listener>());
		Instance = null;
	}

	public IEnumerator StopMusic(GameObject go)
	{
		if (music != null)
		{
			music.stop(STOP_MODE.ALLOWFADEOUT);
			music.release();
			// The half-second wait gives the fade-out time before the reference is dropped.
			yield return new WaitForSeconds(0.5f);
			music = null;
		}

		DestroyObject(this.gameObject.GetComponent<FMOD_Listener>());
		Instance = null;

		// Waiting one frame lets the destroyed listener go before a new one is added.
		yield return null;

		if (go != null)
		{
			go.AddComponent<FMOD_Listener>();
		}
	}


	public bool IsPlaying
	{
		get { return isPlaying; }
		set { isPlaying = value; }
	}
}
