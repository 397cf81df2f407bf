/*
 * Drives the panel that lists join applications. The constructor stores the root object and
 * callback, then loads the row prefab asynchronously. Once the load finishes, OverBundle finds the
 * input, scroll view and tips, and wires the browse and leave buttons to the callback. SetData
 * shows or hides the panel, toggles the empty tip and the input, grows a pool of row views when
 * needed and fills each row, hiding rows that have no data. SetData depends on OverBundle having
 * run, because m_list, m_input and m_scroll are only assigned there.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class FamilySysChamberAppliesUI
{
    /// <summary>
    /// 滚动列表GameObject
    /// </summary>
    private const string m_scrollViewStr = "MemberScroll";

    /// <summary>
    /// 邀请GameObject
    /// </summary>
    private const string m_inputStr = "Input";

    /// <summary>
    /// 查看申请列表GameObject
    /// </summary>
    private const string m_browsAppliesBtnStr = "Button_BrowseApplies";

    /// <summary>
    /// 退帮GameObject
    /// </summary>
    private const string m_outFamilyBtnStr = "Button_OutFamily";

    /// <summary>
    /// 没人Tips
    /// </summary>
    private const string m_emptyTipsStr = "EmptyTips";

    /// <summary>
    /// 帮成员GameObject
    /// </summary>
    public const string m_applyInfoPath = "FamilySys/FamilySysChamber/ApplieInfo";

    /// <summary>
    /// 背景
    /// </summary>
    public const string m_backgroundStr = "Sprite_Background";

    /// <summary>
    /// 名字
    /// </summary>
    public const string m_nameStr = "Label_Name";

    /// <summary>
    /// 等级
    /// </summary>
    public const string m_levelStr = "Label_Level";

    /// <summary>
    /// 时间
    /// </summary>
    public const string m_timeStr = "Label_Time";

    /// <summary>
    /// 同意按钮
    /// </summary>
    public const string m_agreeBtnStr = "Button_Agree";

    /// <summary>
    /// 取消按钮
    /// </summary>
    public const string m_cancelBtnStr = "Button_Cancel";

    /// <summary>
    /// 聊天按钮
    /// </summary>
    public const string m_chatBtnStr = "Button_Chat";

    private GameObject m_ui;

    /// <summary>
    /// 邀请ui
    /// </summary>
    private GameObject m_input;

    /// <summary>
    /// 滚动列表
    /// </summary>
    private UIScrollViewHelper m_scroll;

    /// <summary>
    /// 成员列表
    /// </summary>
    private List<FamilySysChamberApplyInfoUI> m_list;

    /// <summary>
    /// 回调
    /// </summary>
    private Family.FamilySysChamber.IFamilySysChamber m_callBack;

    /// <summary>
    /// 没人时的Tips
    /// </summary>
    private GameObject m_empytTips;

    /// <summary>
    /// 成员
    /// </summary>
    private Object m_itemObj;

    /// <summary>
    /// 每次显示的最大数量
    /// </summary>
    private int m_limitNum = 20;

    /// <summary>
    /// The row prefab loads asynchronously, so m_list, m_input, m_scroll and m_itemObj stay null
    /// until OverBundle is called.
    /// </summary>
    public FamilySysChamberAppliesUI(GameObject appliesGo, Family.FamilySysChamber.IFamilySysChamber callBack)
    {
        m_callBack = callBack;
        m_ui = appliesGo;
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(m_applyInfoPath, AssetType.AT_Ui, OverBundle);
    }

    private void OverBundle(Object bundle, params object[] _params)
    {
        // If the load returns nothing, none of the lookups or button bindings happen and those
        // fields stay null.
        if(bundle == null)
        {
            return;
        }

        // The loaded prefab is kept so that one row view can be instantiated per application.
        m_itemObj = bundle;

        m_list = new List<FamilySysChamberApplyInfoUI>();
        m_input = TGCommonFunc.GetGameObjectByName(m_ui, m_inputStr);
        m_scroll = TGCommonFunc.GetComponentByName<UIScrollViewHelper>(m_ui, m_scrollViewStr);
        GameObject browseBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_browsAppliesBtnStr);

        TGCommonFunc.AddBtnMsg(browseBtn, delegate
        {
            m_callBack.OnBrowsMember();
        });

        GameObject outBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_outFamilyBtnStr);
        TGCommonFunc.AddBtnMsg(outBtn, delegate
        {
            m_callBack.OnOutOfFamily();
        });

        m_empytTips = TGCommonFunc.GetGameObjectByName(m_ui,m_emptyTipsStr);
        // Unity's bool conversion on GameObject skips this step when the tips object is missing or
        // destroyed.
        if(m_empytTips)
        {
            m_empytTips.SetActive(false);
        }
    }

    /// <summary>
    /// 显示数据
    /// </summary>
    public void SetData(bool active, List<Family.FamilySysChamber.FamilyMemberData> dataList)
    {
        // Hiding the panel returns before the list or any row is touched.
        m_ui.SetActive(active);

        if(!active)
        {
            return;
        }

        if(m_empytTips)
        {
            m_empytTips.SetActive(dataList == null || dataList.Count == 0);
        }

        // The input is shown only when there are at least m_limitNum (20) entries. For example, 19
        // entries hide it and 20 show it; a null list hides it.
        m_input.SetActive(!(dataList == null || dataList.Count < m_limitNum));

        // With a null list, every existing row is given null, which hides it.
        if(dataList == null)
        {
            for (int i = 0; i < m_list.Count; ++i)
            {
                m_list[i].SetAppliesData(null, i);
            }
        }
        else
        {
            // The pool only grows. With 5 rows and 8 applications, 3 rows are created. If only 2
            // applications arrive later, rows 0 and 1 are filled, rows 2 to 7 are hidden, and the
            // pool stays at 8.
            if (dataList.Count > m_list.Count)
            {
                int t_moreCount = dataList.Count - m_list.Count;
                for (int i = 0; i < t_moreCount; ++i)
                {
                    FamilySysChamberApplyInfoUI t_member = new FamilySysChamberApplyInfoUI(m_itemObj, m_scroll.gameObject, m_callBack);
                    m_list.Add(t_member);
                }
            }

            // Rows have just been added or hidden, so the grid is flagged to lay its children out
            // again.
            m_scroll.gameObject.GetComponent<UIGrid>().repositionNow = true;

            for (int i = 0; i < m_list.Count; ++i)
            {
                Family.FamilySysChamber.FamilyMemberData t_data = null;

                if(i < dataList.Count)
                {
                    t_data = dataList[i];
                }

                // The index is passed so that rows alternate between the two background sprites.
                m_list[i].SetAppliesData(t_data, i);
            }

            // Returns the scroll view to its start position after the content has changed.
            m_scroll.ScrollView.ResetPosition();
        }
    }

    //析构
    public void Destory()
    {
        // Only references are dropped here; each row's Destory likewise just clears that row's
        // references.
        m_ui = null;
        m_input = null;
        m_scroll = null;

        if (m_list != null)
        {
            for (int i = 0; i < m_list.Count; ++i)
            {
                m_list[i].Destory();
            }
            m_list.Clear();
            m_list = null;
        }
        m_empytTips = null;
        m_itemObj = null;
        // Releases the cached bundle for the row prefab path that the constructor loaded.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_applyInfoPath);
    }
}
