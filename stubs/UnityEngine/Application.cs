// Stand-in for the Unity engine's Application (UnityEngine): level loading by name or build index
// (the host builds each scene's objects, see EngineHost.CreateScene), paths, platform, URLs, quitting.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11
    }

    public class Application
    {
        internal static int levelIndex = -1;
        internal static string levelName = "";

        public static int loadedLevel { get { return levelIndex; } }
        public static string loadedLevelName { get { return levelName; } }
        public static bool isLoadingLevel { get { return Engine.IsLoadingLevel; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return EngineHost.Platform; } }

        public static string dataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "Assets") : path;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    path = Path.Combine(home, "unity3d", "Game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index)
        {
            Request(index, false, false);
        }

        public static void LoadLevel(string name)
        {
            Request(name, false, false);
        }

        public static void LoadLevelAdditive(string name)
        {
            Request(name, true, false);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return Request(index, false, true);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Request(levelName, false, true);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return Request(levelName, true, true);
        }

        private static AsyncOperation Request(string name, bool additive, bool async)
        {
            string[] scenes = EngineHost.BuildScenes ?? new string[0];
            int index = Array.IndexOf(scenes, name);
            // When no build scenes are listed, any name is loaded with index -1. Unity logs this
            // error for every name that is not in the build settings, however many scenes are
            // listed.
            if (index < 0 && scenes.Length > 0)
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return Engine.RequestLoad(name, index, additive, async);
        }

        private static AsyncOperation Request(int index, bool additive, bool async)
        {
            string[] scenes = EngineHost.BuildScenes ?? new string[0];
            if (index < 0 || index >= scenes.Length)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return Engine.RequestLoad(scenes[index], index, additive, async);
        }

        public static void OpenURL(string url)
        {
            // The URL is only recorded and logged, and nothing is opened. Unity hands the URL to
            // the system to open.
            EngineHost.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void CaptureScreenshot(string filename, int superSize)
        {
            Debug.Log("Application.CaptureScreenshot: " + filename + " (nothing is drawn; no file written)");
        }

        internal static void Reset()
        {
            levelIndex = -1;
            levelName = "";
        }
    }
}
