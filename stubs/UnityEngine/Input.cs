// Stand-in for the Unity engine's Input (UnityEngine): keys, mouse buttons and touches reported for one
// frame as the host feeds them (EngineHost.PressKey, MouseDown/MouseUp, SetTouches). As on a device,
// the first touch also drives the mouse (position, button 0 down on Began, up on Ended).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        F = 102,
        O = 111,
        W = 119
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Input
    {
        private static readonly HashSet<string> nextKeys = new HashSet<string>();
        private static readonly HashSet<string> keys = new HashSet<string>();
        private static readonly bool[] nextDown = new bool[3];
        private static readonly bool[] nextUp = new bool[3];
        private static readonly bool[] down = new bool[3];
        private static readonly bool[] up = new bool[3];
        private static Touch[] nextTouches = new Touch[0];
        private static Touch[] currentTouches = new Touch[0];
        private static Vector3 mouse = Vector3.zero;

        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return currentTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }

        public static Touch GetTouch(int index)
        {
            return currentTouches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < down.Length && down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < up.Length && up[button];
        }

        // A fed key is a tap: down and up within the next frame.
        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(KeyName(key));
        }

        public static bool GetKeyDown(string name)
        {
            // An unknown key name just gives false here, while Unity throws an ArgumentException.
            return name != null && keys.Contains(name.ToLowerInvariant());
        }

        public static bool GetKeyUp(KeyCode key)
        {
            // This is true in the same frame as GetKeyDown. Unity reports key up only in the frame
            // the key is released.
            return keys.Contains(KeyName(key));
        }

        internal static string KeyName(KeyCode key)
        {
            return key.ToString().ToLowerInvariant();
        }

        internal static void FeedKey(string name)
        {
            nextKeys.Add(name.ToLowerInvariant());
        }

        internal static void FeedMouse(int button, bool pressed, Vector3 position)
        {
            mouse = position;
            if (pressed) nextDown[button] = true; else nextUp[button] = true;
        }

        internal static void FeedTouches(Touch[] fed)
        {
            nextTouches = fed ?? new Touch[0];
        }

        internal static void BeginFrame()
        {
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            for (int i = 0; i < down.Length; i++)
            {
                down[i] = nextDown[i];
                up[i] = nextUp[i];
                nextDown[i] = nextUp[i] = false;
            }
            currentTouches = nextTouches;
            nextTouches = new Touch[0];
            if (currentTouches.Length > 0)
            {
                Touch first = currentTouches[0];
                mouse = first.position;
                if (first.phase == TouchPhase.Began) down[0] = true;
                if (first.phase == TouchPhase.Ended || first.phase == TouchPhase.Canceled) up[0] = true;
            }
        }

        internal static void EndFrame()
        {
            keys.Clear();
            currentTouches = new Touch[0];
            for (int i = 0; i < down.Length; i++) down[i] = up[i] = false;
        }

        internal static void Reset()
        {
            EndFrame();
            nextKeys.Clear();
            nextTouches = new Touch[0];
            for (int i = 0; i < nextDown.Length; i++) nextDown[i] = nextUp[i] = false;
            mouse = Vector3.zero;
        }
    }
}
