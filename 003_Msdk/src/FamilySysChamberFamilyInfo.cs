/*
 * Drives the family info page of the chamber UI. The constructor looks up every label, sprite and
 * button under the root GameObject by child name and wires each button to the IFamilySysChamber
 * callback, so this page only renders data and forwards clicks. SetData caches a FamilyInfoData in
 * m_data and fills the labels, SetOnLineList fills a pool of online-member rows, and SetSortInfo,
 * SetGroupInfo and SetConveneBtnText each update a single widget. Button visibility depends on
 * GameClient.game_client_.family_player_ (its family id and rank) and on LobbySceneMgr.m_curIdx,
 * which are read at construction and read again in SetData. Destory drops the cached references at
 * the end.
 */
using System;
using System.Collections.Generic;
using Family.FamilySysChamber;
using static GameClient;
using ProtoTable;
using UnityEngine;

public class FamilySysChamberFamilyInfo
{
    /// <summary>
    /// Child object names looked up in the constructor. Most are searched under the page root, but
    /// the shop, main, coin, money, HuFu and bonus labels are searched under the FamilyLevelUp
    /// child, so renaming a prefab child needs the matching change here.
    /// </summary>
    private const string m_badgeStr = "Sprite_Badge";
    private const string m_familyNameStr = "Label_FamilyName";
    private const string m_familyLevelStr = "Label_Level";
    private const string m_familyIDStr = "Label_ID";
    private const string m_leaderNameStr = "Label_LeaderName";
    private const string m_rankAssistStr = "Label_RankAssist";
    private const string m_rankElderStr = "Label_RankElder";
    private const string m_rankEliteStr = "Label_RankElite";
    private const string m_noticeStr = "Label_Notice";

    private const string m_onLineNumStr = "Label_OnLineNum";
    private const string m_memberInfoStr = "Label_MemberInfo";
    private const string m_elementInfoStr = "Label_ElementInfo";

    private const string m_memberScrollStr = "OnLineMemberScroll";

    private const string m_modifyNoticeStr = "Button_ModifyNotice";
    private const string m_badgeBtnStr = "Button_Badge";
    private const string m_inputInfo = "Input_Info";

    private const string m_leaveFamilyBtnStr = "Button_LeaveFamily";
    private const string m_enterFamilyBtnStr = "Button_EnterFamily";

    private const string m_onlineMemberBtnStr = "Button_OnlineMember";
    private const string m_sortByLevelBtnStr = "Button_SortByLevel";
    private const string m_sortByRankBtnStr = "Button_SortByRank";

    private const string m_spriteStr = "Sprite";

    private const string m_familyLevelUpStr = "FamilyLevelUp";

    private const string m_mgrBtnStr = "Button_Manager";

    private const string m_shopLevelStr = "Label_Shop";
    private const string m_mainLevelStr = "Label_Main";
    private const string m_coinStr = "Label_Coin";
    private const string m_moneyStr = "Label_Money";
    private const string m_hufuStr = "Label_HuFu";
    private const string m_costStr = "Label_Cost";
    private const string m_bonusStr = "Label_Bonus";

    /// <summary>
    /// None of these public names is read inside this class.
    /// </summary>
    public const string m_onlineMemberPath = "FamilySys/FamilySysChamber/OnLinePlayerInfo";
    public const string m_nameStr = "Label_Name";
    public const string m_levelStr = "Label_Level";
    public const string m_rankStr = "Label_Rank";
    public const string m_backgroundStr = "Sprite_Background";
    public const string m_vipStr = "VipValue";
    public const string m_headIconStr = "head";

    /// <summary>
    /// Sort keys, also used by the member-info page; the enum is byte-backed so SetSortInfo can
    /// compare it against the int keys of m_dic. Only MemberName, Level and Rank have arrow sprites
    /// registered here, so any other value hides every arrow.
    /// </summary>
    public enum FamilyInfoSortType : byte
    {
        MemberName,
        Level,
        Rank,
        Weekend,
        Now,
        Histroy,
        ApplyTime,
        LastLogin,
        MaxValue = 255
    }

    #region member attribute
    private GameObject m_ui = null;

    private UISprite m_badge = null;
    private UILabel m_familyName = null;
    private UILabel m_level = null;
    private UILabel m_id = null;
    private UILabel m_leaderName = null;
    private UILabel m_rankAssist = null;
    private UILabel m_rankkElder = null;
    private UILabel m_rankElite = null;
    private UILabel m_notice = null;

