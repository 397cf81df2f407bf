/*
 * Wraps the upgrade box inside the dialog and wires its player, card and rune buttons to one
 * callback that receives the matching UpgradeSelfBtnType. The player and rune buttons can be
 * hidden, after which the grid is asked to lay out the remaining buttons again. Destory removes
 * the button handlers and destroys the box object.
 */
using System;
using UnityEngine;

using static GameClient;

/// <summary>
/// 封装符文界面中的UpgradeSelf弹出框
/// </summary>
public class UpgradeSelfBoxUI
{
    private GameObject m_gameObject;
    private Action<UpgradeSelfBtnType> m_btnCall;
    private UIGrid m_grid;
    private GameObject m_runeBtn;
    private GameObject m_playerBtn;

    public UpgradeSelfBoxUI(GameObject gameObject, Action<UpgradeSelfBtnType> btnCall)
    {
        m_gameObject = gameObject;
        m_btnCall = btnCall;

        //初始化升级
        m_playerBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Player");
        TGCommonFunc.AddBtnMsg(m_playerBtn, OnPlayerBtn, UIButtonMsg.Trigger.OnClick);
        // The card button is not stored; Destory looks it up again by name.
        GameObject skillBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Card");
        TGCommonFunc.AddBtnMsg(skillBtn, OnCardBtn, UIButtonMsg.Trigger.OnClick);
        m_runeBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Rune");
        TGCommonFunc.AddBtnMsg(m_runeBtn, OnRuneBtn, UIButtonMsg.Trigger.OnClick);
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_gameObject, "Grid");
    }

    public void SetRuneShow(bool show)
    {
        m_runeBtn.SetActive(show);
        // Asks the grid to lay out its children again on its next update, so the button row
        // follows the new visibility.
        m_grid.repositionNow = true;
    }

    public void SetGameObjectShow(bool show)
    {
        m_gameObject.SetActive(show);
    }

    public void SetPlayerShow(bool show)
    {
        m_playerBtn.SetActive(show);
        m_grid.repositionNow = true;
    }

    /// <summary>
    /// 选取英雄按钮回调
    /// </summary>
    private void OnPlayerBtn(GameObject go)
    {
        // Each handler forwards only when a callback was given. After Destory clears it, clicks do
        // nothing.
        if (m_btnCall != null)
        {
            m_btnCall(UpgradeSelfBtnType.Player);
        }
    }

    /// <summary>
    /// 选取卡牌按钮回调
    /// </summary>
    private void OnCardBtn(GameObject go)
    {
        if (m_btnCall != null)
        {
            m_btnCall(UpgradeSelfBtnType.Card);
        }
    }

    /// <summary>
    /// 选取符文按钮回调
    /// </summary>
    private void OnRuneBtn(GameObject go)
    {
        if (m_btnCall != null)
        {
            m_btnCall(UpgradeSelfBtnType.Rune);
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destory()
    {
        // Buttons are looked up again by name so the handlers added in the constructor are removed
        // before the object is destroyed.
        GameObject playerBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Player");
        TGCommonFunc.DelBtnMsg(playerBtn);
        GameObject skillBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Card");
        TGCommonFunc.DelBtnMsg(skillBtn);
        m_runeBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Rune");
        TGCommonFunc.DelBtnMsg(m_runeBtn);

        m_btnCall = null;
        m_grid = null;
        m_runeBtn = null;

        if (null != m_gameObject)
        {
            GameObject.Destroy(m_gameObject);
        }

        m_gameObject = null;
    }
}
