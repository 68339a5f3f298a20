// Stand-in for the Unity engine's Resources (UnityEngine). No asset ships with the stand-in, so a load
// gives a blank placeholder of the asked type, the same object for the same path each time: an empty
// prefab GameObject (kept out of the scene) for a prefab or untyped load, a new blank asset otherwise.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        internal static Object Load(string path, Type type)
        {
            string assetName = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
            {
                Object cached;
                if (!loaded.TryGetValue(path + "|prefab", out cached) || Object.IsNull(cached))
                {
                    cached = new GameObject(assetName);
                    loaded[path + "|prefab"] = cached;
                }
                GameObject prefab = (GameObject)cached;
                if (!typeof(Component).IsAssignableFrom(type)) return prefab;
                if (type.IsAbstract) return prefab.GetComponent(type);
                return prefab.GetComponent(type) ?? prefab.AddComponent(type);
            }
            string key = path + "|" + type.FullName;
            Object asset;
            if (!loaded.TryGetValue(key, out asset) || Object.IsNull(asset))
            {
                if (type.IsAbstract) return null;
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = assetName;
                loaded[key] = asset;
            }
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return new T[0];
        }

        // All objects of the type: the scene's (inactive ones too) and the loaded assets and prefabs.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<Object> found = new List<Object>();
            Engine.CollectAll(typeof(T), found);
            foreach (Object asset in loaded.Values)
            {
                if (Object.IsNull(asset)) continue;
                GameObject prefab = asset as GameObject;
                if (prefab == null)
                {
                    if (asset is T) found.Add(asset);
                    continue;
                }
                if (prefab is T) found.Add(prefab);
                foreach (Component c in prefab.GetComponentsInChildren<Component>())
                {
                    if (c is T) found.Add(c);
                }
            }
            List<T> result = new List<T>();
            foreach (Object o in found) result.Add((T)o);
            return result.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation done = new AsyncOperation();
            done.Complete();
            return done;
        }

        internal static void Reset()
        {
            loaded.Clear();
        }
    }
}
