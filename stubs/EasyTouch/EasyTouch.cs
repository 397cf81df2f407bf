// Stand-in for the EasyTouch kit, a third-party joystick for Unity that no registry serves: the
// members EasyTouchMgr calls. Nothing is drawn and there are no fingers: the host moves the stick
// with EasyJoystick.Press(touch) and lets it go with Release(), which raise the kit's events as a
// touch on the joystick would.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The touch dispatcher: the camera that touches are read through, and the NGUI cameras whose
/// widgets take a touch before the joystick does.
/// </summary>
public class EasyTouch : MonoBehaviour
{
    public Camera easyTouchCamera;
    public List<Camera> nGUICameras = new List<Camera>();
}

/// <summary>
/// What a joystick event hands its handlers (EasyTouchMgr reads the stick itself).
/// </summary>
public class MovingJoystick
{
}

/// <summary>
/// A virtual stick: JoystickTouch is the deflection, each axis in [-1, 1], zero when let go.
/// </summary>
public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickTouchStartHandler(MovingJoystick move);
    public delegate void JoystickTouchUpHandler(MovingJoystick move);

    public static event JoystickTouchStartHandler On_JoystickTouchStart;
    public static event JoystickTouchUpHandler On_JoystickTouchUp;

    public Vector2 JoystickPositionOffset;
    public bool RestrictArea;
    public Color areaColor = Color.white;
    public Color touchColor = Color.white;

    public Vector2 JoystickTouch { get; private set; }

    /// <summary>
    /// Host: a finger on the stick, deflected by touch (each axis clamped to [-1, 1]).
    /// </summary>
    public void Press(Vector2 touch)
    {
        JoystickTouch = new Vector2(Mathf.Clamp(touch.x, -1, 1), Mathf.Clamp(touch.y, -1, 1));
        if (On_JoystickTouchStart != null)
            On_JoystickTouchStart(new MovingJoystick());
    }

    /// <summary>
    /// Host: the finger lifted; the stick returns to the centre.
    /// </summary>
    public void Release()
    {
        JoystickTouch = Vector2.zero;
        if (On_JoystickTouchUp != null)
            On_JoystickTouchUp(new MovingJoystick());
    }
}
