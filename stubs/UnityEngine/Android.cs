// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and Unity's own Java
// player class. There is no Java VM: a Java class is the stand-in class of the same full name in
// this assembly (see stubs/Android/), and its static members are reached by name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            try { type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }
    }
}

namespace com.unity3d.player
{
    /// <summary>Unity's Java player: the running activity, and messages from Java to a named object.</summary>
    public static class UnityPlayer
    {
        public static UnityEngine.AndroidJavaObject currentActivity = new UnityEngine.AndroidJavaObject();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            UnityEngine.GameObject.Find(objectName)?.SendMessage(methodName, message);
        }
    }
}
