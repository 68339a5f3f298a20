// Stand-in for the Unity engine's Android Java bridge (UnityEngine): AndroidJNI, AndroidJavaObject,
// AndroidJavaClass. No Java VM runs here, so every call, field read and lookup gives the type's
// default value (null, 0, IntPtr.Zero), as for a class or member that is not found.
using System;

namespace UnityEngine
{
    public class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            return IntPtr.Zero;
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            return IntPtr.Zero;
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            return 0;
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
