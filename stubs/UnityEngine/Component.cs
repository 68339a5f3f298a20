// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (UnityEngine): a part of a
// GameObject; MonoBehaviour scripts get their life-cycle calls, coroutines and invokes from Engine.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        /// <summary>
        /// Read-only here; Unity's Component.tag can also be set.
        /// </summary>
        public string tag { get { return owner.tag; } }

        internal override string GetName() { return owner == null ? base.GetName() : owner.name; }
        internal override void SetName(string value)
        {
            if (owner == null) base.SetName(value); else owner.name = value;
        }

        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() where T : Component { return owner.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() where T : Component { return owner.GetComponentsInParent<T>(); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }
    }

    /// <summary>
    /// Unity's Behaviour also has isActiveAndEnabled, which this stub lacks.
    /// </summary>
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null && !destroyed) Engine.Refresh(script);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool running;

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        /// <summary>
        /// Unity also has an overload that passes one argument to the method; only this form exists
        /// here.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Engine.CallByName(this, methodName) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        /// <summary>
        /// Coroutines stop here only by method name or all at once; Unity's StopCoroutine also
        /// takes the IEnumerator or Coroutine that was started.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
