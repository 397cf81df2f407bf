/*
 * Controls one pooled roll box. ShowRollBox shows an item with its count and starts a timer as
 * long as the box's "RewardRoll_Anim" clip. When that timer fires, HideRoleBox marks the tween
 * done, hides the box and calls the owner's callback, which reads TweenEnd to return the box to
 * the free list.
 */
using UnityEngine;

public class RewardRollBoxUI 
{
    GameObject m_rewardRollBox;
    ItemNormalUI m_normalItemUI;
    int m_timerID;

    float m_tweenTime;
    bool m_tweenEnd;
    TimerFunctionDelegate m_callBack;

    public RewardRollBoxUI(GameObject go)
    {
        m_rewardRollBox = go;
        m_normalItemUI = new ItemNormalUI(m_rewardRollBox);
        m_rewardRollBox.SetActive(false);
        // The clip length decides how long each item stays visible.
        m_tweenTime = m_rewardRollBox.GetComponent<Animation>()["RewardRoll_Anim"].length;
        m_rewardRollBox.SetActive(false);
    }

    public bool TweenEnd
    {
        get { return m_tweenEnd; }
    }

    public void ShowRollBox(ItemNormalData data, TimerFunctionDelegate callBackDelegate)
    {
        m_rewardRollBox.SetActive(true);
        m_tweenEnd = false;
        // The count is shown with an "X" prefix; a count of 5 displays "X5".
        m_normalItemUI.Show(data, "X" + data.ItemCount); 
        m_callBack = callBackDelegate;
        m_timerID = TimerHelper.SetTimer(HideRoleBox, m_tweenTime);
    }

    public void HideRoleBox()
    {
        TimerHelper.KillTimer(m_timerID);
        m_tweenEnd = true;
        m_rewardRollBox.SetActive(false);
        m_callBack();
    }

    public void Destroy()
    {
        TimerHelper.KillTimer(m_timerID);
    }
}
