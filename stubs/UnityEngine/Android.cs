// Part of the stand-in for the Unity engine: the Java bridge, absent here; calls do nothing and answer default.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default; }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default; }
        public FieldType GetStatic<FieldType>(string fieldName) { return default; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
