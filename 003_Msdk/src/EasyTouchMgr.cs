/*
 * Wraps an on-screen joystick: it instantiates the joystick prefab under parent, listens to the
 * joystick's touch start and touch up events, and forwards a clamped move direction to eventCall.
 * Update must be called every frame with the current time. While a touch is held it sends a
 * direction once each time more than EventCallInterval seconds have passed, and after release it
 * dims the joystick once EndFadeTime seconds pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class EasyTouchMgr
{
    const float EventCallInterval = 0.1f;
    const int EndFadeTime = 2;
    GameObject m_easyTouchGO;
    EasyTouch m_easyTouch;
    EasyJoystick m_easyJoyStick;

    bool m_startMove;
    double m_startMoveTime;
    double m_endMoveTime = -1;
    System.Action<Vector2> m_eventCall;

    public EasyTouchMgr(GameObject parent, Camera camera, System.Action<Vector2> eventCall)
    {
        m_eventCall = eventCall;
        m_easyTouchGO = PubMethod.GetInstanceGObyPath("EasyTouch/EasyTouchRes", parent);
        m_easyTouch = TGCommonFunc.GetComponentByName<EasyTouch>(m_easyTouchGO, "EasyTouch");
        m_easyTouch.easyTouchCamera = camera;
        m_easyTouch.nGUICameras.Add(camera);
        m_easyJoyStick = TGCommonFunc.GetComponentByName<EasyJoystick>(m_easyTouchGO, "Joystick");
        m_startMove = false;
        // Starting the countdown at creation dims the joystick EndFadeTime seconds after it
        // appears, unless Time.time is still 0, which the greater-than-zero check in Update treats
        // as no countdown.
        m_endMoveTime = Time.time;
        m_easyJoyStick.JoystickPositionOffset = new Vector2(60, -50);
        m_easyJoyStick.RestrictArea = true;

        // These handlers are static events, so Uninitiate removes them when the manager is torn
        // down.
        EasyJoystick.On_JoystickTouchStart += TouchStart;
        EasyJoystick.On_JoystickTouchUp += TouchEnd;
    }

    void TouchStart(MovingJoystick move)
    {
        m_startMove = true;
        // Moving the start back by one interval lets the first direction go out on an Update soon
        // after the touch instead of a full interval later, provided Update receives times on the
        // same clock as Time.time.
        m_startMoveTime = Time.time - EventCallInterval;
        m_easyJoyStick.areaColor.a = 1;
        m_easyJoyStick.touchColor.a = 1;
    }
    void TouchEnd(MovingJoystick move)
    {
        // The release time starts the EndFadeTime countdown in Update, and the zero vector tells
        // the listener to stop.
        m_endMoveTime = Time.time;
        m_startMove = false;

        if (m_eventCall != null)
            m_eventCall(Vector2.zero);
    }

    public void ShowEasyTouch(bool show)
    {
        m_easyTouchGO.SetActive(show);
        // Hiding during a drag sends the stop vector, so the listener does not keep the last
        // direction it received.
        if (!show && m_startMove && m_eventCall != null)
            m_eventCall(Vector2.zero);
        m_startMove = false;
    }

    public void Update(double time)
    {
        if (m_startMove && time - m_startMoveTime > EventCallInterval)
        {
            m_startMoveTime = time;
            if (m_eventCall != null)
            {
                // Scaling by 4 before clamping lets small deflections reach full speed: a touch of
                // (0.1, -0.5) becomes (0.4, -2) and then (0.4, -1).
                Vector2 vector = 4 * m_easyJoyStick.JoystickTouch;
                vector.x = Mathf.Clamp(vector.x, -1, 1);
                vector.y = Mathf.Clamp(vector.y, -1, 1);
                m_eventCall(vector);
            }
        }
        else if (m_startMove == false && m_endMoveTime > 0 && time - m_endMoveTime > EndFadeTime)
        {
            // Runs once per release: m_endMoveTime is reset to -1 below, so the dimming to 0.4
            // alpha does not repeat until the next touch ends.
            m_easyJoyStick.areaColor.a = 0.4f;
            m_easyJoyStick.touchColor.a = 0.4f;
            m_endMoveTime = -1;
        }
    }

    public void Uninitiate()
    {
        EasyJoystick.On_JoystickTouchStart -= TouchStart;
        EasyJoystick.On_JoystickTouchUp -= TouchEnd;
        // DestroyImmediate removes the joystick at once rather than at frame end; afterwards
        // m_easyTouchGO is null, so ShowEasyTouch cannot be used.
        GameObject.DestroyImmediate(m_easyTouchGO);
        m_easyTouchGO = null;
    }

    int GetMax(float x, float y)
    {
        if (Mathf.Abs(m_easyJoyStick.JoystickTouch.x) > Mathf.Abs(m_easyJoyStick.JoystickTouch.y))
            return 1;
        if (Mathf.Abs(m_easyJoyStick.JoystickTouch.x) < Mathf.Abs(m_easyJoyStick.JoystickTouch.y))
            return 2;
        return 0;
    }
}
