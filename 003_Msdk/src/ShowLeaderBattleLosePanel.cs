/*
 * Shows a defeat screen with either the robbery or the normal title and the player's head
 * material. It also has an upgrade button whose visibility is set at construction and whose clicks
 * go to upgradeCall.
 */
using System.Collections;
using UnityEngine;

public class ShowLeaderBattleLosePanel : BattleResultBase
{
    private UIPanel m_panel;
    private GameObject m_robLose;
    private GameObject m_normalLose;
    private UITexture m_playerTexture;
    private System.Action m_upgradeCall;
    public ShowLeaderBattleLosePanel(System.Action statisticsCall, System.Action continueCall, System.Action upgradeCall, bool showUpgrade)
        : base("FieldSys/ShowLeaderBattleLosePanel", statisticsCall, continueCall)
    {
        m_panel = m_gameObject.GetComponent<UIPanel>();
        m_robLose = TGCommonFunc.GetGameObjectByName(m_gameObject, "RobLoseBox");
        m_normalLose = TGCommonFunc.GetGameObjectByName(m_gameObject, "Title");
        m_playerTexture = TGCommonFunc.GetComponentByName<UITexture>(m_gameObject, "Sprite_HeadIcon");
        GameObject upgradeBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Upgrade");
        // The prefab must contain Btn_Upgrade, since it is wired and toggled without a null check;
        // showUpgrade decides whether it is visible.
        TGCommonFunc.AddBtnMsg(upgradeBtn, OnUpgrade, UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_TYPE_2D);
        m_upgradeCall = upgradeCall;
        upgradeBtn.SetActive(showUpgrade);
    }

    public void Show(bool isRob, Material playerTexuture)
    {
        // Exactly one title is active: the rob box when isRob is true, the normal title otherwise.
        m_robLose.SetActive(isRob);
        m_normalLose.SetActive(!isRob);
        m_playerTexture.mainTexture = null;
        m_playerTexture.material = playerTexuture;
        m_panel.StartCoroutine(FinishAnimation());
    }

    private IEnumerator FinishAnimation()
    {
        // After one second the head texture is turned off for a single frame, because yielding a
        // plain value waits one frame, and then turned on again.
        yield return new WaitForSeconds(1.0f);
        m_playerTexture.gameObject.SetActive(false);
        yield return 1;
        m_playerTexture.gameObject.SetActive(true);
    }

    private void OnUpgrade(GameObject go)
    {
        if (null != m_upgradeCall)
        {
            m_upgradeCall();
        }
    }
}
