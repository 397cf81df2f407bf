// Stand-in for UnityEngine.Input: mouse, keys, touches and tilt are state that the host sets (the Set*
// members at the end are the host's side, not Unity API); ...Down/...Up are true for the frame after
// the host changed the state, and clear when EngineLoop.Step ends.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<int> s_mouse = new HashSet<int>(), s_mouseDown = new HashSet<int>(), s_mouseUp = new HashSet<int>();
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>();
        static Touch[] s_touches = new Touch[0];
        static bool s_tap;
        internal static GameObject s_pointed;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) { return s_mouse.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return s_mouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return s_mouseUp.Contains(button); }
        public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key); }
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static Vector3 acceleration { get; private set; }

        // ---- host side ----
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        public static void SetMouseButton(int button, bool down)
        {
            if (down ? s_mouse.Add(button) : s_mouse.Remove(button)) (down ? s_mouseDown : s_mouseUp).Add(button);
        }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down ? s_keys.Add(key) : s_keys.Remove(key)) (down ? s_keysDown : s_keysUp).Add(key);
        }
        public static void SetTouches(params Touch[] touches) { s_touches = touches ?? new Touch[0]; }
        public static void SetAcceleration(Vector3 value) { acceleration = value; }
        // A finger on the screen at that point, over that object of the world (the art's shapes are not
        // here: a ray through the point hits the object, Physics.cs): the mouse button and one touch go
        // down there, and lift at the next frame (its touch Began, then Ended).
        public static void Tap(Vector3 position, GameObject on)
        {
            mousePosition = position;
            s_pointed = on;
            SetMouseButton(0, true);
            s_touches = new[] { new Touch { position = position, phase = TouchPhase.Began } };
            s_tap = true;
        }

        internal static void EndFrame()
        {
            s_mouseDown.Clear();
            s_mouseUp.Clear();
            s_keysDown.Clear();
            s_keysUp.Clear();
            if (!s_tap) return;
            s_tap = s_touches.Length == 1 && s_touches[0].phase == TouchPhase.Began;
            if (s_tap)
            {
                SetMouseButton(0, false);
                s_touches[0].phase = TouchPhase.Ended;
            }
            else s_touches = new Touch[0];
        }

        internal static void ResetState()
        {
            s_mouse.Clear();
            s_keys.Clear();
            EndFrame();
            s_touches = new Touch[0];
            s_tap = false;
            s_pointed = null;
            mousePosition = acceleration = Vector3.zero;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        None = 0, A = 97, B = 98, C = 99, D = 100, S = 115, W = 119, Mouse0 = 323, Mouse1 = 324,
    }
}
