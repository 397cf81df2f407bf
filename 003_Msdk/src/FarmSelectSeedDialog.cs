/*
 * Drives a seed-picking dialog with seed-type toggles, a row of growth-time toggles and a
 * scrolling seed list. Each click only forwards its index to the IFarmSysCallback. Time toggles
 * and seed items are created from prefabs on demand and then reused. The lists only grow, and
 * surplus entries are hidden, so indices sent back always match positions in the latest lists
 * given to SetTimeToggleText and Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FarmSelectSeedDialog
{
    GameObject m_dialog;
    IFarmSysCallback m_callback;
    List<UIToggle> m_seedToggles;
    List<UIToggle> m_timeToggles;
    List<UILabel> m_timeLabels;
    UIGrid m_toggleGrid;
    UIGrid m_grid;
    UIScrollView m_scrollView;
    List<FarmSeedItem> m_seedItems;
    public FarmSelectSeedDialog(GameObject dialog, IFarmSysCallback callback)
    {
        m_dialog = dialog;
        m_callback = callback;
        m_seedToggles = new List<UIToggle>();
        GameObject goToggles = TGCommonFunc.GetGameObjectByName(m_dialog, "SeedTypeToggles");
        // Exactly two seed-type toggles, Toggle0 and Toggle1, are looked up and wired.
        for (int i = 0; i < 2; i++)
        {
            GameObject toggle = TGCommonFunc.GetGameObjectByName(goToggles, "Toggle" + i.ToString());
            // Copied so each closure keeps its own index. Capturing i directly would make every
            // click report 2, its value after the loop.
            int tog = i;
            TGCommonFunc.AddBtnMsg(toggle,
                obj =>
                {
                    m_callback.OnSeleceSeedType(tog);
                }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
            m_seedToggles.Add(toggle.GetComponent<UIToggle>());
        }

        m_timeToggles = new List<UIToggle>();
        m_timeLabels = new List<UILabel>();
        m_toggleGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialog, "TimeToggles");

        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialog, "SeedList");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_dialog, "SeedList");
        m_seedItems = new List<FarmSeedItem>();

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"),
            obj =>
            {
                Show(false);
            }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
        // Tapping the dark backdrop closes the dialog, the same as the close button.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Sprite_Black"),
            obj =>
            {
                Show(false);
            }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void SetSeedToggle(int index)
    {
        // Out-of-range indices are ignored rather than throwing.
        if (m_seedToggles.Count > index && index >= 0)
        {
            m_seedToggles[index].value = true;
        }
    }

    public void SetTimeToggle(int index)
    {
        if (m_timeToggles.Count > index && index >= 0)
        {
            m_timeToggles[index].value = true;
        }
    }

    public void SetTimeToggleText(List<int> texts)
    {
        // Only toggles beyond the current count are instantiated, so existing ones keep their
        // handlers. With 2 toggles and 4 texts, indices 2 and 3 are created.
        if (texts.Count > m_timeToggles.Count)
        {
            for (int i = m_timeToggles.Count, len = texts.Count; i < len; i++)
            {
                GameObject togObj = PubMethod.GetInstanceGObyPath("FarmSys/Toggle_Time", m_toggleGrid.gameObject);
                int index = i;
                TGCommonFunc.AddBtnMsg(togObj,
                    obj =>
                    {
                        m_callback.OnSelectTime(index);
                    }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
                m_timeToggles.Add(togObj.GetComponent<UIToggle>());

                m_timeLabels.Add(TGCommonFunc.GetComponentByName<UILabel>(togObj, "Label_Activate"));
            }
        }
        else
        {
            // With fewer texts than toggles, the surplus is hidden: 3 texts and 5 toggles hides
            // indices 3 and 4.
            for (int i = texts.Count, len = m_timeToggles.Count; i < len; i++)
            {
                m_timeToggles[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < texts.Count; i++)
        {
            m_timeToggles[i].gameObject.SetActive(true);
            // Integer division by 60 before showing hours, so 120 shows 2, 90 shows 1 and 59 shows
            // 0.
            m_timeLabels[i].text = string.Format("{0}小时", (texts[i]/60).ToString());
        }
        // Re-lays the grid after toggles were added, shown or hidden.
        m_toggleGrid.Reposition();
    }

    public void Refresh(List<FarmSeedData> datas)
    {
        if (m_seedItems.Count < datas.Count)
        {
            for (int i = m_seedItems.Count, len = datas.Count; i < len; i++)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/SeedItem", m_grid.gameObject);
                m_seedItems.Add(new FarmSeedItem(go));
                // The click reports the position in datas, so OnSelectSeed(i) refers to datas[i]
                // of the most recent Refresh.
                int index = i;
                TGCommonFunc.AddBtnMsg(go,
                        obj =>
                        {
                            m_callback.OnSelectSeed(index);
                        }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
            }
        }
        else
        {
            for (int i = datas.Count, len = m_seedItems.Count; i < len; i++)
            {
                // Surplus items stay in the pool for later, larger lists.
                m_seedItems[i].Show(false);
            }
        }
        for (int i = 0; i < datas.Count; i++)
        {
            m_seedItems[i].Show(true);
            m_seedItems[i].Refresh(datas[i]);
        }
        m_grid.Reposition();
        // Scrolls back to the start after re-layout, since the list length may have changed.
        m_scrollView.ResetPosition();
    }
}
