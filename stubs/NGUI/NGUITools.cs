// Stand-in for NGUI's NGUITools: helpers that act on the hierarchy.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    // A copy of the prefab under parent, at the parent's origin, with the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // An object (or a Transform's object) leaves its parent at once and is destroyed at the end of the frame.
    public static void Destroy(Object obj)
    {
        if (obj is Transform t) obj = t.gameObject;
        if (obj is GameObject go) go.transform.SetParent(null);
        if (obj != null) Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    // The component on the object or the nearest parent that has one, active or not.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T c = Get<T>(t.gameObject);
            if (c != null) return c;
        }
        return null;
    }

    // The object's own component, if it has one: a placeholder is not asked to hand one out.
    internal static T Get<T>(GameObject go) where T : class
    {
        T[] all = go.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }

    // The first camera that draws the layer.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }
}
