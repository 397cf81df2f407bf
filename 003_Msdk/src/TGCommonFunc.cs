using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Helpers the UI code calls on its objects, most as GameObject extension methods.
/// A lookup by name searches everything under root (inactive objects too, root itself left out),
/// depth first: a child, then that child's own children, then the next child. The name is a whole
/// object name, not a path. Nothing found gives null (a placeholder root hands out the child).
/// </summary>
public static class TGCommonFunc
{
    public static GameObject GetGameObjectByName(this GameObject root, string childName)
    {
        if (root == null)
        {
            return null;
        }
        Transform found = FindInChildren(root.transform, childName);
        if (found == null)
        {
            found = root.transform.Find(childName);
        }
        return found != null ? found.gameObject : null;
    }

    static Transform FindInChildren(Transform parent, string childName)
    {
        foreach (Transform child in parent)
        {
            if (child.name == childName)
            {
                return child;
            }
            Transform found = FindInChildren(child, childName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static T GetComponentByName<T>(this GameObject root, string childName) where T : Component
    {
        GameObject go = GetGameObjectByName(root, childName);
        return go != null ? go.GetComponent<T>() : null;
    }

    /// <summary>
    /// Every T on root and under it, inactive objects included; null for a null root.
    /// </summary>
    public static T[] GetComponentsByName<T>(GameObject root) where T : Component
    {
        return root != null ? root.GetComponentsInChildren<T>(true) : null;
    }

    /// <summary>
    /// Every object under root whose name starts with name ("Node" finds Node0, Node1 ...), in
    /// search order.
    /// </summary>
    public static List<GameObject> GetGameObjectsByName(GameObject root, string name)
    {
        return root.GetComponentsInChildren<Transform>(true).Where(t => t != root.transform && t.name.StartsWith(name)).Select(t => t.gameObject).ToList();
    }

    public static T AddSingleComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        return comp != null ? comp : go.AddComponent<T>();
    }

    /// <summary>
    /// An instance named as the prefab, under parent, with the prefab's local position, rotation
    /// and scale.
    /// </summary>
    public static GameObject InstantiatePrefab(GameObject prefab, GameObject parent = null)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = prefab.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        return go;
    }

    /// <summary>
    /// Adds a UIButtonMsg of its own that calls msgDelegate with go on trigger; handlers added
    /// before stay.
    /// </summary>
    public static UIButtonMsg AddBtnMsg(this GameObject go, UIMsgDelegate msgDelegate, UIButtonMsg.Trigger trigger = UIButtonMsg.Trigger.OnClick, AudioType audioType = AudioType.BtnClick)
    {
        UIButtonMsg btnMsg = go.AddComponent<UIButtonMsg>();
        btnMsg.m_msgDelegate = msgDelegate;
        btnMsg.m_trigger = trigger;
        btnMsg.m_audioType = audioType;
        return btnMsg;
    }

    /// <summary>
    /// The object's handlers on trigger are replaced by msgDelegate.
    /// </summary>
    public static UIButtonMsg ChangeBtnMsg(GameObject go, UIMsgDelegate msgDelegate, UIButtonMsg.Trigger trigger = UIButtonMsg.Trigger.OnClick, AudioType audioType = AudioType.BtnClick)
    {
        foreach (UIButtonMsg btnMsg in go.GetComponents<UIButtonMsg>())
        {
            if (btnMsg.m_trigger == trigger)
            {
                RemoveBtnMsg(btnMsg);
            }
        }
        return AddBtnMsg(go, msgDelegate, trigger, audioType);
    }

    /// <summary>
    /// Removes the object's handlers that call msgDelegate, or all of them for null.
    /// </summary>
    public static void DelBtnMsg(GameObject go, UIMsgDelegate msgDelegate = null)
    {
        foreach (UIButtonMsg btnMsg in go.GetComponents<UIButtonMsg>())
        {
            if (msgDelegate == null || msgDelegate.Equals(btnMsg.m_msgDelegate))
            {
                RemoveBtnMsg(btnMsg);
            }
        }
    }

    // Destroy takes effect at the end of the frame; the handler stops at once.
    static void RemoveBtnMsg(UIButtonMsg btnMsg)
    {
        btnMsg.m_msgDelegate = null;
        Object.Destroy(btnMsg);
    }

    /// <summary>
    /// The same for a button's object, with a callback that takes no argument.
    /// </summary>
    public static UIButtonMsg AddBtnMsg(this UIButton button, EventDelegate.Callback callback, AudioType audioType = AudioType.BtnClick)
    {
        return AddBtnMsg(button.gameObject, go => callback(), UIButtonMsg.Trigger.OnClick, audioType);
    }

    /// <summary>
    /// The callback joins the toggle's onChange, which runs (with UIToggle.current set) whenever the
    /// toggle's value changes.
    /// </summary>
    public static void AddTabMsg(this UIToggle toggle, EventDelegate.Callback callback)
    {
        EventDelegate.Add(toggle.onChange, callback);
    }

    /// <summary>
    /// The object grows and tints while pressed, as NGUI's button scale and colour do.
    /// </summary>
    public static void AddBtnScaleAndColor(GameObject go)
    {
        AddSingleComponent<UIButtonScale>(go);
        AddSingleComponent<UIButtonColor>(go);
    }

    /// <summary>
    /// msgDelegate runs with go when a press on it lasts long enough (LongPressListener).
    /// </summary>
    public static void AddLongPressListener(GameObject go, UIMsgDelegate msgDelegate)
    {
        AddSingleComponent<LongPressListener>(go).OnLongPressUnityEvent.AddListener(msgDelegate.Invoke);
    }

    /// <summary>
    /// Casts a ray from cam through the pointer; with layer names, only objects on those layers
    /// are hit.
    /// </summary>
    public static bool GetCameraHitInfo(Camera cam, out RaycastHit hitInfo, string[] layerNames = null)
    {
        int layerMask = Physics.DefaultRaycastLayers;
        if (layerNames != null)
        {
            layerMask = 0;
            foreach (string layerName in layerNames)
            {
                layerMask |= 1 << LayerMask.NameToLayer(layerName);
            }
        }
        return Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hitInfo, float.PositiveInfinity, layerMask);
    }

    /// <summary>
    /// The object under the pointer as seen by cam, or null.
    /// </summary>
    public static GameObject CameraRayCollideWithObject(Camera cam)
    {
        RaycastHit hitInfo;
        return GetCameraHitInfo(cam, out hitInfo) ? hitInfo.collider.gameObject : null;
    }

    public static float FloatLerp(float from, float to, float t)
    {
        return Mathf.Lerp(from, to, t);
    }

    /// <summary>
    /// The text without its blank characters (spaces, tabs, line ends), as table cells are read.
    /// </summary>
    public static string RemoveBlankChar(string str)
    {
        return new string(str.Where(c => !char.IsWhiteSpace(c)).ToArray());
    }
}
