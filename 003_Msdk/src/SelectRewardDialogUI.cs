/*
 * View for a selectable reward list, bound to preplaced children under RewardsList. Each child is
 * wrapped in a CanSelectItemUI that pairs an item display with a selection marker. Press shows an
 * item tip, release hides it, and click reports the slot index and item id to the owner. OK
 * reports true and close reports false. Selection state lives with the owner, which calls
 * SetSelected back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SelectRewardDialogUI 
{
    GameObject m_gameObject;
    Action<bool> m_callBack;
    Action<int, int> m_selectedItem;
    List<CanSelectItemUI> m_itemList;
    GameObject m_itemParent;
    UIGrid m_grid;

    public SelectRewardDialogUI(GameObject gameObject, Action<bool> callBack, Action<int, int> selectedItem)
    {
        m_gameObject = gameObject;
        m_callBack = callBack;
        m_selectedItem = selectedItem;
        m_itemList = new List<CanSelectItemUI>();
        m_itemParent = TGCommonFunc.GetGameObjectByName(m_gameObject, "RewardsList");
        m_grid = m_itemParent.GetComponent<UIGrid>();
        for (int i = 0; i < m_itemParent.transform.childCount; i++)
        {
            // Children are looked up as "RewardItem0" up to childCount−1, so the prefab's child
            // names must follow that scheme.
            GameObject go = TGCommonFunc.GetGameObjectByName(m_itemParent, "RewardItem" + i);
            CanSelectItemUI itemUI = new CanSelectItemUI(go);
            m_itemList.Add(itemUI);
            TGCommonFunc.AddBtnMsg(go, OnItemPressed, UIButtonMsg.Trigger.OnPress, AudioType.Click);
            TGCommonFunc.AddBtnMsg(go, OnItemRelease, UIButtonMsg.Trigger.OnRelease, AudioType.Click);
            TGCommonFunc.AddBtnMsg(go, OnItemClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        }

        GameObject btnOk = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_OK");
        TGCommonFunc.AddBtnMsg(btnOk, OnOkClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        GameObject btnClose = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Close");
        TGCommonFunc.AddBtnMsg(btnClose, OnCloseClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
    }

    public void Show(List<ItemNormalData> itemDataList)
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            // Every slot is hidden first, then slots with matching data get SetData. Data entries
            // beyond the slot count are ignored.
            m_itemList[i].Hide();
            if (i < itemDataList.Count)
                m_itemList[i].SetData(itemDataList[i]);
        }

        // This asks the NGUI grid to lay out again on its next update, not right away.
        m_grid.repositionNow = true;
    }

    public void SetSelected(int index, bool show)
    {
        // Indices out of range are ignored.
        if (index>=0 && index < m_itemList.Count)
            m_itemList[index].SetSelected(show);
    }

    private void OnItemClick(GameObject go)
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            // The first slot whose box object is the clicked object wins; with no match, nothing
            // is reported.
            if (m_itemList[i].BoxGO == go)
            {
                if (m_selectedItem != null)
                    m_selectedItem(i, m_itemList[i].BoxData.ItemId);
                break;
            }
        }
    }

    private void OnItemPressed(GameObject go)
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (m_itemList[i].BoxGO == go)
            {
                CommonTipsManager.getInstance().showTips(m_itemParent, m_itemList[i].BoxData, go.transform.position, Vector3.zero, true);
                break;
            }
        }
    }

    private void OnItemRelease(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    private void OnOkClick(GameObject go)
    {
        if (m_callBack != null)
            m_callBack(true);
    }

    private void OnCloseClick(GameObject go)
    {
        if (m_callBack != null)
            m_callBack(false);
    }

    public void Destroy()
    {
        // After this call the view cannot be reused; SelectRewardDialog drops it and builds a new
        // one on the next Show.
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }
}

public class CanSelectItemUI
{
    ItemNormalUI m_normalUI;
    GameObject m_selectedGO;

    public CanSelectItemUI(GameObject itemGO)
    {
        m_normalUI = new ItemNormalUI(itemGO);
        m_selectedGO = TGCommonFunc.GetGameObjectByName(itemGO, "Sprite_Selected");
    }

    public void SetData(ItemNormalData data)
    {
        m_normalUI.Show(data, string.Empty);
        // Filling a slot always clears its selection marker, so reused slots start unselected.
        SetSelected(false);
    }

    public void Hide()
    {
        m_normalUI.Hide();    
    }

    public void SetSelected(bool selected)
    {
        m_selectedGO.SetActive(selected);
    }

    public GameObject BoxGO
    {
        get
        {
            return m_normalUI.BoxGO;
        }
    }

    public ItemNormalData BoxData
    {
        get
        {
            return m_normalUI.DialogData;
        }
    }
}
