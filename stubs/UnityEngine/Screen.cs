// Stand-in for the Unity engine's Screen and SystemInfo (UnityEngine): the screen size
// (1280x720, set again by EngineHost.Reset) and facts about this machine.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class Screen
    {
        internal static int screenWidth = 1280;
        internal static int screenHeight = 720;

        public static int width { get { return screenWidth; } }
        public static int height { get { return screenHeight; } }
    }

    public class SystemInfo
    {
        public static string deviceModel { get { return "PC (" + RuntimeInformation.OSArchitecture + ")"; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        // Stable per machine: a hash of the machine id (or the host name where there is none).
        public static string deviceUniqueIdentifier
        {
            get
            {
                string seed = Environment.MachineName;
                if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim();
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
