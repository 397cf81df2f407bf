/*
 * Turns touch input into gesture callbacks on an IMouseInputCallBack. Update is meant to run each
 * frame with a running time. It checks, in order, for a single-touch begin, a single-touch end, a
 * single-touch drag and then a multi-touch distance change, raising at most one of these per call.
 * In the same call it separately fires a long press once a held touch passes the threshold.
 * m_downPos, m_moved, m_press and m_lastTouchDistance carry state between calls.
 */
using UnityEngine;

public class MouseMgr
{    
    
    /// <summary>
    /// Press threshold in the units of the time passed to Update. Both comparisons scale it by
    /// Time.timeScale.
    /// </summary>
    private const float m_pressTime = 0.5f;

    //down起始点
    private Vector3 m_downPos;
    //上次触摸的两个点距离
    private float m_lastTouchDistance;
    //防止只是按下，但是不拖动这个临界值
    private bool m_moved;
    //需要实现的回调接口
    private IMouseInputCallBack m_callBack;
    //当前点击状态
    private bool m_press;
    //当前时间
    private double m_time;
    //点击开始的时间
    private double m_startTime;

    public MouseMgr(IMouseInputCallBack callBack)
    {
        m_moved = false;
        m_downPos = Input.mousePosition;
        m_callBack = callBack;
    }

    public void Update(double time)
    {        
        m_time = time;
        
        //当前单点触摸并且MouseDown
        if (MouseDown())
        {
            m_startTime = m_time;
            m_press = true;
            m_callBack.OnMouseDown();
        }
        //当前单点触摸并且MouseUp
        else if (MouseUp())
        {
            m_press = false;
            m_callBack.OnMouseUp();
            // A release sooner than the threshold counts as a short press. For example, with
            // timeScale 1, a touch down at 10.0 and up at 10.3 gives 0.3 < 0.5.
            if (m_time - m_startTime < m_pressTime * Time.timeScale)
            {
                m_callBack.OnShortPress();
            }
        }
        //如果不是MouseDown或MouseUp这种控制，那么检测是不是单点触摸并拖动
        else if (MouseDownMove())
        {            
            m_callBack.OnMouseDownMove(m_downPos, Input.mousePosition);
        }
        //如果上述都不是，那么可能是鼠标滚轮
        else
        {
            float rollValue = MouseRoll();
            if(Mathf.Abs(rollValue) > float.Epsilon)
                m_callBack.OnMouseRoll(rollValue);
        }
        // Clearing m_press makes a held touch report OnLongPress only once. A release before the
        // threshold clears it first, so a short press is never followed by a long press.
        if (m_press && (m_time - m_startTime) >= m_pressTime * Time.timeScale)
        {
            m_press = false;
            m_callBack.OnLongPress(Input.mousePosition);
        }        

    }

    private bool MouseDown()
    {
        bool mouseDown = false;
        //只要单点触摸才能是MouseDown
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_downPos = Input.mousePosition;
                m_moved = false;
                mouseDown = true;
            }            
        }
        return mouseDown;
    }

    //单点控制然后手指or鼠标起来算作MouseUp
    private bool MouseUp()
    {
        return Input.touchCount == 1 && (Input.GetTouch(0).phase == TouchPhase.Ended);        
    }

    private bool MouseDownMove()
    {
        bool isMouseDown = false;
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {                
                m_moved = true;
            }
            // A drag is reported only for one touch after a Moved phase since the last Began.
            // m_moved stays true through later stationary frames, so dragging keeps being
            // reported, always from the original down point.
            if (Input.touchCount == 1 && m_moved) 
            {
                isMouseDown = true;
            }
        }
        return isMouseDown;
    }

    //计算两个手指之间的距离变化
    private float MouseRoll()
    {
        float rollValue = 0.0f;
        if (Input.touchCount > 1)//两点或两点以上才能执行的事件
        {
            float touchDistance = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            // The value is the change in distance between the first two touches since the last
            // call. On the first multi-touch frame m_lastTouchDistance is 0, so the whole distance
            // is returned; for example, touches 200 pixels apart give 200.
            rollValue = touchDistance - m_lastTouchDistance;
            m_lastTouchDistance = touchDistance;
        }            
        else
            m_lastTouchDistance = 0;
        return rollValue;
    }
}
