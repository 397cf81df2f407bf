/*
 * Builds the bag screen view and reports user input through the callback supplied by the caller.
 * The constructor looks up the item list, grid, hint sprites and left panel, maps each button name
 * to a BagSysEventType, and wires every button to OnNormalClick. OnNormalClick highlights the
 * chosen category tab and forwards the mapped event. SetData reuses a pool of item boxes made from
 * the prefab: it creates more when the list is longer, hides the leftovers and checks one box.
 * Buttons and events are matched by GameObject name, so scene object names must equal the
 * constants.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class BagSystemUI
{
    public BagSystemUI(GameObject sysGO, GameObject boxPrefab, Action<BagSysEventType, object> uiEventCall)
    {
        // The callback is stored before the simulated All click below, because that click already
        // invokes it.
        m_uiEventCall = uiEventCall;
        m_sysGO = sysGO;
        m_itemBoxPrefab = boxPrefab;
        m_itemListPanel = TGCommonFunc.GetGameObjectByName(m_sysGO, m_itemListPanelName);
        // The scroll view and the grid are both taken from the object named Panel_ItemList inside
        // the panel.
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_itemListPanel, m_itemListPanelName);
        m_table = TGCommonFunc.GetComponentByName<UIGrid>(m_itemListPanel, m_itemListPanelName);

        m_fragmentHintGO = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_ItemFragment");
        m_giftHintGO = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_Props");

        m_itemBoxList = new List<BagItemBox>();
        m_leftPanel = new BagLeftPanel(m_sysGO);

        GameObject allBtnGO = null;

        // These five category toggles are the only buttons that get tab highlighting in
        // OnNormalClick.
        m_bagTypeBtnList.Add(m_allBtnName);
        m_bagTypeBtnList.Add(m_equipBtnName);
        m_bagTypeBtnList.Add(m_propsBtnName);
        m_bagTypeBtnList.Add(m_starSoulBtnName);
        m_bagTypeBtnList.Add(m_debrisBtnName);

        m_btnToTypeDic.Add(m_leftBtn1Name, BagSysEventType.LeftBtnOne);
        m_btnToTypeDic.Add(m_leftBtn2Name, BagSysEventType.LeftBtnTwo);
        m_btnToTypeDic.Add(m_allBtnName, BagSysEventType.AllItem);
        m_btnToTypeDic.Add(m_equipBtnName, BagSysEventType.Equip);
        m_btnToTypeDic.Add(m_propsBtnName, BagSysEventType.Props);
        m_btnToTypeDic.Add(m_starSoulBtnName, BagSysEventType.CardDebris);
        m_btnToTypeDic.Add(m_debrisBtnName, BagSysEventType.Debris);
        m_btnToTypeDic.Add(m_backBtnName, BagSysEventType.Back);

        // Category toggles get the normal click sound. The sale, detail and back buttons get the
        // back sound.
        foreach (var it in m_btnToTypeDic)
        {
            GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_sysGO, it.Key);

            if (m_bagTypeBtnList.Contains(it.Key))
            {
                m_bagBtnList.Add(btnGO);

                if (it.Key == m_allBtnName)
                {
                    allBtnGO = btnGO;
                }

                TGCommonFunc.AddBtnMsg(btnGO, OnNormalClick, UIButtonMsg.Trigger.OnClick, AudioType.Normal);
            }
            else
            {
                TGCommonFunc.AddBtnMsg(btnGO, OnNormalClick, UIButtonMsg.Trigger.OnClick, AudioType.Back);
            }
        }

        if (allBtnGO != null)
        {
            // Simulates a click on All. This highlights the All tab and sends AllItem to the
            // callback before the constructor returns.
            OnNormalClick(allBtnGO);
        }

    }

    public void SetData(BagSysType sysType, int curSelectId, bool resetPostion, bool showFragmentHint, bool showzGiftPropsHint, List<BagItemBoxData> dataList)
    {
        m_fragmentHintGO.SetActive(showFragmentHint);
        m_giftHintGO.SetActive(showzGiftPropsHint);
        
        int i = 0;
        BagItemBox curSelectBox = null;
        for (; i < dataList.Count; ++i)
        {
            if (i >= m_itemBoxList.Count)
            {
                GameObject go = UnityEngine.Object.Instantiate(m_itemBoxPrefab) as GameObject;
                // Boxes are named by their pool index: "0", "1" and so on.
                go.name = i.ToString();
                go.transform.parent = m_itemListPanel.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // The click handler is added only when a box is created. Reused boxes keep the
                // handler they already have.
                TGCommonFunc.AddBtnMsg(go, OnItemBoxClick, UIButtonMsg.Trigger.OnClick, AudioType.Back);
                BagItemBox box = new BagItemBox(go);
                m_itemBoxList.Add(box);
            }
            m_itemBoxList[i].SetData(dataList[i]);
            m_itemBoxList[i].IsChecked = false;
            // Defaults to the first box; a box whose id equals curSelectId replaces it, and with
            // duplicate ids the last match wins. With ids [5, 8, 3], curSelectId 8 selects box 1,
            // while curSelectId 99 selects box 0.
            if (curSelectBox == null || m_itemBoxList[i].ItemId == curSelectId)
            {
                curSelectBox = m_itemBoxList[i];
            }
        }

        // i continues from dataList.Count, so only pool boxes beyond the new list are hidden.
        for (; i < m_itemBoxList.Count; ++i)
        {
            m_itemBoxList[i].HideUI();
        }

        // curSelectBox is null only when dataList is empty.
        if (curSelectBox != null)
        {
            curSelectBox.IsChecked = true;
        }
        if (resetPostion)
        {
            m_scrollView.ResetPosition();
        }
        m_table.repositionNow = true;
    }

    public void SetSpecialOneData(BagItemBoxData boxData)
    {
        for (int i = 0; i < m_itemBoxList.Count; ++i)
        {
            // && binds tighter than ||, so this picks the first box that is either active with the
            // same item id (refreshed in place) or inactive (filled and shown). If neither kind
            // exists, nothing changes.
            if (m_itemBoxList[i].BoxGO.activeSelf && m_itemBoxList[i].ItemId == boxData.ItemNormalData.ItemId ||
                !m_itemBoxList[i].BoxGO.activeSelf)
            {
                m_itemBoxList[i].SetData(boxData);
                break;
            }
        }
    }

    public void SetLeftPanelData(BagLeftPanelData leftData)
    {
        m_leftPanel.SetData(leftData);
    }

    public void HideLeftPanel()
    {
        m_leftPanel.HideUI();
    }

    public void OnNormalClick(GameObject btnGO)
    {
        // Only category toggles change the tab highlight. Every other button goes straight to
        // event dispatch.
        if (m_bagTypeBtnList.Contains(btnGO.name))
        {
            for (int i = 0; i < m_bagBtnList.Count; ++i)
            {
                UISprite checkSprite = TGCommonFunc.GetComponentByName<UISprite>(m_bagBtnList[i], "Checkmark");
                UISprite labelSprite = TGCommonFunc.GetComponentByName<UISprite>(m_bagBtnList[i], "Label");
                UISprite backGroundSprite = TGCommonFunc.GetComponentByName<UISprite>(m_bagBtnList[i], "BackGround");
                if (m_bagBtnList[i] == btnGO)
                {
                    checkSprite.gameObject.SetActive(true);
                    labelSprite.gameObject.SetActive(true);
                    backGroundSprite.gameObject.SetActive(false);
                }
                else
                {
                    checkSprite.gameObject.SetActive(false);
                    labelSprite.gameObject.SetActive(false);
                    backGroundSprite.gameObject.SetActive(true);
                }
            }
        }
        // Every mapped button, category toggles included, sends its event with a null payload.
        if (m_btnToTypeDic.ContainsKey(btnGO.name))
        {
            m_uiEventCall(m_btnToTypeDic[btnGO.name], null);
        }
    }

    public void OnItemBoxClick(GameObject btnGO)
    {
        for (int i = 0; i < m_itemBoxList.Count; ++i)
        {
            if (m_itemBoxList[i].BoxGO == btnGO)
            {
                // The payload is the box's item id, boxed as an int.
                m_uiEventCall(BagSysEventType.BagItem, m_itemBoxList[i].ItemId);
            }
        }
    }
    
    private const string m_itemListPanelName = "Panel_ItemList";
    private const string m_leftBtn1Name = "Btn_Sale";
    private const string m_leftBtn2Name = "Btn_Detail";
    private const string m_allBtnName = "Toggle_BagOfAll";
    private const string m_equipBtnName = "Toggle_BagOfEquipment";
    private const string m_propsBtnName = "Toggle_BagOfItem";
    private const string m_starSoulBtnName = "Toggle_BagOfHeroFragment";
    private const string m_debrisBtnName = "Toggle_BagOfItemFragment";
    private const string m_backBtnName = "Button_Back";
    
    private GameObject m_sysGO;
    private UIScrollView m_scrollView;
    private UIGrid m_table;
    private GameObject m_itemListPanel;
    private GameObject m_itemBoxPrefab;
    private List<BagItemBox> m_itemBoxList;
    private BagLeftPanel m_leftPanel;
    private GameObject m_fragmentHintGO;
    private GameObject m_giftHintGO;

    private Action<BagSysEventType, object> m_uiEventCall;

    /// <summary>
    /// Holds the category toggle objects in the order the dictionary enumerates them. OnNormalClick
    /// uses it to highlight one tab and clear the others.
    /// </summary>
    private List<GameObject> m_bagBtnList = new List<GameObject>();
    private List<string> m_bagTypeBtnList = new List<string>();
    private Dictionary<string, BagSysEventType> m_btnToTypeDic = new Dictionary<string, BagSysEventType>();
}
