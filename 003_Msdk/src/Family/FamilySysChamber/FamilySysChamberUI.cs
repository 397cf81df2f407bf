/*
 * Drives the family chamber screen. It binds the back button, five tab toggles and two currency
 * labels found under the root GameObject, and forwards tab and back clicks to an IFamilySysChamber
 * callback. Data goes down to sub-panels the caller hands in: family info, member list, gift list,
 * activity list, modify dialog and function buttons. Red dots are set in two passes.
 * ShowActivePoint and ShowRewardPoint set each list entry's dot and accumulate m_isActivePoint and
 * m_isWelfPoint. setPoint then copies those flags and the static m_isUpBulidingPoint onto the tab
 * dots. Destroy removes the root and asks each held sub-panel to release itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Family.FamilySysChamber
{
    public class FamilySysChamberUI
    {
        public const string m_path = "FamilySys/FamilySysChamber/FamilySysChamber";
        public const string m_familyInfoStr = "FamilySys/FamilyListSys/FamilyInfo";
        public const string m_familyinfoSt = "FamilyInfo";
        public const string m_memberInfoStr = "FamilySys/FamilySysChamber/MemberInfoMain";
        public const string m_appliesInfoStr = "AppliesInfo";
        public const string m_giftInfoStr = "FamilySys/FamilySysChamber/GiftInfoMain";
        public const string m_acitivtyInfoStr = "FamilySys/FamilySysChamber/ActivityInfo";
        public const string m_modifyNameStr = "FamilySys/FamilySysChamber/ModifyUI_Name";
        public const string m_modifyNoriceStr = "FamilySys/FamilySysChamber/ModifyUI_Notice";
        public const string m_limitStr = "FamilySys/FamilySysChamber/LevLimitUI";

        /// <summary>
        /// Child names of the tab toggles under m_ui. They are also the keys of m_typeDic, so the
        /// scene objects must carry exactly these names.
        /// </summary>
        private const string m_toggleFamilyStr = "Toggle_Family";
        private const string m_toggleMemberStr = "Toggle_Member";
        private const string m_toggleGiftStr = "Toggle_Gift";
        private const string m_toggleActivityStr = "Toggle_Activity";
        private const string m_toggleUpLevelStr = "Toggle_UpLevel";
        /// <summary>
        /// Name of the red-dot child looked up inside each tab toggle, so every tab's dot shares
        /// this one name.
        /// </summary>
        private const string m_pointStr = "Sprite_Point";

        const string m_backBtnStr = "Button_Back";

        const string m_toolBarHuFuStr = "ToolBar_HuFu";
        const string m_toolBarHuFuLabelStr = "Label_HuFu";

        const string m_toolBarFamilyCoinStr = "ToolBar_FamilyCoin";
        const string m_toolBarFamilyCoinLabelStr = "Label_FamilyCoin";

        /// <summary>
        /// Maps a toggle's GameObject name to its function type. The click handlers look up go.name
        /// here, so a toggle whose name is not a key makes the lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, FalimyChamberFuncType> m_typeDic;

        private GameObject m_ui;

        private FamilySysChamberFamilyInfo m_familyInfo;
        private FamilySysChamberMemberInfoUI m_memberInfo;
        private FamilyGiftListUI m_giftInfo;
        private FamilyActivityListUI m_activityInfo;
        private FamilySysChamberAppliesUI m_appliesInfo;
        private FamilyChamberFuncBtns m_btns;
        private FamilySysModifyUI m_modifyUI;
        /// <summary>
        /// Tab toggles keyed by integer: 0 family, 1 member, 2 gift, 3 activity, 4 upgrade.
        /// SetUIToggle compares each key with (int)type, so each key must equal the integer value
        /// of its FalimyChamberFuncType member.
        /// </summary>
        private Dictionary<int,ToogleInfo> m_togglDic;

        private IFamilySysChamber m_callBack;

        private GameObject m_memberPoint;
        private GameObject m_activePoint;
        private GameObject m_welfPoint;
        private GameObject m_upLevelPoint;

        /// <summary>
        /// Accumulators that ShowActivePoint and ShowRewardPoint fill and setPoint reads.
        /// </summary>
        private bool m_isActivePoint;
        private bool m_isWelfPoint;

        /// <summary>
        /// Static, so every instance shares it and it can be set without one. setPoint mirrors it
        /// onto the upgrade tab dot.
        /// </summary>
        public static bool m_isUpBulidingPoint = false;

        public LimitLevPanel m_limitUI;

        UILabel m_HuFuCount;
        UILabel m_FamilyCoinCount;

        /// <summary>
        /// Sub-panels are stored, not created here. The toggles, red dots and currency labels are
        /// found by child name under ui.
        /// </summary>
        public FamilySysChamberUI(GameObject ui, IFamilySysChamber callBack,Func<bool> swearing,
                        FamilySysChamberMemberInfoUI memberInfo, FamilyGiftListUI giftInfo, FamilyActivityListUI activityInfo,
                        FamilySysModifyUI modifyUI, FamilySysChamberFamilyInfo familyInfo,FamilyChamberFuncBtns btns)
        {
            m_typeDic = new Dictionary<string, FalimyChamberFuncType>()
        {
            { m_toggleFamilyStr,FalimyChamberFuncType.FamilyInfo},
            { m_toggleMemberStr, FalimyChamberFuncType.MemberInfo},
            { m_toggleGiftStr,FalimyChamberFuncType.GiftInfo},
            { m_toggleActivityStr,FalimyChamberFuncType.ActivityInfo},
            { m_toggleUpLevelStr,FalimyChamberFuncType.UpLevel},
        };

            m_callBack = callBack;
            m_ui = ui;
            m_memberInfo = memberInfo;
            m_giftInfo = giftInfo;
            m_activityInfo = activityInfo;
            m_modifyUI = modifyUI;
            m_familyInfo = familyInfo;
            m_btns = btns;

            GameObject back = TGCommonFunc.GetGameObjectByName(m_ui, m_backBtnStr);
            // The back button's only action is to notify the callback.
            TGCommonFunc.AddBtnMsg(back, (go) =>
           {
               m_callBack.ExitFamilyChamberSys();
           });

            m_togglDic = new Dictionary<int, ToogleInfo>();

            // Toggles are added in the key order 0, 2, 3, 1, 4. SetUIToggle visits every entry, so
            // insertion order has no effect.
            GameObject toggle = TGCommonFunc.GetGameObjectByName(m_ui, m_toggleFamilyStr);
            m_togglDic.Add(0, new ToogleInfo(toggle, (go) =>
            {
                m_callBack.OnSelectUIType(m_typeDic[go.name]);
            }));

            toggle = TGCommonFunc.GetGameObjectByName(m_ui, m_toggleGiftStr);
            m_togglDic.Add(2, new ToogleInfo(toggle, (go) =>
            {
                m_callBack.OnSelectUIType(m_typeDic[go.name]);
            }));
            // Each tab's red dot is a child of its toggle. The family tab is the only one that
            // gets no dot.
            m_welfPoint = TGCommonFunc.GetGameObjectByName(toggle, m_pointStr);

            toggle = TGCommonFunc.GetGameObjectByName(m_ui, m_toggleActivityStr);
            m_togglDic.Add(3, new ToogleInfo(toggle, (go) =>
            {
                m_callBack.OnSelectUIType(m_typeDic[go.name]);
            }));
            m_activePoint = TGCommonFunc.GetGameObjectByName(toggle, m_pointStr);

            toggle = TGCommonFunc.GetGameObjectByName(m_ui, m_toggleMemberStr);
            m_togglDic.Add(1, new ToogleInfo(toggle, (go) =>
            {
                m_callBack.OnSelectUIType(m_typeDic[go.name]);
            }));
            m_memberPoint = TGCommonFunc.GetGameObjectByName(toggle, m_pointStr);


            toggle = TGCommonFunc.GetGameObjectByName(m_ui, m_toggleUpLevelStr);
            m_togglDic.Add(4, new ToogleInfo(toggle, (go) =>
            {
                m_callBack.OnSelectUIType(m_typeDic[go.name]);
            }));
            m_upLevelPoint = TGCommonFunc.GetGameObjectByName(toggle, m_pointStr);
            
            // Currency labels sit inside their toolbar objects and are found there by child name.
            GameObject family = TGCommonFunc.GetGameObjectByName(m_ui, m_toolBarFamilyCoinStr);
            m_FamilyCoinCount = TGCommonFunc.GetComponentByName<UILabel>(family, m_toolBarFamilyCoinLabelStr);           

            GameObject hufu = TGCommonFunc.GetGameObjectByName(m_ui, m_toolBarHuFuStr);
            m_HuFuCount = TGCommonFunc.GetComponentByName<UILabel>(hufu, m_toolBarHuFuLabelStr);
        }

        /// <summary>
        /// Destroys the root GameObject first, then releases the sub-panels through DestroyQuote.
        /// </summary>
        public void Destroy()
        {
            if (m_ui != null)
            {
                UnityEngine.Object.Destroy(m_ui);
                m_ui = null;
            }

            DestroyQuote();
        }

        /// <summary>
        /// Calls Destory on each non-null sub-panel. It then clears and drops the toggle table, the
        /// callback and the dot references, and the limit panel is released and nulled.
        /// </summary>
        private void DestroyQuote()
        {
            if (m_familyInfo != null)
            {
                m_familyInfo.Destory();
            }

            if (m_memberInfo != null)
            {
                m_memberInfo.Destory();
            }

            if (m_giftInfo != null)
            {
                m_giftInfo.Destory();
            }

            if (m_activityInfo != null)
            {
                m_activityInfo.Destory();
            }

            if(m_appliesInfo!=null)
            {
                m_appliesInfo.Destory();
            }

            if (m_btns != null)
            {
                m_btns.Destory();
            }

            if (m_modifyUI != null)
            {
                m_modifyUI.Destory();
            }

            if (m_togglDic != null)
            {
                m_togglDic.Clear();
                m_togglDic = null;
            }


            m_callBack = null;
            m_memberPoint = null;
            m_activePoint = null;
            m_welfPoint = null;
            if (m_limitUI != null)
            {
                m_limitUI.Destory();
                m_limitUI = null;
            }
        }

        public void SetFamilyInfo(FamilyInfoData infoData)
        {
            m_familyInfo.SetData(infoData);
        }

        public void SetMemberInfo(int curCount, int count, int onLineCount)
        {
            m_memberInfo.SetCountInfo(curCount, count, onLineCount);
        }

        /// <summary>
        /// The onLine flag picks the target: true sorts the family-info panel's list, false sorts
        /// the member panel's list.
        /// </summary>
        public void SetFamilySortInfo(FamilySysChamberFamilyInfo.FamilyInfoSortType type, bool increase,bool onLine)
        {
            if(onLine)
            {
                m_familyInfo.SetSortInfo(type, increase);
            }
            else
            {
                m_memberInfo.SetSrotInfo(type, increase);
            }
        }

        public void SetNotic(string notice)
        {
            m_familyInfo.SetNotic(notice);
        }

        public void SetModifyUIActive(bool active, int type)
        {
            m_modifyUI.SetActive(active, type);
        }

        /// <summary>
        /// A null or empty list returns early, so whichever list is already showing keeps its old
        /// rows. onLine true fills the family-info panel's online list; false fills the member
        /// panel.
        /// </summary>
        public void SetFamilyMembersList(List<FamilyMemberData> members, bool onLine)
        {
            if (members == null || members.Count == 0)
            {
                return;
            }

            if(onLine)
            {
                m_familyInfo.SetOnLineList(members);
            }
            else
            {
                m_memberInfo.SetMemberList(members);
            }
            
        }

        /// <summary>
        /// An empty log first shows the no-events tip and is then still passed to SetEventsList.
        /// </summary>
        public void SetFamilyEvtList(List<string> logList)
        {
            if (logList.Count <= 0)
            {
                ShowFamilyEvtListTips();
            }
            m_memberInfo.SetEventsList(logList);
        }

        public void ShowFamilyEvtListTips()
        {
            m_memberInfo.ShowFamilyEventTips();
        }

        public void ShowGroupInfo(bool show,bool isWX)
        {
            m_familyInfo.ShowGroupInfo(show, isWX);
        }

        /// <summary>
        /// This is the only forwarder in the class that checks the family-info panel for null
        /// before calling it.
        /// </summary>
        public void SetGroupInfo(bool isLeader, bool isCreate, bool isAdd, string groupName)
        {
            if(m_familyInfo != null)
            {
                m_familyInfo.SetGroupInfo(isLeader, isCreate, isAdd, groupName);
            }
        }

        public void SetConveneBtnText(string text,int isWX)
        {
             m_familyInfo.SetConveneBtnText(text,isWX);
        }

        /// <summary>
        /// The member panel's dot is cleared first. If no rank-limit row exists for the player's
        /// rank, that dot stays off and m_memberPoint keeps its previous state. Both dots follow
        /// active only when family data is loaded and the rank's m_handleApply flag is set.
        /// Otherwise both are forced off.
        /// </summary>
        public void ShowRedPoint(bool active)
        {
            m_memberInfo.ShowRedPoint(false);

            int rank = GameClient.game_client_.family_player_.rank_;

            FamilySysRankLimitData rankLimit = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(rank);

            if(rankLimit == null)
            {
                return;
            }
            
            if (GameClient.game_client_.family_data_ != null && rankLimit.m_handleApply)
            {
                m_memberPoint.SetActive(active);
                m_memberInfo.ShowRedPoint(active);
            }
            else
            {
                m_memberPoint.SetActive(false);
                m_memberInfo.ShowRedPoint(false);
            }
        }

        /// <summary>
        /// The flag is reset first because each of the four checks only ever sets it to true. The
        /// result is therefore true if any activity entry got a dot. Call setPoint afterwards to
        /// show the result on the tab.
        /// </summary>
        public bool ShowActivePoint()
        {
            m_isActivePoint = false;
            FetePoint();
            ShowFamilyActivePoint();
            ShowSlotsPoint();
            ShowSouthPoint();
            return m_isActivePoint;
        }

        /// <summary>
        /// Same pattern as ShowActivePoint for the gift list: reset, three checks that can only
        /// raise the flag, then return it.
        /// </summary>
        public bool ShowRewardPoint()
        {
            m_isWelfPoint = false;
            ShowSalaryPoint();
            ShowShopPoint();
            ShowDonatePoint();
            return m_isWelfPoint;
        }

        void ShowSouthPoint()
        {
            bool b = BarbarianbreakoutSys.CheckRodPoint();
            m_activityInfo.ShowRedPoint(b, FamilyFuncType.South);

            if (b)
            {
                m_isActivePoint = true;
            }
        }

        /// <summary>
        /// With no prayer data the method returns without touching the fete entry's dot, which
        /// keeps its previous state.
        /// </summary>
        void FetePoint()
        {
            GameClient.FamilyPray_Active fah = GameClient.game_client_.family_pray_;

            if(fah == null)
            {
                return;
            }

            FamilyFeteSysData feteSysData = new FamilyFeteSysData(fah);
            m_activityInfo.ShowRedPoint(feteSysData.m_canFete, FamilyFuncType.FeteSys);

            if(feteSysData.m_canFete)
            {
                m_isActivePoint = true;
            }
        }

        /// <summary>
        /// The robber entry needs its activity open and a positive remaining count. For example,
        /// m_guid_count 5 and m_player_count 3 give 2, so the dot shows; equal counts give 0 and
        /// hide it. Each entry only raises the shared flag, never lowers it.
        /// </summary>
        void ShowFamilyActivePoint()
        {            
            bool open1 = (GameClient.game_client_.GetFamilyActiveOpen(2) == 1) && (RobberCoutdate.GetInstance().m_guid_count - RobberCoutdate.GetInstance().m_player_count) > 0;
            bool open2 = GameClient.game_client_.GetFamilyActiveOpen((int)GameClient.FamilyActivityType.BLESS) == 1;

            m_activityInfo.ShowRedPoint(open1, FamilyFuncType.GodRobber);
            m_activityInfo.ShowRedPoint(open2, FamilyFuncType.GodBless);

            if (open1)
            {
                m_isActivePoint = open1;
            }

            if (open2)
            {
                m_isActivePoint = open2;
            }
        }

        /// <summary>
        /// When the slots system is open, remaining plays are the maximum for the family tree
        /// building's level minus the plays already used. A maximum of 3 with 1 used leaves 2, so
        /// the dot shows. If family_active_ is null, the method returns before updating the Slots
        /// entry.
        /// </summary>
        void ShowSlotsPoint()
        {
            bool open = false;
            bool bres = PubMethod.CheckSysOpen(GameClient.ELimitSystemType.ELST_FAMILY_SLOTS, true);

            if (bres)
            {
                int count = 0;
                int goldCount = 0;

                GameClient.game_client_.getSlotNum(ref count, ref goldCount);

                int countMax = 0;
                int goldMax = 0;

                if (GameClient.game_client_.family_active_ == null)
                {
                    return;
                }

                int lev = GameClient.game_client_.family_active_.GetBuildLev(GameClient.SFamily_Active.Family_Build_Def.FAMILY_TREE_ID);
                GameClient.game_client_.getSlotMaxNum(lev, ref countMax, ref goldMax);

                // Both maxima are turned into remaining counts; only countMax decides the dot.
                countMax -= count;
                goldMax -= goldCount;

                open = countMax > 0;
            }


            m_activityInfo.ShowRedPoint(open, FamilyFuncType.Slots);

            if (open)
            {
                m_isActivePoint = open;
            }
        }

        /// <summary>
        /// The shop counts as open once the family level reaches the table's m_limitLevel. Only
        /// then is the shop red-tip check made, so below that level the dot stays off. Missing
        /// table data or missing family data returns without updating the Shop entry.
        /// </summary>
        void ShowShopPoint()
        {
            bool state = false;
            bool open = false;
            FamilyLevelUpData data = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>().GetFamilyLevelUpData(FamilyFuncType.Shop);

            if (data == null || GameClient.game_client_.family_data_ == null)
            {
                return;
            }

            if (GameClient.game_client_.family_data_.lev_ >= data.m_limitLevel)
            {
                open = true;
                state = ShopSys.CheckShopRedTips(6);
            }


            if (state)
            {
                m_isWelfPoint = true;
            }

            m_giftInfo.ShowItemPoint(state, FamilyGiftType.Shop,open);
        }

        /// <summary>
        /// The donate state comes entirely from a fresh FamilyDonateData, and its entry is always
        /// shown with open set to false.
        /// </summary>
        void ShowDonatePoint()
        {
            FamilyDonateData data = new FamilyDonateData();
            m_giftInfo.ShowItemPoint(data.isDonate, FamilyGiftType.Donate,false);

            if (data.isDonate)
            {
                m_isWelfPoint = true;
            }
        }

        /// <summary>
        /// Any salary above zero lights the salary entry. With no player activity data the method
        /// returns before updating that entry.
        /// </summary>
        void ShowSalaryPoint()
        {
            bool state = false;

            if(GameClient.game_client_.family_player_active_ == null)
            {
                return;
            }

            if (GameClient.game_client_.family_player_active_.salary_ > 0)
            {
                state = true;
                m_isWelfPoint = true;
            }
            m_giftInfo.ShowItemPoint(state, FamilyGiftType.Salary,false);
        }

        /// <summary>
        /// Copies the flags computed by ShowActivePoint and ShowRewardPoint onto the tab dots, so
        /// call it after both. The upgrade dot comes from the static flag.
        /// </summary>
        public void setPoint()
        {
            m_activePoint.SetActive(m_isActivePoint);
            m_welfPoint.SetActive(m_isWelfPoint);
            m_upLevelPoint.SetActive(m_isUpBulidingPoint);
        }
        /// <summary>
        /// Shows the select sprite on the toggle whose key equals the type's integer and the
        /// unselect sprite on all the others. It then shows only the matching content panel.
        /// UpLevel has no panel here, so selecting it hides all four.
        /// </summary>
        public void SetUIToggle(FalimyChamberFuncType type)
        {
            foreach (var itor in m_togglDic)
            {
                itor.Value.m_select.SetActive(itor.Key == (int)type);
                itor.Value.m_unSelect.SetActive(!(itor.Key == (int)type));
            }

            m_familyInfo.SetActive(type == FalimyChamberFuncType.FamilyInfo);
            m_memberInfo.SetActive(type == FalimyChamberFuncType.MemberInfo);
            m_giftInfo.SetActive(type == FalimyChamberFuncType.GiftInfo);
            m_activityInfo.SetActive(type == FalimyChamberFuncType.ActivityInfo);
        }

        /// <summary>
        /// Only FamilyInfo and MemberInfo are handled; any other type does nothing. Both branches
        /// re-apply the member panel's current isApply state after switching panels.
        /// </summary>
        public void SetSelectMember(FalimyChamberFuncType type, long id)
        {
            if (type == FalimyChamberFuncType.FamilyInfo)
            {
                m_familyInfo.SetSelectMember(id);
                m_familyInfo.SetActive(true);
                m_memberInfo.SetActive(false);
                m_memberInfo.SetAppliesList(m_memberInfo.isApply);
            }
            else if (type == FalimyChamberFuncType.MemberInfo)
            {
                m_memberInfo.SetSelectMember(id);
                m_familyInfo.SetActive(false);
                m_memberInfo.SetActive(true);
                m_memberInfo.SetAppliesList(m_memberInfo.isApply);
            }
        }

        /// <summary>
        /// Always switches to the member panel. members defaults to null and is passed through
        /// unchanged.
        /// </summary>
        public void SetFamilyAppliesUIActive(bool active,List<FamilyMemberData> members = null)
        {
            m_familyInfo.SetActive(false);
            m_memberInfo.SetActive(true);
            m_memberInfo.SetAppliesList(active, members);
        }

        public void SetSearchInputState(bool search)
        {
            m_memberInfo.SetInputInfo(string.Empty, search);
        }

        public void SetShowBtns(List<int> funcList, List<int> memberList, string time,string state, int head,long playerID,int lev,int vipLev)
        {
            m_btns.SetShowBtns(funcList, memberList,time,state,head,playerID,lev,vipLev);
        }

        public void SetBtnsUIActive(bool active)
        {
            m_btns.SetActive(active);
        }

        public void ShowBtns()
        {
            m_btns.ShowBtns();
        }

        /// <summary>
        /// UILabel is a Unity object, so these checks also skip labels that have been destroyed.
        /// Values use default double formatting, so 1500 shows as "1500".
        /// </summary>
        public void RefreshMoney(double FamilyCoin,double HuFu)
        {
            if (m_HuFuCount)
            {
                m_HuFuCount.text = HuFu.ToString();
            }

            if (m_FamilyCoinCount)
            {
                m_FamilyCoinCount.text = FamilyCoin.ToString();
            }         
        }

        #region 监听回调
        void OnShowChangeBadgeUI()
        {

        }

        void OnChangeNotice(string notic)
        {
        }

        void OnSelectUIType()
        {

        }

        void OnOutOfFamily()
        {

        }

        void OnShowAppliesListUI()
        {

        }

        void OnSearchFamily(string input)
        {

        }

        void OnCancelInput()
        {
            
        }

        void OnChatWithPlayer(int playerID)
        {
        }

        void OnAppointPlayer(int playerID)
        {
            
        }

        void OnAddFriend(int playerID)
        {
            
        }

        void OnKickOutFamily(int player)
        {

        }

        void OnDemotion()
        {

        }

        #endregion

    }
}
