// Stand-in for AssetBundleManager (the Unify wiki script, as the game extended it): downloads a named bundle
// once per version through WWW from the AssetBundles folder beside the game's data and keeps it until unloaded.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AssetBundleManager
{
    private static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
    private static int downloads;

    // True while any download runs.
    public static bool isLoading
    {
        get { return downloads > 0; }
    }

    // A bundle that is missing or fails to load is reported in the log and left out.
    public static IEnumerator DownloadAssetBundle(string url, int version)
    {
        string key = Key(url, version);
        if (bundles.ContainsKey(key))
        {
            yield break;
        }
        downloads++;
        WWW www = new WWW(Location(url));
        try
        {
            yield return www;
            if (www.error != null)
            {
                Debug.Log("AssetBundleManager: could not load " + url + " (version " + version + "): " + www.error);
            }
            else
            {
                AssetBundle bundle = www.assetBundle;
                if (bundle == null)
                {
                    Debug.Log("AssetBundleManager: " + url + " (version " + version + ") holds no asset bundle");
                }
                else
                {
                    bundles[key] = bundle;
                }
            }
        }
        finally
        {
            downloads--;
            www.Dispose();
        }
    }

    public static void Unload(string url, int version, bool allObjects)
    {
        string key = Key(url, version);
        AssetBundle bundle;
        if (bundles.TryGetValue(key, out bundle))
        {
            bundle.Unload(allObjects);
            bundles.Remove(key);
        }
    }

    // For the engine host's reset (a fresh start of the program): running downloads are gone with it.
    internal static void ResetState()
    {
        bundles.Clear();
        downloads = 0;
    }

    private static string Key(string url, int version)
    {
        return url + "@" + version;
    }

    // The game passes bundle names (scene names); full URLs are used as they are.
    private static string Location(string url)
    {
        if (url.Contains("://"))
        {
            return url;
        }
        return "file://" + Application.dataPath.Replace("Assets", "AssetBundles/") + url + ".unity3d";
    }
}
