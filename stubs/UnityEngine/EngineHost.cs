// The host side of the Unity engine stand-in (not a Unity API): the program or test that plays the
// game builds each scene's objects, runs frames, feeds input and forwards application events here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Builds the objects of the named scene when a level loads (the scene files are not part of src).
        public static Action<string> CreateScene;

        // The build list: index -> scene name, for Application.LoadLevel(int) and loadedLevel.
        public static string[] BuildScenes = new string[0];

        public static RuntimePlatform Platform = RuntimePlatform.Android;

        // The Android device's static int fields by "class.FIELD", read through AndroidJNI.
        public static readonly Dictionary<string, int> AndroidStaticInts = new Dictionary<string, int>();

        // Where log lines go (Debug.Log and friends, and exceptions thrown by scripts).
        public static Action<string> Log = Console.WriteLine;

        // Exceptions thrown by scripts' callbacks, coroutines and invokes (logged and swallowed, as in Unity).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;

        public static void Frame(float deltaTime = 1f / 60f)
        {
            Engine.Frame(deltaTime);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void RunSeconds(float s)
        {
            float end = Time.unscaledTime + s - 0.0001f;
            while (Time.unscaledTime < end) Frame();
        }

        public static void Pause(bool paused)
        {
            Engine.SendApplicationMessage("OnApplicationPause", paused);
        }

        public static void Focus(bool focused)
        {
            Engine.SendApplicationMessage("OnApplicationFocus", focused);
        }

        public static void Quit()
        {
            Engine.SendApplicationMessage("OnApplicationQuit", false);
        }

        // Forgets everything without callbacks, as a fresh start of the program: objects, time, level,
        // input, loaded resources; PlayerPrefs are read again from their file on next use.
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Input.Reset();
            Resources.Reset();
            Everyplay.ResetState();
            GooglePlayConnection.ResetState();
            AssetBundleManager.ResetState();
            FB.ResetState();
            Parse.ParseObject.ResetForTest();
            UnityEngine.Cloud.Analytics.UnityAnalytics.RecordedEvents.Clear();
            Screen.screenWidth = 1280;
            Screen.screenHeight = 720;
            Exceptions.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            PlaceholderScenes = false;
            AndroidStaticInts.Clear();
        }

        // The device's screen size in pixels (1280x720 after Reset).
        public static void SetScreen(int width, int height)
        {
            Screen.screenWidth = width;
            Screen.screenHeight = height;
        }

        // Loads the named scene at once, as the first scene of a run.
        public static void StartScene(string name)
        {
            Engine.LoadLevel(name, Array.IndexOf(BuildScenes ?? new string[0], name), false);
        }

        // Delivers one of the engine's own messages to the object's scripts, as when it reports a tap
        // (OnMouseUpAsButton) or a trigger (OnTriggerEnter2D).
        public static void SendMessage(GameObject target, string method, object value = null)
        {
            Engine.SendMessage(target, method, value);
        }

        // Input for the next frame.
        public static void PressKey(KeyCode key)
        {
            Input.FeedKey(Input.KeyName(key));
        }

        public static void MouseDown(int button, Vector3 position)
        {
            Input.FeedMouse(button, true, position);
        }

        public static void MouseUp(int button, Vector3 position)
        {
            Input.FeedMouse(button, false, position);
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.FeedTouches(touches);
        }

        // Makes a GameObject carrying T in the loaded scene as a scene file would: its serialized
        // references are filled first (FillReferences), then everything is activated (Awake, OnEnable).
        public static T Spawn<T>(string name = null) where T : Component
        {
            return (T)Spawn(typeof(T), name);
        }

        public static Component Spawn(Type type, string name = null)
        {
            GameObject go = new GameObject();
            go.name = name ?? type.Name;
            return AddFilled(go, type);
        }

        // Adds the component with its references filled (FillReferences) before its Awake and OnEnable
        // run, and the object's scripts after the placeholders made for them.
        private static Component AddFilled(GameObject go, Type type)
        {
            Engine.Hold();
            try
            {
                Engine.HoldExisting(go);
                Component component = go.AddComponent(type);
                FillReferences(component);
                Engine.MoveHeldToEnd(go);
                return component;
            }
            finally
            {
                Engine.Release();
            }
        }

        // Fills the component's empty public fields as a scene file leaves them: a GameObject, Transform
        // or component reference gets a blank placeholder object named after the field (with a
        // SpriteRenderer, and the component asked for); arrays and lists get empty ones, strings "". For a part
        // of a prefab asset (Resources), the placeholders are the prefab's parts, under the component's object.
        public static void FillReferences(Component c)
        {
            foreach (FieldInfo f in Engine.ComponentFields(c.GetType()))
            {
                if (!f.IsPublic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                object value = f.GetValue(c);
                Object reference = value as Object;
                if (value != null && (reference == null || !Object.IsNull(reference))) continue;
                Type type = f.FieldType;
                if (type == typeof(GameObject))
                {
                    f.SetValue(c, OwnedPlaceholder(c, Placeholder(f.Name)));
                }
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    Component part = PlaceholderComponent(type, f.Name);
                    if (part == null) continue;
                    OwnedPlaceholder(c, part.gameObject);
                    f.SetValue(c, part);
                }
                else if (type.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(type));
                }
                else if (type == typeof(string))
                {
                    f.SetValue(c, "");
                }
            }
        }

        private static GameObject OwnedPlaceholder(Component c, GameObject placeholder)
        {
            if (!c.transform.root.gameObject.inScene) placeholder.transform.parent = c.transform;
            return placeholder;
        }

        // When on (the start host sets it), a placeholder stands for a whole part of the absent scene: it
        // holds whatever child (Transform.Find, GetChild) or component (GetComponent) a script looks up in
        // it, blank, and GameObject.Find gives one for a scene object that nothing made.
        public static bool PlaceholderScenes;

        internal static GameObject Placeholder(string name)
        {
            GameObject go = new GameObject();
            go.name = name;
            go.isPlaceholder = true;
            go.AddComponent<SpriteRenderer>();
            return go;
        }

        // A blank child of the placeholder for typeof(Transform), else the component added to it.
        internal static Component PlaceholderPart(GameObject owner, Type type)
        {
            if (type == typeof(Transform))
            {
                GameObject child = Placeholder(owner.name);
                child.transform.parent = owner.transform;
                return child.transform;
            }
            if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            return AddFilled(owner, type);
        }

        private static Component PlaceholderComponent(Type type, string name)
        {
            if (type.IsAbstract && !type.IsAssignableFrom(typeof(SpriteRenderer))) return null;
            GameObject go = Placeholder(name);
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
    }
}
