/*
 * Rolls purchase records across the screen using a fixed pool of item UIs. ShowRewardRollBox shows
 * the background and plays its animation, then enqueues the records after a delay. A repeat timer
 * takes one queued record at a time and moves a free item from the closed list to the open list to
 * display it. When an item finishes, TweenEnd returns finished items to the closed list and hides
 * the background once nothing is queued and the animation has stopped. SkipAnimation drops pending
 * work, and Destroy kills all timers and objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyRecordsRollDialog
{

    /// <summary>
    /// Caps how many records roll at once; while all ten are open, further records wait in the
    /// queue.
    /// </summary>
    private const int MAXITEMUICOUNT = 10;
    /// <summary>
    /// Delay before records are enqueued, shorter for a single purchase than for several.
    /// </summary>
    private const float ONETIMEDELAY = 0.3f;
    private const float MULTIMEDELAY = 1.3f;

    GameObject m_root;

    List<BuyRecordItemUI> m_openList;
    List<BuyRecordItemUI> m_closeList;
    Queue<BuyCoinRecordItemData> m_dataQueue;

    GameObject m_itemsParentGo;
    GameObject m_backGroundGo;
    Animation m_bgAnimation;
    AnimationState[] m_bgAnimationStates;

    /// <summary>
    /// -1 marks a timer that is not running.
    /// </summary>
    int m_timerID = -1;
    int m_bgTimerID = -1;
    int m_delayTimerID = -1;
    bool m_isOneTime;
    /// <summary>
    /// Read only when the repeat timer is created, so changing it later has no effect.
    /// </summary>
    float m_addDelayTime = 0.4f;

    public BuyRecordsRollDialog(GameObject parent)
    {
        m_root = PubMethod.GetInstanceGObyPath("BuyCoinDialog/BuyCoinRecordsRollDialog", parent);
        m_root.SetActive(true);

        m_itemsParentGo = TGCommonFunc.GetGameObjectByName(m_root, "Items");
        m_backGroundGo = TGCommonFunc.GetGameObjectByName(m_root, "BackGround");
        ShowBg(false);

        m_openList = new List<BuyRecordItemUI>();
        m_closeList = new List<BuyRecordItemUI>();
        m_dataQueue = new Queue<BuyCoinRecordItemData>();

        for (int i = 0; i < MAXITEMUICOUNT; ++i)
        {
            GameObject itemGo = PubMethod.GetInstanceGObyPath("BuyCoinDialog/BuyRecordItem", m_itemsParentGo);

            BuyRecordItemUI itemUI = new BuyRecordItemUI(itemGo);
            m_closeList.Add(itemUI);
        }

        // Runs for the dialog's whole life and is killed only in Destroy; it does nothing while
        // the queue is empty.
        m_timerID = TimerHelper.SetRepeatTimer(new TimerFunctionDelegate(RepeatTimerFunc), m_addDelayTime); 

        //点击背景关闭
        GameObject bgCloseGo = TGCommonFunc.GetGameObjectByName(m_backGroundGo, "Btn_CloseBg");
        TGCommonFunc.AddBtnMsg(bgCloseGo, delegate{
            SkipAnimation();
        }, UIButtonMsg.Trigger.OnClick, AudioType.CostDefault);
        m_bgAnimation = TGCommonFunc.GetComponentByName<Animation>(m_backGroundGo, "SpriteXYZ");
        // The states are copied in enumeration order, and PlayBgAnimation uses index 0 or 1, so
        // the animation needs two clips for the multi-purchase case.
        int count = m_bgAnimation.GetClipCount();
        m_bgAnimationStates = new AnimationState[count];
        int stateIndex = 0;
        foreach( AnimationState state in m_bgAnimation)
        {
            m_bgAnimationStates[stateIndex] = state;
            stateIndex ++;
        }
    }

    public void Destroy()
    {
        for (int i = 0; i < m_openList.Count; ++i)
        {
            m_openList[i].Destroy();
        }

        for (int i = 0; i < m_closeList.Count; ++i)
        {
            m_closeList[i].Destroy();
        }

        // Killing the timers stops their callbacks from touching objects released below.
        TimerHelper.KillTimer(m_timerID);
        TimerHelper.KillTimer(m_bgTimerID);
        TimerHelper.KillTimer(m_delayTimerID);
        m_timerID = -1;
        m_bgTimerID = -1;
        m_delayTimerID = -1;
        m_itemsParentGo = null;
        m_backGroundGo = null;
        m_bgAnimation = null;
        m_bgAnimationStates = null;
        if (m_root != null)
        {
            Object.Destroy(m_root);
            m_root = null;
        }
    }

    public void SkipAnimation()
    {
        // Killing the delay timer stops records that are still waiting from being enqueued later.
        // Clearing the queue stops the repeat timer from starting new items.
        TimerHelper.KillTimer(m_delayTimerID);
        m_delayTimerID = -1;
        m_dataQueue.Clear();
        for (int i = 0; i < m_openList.Count; i++)
        {
            BuyRecordItemUI item = m_openList[i];
            item.HideRollBoxSimple();
        }

        ShowBg(false);
    }


    public void ShowRewardRollBox(List<BuyCoinRecordItemData> dataList, bool isOneTime)
    {
        m_isOneTime = isOneTime;

        // With an empty list the background stays hidden and no animation plays, though the delay
        // timer still runs and enqueues nothing.
        bool show = dataList.Count > 0;
        ShowBg(show);
        if (show == true) {
            PlayBgAnimation(isOneTime);
        }
        // For example, with isOneTime true the records enqueue after 0.3 s, and the 0.4 s repeat
        // timer then starts the first item within about 0.4 s more.
        float delayTime = isOneTime ? ONETIMEDELAY : MULTIMEDELAY;
        m_delayTimerID = TimerHelper.SetTimer(
           delegate() 
           {
               for (int i = 0; i < dataList.Count; i++)
               {
                   m_dataQueue.Enqueue(dataList[i]);
               }
           }, delayTime);
    }

    private void RepeatTimerFunc()
    {
        // A record is shown only when one is queued and a pooled item is free.
        if (m_dataQueue != null && m_dataQueue.Count > 0 &&  m_closeList.Count > 0)
        {
            // 取出第一个数据
            BuyCoinRecordItemData itemData = m_dataQueue.Dequeue();

            // 取出第一个UI
            BuyRecordItemUI itemUI = m_closeList[0];

            // 从close list 中移除
            m_closeList.RemoveAt(0);

            // TweenEnd is passed as this item's completion callback.
            itemUI.ShowRollBox(itemData, TweenEnd,m_isOneTime);

            m_openList.Add(itemUI);
        }
    }

    private void TweenEnd()
    {
        if (m_openList != null && m_openList.Count > 0)
        {
            // Scans every open item, since several may have finished by the time one calls back.
            for (int i = 0; i < m_openList.Count; ++i)
            {
                if (m_openList[i].TweenEnd == true)
                {
                    BuyRecordItemUI itemUI = m_openList[i];
                    m_openList.RemoveAt(i);
                    // Steps back because RemoveAt shifts the next item into index i.
                    i--;

                    m_closeList.Add(itemUI);
                }
            }
        }

        if (m_dataQueue != null && m_dataQueue.Count == 0) {
            // While the clip plays the background stays up, and the timer set in PlayBgAnimation
            // hides it at clip end if no item is open.
            if(m_bgAnimation.isPlaying == true)
                return;
            ShowBg(false);
        }
    }


    private void ShowBg(bool show)
    {
        if (m_backGroundGo != null)
        {
            m_backGroundGo.SetActive(show);
        }
    }

    void PlayBgAnimation(bool isOneTime) 
    { 
        // Clip 0 is used for a single purchase and clip 1 for several.
        int index = isOneTime == true ? 0 : 1; 
        m_bgAnimation.Play(m_bgAnimationStates[index].clip.name); 
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.CostDefault));
        float times = m_bgAnimationStates[index].clip.length;
        // Once the clip ends, the background is hidden only if no item is rolling; otherwise
        // TweenEnd hides it later.
        m_bgTimerID = TimerHelper.SetTimer(
            delegate()
            {
                if( m_openList == null || m_openList.Count == 0 )
                {
                    ShowBg(false);
                }
            }, times); 
    }


}
