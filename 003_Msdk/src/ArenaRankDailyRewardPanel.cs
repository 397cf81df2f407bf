/*
 * Builds and drives the daily reward screen: it creates the panel prefab only on the first
 * Show(true), shows the score, and fills a scrolling grid of reward rows from a data list. The
 * rows are reused between calls. Extra rows are made when the list grows and hidden when it
 * shrinks. Back, claim-all and row clicks are all sent to the IArenaRankEventCall given to the
 * constructor. After a layout pass, the scroll view is moved to the first reward not yet received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Proto;

/// <summary>
/// 每日奖励面板
/// </summary>
public class ArenaRankDailyRewardPanel
{
    private GameObject m_gameObject = null;
    /// <summary>
    /// Receives every button action from this panel; it is stored once and never replaced.
    /// </summary>
    private IArenaRankEventCall m_callback;

    private UISpriteLabel m_scoreLabel;
    private UIGrid m_rewardItemGrid;
    private UIScrollView m_scrollView;
    /// <summary>
    /// Pool of reward rows, indexed the same way as the data list passed to SetDailyRewardData; it
    /// is created in Init, so it is null until the panel is first shown.
    /// </summary>
    private List<ArenaRankRewardItem> m_rewardItems;

    public ArenaRankDailyRewardPanel(IArenaRankEventCall callback)
    {
        m_callback = callback;
    }

    private void Init()
    {
        // The guard makes Init idempotent, so repeated Show(true) calls do not instantiate the
        // prefab or register the button handlers twice.
        if (m_gameObject == null)
        {
            m_gameObject = PubMethod.GetInstanceGObyPath("ArenaRankSys/DailyRewardPanel", EldaRaCore.GetIntance().GetUICameraGO());

            m_scoreLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_gameObject, "Score");
            m_rewardItemGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_gameObject, "RewardList");
            m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_gameObject, "RewardList");
            GameObject backBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");

            TGCommonFunc.AddBtnMsg(backBtn, delegate(GameObject go)
            {
                m_callback.BackToMain();
            }, UIButtonMsg.Trigger.OnClick, AudioType.Close1);

            GameObject receiveBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_GetReward");
            TGCommonFunc.AddBtnMsg(receiveBtn, delegate(GameObject obj)
            {
                m_callback.ReceiveAllDailyReward();
            }, UIButtonMsg.Trigger.OnClick, AudioType.Close1);

            m_rewardItems = new List<ArenaRankRewardItem>();
        }
    }

    public void Show(bool show)
    {
        if (show)
        {
            Init();
        }
        // Show(false) before any Show(true) leaves nothing to hide, so the call does nothing.
        if (m_gameObject != null)
        {
            m_gameObject.SetActive(show);
            if (show)
                CheckShowSpecial(true);
        }
    }

    /// <summary>
    /// Finds the first row whose state is not Received and scrolls to it. If that row is index 0,
    /// or every row is received (index stays -1), no special scroll happens and the list is left at
    /// its reset position.
    /// </summary>
    private void CheckShowSpecial(bool repos)
    {
        int index = -1;
        ArenaRankRewardItem item;
        for (int i = 0; i < m_rewardItems.Count; ++i)
        {
            item = m_rewardItems[i];
            if (index == -1 && item.State != ArenaRewardReceiveState.Received)
            {
                index = i;
				break;
            }
        }

        if (repos)
        {
            m_scrollView.ResetPosition();
        }
        if (index > 0)
        {
            m_scrollView.ShowSpecialOne(index);
        }
    }

    /// <summary>
    /// Does nothing if the panel has not been shown yet, so callers must call Show(true) before
    /// sending data. Example: with 3 pooled rows and 5 rewards, rows "3" and "4" are instantiated.
    /// With 5 pooled rows and 3 rewards, rows 3 and 4 are hidden.
    /// </summary>
    public void SetDailyRewardData(int score, List<ArenaRankRewardItemData> rewards, bool repos)
    {
        if (m_gameObject == null)
            return;
        m_scoreLabel.text = score.ToString();

        GameObject parent = m_rewardItemGrid.gameObject;
        ArenaRankRewardItem item;
        if (m_rewardItems.Count < rewards.Count)
        {
            for (int i = m_rewardItems.Count, count = rewards.Count; i < count; ++i)
            {
                GameObject itemGO = PubMethod.GetInstanceGObyPath("ArenaRankSys/ArenaRankSys_RewardItem", parent);
                if (itemGO != null)
                {
                    // Naming each row by its index keeps the grid's child order stable.
                    itemGO.name = i.ToString();
                    m_rewardItems.Add(new ArenaRankRewardItem(itemGO));
                    TGCommonFunc.AddBtnMsg(itemGO, OnRewardBoxClick, UIButtonMsg.Trigger.OnClick, AudioType.Close1);
                }
            }
        }
        else
        {
            for (int i = rewards.Count, count = m_rewardItems.Count; i < count; ++i)
            {
                item = m_rewardItems[i];
                item.Show(false);
            }
        }

        for (int i = 0; i < rewards.Count; ++i)
        {
            item = m_rewardItems[i];
            item.Refresh(rewards[i]);
        }

        if (repos)
        {
            // The scroll only resets after the grid has laid out its children; this panel sets
            // onReposition and then requests a reposition.
            m_rewardItemGrid.onReposition = delegate()
            {
                m_scrollView.ResetPosition();
                CheckShowSpecial(false);
            };
            m_rewardItemGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// An index outside the pool is ignored, so a state update for a row that does not exist yet is
    /// dropped silently.
    /// </summary>
    public void SetRewardState(int index, ArenaRewardReceiveState state)
    {
        if (m_gameObject == null)
            return;
        if (index >= 0 && index < m_rewardItems.Count)
        {
            m_rewardItems[index].SetState(state);
        }
    }

    /// <summary>
    /// Finds the clicked row by comparing its root GameObject and reports that row's reward Id and
    /// current state; the callback decides what the state allows.
    /// </summary>
    private void OnRewardBoxClick(GameObject go)
    {
        for (int i = 0; i < m_rewardItems.Count; ++i)
        {
            if (m_rewardItems[i].BoxGO == go)
            {
                m_callback.ReceiveDailyReward(m_rewardItems[i].Id, m_rewardItems[i].State);
                break;
            }
        }
    }


    public void Destroy()
    {
        // Nulling the reference lets a later Show(true) rebuild the panel through Init.
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }
}
