// Stand-in for UnityEngine.GameObject: a named node with a Transform and components, active state,
// tag and layer, component lookup (a placeholder hands out the component the code asks for),
// SendMessage/BroadcastMessage, and Find by name or path among the scene's active objects (what none
// holds, a level that is not in the repository hands out blank).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        readonly Transform m_transform;
        internal bool m_activeSelf = true;
        internal string m_tag = "Untagged";
        internal bool m_placeholder;   // art that is not in the repository: hands out what the code looks up
        internal bool m_invented;      // a child a placeholder handed out (not one its art holds)
        internal bool m_asset;         // a loaded asset (prefab): outside the scene, no life cycle
        internal bool m_dontDestroy;
        internal bool m_level;         // the root of a level that is not in the repository (SceneManagement.cs)
        internal static readonly HashSet<string> s_madeNames = new HashSet<string>();   // names the program gave objects of its own

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { s_madeNames.Add(name); }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            s_madeNames.Add(name);
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_transform = new Transform { m_gameObject = this };
            m_components.Add(m_transform);
            if (inScene) EngineLoop.s_roots.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string tag) { return m_tag == tag; }

        // Unity 4's shortcuts to a component of the object.
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            return go;
        }

        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed) return false;
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.gameObject.m_activeSelf) return false;
                return true;
            }
        }
        // Active and in the scene (not an asset): what the life cycle runs on.
        internal bool Live { get { return activeInHierarchy && !m_transform.root.gameObject.m_asset; } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool was = Live;
            m_activeSelf = value;
            if (was != Live) EngineLoop.SetLive(this, !was);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return AddComponent(componentType, false); }
        Component AddComponent(Type componentType, bool handOut)
        {
            if (componentType == typeof(Transform)) return m_transform;
            foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { need.m_Type0, need.m_Type1, need.m_Type2 })
                    if (t != null && GetComponent(t, false) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            if (handOut) SetAsPrefab(c);
            m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                EngineLoop.s_behaviours.Add(mb);
                if (Live) EngineLoop.AwakeAndEnable(mb);
            }
            return c;
        }

        // A game script that a placeholder hands out gets what its prefab's inspector set: each
        // reference to an object or a component is a blank child named after the field, each array
        // an empty one, each list those of the children that its view gives the child named after
        // the field (none without one), as Unity loads it (the widget kit's own defaults stand).
        void SetAsPrefab(Component c)
        {
            if (c.GetType().Assembly.GetName().Name != "Game") return;
            foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                Type t = f.FieldType;
                if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (System.Collections.IList)Activator.CreateInstance(t);
                    Type e = t.GetGenericArguments()[0];
                    Transform node = m_transform.FindPath(f.Name, false);
                    if (node != null && (e == typeof(GameObject) || CanAdd(e)))
                        foreach (Transform child in node.m_children) list.Add(e == typeof(GameObject) ? child.gameObject : child.gameObject.GetComponent(e, true));
                    f.SetValue(c, list);
                }
                else if (t == typeof(GameObject) || CanAdd(t))
                {
                    GameObject child = m_transform.FindPath(f.Name, true).gameObject;
                    f.SetValue(c, t == typeof(GameObject) ? child : child.GetComponent(t, false) ?? child.AddComponent(t));
                }
            }
        }

        static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
        }

        internal Component GetComponent(Type type, bool handOut)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return handOut && m_placeholder && CanAdd(type) ? AddComponent(type, true) : null;
        }
        public Component GetComponent(Type type) { return GetComponent(type, true); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T), true); }
        public Component GetComponent(string type)
        {
            return m_components.FirstOrDefault(c => c.GetType().Name == type && !c.m_destroyed);
        }
        public Component[] GetComponents(Type type) { return m_components.Where(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray(); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in m_transform.m_children.ToArray())
                foreach (GameObject go in child.gameObject.Subtree(includeInactive)) yield return go;
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (GameObject go in Subtree(includeInactive))
            {
                Component c = go.GetComponent(type, false);
                if (c != null) return c;
            }
            return m_placeholder && CanAdd(type) ? AddComponent(type, true) : null;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Subtree(includeInactive).SelectMany(go => go.GetComponents(type)).ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type, false);
                if (c != null) return c;
            }
            return m_placeholder && CanAdd(type) ? AddComponent(type, true) : null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            for (Transform t = m_transform; t != null; t = t.m_parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents(type));
            return found.ToArray();
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in Subtree(false).ToArray()) received |= Messages.Send(go, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // ---- finding in the scene ----
        // The scene's active objects are found first; what none holds, the level loaded last (a
        // blank placeholder level, SceneManagement.cs) hands out: a name it holds no object of (not
        // even an inactive one) and that the program never gave an object of its own (a singleton
        // that it makes when missing stays its own), and the rest of a path under its objects.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
                IEnumerable<GameObject> starts = rooted ? EngineLoop.s_roots : EngineLoop.AllSceneObjects();
                GameObject[] named = starts.Where(go => go.name == parts[0] && go.activeInHierarchy).ToArray();
                foreach (GameObject go in named)
                {
                    Transform hit = parts.Length > 1 ? go.transform.FindPath(parts[1], go.transform.root.gameObject.m_level) : go.transform;
                    if (hit != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
                }
                GameObject start = rooted || named.Length > 0 ? null : LevelHandOut(parts[0]);
                return parts.Length > 1 ? start?.transform.FindPath(parts[1], true)?.gameObject : start;
            }
            return EngineLoop.AllSceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy) ?? LevelHandOut(name);
        }

        static GameObject LevelHandOut(string name)
        {
            GameObject level = EngineLoop.s_roots.LastOrDefault(r => r.m_level);
            if (level == null || s_madeNames.Contains(name) || level.Subtree(true).Any(go => go.name == name)) return null;
            return level.transform.FindPath(name, true)?.gameObject;
        }

        internal override void DestroyNow() { EngineLoop.DestroyGameObject(this); }
    }

    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
