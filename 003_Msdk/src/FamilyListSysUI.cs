/*
 * Builds and runs a family-list screen. The constructor clones the given UI prefab under a parent,
 * finds child widgets by name, and connects the buttons to the IFamilyListCall callback. Data
 * comes back in through public setters. SetFamilyList stores a list and starts a coroutine that
 * refills or grows a pool of FamilyListInfoUI rows, while SetSortState, SetSelectFamily and
 * SetFuncBtnsActive change arrows and button states. The create-family screen loads lazily: three
 * asset paths are requested asynchronously, OverLoadBudle counts the results, and budleCall builds
 * CreateFamilyUI once all three have arrived. Destroy tears things down in order: coroutines, the
 * sub-UI, the root object, load state, cached bundles, then field references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Title:FamilyListSysUI
/// Description:家族列表系统ui实现
/// </summary>
public class FamilyListSysUI
{
    public const string m_familyIDLabelStr = "Label_ID";
    public const string m_familyNameLabelStr = "Label_Name";
    public const string m_familyLevelLabelStr = "Label_Level";
    public const string m_familyMemberLabelStr = "Label_Member";
    public const string m_familyLeaderNameLabelStr = "Label_LeaderName";
    public const string m_familyLimitLabelStr = "Label_LevLimit";
    public const string m_familyBackgroundSpriteStr = "Sprite_Background";
    public const string m_unSelect1BgNameStr = "bar_astrology_1";
    public const string m_unSelect2BgNameStr = "bar_astrology_2";
    public const string m_unSelect0BgNameStr = "bar_astrology_0";
    public const string m_appliedStr = "Sprite_Applied";
    public const string m_familyListSysPath = "FamilySys/FamilyListSys/FamilyListSys";
    const string m_noticLabelStr = "Label_Notice";
    const string m_joinApplyBtnLabelStr = "Label_Text";
    const string m_joinApplyBtnBgStr = "Sprite_Background";
    const string m_badgeStr = "Sprite_Badge";
    const string m_inputInfoStr = "Input_Info";
    const string m_closeBtnStr = "Button_Close";
    const string m_sortByIdBtnStr = "Button_SortByID";
    const string m_sortByNameBtnStr = "Button_SortByName";
    const string m_sortByLevelBtnStr = "Button_SortByLevel";
    const string m_sortByMemberBtnStr = "Button_SortByMember";
    const string m_sortByLeaderBtnStr = "Button_SortByLeader";
    const string m_sortByLevLimitStr = "Button_SortByLimit";
    const string m_randomApplyBtnStr = "Button_RandomApply";
    const string m_joinApplyBtnStr = "Button_JoinApply";
    const string m_createFamilyBtnStr = "Button_CreateFamily";
    const string m_enterFamilyBtnStr = "Button_EnterFamily";
    const string m_cancelInputBtnStr = "Button_Cancel";
    const string m_searchBtnStr = "Button_Search";
    const string m_familyListGoStr = "FamilyList";
    /// <summary>
    /// This sprite name and m_waitForRspBgStr also act as the join button's state: its click
    /// handler compares the current sprite name with them to pick which callback to run.
    /// </summary>
    const string m_applyJoinBgStr = "button9";
    const string m_waitForRspBgStr = "button1_0";
    /// <summary>
    /// Label text that SetBtnState puts on the join button when it is clickable ("apply to join").
    /// The next constant is the text for the already-applied state.
    /// </summary>
    const string m_applyJoinLabelStr = "申请加入";
    const string m_waitForRspLabelStr = "已申请";
    const string m_emptyTipsGoStr = "EmptyTips";
    const string m_badgePanelStr = "BadgePanel";
    const string m_chatWithLeaderStr = "ChatWithLeader";
    const string m_chatWithLeaderBtnStr = "Button_ChatWithLeader";
    const string m_spriteStr = "Sprite";
    const string m_toolBarCoinStr = "ToolBar_Coin";
    const string m_toolBarDiamondStr = "ToolBar_Diamond";
    const string m_toolBarCoinLabelStr = "Label_GoldCount";
    const string m_toolBarDiamondLabelStr = "Label_DiamondCount";
    const string m_toolBarCoinBtnStr = "Btn_AddGod";
    const string m_toolBarDiamondBtnStr = "Btn_AddDiamond";
    /// <summary>
    /// Root instance of the screen. It is null if the constructor bailed out and after Destroy.
    /// HideUI and GetActive check for null; SetActive does not.
    /// </summary>
    GameObject m_ui = null;
    GameObject m_parent;
    GameObject m_familyListGo;
    GameObject m_randomApplyBtn;
    GameObject m_createFamilyBtn;
    GameObject m_enterFamilyBtn;
    GameObject m_joinApplyBtn;
    GameObject m_cancelBtn;
    GameObject m_emptyTips;
    GameObject m_badgePanel;
    GameObject m_chatWithLeader;
    GameObject m_chatWithLeaderBtn;
    UILabel m_notice;
    UILabel m_joinApplyBtnLabel;
    UISprite m_joinApplyBtnBg;
    UISprite m_rndApplyBtnBg;
    UISprite m_badge;
    UIInput m_inputInfo;
    UILabel m_coinCount;
    UILabel m_diamondCount;
    /// <summary>
    /// Pool of list rows. CreateFamilyDataList only adds to it, and rows are released only in
    /// DestroyQuote.
    /// </summary>
    List<FamilyListInfoUI> m_familyInfoList;
    /// <summary>
    /// The list last passed to SetFamilyList. It is never null after that call, because null is
    /// replaced with an empty list.
    /// </summary>
    List<FamilyList.FamilyData> m_dataList = null;
    long m_selectID = 0;
    FamilyList.IFamilyListCall m_callBack;
    bool m_applies = false;
    /// <summary>
    /// Stays null until budleCall has built the create-family screen from the three loaded assets.
    /// </summary>
    CreateFamilyUI m_createFamilyUI = null;
    /// <summary>
    /// Sort arrows keyed by int. SetSortState casts each key to FamilyList.SortType and compares,
    /// so each key must equal the numeric value of the sort type its button sends.
    /// </summary>
    Dictionary<int, GameObject> m_arrowDic;
    public FamilyListSysUI(Object ui, GameObject parent,
        FamilyList.IFamilyListCall callBack)
    {
        // On a null parent or callback nothing is instantiated. The object then has no UI:
        // GetActive returns false and HideUI does nothing.
        if (parent == null || callBack == null)
        {
            EldaRaCore.LogError("Error   :  parent " + (parent == null) + "  callBack " + (callBack == null));
            return;
        }
        m_parent = parent;
        m_callBack = callBack;
        m_ui = Object.Instantiate(ui) as GameObject;
        PubMethod.DefineChildPosition(m_ui, m_parent);
        // Unity appends "(Clone)" to instantiated objects, so the prefab's name is restored here.
        m_ui.name = ui.name;
        m_ui.SetActive(true);

        // Created before the sort buttons are wired, because each sort button adds its arrow
        // sprite as it is wired.
        m_arrowDic = new Dictionary<int, GameObject>();
        GameObject go = TGCommonFunc.GetGameObjectByName(m_ui, m_closeBtnStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnCloseUI();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByIdBtnStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnSortList(FamilyList.SortType.ID);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        // The arrow is the child named "Sprite" under the sort button. The same pattern repeats
        // for each sort button below.
        m_arrowDic.Add(0, TGCommonFunc.GetGameObjectByName(go, m_spriteStr));

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByNameBtnStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnSortList(FamilyList.SortType.FamilyName);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_arrowDic.Add(1, TGCommonFunc.GetGameObjectByName(go, m_spriteStr));

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByLevelBtnStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnSortList(FamilyList.SortType.Level);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_arrowDic.Add(4, TGCommonFunc.GetGameObjectByName(go, m_spriteStr));

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByMemberBtnStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnSortList(FamilyList.SortType.MemberNum);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_arrowDic.Add(2, TGCommonFunc.GetGameObjectByName(go, m_spriteStr));

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByLeaderBtnStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnSortList(FamilyList.SortType.LeaderName);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_arrowDic.Add(3, TGCommonFunc.GetGameObjectByName(go, m_spriteStr));

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByLevLimitStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnSortList(FamilyList.SortType.Limit);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_arrowDic.Add(5, TGCommonFunc.GetGameObjectByName(go, m_spriteStr));

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_randomApplyBtnStr);
        m_randomApplyBtn = go;
        // Background of the random-apply button. Only SetBtnState changes its sprite; this
        // button's label is never changed.
        m_rndApplyBtnBg = TGCommonFunc.GetComponentByName<UISprite>(m_randomApplyBtn,
           m_joinApplyBtnBgStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnRandomApply();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_enterFamilyBtnStr);
        m_enterFamilyBtn = go;
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.EnterFamily();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_createFamilyBtnStr);
        m_createFamilyBtn = go;
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnShowCreateFamilyUI();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_cancelInputBtnStr);
        m_cancelBtn = go;
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_callBack.OnCancelFindFamily();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        // Starts hidden. A search click or a click on the input shows it, and HideCancelInputBtn
        // hides it again.
        m_cancelBtn.SetActive(false);

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_searchBtnStr);
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            m_cancelBtn.SetActive(true);
            // Sends the input text as it is at the moment of the click.
            m_callBack.OnFindFamily(m_inputInfo.value);
        },UIButtonMsg.Trigger.OnClick, AudioType.Sound1);

        go = TGCommonFunc.GetGameObjectByName(m_ui, m_joinApplyBtnStr);
        m_joinApplyBtn = go;
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
        {
            // The two checks are separate ifs, but a sprite name can match at most one of them.
            // Any other sprite name makes the click do nothing.
            if (m_joinApplyBtnBg.spriteName == m_applyJoinBgStr)
            {
                m_callBack.OnApplyJoin();
            }
            if (m_joinApplyBtnBg.spriteName == m_waitForRspBgStr)
            {
                m_callBack.OnWaitForJoinRes();
            }
        },UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_chatWithLeader = TGCommonFunc.GetGameObjectByName(m_ui, m_chatWithLeaderStr);
        m_chatWithLeaderBtn = TGCommonFunc.GetGameObjectByName(m_ui
            , m_chatWithLeaderBtnStr);
        TGCommonFunc.AddBtnMsg(m_chatWithLeaderBtn, delegate(GameObject obj)
        {
            m_callBack.OnChatWithLeader();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);

        m_chatWithLeader.SetActive(false);
        m_chatWithLeaderBtn.SetActive(true);

        m_badgePanel = TGCommonFunc.GetGameObjectByName(m_ui, m_badgePanelStr);
        m_familyListGo = TGCommonFunc.GetGameObjectByName(m_ui, m_familyListGoStr);
        // Page-switch requests from the scroll helper go through OnSwitchPage to the callback.
        m_familyListGo.GetComponent<UIScrollViewHelper>().m_forwardFreshCall
            = OnSwitchPage;
        m_notice = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_noticLabelStr);
        // At this point go still refers to the join-apply button, since nothing has reassigned it
        // since the join wiring. Its label and background are therefore found under that button.
        m_joinApplyBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(go
            , m_joinApplyBtnLabelStr);
        m_joinApplyBtnBg = TGCommonFunc.GetComponentByName<UISprite>(go
            , m_joinApplyBtnBgStr);
        m_badge = TGCommonFunc.GetComponentByName<UISprite>(m_ui
            , m_badgeStr);
        m_inputInfo = TGCommonFunc.GetComponentByName<UIInput>(m_ui
            , m_inputInfoStr);

        // Clicking the input field only reveals the cancel button; it does not search.
        TGCommonFunc.AddBtnMsg(m_inputInfo.gameObject, delegate(GameObject obj)
        {
            m_cancelBtn.SetActive(true);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);

        m_emptyTips = TGCommonFunc.GetGameObjectByName(m_ui, m_emptyTipsGoStr);
        m_emptyTips.SetActive(false);

        m_familyInfoList = new List<FamilyListInfoUI>();

        // Coin toolbar: its add button calls AddCoin, and its label is kept for RefreshMoneyCount.
        // The diamond toolbar below follows the same pattern.
        GameObject gonew = TGCommonFunc.GetGameObjectByName(m_ui, m_toolBarCoinStr);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gonew
            , m_toolBarCoinBtnStr), delegate(GameObject obj)
        {
            m_callBack.AddCoin();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_coinCount = TGCommonFunc.GetComponentByName<UILabel>(gonew
            , m_toolBarCoinLabelStr);

        gonew = TGCommonFunc.GetGameObjectByName(m_ui, m_toolBarDiamondStr);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gonew
            , m_toolBarDiamondBtnStr), delegate(GameObject obj)
        {
            m_callBack.AddDiamond();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Sound1);
        m_diamondCount = TGCommonFunc.GetComponentByName<UILabel>(gonew
            , m_toolBarDiamondLabelStr);
    }
    /// <summary>
    /// The order of these paths matters. budleCall treats index 0 as the create screen root, 1 as
    /// the success UI and 2 as the text dialog. Destroy also releases each cached bundle by these
    /// paths.
    /// </summary>
    List<string> paths = new List<string>(){
        "FamilySys/FamilyListSys/CreateFamilySys",
        "FamilySys/FamilyListSys/CreateFamilySuccessUI",
        "FamilySys/FamilyListSys/TextDialogOfFamily"
    };
    public void Destroy()
    {
        // Coroutines are stopped before the UI is destroyed, so a running CreateFamilyDataList
        // cannot touch destroyed rows. This call stops every coroutine on EldaRaCore, not only this
        // screen's.
        EldaRaCore.GetIntance().StopAllCoroutine();
        if (m_createFamilyUI != null)
        {
            m_createFamilyUI.Destroy();
            m_createFamilyUI = null;
        }
        if (m_ui != null)
        {
            Object.Destroy(m_ui);
            m_ui = null;
        }
        // Reset so that a later SetCreateFamilyUIActive counts loaded assets from zero again.
        m_loadCount = 0;
        if (m_pathObj != null)
        {
            m_pathObj.Clear();
            m_pathObj = null;
        }
        for (int i = 0; i < paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(paths[i]);
        }
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilyListSys/FamilyInfo");
        // Runs last, after the root object is destroyed, because it releases the row objects and
        // clears the widget references.
        DestroyQuote();
    }
    void DestroyQuote()
    {
        m_parent = null;
        m_familyListGo = null;
        m_randomApplyBtn = null;
        m_createFamilyBtn = null;
        m_enterFamilyBtn = null;
        m_joinApplyBtn = null;
        m_cancelBtn = null;
        m_emptyTips = null;
        m_badgePanel = null;
        m_chatWithLeader = null;
        m_chatWithLeaderBtn = null;
        m_notice = null;
        m_joinApplyBtnLabel = null;
        m_joinApplyBtnBg = null;
        m_rndApplyBtnBg = null;
        m_badge = null;
        m_inputInfo = null;
        // Each row is given its own Destory call before the pool is dropped.
        if (m_familyInfoList != null)
        {
            for (int i = 0; i < m_familyInfoList.Count; i++)
            {
                m_familyInfoList[i].Destory();
            }
            m_familyInfoList.Clear();
            m_familyInfoList = null;
        }
    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void HideUI()
    {
        if (m_ui != null)
        {
            SetActive(false);
        }
    }

    //设置UI显示状态
    public void SetActive(bool active)
    {
        // Does not check m_ui for null, unlike HideUI and GetActive.
        m_ui.SetActive(active);
    }

    /// <summary>
    /// 获取UI显示状态
    /// </summary>
    /// <returns>显示状态-true：显示，false：隐藏</returns>
    public bool GetActive()
    {
        if (m_ui != null)
        {
            return m_ui.activeSelf;
        }
        return false;
    }

    /// <summary>
    /// 设置排序按钮状态
    /// </summary>
    public void SetSortState(FamilyList.SortType type, bool increase)
    {
        // Every arrow except the one for the given type is hidden. For example, with type Level
        // and increase true, the arrow under key 4 is shown and rotated 180 degrees about Z; with
        // increase false it is shown with no rotation.
        using (Dictionary<int, GameObject>.Enumerator iter
            = m_arrowDic.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                if ((FamilyList.SortType)iter.Current.Key != type)
                {
                    iter.Current.Value.SetActive(false);
                }
                else
                {
                    iter.Current.Value.SetActive(true);
                    Vector3 vector = increase ? new Vector3(0f, 0f, 180f) 
                        : Vector3.zero;
                    iter.Current.Value.transform.localRotation
                        = Quaternion.Euler(vector);
                }
            }
        }
    }

    /// <summary>
    /// 列表信息显示
    /// </summary>
    public void SetFamilyList(List<FamilyList.FamilyData> familyList
        , bool showEmpty, string label)
    {
        // The empty-tips object is toggled only when its state actually changes. The badge panel
        // is always set to the opposite of showEmpty.
        if (m_emptyTips.activeSelf != showEmpty)
        {
            m_emptyTips.SetActive(showEmpty);
        }
        m_badgePanel.SetActive(!showEmpty);
        if (showEmpty)
        {
            TGCommonFunc.GetComponentByName<UILabel>(m_emptyTips
                , "Label_EmptyTips").text = label;
        }
        //设置按钮状态
        if (familyList == null || familyList.Count == 0)
        {
            // An empty list puts both apply buttons in the waiting sprite. The label "  " is not
            // empty, so the join button's text is left as it was.
            SetBtnState(false, false, "  ");
        }
        // Null becomes an empty list so the coroutine's count comparisons still work.
        m_dataList = familyList ?? new List<FamilyList.FamilyData>();
        // The coroutine runs on EldaRaCore rather than on this screen, which is why Destroy stops
        // coroutines there.
        EldaRaCore.GetIntance().StartCoroutine(CreateFamilyDataList());
    }

    /// <summary>
    /// This runs as a coroutine on EldaRaCore. When there are more entries than rows, existing rows
    /// are refilled and new rows are created. Otherwise every row is refilled, and rows past the
    /// end of the data get null.
    /// </summary>
    IEnumerator CreateFamilyDataList()
    {
        // Example with 3 rows and 5 entries: rows 0–2 are refilled and two new rows are created
        // for entries 3 and 4. With 5 rows and 3 entries, the else branch fills rows 0–2 and
        // passes null to rows 3 and 4.
        if (m_dataList.Count > m_familyInfoList.Count)
        {
            for (int i = 0; i < m_dataList.Count; i++)
            {
                if (i < m_familyInfoList.Count)
                {
                    m_familyInfoList[i].SetData(m_dataList[i], i);
                }
                else
                {
                    if (m_callBack != null)
                    {
                        FamilyListInfoUI ui = new FamilyListInfoUI(m_familyListGo
                            , m_callBack.OnSelectFamily);
                        ui.SetData(m_dataList[i], i);
                        m_familyInfoList.Add(ui);
                        // Flags the grid to lay out its children again, since a new row was added
                        // under it.
                        m_familyListGo.GetComponent<UIGrid>().repositionNow = true;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_familyInfoList.Count; i++)
            {
                FamilyList.FamilyData data = null;
                if (i < m_dataList.Count)
                {
                    data = m_dataList[i];
                }
                m_familyInfoList[i].SetData(data, i);
            }
            // Only this branch yields. Unity runs a coroutine synchronously up to its first yield,
            // so after a grow the scroll reset and SetListEnd happen before SetFamilyList returns.
            // After a refill they happen one frame later.
            yield return 1;
        }
        m_familyListGo.GetComponent<UIScrollView>().ResetPosition();
        if (m_callBack != null)
        {
            // Tells the callback the rows are filled, after the scroll view has been reset to its
            // start.
            m_callBack.SetListEnd();
        }
    }
    void SetBtnState(bool rndCanClick, bool canClick, string label = "")
    {
        // The random-apply button only switches between the two background sprites. The join
        // button gets both a sprite and, possibly, new text.
        m_rndApplyBtnBg.spriteName = rndCanClick ? m_applyJoinBgStr : m_waitForRspBgStr;
        string sprite = canClick ? m_applyJoinBgStr : m_waitForRspBgStr;
        m_joinApplyBtnBg.spriteName = sprite;
        // The join label is rewritten only when label is empty, as with the default from
        // SetSelectFamily. Any other value leaves the current text in place.
        if (label == string.Empty)
        {
            sprite = canClick ? m_applyJoinLabelStr : m_waitForRspLabelStr;
            m_joinApplyBtnLabel.text = sprite;
        }
    }
    public void SetSelectFamily(long guide, bool rndCanClick, bool canClick)
    {
        // With no rows built yet this returns early, and the button states are left unchanged.
        if (m_familyInfoList == null || m_familyInfoList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < m_familyInfoList.Count; ++i)
        {
            // Every row receives the selected id and decides for itself whether it matches.
            m_familyInfoList[i].SetSelectFamily(guide);
        }
        SetBtnState(rndCanClick, canClick);
    }
    /// <summary>
    /// 设置家族公告以及徽章
    /// </summary>
    public void SetFamilyNotice(FamilyList.FamilyListNoticeData noticeData)
    {
        // The badge changes only when both the atlas and the icon name are non-empty. Otherwise
        // the previous badge stays.
        if (!string.IsNullOrEmpty(noticeData.m_badgeAtlas)
            && !string.IsNullOrEmpty(noticeData.m_badgeIcon))
        {
            // The atlas is loaded again only when its name differs from the one already on the
            // sprite.
            if (m_badge.atlas.name != noticeData.m_badgeAtlas)
            {
                GameResourceMgr manager
                    = EldaRaCore.GetIntance().GetResourceMgr();
                UIAtlas newValue = manager.GetResourceByPath<UIAtlas>(noticeData.m_badgeAtlas);
                m_badge.atlas = newValue;
            }
            // The icon name goes through RemoveBlankChar before being used as a sprite name.
            m_badge.spriteName
            = TGCommonFunc.RemoveBlankChar(noticeData.m_badgeIcon);
        }
        // The literal "null_" marks a missing notice and is shown as a single space.
        if (noticeData.m_familyNoite.Equals("null_"))
        {
            m_notice.text = " ";
        }
        else
        {
            m_notice.text = noticeData.m_familyNoite;
        }
    }

    /// <summary>
    /// 设置创建页面显示
    /// </summary>
    public void SetCreateFamilyUIActive(bool active
        , FamilyList.FamilyCreateData data = null)
    {
        // The first call starts loading all three assets. The create screen is only built later,
        // in budleCall, once every result has arrived.
        if (m_createFamilyUI == null)
        {
            m_pathObj = new Dictionary<string, Object>();
            m_loadCount = 0;
            for (int i = 0; i < paths.Count; i++)
            {
                // active and data travel as callback parameters, so budleCall applies the values
                // from the call that started the load.
                EldaRaCore.GetIntance().GetResourceMgr()
                    .AnsycGetResourceByPath(paths[i], AssetType.AT_Ui,
                    OverLoadBudle, new object[] { active, data });
            }
        }
        else
        {
            // The screen is always hidden first. It is shown again only when active is true and
            // data is non-null, so active with null data leaves it hidden.
            m_createFamilyUI.SetActive(false, null);
            if (active && data != null)
            {
                m_createFamilyUI.SetActive(active, data);
            }
        }
    }

    /// <summary>
    /// Number of asset results received so far. It is also the index into paths under which the
    /// next result is stored.
    /// </summary>
    int m_loadCount = 0;
    Dictionary<string, Object> m_pathObj = null;

    void OverLoadBudle(Object bundle, params object[] _params)
    {
        // A null dictionary means Destroy has run, so results arriving afterwards are ignored, as
        // are any results beyond the three expected.
        if (m_pathObj == null || m_loadCount >= paths.Count)
        {
            return;
        }
        // The n-th result is stored under paths[n]. The loader's callbacks must therefore arrive
        // in request order for budleCall's indices to match the right assets.
        if (!m_pathObj.ContainsKey(paths[m_loadCount]))
        {
            m_pathObj.Add(paths[m_loadCount], bundle);
        }
        m_loadCount++;
        if (m_loadCount == paths.Count)
        {
            // Runs once, when the third result arrives, with the parameters carried by that last
            // callback.
            budleCall(m_pathObj, _params);
        }
    }
    void budleCall(Dictionary<string, Object> Dic, params object[] _param)
    {
        // Unpacks the values packed in SetCreateFamilyUIActive: index 0 is active, index 1 is the
        // create data, which may be null.
        bool active = (bool)_param[0];
        FamilyList.FamilyCreateData data = (FamilyList.FamilyCreateData)_param[1];
        //create
        GameObject go = Object.Instantiate(Dic[paths[0]]) as GameObject;
        // The create root goes under this screen's parent. The success UI and text dialog below
        // are placed under the create root.
        PubMethod.DefineChildPosition(go, m_parent);
        go.name = Dic[paths[0]].name;
        //success
        GameObject successUI = Object.Instantiate(Dic[paths[1]]) as GameObject;
        PubMethod.DefineChildPosition(successUI, go);
        successUI.name = Dic[paths[1]].name;
        //texttip
        GameObject tipUI = Object.Instantiate(Dic[paths[2]]) as GameObject;
        PubMethod.DefineChildPosition(tipUI, go);
        tipUI.name = Dic[paths[2]].name;

        //createUI
        m_createFamilyUI = new CreateFamilyUI(go, successUI, tipUI
            , m_callBack);
        // Starts hidden and is shown only under the same active-and-data rule as the
        // already-loaded path.
        m_createFamilyUI.SetActive(false, null);
        if (active && data != null)
        {
            m_createFamilyUI.SetActive(active, data);
        }
    }
    public bool GetCreateFamilyUIActive()
    {
        // Reports hidden while the create screen has not been built yet, including while its
        // assets are still loading.
        if (m_createFamilyUI == null)
        {
            return false;
        }
        return m_createFamilyUI.GetActive();
    }

    /// <summary>
    /// 徽章选择显示 
    /// </summary>
    public void ShowBadgeSelectUI(int id)
    {
    }

    /// <summary>
    /// 设置创建成功页面的显示状态
    /// </summary>
    /// <param name="active">true:显示；false:隐藏</param>
    public void SetCreateFamilySuccessUIActive(bool active, Action<bool> enterFamily = null)
    {
        // Expects budleCall to have built the create-family screen already; there is no null check
        // here.
        m_createFamilyUI.SetSuccessUIActive(active, enterFamily);
    }
    /// <summary>
    /// 设置创建信息时的提示框
    /// </summary>
    public void ShowCheckDialog(string content
        , Action<DialogEventType, object> call)
    {
        // Like the success UI, this relies on m_createFamilyUI already existing.
        m_createFamilyUI.ShowCheckDialog(content, call);
    }

    /// <summary>
    /// 重置搜索框
    /// </summary>
    public void ResetSearchInput(string str)
    {
        // Sets the search box text directly. The cancel button's visibility is not touched.
        m_inputInfo.value = str;
    }

    /// <summary>
    /// 设置申请与创建的按钮
    /// </summary>
    public void SetFuncBtnsActive(bool active, int sys)
    {
        // With sys 1, the apply and create buttons follow active and the enter button does the
        // opposite. With sys 2, all four are hidden. Any other value changes nothing.
        if (sys == 1)
        {
            m_randomApplyBtn.SetActive(active);
            m_joinApplyBtn.SetActive(active);
            m_createFamilyBtn.SetActive(active);
            m_enterFamilyBtn.SetActive(!active);
            m_chatWithLeader.SetActive(false);
        }
        else if (sys == 2)
        {
            m_randomApplyBtn.SetActive(false);
            m_joinApplyBtn.SetActive(false);
            m_createFamilyBtn.SetActive(false);
            m_enterFamilyBtn.SetActive(false);
            // Chat with the leader is offered only when the player's family rank, read from the
            // global client, is not the leader rank.
            m_chatWithLeader.SetActive(GameClient.game_client_.family_player_.rank_ != (int)Family.FamilySysChamber.MemberLevel.RankLeader);
        }
    }

    /// <summary>
    /// 隐藏搜索框右侧的取消按钮
    /// </summary>
    public void HideCancelInputBtn()
    {
        m_cancelBtn.SetActive(false);
    }

    public void RefreshMoneyCount(double DiamondCount, double CoinCount)
    {
        // Unity's object boolean is false for a null or destroyed label, so a missing toolbar
        // label is skipped.
        if (m_coinCount)
        {
            // The count is shown with default double formatting, so a whole value such as 1500
            // appears as "1500".
            m_coinCount.text
                = CoinCount.ToString();
        }
        if (m_diamondCount)
        {
            m_diamondCount.text
                = DiamondCount.ToString();
        }
    }

    void OnRandomApply()
    {
        m_callBack.OnRandomApply();
    }
    void OnApplyJoin()
    {
        m_callBack.OnApplyJoin();
    }
    void OnWaitForJoinRes()
    {

    }
    void OnShowCreateFamilyUI()
    {
    }
    void OnShowBadgeSelectUI(int badgeID)
    {
        ShowBadgeSelectUI(badgeID);
    }
    void OnCreateFamily()
    {
    }
    void OnFindFamily(string inputInfo)
    {
    }
    void OnCancelFindFamily()
    {
    }
    /// <summary>
    /// Handler given to the scroll helper in the constructor; it forwards the page direction to the
    /// callback.
    /// </summary>
    void OnSwitchPage(bool forward)
    {
        m_callBack.OnSwitchPage(forward);
    }
    void OnSortList(FamilyList.SortType sortType)
    {
    }
    /// <summary>
    /// Forwards the chosen family key to the callback.
    /// </summary>
    void OnSelectFamily(long familyKey)
    {
        m_callBack.OnSelectFamily(familyKey);
    }
}
