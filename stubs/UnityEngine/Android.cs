// Stand-in for the Unity engine's Android Java bridge (UnityEngine): AndroidJNI, AndroidJavaObject,
// AndroidJavaClass. No Java VM runs here: AndroidJNI reads the device's static int fields from what the
// host set (EngineHost.AndroidStaticInts, e.g. "android.os.Build$VERSION.SDK_INT"), 0 for others; every
// other call and field read gives the type's default value (null, 0), as for a member that is not found.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJNI
    {
        // Class and field names behind the handles given out: handle n is names[n - 1].
        private static readonly List<string> names = new List<string>();

        public static IntPtr FindClass(string name)
        {
            return Handle(name);
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            return clazz == IntPtr.Zero ? IntPtr.Zero : Handle(names[(int)clazz - 1] + "." + name);
        }

        // The device's static int fields are the ones the host set in EngineHost.AndroidStaticInts.
        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            int value;
            return fieldID != IntPtr.Zero && EngineHost.AndroidStaticInts.TryGetValue(names[(int)fieldID - 1], out value) ? value : 0;
        }

        // Handles here are plain numbers, so there is no local reference to free.
        public static void DeleteLocalRef(IntPtr obj)
        {
        }

        private static IntPtr Handle(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return (IntPtr)(names.IndexOf(name) + 1);
        }
    }

    public class AndroidJavaObject
    {
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return default(FieldType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
