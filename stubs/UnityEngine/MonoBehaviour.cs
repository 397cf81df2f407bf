// Stand-in for UnityEngine.MonoBehaviour: a script component whose messages (Awake, OnEnable, Start,
// Update, ...) the frame loop calls by name, as Unity does, plus Invoke/InvokeRepeating and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine) { m_methodName = methodName };
            EngineLoop.s_coroutines.Add(co);
            co.Resume();
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { StopWhere(c => c.m_routine == routine); }
        public void StopCoroutine(Coroutine routine) { StopWhere(c => c == routine); }
        public void StopCoroutine(string methodName) { StopWhere(c => c.m_methodName == methodName); }
        public void StopAllCoroutines() { StopWhere(c => true); }
        void StopWhere(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in EngineLoop.s_coroutines.ToArray())
                if (c.m_owner == this && match(c)) c.Stop();
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        /// <summary>
        /// Any repeatRate is accepted here, while Unity throws when it is 0.00001 or less.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { EngineLoop.s_invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { EngineLoop.s_invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    // Finds and calls a script's messages by name, on the script's class or any base class, at any access.
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        static MethodInfo[] All(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            if (!s_cache.TryGetValue(key, out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters));
                s_cache[key] = found = list.ToArray();
            }
            return found;
        }

        // The method that takes the value (or no argument); null when the script has none.
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo[] all = All(type, name);
            return all.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 0) ?? all.FirstOrDefault();
        }

        internal static bool Has(MonoBehaviour mb, string name) { return All(mb.GetType(), name).Length > 0; }

        // Calls the message and logs what it throws, as Unity does; a coroutine message is started.
        internal static bool Call(MonoBehaviour mb, string name, object value = null)
        {
            MethodInfo m = Find(mb.GetType(), name, value);
            if (m == null) return false;
            try
            {
                object[] args = m.GetParameters().Length == 1 ? new[] { value ?? DefaultOf(m.GetParameters()[0].ParameterType) } : null;
                if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) received |= Call(mb, name, value);
            return received;
        }
    }
}
