// Stand-in for the Unity engine's LayerMask (UnityEngine): layer names to numbers. Unity's built-in
// layers keep their numbers; a project layer gets the next free user slot (8..31) on first use.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly List<string> names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null
        };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int layer = names.IndexOf(layerName);
            if (layer >= 0) return layer;
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