    private UILabel m_onlineNum = null;
    private UILabel m_memberInfo = null;
    private UILabel m_elemeltInfo = null;

    private UIScrollViewHelper m_memberScroll = null;

    /// <summary>
    /// Pool of online-member rows. SetOnLineList only ever adds rows, so its count is the largest
    /// list size seen so far.
    /// </summary>
    private List<FamilySysChamberOnLineUI> m_memberList = null;

    /// <summary>
    /// Receives every click forwarded by this page; it is set once in the constructor and must be
    /// non-null.
    /// </summary>
    private IFamilySysChamber m_callBack = null;

    private GameObject m_modifyNotice = null;
    private GameObject m_modifyName = null;
    private GameObject m_badgeBtn = null;

    /// <summary>
    /// 限制设置的按钮
    /// </summary>
    private GameObject m_limitSettingBtn = null;

    /// <summary>
    /// Maps a FamilyInfoSortType cast to int to the arrow sprite under that sort button; the
    /// constructor fills it with three entries.
    /// </summary>
    private Dictionary<int, GameObject> m_dic = null;

    private UILabel m_shopLevel = null;
    private UILabel m_mainLevel = null;
    private UILabel m_coin = null;
    private UILabel m_money = null;
    private UILabel m_hufu = null;
    private UILabel m_cost = null;
    private UILabel m_bonus = null;
    private GameObject m_msdkGroup = null;
    private GameObject m_groupBtn = null;
    private UILabel m_groupName = null;
    private UILabel m_groupBtnLabel = null;


    private UILabel m_conveneBtnLabel = null;
    private UISprite m_convenBtnIcon = null;
    private UILabel m_groupPlatForm = null;

    private GameObject m_convenBtnGo = null;

    private UILabel m_limitLev = null;

    /// <summary>
    /// 这个数据的引用只应该在SetData函数里给出，起到缓存的作用。
    /// </summary>
    private FamilyInfoData m_data;

    /// <summary>
    /// 家族限制面板是否可以判断类型，参数1是type，2是level
    /// </summary>
    private Action<int, int> m_limitPanel;
#endregion

