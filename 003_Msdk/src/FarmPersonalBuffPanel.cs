/*
 * Shows the personal buff offer: remaining uses, cost, description, remaining time and a list of
 * reward items. The reward views are pooled the same way as the farm plots, growing on demand and
 * hiding any surplus. The Open button forwards to OnOpenPersonalBuff, and the callback is captured
 * only in that delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class FarmPersonalBuffPanel
{
    private GameObject m_panel;
    private UILabel m_remainTimesLabel;
    private UILabel m_costMoney;
    private UILabel m_timeLabel;
    private UILabel m_descriptLabel;
    private GameObject m_itemList;
    private List<ItemNormalUI> m_items;

    public FarmPersonalBuffPanel(GameObject panel, IFarmSysCallback callback)
    {
        m_panel = panel;
        m_remainTimesLabel = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_RemainTimes");
        m_costMoney = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_Cost");
        m_timeLabel = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_Time");
        m_descriptLabel = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_Descript");
        m_itemList = TGCommonFunc.GetGameObjectByName(panel, "ItemList");

        m_items = new List<ItemNormalUI>();

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Btn_Open"), delegate(GameObject obj)
        {
            callback.OnOpenPersonalBuff();
        });
    }

    public void Show(bool show)
    {
        m_panel.SetActive(show);
    }

    public void SetRemainTime(string time)
    {
        m_timeLabel.text = time;
    }

    public void Refresh(int times, int cost, List<ItemNormalData> datas, string descript)
    {
        RefreshRemainTimes(times);
        m_costMoney.text = cost.ToString();
        m_descriptLabel.text = descript;
        //奖励数量
        if (m_items.Count < datas.Count)
        {
            // New RewardItemPrefab views are added only as needed, and their names are hidden from
            // the start.
            for (int i = m_items.Count, iMax = datas.Count; i < iMax; ++i)
            {
                GameObject obj = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", m_itemList);
                ItemNormalUI item = new ItemNormalUI(obj);
                item.HideItemName();
                m_items.Add(item);
            }
        }
        else
        {
            // Surplus views are hidden rather than destroyed so later refreshes can reuse them.
            for (int i = datas.Count, iMax = m_items.Count; i < iMax; ++i)
            {
                m_items[i].Hide();
            }
        }

        // Walks the whole pool but fills only the first datas.Count entries. The name is hidden
        // again after each Show.
        for (int i = 0, iMax = m_items.Count; i < iMax; ++i)
        {
            if (datas.Count > i)
            {
                m_items[i].Show(datas[i], string.Empty);
                m_items[i].HideItemName();
            }
        }
    }

    /// <summary>
    /// Also callable on its own to update just the count without rebuilding the reward list.
    /// </summary>
    public void RefreshRemainTimes(int times)
    {
        m_remainTimesLabel.text = times.ToString();
    }
}
