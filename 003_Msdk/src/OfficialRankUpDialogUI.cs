/*
 * Drives the rank-up popup, which is loaded from resources and instantiated under the given parent
 * at construction. ShowDialog fills the comparison section through RankUpNoSkillDialog, shows or
 * hides and fills the unlocked-skill section through RankUpUnLockSkillDialog, and resizes the
 * window background. Two close widgets share one handler that runs the close callback and then
 * hides the popup.
 */
using System;
using static GameClient;
using UnityEngine;

/// <summary>
///官职升级对话框
/// </summary>
public class OfficialRankUpDialogUI
{
    private const string m_dialogName = "PublicDialog/OfficialRankUpDialog";
    private const string m_closeBgBtnStr = "Btn_CloseBg";
    private const string m_closeBtnStr = "Button_CloseBtn";

    //非新系统解锁
    private const string m_normalDialogStr = "NormalDialog";
    private const string m_winBgStr = "Sprite_WinBg";

    private GameObject m_dialogGo;
    private RankUpUnLockSkillDialog m_newskillDialog;
    private RankUpNoSkillDialog m_normalDialog;
    private Action m_closeCall;

    private UISprite m_winBg;

    public OfficialRankUpDialogUI(GameObject parent, Action closeCall)
    {
        m_closeCall = closeCall;
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject dialogPrefab = resMgr.GetResourceByPath<GameObject>(m_dialogName);
        m_dialogGo = PubMethod.GetInstanceGobyPrefab(dialogPrefab, parent);
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBgBtnStr);

        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseDialogHandler, UIButtonMsg.Trigger.OnClick, AudioType.AT_UI_BUTTON);

        GameObject closeBtn1 = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBtnStr);

        TGCommonFunc.AddBtnMsg(closeBtn1, OnCloseDialogHandler, UIButtonMsg.Trigger.OnClick, AudioType.AT_UI_BUTTON);

        GameObject normalObj = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_normalDialogStr);
        m_normalDialog = new RankUpNoSkillDialog(normalObj);

        // This part gets the whole dialog because it looks up its own NewSkillInfo child.
        m_newskillDialog = new RankUpUnLockSkillDialog(m_dialogGo);

        m_winBg = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGo, m_winBgStr);
    }

    public void ShowDialog(bool newSkill, NormalCardHeadData preInfo, NormalCardHeadData afterInfo,
        RankUpAdditionData strengthData, RankUpAdditionData fightNumData, RankUpAdditionData rankUpData,
        Material skillIcon, string skillName, string skillDes, string skillType, string strenght, string fightNum)
    {
        m_dialogGo.SetActive(true);

        // The skill section is shown or hidden on every call, so a reused popup does not keep old
        // skill content visible.
        m_newskillDialog.ShowDialog(newSkill);
        m_normalDialog.SetDialogInfo(preInfo, afterInfo, strengthData, fightNumData, rankUpData,strenght,fightNum);

        if (newSkill)
        {
            m_newskillDialog.SetSetDialogInfo(skillIcon, skillName, skillDes, skillType);
        }

        // The window background is 514 high with the skill section and 339 without it.
        int height = newSkill ? 514 :339;
        m_winBg.height = height;
    }


    public void HideUI()
    {
        m_dialogGo.SetActive(false);
    }

    public void DestroyUI()
    {
        // Nulling the reference makes a second DestroyUI call do nothing.
        if (m_dialogGo != null)
        {
            GameObject.Destroy(m_dialogGo);
            m_dialogGo = null;
        }
    }

    private void OnCloseDialogHandler(GameObject go)
    {
        // The callback runs before the popup is hidden, so the popup is still active while the
        // callback runs.
        if (m_closeCall != null)
        {
            m_closeCall();
        }
        m_dialogGo.SetActive(false);
    }
}
