/*
 * Drives the applicants panel. After the ApplieInfo row prefab loads, it caches the scroll and
 * empty-tip objects and wires three header buttons that ask the chamber callback to sort by member
 * name, level or apply time. Each button's child Sprite goes into m_dic under a numeric key.
 * SetSortInfo compares that key with the sort type cast to byte, shows only the matching arrow and
 * flips it for descending order. SetData grows a pool of row views to fit the list and reuses them
 * on later calls. SetData and SetSortInfo need OverBundle to have run first, since m_list, m_dic
 * and m_scroll are only created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FamilyAppliesListUI
{
    private const string m_appliesScrollStr = "AppliesScroll";
    private const string m_emptyTipsStr = "EmptyTips";
    private const string m_memberBtnStr = "Button_Member";
    private const string m_levelBtnStr = "Button_SortByLevel";
    private const string m_timeBtnStr = "Button_Time";
    private const string m_spriteStr = "Sprite";

    private GameObject m_appliesListGo;
    private GameObject m_empytTips;
    private Family.FamilySysChamber.IFamilySysChamber m_callBack;
    private UIScrollViewHelper m_scroll;
    private List<FamilySysChamberApplyInfoUI> m_list;
    private Dictionary<int, GameObject> m_dic;
    private UnityEngine.Object m_item;

    public FamilyAppliesListUI(GameObject appliesList, Family.FamilySysChamber.IFamilySysChamber callBack)
    {
        m_appliesListGo = appliesList;
        m_callBack = callBack;
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilySysChamber/ApplieInfo", AssetType.AT_Ui, OverBundle);
    }

    private void OverBundle(UnityEngine.Object bundle, params object[] _params)
    {
        if (bundle == null)
        {
            return;
        }
        // The prefab is kept so that SetData can instantiate more rows later.
        m_item = bundle;
        m_scroll = TGCommonFunc.GetComponentByName<UIScrollViewHelper>(m_appliesListGo, m_appliesScrollStr);
        m_empytTips = TGCommonFunc.GetGameObjectByName(m_appliesListGo, m_emptyTipsStr);
        if (m_empytTips)
        {
            m_empytTips.SetActive(false);
        }
        m_list = new List<FamilySysChamberApplyInfoUI>();
        m_dic = new Dictionary<int, GameObject>();

        GameObject memberBtn = TGCommonFunc.GetGameObjectByName(m_appliesListGo, m_memberBtnStr);
        TGCommonFunc.AddBtnMsg(memberBtn, delegate(GameObject obj)
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.MemberName, NumLabelField.NumSortType.Low);
        }, UIButtonMsg.Trigger.OnClick, AudioType.SystemBtn_OnClick);
        // Key 0 is the member-name arrow. Keys 1 and 6 below follow the same rule for level and
        // apply time.
        m_dic.Add(0, TGCommonFunc.GetGameObjectByName(memberBtn, m_spriteStr));

        GameObject levelBtn = TGCommonFunc.GetGameObjectByName(m_appliesListGo, m_levelBtnStr);
        TGCommonFunc.AddBtnMsg(levelBtn, delegate(GameObject obj)
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.Level, NumLabelField.NumSortType.Low);
        }, UIButtonMsg.Trigger.OnClick, AudioType.SystemBtn_OnClick);
        m_dic.Add(1, TGCommonFunc.GetGameObjectByName(levelBtn, m_spriteStr));

        GameObject timeBtn = TGCommonFunc.GetGameObjectByName(m_appliesListGo, m_timeBtnStr);
        TGCommonFunc.AddBtnMsg(timeBtn, delegate(GameObject obj)
        {
            m_callBack.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType.ApplyTime, NumLabelField.NumSortType.Low);
        }, UIButtonMsg.Trigger.OnClick, AudioType.SystemBtn_OnClick);
        m_dic.Add(6, TGCommonFunc.GetGameObjectByName(timeBtn, m_spriteStr)); //申请时间
    }

    public void SetSortInfo(FamilySysChamberFamilyInfo.FamilyInfoSortType type, bool increase)
    {
        for (int i = 0; i < m_dic.Count; i++)
        {
            // ElementAt walks the dictionary for each index. Only the sprite whose key equals the
            // byte value of type stays visible; every other sprite is hidden.
            bool active = (byte)type == m_dic.ElementAt(i).Key;
            m_dic.ElementAt(i).Value.SetActive(active);
            if (active)
            {
                // Ascending leaves the arrow at zero rotation, and descending turns it 180 degrees
                // about Z.
                Vector3 rotate = increase ? Vector3.zero : new Vector3(0, 0, 180);
                m_dic.ElementAt(i).Value.transform.localRotation = Quaternion.Euler(rotate);
            }
        }
    }

    public void SetData(bool active, List<Family.FamilySysChamber.FamilyMemberData> dataList)
    {
        m_appliesListGo.SetActive(active);
        if (!active)
        {
            return;
        }
        // A null list only shows the panel and changes nothing else. An empty list shows the empty
        // tip and passes null data to every existing row.
        bool empty = dataList == null;
        if (empty)
        {
            return;
        }
        if (m_empytTips)
        {
            m_empytTips.SetActive(dataList.Count == 0);
        }

        // The pool only grows. With 3 rows built and 5 entries, 2 rows are added. With 5 rows and
        // 3 entries, nothing is removed, and rows 3 and 4 get null data in the loop below.
        if (dataList.Count > m_list.Count)
        {
            int addCount = dataList.Count - m_list.Count;
            for (int i = 0; i < addCount; i++)
            {
                FamilySysChamberApplyInfoUI applyInfo = new FamilySysChamberApplyInfoUI(m_item, m_scroll.gameObject, m_callBack);
                m_list.Add(applyInfo);
            }
        }
        m_scroll.gameObject.GetComponent<UIGrid>().repositionNow = true;
        for (int i = 0; i < m_list.Count; i++)
        {
            Family.FamilySysChamber.FamilyMemberData data = null;
            if (i < dataList.Count)
            {
                data = dataList[i];
            }
            m_list[i].SetAppliesData(data, i);
        }
        // The scroll returns to its start once the rows are refilled.
        m_scroll.ScrollView.ResetPosition();
    }

    public void Destroy()
    {
        m_appliesListGo = null;
        m_empytTips = null;
        m_callBack = null;
        if (m_scroll)
        {
            m_scroll.destroy();
            m_scroll = null;
        }
        if (m_list != null)
        {
            m_list.Clear();
            m_list = null;
        }
        if (m_dic != null)
        {
            m_dic.Clear();
            m_dic = null;
        }
        m_item = null;
        // The row prefab bundle is released by the same path the constructor loaded.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilySysChamber/ApplieInfo");
    }
}
