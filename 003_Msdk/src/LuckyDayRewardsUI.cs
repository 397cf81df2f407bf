/*
 * Creates one card view per holder LuckItem0 to LuckItem7 under the reward list and passes
 * per-card data to them in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuckyDayRewardsUI
{
    public const string m_ItemPrefix = "LuckItem";

    private GameObject m_parent;
    private List<LuckDayRewardItemUI> items= new List<LuckDayRewardItemUI>();

    public LuckyDayRewardsUI(GameObject parent, ILuckDayCall calls)
    {
        this.m_parent = parent;

        // Each card instance takes its holder's name, so LuckItemN lookups and last-character
        // index parsing match it; clicks go to OnClickCell.
        for (int i = 0; i < LuckyDayDialog.MaxNum; i++)
        {
            GameObject itemTemp = m_parent.transform.FindChild(m_ItemPrefix + i.ToString()).gameObject;
            GameObject item = PubMethod.GetInstanceGObyPath("LuckyDayDialog/LuckItem", itemTemp);
            if (item != null)
            {
                item.name = itemTemp.name;
                TGCommonFunc.AddBtnMsg(item, calls.OnClickCell, UIButtonMsg.Trigger.OnClick, AudioType.None);
                LuckDayRewardItemUI itemUI = new LuckDayRewardItemUI(item);
                items.Add(itemUI);
            }

        }


    }

    /// <summary>
    /// Null or empty data is ignored. Otherwise data[i] goes to card i, so data needs at least as
    /// many entries as there are cards.
    /// </summary>
    public void SetData(List<LuckDayRewardItemData> data)
    {
        if (data == null || data.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetData(data[i]);
        }

    }

    public void ClearCheck()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].ClearCheck();
        }
    }





}
