/*
 * Lists pets for selection in a scroll grid and forwards back, toggle and row taps to an
 * IPetSelectDialogCallback. SetData sets the toggle and fills a pool of PetSelectItemUI rows, one
 * per list entry. It disables rows whose pet is filtered out or that lie past the list, then lays
 * the grid out and resets the scroll. Rows are created with the same callback, so their select
 * taps reach the owner directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetSelectDialogUI : UIBase
{
    private GameObject Button_Back;
    private UIToggle Toggle_ShowSleeping;
    private GameObject ScrollView_PetListGo;
    private UIScrollView ScrollView_PetList;
    private UIGrid Grid_ScrollView_PetList;

    private List<PetSelectItemUI> m_petSelectItemUIList;

    private IPetSelectDialogCallback m_callback;

    public PetSelectDialogUI(IPetSelectDialogCallback callback)
        : base("PetSys/PetSelectDialog")
    {
        this.m_callback = callback;
        this.Button_Back = TGCommonFunc.GetGameObjectByName(m_root, "Button_Back");
        this.Toggle_ShowSleeping = TGCommonFunc.GetComponentByName<UIToggle>(m_root, "Toggle_ShowSleeping");
        this.ScrollView_PetListGo = TGCommonFunc.GetGameObjectByName(m_root, "ScrollView_PetList");
        this.ScrollView_PetList = ScrollView_PetListGo.GetComponent<UIScrollView>();
        this.Grid_ScrollView_PetList = ScrollView_PetListGo.GetComponent<UIGrid>();

        m_petSelectItemUIList = new List<PetSelectItemUI>();

        TGCommonFunc.AddBtnMsg(Button_Back, (gg) =>
        {
            m_callback.OnBack();
        });
        // The tap goes to the callback, which decides the new state and calls SetData; SetToggle
        // then writes that state back to the toggle.
        TGCommonFunc.AddBtnMsg(Toggle_ShowSleeping.gameObject, (gg) =>
        {
            m_callback.OnShowSleeping();
        });
    }

    public override void Destroy()
    {
        if (m_petSelectItemUIList != null)
        {
            for (int i = 0; i < m_petSelectItemUIList.Count; i++)
            {
                m_petSelectItemUIList[i].Destroy();
            }
            m_petSelectItemUIList.Clear();
            m_petSelectItemUIList = null;
        }

        Button_Back = null;
        Toggle_ShowSleeping = null;
        ScrollView_PetListGo = null;
        ScrollView_PetList = null;
        Grid_ScrollView_PetList = null;

        base.Destroy();
    }

    private void SetToggle(bool value)
    {
        Toggle_ShowSleeping.value = value;
    }

    public void SetData(List<PetItemData> petItemDataList, bool showSleeping)
    {
        SetToggle(showSleeping);

        int i = 0;

        for (; i < petItemDataList.Count; i++)
        {
            // A row is created for every list index, filtered pets included, so row i always
            // matches list entry i.
            if (i == m_petSelectItemUIList.Count)
            {
                var item = new PetSelectItemUI(m_callback, ScrollView_PetListGo);
                m_petSelectItemUIList.Add(item);
            }

            // When showSleeping is false, pets with protecting set are disabled rather than
            // removed, which keeps the indexes aligned for OnSelect.
            if (!showSleeping && petItemDataList[i].protecting)
            {
                m_petSelectItemUIList[i].Enable(false);
            }
            else
            {
                m_petSelectItemUIList[i].SetData(petItemDataList[i], i);
            }
        }
        for (; i < m_petSelectItemUIList.Count; i++)
        {
            m_petSelectItemUIList[i].Enable(false);
        }

        // The scroll reset waits for the grid layout so it sees the final set of visible rows.
        Grid_ScrollView_PetList.repositionNow = true;
        Grid_ScrollView_PetList.onReposition = () =>
        {
            ScrollView_PetList.ResetPosition();
        };
    }
}
