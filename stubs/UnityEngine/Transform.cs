// Stand-in for the Unity engine's Transform (UnityEngine): position, rotation and scale relative to a
// parent, with the parent/child hierarchy; world values are composed through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Transform, this stub has no public SetParent, TransformPoint,
    /// InverseTransformPoint or lossyScale, so scripts can only reparent through the parent
    /// property.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos = Vector3.zero;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.PointToWorld(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.PointToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index past the children throws the list's ArgumentOutOfRangeException here, where
        /// Unity throws its own UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            // A placeholder holds whatever child a script asks for, as in Find.
            while (index >= children.Count && owner.isPlaceholder && EngineHost.PlaceholderScenes) EngineHost.PlaceholderPart(owner, typeof(Transform));
            return children[index];
        }

        /// <summary>
        /// Enumerates a copy of the children taken at this call, so children added or removed
        /// during the loop are not seen; Unity's enumerator reads the live children by index
        /// instead.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        // Finds a descendant by a path of child names ("a/b"), inactive ones included, as Unity does.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null && current.owner.isPlaceholder && EngineHost.PlaceholderScenes)
                {
                    next = EngineHost.PlaceholderPart(current.owner, typeof(Transform)).transform;
                    next.name = part;
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRot = localRot * Quaternion.Euler(eulerAngles);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        // Reparents keeping the world position, rotation and (axis-wise) scale, as Unity's parent setter.
        internal void SetParent(Transform newParent)
        {
            if (newParent == parentTransform) return;
            for (Transform t = newParent; t != null; t = t.parentTransform)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant.");
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = LossyScale();
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                Vector3 ps = newParent.LossyScale();
                localScl = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            else
            {
                localScl = worldScale;
            }
            position = worldPos;
            rotation = worldRot;
            // Put under a prefab asset (Resources), it becomes one of the prefab's parts.
            if (newParent != null && !newParent.root.owner.inScene && owner != null && owner.inScene) Engine.Unregister(owner);
            if (owner != null && !owner.destroyed) Engine.RefreshTree(owner);
        }

        // Unlinks from the parent without keeping world values (used when destroying).
        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = null;
        }

        /// <summary>
        /// Multiplies scales axis by axis and ignores every parent's rotation, so under a rotated,
        /// unevenly scaled parent it gives other values than Unity's lossyScale.
        /// </summary>
        internal Vector3 LossyScale()
        {
            Vector3 s = localScl;
            for (Transform t = parentTransform; t != null; t = t.parentTransform)
            {
                s = new Vector3(s.x * t.localScl.x, s.y * t.localScl.y, s.z * t.localScl.z);
            }
            return s;
        }

        internal Vector3 PointToWorld(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            Vector3 inParent = localRot * scaled + localPos;
            return parentTransform == null ? inParent : parentTransform.PointToWorld(inParent);
        }

        internal Vector3 PointToLocal(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.PointToLocal(p);
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }
}
