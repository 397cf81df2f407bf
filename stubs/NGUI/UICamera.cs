// Stand-in for NGUI's UICamera: the event system that tells UI objects about touches and reports
// the current touch, the hovered and the selected object.
//
// The click contract (the host's side: Player and tests). Nothing is drawn, so nothing is ray-cast:
// the host names the object that its touch hits, and UICamera delivers the touch as NGUI does once
// its raycast has hit that object.
//   UICamera.Click(go)      sets the current-touch state: current (the first UICamera) and
//                           currentCamera, currentTouchID -1, currentTouch (pressed = current = go),
//                           hoveredObject = go, lastWorldPosition = go's world position; then sends
//                           OnPress(true) to go, selects it (OnSelect(false) to the old selection,
//                           OnSelect(true) to go), sends OnPress(false) and OnClick. Afterwards no touch
//                           is down: currentTouch and hoveredObject are null, currentTouchID -100.
//   UICamera.Drag(go, delta, steps)  the same touch, dragged by delta split in steps: OnPress(true),
//                           OnDragStart, OnDrag(step) for each step (currentTouch.delta holds the step,
//                           pos and totalDelta add up), OnDragEnd, OnPress(false); no OnClick.
//   UICamera.Press(go), UICamera.Release()  the click in two: the touch stays down on go (OnPress(true),
//                           the selection) until released (OnPress(false), OnClick).
//   UICamera.Tap(go)        a finger on an object of the world, not a widget: it goes down at the object's
//                           point on the screen of the deepest camera that draws its layer (no UICamera's),
//                           through Input.Tap, and lifts at the next frame; false when none draws it.
//   They return false and send nothing when NGUI's raycast could not hit the object: it is missing
//   or inactive, its collider is disabled, or (without a collider) its UIButton is not enabled.
//   UICamera.Notify(go, name, arg)  NGUI's own entry: one message to an active object's components.
// The messages go out with SendMessage, so UIButton, UIToggle, UIEventListener, UIDragScrollView ...
// and the game's own components (its button-message component listens to OnClick and OnPress) react.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos, lastPos, delta, totalDelta;
        public GameObject pressed, current, dragged;
        public bool dragStarted;
    }

    static readonly List<UICamera> s_list = new List<UICamera>();
    static GameObject s_selected;

    public static UICamera current;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;
    public static GameObject hoveredObject;
    public static Vector3 lastWorldPosition;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    // The first live UICamera handles events.
    static UICamera First()
    {
        s_list.RemoveAll(c => c == null);
        return s_list.Count > 0 ? s_list[0] : null;
    }

    public static Camera mainCamera { get { UICamera first = First(); return first != null ? first.cachedCamera : null; } }

    // Changing the selection tells the old object OnSelect(false) and the new one OnSelect(true).
    public static GameObject selectedObject
    {
        get { return s_selected; }
        set
        {
            if (s_selected == value) return;
            GameObject old = s_selected;
            s_selected = value;
            if (old != null) Notify(old, "OnSelect", false);
            if (value != null) Notify(value, "OnSelect", true);
        }
    }

    protected void OnEnable()
    {
        s_list.Add(this);
        if (currentCamera == null) currentCamera = cachedCamera;
    }

    protected void OnDisable() { s_list.Remove(this); }

    protected void Update()
    {
        if (First() == this)
        {
            current = this;
            currentCamera = cachedCamera;
        }
    }

    // No geometry: true while a host touch is on an object (from its press to its release).
    public static bool Raycast(Vector3 inPos) { return hoveredObject != null; }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    public static bool Click(GameObject go) { return Press(go) && Release(); }

    public static bool Press(GameObject go)
    {
        if (!BeginTouch(go)) return false;
        Notify(go, "OnPress", true);
        selectedObject = go;
        return true;
    }

    public static bool Release()
    {
        if (currentTouch == null) return false;
        GameObject go = currentTouch.pressed;
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        EndTouch();
        return true;
    }

    public static bool Tap(GameObject go)
    {
        Camera cam = go == null || !go.activeInHierarchy ? null : Camera.allCameras.LastOrDefault(c => (c.cullingMask & (1 << go.layer)) != 0 && !s_list.Any(u => u != null && u.cachedCamera == c));
        if (cam == null) return false;
        Input.Tap(cam.WorldToScreenPoint(go.transform.position), go);
        return true;
    }

    public static bool Drag(GameObject go, Vector2 delta, int steps = 1)
    {
        if (!BeginTouch(go)) return false;
        Notify(go, "OnPress", true);
        selectedObject = go;
        currentTouch.dragged = go;
        currentTouch.dragStarted = true;
        Notify(go, "OnDragStart", null);
        steps = Mathf.Max(1, steps);
        for (int i = 0; i < steps; ++i)
        {
            MouseOrTouch t = currentTouch;
            t.delta = delta / steps;
            t.lastPos = t.pos;
            t.pos += t.delta;
            t.totalDelta += t.delta;
            Notify(go, "OnDrag", t.delta);
        }
        Notify(go, "OnDragEnd", null);
        Notify(go, "OnPress", false);
        EndTouch();
        return true;
    }

    static bool BeginTouch(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = NGUITools.Get<Collider>(go);
        UIButton button = NGUITools.Get<UIButton>(go);
        if (col != null ? !col.enabled : button != null && !button.isEnabled) return false;
        current = First();
        if (current != null) currentCamera = current.cachedCamera;
        lastWorldPosition = go.transform.position;
        Vector2 pos = currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(lastWorldPosition) : Vector2.zero;
        currentTouchID = -1;
        currentTouch = new MouseOrTouch { pos = pos, lastPos = pos, pressed = go, current = go };
        hoveredObject = go;
        return true;
    }

    static void EndTouch()
    {
        currentTouch = null;
        currentTouchID = -100;
        hoveredObject = null;
    }
}
