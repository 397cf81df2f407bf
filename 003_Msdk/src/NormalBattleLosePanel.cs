/*
 * Shows the standard lose-result panel with an upgrade box built on its UpgradeBox child. The box
 * receives btnCall, an Action taking an UpgradeSelfBtnType, and the panel's three show setters
 * forward to it. Destroy tears the box down before the base panel.
 */
using System;
using UnityEngine;

public class NormalBattleLosePanel : BattleResultBase
{
    private Action<UpgradeSelfBtnType> m_btnCall = null;
    private UpgradeSelfBoxUI m_upgradeBoxUI = null;

    public NormalBattleLosePanel(Action statisticsCall, Action continueCall, Action<UpgradeSelfBtnType> btnCall)
        : base("FieldSys/NormalBattleLosePanel", statisticsCall, continueCall)
    {
        m_btnCall = btnCall;

        GameObject canvasBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "UpgradeBox");
        m_upgradeBoxUI = new UpgradeSelfBoxUI(canvasBox, m_btnCall);
    }

    public void SetRuneShow(bool show)
    {
        m_upgradeBoxUI.SetRuneShow(show);
    }

    public void SetPlayerShow(bool show)
    {
        m_upgradeBoxUI.SetPlayerShow(show);
    }

    public void SetGameObjectShow(bool show)
    {
        m_upgradeBoxUI.SetGameObjectShow(show);
    }

    public override void Destroy()
    {
        if (m_upgradeBoxUI != null)
        {
            m_upgradeBoxUI.Destory();
        }
        m_upgradeBoxUI = null;

        base.Destroy();
    }
}
