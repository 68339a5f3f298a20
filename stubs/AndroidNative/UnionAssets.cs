// Stand-in for the Android Native plugin's (Stan's Assets) event dispatcher (UnionAssets.FLE) and its
// SA_Singleton base: listeners by event name, and a MonoBehaviour singleton made on first use.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
    public delegate void DataEventHandlerFunction(CEvent e);

    public class CEvent
    {
        public CEvent(string name, object data)
        {
            this.name = name;
            this.data = data;
        }

        public string name { get; private set; }
        public object data { get; private set; }
    }

    public class EventDispatcher : MonoBehaviour
    {
        private readonly Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>>();

        public void addEventListener(string eventName, DataEventHandlerFunction handler)
        {
            List<DataEventHandlerFunction> list;
            if (!listeners.TryGetValue(eventName, out list))
            {
                list = new List<DataEventHandlerFunction>();
                listeners[eventName] = list;
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void dispatch(string eventName, object data)
        {
            List<DataEventHandlerFunction> list;
            if (!listeners.TryGetValue(eventName, out list))
            {
                return;
            }
            CEvent e = new CEvent(eventName, data);
            foreach (DataEventHandlerFunction handler in list.ToArray())
            {
                handler(e);
            }
        }
    }
}

public abstract class SA_Singleton<T> : UnionAssets.FLE.EventDispatcher where T : MonoBehaviour
{
    private static T sInstance;

    // The one in the scene, or else a new one on its own object that survives scene loads.
    public static T instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<T>();
                if (sInstance == null)
                {
                    GameObject go = new GameObject();
                    go.name = typeof(T).Name;
                    DontDestroyOnLoad(go);
                    sInstance = go.AddComponent<T>();
                }
            }
            return sInstance;
        }
    }
}
