/*
 * Finds loaded episode objects and loads an episode's scene additively, first fetching its bundle
 * through LauncherManager when that is needed. LoadEpisode is a coroutine, and IsLoading stays
 * true from its start until the additive load is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EpisodeManager : MonoBehaviour 
{
	public static EpisodeManager Instance;

    private EditorEpisode currentEpisode = null;
	private bool isLoading = false;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

    public EditorEpisode CurrentEpisode
    {
        get { return currentEpisode; }
        set { currentEpisode = value; }
    }

	public EditorEpisode GetEpisodePrefab(Enums.Episode episode)
	{
		EditorEpisode episodePrefab = null;

		// Searches only the active episode objects in loaded scenes; when none matches,
		// CurrentEpisode is set to null.
		EditorEpisode[] allEpisodes = FindObjectsOfType(typeof(EditorEpisode)) as EditorEpisode[];

		foreach (EditorEpisode e in allEpisodes)
		{
			if (episode == e.episodeName)
			{
				episodePrefab = e;
				break;
			}
		}

        CurrentEpisode = episodePrefab;

        return episodePrefab;
	}

	public IEnumerator LoadEpisode(Enums.Episode episode)
	{
        // The scene name is the enum name plus "Scene", so a value X gives "XScene".
        string scene = episode.ToString() + "Scene";

		isLoading = true;

		// Needs LauncherManager.Instance to be set; the bundle is fetched only when the launcher
		// has not already loaded it.
		if (!LauncherManager.Instance.IsSceneLoaded(scene))
		{
			if (CurtainPanel.instance != null && !CurtainPanel.instance.LoadingIndicator.activeSelf)
			{
				Transform loadingText = CurtainPanel.instance.LoadingIndicator.transform.Find("Loading Text");
				loadingText.GetComponent<Translatable>().enabled = false;
				loadingText.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("Common.Loading") + "...";
				CurtainPanel.instance.LoadingIndicator.SetActive(true);
			}
			
			// Waits for any other bundle download to finish before this one starts.
			while (LauncherManager.Instance.IsLoadingScene)
			{
				yield return new WaitForSeconds(0.01f);
			}

            Debug.Log("Load EpisodeScene: " + scene); 
			yield return StartCoroutine(LauncherManager.Instance.LoadScene(scene));
		}


		AsyncOperation operation = Application.LoadLevelAdditiveAsync(scene);

		while (!operation.isDone)
		{
			yield return new WaitForSeconds(0.01f);
		}

		isLoading = false;
	}

	public bool IsLoading
	{
		get { return isLoading; }
		set { isLoading = value; }
	}
}
