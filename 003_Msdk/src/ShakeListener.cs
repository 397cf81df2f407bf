/*
 * Counts upward jumps in the device accelerometer's y reading between frames while the component
 * is enabled, and being enabled is what listening means. Each frame, the change from the last
 * reading is compared with m_shakeOffset, which defaults to 2. A larger change adds to the shake
 * count and resets the no-shake streak. Any other change lengthens the streak. ShakeNotify
 * receives true or false every frame. StartListen turns off landscape autorotation and can reset
 * the counters and start time, while ShopListen disables listening and turns autorotation back on;
 * Awake calls ShopListen, so listening starts off.
 */
using UnityEngine;
using System;

/// <summary>
/// 煃数监听组件，提供以下功能：
/// 1.开始监听StartListen，支持重置内部数据，
/// 2.结束监听
/// 3.监听中重复开始监听要有反应
/// 4.判断晃动时间提供自动切换为不监听，或向外传递消息
/// </summary>
public class ShakeListener : MonoBehaviour
{
    float m_oldY;
    float m_newY;
    float m_offsetY;
    int m_shakeCount;
    int m_noShakeCount;
    float m_listenStartTime;
    public float m_shakeOffset { get; set; }
    public System.Action<bool> ShakeNotify;
    
    public int ShakeCount
    {
        get { return m_shakeCount; }
    }

    public int NoShakeCount
    {
        get { return m_noShakeCount; }
    }

    public float ListenStartTime
    {
        get { return m_listenStartTime; }
    }

    public float ListenTime
    {
        // ListenTime reads 0 while not listening, even though the stored start time is kept.
        get { return IsListening ? Time.time - m_listenStartTime : 0; }
    }

    public bool IsListening
    {
        get { return this.enabled; }
    }

    void Awake()
    {
        m_oldY = 0;
        m_newY = 0;
        m_offsetY = 0;
        m_shakeOffset = 2f;
        ShopListen();
    }

    // Update is called once per frame
    void Update()
    {
        m_newY = Input.acceleration.y;
        m_offsetY = m_newY - m_oldY;
        // Only rises count, so a drop of any size is scored as no shake.
        if (m_offsetY > m_shakeOffset)
        {
            m_noShakeCount = 0;
            m_shakeCount++;
            if (ShakeNotify != null)
            {
                ShakeNotify(true);
            }
        }
        else
        {
            m_noShakeCount++;
            if (ShakeNotify != null)
            {
                ShakeNotify(false);
            }
        }

        m_oldY = m_newY;        
    }

    //开始监听
    public void StartListen(bool reset = true)
    {
        this.enabled = true;
        ScreenAutorotate(false);

        // Zeroing the baseline means the first frame compares the raw reading against 0.
        m_oldY = 0;
        m_newY = 0;
        m_offsetY = 0;

        if (reset)
        {
            m_shakeCount = 0;
            m_noShakeCount = 0;
            m_listenStartTime = Time.time;
        }
    }

    //结束监听
    public void ShopListen()
    {
        this.enabled = false;
        ScreenAutorotate(true);
    }

    void ScreenAutorotate(bool auto)
    {
        Screen.autorotateToLandscapeLeft = auto;
        Screen.autorotateToLandscapeRight = auto;
    }
}
