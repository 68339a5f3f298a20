/*
 * Moves from a loading scene to GameInfo.NextScene. After translations are set up and any
 * MusicManager has stopped, it either works through LauncherManager or loads the level by build
 * index. With LauncherManager it unloads the current level's asset bundle, loads the target scene
 * if it is not already loaded and, for the game, loads the current episode. When a curtain exists,
 * its loading indicator shows during scene loading and is hidden once the level has finished
 * loading.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class Preloader : MonoBehaviour
{
    CurtainPanel curtain;
    GameObject instantiatedCurtain;

    bool isPro;
    AsyncOperation operation;

    IEnumerator Start()
    {
        Translatable.Init();
        yield return null;
            isPro = true;

        if (MusicManager.Instance != null) yield return StartCoroutine(MusicManager.Instance.StopMusic(null));
        if (isPro)
        {
            if (LauncherManager.Instance != null)
            {
                AssetBundleManager.Unload(Application.loadedLevelName, LauncherManager.Instance.bundleVersion, false);
                // Scene names are the enum name plus "Scene", except the cutscene, which keeps its
                // name; for example, Game becomes "GameScene".
                string scene = GameInfo.NextScene.ToString();
                if (scene != Constants.CUTSCENE) scene += "Scene";
                // The menu scene skips bundle and episode loading and goes straight to
                // LoadLevelAsync.
                if (scene != Constants.MENU_SCENE)
                {
                    if (!LauncherManager.Instance.IsSceneLoaded(scene))
                    {
                        if (CurtainPanel.instance != null)
                        {
                            // The label's Translatable is turned off while this text is set, and
                            // back on after the level load below.
                            Transform loadingText = CurtainPanel.instance.LoadingIndicator.transform.Find("Loading Text");
                            loadingText.GetComponent<Translatable>().enabled = false;
                            loadingText.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue("Common.Loading") + "...";
                            CurtainPanel.instance.LoadingIndicator.SetActive(true);
                        }
                        while (LauncherManager.Instance.IsLoadingScene) yield return new WaitForSeconds(0.01f);
                        yield return StartCoroutine(LauncherManager.Instance.LoadScene(scene));
                    }

                    if (GameInfo.NextScene == Enums.Scene.Game) yield return StartCoroutine(
                        EpisodeManager.Instance.LoadEpisode((Enums.Episode)GameInfo.CurrentEpisode));
                }
                yield return null;
                operation = Application.LoadLevelAsync(scene);
            }
            else operation = Application.LoadLevelAsync((int)GameInfo.NextScene);
            yield return operation;

            if (CurtainPanel.instance != null)
            {
                CurtainPanel.instance.LoadingIndicator.SetActive(false);
                Transform loadingText = CurtainPanel.instance.LoadingIndicator.transform.Find("Loading Text");
                loadingText.GetComponent<Translatable>().enabled = true;
            }
        }
        else Application.LoadLevel((int)GameInfo.NextScene);

    }

    /// <summary>
    /// The progress value is ignored; the method only makes sure the loading indicator is visible.
    /// </summary>
    public void ShowAssetBundleProgress(float progress)
    {
        if (CurtainPanel.instance != null && !CurtainPanel.instance.LoadingIndicator.activeSelf)
            CurtainPanel.instance.LoadingIndicator.SetActive(true);
    }

    void Update()
    {
        if (isPro)
        {
            if (Application.isLoadingLevel)
            {
            }
        }
        else
        {
        }
    }

}
