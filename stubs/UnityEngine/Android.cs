// Part of the stand-in for the Unity engine: the Java bridge, absent here. Calls do nothing; a Java object asked for
// (the activity, its package manager) answers as a bare object, other answers are default, and no other app is
// installed, so there is no launch intent for one.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName != "getLaunchIntentForPackage"); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default; }
        public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(true); }

        static T Answer<T>(bool exists) { return exists && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
