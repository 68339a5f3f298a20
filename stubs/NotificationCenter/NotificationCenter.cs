// Stand-in for NotificationCenter (the Unify wiki script): observers register for a notification name and
// each post calls the method of that name on the observer's object, passing the Notification.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour
{
    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }

    private static NotificationCenter defaultCenter;
    private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    // Created on first use on its own object that survives scene loads; observers of unloaded scenes
    // are dropped when they are found destroyed.
    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                GameObject go = new GameObject();
                go.name = "Default Notification Center";
                DontDestroyOnLoad(go);
                defaultCenter = go.AddComponent<NotificationCenter>();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component aSender, string aName)
    {
        PostNotification(aSender, aName, null);
    }

    public void PostNotification(Component aSender, string aName, Hashtable aData)
    {
        List<Component> list;
        if (!observers.TryGetValue(aName, out list))
        {
            return;
        }
        Notification notification = new Notification(aSender, aName, aData);
        list.RemoveAll(o => o == null);
        foreach (Component observer in list.ToArray())
        {
            if (observer != null)
            {
                Engine.SendMessage(observer.gameObject, aName, notification);
            }
        }
    }
}
