/*
 * Turns a handle's horizontal position along a track as wide as this object's UITexture into an
 * alpha value from 0 to 1. Awake finds the child AlphaDragSelector, subscribes SetPosition to its
 * drags and records the track width. A press or a drag then moves the handle under the cursor,
 * clamps it to the track and raises AlphaChange.
 */
using System;
//透明度
using UnityEngine;
public class AlphaSelect:MonoBehaviour
{
    Transform m_trans;
    float m_width;
    Camera m_camera;
    float m_alpha;//透明度

    //透明度改变的事件
    public Action AlphaChange;
    /// <summary>透明度</summary>
    public float Alpha
    {
        get { return m_alpha; }
    }
    void Awake()
    {
        var scrollbar = transform.GetComponentInChildren<AlphaDragSelector>();
        if(scrollbar!=null)
        {
            scrollbar.DragAction += SetPosition;
            m_trans = scrollbar.transform;
            m_camera = UICamera.mainCamera;
            UITexture t = gameObject.GetComponent<UITexture>();
            if (t != null)
            {
                m_width = t.width;
            }
        }
    }

    //设置透明度 [0,1]
    private void SetAlpha(float pos)
    {
        //设置透明度
        m_alpha = pos / m_width;
        if(AlphaChange!=null)
        {
            AlphaChange();
        }
    }

    //设置位置
    private void SetPosition()
    {
        Vector3 mousePosition = Input.mousePosition;
        if(m_camera!=null)
        {
            Vector3 object_position = m_camera.ScreenToWorldPoint(mousePosition);
            if (m_trans != null)
            {
                m_trans.position = object_position;
                // Keeps x within half the track width on each side, so a width of 200 keeps it in
                // [-100, 100]; y is pinned at -50.
                Vector3 localPosition = new Vector3(Mathf.Clamp(m_trans.localPosition.x, -m_width/2, m_width/2),-50);
                m_trans.localPosition = localPosition;
                // Shifts the clamped x so the track starts at 0: with width 200, x = -100 gives
                // 0/200 = alpha 0 and x = 100 gives alpha 1.
                SetAlpha(m_trans.localPosition.x +m_width/2 );
            }

        }
    }

    public void Reset()
    {
        if(m_trans!=null)
        {
            m_alpha = 1;
            // Puts the handle at the right end, which matches alpha 1; AlphaChange is not raised
            // here.
            m_trans.localPosition = new Vector3(m_width / 2, m_trans.localPosition.y);
        }
    }
    void OnPress(bool press)
    {
        if(press)
        {
            SetPosition();
        }
    }
}
