// Stand-in for the Unity engine's WWW, Ping and AssetBundle (UnityEngine). The stand-in has no network:
// a WWW request fails at once with an error, a Ping never gets an answer, so no bundle is ever loaded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private readonly string url;

        public WWW(string url)
        {
            this.url = url;
        }

        public bool isDone { get { return true; } }
        public string error { get { return "Cannot connect to destination host (no network in the stand-in engine): " + url; } }
        public AssetBundle assetBundle { get { return null; } }

        // The download failed, so the texture is left as it was.
        public void LoadImageIntoTexture(Texture2D tex)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Ping
    {
        public Ping(string address)
        {
        }

        public bool isDone { get { return false; } }
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private Object main;

        public Object mainAsset { get { return main; } }

        public bool Contains(string name)
        {
            return assets.ContainsKey(name);
        }

        public Object Load(string name, Type type)
        {
            Object asset;
            return assets.TryGetValue(name, out asset) && type.IsInstanceOfType(asset) ? asset : null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in assets.Values) asset.destroyed = true;
            }
            assets.Clear();
            main = null;
            destroyed = true;
        }
    }
}
