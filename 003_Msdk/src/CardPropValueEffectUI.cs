/*
 * Plays floating text labels that show property changes, one string at a time. CardPropValueLabel
 * wraps one child label with position, alpha and scale tweens. Play restarts the tweens and sets a
 * timer for the position tween's duration, after which OnEnd hides the label and sets End.
 * CardPropValueEffectUI pools these labels in an idle list (m_openList) and a playing list
 * (m_closeList). Every 0.2 seconds it starts the next queued string on an idle label and moves
 * finished labels back to the idle list. When nothing is playing and nothing is left to start, End
 * resets the lists and invokes the completion callback once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 卡牌属性值动态变化展示UILabel
/// </summary>
public class CardPropValueLabel
{
    private UILabel m_label;
    private TweenPosition m_tweenPos;
    private TweenAlpha m_tweenAlpha;
    private TweenScale m_tweenScale;
    /// <summary>
    /// Holds the timer set in Play. It is killed in OnEnd and in Destroy.
    /// </summary>
    private int m_timerID;
    private OnPropEndHandler m_callBack;
    private bool m_tweenEnd;

    /// <summary>
    /// 构造函数
    /// </summary>
    public CardPropValueLabel(GameObject go)
    {
        m_label = go.GetComponent<UILabel>();
        m_tweenPos = go.GetComponent<TweenPosition>();
        m_tweenAlpha = go.GetComponent<TweenAlpha>();
        m_tweenScale = go.GetComponent<TweenScale>();
    }

    public bool End
    {
        get
        {
            return m_tweenEnd;
        }
    }

    public void SetActive(bool active)
    {
        if (m_label == null)
        {
            return;
        }
        m_label.gameObject.SetActive(active);
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void Play(string text, OnPropEndHandler callBack)
    {
        m_callBack = callBack;
        m_tweenEnd = false;
        // The end timer uses only the position tween's duration, so the label is hidden at that
        // moment even if the alpha or scale tweens last longer.
        m_timerID = TimerHelper.SetTimer(OnEnd, m_tweenPos.duration);
        SetActive(true);
        m_label.text = text;
        // The position and alpha start values are set directly as well as by the tween reset, so
        // the label starts from the tween's from values.
        m_label.transform.localPosition = m_tweenPos.from;
        m_label.alpha = m_tweenAlpha.from;
        m_tweenPos.ResetToBeginning();
        m_tweenAlpha.ResetToBeginning();
        m_tweenScale.ResetToBeginning();
        m_tweenPos.PlayForward();
        m_tweenAlpha.PlayForward();
        m_tweenScale.PlayForward();
    }

    /// <summary>
    /// 播放结束
    /// </summary>
    private void OnEnd()
    {
        TimerHelper.KillTimer(m_timerID);
        SetActive(false);
        // The End flag is set whether or not a callback was given, so the label is reported as
        // finished.
        m_tweenEnd = true;
        if (m_callBack != null)
        {
            m_callBack();
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        TimerHelper.KillTimer(m_timerID);
        m_label = null;
        m_tweenPos = null;
        m_tweenAlpha = null;
        m_tweenScale = null;
        m_callBack = null;
    }
}

/// <summary>
/// 卡牌属性变化展现UI
/// </summary>
public class CardPropValueEffectUI
{
    /// <summary>
    /// The interval, in seconds, between successive timer ticks. Each tick can start at most one
    /// label.
    /// </summary>
    private const float m_repeatTime = 0.2f;

    private GameObject m_go;
    /// <summary>
    /// m_openList holds idle labels; m_closeList holds labels that are playing or finished but not
    /// yet collected.
    /// </summary>
    private List<CardPropValueLabel> m_openList;
    private List<CardPropValueLabel> m_closeList;
    private Queue<string> m_queue;
    private int m_timerID;
    private Action m_callBack;

    /// <summary>
    /// 构造函数
    /// </summary>
    public CardPropValueEffectUI(GameObject parent)
    {
        m_queue = new Queue<string>();
        m_go = TGCommonFunc.GetGameObjectByName(parent, "PropValueEffect");
        GameObject labelGo = null;
        m_openList = new List<CardPropValueLabel>();
        m_closeList = new List<CardPropValueLabel>();
        // Each child of "PropValueEffect" becomes one pooled label, so the child count limits how
        // many labels can play at once.
        int childCount = m_go.transform.childCount;
        CardPropValueLabel propLabel = null;
        for (int i = 0; i < childCount; i++)
        {
            labelGo = m_go.transform.GetChild(i).gameObject;
            propLabel = new CardPropValueLabel(labelGo);
            propLabel.SetActive(false);
            m_openList.Add(propLabel);
        }
    }

    /// <summary>
    /// 设置文本变化列表
    /// </summary>
    public void SetTextList(List<string> list, Action callBack)
    {
        // A null or empty list is ignored: no run is stopped and no callback is called.
        if (list == null || list.Count == 0)
        {
            return;
        }
        // The current run is ended before the new callback is stored, so an interrupted run still
        // invokes its own callback.
        TimerHelper.KillTimer(m_timerID);
        End();
        m_callBack = callBack;
        for (int i = 0; i < list.Count; i++)
        {
            m_queue.Enqueue(list[i]);
        }
        Start();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        TimerHelper.KillTimer(m_timerID);
        if (m_openList != null)
        {
            for (int i = 0; i < m_openList.Count; i++)
            {
                m_openList[i].Destroy();
                m_openList[i] = null;
            }
            m_openList = null;
        }
        if (m_closeList != null)
        {
            for (int i = 0; i < m_closeList.Count; i++)
            {
                m_closeList[i].Destroy();
                m_closeList[i] = null;
            }
            m_closeList = null;
        }
        m_queue = null;
        m_callBack = null;
        if (m_go != null)
        {
            UnityEngine.Object.Destroy(m_go);
            m_go = null;
        }
    }

    /// <summary>
    /// 开始
    /// </summary>
    private void Start()
    {
        m_timerID = TimerHelper.SetTimer(OnTimerHandler, m_repeatTime);
    }

    public void End()
    {
        // Every label still in the playing list is hidden and returned to the idle list, and any
        // strings not yet shown are dropped.
        TimerHelper.KillTimer(m_timerID);
        m_queue.Clear();
        //  重置
        if (m_closeList.Count > 0)
        {
            for (int i = 0; i < m_closeList.Count; i++)
            {
                m_openList.Add(m_closeList[i]);
                m_closeList[i].SetActive(false);
            }
            m_closeList.Clear();
        }
        // The callback is cleared after it is invoked, so each run reports completion at most
        // once.
        if (m_callBack != null)
        {
            m_callBack();
            m_callBack = null;
        }
    }

    /// <summary>
    /// 显示一条UILabel
    /// </summary>
    private void OnTimerHandler()
    {
        // If no idle label is free, the run ends at once, and End drops the remaining strings.
        if (m_openList.Count > 0)
        {
            TimerHelper.KillTimer(m_timerID);
            if (m_queue.Count > 0)
            {
                CardPropValueLabel label = m_openList[0];
                m_openList.RemoveAt(0);
                // Labels are played with a null callback; their End flag returns them from the
                // closed list to the open list.
                label.Play(m_queue.Dequeue(), null);
                m_closeList.Add(label);
            }
            // While any label is still in the playing list, the timer is set again even with an
            // empty queue. For three strings, labels start at 0.2, 0.4 and 0.6 seconds, and End
            // fires on the first tick after all three have been collected.
            if (m_closeList.Count > 0)
            {
                m_timerID = TimerHelper.SetTimer(OnTimerHandler, m_repeatTime);
                OnUILabelTweenEnd();
            }
            else
            {
                End();
            }
        }
        else
        {
            End();
        }
    }

    /// <summary>
    /// UILabel动画结束回调
    /// </summary>
    private void OnUILabelTweenEnd()
    {
        // Removing entry i moves the next entry into position i, which the loop then skips. A
        // finished label skipped this way is collected on a later tick.
        for (int i = 0; i < m_closeList.Count; i++)
        {
            if (m_closeList[i].End)
            {
                m_openList.Add(m_closeList[i]);
                m_closeList.RemoveAt(i);
            }
        }
    }
}
