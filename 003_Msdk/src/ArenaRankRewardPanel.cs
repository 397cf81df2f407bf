/*
 * Runs the ranking reward screen, which has the same lazy build, row pooling and
 * scroll-to-first-unclaimed behaviour as the daily panel. It adds a current rank label and a
 * second grid that lists the rewards already collected. Row clicks and the back button are sent to
 * the IArenaRankEventCall from the constructor. Data setters do nothing until Show(true) has built
 * the panel. Reward rows are laid out in a deferred grid reposition. The collected-rewards grid is
 * laid out immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Proto;

public class ArenaRankRewardPanel
{
    private GameObject m_gameObject = null;
    private IArenaRankEventCall m_callback;

    private UISpriteLabel m_rankingLabel;
    private UIGrid m_rewardItemGrid;
    private UIScrollView m_scrollView;
    private UIGrid m_totalRewardGrid;
    /// <summary>
    /// Reward rows, indexed like the datas list passed to SetRankReward; this list is null until
    /// Init runs.
    /// </summary>
    private List<ArenaRankRewardItem> m_rewardItems;
    /// <summary>
    /// Icon widgets for the collected-rewards grid, pooled separately from the rows.
    /// </summary>
    private List<ItemNormalUI> m_receivedReward;

    public ArenaRankRewardPanel(IArenaRankEventCall callback)
    {
        m_callback = callback;
    }

    private void Init()
    {
        // The guard stops a second Show(true) from instantiating the prefab or binding the back
        // button again.
        if (m_gameObject == null)
        {
            m_gameObject = PubMethod.GetInstanceGObyPath("ArenaRankSys/RankingRewardPanel", EldaRaCore.GetIntance().GetUICameraGO());

            m_rankingLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_gameObject, "Ranking");
            m_rewardItemGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_gameObject, "RewardList");
            m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_gameObject, "RewardList");
            m_totalRewardGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_gameObject, "TotalReward");
            GameObject backBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");

            TGCommonFunc.AddBtnMsg(backBtn, delegate(GameObject go)
            {
                m_callback.BackToMain();
            }, UIButtonMsg.Trigger.OnClick, AudioType.Close1);

            m_rewardItems = new List<ArenaRankRewardItem>();
            m_receivedReward = new List<ItemNormalUI>();
        }
    }

    public void Show(bool show)
    {
        if (show)
        {
            Init();
        }
        if (m_gameObject != null)
        {
            m_gameObject.SetActive(show);
            if (show)
                CheckShowSpecial(true);
        }
    }

    /// <summary>
    /// Scrolls to the first row that is not Received. Index 0 and the all-received case (-1) skip
    /// the special scroll, so the view stays at the top.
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
    /// Needs a prior Show(true); without it the data is dropped. For example, 4 pooled rows and 2
    /// datas hides rows 2 and 3. A later call with 4 datas shows them again through the Show(true)
    /// in the refresh loop.
    /// </summary>
    public void SetRankReward(List<ArenaRankRewardItemData> datas, int rank, bool repos)
    {
        if (m_gameObject == null)
            return;
        m_rankingLabel.text = rank.ToString();

        ArenaRankRewardItem item;
        if (m_rewardItems.Count < datas.Count)
        {
            for (int i = m_rewardItems.Count, count = datas.Count; i < count; ++i)
            {
                GameObject itemGO = PubMethod.GetInstanceGObyPath("ArenaRankSys/ArenaRankSys_RewardItem", m_rewardItemGrid.gameObject);
                if (itemGO != null)
                {
                    itemGO.name = i.ToString();
                    m_rewardItems.Add(new ArenaRankRewardItem(itemGO));
                    TGCommonFunc.AddBtnMsg(itemGO, OnRewardBoxClick, UIButtonMsg.Trigger.OnClick, AudioType.Close1);
                }
            }
        }
        else
        {
            for (int i = datas.Count, count = m_rewardItems.Count; i < count; ++i)
            {
                item = m_rewardItems[i];
                item.Show(false);
            }
        }

        for (int i = 0; i < datas.Count; ++i)
        {
            item = m_rewardItems[i];
            // Rows hidden by an earlier, shorter list become visible again here.
            item.Show(true);
            item.Refresh(datas[i]);
        }

        // The scroll reset waits for the grid's onReposition callback, so it runs after the rows
        // are laid out rather than against the old layout. Each call replaces the previous
        // delegate.
        if (repos)
        {
            m_rewardItemGrid.onReposition = delegate()
            {
                m_scrollView.ResetPosition();
                CheckShowSpecial(false);
            };

            m_rewardItemGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// Pools icon widgets the same way as the rows: it grows the pool when the list is longer and
    /// calls Hide on the extras when it is shorter. It then lays out the grid at once with
    /// Reposition.
    /// </summary>
    public void SetReceiveReward(List<ItemNormalData> rewards)
    {
        if (m_gameObject == null)
            return;
        GameObject parent = m_totalRewardGrid.gameObject;
        if (m_receivedReward.Count < rewards.Count)
        {
            for (int i = m_receivedReward.Count, count = rewards.Count; i < count; ++i)
            {
                GameObject itemUIGO = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", parent);
                itemUIGO.name = i.ToString();
                m_receivedReward.Add(new ItemNormalUI(itemUIGO));
            }
        }
        else
        {
            for (int i = rewards.Count, count = m_receivedReward.Count; i < count; ++i)
            {
                m_receivedReward[i].Hide();
            }
        }

        for (int i = 0; i < rewards.Count; ++i)
        {
            m_receivedReward[i].Show(rewards[i], string.Empty);
            m_receivedReward[i].nameShow = false;
        }

        m_totalRewardGrid.Reposition();
    }

    /// <summary>
    /// An index outside the row pool is ignored.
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
    /// Matches the clicked row by GameObject identity and passes its Id and current state to
    /// ReceiveReward.
    /// </summary>
    private void OnRewardBoxClick(GameObject go)
    {
        for (int i = 0; i < m_rewardItems.Count; ++i)
        {
            if (m_rewardItems[i].BoxGO == go)
            {
                m_callback.ReceiveReward(m_rewardItems[i].Id, m_rewardItems[i].State);
                break;
            }
        }
    }

    public void Destroy()
    {
        // Clearing the reference means the next Show(true) goes through Init and builds a new
        // panel.
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }
}
