/*
 * Wraps one instantiated reward row prefab: it caches the row's background, title, icon grid, glow
 * effect and "received" overlay, and redraws them from an ArenaRankRewardItemData. The row keeps
 * the reward Id and receive state from the last Refresh or SetState, so a panel can read them back
 * when the row is clicked. Icon widgets are created as needed and reused on later refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Proto;

public class ArenaRankRewardItem
{
    private GameObject m_item;
    private UITexture m_bgTexture;
    private UILabel m_rankingLabel;
    private UIGrid m_grid;
    private List<ItemNormalUI> m_iconItems;
    private GameObject m_achieveParticle;
    private GameObject m_receivedPanel;
    /// <summary>
    /// Stays -1 until the first Refresh.
    /// </summary>
    private int m_rewardId = -1;
    private ArenaRewardReceiveState m_state;

    public ArenaRankRewardItem(GameObject item)
    {
        m_item = item;
        m_bgTexture = TGCommonFunc.GetComponentByName<UITexture>(m_item, "Texture_Bg");
        m_rankingLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Ranking");
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_item, "IconList");
        m_iconItems = new List<ItemNormalUI>();
        m_achieveParticle = TGCommonFunc.GetGameObjectByName(m_item, "FXU_LiuGuang");
        m_receivedPanel = TGCommonFunc.GetGameObjectByName(m_item, "ReceivedPanel");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void Refresh(ArenaRankRewardItemData reward)
    {
        m_rewardId = reward.Id;
        // A null RewardBg keeps whatever background the row already shows. Clearing mainTexture
        // lets the assigned material decide what is drawn.
        if (reward.RewardBg != null)
        {
            m_bgTexture.mainTexture = null;
            m_bgTexture.material = reward.RewardBg;
        }

        m_rankingLabel.text = reward.Title;

        GameObject parent = m_grid.gameObject;
        for (int i = 0; i < reward.ItemList.Count; ++i)
        {
            // Icon widgets grow on demand. For example, 2 existing icons and 4 items creates icons
            // "2" and "3".
            if (m_iconItems.Count <= i)
            {
                GameObject itemUIGO = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", parent);
                itemUIGO.name = i.ToString();
                ItemNormalUI item = new ItemNormalUI(itemUIGO);
                // The row root has the click handler, so the icons do not take clicks themselves.
                item.EnableBoxCollider(false);
                m_iconItems.Add(item);
            }

            m_iconItems[i].Show(reward.ItemList[i], string.Empty);
            m_iconItems[i].nameShow = false;
        }

        SetState(reward.State);
    }

    /// <summary>
    /// Received shows the overlay without the glow. Achieved shows the glow without the overlay.
    /// Any other state hides both.
    /// </summary>
    public void SetState(ArenaRewardReceiveState state)
    {
        m_state = state;
        if (state == ArenaRewardReceiveState.Received)
        {
            m_achieveParticle.SetActive(false);
            m_receivedPanel.SetActive(true);
        }
        else if (state == ArenaRewardReceiveState.Achieved)
        {
            m_achieveParticle.SetActive(true);
            m_receivedPanel.SetActive(false);
        }
        else
        {
            m_achieveParticle.SetActive(false);
            m_receivedPanel.SetActive(false);
        }
    }

    public ArenaRewardReceiveState State
    {
        get { return m_state; }
    }

    public int Id
    {
        get { return m_rewardId; }
    }

    public GameObject BoxGO
    {
        get { return m_item; }
    }
}

public class ArenaRankRewardItemData
{
    public int Id;
    public List<ItemNormalData> ItemList = new List<ItemNormalData>();
    public ArenaRewardReceiveState State;

    public Material RewardBg;
    public string Title;
}
