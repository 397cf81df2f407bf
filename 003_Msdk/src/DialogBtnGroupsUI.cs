/*
 * Instantiates a vertical button-group prefab under a given parent, caches its child buttons and
 * their names in child order, and lets a caller relabel them and receive clicks as a zero-based
 * index. SetBtnGroupsEvents shows one button per supplied label, hides the rest, grows the
 * background by one grid cell per label and asks the UIGrid to relayout. Each click goes through
 * OnHandlerMsg, which maps the clicked object's name back to its position in the cached name list
 * and passes that index to the stored delegate. After Destroy the name list is null, so any click
 * that still arrives is ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//通用按钮组类;
public class DialogBtnGroupsUI
{
    private const string m_dialogBtnGroupsGoStr = "LobbySys/DialogUiBtnGroups";
    private const string m_buttonPanelStr = "ButtonPanel";
    private const string m_spriteBgStr = "Sprite_Bg";
    private const string m_labelStr = "Label";

    private GameObject m_dialogBtnGroupsGo;
    private UISprite m_bg;
    private UIGrid m_grid;
    private List<GameObject> m_btnGosList;
    private List<String> m_btnNamesList;

    public delegate void OnDialogEvent(int index);
    private OnDialogEvent m_event;
    /// <summary>
    /// Background height read from the prefab at construction, so repeated SetBtnGroupsEvents calls
    /// add to this fixed base and never to an already grown height.
    /// </summary>
    private int m_bgHeight;

    //TIPS
    private GameObject m_doubleRevenueTips = null;

    /// <summary>
    /// Does nothing if the prefab had no DoubleRevenueTips child; the position is applied only when
    /// showing.
    /// </summary>
    public void ShowTips(bool isShow, Vector3 pos)
    {
        if (m_doubleRevenueTips != null)
        {
            m_doubleRevenueTips.gameObject.SetActive(isShow);
            if (isShow)
            {
                m_doubleRevenueTips.gameObject.transform.localPosition = pos;
            }
        }
    }

    public DialogBtnGroupsUI(GameObject parent)
    {
        m_dialogBtnGroupsGo = PubMethod.GetInstanceGObyPath(m_dialogBtnGroupsGoStr, parent);

        m_bg = TGCommonFunc.GetComponentByName<UISprite>(m_dialogBtnGroupsGo, m_spriteBgStr);
        m_bgHeight = m_bg.height;

        GameObject buttonPanel = TGCommonFunc.GetGameObjectByName(m_dialogBtnGroupsGo, m_buttonPanelStr);

        m_doubleRevenueTips = TGCommonFunc.GetGameObjectByName(m_dialogBtnGroupsGo, "DoubleRevenueTips");

        m_grid = buttonPanel.GetComponent<UIGrid>();

        m_btnGosList = new List<GameObject>();
        m_btnNamesList = new List<String>();
        // Button order is the panel's child order at construction; that order defines the indices
        // reported to the delegate.
        for (int i = 0, max = buttonPanel.transform.childCount; i < max; ++i)
        {
            m_btnGosList.Add(buttonPanel.transform.GetChild(i).gameObject);
            m_btnNamesList.Add(buttonPanel.transform.GetChild(i).name);
        }

    }

    public void Destroy()
    {
        if (m_dialogBtnGroupsGo != null)
        {
            UnityEngine.Object.Destroy(m_dialogBtnGroupsGo);
            m_dialogBtnGroupsGo = null;
        }
        m_btnGosList.Clear();
        m_btnGosList = null;

        m_btnNamesList.Clear();
        m_btnNamesList = null;

        m_event = null;
        m_grid = null;
    }

    /// <summary>
    /// 设置Dialog按钮组的按钮名字以及回调函数
    /// </summary>
    /// <param name="dialogEvent">Dialog事件.</param>
    /// <param name="btnNameList">Button name list.</param>
    public void SetBtnGroupsEvents(OnDialogEvent dialogEvent, List<string> btnNameList)
    {
        this.m_event = dialogEvent;
        // The loop runs over existing buttons, so labels beyond the number of child buttons are
        // ignored, while buttons beyond the label count are deactivated.
        for (int i = 0; i < m_btnGosList.Count; ++i)
        {
            m_btnGosList[i].SetActive(i < btnNameList.Count);
            if (i < btnNameList.Count)
            {
                // Any UIButtonMsg already on the button is destroyed before OnHandlerMsg is
                // attached below.
                UIButtonMsg tempBtnMsg = m_btnGosList[i].GetComponent<UIButtonMsg>();
                if (tempBtnMsg != null)
                {
                    UnityEngine.Object.Destroy(tempBtnMsg);
                }
                UILabel lb = TGCommonFunc.GetComponentByName<UILabel>(m_btnGosList[i], m_labelStr);
                lb.text = btnNameList[i];
                TGCommonFunc.AddBtnMsg(m_btnGosList[i], OnHandlerMsg);
            }
        }
        // Example: prefab background height 40, cellHeight 60, three labels gives 40 + 3 * 60 =
        // 220.
        m_bg.height = m_bgHeight + btnNameList.Count * (int)m_grid.cellHeight;
        m_grid.repositionNow = true;
        // An empty label list hides the whole group.
        m_dialogBtnGroupsGo.SetActive(btnNameList.Count > 0);
    }

    public void HideBtnGroups()
    {
        m_dialogBtnGroupsGo.SetActive(false);
        // Also hides the DoubleRevenueTips child, which ShowTips may have turned on.
        NGUITools.SetActive(m_dialogBtnGroupsGo.transform.FindChild("DoubleRevenueTips").gameObject, false);
    }

    private void OnHandlerMsg(GameObject go)
    {
        if (m_btnNamesList == null)
        {
            return;
        }

        // Matching is by object name, so if two buttons share a name both report the first one's
        // index; an unknown name yields -1 and no callback.
        int index = m_btnNamesList.IndexOf(go.name);
        if (index != -1)
        {
            m_event(index);
        }

    }
}