    /// <summary>
    /// Returns early if either the root or the callback is null, leaving every field null.
    /// ChangeLimit may be null, because the limit button checks it before calling. The
    /// FamilyLevelUp child must be found before its labels can be read from it.
    /// </summary>
    public FamilySysChamberFamilyInfo(GameObject familyInfo, IFamilySysChamber callBack, Action<int, int> ChangeLimit)
    {
        if (familyInfo == null)
        {
            EldaRaCore.LogError("familyInfo is null!!");
            return;
        }

        if (callBack == null)
        {
            EldaRaCore.LogError("callBack is null!!");
            return;
        }

        m_ui = familyInfo;
        m_callBack = callBack;
        m_limitPanel = ChangeLimit;

        m_badge = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_badgeStr);
        m_familyName = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_familyNameStr);
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_familyLevelStr);
        m_id = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_familyIDStr);
        m_leaderName = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_leaderNameStr);
        m_rankAssist = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_rankAssistStr);
        m_rankkElder = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_rankElderStr);
        m_rankElite = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_rankEliteStr);
        m_notice = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_noticeStr);

        m_onlineNum = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_onLineNumStr);
        m_memberInfo = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_memberInfoStr);
        m_elemeltInfo = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_elementInfoStr);

        m_limitLev = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_LevLimit");
        m_cost = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_costStr);

        GameObject levelup = TGCommonFunc.GetGameObjectByName(m_ui, m_familyLevelUpStr);
        GameObject mgrBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_mgrBtnStr);
        // The manager button shows only when the local player exists and belongs to a family, that
        // is, when family_id_ is nonzero.
        SFamilyPlayer_Pack familyPlayer = GameClient.game_client_.family_player_;
        bool isfamilyplayerValid = familyPlayer != null && familyPlayer.family_id_ != 0;
        mgrBtn.SetActive(isfamilyplayerValid);
        TGCommonFunc.AddBtnMsg(mgrBtn,
        new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.ShowMgrUI();
        }),
        UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);
        
        m_shopLevel = TGCommonFunc.GetComponentByName<UILabel>(levelup, m_shopLevelStr);
        m_mainLevel = TGCommonFunc.GetComponentByName<UILabel>(levelup, m_mainLevelStr);
        m_coin = TGCommonFunc.GetComponentByName<UILabel>(levelup, m_coinStr);
        m_money = TGCommonFunc.GetComponentByName<UILabel>(levelup, m_moneyStr);
        m_hufu = TGCommonFunc.GetComponentByName<UILabel>(levelup, m_hufuStr);
        m_bonus = TGCommonFunc.GetComponentByName<UILabel>(levelup, m_bonusStr);

        // When the row scroll view asks for a refresh, its flag is passed straight to the
        // callback.
        m_memberScroll = TGCommonFunc.GetComponentByName<UIScrollViewHelper>(m_ui, m_memberScrollStr);
        m_memberScroll.m_forwardFreshCall = ((bool b) =>
        {
            m_callBack.OnForwardFresh(b);
        });

        //msdk
        m_msdkGroup = TGCommonFunc.GetGameObjectByName(m_ui, "MsdkGroup");
        // The group name and platform labels are looked up under MsdkGroup, while Button_Group and
        // Button_Convene are looked up from the page root.
        m_groupName = TGCommonFunc.GetComponentByName<UILabel>(m_msdkGroup, "Label_GroupName");
        m_groupPlatForm = TGCommonFunc.GetComponentByName<UILabel>(m_msdkGroup, "Label_Platform");
        m_groupBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Group");
        m_groupBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_groupBtn, "Label_Text");
        TGCommonFunc.AddBtnMsg(m_groupBtn, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnGroupBtn();
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);

        m_convenBtnGo = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Convene");
        m_conveneBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_convenBtnGo, "Label_Text");
        m_convenBtnIcon = TGCommonFunc.GetComponentByName<UISprite>(m_convenBtnGo, m_spriteStr);
        TGCommonFunc.AddBtnMsg(m_convenBtnGo, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnGroupConveneBtn();
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);

        //end

        m_memberList = new List<FamilySysChamberOnLineUI>();

        m_badgeBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_badgeBtnStr);
        TGCommonFunc.AddBtnMsg(m_badgeBtn, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnShowChangeBadgeUI();
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);

        // OnModify receives 1 for the notice and 2 for the family name; the callback tells the two
        // edits apart by this number.
        m_modifyNotice = TGCommonFunc.GetGameObjectByName(m_ui, m_modifyNoticeStr);
        TGCommonFunc.AddBtnMsg(m_modifyNotice, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnModify(1);
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);

        m_modifyName = TGCommonFunc.GetGameObjectByName(m_ui, "Button_ModifyFamilyName");
        TGCommonFunc.AddBtnMsg(m_modifyName, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnModify(2);
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);

        GameObject EnterBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_enterFamilyBtnStr);
        // Exactly one of Enter and Leave is visible: Enter while outside the family scene, Leave
        // inside it. Both call LeaveFamily with the scene to move to, FAMILY or LOBBY.
        EnterBtn.SetActive(LobbySceneMgr.m_curIdx != LevelIdx.FAMILY);
        m_limitSettingBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_LevLimit");
        // This button uses ChangeBtnMsg rather than AddBtnMsg. The handler reads m_data at click
        // time, so a click before the first SetData does nothing; after that it opens the limit
        // panel with the cached limit type and level.
        TGCommonFunc.ChangeBtnMsg(m_limitSettingBtn, new UIMsgDelegate((GameObject BtnLimit) =>
        {
            if (m_limitPanel != null && m_data != null)
            {
                m_limitPanel(m_data.m_limitType, m_data.m_limitLev);
            }
        }), UIButtonMsg.Trigger.OnClick, AudioType.BtnClick);
        TGCommonFunc.AddBtnMsg(EnterBtn, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.LeaveFamily(LevelIdx.FAMILY);
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);

        GameObject LeaveBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_leaveFamilyBtnStr);
        LeaveBtn.SetActive(LobbySceneMgr.m_curIdx == LevelIdx.FAMILY);
        TGCommonFunc.AddBtnMsg(LeaveBtn, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.LeaveFamily(LevelIdx.LOBBY);
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);

        // Every sort button passes 1 as the second argument; the arrow direction shown to the user
        // is set later through SetSortInfo.
        m_dic = new Dictionary<int, GameObject>();
        GameObject sortByOnLine = TGCommonFunc.GetGameObjectByName(m_ui, m_onlineMemberBtnStr);
        TGCommonFunc.AddBtnMsg(sortByOnLine, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnFamilyInfoSort(FamilyInfoSortType.MemberName, 1);
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);
        m_dic.Add((int)FamilyInfoSortType.MemberName, TGCommonFunc.GetGameObjectByName(sortByOnLine, m_spriteStr));

        GameObject sortByLevel = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByLevelBtnStr);
        TGCommonFunc.AddBtnMsg(sortByLevel, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnFamilyInfoSort(FamilyInfoSortType.Level, 1);
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);
        m_dic.Add((int)FamilyInfoSortType.Level, TGCommonFunc.GetGameObjectByName(sortByLevel, m_spriteStr));

        GameObject sortByRank = TGCommonFunc.GetGameObjectByName(m_ui, m_sortByRankBtnStr);

        TGCommonFunc.AddBtnMsg(sortByRank, new UIMsgDelegate((GameObject obj) =>
        {
            m_callBack.OnFamilyInfoSort(FamilyInfoSortType.Rank, 1);
        }), UIButtonMsg.Trigger.OnClick, AudioType.FamilyChest);
        m_dic.Add((int)FamilyInfoSortType.Rank, TGCommonFunc.GetGameObjectByName(sortByRank, m_spriteStr));

        // Applies the leader-only rule to the rename, notice and limit buttons before any data
        // arrives.
        SetOperationBtnActive();
    }
    /// <summary>
    /// Only rank 1 may rename the guild, edit the notice or set the level limit. A null
    /// family_player_ is treated as not rank 1.
    /// </summary>
    private void SetOperationBtnActive()
    {
        SFamilyPlayer_Pack familyPlayer = GameClient.game_client_.family_player_;
        bool active = familyPlayer != null && familyPlayer.rank_ == (int)MemberLevel.RankLeader;
        // These checks use Unity's object truth test, so a button that was not found is skipped.
        if (m_modifyName)
        {
            m_modifyName.SetActive(active);
        }
        if (m_modifyNotice)
        {
            m_modifyNotice.SetActive(active);
        }
        if (m_limitSettingBtn)
        {
            m_limitSettingBtn.SetActive(active);
        }
    }

    public void SetActive(bool active)
    {
        if (m_ui != null)
        {
            m_ui.SetActive(active);
        }
    }

    /// <summary>
    /// Shows only the arrow of the given sort type and hides the others. A rising sort turns the
    /// arrow 180 degrees on z, and a falling sort resets its rotation. Example: Level with increase
    /// true shows the Level arrow flipped and hides the MemberName and Rank arrows; a type such as
    /// Weekend has no entry, so all three are hidden.
    /// </summary>
    public void SetSortInfo(FamilyInfoSortType type, bool increase)
    {
        var itr = m_dic.GetEnumerator();
        while (itr.MoveNext())
        {
            bool isactive = (byte)type == itr.Current.Key;
            itr.Current.Value.SetActive(isactive);
            if (isactive)
            {
                Vector3 rotation = !increase ? Vector3.zero : new Vector3(0, 0, 180);
                itr.Current.Value.transform.localRotation = Quaternion.Euler(rotation);
            }
        }
    }

    /// <summary>
    /// Null data is logged and ignored, and the previous m_data is kept. The badge atlas is
    /// reloaded only when the data names an atlas that differs from the current one, so repeated
    /// calls with the same atlas skip the resource load.
    /// </summary>
    public void SetData(FamilyInfoData data)
    {
        if (data == null)
        {
            EldaRaCore.LogError("FamilyInfoData is null");
            return;
        }

        m_data = data;
        if (m_badge != null && !string.IsNullOrEmpty(m_data.m_badgeAtlas) && m_badge.atlas.name != m_data.m_badgeAtlas)
        {
            GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
            if (mgr != null)
            {
                m_badge.atlas = mgr.GetResourceByPath<UIAtlas>(m_data.m_badgeAtlas);
            }
        }

        // The badge button is hidden on every SetData call, whatever the data holds.
        m_badgeBtn.SetActive(false);


        m_familyName.text = m_data.m_familyName;
        m_level.text = m_data.m_level.ToString();
        m_id.text = m_data.m_guide.ToString();
        m_leaderName.text = m_data.m_leader;
        // Each rank count is shown as current / total, for example 2 / 3.
        m_rankAssist.text = string.Format("{0} / {1}", m_data.m_alterLeaderNum.ToString(), m_data.m_alterLeaderTotal.ToString());
        m_rankkElder.text = string.Format("{0} / {1}", m_data.m_elderNum.ToString(), m_data.m_elderTotal.ToString());
        m_rankElite.text = string.Format("{0} / {1}", m_data.m_eliteNum.ToString(), m_data.m_eliteTotal.ToString());
        SetNotic(m_data.m_notice);

        // The two member labels show the same numbers, one with spaces around the slash and one
        // without, e.g. 18 / 30 and 18/30.
        m_memberInfo.text = string.Format("{0} / {1}", m_data.m_curNum.ToString(), m_data.m_totalNum.ToString());
        m_elemeltInfo.text = string.Format("{0}/{1}", m_data.m_curNum.ToString(), m_data.m_totalNum.ToString());

        // Each level-up label is written only if it was found under FamilyLevelUp.
        if (m_shopLevel != null )
        {
            m_shopLevel.text = m_data.m_shopLevel;
        }

        if (m_mainLevel != null)
        {
            m_mainLevel.text = m_data.m_mainLevel;
        }

        if (m_coin != null )
        {
            m_coin.text = m_data.m_coin;
        }

        if (m_money != null)
        {
            m_money.text = m_data.m_money;
        }

        if (m_hufu != null)
        {
            m_hufu.text = m_data.m_hufu;
        }

        if (m_cost != null)
        {
            // The cost value gets a fixed per-day suffix.
            m_cost.text = m_data.m_cost + "/天";
        }

        if (m_bonus != null)
        {
            m_bonus.text = m_data.m_bonus;
        }

        // Rank limits come from the local table, keyed by the player's rank. If no row exists, the
        // method logs and returns here, so on that call the limit label and the final leader check
        // are not updated.
        int myRank = GameClient.game_client_.family_player_.rank_;
        FamilySysRankLimitData limitData = 
                TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(myRank);

        if (limitData == null)
        {
            EldaRaCore.LogError("limitData is null ------level: " + myRank);
            return;
        }
        if (m_modifyName != null)
        {
            m_modifyName.SetActive(limitData.m_modifyFamilyName);
        }

        if (m_modifyNotice != null)
        {
            m_modifyNotice.SetActive(limitData.m_modifyFamilyNotice);
        }

        // A limit type of 0 shows a fixed text instead of a level; any other type shows m_limitLev
        // as a number.
        string labMoneyStr = string.Empty;
        if (m_data.m_limitType == 0)
        {
            labMoneyStr = "无限制";
        }
        else
        {
            labMoneyStr = m_data.m_limitLev.ToString();
        }

        m_limitLev.text = labMoneyStr;

        // Runs last, so for the rename and notice buttons the leader-only rule overrides the
        // values just taken from the rank table.
        SetOperationBtnActive();

    }

    /// <summary>
    /// 刷新家族信息
    /// </summary>
    /// <param name="onLineMemberList"></param>
    public void SetOnLineList(List<FamilyMemberData> onLineMemberList)
    {
        // A null or empty list is logged and leaves the rows and the online count as they were.
        if (onLineMemberList == null || onLineMemberList.Count == 0)
        {
            EldaRaCore.LogError("onLineMemberList is null or empty !!   : " + (onLineMemberList == null));
            return;
        }

        m_onlineNum.text = onLineMemberList.Count.ToString();

        // Grows the row pool to the list size but never shrinks it; rows beyond the list get null
        // data. Example: with 5 rows and 3 members, rows 0-2 get members and rows 3 and 4 get
        // null; with 8 members, 3 new rows are made first.
        if (onLineMemberList.Count > m_memberList.Count)
        {
            int addCount = onLineMemberList.Count - m_memberList.Count;
            for (int i = 0; i < addCount; ++i)
            {
                FamilySysChamberOnLineUI ui = new FamilySysChamberOnLineUI(m_memberScroll.gameObject, OnSelectMember);
                m_memberList.Add(ui);
            }
        }
        // Tells the grid to lay the rows out again, and after the rows are filled the scroll view
        // position is reset.
        m_memberScroll.gameObject.GetComponent<UIGrid>().repositionNow = true;
        for (int i = 0; i < m_memberList.Count; ++i)
        {
            FamilyMemberData data = null;
            if (i < onLineMemberList.Count)
            {
                data = onLineMemberList[i];
            }
            m_memberList[i].SetData(data, i);
        }
        m_memberScroll.ScrollView.ResetPosition();
    }

    /// <summary>
    /// Each row receives the id and decides for itself whether it is the selected one.
    /// </summary>
    public void SetSelectMember(long id)
    {
        for (int i = 0; i < m_memberList.Count; ++i)
        {
            m_memberList[i].SetSelect(id);
        }
    }

    /// <summary>
    /// The marker value null_ is shown as an empty label; any other text is shown as given.
    /// </summary>
    public void SetNotic(string notice)
    {
        if (notice.Equals("null_"))
        {
            m_notice.text = string.Empty;
        }
        else
        {
            m_notice.text = notice;
        }
    }

    /// <summary>
    /// Passed to each row when it is created; forwards the picked member id to the callback.
    /// </summary>
    private void OnSelectMember(long id)
    {
        m_callBack.OnSelectMember(id);
    }

    // msdk 里面的 函数
    public void ShowGroupInfo(bool show,bool isWx)
    {

        // Does nothing if MsdkGroup was not found. Otherwise it shows or hides the group and picks
        // one of two platform texts according to isWx.
        if (m_msdkGroup)
        {
            m_msdkGroup.SetActive(show);
            m_groupPlatForm.text = isWx ? "微 信 群" : "  QQ 群";
        }
    }

    /// <summary>
    /// Sets up the group button from three flags. Not created and leader sets the bind text. Not
    /// created and not leader leaves the label as it was. Created but not joined sets the join
    /// text. Created and joined hides the button for non-leaders and keeps it shown, with its old
    /// label, for the leader. The group name is written in every case.
    /// </summary>
    public void SetGroupInfo(bool isLeader, bool isCreate, bool isAdd, string groupName)
    {
        if (m_groupBtn == null || m_groupBtnLabel == null 
            || m_groupName == null)
        {
            return;
        }


        // 是 是群主  群 存在

        // 是 是群主  侧 不存在
        // 否   群存在  
        // 否   群不存在
        m_groupBtn.SetActive(true);
        if(!isCreate)
        {
            if (isLeader)
            {
                m_groupBtnLabel.text = "绑 定";
            }
            else
            {
            }
        }
        else
        {
            if (!isAdd)
            {
                m_groupBtnLabel.text = "加 群";
            }
            else
            {
                if(!isLeader)
                {
                    m_groupBtn.SetActive(false);
                }
            }
        }
        m_groupName.text = groupName;
    }


    /// <summary>
    /// The label text is set whatever isWX is. Only the value 1 shows the button with the weixin_1
    /// sprite; every other value hides it.
    /// </summary>
    public void SetConveneBtnText(string text,int isWX)
    {
        m_conveneBtnLabel.text = text;
        if(isWX==1)
        {
            m_convenBtnGo.SetActive(true);
            m_convenBtnIcon.spriteName = "weixin_1";
        }
        else
        {
            m_convenBtnGo.SetActive(false);
        }
        
    }


    private void OnSelectStateChange(bool select)
    {
        if (!select)
        {
        }
    }

    /// <summary>
    /// Drops every cached reference and clears m_dic. The object must not be used afterwards,
    /// because the other methods read these fields without checking them.
    /// </summary>
    public void Destory()
    {
        m_ui = null;

        m_badge = null;
        m_familyName = null;
        m_level = null;
        m_id = null;
        m_leaderName = null;
        m_rankAssist = null;
        m_rankkElder = null;
        m_rankElite = null;
        m_notice = null;

        m_onlineNum = null;
        m_memberInfo = null;
        m_elemeltInfo = null;

        m_memberScroll = null;
        m_memberList = null;

        m_modifyNotice = null;
        m_modifyName = null;
        m_badgeBtn = null;

        if (m_dic != null)
        {
            m_dic.Clear();
            m_dic = null;
        }

        m_shopLevel = null;
        m_mainLevel = null;
        m_coin = null;
        m_money = null;
        m_hufu = null;
        m_cost = null;
        m_bonus = null;

        m_limitLev = null;

        if (m_memberScroll != null)
        {
            m_memberScroll.destroy();
        }
        m_data = null;
        m_limitSettingBtn = null;
    }
}
