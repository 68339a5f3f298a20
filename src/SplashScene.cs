/*
 * Shows the splash logo while the menu scene loads in the background. Awake initializes Unity Ads
 * with true as the second argument and starts the logo black. StartLoading then brightens the logo
 * to white and widens a progress bar each frame until the load finishes.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour
{
    public GameObject Logo;
    public GameObject ProgressBar;
    AsyncOperation operation;
    float brightness = 0;
    bool isPro;

    void Awake()
    {
        Debug.Log("Init ads");
        if (UnityEngine.Advertisements.Advertisement.isSupported)
        {
            Debug.Log("Platform is supported for ads");
            UnityEngine.Advertisements.Advertisement.allowPrecache = true;
            UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
        }
        else
        {
            Debug.Log("Platform not supported");
        }

        Logo.renderer.material.SetColor("_Color", Color.black);
    }
    void Start()
    {
        isPro = true;

        if (isPro)
        {
            StartCoroutine(StartLoading());
        }
        else
        {
            Logo.GetComponent<SplashFadeIn>().IsFading = false;
            Application.LoadLevel(Constants.MENU_SCENE);
        }
    }
    IEnumerator StartLoading()
    {
        operation = Application.LoadLevelAsync(Constants.MENU_SCENE);
        float timer = 0;
        while (!operation.isDone)
        {
            // The bar follows elapsed time, not load progress: at 0.01 per second it would take
            // 100 seconds to reach full width, and it stops growing at 1.
            timer += Time.deltaTime * 0.01f;
            // Brightness rises by 4 per second, so the logo goes from black to white in about a
            // quarter second and is then held at white.
            if (brightness < 1)
            {
                Logo.renderer.material.SetColor("_Color", new Color(brightness, brightness, brightness));
                brightness += Time.deltaTime * 4;
            }
            else Logo.renderer.material.SetColor("_Color", new Color(1, 1, 1));
            if (timer < 1)
            {
                // Only the x scale follows the timer; the y scale stays at 0.05.
                ProgressBar.transform.localScale = new Vector3(timer, 0.05f, 1);
            }
            yield return null;
        }
    }
}
