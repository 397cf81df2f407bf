/*
 * Counts down a time value in the UILabel on the same GameObject and sends a game event when it
 * runs out. InitLeftTime stores the event and display type and starts a coroutine. Each frame, the
 * coroutine adds unscaled frame time and, once a whole unit has passed, subtracts that unit and
 * redraws the label. The unit is one second for HHMMSS and sixty for HHMM. When the count reaches
 * zero or below, it sends a GameEvent of the stored type through the event manager and stops.
 */
using UnityEngine;
using System;
using System.Collections;

public class CutDownLeftTime : MonoBehaviour 
{
    private EventMainType m_eventType;
    private CDType m_cdType;
    /// <summary>
    /// Holds the elapsed seconds not yet counted. Subtracting the unit instead of zeroing it keeps
    /// the leftover fraction, so the count does not drift.
    /// </summary>
    private float m_sceondUnit;//秒/单位
    private TimeSpan tsPan;

    public enum CDType
    {
        HHMMSS = 0,
        HHMM = 1,
    }

    public void InitLeftTime(int leftTimeSeconds, EventMainType eventType, CDType cdType)
    {
        // A start of zero or less does nothing: no coroutine runs and no event is sent.
        if (leftTimeSeconds > 0)
        {
            m_eventType = eventType;
            m_cdType = cdType;
            StartCoroutine(CutDownTime(leftTimeSeconds));
        }
    }

    IEnumerator CutDownTime(int leftTimeSeconds)
    {
        while (true)
        {
            m_sceondUnit += Time.unscaledDeltaTime;
            switch (m_cdType)
            {
                case CDType.HHMMSS:
                    if (m_sceondUnit >= 1)
                    {
                        leftTimeSeconds -= 1;
                        // For example, 3724 seconds shows as "01:02:04".
                        GetComponent<UILabel>().text = new TimeSpan(0, 0, leftTimeSeconds).ToString();
                        m_sceondUnit -= 1;
                    }
                    break;
                case CDType.HHMM:
                    if (m_sceondUnit >= 60)
                    {                        
                        // Counts down whole minutes only. For example, 3725 becomes 3665 after
                        // sixty seconds, which is 1 h 1 min, so the label shows "01:01" and the
                        // leftover seconds are never shown.
                        leftTimeSeconds -= 60;
                        tsPan = new TimeSpan(0, 0, leftTimeSeconds);
                        string hour = tsPan.Hours.ToString();
                        string minu = tsPan.Minutes.ToString();
                        if (hour.Length < 2)
                            hour = string.Format("0{0}", hour);
                        if (minu.Length < 2)
                            minu = string.Format("0{0}", minu);
                        GetComponent<UILabel>().text = string.Format("{0}:{1}", hour, minu);
                        m_sceondUnit -= 60;
                    }
                    break;
            }
            
            if (leftTimeSeconds <= 0)
            {
                GameEvent evt = new GameEvent();
                evt.EvtType = m_eventType;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                yield break;
            }
            yield return 0;
        }
    }
}
