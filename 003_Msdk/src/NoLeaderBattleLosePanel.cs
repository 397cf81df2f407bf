/*
 * Shows the lose-result panel with an upgrade button that invokes the supplied callback when
 * clicked. The button is hidden when showUpgrade is false, and the statistics and continue
 * callbacks go to the BattleResultBase constructor.
 */
using System;
using UnityEngine;

public class NoLeaderBattleLosePanel : BattleResultBase
{
    private Action m_btnCall = null;
    private GameObject m_upgradeBtn = null;
    public NoLeaderBattleLosePanel(Action statisticsCall, Action continueCall, Action btnCall, bool showUpgrade)
        : base("FieldSys/NoLeaderBattleLosePanel", statisticsCall, continueCall)
    {
        m_btnCall = btnCall;

        GameObject upgradeBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Upgrade");
        TGCommonFunc.AddBtnMsg(upgradeBtn, OnBtnUpgrade, UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_TYPE_UI_BUTTON_COMMON);

        upgradeBtn.SetActive(showUpgrade);
    }

    private void OnBtnUpgrade(GameObject go)
    {
        if (m_btnCall != null)
        {
            m_btnCall();
        }
    }
}
