/*
 * Shows a countdown on one label. setData stores the label and two second counts, and each Update
 * call adds Time.deltaTime; roughly once per second it decrements the current count and rewrites
 * the label from the clamped difference. GetInstance hands out one shared instance.
 */
using System;
using System.Text;
using UnityEngine;

public class LuckyCatLobbyTimeUI
{
    private static LuckyCatLobbyTimeUI m_luckyCatTimeUI;
    private float m_lerpTime;
    private StringBuilder content = new StringBuilder(32);
    private UILabel timeLabel;
    private int serverPartyOverTime;
    private int timeStamp;

    public static LuckyCatLobbyTimeUI GetInstance()
    {
        if (m_luckyCatTimeUI == null)
        {
            m_luckyCatTimeUI = new LuckyCatLobbyTimeUI();
        }
        return m_luckyCatTimeUI;
    }

    public int partyOverTime
    {
        get
        {
            // Remaining seconds, floored at 0; e.g. stime 100 and ctime 3700 give 3600.
            int bb = timeStamp - serverPartyOverTime;
            return bb >= 0 ? bb : 0;
        }
    }

    public void setData(UILabel label, int stime, int ctime)
    {
        this.timeLabel = label;
        this.serverPartyOverTime = stime;
        this.timeStamp = ctime;
        
        // Starting at 1 makes the first Update with a positive deltaTime tick and redraw at once.
        this.m_lerpTime = 1.0f;
    }

    public void Update()
    {
        if (timeLabel == null)
        {
            return;
        }

        if (partyOverTime <= 0)
        {
            timeLabel.text = string.Empty;
            return;
        }

        m_lerpTime += Time.deltaTime;

        if (m_lerpTime > 1.0f)
        {
            m_lerpTime = 0;
            timeStamp--;
            TimeSpan span = TimeSpan.FromSeconds(partyOverTime);
            content.Length = 0;
            // Days are folded into hours, so a span of 90000 seconds shows 25, 0 and 0.
            content.AppendFormat("{0}时{1}分{2}秒", span.Days * 24 + span.Hours, span.Minutes, span.Seconds);
            timeLabel.text = content.ToString();
        }
    }
}
