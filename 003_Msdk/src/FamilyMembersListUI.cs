/*
 * Builds and drives a family member list panel from an existing scene object. The constructor
 * finds child widgets by name and wires the browse, leave and six sort buttons to forward clicks
 * to the callback interface. Scroll refreshes and member row clicks are forwarded to the same
 * callback. The caller then pushes state back in: SetSortInfo places the sort arrow, SetMemberList
 * fills pooled rows, and SetSelectMember marks the chosen row. Destory releases the references,
 * and afterwards Active reports false.
 */
using System.Collections.Generic;
using UnityEngine;
using Family.FamilySysChamber;

public class FamilyMembersListUI
{
    const string m_memberScrollStr = "MemberScroll";
    const string m_browsFamilyBtnStr = "Button_BrowseFamilyList";
    const string m_outFamilyBtnStr = "Button_OutFamily";

    const string m_memberBtnStr = "Button_Member";
    const string m_levelBtnStr = "Button_SortByLevel";
    const string m_rankBtnStr = "Button_SortByRank";
    const string m_weekendBtnStr = "Button_Weekend";
    const string m_nowBtnStr = "Button_Now";
    const string m_histroyBtnStr = "Button_Histroy";

    /// <summary>
    /// These label names are public and are not used in this class.
    /// </summary>
    public const string m_onLineTime = "Label_CurContribution";
    public const string m_weekStr = "Label_WeekContribution";
    public const string m_histroyStr = "Label_HistroyContribution";


    GameObject m_memberListGo;
    GameObject m_browseFamilyBtn;
    GameObject m_outFamilyBtn;

    UIScrollViewHelper m_memberScroll;

    List<FamilySysChamberMemberUI> m_memberList;
    IFamilySysChamber m_callBack;
    /// <summary>
    /// Maps an integer sort key to the arrow sprite under the matching sort button; SetSortInfo
    /// looks entries up by the sort type cast to int.
    /// </summary>
    Dictionary<int, GameObject> m_dic;

