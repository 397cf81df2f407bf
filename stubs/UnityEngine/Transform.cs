// Stand-in for UnityEngine.Transform: parent and children, local position/rotation/scale with the world
// values computed through the parents, Find by name or path (a placeholder hands out the child that is
// looked up, a numbered one only where its art could hold it), sibling order, and point/direction conversions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each node's local position, rotation and scale and its place among its parent's
    /// children, and works out world values on each read by walking up through the parents. Setting
    /// a world value converts it back through the parent's inverse. SetParent reads the world
    /// values before it moves the node, so it can restore them afterwards. Where the object is a
    /// placeholder, GetChild and Find create blank children on demand, which Unity never does.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, point);
            return m_parent == null ? p : m_parent.TransformPoint(p);
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_parent == null ? point : m_parent.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(m_localRotation) * (p - m_localPosition), m_localScale);
        }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformVector(Vector3 vector)
        {
            Vector3 v = m_parent == null ? vector : m_parent.InverseTransformVector(vector);
            return Divide(Quaternion.Inverse(m_localRotation) * v, m_localScale);
        }
        static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }

        // ---- hierarchy ----
        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (Transform t = p; t != null; t = t.m_parent)
                if (t == this) { Debug.LogError("A transform cannot be made a child of itself."); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = m_gameObject.Live;
            SetParentQuiet(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p == null ? ws : Divide(ws, p.lossyScale);
            }
            if (was != m_gameObject.Live) EngineLoop.SetLive(m_gameObject, !was);
        }

        // Moves the node without keeping world values or running the life cycle.
        internal void SetParentQuiet(Transform p)
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            else EngineLoop.s_roots.Remove(m_gameObject);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            else if (!m_gameObject.m_asset) EngineLoop.s_roots.Add(m_gameObject);
        }

        internal void CopyLocal(Transform from)
        {
            m_localPosition = from.m_localPosition;
            m_localRotation = from.m_localRotation;
            m_localScale = from.m_localScale;
        }

        public void DetachChildren() { while (m_children.Count > 0) m_children[0].SetParent(null); }

        /// <summary>
        /// Unity throws for an index past the last child. Here a placeholder first gains children
        /// named after their index (0, 1, 2 and so on up to the index), and only a node that is not
        /// a placeholder throws, with the list's own exception.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (m_gameObject.m_placeholder && index >= m_children.Count) AddPlaceholderChild(m_children.Count.ToString());
            return m_children[index];
        }
        /// <summary>
        /// Unity gives null for a child that is missing. Here, a placeholder on the path hands out
        /// a new blank child instead, unless Invents refuses the numbered name.
        /// </summary>
        public Transform Find(string n) { return FindPath(n, true); }
        public Transform FindChild(string n) { return FindPath(n, true); }

        internal Transform FindPath(string path, bool handOut)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_children)
                    if (c.name == part) { next = c; break; }
                if (next == null && handOut && t.m_gameObject.m_placeholder && t.Invents(part)) next = t.AddPlaceholderChild(part);
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // A placeholder invents any name the code looks up, but a numbered one (a name of a series,
        // alike but for its trailing number) only where the art could hold it: not beside a member
        // of the series that the art holds (a child not invented: the art's series is complete), nor
        // with a zero-padded number of another width than the series' (010 beside 01). So a loop
        // that probes numbered names until one is missing ends.
        bool Invents(string childName)
        {
            string number = Number(childName), stem = childName.Substring(0, childName.Length - number.Length);
            if (number.Length == 0) return true;
            foreach (Transform c in m_children)
            {
                string other = Number(c.name);
                if (other.Length == 0 || c.name.Substring(0, c.name.Length - other.Length) != stem) continue;
                if (!c.m_gameObject.m_invented || number[0] == '0' && other[0] == '0' && number.Length != other.Length) return false;
            }
            return true;
        }

        static string Number(string name)
        {
            int i = name.Length;
            while (i > 0 && char.IsDigit(name[i - 1])) i--;
            return name.Substring(i);
        }

        Transform AddPlaceholderChild(string childName)
        {
            var go = new GameObject(childName, false) { m_placeholder = true, m_invented = true };
            go.layer = m_gameObject.layer;
            if (m_gameObject.m_level && childName == "Main Camera") go.tag = "MainCamera"; // as a scene's camera is tagged
            go.transform.SetParentQuiet(this);
            return go.transform;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
                if (t == p) return true;
            return false;
        }
        List<Transform> Siblings { get { return m_parent != null ? m_parent.m_children : null; } }
        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            // A root node's sibling index is left unchanged here, whereas Unity also reorders root
            // objects.
            if (s == null) return;
            s.Remove(this);
            s.Insert(Mathf.Clamp(index, 0, s.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        internal override void DestroyNow() { Debug.LogError("Destroying the transform component is not permitted."); }
    }

    public enum Space { World = 0, Self = 1 }
}
