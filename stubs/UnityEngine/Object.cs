// Stand-in for the Unity engine's Object (UnityEngine): the base of every engine object and asset.
// A destroyed object compares equal to null, as in Unity; Instantiate copies through Engine.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool dying;
        private string objectName = "";

        /// <summary>
        /// Reading name from a destroyed object still returns the stored name in this stub, where
        /// Unity throws a MissingReferenceException.
        /// </summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Destroy(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Engine.Destroy(obj, 0f);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = Engine.FindObjects(type, true);
            return found.Length > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.FindObjects(type, false);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = Engine.FindObjects(typeof(T), false);
            T[] result = new T[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    // Stand-in for Unity's ScriptableObject: a data asset; nothing beyond Object is used.
    public class ScriptableObject : Object
    {
    }

    // Stand-in for Unity's TrackedReference: the base of AnimationState.
    public class TrackedReference
    {
    }
}
