/*
 * Drives the member-info page, which has three tabs: member list, applies list and family events,
 * each handled by its own list object built from a named child of the root. The constructor shows
 * only the member list, hides the red point and wires the three toggles. Each toggle switches
 * which child is visible, and the applies and events toggles also ask the IFamilySysChamber
 * callback to load their data. The public setters pass data straight on to the matching list
 * object, and isApply records whether the applies tab was the last one clicked.
 */
using System.Collections.Generic;
using Family.FamilySysChamber;
using UnityEngine;

public class FamilySysChamberMemberInfoUI
{
    private const string m_memberListStr = "MemberList";
    private const string m_appliesListStr = "AppliesList";
    private const string m_familyEventsStr = "FamilyEvents";
    private const string m_pointStr = "Sprite_Point";

    public const string m_memberInfoPath = "FamilySys/FamilySysChamber/MemberInfo";
    public const string m_onlineStr = "Label_OnLine";

    public enum MemberInfoType : byte
    {
        MemberList,
        ApplyList,
        FailyEvent
    }

    #region member attribute

    private GameObject m_ui = null;

    private FamilyMembersListUI m_memberList = null;
    private FamilyAppliesListUI m_appliesList = null;
    private FamilyEventsListUI m_eventsList = null;

    private IFamilySysChamber m_callBack = null;

    private GameObject m_point = null;

    /// <summary>
    /// Maps each toggle object name to its tab type.
    /// </summary>
    private Dictionary<string, MemberInfoType> m_dic = null;

    private UILabel m_memberInfo = null;
    private UILabel m_onlineCount = null;

    /// <summary>
    /// Becomes true when the applies toggle is clicked; the other two toggles set it back to false.
    /// </summary>
    public bool isApply = false;
    #endregion

	/// <summary>
	/// Returns early, leaving every field null, if either argument is null. The page starts on the
	/// member-list tab, with MemberName sorting shown as rising on both sortable lists.
	/// </summary>
	public FamilySysChamberMemberInfoUI(GameObject memberInfo, IFamilySysChamber callBack)
    {
        if (memberInfo == null)
        {
            EldaRaCore.LogError("familyInfo is null!!");
            return;
        }

        if (callBack == null)
        {
            EldaRaCore.LogError("callBack is null!!");
            return;
        }
        m_ui = memberInfo;
        m_callBack = callBack;

        GameObject memberListGo = TGCommonFunc.GetGameObjectByName(m_ui, m_memberListStr);
        m_memberList = new FamilyMembersListUI(memberListGo, m_callBack);
        memberListGo.SetActive(true);

        GameObject appliesListGo = TGCommonFunc.GetGameObjectByName(m_ui, m_appliesListStr);
        m_appliesList = new FamilyAppliesListUI(appliesListGo, m_callBack);
        appliesListGo.SetActive(false);

        GameObject familyEventsGo = TGCommonFunc.GetGameObjectByName(m_ui, m_familyEventsStr);
        m_eventsList = new FamilyEventsListUI(familyEventsGo);
        familyEventsGo.SetActive(false);

        m_point = TGCommonFunc.GetGameObjectByName(m_ui, m_pointStr);
        m_point.SetActive(false);

        m_dic = new Dictionary<string, MemberInfoType>();
        m_dic.Add("Toggle_MemberList", MemberInfoType.MemberList);
        m_dic.Add("Toggle_ApplyList", MemberInfoType.ApplyList);
        m_dic.Add("Toggle_FamilyEvent", MemberInfoType.FailyEvent);


        GameObject countInfo = TGCommonFunc.GetGameObjectByName(m_ui, "CountInfo");
        m_memberInfo = TGCommonFunc.GetComponentByName<UILabel>(countInfo, "Label_MemberInfo");
        m_onlineCount = TGCommonFunc.GetComponentByName<UILabel>(countInfo, "Label_OnLineNum");

        // The handlers capture the three child GameObjects directly, so switching tabs does not go
        // through the list objects.
        GameObject btnGo = TGCommonFunc.GetGameObjectByName(m_ui, "Toggle_MemberList");
        TGCommonFunc.AddBtnMsg(btnGo, new UIMsgDelegate((GameObject obj) =>
        {
            isApply = false;
            memberListGo.SetActive(true);
            appliesListGo.SetActive(false);
            familyEventsGo.SetActive(false);
            SetSrotInfo(FamilySysChamberFamilyInfo.FamilyInfoSortType.MemberName, true);
        }), UIButtonMsg.Trigger.OnClick, AudioType.TabClick);

        btnGo = TGCommonFunc.GetGameObjectByName(m_ui, "Toggle_ApplyList");
        TGCommonFunc.AddBtnMsg(btnGo, new UIMsgDelegate((GameObject obj) =>
        {
            isApply = true;
            memberListGo.SetActive(false);
            appliesListGo.SetActive(true);
            familyEventsGo.SetActive(false);
            SetSrotInfo(FamilySysChamberFamilyInfo.FamilyInfoSortType.MemberName, true);
            m_callBack.OnShowAppliesListUI();
        }), UIButtonMsg.Trigger.OnClick, AudioType.TabClick);

        // The events tab leaves the sort arrows as they were and asks the callback to load the
        // family log.
        btnGo = TGCommonFunc.GetGameObjectByName(m_ui, "Toggle_FamilyEvent");
        TGCommonFunc.AddBtnMsg(btnGo, new UIMsgDelegate((GameObject obj) =>
        {
            isApply = false;
            memberListGo.SetActive(false);
            appliesListGo.SetActive(false);
            familyEventsGo.SetActive(true);
            m_callBack.BrowsFamilyLog();
        }), UIButtonMsg.Trigger.OnClick, AudioType.TabClick);

        SetSrotInfo(FamilySysChamberFamilyInfo.FamilyInfoSortType.MemberName, true);
    }

