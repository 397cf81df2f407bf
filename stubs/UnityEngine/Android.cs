// Stand-in for Unity's bridge to the Java platform SDK (AndroidJavaObject, AndroidJavaClass,
// AndroidJNIHelper). There is no Java here: every call, field access and construction is recorded in
// AndroidJavaHost.Calls and answered by the handler registered for the Java class name, or with the
// default value when none is registered. AndroidJavaHost is the host's side (not Unity API): a platform
// stand-in registers its handlers there.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidJavaCall
    {
        public string ClassName;        // the Java class the call goes to
        public string Kind;             // "new", "call", "get" or "set"
        public string Member;           // method or field name ("<init>" for "new")
        public bool Static;
        public object[] Args;
        public Type ReturnType;         // void for "new", "set" and calls without a result
        public AndroidJavaObject Target;
    }

    public static class AndroidJavaHost
    {
        static readonly Dictionary<string, Func<AndroidJavaCall, object>> s_handlers = new Dictionary<string, Func<AndroidJavaCall, object>>();
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();

        public static void Register(string className, Func<AndroidJavaCall, object> handler) { s_handlers[className] = handler; }

        internal static object Dispatch(AndroidJavaCall call)
        {
            Calls.Add(call);
            return s_handlers.TryGetValue(call.ClassName, out var handler) ? handler(call) : null;
        }

        // What a handler hands back, as the type the caller asked for; a plain value asked for as a
        // Java object is wrapped, so that GetRawObject and AndroidJNIHelper can hand it on.
        internal static T As<T>(object value)
        {
            if (value is T t) return t;
            if (value != null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            if (value != null && typeof(T).IsPrimitive) return (T)Convert.ChangeType(value, typeof(T));
            return default(T);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<IntPtr, object> s_raw = new Dictionary<IntPtr, object>();
        static long s_nextRaw;
        internal readonly string m_className;
        internal readonly object m_value;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
            if (!(this is AndroidJavaClass))
                m_value = Send("new", "<init>", false, typeof(void), args);
        }
        internal AndroidJavaObject(object value) { m_className = "java.lang.Object"; m_value = value; }

        object Send(string kind, string member, bool isStatic, Type returnType, object[] args)
        {
            return AndroidJavaHost.Dispatch(new AndroidJavaCall
            {
                ClassName = m_className, Kind = kind, Member = member, Static = isStatic,
                Args = args ?? new object[0], ReturnType = returnType, Target = this,
            });
        }

        public void Call(string methodName, params object[] args) { Send("call", methodName, false, typeof(void), args); }
        public T Call<T>(string methodName, params object[] args) { return AndroidJavaHost.As<T>(Send("call", methodName, false, typeof(T), args)); }
        public void CallStatic(string methodName, params object[] args) { Send("call", methodName, true, typeof(void), args); }
        public T CallStatic<T>(string methodName, params object[] args) { return AndroidJavaHost.As<T>(Send("call", methodName, true, typeof(T), args)); }
        public T GetStatic<T>(string fieldName) { return AndroidJavaHost.As<T>(Send("get", fieldName, true, typeof(T), null)); }

        // The value a handler handed back for this object, behind a handle as JNI would give.
        public IntPtr GetRawObject()
        {
            var handle = new IntPtr(++s_nextRaw);
            s_raw[handle] = m_value;
            return handle;
        }
        internal static object FromRaw(IntPtr handle) { return s_raw.TryGetValue(handle, out object v) ? v : null; }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNIHelper
    {
        public static T ConvertFromJNIArray<T>(IntPtr array) { return AndroidJavaHost.As<T>(AndroidJavaObject.FromRaw(array)); }
    }
}