    public FamilyMembersListUI(GameObject memberListGO, IFamilySysChamber callBack)
    {
        m_memberListGo = memberListGO;
        m_callBack = callBack;

        m_memberList = new List<FamilySysChamberMemberUI>();

        m_memberScroll = TGCommonFunc.GetComponentByName<UIScrollViewHelper>(m_memberListGo, m_memberScrollStr);
        // Scroll refresh requests go straight to the callback with the scroll helper's selection
        // argument.
        m_memberScroll.m_forwardFreshCall = (select) =>
        {
            m_callBack.OnForwardFresh(select);
        };


        m_browseFamilyBtn = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_browsFamilyBtnStr);
        TGCommonFunc.AddBtnMsg(m_browseFamilyBtn, obj =>
        {
            m_callBack.BrowseFamilyList();
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);

        m_outFamilyBtn = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_outFamilyBtnStr);
        TGCommonFunc.AddBtnMsg(m_outFamilyBtn, obj =>
        {
            m_callBack.OnOutOfFamily();
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);


        m_dic = new Dictionary<int, GameObject>();

        GameObject btnMemberGo = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_memberBtnStr);
        TGCommonFunc.AddBtnMsg(btnMemberGo, obj =>
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.MemberName, 1);
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);
        // Each key must equal the integer value of the sort type whose arrow it is, or SetSortInfo
        // will light the wrong sprite or none.
        m_dic.Add(0, TGCommonFunc.GetGameObjectByName(btnMemberGo, "Sprite"));

        GameObject btnLevelGo = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_levelBtnStr);
        TGCommonFunc.AddBtnMsg(btnLevelGo, obj =>
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.Level, 1);
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);
        m_dic.Add(1, TGCommonFunc.GetGameObjectByName(btnLevelGo, "Sprite"));

        GameObject btnRankGo = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_rankBtnStr);
        TGCommonFunc.AddBtnMsg(btnRankGo, obj =>
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.Rank, 1);
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);
        m_dic.Add(2, TGCommonFunc.GetGameObjectByName(btnRankGo, "Sprite"));

        GameObject btnWeekendGo = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_weekendBtnStr);
        TGCommonFunc.AddBtnMsg(btnWeekendGo, obj =>
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.Now, 1);
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);
        // This button sends the Now sort type and registers key 4, while the next button sends
        // Weekend with key 3; arrow placement depends on how those keys compare with the enum
        // values.
        m_dic.Add(4, TGCommonFunc.GetGameObjectByName(btnWeekendGo, "Sprite"));

        GameObject btnNowGo = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_nowBtnStr);
        TGCommonFunc.AddBtnMsg(btnNowGo, obj =>
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.Weekend, 1);
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);
        m_dic.Add(3, TGCommonFunc.GetGameObjectByName(btnNowGo, "Sprite"));

        GameObject btnHistroyGo = TGCommonFunc.GetGameObjectByName(m_memberListGo, m_histroyBtnStr);
        TGCommonFunc.AddBtnMsg(btnHistroyGo, obj =>
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.Histroy, 1);
        }, UIButtonMsg.Trigger.OnClick, AudioType.tab);
        m_dic.Add(5, TGCommonFunc.GetGameObjectByName(btnHistroyGo, "Sprite"));
    }

    public bool Active
    {
        get
        {
            // A null root, as left by Destory, counts as inactive instead of throwing.
            if (m_memberListGo != null)
                return m_memberListGo.activeSelf;
            return false;
        }
    }

    public void SetSortInfo(FamilySysChamberFamilyInfo.FamilyInfoSortType type, bool increase)
    {
        // Every arrow is visited, so only the arrow whose key equals the type is shown and all
        // others are hidden. If no key matches, all arrows are hidden.
        foreach (var item in m_dic)
        {
            var isActive = (int)type == item.Key;
            item.Value.SetActive(isActive);
            if (isActive)
            {
                // An increasing sort turns the arrow 180 degrees about z, and a decreasing sort
                // leaves it unrotated.
                Vector3 rotateValue = increase ? new Vector3(0, 0, 180) : Vector3.zero;
                item.Value.transform.localRotation = Quaternion.Euler(rotateValue);
            }
        }
    }

    public void SetMemberList(List<FamilyMemberData> onLineMemberList)
    {
        // The row pool only grows and is never trimmed. With 5 pooled rows and 7 members, 2 rows
        // are added. With 3 members the 5 rows stay.
        if (onLineMemberList.Count > m_memberList.Count)
        {
            int addSum = onLineMemberList.Count - m_memberList.Count;
            for (int index = 0; index < addSum; index++)
            {
                var member = new FamilySysChamberMemberUI(m_memberScroll.gameObject, OnSelectMember);
                m_memberList.Add(member);
            }
        }

        // The grid is flagged to reposition because rows may have been added above.
        m_memberScroll.gameObject.GetComponent<UIGrid>().repositionNow = true;

        for (int index = 0; index < m_memberList.Count; index++)
        {
            FamilyMemberData member = null;
            // Rows beyond the data get SetData(null, index). With 5 rows and 3 members, rows 3 and
            // 4 receive null.
            if (index < onLineMemberList.Count) member = onLineMemberList[index]; ;
            m_memberList[index].SetData(member, index);
        }
        // The scroll view position is reset after every refill.
        m_memberScroll.ScrollView.ResetPosition();
    }

    public void SetSelectMember(long id)
    {
        for (int index = 0; index < m_memberList.Count; index++)
        {
            // Each row receives the id and decides for itself whether it is the selected one.
            m_memberList[index].SetSelect(id);
        }
    }

    /// <summary>
    /// Rows call this on click; the id is only forwarded to the callback.
    /// </summary>
    void OnSelectMember(long id)
    {
        m_callBack.OnSelectMember(id);
    }

    public void Destory()
    {
		// Clearing the root makes Active return false. SetMemberList and SetSelectMember must not
		// run afterwards, because the row list becomes null.
		m_memberListGo = null;
        m_browseFamilyBtn = null;
        m_outFamilyBtn = null;
        if (m_memberScroll != null)
        {
            m_memberScroll.destroy();
        }
        if (m_memberList != null)
        {
            m_memberList.Clear();
            m_memberList = null;
        }
    }
}
