// Stand-in for the Unity engine's GameObject (UnityEngine): a named, tagged node holding components,
// with its Transform first. Activation drives the scripts' Awake/OnEnable/OnDisable through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        internal bool inScene;
        internal bool held;
        internal bool dontDestroyOnLoad;
        private Transform ownTransform;
        private string objectTag = "Untagged";

        public GameObject()
        {
            SetName("New Game Object");
            ownTransform = new Transform();
            AttachComponent(ownTransform);
            Engine.Register(this);
        }

        // A GameObject kept out of the scene, as a prefab asset is (Resources.Load).
        internal GameObject(string assetName)
        {
            SetName(assetName);
            ownTransform = new Transform();
            AttachComponent(ownTransform);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return isActive; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                {
                    if (!t.owner.isActive) return false;
                }
                return true;
            }
        }

        public string tag
        {
            get { return objectTag; }
            // Any string is stored here, while Unity throws when the tag is not defined in the
            // project's tag list.
            set { objectTag = value; }
        }

        /// <summary>
        /// Any int is stored here, while Unity only accepts layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public void SetActive(bool value)
        {
            if (isActive == value) return;
            isActive = value;
            if (!destroyed) Engine.RefreshTree(this);
        }

        public bool CompareTag(string tag)
        {
            return objectTag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (need.requiredComponent != null && GetComponent(need.requiredComponent) == null)
                {
                    AddComponent(need.requiredComponent);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            MonoBehaviour script = c as MonoBehaviour;
            if (script != null) Engine.Refresh(script);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        // Set on the host's blank placeholders for scene objects that don't ship (EngineHost.FillReferences).
        internal bool isPlaceholder;

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return isPlaceholder && EngineHost.PlaceholderScenes ? EngineHost.PlaceholderPart(this, type) : null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            if (activeInHierarchy) CollectTree(this, found);
            return found.ToArray();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            T[] found = GetComponentsInParent<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInParent<T>() where T : Component
        {
            List<T> found = new List<T>();
            for (Transform t = ownTransform; t != null; t = t.parentTransform)
            {
                if (t.owner.activeInHierarchy) Collect(t.owner, found);
            }
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            foreach (Component c in go.components)
            {
                T match = c as T;
                if (match != null && !c.destroyed) found.Add(match);
            }
        }

        private static void CollectTree<T>(GameObject go, List<T> found) where T : Component
        {
            Collect(go, found);
            foreach (Transform child in go.ownTransform.children)
            {
                if (child.owner.isActive) CollectTree(child.owner, found);
            }
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.name != parts[0] || (fromRoot && go.ownTransform.parentTransform != null)) continue;
                if (!go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                Transform found = go.ownTransform.Find(parts[1]);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            // In the start's placeholder mode, an absent scene object is a blank placeholder; a clone
            // is never a scene object.
            if (!EngineHost.PlaceholderScenes || name.Contains("(Clone)")) return null;
            GameObject blank = EngineHost.Placeholder(parts[0]);
            return parts.Length == 1 ? blank : blank.transform.Find(parts[1]).gameObject;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just finds nothing and gives null in this stub, unlike
            // Unity, which throws.
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.objectTag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            // A tag that is not defined gives an empty array here, while Unity throws.
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.objectTag == tag && go.activeInHierarchy) found.Add(go);
            }
            return found.ToArray();
        }
    }
}
