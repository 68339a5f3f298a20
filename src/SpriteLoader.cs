/*
 * At graphics quality 0, loads an asset bundle from a folder beside the project's Assets
 * directory. It then replaces each loaded SpriteRenderer's sprite with the bundle sprite of the
 * same name, with "SD" changed to "HD". Renderers with no matching sprite keep their current
 * image.
 */
using UnityEngine;
using System.Collections;

public class SpriteLoader : MonoBehaviour
{
    IEnumerator Start()
    {
        if (GraphicsInitializer.GraphicsQuality == 0)
        {
            // Builds the path from dataPath; for example, /proj/Assets becomes
            // /proj/AssetBundles/ANDROID.unity3d.
            string url = "file://" + Application.dataPath.Replace("Assets", "AssetBundles/") + "ANDROID.unity3d";
            WWW www = new WWW(url);

            yield return www;

            if (www.error == null)
            {
                // FindObjectsOfTypeAll also returns inactive objects and assets, not just active
                // renderers in the scene.
                SpriteRenderer[] renderers = Resources.FindObjectsOfTypeAll<SpriteRenderer>();
                AssetBundle bundle = www.assetBundle;

                foreach (SpriteRenderer renderer in renderers)
                {
                    if (renderer.sprite != null && renderer.sprite.name != null)
                    {
                        string hdSpriteName = renderer.sprite.name;
                        if (hdSpriteName.Contains("SD"))
                        {
                            // Every "SD" in the name is replaced; for example, "CarSD" becomes
                            // "CarHD".
                            hdSpriteName = hdSpriteName.Replace("SD", "HD");
                        }

                        Sprite hdSprite = bundle.Load(hdSpriteName, typeof(Sprite)) as Sprite;

                        if (hdSprite != null)
                        {
                            renderer.sprite = hdSprite;
                        }
                        else if (bundle.Contains(hdSpriteName)) Debug.Log("löyty");
                    }
                }
                // Unload(false) frees the bundle but keeps the sprites already loaded, which the
                // renderers now use.
                www.assetBundle.Unload(false);
                www.Dispose();
            }
            else
            {
                Debug.Log("Couldn't load spritebundles! Did you remember to build them?");
                if (www != null) www.Dispose();
            }
        }
    }
}
