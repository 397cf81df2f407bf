/*
 * Shows the upgrade-self popup through a shared instance. The prefab is instantiated under the UI
 * camera on the first Show, and its box offers player, card and rune choices, with player and rune
 * filtered by which systems are open. Any choice, or the close button, destroys the popup, so the
 * next Show builds it again.
 */
using UnityEngine;
using System;

using static GameClient;

public class UpgradeSelfDialog
{
    private static UpgradeSelfDialog m_instance;
    private GameObject m_dialogGO = null;
    private UpgradeSelfBoxUI m_boxUI;
    private Action<UpgradeSelfBtnType> m_btnCall;

    public UpgradeSelfDialog()
    {

    }

    public static UpgradeSelfDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new UpgradeSelfDialog();
        }

        return m_instance;
    }

	/// <summary>
	/// 显示升级某一自己角色的弹出框
	/// </summary>
	/// <param name="btnCall">按钮回调</param>
	public void Show(Action<UpgradeSelfBtnType> btnCall)
    {
        // Stored before Init so the box's button handler reaches the latest caller.
        m_btnCall = btnCall;
        Init();
        // Rune and player buttons appear only when their systems are open. The card button is
        // never hidden here.
        m_boxUI.SetRuneShow(PubMethod.CheckSysOpen(ELimitSystemType.ELST_RuneSys, true));
        m_boxUI.SetPlayerShow(PubMethod.CheckSysOpen(ELimitSystemType.ELST_SummonerSystem, true));
        m_dialogGO.SetActive(true);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Builds the popup only when none exists, so repeated Show calls reuse the current one.
        if (m_dialogGO == null)
        {
            m_dialogGO = PubMethod.GetInstanceGObyPath("FieldSys/LoseUpgradeSelfDialog", EldaRaCore.GetIntance().GetUICameraGO());
            GameObject upgradeBox = TGCommonFunc.GetGameObjectByName(m_dialogGO, "UpgradeBox");
            m_boxUI = new UpgradeSelfBoxUI(upgradeBox, OnUpgradeBtnEvent);

            //给关闭按钮添加回调
            GameObject colseBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Btn_CloseBg");
            TGCommonFunc.AddBtnMsg(colseBtn, OnClose, UIButtonMsg.Trigger.OnClick);
        }
    }

    /// <summary>
    /// 升级按钮事件
    /// </summary>
    private void OnUpgradeBtnEvent(UpgradeSelfBtnType btnType)
    {
        // The popup is destroyed before the caller's callback runs, so a Show from inside the
        // callback builds a fresh one.
        Destroy();
        if (m_btnCall != null)
        {
            m_btnCall(btnType);
        }
    }

    /// <summary>
    /// 关闭回调
    /// </summary>
    private void OnClose(GameObject go)
    {
        Destroy();
    }

    /// <summary>
    /// 舞台销毁时清除数据
    /// </summary>
    public void Destroy()
    {
        // The stored callback is kept until the next Show replaces it.
        if (m_dialogGO != null)
        {
            GameObject.Destroy(m_dialogGO);
            m_dialogGO = null;
            m_boxUI = null;
        }
    }
}
