/*
 * Drives the family sign-up view. The constructor loads the family name prefab through the
 * resource manager and builds the family list from it. It also caches the tips and time labels and
 * registers the sign, notice and back button handlers. Show activates the root and sets the
 * labels, the sign button state and the notice visibility in one call. Hide and Destroy deactivate
 * or destroy the root.
 */
using CSProto;
using System.Collections.Generic;
using UnityEngine;

public class PreFamilySignPanel
{
    private GameObject m_gameObject;

    /// <summary>
    /// 参赛家族列表滑动类
    /// </summary>
    private FamilyListScrollView m_scrolViewList;
    /// <summary>
    /// 一些提示文本
    /// </summary>
    private UILabel m_tips;
    /// <summary>
    /// 报名时间
    /// </summary>
    private UILabel m_signTime;
    /// <summary>
    /// 比赛时间
    /// </summary>
    private UILabel m_battleTime;


    /// <summary>
    /// 报名按钮box
    /// </summary>
    private SignBtnBox m_signBtnBox;
    /// <summary>
    /// 点击打开规则Btn
    /// </summary>
    private GameObject m_noticeBtn;

    /// <summary>
    /// 构造函数
    /// </summary>
    public PreFamilySignPanel(GameObject gameObject)
    {
        m_gameObject = gameObject;
        // 家族列表
        GameObject namePrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("FamilyBattleSys/FamilyNameBox");
        GameObject ScrollView_FamilyList = TGCommonFunc.GetGameObjectByName(m_gameObject, "ScrollView_FamilyList");
        m_scrolViewList = new FamilyListScrollView(ScrollView_FamilyList, namePrefab);

        // 报名按钮
        GameObject signBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Sign");
        TGCommonFunc.AddBtnMsg(signBtn, OnSignClick, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);
        // Wraps the same button object that received the click handler just above.
        m_signBtnBox = new SignBtnBox(signBtn);

        // 某些提示标签
        m_tips = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Tips");
        m_signTime = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_SignTime");
        m_battleTime = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_BattleTime");

        // 规则按钮
        m_noticeBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Notice");
        TGCommonFunc.AddBtnMsg(m_noticeBtn, OnNoticeClick, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);

        // 返回按钮
        GameObject back = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");
        TGCommonFunc.AddBtnMsg(back, OnBackClick, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);
    }

    /// <summary>
    /// 设置家族名字列表
    /// </summary>
    /// <param name="familyList"></param>
    public void SetFamilyList(List<FamilyNameData> familyList)
    {
        m_scrolViewList.Show(familyList);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show(string tips, string signTime, string battleTime, bool isSign, bool showNotice)
    {
        m_gameObject.SetActive(true);
        m_tips.text = tips;
        m_signTime.text = signTime;
        m_battleTime.text = battleTime;
        // isSign goes to SignBtnBox.SetSign. showNotice is applied on every Show, so a later call
        // can hide a notice button that an earlier call showed.
        m_signBtnBox.SetSign(isSign);
        m_noticeBtn.SetActive(showNotice);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Hide()
    {
        m_gameObject.SetActive(false);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        UnityEngine.Object.Destroy(m_gameObject);
        // After this, Show and Hide throw NullReferenceException because the root is null.
        m_gameObject = null;
    }

    /// <summary>
    /// 点击报名
    /// </summary>
    private void OnSignClick(GameObject go)
    {
    }

    /// <summary>
    /// 点击规则
    /// </summary>
    private void OnNoticeClick(GameObject go)
    {
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    private void OnBackClick(GameObject go)
    {
    }
}
