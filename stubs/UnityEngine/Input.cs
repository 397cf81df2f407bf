// Stand-in for UnityEngine.Input: mouse, keys and touches are state that the host sets (the Set*
// members below are the host's side, not Unity API); ...Down/...Up are true for the one frame after
// the host changed the state.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<int> s_mouse = new HashSet<int>(), s_mouseDown = new HashSet<int>(), s_mouseUp = new HashSet<int>();

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) { return s_mouse.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return s_mouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return s_mouseUp.Contains(button); }

        // ---- host side ----
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        public static void SetMouseButton(int button, bool down)
        {
            if (down ? s_mouse.Add(button) : s_mouse.Remove(button)) (down ? s_mouseDown : s_mouseUp).Add(button);
        }

        internal static void EndFrame()
        {
            s_mouseDown.Clear();
            s_mouseUp.Clear();
        }

        internal static void ResetState()
        {
            s_mouse.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }
}
