// The host's side of the engine stand-in (not Unity API): Unity's player runs frames by itself; here the
// host (Player, tests) drives them. Step(deltaTime) runs one frame in Unity's order: time advances,
// finished async operations complete, pending Start calls, FixedUpdate, the trigger contacts
// (Physics.cs), Update, objects destroyed so far go (after
// the Update loop, as Unity destroys them), coroutines (yield null, WaitForSeconds, nested routines,
// async operations), Invoke timers, LateUpdate, objects destroyed since go, WaitForEndOfFrame
// coroutines, and the input's down/up edges clear (a tap's finger lifts). Reset() empties the scene between
// tests. Input state is set through Input's host setters (Input.cs); the Java platform through
// AndroidJavaHost (Android.cs). Roots and IsPlaceholder let the host show the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> s_pendingOperations = new List<AsyncOperation>();

        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        public const float DefaultDeltaTime = 1f / 30f;

        // What Application.platform reports.
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;

        // Set when the game calls Application.Quit.
        public static bool QuitRequested;

        // The scene's root objects, in order (what the host shows as the screen).
        public static IReadOnlyList<GameObject> Roots { get { return s_roots; } }

        // True for a blank placeholder that stands in for art the repository does not hold.
        public static bool IsPlaceholder(GameObject go) { return go != null && go.m_placeholder; }

        public static void RunFrames(int frames, float deltaTime = DefaultDeltaTime)
        {
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        public static void Step(float deltaTime = DefaultDeltaTime)
        {
            Time.Advance(deltaTime);
            foreach (AsyncOperation op in s_pendingOperations.ToArray())
            {
                s_pendingOperations.Remove(op);
                op.Finish();
            }
            RunStarts();
            foreach (MonoBehaviour mb in Updating()) Messages.Call(mb, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour mb in Updating()) Messages.Call(mb, "Update");
            RunDestroyQueue();   // destroyed after the Update loop: their coroutines and LateUpdate run no more
            RunCoroutines(false);
            RunInvokes();
            NavMeshAgent.MoveAll(Time.deltaTime);
            foreach (MonoBehaviour mb in Updating()) Messages.Call(mb, "LateUpdate");
            RunDestroyQueue();
            RunCoroutines(true);
            Input.EndFrame();
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
        }

        // Forgets every object, routine, timer and loaded asset, and starts time again from zero.
        public static void Reset()
        {
            foreach (GameObject go in AllSceneObjects().ToArray())
            {
                foreach (Component c in go.m_components) c.m_destroyed = true;
                go.m_destroyed = true;
            }
            s_roots.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            s_pendingOperations.Clear();
            NavMeshAgent.s_agents.Clear();
            Physics.Forget();
            AndroidJavaHost.Calls.Clear();
            Resources.Forget();
            GameObject.s_madeNames.Clear();
            PlayerPrefs.Forget();
            SceneManagement.SceneManager.ResetScene();
            QuitRequested = false;
            Time.ResetTime();
            Input.ResetState();
        }

        // ---- the scene ----
        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            return s_roots.ToArray().SelectMany(r => r.Subtree(true));
        }

        static IEnumerable<MonoBehaviour> Updating()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && !mb.m_destroyed && mb.m_enabled && mb.m_gameObject.Live) yield return mb;
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100; round++)
            {
                MonoBehaviour[] due = s_behaviours.Where(mb => mb.m_awoken && !mb.m_started && !mb.m_destroyed && mb.m_enabled && mb.m_gameObject.Live).ToArray();
                if (due.Length == 0) return;
                foreach (MonoBehaviour mb in due)
                {
                    if (mb.m_started || mb.m_destroyed) continue;
                    mb.m_started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.Live) Messages.Call(mb, "OnEnable");
        }

        internal static void AddClone(GameObject root)
        {
            foreach (GameObject node in root.Subtree(true))
                foreach (Component c in node.m_components)
                    if (c is MonoBehaviour mb) s_behaviours.Add(mb);
            if (root.Live) SetLive(root, true);
        }

        // The object, and the children that are themselves active, came into or left the live scene.
        internal static void SetLive(GameObject go, bool live)
        {
            var nodes = new List<GameObject>();
            CollectActive(go, nodes);
            foreach (GameObject node in nodes)
            {
                if (live && !node.Live) continue;
                foreach (Component c in node.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                    if (live) AwakeAndEnable(mb);
                    else
                    {
                        if (mb.m_awoken && mb.m_enabled) Messages.Call(mb, "OnDisable");
                        StopRoutines(mb);
                    }
                }
            }
        }

        static void CollectActive(GameObject node, List<GameObject> into)
        {
            into.Add(node);
            foreach (Transform child in node.transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) CollectActive(child.gameObject, into);
        }

        static void StopRoutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (co.m_owner == mb) co.Stop();
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroyed) return;
            if (go.Live) SetLive(go, false);
            GameObject[] nodes = go.Subtree(true).ToArray();
            foreach (GameObject node in nodes)
                foreach (Component c in node.m_components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_destroyed)
                    {
                        if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
                        Forget(mb);
                    }
            Transform t = go.transform;
            if (t.m_parent != null) t.m_parent.m_children.Remove(t);
            else s_roots.Remove(go);
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.m_components) c.m_destroyed = true;
                node.m_destroyed = true;
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.m_awoken && mb.m_enabled && mb.m_gameObject.Live) Messages.Call(mb, "OnDisable");
                if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
                Forget(mb);
            }
            c.m_gameObject.m_components.Remove(c);
            c.m_destroyed = true;
        }

        static void Forget(MonoBehaviour mb)
        {
            StopRoutines(mb);
            s_invokes.RemoveAll(i => i.owner == mb);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (co.Ready(endOfFrame)) co.Resume();
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_invokes.ToArray())
            {
                if (Time.time < i.due || !s_invokes.Contains(i)) continue;
                if (i.repeat < 0) s_invokes.Remove(i);
                else i.due = Mathf.Max(i.due + i.repeat, Time.time + 1e-6f);
                if (!Messages.Call(i.owner, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        static void RunDestroyQueue()
        {
            for (int round = 0; round < 10; round++)
            {
                var due = s_destroyQueue.Where(e => e.Value <= Time.time).ToArray();
                if (due.Length == 0) return;
                foreach (var e in due)
                {
                    s_destroyQueue.Remove(e);
                    if (e.Key) e.Key.DestroyNow();
                }
            }
        }
    }
}
