using UnityEngine;
using System.Collections;

public class AssetBundleLoader : MonoBehaviour
{
    void Start()
    {
    }

    public IEnumerator DownloadAssetBundle(string asset, string url, int version)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            // A download error throws inside the coroutine and ends it before anything is
            // instantiated.
            if (www.error != null)
            {
                throw new System.Exception("WWW download had an error:" + www.error);
            }
            AssetBundle bundle = www.assetBundle;

            // An empty asset name stands for the bundle's main asset.
            Instantiate(string.IsNullOrEmpty(asset) ? bundle.mainAsset : bundle.Load(asset, typeof(Object)));

            // Unload(false) frees the bundle but keeps the instantiated object and the assets
            // already loaded.
            bundle.Unload(false);
        } // memory is freed from the web stream (www.Dispose() gets called implicitly)

        yield return null;
    }
}
