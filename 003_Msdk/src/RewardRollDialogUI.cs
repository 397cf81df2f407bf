using UnityEngine;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// Animates reward items rolling in, using the child boxes of the dialog prefab as a fixed pool.
/// Items wait in m_dataQueue. Every 0.4 seconds a repeat timer moves one free box from m_closeList
/// to m_openList and shows the next item in it. Items therefore appear staggered, with no more on
/// screen at once than there are boxes. When a box's own timer ends, TweenEnd moves finished boxes
/// back to the free list.
/// </summary>
public class RewardRollDialogUI 
{
    private const string m_rewardRollGoStr = "PublicDialog/RewardRollDialog";
    public const string m_rewardIconStr  = "Sprite_RewardIcon";
    public const string m_rewardCountStr = "Label_RewardCount";
    public const string m_taskBgStr = "Sprite_TaskBg";

    private float m_addDelayTime = 0.4f;

    GameObject m_rewardRollGo;
    List<RewardRollBoxUI> m_openList;
    List<RewardRollBoxUI> m_closeList;
    Queue<ItemNormalData> m_dataQueue;
    int m_timerID;

    public RewardRollDialogUI(GameObject parent)
    {
        m_rewardRollGo = PubMethod.GetInstanceGObyPath(m_rewardRollGoStr,parent);
        int childCount = m_rewardRollGo.transform.childCount;
        m_openList = new List<RewardRollBoxUI>();
        m_closeList = new List<RewardRollBoxUI>();
        m_dataQueue = new Queue<ItemNormalData>();
        for (int i = 0; i < childCount; i++)
        {
            GameObject go = m_rewardRollGo.transform.GetChild(i).gameObject;
            RewardRollBoxUI ui = new RewardRollBoxUI(go);
            m_closeList.Add(ui);
        }

        // The repeat timer keeps running even when nothing is queued, until Destroy kills it.
        m_timerID = TimerHelper.SetRepeatTimer(RepeatTimerFunc, m_addDelayTime);
    }

    public void Destroy()
    {
        for (int i = 0; i < m_openList.Count; i++)
        {
            m_openList[i].Destroy();
        }
        for (int j = 0; j < m_closeList.Count; j++)
        {
            m_closeList[j].Destroy();
        }

        TimerHelper.KillTimer(m_timerID);

        if (m_rewardRollGo != null)
        {
            UnityEngine.Object.Destroy(m_rewardRollGo);
            m_rewardRollGo = null;
        }
    }

    public void ShowRewardRollBox(List<ItemNormalData> dataList)
    {
        // Only enqueues; the next timer tick, up to 0.4 seconds later, shows the first item.
        for (int i = 0; i < dataList.Count; i++)
        {
            m_dataQueue.Enqueue(dataList[i]);
        }
    }

    private void RepeatTimerFunc()
    {
        // When no box is free, items wait in the queue until a finished box is returned.
        if (m_dataQueue != null && m_dataQueue.Count > 0 && m_closeList.Count > 0)
        {
            RewardRollBoxUI rollUI = m_closeList[0];
            m_closeList.RemoveAt(0);
            rollUI.ShowRollBox(m_dataQueue.Dequeue(), TweenEnd);
            m_openList.Add(rollUI);
        }
    }

    private void TweenEnd()
    {
        if (m_openList != null && m_openList.Count > 0)
        {
            for (int i = 0; i < m_openList.Count; i++)
            {
                // A box's TweenEnd is true only between its HideRoleBox and its next ShowRollBox.
                if (m_openList[i].TweenEnd)
                {
                    RewardRollBoxUI rollUI = m_openList[i];
                    m_openList.RemoveAt(i);
                    m_closeList.Add(rollUI);
                }
            }
        }
    }
}
