/*
 * Raises OnLongPressUnityEvent with its own GameObject when a press is held long enough without
 * dragging. OnPress records the start time, Update checks the elapsed time each frame, and OnDrag
 * cancels the press.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
/// <summary>
/// 监听长按事件
/// </summary>
public class LongPressListener : MonoBehaviour {
    private float m_pressTime;

    private bool m_pressed;

    //持续多少s长按触发
    private const float PRESSTIME = 0.7f;

    //长按触发的事件
    public readonly LongPressUnityEvent OnLongPressUnityEvent = new LongPressUnityEvent();

    private void OnPress(bool pressed) {
        m_pressed = pressed;
        if (pressed) {
            //按下操作
            m_pressTime = Time.time;
        }
    }

    private void Update() {
        // The threshold scales with Time.timeScale. At timeScale 0.5, the event fires once 0.35 s
        // of Time.time has passed.
        if (m_pressed && ((Time.time - m_pressTime) >= PRESSTIME*Time.timeScale)) {
            OnLongPressUnityEvent.Invoke(gameObject);
            // Clearing the flag makes the event fire only once per press.
            m_pressed = false;
        }
    }

    private void OnDrag(Vector2 delta) {
        if (m_pressed) {//手指滑动距离超过1则不算长按
            // Either axis reaching 1 in a single drag callback cancels the long press.
            if (Mathf.Abs(delta.x) >= 1f || Mathf.Abs(delta.y) >= 1f) {
                m_pressed = false;
            }
        }
    }

    public class LongPressUnityEvent : UnityEvent<GameObject> {}
}