	/// <summary>
	/// Writes current/maximum, e.g. 18/30, and the online count; labels missing from CountInfo are
	/// skipped.
	/// </summary>
	public void SetCountInfo(int curCount, int maxCount, int onLineCount)
    {
        if (m_memberInfo != null)
        {
            m_memberInfo.text = string.Format("{0}/{1}", curCount, maxCount);
        }

        if (m_onlineCount != null)
        {
            m_onlineCount.text = onLineCount.ToString();
        }
    }

    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
    }

    /// <summary>
    /// The events list has no sort arrows, so only the member and applies lists are updated.
    /// </summary>
    public void SetSrotInfo(FamilySysChamberFamilyInfo.FamilyInfoSortType type, bool increase)
    {
        m_memberList.SetSortInfo(type, increase);
        m_appliesList.SetSortInfo(type, increase);
    }

    public void ShowRedPoint(bool active)
    {
        m_point.SetActive(active);
    }

    public void SetMemberList(List<FamilyMemberData> onLineMemberList)
    {
        m_memberList.SetMemberList(onLineMemberList);
    }

    public void SetAppliesList(bool active, List<FamilyMemberData> dataList = null)
    {
        m_appliesList.SetData(active, dataList);
    }

    public void SetEventsList(List<string> eventList)
    {
        m_eventsList.SetContentList(eventList);
    }

    public void ShowFamilyEventTips()
    {
        m_eventsList.ShowTips(true);
    }

    public void SetInputInfo(string inputInfo, bool input)
    {
    }

    public void SetSelectMember(long id)
    {
        m_memberList.SetSelectMember(id);
    }

	/// <summary>
	/// Calls each list's own teardown before dropping it; the applies list's teardown is named
	/// Destroy, while the other two are named Destory.
	/// </summary>
	public void Destory()
    {
        m_ui = null;

        if (m_memberList != null)
        {
            m_memberList.Destory();
            m_memberList = null;
        }

        if (m_appliesList != null)
        {
            m_appliesList.Destroy();
            m_appliesList = null;
        }

        if (m_eventsList != null)
        {
            m_eventsList.Destory();
            m_eventsList = null;
        }

        m_callBack = null;

        m_point = null;

        if (m_dic != null)
        {
            m_dic.Clear();
            m_dic = null;
        }

        m_memberInfo = null;
        m_onlineCount = null;
    }
}
