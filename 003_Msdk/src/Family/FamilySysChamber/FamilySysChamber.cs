/*
 * Runs the family chamber screen as a lazily created singleton. EnterSys loads nine UI prefabs
 * asynchronously, and BundleCall assembles them into a FamilySysChamberUI and then sends text
 * commands through EldaRaCore.HandleGMCmd to request members, join applications, family info and
 * active data. Server replies arrive as FromServer events in HandleMessage, which looks up the
 * command name in the map built by RegisterHandler and dispatches to a handle* method. That method
 * refreshes the cached member, applicant or log list and pushes the result to m_ui. The UI calls
 * back through the explicit IFamilySysChamber methods and through the per-member button delegates
 * handed over at entry. Most handlers touch m_ui, so they expect EnterSys to have built it, and
 * ExitSys unregisters, destroys the UI and releases the bundles again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using Protocol;
using EVDEFEN.Data;

namespace Family.FamilySysChamber
{
    /// <summary>
    /// Serves as both the server-event handler and the callback target of the chamber UI. A single
    /// instance, reached through Getinstance, carries all list state from one opening of the screen
    /// to the next.
    /// </summary>
    public class FamilySysChamber : IEventHandler, IFamilySysChamber
    {
        /// <summary>
        /// Set by GiftBtnHandle. OnLevelLoaded reads it after a level load and runs the guide
        /// callback only when it is non-empty; nothing in this class clears it again.
        /// </summary>
        public static string m_npcName = string.Empty;

        /// <summary>
        /// Page size for the member list. Both GetMemberDataList and OnForwardFresh divide by it.
        /// </summary>
        private const int m_limitCount = 20;
        /// <summary>
        /// Backing field for Getinstance. EnterSys registers this reference, not `this`, as the
        /// event handler.
        /// </summary>
        private static FamilySysChamber m_instance = null;
        /// <summary>
        /// Null until BundleCall finishes building it, and reset to null by HideUI.
        /// CheckShowRedPoint and RefreshMoney test for null, but most server handlers call into it
        /// directly.
        /// </summary>
        private FamilySysChamberUI m_ui;
        /// <summary>
        /// The full member list, rebuilt and sorted by each successful members response. Paging,
        /// search, rank counting and GetMemberData all read from it.
        /// </summary>
        private List<FamilyMemberData> m_memberDataList;
        /// <summary>
        /// Pending join applications from the last applies response. Accept and reject replies
        /// remove entries from it, and a non-empty list turns the red point on.
        /// </summary>
        private List<FamilyMemberData> m_familyAppliesDataList;
        /// <summary>
        /// Last info snapshot built by SetFamilyInfo. BundleCall hands it to a freshly built info
        /// panel so that panel shows data before the next info reply arrives.
        /// </summary>
        private FamilyInfoData m_FamiyInfoData;
        /// <summary>
        /// Formatted log lines, each a date prefix followed by the filled-in template. It is
        /// replaced only when a log reply carries at least one entry.
        /// </summary>
        private List<string> m_logList;
        /// <summary>
        /// Current tab. The FamilyInfo tab lists only online members, and every other tab lists all
        /// members page by page.
        /// </summary>
        private FalimyChamberFuncType m_curType;
        /// <summary>
        /// One-based page index, reset to 1 in BundleCall. OnForwardFresh moves it within the range
        /// 1 to the page count.
        /// </summary>
        private int m_curPage;
        /// <summary>
        /// Remembers whether the pending familyLeaveRequest came from the exit flow or the destroy
        /// flow. handleFamilyLeaveRsp uses it to pick which dialog text to show.
        /// </summary>
        private FamilyHandleType m_handleType;
        /// <summary>
        /// Set by OnShowAppliesListUI so that the next applies reply opens the applies panel;
        /// handleFamilyBrowseMembersRsp clears it again.
        /// </summary>
        private bool m_fresh;
        /// <summary>
        /// Member-list version sent with familyBrowseMembersRequest. It starts at -1 and is updated
        /// from each successful members reply.
        /// </summary>
        private int m_membersVer = -1;
        /// <summary>
        /// Log version sent with familyBrowseLog. It starts at -1 and is replaced by the version in
        /// each successful log reply.
        /// </summary>
        private int m_logVer = -1;
        /// <summary>
        /// Sort direction. OnFamilyInfoSort flips it when the same column is clicked again and sets
        /// it back to true when a different column is chosen.
        /// </summary>
        private bool m_increaseSort = true;
        /// <summary>
        /// Scratch list of sort wrappers. Both sort paths clear it, fill it and sort it, and then
        /// copy the ordered data back into the target list.
        /// </summary>
        private List<FamilySortHelper> m_sortList;
        /// <summary>
        /// Current sort column. It starts at the enum's default value and is changed only by
        /// OnFamilyInfoSort, but it is also reused when each members reply is sorted.
        /// </summary>
        private FamilySysChamberFamilyInfo.FamilyInfoSortType m_familySortType;
        /// <summary>
        /// Maps server command names to handlers. HandleMessage checks each FromServerData.m_cmd
        /// against these keys.
        /// </summary>
        private Dictionary<String, ServerMsgHandlerDelegate> m_msgHandlerDic;
        /// <summary>
        /// Read only through GetSwearingOpen, which the UI receives as a delegate.
        /// </summary>
        private bool m_SwearingOpen;
        /// <summary>
        /// Gate for log replies. BrowsFamilyLog sets it, and handleFamilyBrowseLogRsp ignores
        /// replies while it is false and clears it when done.
        /// </summary>
        private bool m_isSend;
        /// <summary>
        /// Set to true by OnChatWithPlayer just before it opens the player info subsystem.
        /// </summary>
        public bool m_isFrend = false;
        /// <summary>
        /// Combined red-point state recomputed by CheckShowRedPoint and reported through
        /// m_callBtnActive.
        /// </summary>
        public bool m_familyRed = false;
        /// <summary>
        /// Receives the combined red-point flag from CheckShowRedPoint and from a successful leave
        /// reply.
        /// </summary>
        private Action<bool> m_callBtnActive;
        /// <summary>
        /// Guide callback supplied through GetCallBtnActive. GiftBtnHandle does nothing while it is
        /// null.
        /// </summary>
        private Action m_onGuideToLobbyNpc;
        /// <summary>
        /// Pray configuration cached by GetFamilyPrayOpen. When it is null that method loads it by
        /// family level, but only on the branch where no pray is active.
        /// </summary>
        public GameClient.FamilyPrayCell m_paryCell;
        /// <summary>
        /// Read by GetFamilyPrayOpen, where a null list makes the pray check return false.
        /// </summary>
        public List<GameClient.FamilyActiveOrder> m_orderList;
        /// <summary>
        /// The invite currently being answered. It is dequeued by CheckFamilyInvite and read again
        /// inside the dialog callback.
        /// </summary>
        private FamilyInviteDef m_inviter;

        /// <summary>
        /// Runs once through Getinstance. It fills the prefab path list and the building red-point
        /// types, creates the empty lists and builds the handler map.
        /// </summary>
        public FamilySysChamber()
        {
            // Order matters. OverLoadBundle stores the n-th completed load under paths[n], so it
            // relies on load callbacks arriving in request order, and BundleCall looks assets up
            // by these exact strings.
            paths = new List<string> { "FamilySys/FamilySysChamber/FamilySysChamber", "FamilySys/FamilySysChamber/MemberInfoMain",
                "FamilySys/FamilySysChamber/GiftInfoMain","FamilySys/FamilySysChamber/ActivityInfo","FamilySys/FamilySysChamber/ModifyUI_Name",
                "FamilySys/FamilySysChamber/ModifyUI_Notice","FamilySys/FamilyListSys/FamilyInfo","FamilySys/FamilySysChamber/LevLimitUI",
                "FamilySys/FamilySysChamber/FuncGroup"
            };

            // Building functions that buildingRed checks for a possible level-up.
            List<FamilyFuncType> points = new List<FamilyFuncType>()
            {
                FamilyFuncType.GodRobber,
                FamilyFuncType.FeteSys,
                FamilyFuncType.Slots,
                FamilyFuncType.WenDou,
                FamilyFuncType.GetSalary,
                FamilyFuncType.Shop,
            };

            m_redPoints = points;

            m_memberDataList = new List<FamilyMemberData>();
            m_familyAppliesDataList = new List<FamilyMemberData>();
            m_logList = new List<string>();
            m_sortList = new List<FamilySortHelper>();
            // Builds the command map once for the lifetime of the singleton.
            RegisterHandler();
        }
        #region IFamilySysChamber

        void IFamilySysChamber.OnShowChangeBadgeUI()
        {
        }

        /// <summary>
        /// Switches tabs. The building manager UI is shown only for the UpLevel tab, and only the
        /// FamilyInfo and MemberInfo tabs refresh the member list here.
        /// </summary>
        void IFamilySysChamber.OnSelectUIType(FalimyChamberFuncType type)
        {
            m_ui.SetUIToggle(type);
            m_curType = type;
            if (type == FalimyChamberFuncType.UpLevel)
            {
                FamilyBulidMgrSys.GetInstance().ShowUI(true);
            }
            else
            {
                FamilyBulidMgrSys.GetInstance().ShowUI(false);
            }

            if (m_curType == FalimyChamberFuncType.FamilyInfo || m_curType == FalimyChamberFuncType.MemberInfo)
            {
                if (m_curType == FalimyChamberFuncType.FamilyInfo)
                {
                    // Info comes from the client-side family cache. A missing pack, or a family id
                    // of 0 meaning no family, leaves the info panel untouched.
                    SFamily_FamilyInfo_Pack pack = game_client_.family_data_;
                    if (pack != null && pack.family_id_ != 0)
                    {
                        SetFamilyInfo(pack, game_client_.family_active_);
                    }
                }

                // The FamilyInfo tab shows online members only; MemberInfo shows the current page
                // of all members.
                bool onLine = m_curType == FalimyChamberFuncType.FamilyInfo;
                List<FamilyMemberData> memberList = GetMemberDataList(onLine);

                m_ui.SetFamilyMembersList(memberList, onLine);

                // Preselects the first entry of the shown page so the detail area is not empty.
                if (memberList.Count > 0)
                {
                    m_ui.SetSelectMember(m_curType, memberList[0].m_playerID);
                }
            }

        }

        /// <summary>
        /// Three paths. A leader who is the only member gets a destroy confirmation that sends
        /// familyLeaveRequest. A leader with other members gets an information dialog (entry 1) and
        /// no request is sent. Any other member gets an exit confirmation that sends the same
        /// request.
        /// </summary>
        void IFamilySysChamber.OnOutOfFamily()
        {
            bool isChamber = game_client_.family_player_.rank_ == (int)MemberLevel.RankLeader;
            FamilySysLogDataMap logData = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
            if (isChamber)
            {
                // Uses the cached member list, so the count is only as fresh as the last members
                // reply.
                if (m_memberDataList.Count == 1)
                {
                    m_handleType = FamilyHandleType.DestroyFamily;
                    // The reply goes to handleFamilyLeaveRsp, which reads m_handleType to choose
                    // its dialog, so the field is set before the request is sent.
                    FamilySysErrorLogMgr.ShowDialog(m_handleType, logData.GetLogData(m_handleType, 0), (DialogEventType eventType, object o) =>
                    {
                        if (eventType == DialogEventType.RightBtn)
                        {
                            string cmdStr = string.Format("familyLeaveRequest");
                            EldaRaCore.HandleGMCmd(cmdStr);
                        }
                    });
                }
                else
                {
                    // Uses a local type and leaves m_handleType unchanged, because no leave
                    // request follows.
                    FamilyHandleType type = FamilyHandleType.ExitFamily;
                    FamilySysErrorLogMgr.ShowDialog(type, logData.GetLogData(type, 1), null);
                }
            }
            else
            {
                m_handleType = FamilyHandleType.ExitFamily;
                // Only the right button sends the request; closing the dialog any other way leaves
                // the player in the family.
                FamilySysErrorLogMgr.ShowDialog(m_handleType, logData.GetLogData(m_handleType, 0), (DialogEventType evtType, object obj) =>
                {
                    if (evtType == DialogEventType.RightBtn)
                    {
                        string cmdStr = "familyLeaveRequest";
                        EldaRaCore.HandleGMCmd(cmdStr);
                    }
                });
            }
        }

        /// <summary>
        /// Requests the application list and sets m_fresh so that handleFamilyBrowseJoinAppliesRsp
        /// opens the panel. Without cached family data, a flash message is shown and nothing is
        /// sent.
        /// </summary>
        void IFamilySysChamber.OnShowAppliesListUI()
        {
            if (game_client_.family_data_ != null)
            {
                string cmdStr = string.Format("familyBrowseJoinApplies");
                EldaRaCore.HandleGMCmd(cmdStr);
                m_fresh = true;
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("权限不足，无法查看！");
            }
        }

        /// <summary>
        /// Filters the whole cached member list, not just the current page, with string.Contains,
        /// which is ordinal and case-sensitive. An empty input matches every member, and the
        /// results are shown unpaged.
        /// </summary>
        void IFamilySysChamber.OnSearchFamilyMember(string input)
        {
            List<FamilyMemberData> searchListData = new List<FamilyMemberData>();
            for (int i = 0; i < m_memberDataList.Count; i++)
            {
                if (m_memberDataList[i].m_memberName.Contains(input))
                {
                    searchListData.Add(m_memberDataList[i]);
                }
            }
            // With no match, both the configured dialog and a flash message appear, and the
            // previous list stays on screen.
            if (searchListData.Count == 0)
            {
                FamilyHandleType type = FamilyHandleType.FindMemberInfo;
                FamilySysLogDataMap logData = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
                FamilySysErrorLogMgr.ShowDialog(type, logData.GetLogData(type, 0), null);
                PublicDialogSys.GetInstance().ShowFlashDialog("查找的族人不存在！");
                return;
            }

            m_ui.SetFamilyMembersList(searchListData, false);
            m_ui.SetSearchInputState(true);
        }

        /// <summary>
        /// Leaves search mode and redraws the current page for the current tab.
        /// </summary>
        void IFamilySysChamber.OnCancelInput()
        {
            bool onLine = m_curType == FalimyChamberFuncType.FamilyInfo;
            m_ui.SetFamilyMembersList(GetMemberDataList(onLine), false);
            m_ui.SetSearchInputState(false);
        }

        /// <summary>
        /// Builds a LobbyPlayerInfo from the member record and opens the online player info
        /// subsystem through a ChangeSys event. Nothing happens for a null member.
        /// </summary>
        void IFamilySysChamber.OnChatWithPlayer(FamilyMemberData playerData)
        {
            if (playerData != null)
            {
                LobbyPlayerInfo info = new LobbyPlayerInfo();
                // The long player id is cast to int for the lobby info.
                info.m_dbPlayerID = (int)playerData.m_playerID;
                info.m_playerLv = playerData.m_memberLevel;
                info.m_playerName = playerData.m_memberName;
                info.m_vipLevel = playerData.m_vip;
                info.faminlyName = EldaRaCore.GetIntance().family_data_.family_name_;
                // A head id of 0 is replaced with icon 1.
                int head = 1;
                if (playerData.m_head_id != 0)
                {
                    head = playerData.m_head_id;
                }
                info.headIconId = head;
                Getinstance().m_isFrend = true;
                ChangeSysPara systemType = new ChangeSysPara(ESubSys.OnLinePlayerInfo);
                systemType.optionalParam = info;

                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = systemType;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
        }

        /// <summary>
        /// The server reply arrives as handleFamilyAcceptJoinRsp, which removes the applicant from
        /// the local list.
        /// </summary>
        void IFamilySysChamber.OnAcceptJoin(long guid)
        {
            string cmdStr = string.Format("familyAcceptJoin {0}", guid.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        /// <summary>
        /// The server reply arrives as handleFamilyRejectJoinRsp; the applicant is removed only if
        /// the reply reports success.
        /// </summary>
        void IFamilySysChamber.OnRejectJoin(long guid)
        {
            string cmdStr = string.Format("familyRejectJoin {0}", guid.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        void IFamilySysChamber.OnAppointPlayer(int playerID, int rank)
        {

        }

        void IFamilySysChamber.OnAddFriend(int playerID)
        {

        }

        /// <summary>
        /// Sends the dismiss command directly, with no confirmation; DismissGuy is the path that
        /// asks first. A successful reply makes handleFamilyDismissMembersRsp re-request the member
        /// list.
        /// </summary>
        void IFamilySysChamber.OnKickOutFamily(int player)
        {
            string cmdStr = string.Format("familyDismissGuy {0}", player.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        void IFamilySysChamber.OnDemotion()
        {

        }

        /// <summary>
        /// Works out which action buttons the viewer may use on the selected member. The viewer's
        /// own rank selects a rank-limit config row, and each action in that row is checked against
        /// the target. An unknown member or a missing config row leaves only the selection
        /// highlight.
        /// </summary>
        void IFamilySysChamber.OnSelectMember(long playerID)
        {
            m_ui.SetSelectMember(m_curType, playerID);
            FamilyMemberData memberData = GetMemberData(playerID);
            if (memberData == null)
            {
                return;
            }
            List<int> list = new List<int>();
            List<int> appointLevelList = new List<int>();

            int selfRank = game_client_.family_player_.rank_;
            FamilySysRankLimitData rankLimit = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(selfRank);
            if (rankLimit == null)
            {
                return;
            }
            // 点击的是自己
            int ifSelf = (game_client_.family_player_.player_id_ == playerID ? 0 : 1);
            // Action codes passed to the UI are 0 chat, 1 appoint, 2 add friend, 3 transfer and 4
            // kick. ChackFunc adds a code only when the action's id equals ifSelf (0 when clicking
            // yourself, 1 otherwise) and the target's rank lies in [m_fromRank, m_toRank]. For
            // example, a kick entry with id 1 and range 2..4 adds 4 for another member of rank 3.
            ChackFunc(rankLimit.m_chat, ifSelf, memberData, 0, ref list);
            ChackFunc(rankLimit.m_appoint, ifSelf, memberData, 1, ref list);
            ChackFunc(rankLimit.m_addfriend, ifSelf, memberData, 2, ref list);
            ChackFunc(rankLimit.m_kickOut, ifSelf, memberData, 4, ref list);
            ChackFunc(rankLimit.m_trans, ifSelf, memberData, 3, ref list);

            // The offered appoint ranks are every rank between the two bounds, in either order.
            // For example, from 4 and to 2 gives the list 2, 3, 4.
            if (list.Contains(1) && rankLimit.m_appoint.id == 1)
            {
                MemberLevel minLevel = (MemberLevel)((byte)Mathf.Min((int)rankLimit.m_appoint.m_fromRank, (int)rankLimit.m_appoint.m_toRank));
                MemberLevel lastLevel = (MemberLevel)((byte)Mathf.Max((int)rankLimit.m_appoint.m_fromRank, (int)rankLimit.m_appoint.m_toRank));
                for (MemberLevel i = minLevel; i <= lastLevel; ++i)
                {
                    appointLevelList.Add((int)i);
                }
            }
            // Code 5 is always appended, whatever the config allows.
            list.Add(5);
            m_ui.SetShowBtns(list, appointLevelList, memberData.m_enterTime, memberData.m_lastLogin, memberData.m_head_id, playerID, memberData.m_memberLevel, memberData.m_vip);
        }

        /// <summary>
        /// Here forward=true moves to the previous page, stopping at 1, and false moves to the next
        /// page, stopping at the page count. The count is the ceiling of m_memberDataList.Count /
        /// 20, so 45 members give 45/20 = 2 plus 1 for the remainder of 5, which is 3 pages.
        /// </summary>
        void IFamilySysChamber.OnForwardFresh(bool forward)
        {
            if (forward)
            {
                if (m_curPage > 1)
                {
                    m_curPage--;
                }
            }
            else
            {
                int totalPages = m_memberDataList.Count / m_limitCount;
                if (m_memberDataList.Count % m_limitCount > 0)
                {
                    totalPages++;
                }
                if (m_curPage < totalPages)
                {
                    m_curPage++;
                }
            }
            bool onLine = m_curType == FalimyChamberFuncType.FamilyInfo;
            List<FamilyMemberData> memberList = GetMemberDataList(onLine);
            m_ui.SetFamilyMembersList(memberList, onLine);
        }

        /// <summary>
        /// Reapplies the current tab toggle and redraws the current page.
        /// </summary>
        void IFamilySysChamber.OnBrowsMember()
        {
            bool onLine = m_curType == FalimyChamberFuncType.FamilyInfo;
            m_ui.SetUIToggle(m_curType);
            m_ui.SetFamilyMembersList(GetMemberDataList(onLine), false);
        }

        void IFamilySysChamber.ExitFamilyChamberSys()
        { 
            ExitSys();
        }

        /// <summary>
        /// Closes this screen before loading the target level, so its handlers are gone before the
        /// scene changes.
        /// </summary>
        void IFamilySysChamber.LeaveFamily(LevelIdx idx)
        {
            ExitSys();
            ExitToLobby(idx);
        }

        /// <summary>
        /// Closes the chamber before opening the family list in list mode.
        /// </summary>
        void IFamilySysChamber.BrowseFamilyList()
        {
            ExitSys();
            FamilyListSys.GetInstance().SetActive(true, (int)ListShowType.List);
        }

        /// <summary>
        /// Sends the stored log version and a literal 1. m_isSend must be set so that the reply is
        /// accepted.
        /// </summary>
        void IFamilySysChamber.BrowsFamilyLog()
        {
            EldaRaCore.HandleGMCmd("familyBrowseLog " + m_logVer.ToString() + " " + 1);
            m_isSend = true;
        }

        /// <summary>
        /// Sorts one cached list in place by the chosen column. dataType 1 selects members and 2
        /// selects applicants. Clicking the same column again flips the direction, and a new column
        /// starts ascending.
        /// </summary>
        void IFamilySysChamber.OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType type, int dataType)
        {
            if (type == m_familySortType)
            {
                m_increaseSort = !m_increaseSort;
            }
            else
            {
                m_increaseSort = true;
            }
            m_familySortType = type;

            m_sortList.Clear();

            List<FamilyMemberData> listData = null;
            if (dataType == 1)
            {
                listData = m_memberDataList;
            }
            else if (dataType == 2)
            {
                listData = m_familyAppliesDataList;
            }
            // Wraps each record in a FamilySortHelper carrying the key and direction that match
            // the column.
            for (int i = 0; i < listData.Count; ++i)
            {
                FamilyMemberData memberData = listData[i];
                FamilySortHelper tmpData = new FamilySortHelper();
                tmpData.Data = memberData;
                tmpData.IncreasingSort = m_increaseSort;
                tmpData.Reverse = false;

                if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.MemberName)
                {
                    tmpData.SortType = FamilySortType.String;
                    tmpData.SortStr = memberData.m_memberName;
                }
                else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Level)
                {
                    tmpData.SortType = FamilySortType.Int;
                    tmpData.SortInt = memberData.m_memberLevel;
                }
                else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Rank)
                {
                    // Rank sorts use the opposite of the shown direction, so the displayed arrow
                    // and the numeric rank order run opposite to each other.
                    tmpData.IncreasingSort = !m_increaseSort;
                    tmpData.SortType = FamilySortType.Int;
                    tmpData.SortInt = (int)memberData.m_rank;
                }
                else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Histroy)
                {
                    // The Histroy column sorts by the last-login string, while Now sorts by the
                    // integer m_histroy.
                    tmpData.SortType = FamilySortType.String;
                    tmpData.SortStr = memberData.m_lastLogin;
                }
                else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.LastLogin)
                {
                    tmpData.SortType = FamilySortType.Long;
                    tmpData.SortLong = memberData.m_lastLoginTime;
                }
                else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Weekend)
                {
                    tmpData.SortType = FamilySortType.Int;
                    tmpData.SortInt = memberData.m_week;
                }
                else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.ApplyTime)
                {
                    tmpData.SortType = FamilySortType.Long;
                    tmpData.SortLong = memberData.m_joinTime;
                }
                else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Now)
                {
                    tmpData.SortType = FamilySortType.Int;
                    tmpData.SortInt = memberData.m_histroy;
                }
                m_sortList.Add(tmpData);
            }

            // The order comes from FamilySortHelper's own comparison, driven by SortType,
            // IncreasingSort and Reverse.
            m_sortList.Sort();
            // listData refers to the field's own list, so clearing and refilling it reorders the
            // cache itself, and later paging and selection see the sorted order.
            listData.Clear();
            for (int i = 0; i < m_sortList.Count; ++i)
            {
                listData.Add(m_sortList[i].Data as FamilyMemberData);
            }
            bool onLine = m_curType == FalimyChamberFuncType.FamilyInfo;
            // The UI receives the new column and direction before the list is redrawn.
            m_ui.SetFamilySortInfo(m_familySortType, m_increaseSort,onLine);
            if (dataType == 1)
            {
                // Members are redrawn as a page for the current tab; applicants are shown in full
                // in the applies panel.
                m_ui.SetFamilyMembersList(GetMemberDataList(onLine), onLine);
            }
            else if (dataType == 2)
            {
                m_ui.SetFamilyAppliesUIActive(true, listData);
            }
        }

        /// <summary>
        /// The type is passed through unchanged to choose which modify panel opens.
        /// </summary>
        void IFamilySysChamber.OnModify(int type)
        {
            m_ui.SetModifyUIActive(true, type);
        }

        /// <summary>
        /// Passes CheckShowRedPoint as the building manager's callback, so changes there can
        /// refresh the combined red point.
        /// </summary>
        void IFamilySysChamber.ShowMgrUI()
        {
            FamilyBulidMgrSys.GetInstance().Enter(CheckShowRedPoint);
        }

        /// <summary>
        /// Needs the guide callback from GetCallBtnActive, and does nothing without it. Outside the
        /// family level it loads that level and leaves OnLevelLoaded to run the guide. Inside it,
        /// the guide runs at once. The chamber closes in both cases.
        /// </summary>
        void IFamilySysChamber.GiftBtnHandle(FamilyGiftBtnType type, string npcName)
        {
            if (m_onGuideToLobbyNpc == null)
            {
                return;
            }

            m_npcName = npcName;
            if (LobbySceneMgr.m_curIdx != LevelIdx.FAMILY)
            {
                ExitToLobby(LevelIdx.FAMILY);
            }
            else
            {
                m_onGuideToLobbyNpc();
            }
            ExitSys();
        }
        
        void IFamilySysChamber.OnGroupBtn()
        {

        }

        void IFamilySysChamber.OnGroupConveneBtn()
        {
  
        }

        /// <summary>
        /// Shows the loading overlay, opens the warehouse and then closes this screen.
        /// </summary>
        void IFamilySysChamber.AddFamilyCoin()
        {
            LoadingUIMgr.GetInstance().ShowLoading(true, true);
            FamilyWareHouseSys.GetInstance().Enter();
            ExitSys();
        }

        /// <summary>
        /// Takes the same path as AddFamilyCoin.
        /// </summary>
        void IFamilySysChamber.AddHuFuCoin()
        {
            LoadingUIMgr.GetInstance().ShowLoading(true, true);
            FamilyWareHouseSys.GetInstance().Enter();
            ExitSys();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Creates the instance on first call, which is also when the constructor builds the
        /// handler map.
        /// </summary>
        public static FamilySysChamber Getinstance()
        {
            if (m_instance == null)
            {
                m_instance = new FamilySysChamber();
            }
            return m_instance;
        }

        /// <summary>
        /// Entry point of the screen. The event handler is registered only after the open check
        /// passes, so nothing is registered when the system is closed and the method returns early.
        /// time is not read here.
        /// </summary>
        public void EnterSys(double time = 0, FalimyChamberFuncType ChangeType = FalimyChamberFuncType.FamilyInfo)
        {
            // A non-null result from CheckOpen ends the method early, showing the server-close
            // message only when it is non-empty.
            if (NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_FAMILY_CHAMBER) != null)
            {
                string str = PubMethod.IsServerCloseSys(ELimitSystemType.ELST_FAMILY_CHAMBER, false);
                if (str != string.Empty)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(str);
                }
                return;
            }
            // Registers before any request is sent, so replies to the requests sent from
            // BundleCall reach HandleMessage.
            EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(m_instance,
            EventMainType.FromServer, EventMainType.SystemMessageEvent,
            EventMainType.ChangeSys, EventMainType.ResoucesLackSysJumpEvt, EventMainType.MSDKEvent);
            m_curType = ChangeType;
            // Button delegates keyed by FamilyMemberBtnType. They travel as a load parameter to
            // BundleCall, which gives them to FamilyChamberFuncBtns.
            Dictionary<int, FamilyMemberFuncDelegate> dic = new Dictionary<int, FamilyMemberFuncDelegate> 
            { 
                {(int)FamilyMemberBtnType.AddFriend, AddFriend},
                {(int)FamilyMemberBtnType.Appoint, ShowAppointBtns},
                {(int)FamilyMemberBtnType.Chat, ChatWithPlayer},
                {(int)FamilyMemberBtnType.DismissGuy, DismissGuy},
                {(int)FamilyMemberBtnType.FamilyRetire, FamilyRetire},
                 {(int)FamilyMemberBtnType.Team, CheckTeam}
            };
            // Hides the shared top UI; ExitSys shows it again.
            SetCommonSysActive(false);
            // Starts a fresh collection round for OverLoadBundle.
            m_pathObj = new Dictionary<string, UnityEngine.Object>();
            m_loadCount = 0;
            for (int i = 0; i < paths.Count; i++)
            {
                // Every request carries dic and ChangeType, which return as _params in
                // OverLoadBundle.
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, OverLoadBundle, dic, ChangeType);
            }

        }

        /// <summary>
        /// Counts completed loads in this round and also indexes paths when storing each result.
        /// </summary>
        private int m_loadCount;
        private Dictionary<string, UnityEngine.Object> m_pathObj;

        /// <summary>
        /// Stores each loaded object under the next path in order. When the count reaches
        /// paths.Count, it calls BundleCall with the parameters of the last callback. A duplicate
        /// key is not stored again, but the counter still advances.
        /// </summary>
        void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
        {
            if (!m_pathObj.ContainsKey(paths[m_loadCount]))
            {
                m_pathObj.Add(paths[m_loadCount], bundle);
            }

            m_loadCount++;

            if (paths.Count == m_loadCount)
            {
                BundleCall(m_pathObj, _params);
            }
        }

        List<string> paths;
        /// <summary>
        /// Builds the UI only when m_ui is null, which happens after HideUI or on first entry. If
        /// any asset or instance is null the method returns before m_ui is assigned, so no requests
        /// are sent.
        /// </summary>
        private void BundleCall(Dictionary<string, UnityEngine.Object> Dic, params object[] _param)
        {
            Dictionary<int, FamilyMemberFuncDelegate> dic = (Dictionary<int, FamilyMemberFuncDelegate>)_param[0];
            FalimyChamberFuncType type = (FalimyChamberFuncType)_param[1];
            bool _isFinish = true;
            // Checks that every path has an entry before anything is built.
            for (int i = 0; i < paths.Count; i++)
            {
                if (!Dic.ContainsKey(paths[i]))
                {
                    _isFinish = false;
                    break;
                }
            }

            if (!_isFinish)
            {
                return;
            }
            GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();

            if (m_ui == null)
            {
                UnityEngine.Object temp; GameObject tempGameObject;

                // The main prefab is parented to the UI camera, and every later panel is parented
                // to it.
                temp = Dic["FamilySys/FamilySysChamber/FamilySysChamber"];
                if (temp == null)
                {
                    return;
                }
                GameObject ui = UnityEngine.Object.Instantiate(temp) as GameObject;

                if (ui == null || uiCameraGO == null)
                {
                    return;
                }
                PubMethod.DefineChildPosition(ui, uiCameraGO);
                ui.name = temp.name;


                temp = Dic["FamilySys/FamilySysChamber/MemberInfoMain"];
                if (temp == null)
                {
                    return;
                }

                // Each panel is instantiated, parented to the main object, named after its asset
                // and, for most panels, hidden until the UI shows it.
                tempGameObject = UnityEngine.Object.Instantiate(temp) as GameObject;
                if (tempGameObject == null)
                {
                    return;
                }
                PubMethod.DefineChildPosition(tempGameObject, ui);
                tempGameObject.name = temp.name;
                tempGameObject.SetActive(false);
                FamilySysChamberMemberInfoUI memberInfoUI = new FamilySysChamberMemberInfoUI(tempGameObject, this);

                temp = Dic["FamilySys/FamilySysChamber/GiftInfoMain"];
                if (temp == null)
                {
                    return;
                }

                tempGameObject = UnityEngine.Object.Instantiate(temp) as GameObject;
                if (tempGameObject == null)
                {
                    return;
                }
                PubMethod.DefineChildPosition(tempGameObject, ui);
                tempGameObject.name = temp.name;
                tempGameObject.SetActive(false);
                FamilyGiftListUI giftListUI = new FamilyGiftListUI(tempGameObject, this);


                temp = Dic["FamilySys/FamilySysChamber/ActivityInfo"];
                if (temp == null)
                {
                    return;
                }

                tempGameObject = UnityEngine.Object.Instantiate(temp) as GameObject;
                if (tempGameObject == null)
                {
                    return;
                }
                PubMethod.DefineChildPosition(tempGameObject, ui);
                tempGameObject.name = temp.name;

                // The activity panel is the one instantiated panel that is left active.
                FamilyActivityListUI activityListUI = new FamilyActivityListUI(tempGameObject, this);

                temp = Dic["FamilySys/FamilySysChamber/ModifyUI_Name"];
                if (temp == null)
                {
                    return;
                }

                tempGameObject = UnityEngine.Object.Instantiate(temp) as GameObject;
                if (tempGameObject == null)
                {
                    return;
                }
                PubMethod.DefineChildPosition(tempGameObject, ui);
                tempGameObject.name = temp.name;
                tempGameObject.SetActive(false);

                /// 加载修改宣言的UI界面。
                UnityEngine.Object noticeTemp = Dic["FamilySys/FamilySysChamber/ModifyUI_Notice"];;
                if (noticeTemp == null)
                {
                    return;
                }

                // The notice panel is instantiated the same way as the name panel, and both go to
                // one FamilySysModifyUI.
                GameObject noticeGO = UnityEngine.Object.Instantiate(noticeTemp) as GameObject;
                if (noticeGO == null)
                {
                    return;
                }
                PubMethod.DefineChildPosition(noticeGO, ui);
                noticeGO.name = noticeTemp.name;
                noticeGO.SetActive(false);
                FamilySysModifyUI modifyUI = new FamilySysModifyUI(tempGameObject, noticeGO);


                temp = Dic["FamilySys/FamilySysChamber/LevLimitUI"];
                if (temp == null)
                {
                    return;
                }
                // The level-limit asset is handed over uninstantiated, together with the root
                // object.
                LimitLevPanel limitLevPanel = new LimitLevPanel(temp, ui);

                // The info panel is a child found by name in the main prefab, not a separate
                // asset. Its constructor receives the level-limit panel's SetData as a callback.
                GameObject FamilyInfo = TGCommonFunc.GetGameObjectByName(ui, "FamilyInfo");
                FamilySysChamberFamilyInfo familyInfoUI = new FamilySysChamberFamilyInfo(FamilyInfo, this, limitLevPanel.SetData);
                // Fills the new panel from the snapshot kept from an earlier opening, if there is
                // one.
                if (m_FamiyInfoData != null)
                    familyInfoUI.SetData(m_FamiyInfoData);

                temp = Dic["FamilySys/FamilySysChamber/FuncGroup"];
                if (temp == null)
                {
                    return;
                }

                tempGameObject = UnityEngine.Object.Instantiate(temp) as GameObject;
                if (tempGameObject == null)
                {
                    return;
                }
                PubMethod.DefineChildPosition(tempGameObject, ui);
                tempGameObject.name = temp.name;
                tempGameObject.SetActive(false);
                // RankAppoint is the handler called when a rank is chosen from the appoint
                // buttons.
                FamilyChamberFuncBtns funcBtns = new FamilyChamberFuncBtns(tempGameObject, dic, RankAppoint);

                // Only after this assignment do handlers that use m_ui have a UI to work on.
                m_ui = new FamilySysChamberUI(ui, this, GetSwearingOpen, memberInfoUI, giftListUI, activityListUI, modifyUI, familyInfoUI, funcBtns);   
            }
            // The building manager is entered on every opening, including when the UI already
            // existed.
            FamilyBulidMgrSys.GetInstance().Enter(CheckShowRedPoint);
            FamilyBulidMgrSys.GetInstance().SetRedPoint();
            // Every opening starts on the first page.
            m_curPage = 1;

            // Sends the cached version with the member request; the reply arrives as
            // handleFamilyBrowseMembersRsp.
            string cmdStr = string.Format("familyBrowseMembersRequest {0} {1}", game_client_.family_player_.family_id_.ToString(), m_membersVer.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
            cmdStr = string.Format("familyBrowseJoinApplies");
            EldaRaCore.HandleGMCmd(cmdStr);

            // Info is also re-requested after each members reply, so the rank counts follow the
            // member list.
            cmdStr = string.Format("familyFamilyInfoRequest {0}", game_client_.family_player_.family_id_.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);

            EldaRaCore.HandleGMCmd("familyActiveData");
            Debug.Log(game_client_.family_data_.leader_name_ + ":" + game_client_.player_.playerName_);
            // After this, the tab is selected from cached data; the replies to the requests above
            // refresh it later.
            m_ui.ShowGroupInfo(false, false);

            (this as IFamilySysChamber).OnSelectUIType(m_curType);
        }

        /// <summary>
        /// Restores the top UI, unregisters the handler, destroys the UI and the building manager,
        /// resets load state and releases the bundles for every prefab path plus two more paths.
        /// </summary>
        public void ExitSys()
        {
            SetCommonSysActive(true);
            EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, EventMainType.FromServer, EventMainType.SystemMessageEvent,
                EventMainType.ChangeSys, EventMainType.ResoucesLackSysJumpEvt);
            HideUI();
            FamilyBulidMgrSys.GetInstance().Destroy();

            // A later EnterSys starts counting loads from zero again.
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
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilySysChamber/MemberInfo");
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilySysChamber/OnLinePlayerInfo");
        }

        /// <summary>
        /// Destroys the UI and clears resources only when a UI exists. The building UI is hidden in
        /// either case.
        /// </summary>
        public void HideUI()
        {
            if (m_ui != null)
            {
                m_ui.Destroy();
                m_ui = null;
                EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
                LobbySceneMgr.GetInstance().ShowSceneFake(false);
            }
            FamilyBulidMgrSys.GetInstance().ShowUI(false);
        }

        /// <summary>
        /// Each entry unpacks m_paraList by position with direct casts, so a reply whose parameters
        /// differ in count or type throws instead of being ignored.
        /// </summary>
        protected void RegisterHandler()
        {
            m_msgHandlerDic = new Dictionary<String, ServerMsgHandlerDelegate>()
            {
                { "handleFamilyFamilyInfoRsp", serverData =>
                {
                    handleFamilyFamilyInfoRsp((int)serverData.m_paraList[0], (GameClient.SFamily_FamilyInfo_Pack)serverData.m_paraList[1], (GameClient.SFamily_Active)serverData.m_paraList[2]);
                }},

                { "handleFamilyBrowseMembersRsp", serverData =>
                {
                    handleFamilyBrowseMembersRsp((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (List<GameClient.SFamilyPlayer_Pack>)serverData.m_paraList[2]);
                }},

                { "handleFamilyBrowseJoinAppliesRsp", serverData =>
                {
                    handleFamilyBrowseJoinAppliesRsp((int)serverData.m_paraList[0], (List<GameClient.SFamilyPlayer_Pack>)serverData.m_paraList[1]);
                } },

                { "handleFamilyLeaveRsp", serverData =>
                {
                    handleFamilyLeaveRsp((int)serverData.m_paraList[0]);
                }},

                 { "handleFamilyAcceptJoinRsp", serverData =>
                {
                    handleFamilyAcceptJoinRsp((int)serverData.m_paraList[0], (long)serverData.m_paraList[1], (long)serverData.m_paraList[2]);
                }},

                 { "handleFamilyPlayerInfoRsp", serverData =>
                {
                    handleFamilyPlayerInfoRsp((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (GameClient.SFamilyPlayer_Pack)serverData.m_paraList[2], (GameClient.SFamilyPlayer_Active)serverData.m_paraList[3]);
                }},

                { "handleFamilyMemberRankAppointRsp", serverData =>
                {
                    handleFamilyMemberRankAppointRsp((int)serverData.m_paraList[0]);
                }},

                { "handleFamilyDismissMembersRsp", serverData =>
                {
                    handleFamilyDismissMembersRsp((int)serverData.m_paraList[0], (List<long>)serverData.m_paraList[1]);
                }},

                { "handleFamilyLeaderChangeRsp", serverData =>
                {
                     handleFamilyLeaderChangeRsp((int)serverData.m_paraList[0], (long)serverData.m_paraList[1], (long)serverData.m_paraList[2]);
                }},

                { "handleFamilySetIconRsp", serverData =>
                {
                    handleFamilySetIconRsp((int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);
                }},

                { "HandleAddApplyInfoCmd", serverData =>
                {
                    // No parameters are read; the handler only shows the sent message and hides
                    // the buttons.
                    HandleAddApplyInfoMsg();
                }},

                { "handleFamilySetNoticeRsp", serverData =>
                {
                    handleFamilySetNoticeRsp((int)serverData.m_paraList[0]);
                }},

                { "handleFamilyRejectJoinRsp", serverData =>
                {
                    handleFamilyRejectJoinRsp((int)serverData.m_paraList[0], (long)serverData.m_paraList[1]);
                }},

                { "handleFamilyBrowseLogRsp", serverData =>
                {
                    handleFamilyBrowseLogRsp((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (List<GameClient.SFamily_Log_Pack>)serverData.m_paraList[2]);
                }},

                { "handleFamilySetNameRsp", serverData =>
                {
                    handleFamilySetNameRsp((int)serverData.m_paraList[0]);
                }},

                { "handleFamilyRetireRsp", serverData =>
                {
                    handleFamilyRetireRsp((int)serverData.m_paraList[0]);
                }}
            };
        }

        /// <summary>
        /// Stores the red-point callback and the guide callback. GiftBtnHandle needs the guide
        /// callback to be set.
        /// </summary>
        public void GetCallBtnActive(Action<bool> call, Action guideCall)
        {
            m_callBtnActive = call;
            m_onGuideToLobbyNpc = guideCall;
        }
        
        /// <summary>
        /// Recomputes the combined red point. It starts false and becomes true for pending
        /// applicants, an activity point or a reward point, but having no family forces it to
        /// false. Without a UI it returns after the reset and neither updates the UI nor calls the
        /// callback.
        /// </summary>
        public void CheckShowRedPoint()
        {
            m_familyRed = false;
            if(m_ui == null)
            {
                return;
            }
            if (m_familyAppliesDataList.Count > 0)
            {
                m_familyRed = true;            
            }

            if (m_ui.ShowActivePoint())
            {
                m_familyRed = true;               
            }

            if (m_ui.ShowRewardPoint())
            {
                m_familyRed = true;                
            }

            if (game_client_.family_data_ == null || game_client_.family_data_.family_id_ == 0)
            {
                m_familyRed = false;
            }
            
            m_ui.setPoint();

            if (m_callBtnActive != null)
            {
                m_callBtnActive(m_familyRed);
            }

        }

        /// <summary>
        /// Reports true when the centre building can level up or when any function in m_redPoints
        /// can be upgraded.
        /// </summary>
        private bool buildingRed()
        {
            bool showBulidingRedPoint = false;
            FamilyBulidMgrData data = new FamilyBulidMgrData(FamilyFuncType.Chamber, FamilyGiftType.MaxType, SFamily_Active.Family_Build_Def.FBD_BUILD_CENTER);
            showBulidingRedPoint = data.m_canLevelUp;

            {
                for (int i = 0; i < m_redPoints.Count; ++i)
                {
                    WorkShopItemData item = new WorkShopItemData(m_redPoints[i]);
                    if (item.m_isUpLev)
                    {
                        showBulidingRedPoint = true;
                    }
                }
            }
            
            return showBulidingRedPoint;
        }

        /// <summary>
        /// Fills the ref outputs for a donate purchase and leaves all three untouched when active
        /// is null. maxTime changes only when the VIP lookup is non-zero, so the caller's value
        /// stays otherwise. cost is the price of the next purchase: with donate_times_ = 2 it asks
        /// for purchase 3.
        /// </summary>
        public static void GetDonateInfo(SFamilyPlayer_Active active, EVipFuncType type, EBuyCurrencyType curType, ref int time, ref int maxTime, ref int cost)
        {
            if (active == null)
            {
                return;
            }
            time = active.donate_times_;
            int vipNum = game_client_.getVipFuncNum(game_client_.player_.player_vip_level_, (int)type);
            if (vipNum != 0)
            {
                maxTime = vipNum;
            }
            byte itemCount = 0;
            cost = game_client_.getPlayerBuyCurrencyCost((int)curType, time + 1, 0, ref itemCount);
        }

        /// <summary>
        /// Wraps the flag in a ShowTopUI common event so the shared top bar shows or hides.
        /// </summary>
        private void SetCommonSysActive(bool active)
        {
            CommonEventData evt = new CommonEventData();
            evt.m_evtType = CommonEventType.ShowTopUI;
            evt.m_evtParaList = new List<object>();
            evt.m_evtParaList.Add(active);

            GameEvent gameEvt = new GameEvent();
            gameEvt.EvtType = EventMainType.CommonEvent;
            gameEvt.Para = evt;

            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvt);
        }

        /// <summary>
        /// Returns one page of members for the tab: online members only when onLine is true,
        /// otherwise all of them. The window [minIndex, maxIndex) holds at most 20 entries and is
        /// pulled back so that the last page stays full.
        /// </summary>
        private List<FamilyMemberData> GetMemberDataList(bool onLine)
        {
            int minIndex = 0;
            int maxIndex = 0;

            if (maxIndex == m_memberDataList.Count && m_memberDataList.Count > m_limitCount)
            {//应对最后不足一页的情况。
                minIndex = maxIndex - m_limitCount;
            }
            List<FamilyMemberData> onlineMenbers = new List<FamilyMemberData>();
            List<FamilyMemberData> needMenbers = new List<FamilyMemberData>();

            for (int i = 0; i < m_memberDataList.Count; i++)
            {
                if (onLine)
                {
                    if (m_memberDataList[i].m_onLine)
                    {
                        onlineMenbers.Add(m_memberDataList[i]);
                    }
                }
                else
                {
                    onlineMenbers.Add(m_memberDataList[i]);
                }
            }

            if (!onLine)
            {
                // Example with 45 members on page 3: minIndex = 40, then clamped to 45 - 20 = 25,
                // and maxIndex = 45, so entries 25 to 44 are shown. With fewer than 20 members the
                // clamp turns negative and is raised to 0, and maxIndex becomes the count.
                minIndex = (m_curPage - 1) * m_limitCount;
                minIndex = minIndex > (m_memberDataList.Count - m_limitCount) ? m_memberDataList.Count - m_limitCount : minIndex;
                minIndex = minIndex < 0 ? 0 : minIndex;
                maxIndex = minIndex + m_limitCount;
                maxIndex = maxIndex > m_memberDataList.Count ? m_memberDataList.Count : maxIndex;
            }
            else
            {
                // The same clamp applies to the online subset, so a page beyond the online count
                // falls back to the last full online page.
                minIndex = (m_curPage - 1) * m_limitCount;
                minIndex = minIndex > (onlineMenbers.Count - m_limitCount) ? onlineMenbers.Count - m_limitCount : minIndex;
                minIndex = minIndex < 0 ? 0 : minIndex;
                maxIndex = minIndex + m_limitCount;
                maxIndex = maxIndex > onlineMenbers.Count ? onlineMenbers.Count : maxIndex;
            }

            for (int i = minIndex; i < maxIndex; ++i)
            {
                // Guards the index against the candidate list.
                if (i < onlineMenbers.Count)
                {
                    needMenbers.Add(onlineMenbers[i]);
                }
               
            }

            return needMenbers;
        }

        /// <summary>
        /// Closes the loading bar and starts the lobby scene. When a gift button has stored an NPC
        /// name, it also runs the guide callback, which it then expects to be set.
        /// </summary>
        private void OnLevelLoaded(int leveIdx)
        {
            LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
            LoadingUIMgr.GetInstance().ShowLoading(false, true);
            LobbySceneMgr.GetInstance().Init(Time.time);
          
            if (!string.IsNullOrEmpty(m_npcName))
            {
                m_onGuideToLobbyNpc();
            }

        }

        /// <summary>
        /// Counts assistants, elders and elites in the cached member list and stores a new
        /// FamilyInfoData. With a UI present it also pushes the info, the member totals and the
        /// size of GetMemberDataList(true).
        /// </summary>
        private void SetFamilyInfo(SFamily_FamilyInfo_Pack info, SFamily_Active active)
        {
            int assistNum = 0;
            int eldestNum = 0;
            int eliteNum = 0;
            for (int i = 0; i < m_memberDataList.Count; i++)
            {
                if (m_memberDataList[i].m_rank == MemberLevel.RankAssist)
                {
                    assistNum++;
                }
                else if (m_memberDataList[i].m_rank == MemberLevel.RankElder)
                {
                    eldestNum++;
                }
                else if (m_memberDataList[i].m_rank == MemberLevel.RankElite)
                {
                    eliteNum++;
                }
            }

            m_FamiyInfoData = new FamilyInfoData(info, active, assistNum, eldestNum, eliteNum);
            if (m_ui != null)
            {
                m_ui.SetFamilyInfo(m_FamiyInfoData);
                m_ui.SetMemberInfo(m_FamiyInfoData.m_curNum, m_FamiyInfoData.m_totalNum, GetMemberDataList(true).Count);
                RefreshWxGroupInfo();
            }

        }

        /// <summary>
        /// Needs cached family data with a positive family id, and shows a flash message otherwise.
        /// It hides and destroys the lobby scene before loading level idx with OnLevelLoaded as the
        /// completion callback.
        /// </summary>
        public void ExitToLobby(LevelIdx idx = LevelIdx.LOBBY)
        {
            if (game_client_.family_data_ != null)
            {
                if (game_client_.family_data_.family_id_ > 0)
                {
                    LobbySceneMgr.GetInstance().HideSceneInfoAll();
                    LobbySceneMgr.GetInstance().DestroyAll();
                    LobbySceneMgr.LoadLobbyLevel(OnLevelLoaded, true, idx);
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请先加入军团");
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("请先加入军团");
            }
        }

        private bool GetSwearingOpen()
        {
            return m_SwearingOpen;
        }

        /// <summary>
        /// Runs after every handled server message. Both amounts stay 0 when there is no family
        /// active data.
        /// </summary>
        private void RefreshMoney()
        {
            if(m_ui == null)
            {
                return;
            }
            double stone = 0;
            double coin = 0;
            SFamily_Active active = game_client_.family_active_;
            if (active != null)
            {
                stone = active.stone_;
                coin = active.coin_;
            }
            m_ui.RefreshMoney(coin, stone);
        }

        /// <summary>
        /// Only a leader gets the confirmation. Confirming sends familyLeaderChange for the target,
        /// and for anyone else the call does nothing.
        /// </summary>
        private void FamilyRetire(long playerID, List<object> lists = null)
        {
            FamilyHandleType type = FamilyHandleType.RetireRank;
            if (game_client_.family_player_.rank_ == (int)MemberLevel.RankLeader)
            {
                m_ui.SetBtnsUIActive(false);
                FamilySysLogDataMap logDataMap = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
                FamilySysLogInfo logInfo = logDataMap.GetLogData(type, 0);
                FamilySysErrorLogMgr.ShowDialog(type, logInfo, (DialogEventType eventType, object o) =>
                {
                    if (eventType == DialogEventType.RightBtn)
                    {
                        string cmdStr = string.Format("familyLeaderChange {0}", playerID.ToString());
                        EldaRaCore.HandleGMCmd(cmdStr);
                    }
                });
            }

        }

        /// <summary>
        /// Resolves the id against the cache; an unknown id does nothing.
        /// </summary>
        private void ChatWithPlayer(long playerID, List<object> lists = null)
        {
            FamilyMemberData memberData = GetMemberData(playerID);
            if (memberData != null)
            {
                (this as IFamilySysChamber).OnChatWithPlayer(memberData);
            }
        }

        /// <summary>
        /// Compares names against the friend list. A match shows a flash message; otherwise it
        /// sends applyAddFriend with the member's name, and the reply is handled as
        /// HandleAddApplyInfoCmd.
        /// </summary>
        private void AddFriend(long playerID, List<object> lists = null)
        {
            FamilyMemberData memberData = GetMemberData(playerID);
            if (memberData == null)
            {
                return;
            }
            List<SPlayerFriendInfo> m_friendInfoList = game_client_.friend_sys_.friends_;
            if (m_friendInfoList != null && m_friendInfoList.Exists(friend => friend.name_ == memberData.m_memberName))// 查询若已经是好友，就让用户了解
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("已经是好友");
                return;
            }
            string cmdStr = "applyAddFriend " + memberData.m_memberName;
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        /// <summary>
        /// lists[0] must hold a boxed int rank. Appointment is allowed when the config's appoint id
        /// is 1, the rank lies between m_fromRank as lower and m_toRank as upper bound, and the
        /// holders of that rank number fewer than the family level allows. For example, with a
        /// maximum of 2 and 2 holders it shows refusal entry 1.
        /// </summary>
        private void RankAppoint(long playerID, List<object> lists = null)
        {
            if (lists != null && lists.Count > 0)
            {
                int rank = (int)lists[0];
                FamilyHandleType type = FamilyHandleType.AppointRank;
                int maxNum = game_client_.getFamilyRankMemberNum(game_client_.family_data_.lev_, rank);
                int currentNum = 0;
                for (int i = 0; i < m_memberDataList.Count; i++)
                {
                    if (m_memberDataList[i].m_rank == (MemberLevel)rank)
                    {
                        currentNum++;
                    }
                }
                FamilySysLogDataMap logDataMap = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
                int selfRank = game_client_.family_player_.rank_;
                FamilySysRankLimitData rankLimit = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(selfRank);
                if (rankLimit == null)
                {
                    return;
                }

                if ((rankLimit.m_appoint.id == 1 && (byte)rankLimit.m_appoint.m_fromRank <= rank && (byte)rankLimit.m_appoint.m_toRank >= rank) && currentNum < maxNum)
                {
                    FamilySysLogInfo sInfo = logDataMap.GetLogData(type, 0);
                    // Copies the configured log info so the placeholder replacements do not change
                    // the shared config entry.
                    FamilySysLogInfo logInfo = new FamilySysLogInfo(sInfo.m_ret, sInfo.m_type, sInfo.m_content);

                    FamilyMemberData memberData = GetMemberData(playerID); if (memberData == null) { return; }
                    // {0} becomes the target's name and {1} the name from the target rank's config
                    // row. Without either, nothing is shown.
                    logInfo.m_content = logInfo.m_content.Replace("{0}", memberData.m_memberName);

                    FamilySysRankLimitData rankData = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(rank);
                    if (rankData == null) { return; }
                    logInfo.m_content = logInfo.m_content.Replace("{1}", rankData.m_rankName);

                    FamilySysErrorLogMgr.ShowDialog(type, logInfo, (DialogEventType eventType, object o) =>
                    {
                        if (eventType == DialogEventType.RightBtn)
                        {
                            // Choosing the leader rank becomes a leader transfer; any other rank
                            // sends familyMemberRankAppoint with a literal third argument of 1.
                            if (rank == (int)MemberLevel.RankLeader)
                            {
                                string cmdStr = string.Format("familyLeaderChange {0}", playerID.ToString());
                                EldaRaCore.HandleGMCmd(cmdStr);
                                return;
                            }
                            else
                            {
                                string cmdStr = string.Format("familyMemberRankAppoint {0} {1} {2}", playerID.ToString(), rank.ToString(), "1");
                                EldaRaCore.HandleGMCmd(cmdStr);
                            }
                        }
                    });
                }
                else
                {
                    FamilySysErrorLogMgr.ShowDialog(type, logDataMap.GetLogData(type, 1), null);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation with the member's name filled in, then sends familyDismissGuy; an
        /// unknown id does nothing.
        /// </summary>
        private void DismissGuy(long playerID, List<object> lists = null)
        {
            FamilyHandleType type = FamilyHandleType.KickOutFamily;
            FamilyMemberData memberData = GetMemberData(playerID);
            if (memberData == null)
            {
                return;
            }
            FamilySysLogDataMap logDataMap = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
            FamilySysLogInfo sInfo = logDataMap.GetLogData(type, 0);
            FamilySysLogInfo logInfo = new FamilySysLogInfo(sInfo.m_ret, sInfo.m_type, sInfo.m_content);
            logInfo.m_content = sInfo.m_content.Replace("{0}", memberData.m_memberName);

            FamilySysErrorLogMgr.ShowDialog(type, logInfo, (DialogEventType eventType, object o) =>
            {
                if (eventType == DialogEventType.RightBtn)
                {
                    string cmdStr = string.Format("familyDismissGuy {0}", playerID.ToString());
                    EldaRaCore.HandleGMCmd(cmdStr);
                }
            });
        }

        private void ShowAppointBtns(long playerID, List<object> lists = null)
        {
            m_ui.ShowBtns();

        }

        /// <summary>
        /// Opens the lineup dialog for the player id.
        /// </summary>
        private void CheckTeam(long playerID, List<object> lists = null)
        {
            PublicDialogSys.GetInstance().ShowLineupDialog(playerID);
        }

        /// <summary>
        /// Ignores failures and null packs. Info is applied only while the UI exists, but the red
        /// point is recomputed in either case.
        /// </summary>
        void handleFamilyFamilyInfoRsp(int ret, GameClient.SFamily_FamilyInfo_Pack info, GameClient.SFamily_Active active)
        {
            if (ret != (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED || info == null)
            {
                return;
            }

            if (m_ui != null)
            {
                SetFamilyInfo(info, active);
            }
            CheckShowRedPoint();
        }

        // 刷新族员分页
        void handleFamilyBrowseMembersRsp(int ret, int ver, List<GameClient.SFamilyPlayer_Pack> player_list)
        {
            // On success it rebuilds the cached member list in the current sort order and stores
            // the new version. The redraw below runs whatever the result.
            if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                m_memberDataList.Clear();
                m_sortList.Clear();
                m_membersVer = ver;
                for (int i = 0; i < player_list.Count; ++i)
                {
                    FamilyMemberData memberData = new FamilyMemberData(player_list[i]);
                    FamilySortHelper tmpData = new FamilySortHelper();
                    tmpData.Data = memberData;
                    tmpData.IncreasingSort = m_increaseSort;
                    tmpData.Reverse = false;

                    if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.MemberName)
                    {
                        tmpData.SortType = FamilySortType.String;
                        tmpData.SortStr = memberData.m_memberName;
                    }
                    else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Level)
                    {
                        tmpData.SortType = FamilySortType.Int;
                        tmpData.SortInt = memberData.m_memberLevel;
                    }
                    else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Rank)
                    {
                        // For rank this path sets Reverse instead of inverting IncreasingSort as
                        // OnFamilyInfoSort does.
                        tmpData.SortType = FamilySortType.Int;
                        tmpData.SortInt = (int)memberData.m_rank;
                        tmpData.Reverse = true;
                    }
                    else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Histroy)
                    {
                        tmpData.SortType = FamilySortType.Int;
                        tmpData.SortInt = memberData.m_histroy;
                    }
                    else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Now)
                    {
                        tmpData.SortType = FamilySortType.Int;
                        tmpData.SortInt = memberData.m_histroy;
                    }
                    else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.Weekend)
                    {
                        tmpData.SortType = FamilySortType.Int;
                        tmpData.SortInt = memberData.m_week;
                    }
                    else if (m_familySortType == FamilySysChamberFamilyInfo.FamilyInfoSortType.ApplyTime)
                    {
                        // Here ApplyTime sorts by last-login time. Any sort type not listed leaves
                        // the helper's sort fields at their defaults.
                        tmpData.SortType = FamilySortType.Long;
                        tmpData.SortLong = memberData.m_lastLoginTime;

                    }

                    m_sortList.Add(tmpData);
                }

                m_sortList.Sort();
                for (int i = 0; i < m_sortList.Count; ++i)
                {
                    m_memberDataList.Add(m_sortList[i].Data as FamilyMemberData);
                }
            }

            bool onLine = m_curType == FalimyChamberFuncType.FamilyInfo;
            // Draws the page for the current tab; this and the selection below need m_ui.
            m_ui.SetFamilyMembersList(GetMemberDataList(onLine), onLine);

            // Selects the first member after every refresh when the list is non-empty.
            if (m_memberDataList.Count > 0)
            {
                // Takes the first member of the full list, which may not be on the shown online
                // page.
                FamilyMemberData memberSelectData = m_memberDataList[0];
                m_ui.SetSelectMember(m_curType, memberSelectData.m_playerID);
            }
            m_ui.SetFamilySortInfo(m_familySortType, m_increaseSort, onLine);
            // Re-requests family info so that rank counts and totals follow the new member list.
            string cmdStr = string.Format("familyFamilyInfoRequest {0}", game_client_.family_player_.family_id_.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
            m_fresh = false;
        }

        /// <summary>
        /// Rebuilds the applicant list without checking ret. The applies panel opens only after
        /// OnShowAppliesListUI has set m_fresh.
        /// </summary>
        void handleFamilyBrowseJoinAppliesRsp(int ret, List<GameClient.SFamilyPlayer_Pack> player_list)
        {
            m_familyAppliesDataList.Clear();
            for (int i = 0; i < player_list.Count; ++i)
            {
                FamilyMemberData memberData = new FamilyMemberData(player_list[i]);
                m_familyAppliesDataList.Add(memberData);
            }

            CheckShowRedPoint();
            m_ui.ShowRedPoint(player_list != null && player_list.Count > 0);
            if (m_fresh)
            {
                m_ui.SetFamilyAppliesUIActive(true, m_familyAppliesDataList);
            }
        }

        /// <summary>
        /// On success it shows closing entry 2 for the exit or destroy flow, clears the red point,
        /// reports it and leaves for the lobby. A not-chamber error shows entry 1 of the current
        /// flow. The screen closes in every case.
        /// </summary>
        void handleFamilyLeaveRsp(int ret)
        {
            FamilySysLogDataMap logData = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
            if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                if (m_handleType == FamilyHandleType.ExitFamily)
                {
                    FamilySysErrorLogMgr.ShowDialog(m_handleType, logData.GetLogData(m_handleType, 2), null);
                }
                else if (m_handleType == FamilyHandleType.DestroyFamily)
                {
                    FamilySysErrorLogMgr.ShowDialog(m_handleType, logData.GetLogData(m_handleType, 2), null);
                }

                m_familyRed = false;
                if (m_callBtnActive != null)
                {
                    m_callBtnActive(m_familyRed);
                }
                ExitToLobby();
            }
            else if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_NOT_CHAMBER)
            {
                FamilySysErrorLogMgr.ShowDialog(m_handleType, logData.GetLogData(m_handleType, 1), null);
            }
            ExitSys();
        }

        /// <summary>
        /// Removes the applicant whose m_familyID equals guid before checking ret, so a failed
        /// accept still drops the entry. With duplicate ids the loop keeps the last match, so only
        /// that one is removed.
        /// </summary>
        void handleFamilyAcceptJoinRsp(int ret, long p_id, long guid)
        {

            FamilyHandleType type = FamilyHandleType.HandleApplies;
            int remove = -1;
            for (int i = 0; i < m_familyAppliesDataList.Count; i++)
            {
                if (m_familyAppliesDataList[i].m_familyID == guid)
                {
                    remove = i;
                }
            }

            if (remove >= 0)
            {
                m_familyAppliesDataList.RemoveAt(remove);
            }
            m_ui.SetFamilyAppliesUIActive(true, m_familyAppliesDataList);
            m_ui.ShowRedPoint(m_familyAppliesDataList.Count > 0);
            CheckShowRedPoint();
            FamilySysLogDataMap logData = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
            // Error codes map to a permission flash message, an already-in-family dialog or the
            // generic applies dialog.
            if (ret != (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_NOT_CHAMBER)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("[85d8ff]您的权限不足，操作失败！");
                }
                else if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_OTHER_FAMILY)
                {
                    FamilySysErrorLogMgr.ShowDialog(FamilyHandleType.ApplyJoinFamily, logData.GetLogData(FamilyHandleType.ApplyJoinFamily, 0), null);
                }
                else
                {
                    FamilySysErrorLogMgr.ShowDialog(type, logData.GetLogData(type, 0), null);
                }
                return;
            }
        }

        /// <summary>
        /// On success it re-requests the members without a version argument.
        /// </summary>
        void handleFamilyRetireRsp(int ret)
        {
            if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                string cmdStr = string.Format("familyBrowseMembersRequest {0}", game_client_.family_player_.family_id_.ToString());
                EldaRaCore.HandleGMCmd(cmdStr);
            }
        }

        /// <summary>
        /// Unlike the accept reply, this removes the applicant only on success.
        /// </summary>
        void handleFamilyRejectJoinRsp(int ret, long guid)
        {
            if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                int remove = -1;
                for (int i = 0; i < m_familyAppliesDataList.Count; i++)
                {
                    if (m_familyAppliesDataList[i].m_familyID == guid)
                    {
                        remove = i;
                    }
                }

                if (remove >= 0)
                {
                    m_familyAppliesDataList.RemoveAt(remove);
                }
                m_ui.SetFamilyAppliesUIActive(true, m_familyAppliesDataList);
                m_ui.ShowRedPoint(m_familyAppliesDataList.Count > 0);
                CheckShowRedPoint();
            }
        }

        /// <summary>
        /// Replaces every cached member with a matching player id, or appends the member when none
        /// matches. The list is not re-sorted, so an appended member shows at the end.
        /// </summary>
        void handleFamilyPlayerInfoRsp(int ret, int self_flag, SFamilyPlayer_Pack info, SFamilyPlayer_Active active)
        {
            if (ret != (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED || m_memberDataList == null || info == null)
            {
                return;
            }

            bool ifNewAdd = true;
            for (int i = 0; i < m_memberDataList.Count; i++)
            {
                if (m_memberDataList[i].m_playerID == info.player_id_)
                {
                    ifNewAdd = false;
                    m_memberDataList[i] = new FamilyMemberData(info);
                }
            }

            if (ifNewAdd)
            {
                FamilyMemberData memberData = new FamilyMemberData(info);
                m_memberDataList.Add(memberData);
            }

            bool onLine = m_curType == FalimyChamberFuncType.FamilyInfo;
            m_ui.SetFamilyMembersList(GetMemberDataList(onLine), onLine);
        }

        /// <summary>
        /// Hides the buttons. A full rank or missing authority shows a flash message and stops; any
        /// other code, including success, re-requests the members.
        /// </summary>
        void handleFamilyMemberRankAppointRsp(int ret)
        {
            m_ui.SetBtnsUIActive(false);
            if (ret == (int)IdampClubErrorCode.ERROR_FAMILY_PLAYER_RANK_FULL)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("该职位人数已满，操作失败！");
                return;
            }
            else if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_CHANGE_RANK_NEED_AUTHORITY)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("管理权限不足，操作失败！");
                return;
            }


            string cmdStr;
            cmdStr = string.Format("familyBrowseMembersRequest {0} {1}",
                game_client_.family_player_.family_id_.ToString(), m_membersVer.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        void handleFamilyDismissMembersRsp(int ret, List<long> player_list)
        {
            if (ret != (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                return;
            }

            // With family data still cached it hides the buttons and refreshes the members;
            // otherwise it goes to the lobby.
            if (game_client_.family_data_ != null)
            {
                m_ui.SetBtnsUIActive(false);
                string cmdStr;
                cmdStr = string.Format("familyBrowseMembersRequest {0} {1}",
                        game_client_.family_player_.family_id_.ToString(), m_membersVer.ToString());
                EldaRaCore.HandleGMCmd(cmdStr);
            }
            else
            {
                ExitToLobby();
            }

        }

        /// <summary>
        /// On success it hides the buttons and refreshes the members with the stored version.
        /// </summary>
        void handleFamilyLeaderChangeRsp(int ret, long oldLeader, long newLeader)
        {
            if (ret != (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                return;
            }

            m_ui.SetBtnsUIActive(false);
            string cmdStr;
            cmdStr = string.Format("familyBrowseMembersRequest {0} {1}",
                game_client_.family_player_.family_id_.ToString(), m_membersVer.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        /// <summary>
        /// On success it redraws the info from the cached family data. Duplicate name, name too
        /// long and missing permission each show a flash message, and a failed cost opens the
        /// diamond shortage window.
        /// </summary>
        void handleFamilySetNameRsp(int ret)
        {
            if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                if (game_client_.family_data_ != null)
                {
                    SetFamilyInfo(game_client_.family_data_, game_client_.family_active_);
                }
            }
            else if (ret == (int)IdampClubErrorCode.ERROR_FAMILY_NAME_ALREADY_EXIST)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("军团重名，操作失败");
            }
            else if (ret == (int)IdampClubErrorCode.ERROR_UTF8_STRING_TOO_LONG)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("军团名称过长，操作失败");
            }
            else if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_NOT_CHAMBER)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("您的权限不足，操作失败");

            }
            else if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_RES_COST_FAIL)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            }
        }

        /// <summary>
        /// On success it re-requests family info so the new icon is shown.
        /// </summary>
        void handleFamilySetIconRsp(int ret, int icon)
        {
            if (ret != (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                return;
            }
            string cmdStr = string.Format("familyFamilyInfoRequest {0}", game_client_.family_player_.family_id_.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        /// <summary>
        /// Reply to applyAddFriend: it shows the sent message and hides the buttons.
        /// </summary>
        void HandleAddApplyInfoMsg()
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("好友请求已经发送！");
            m_ui.SetBtnsUIActive(false);
        }

        /// <summary>
        /// The notice text is taken from the cached family data and passed through
        /// StringPackageFunc before display.
        /// </summary>
        void handleFamilySetNoticeRsp(int ret)
        {
            if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                string notice = FamilyChamberPredefine.StringPackageFunc(false, game_client_.family_data_.notice_);
                m_ui.SetNotic(notice);
            }
        }

        /// <summary>
        /// Ignored unless BrowsFamilyLog set m_isSend. On success it stores the version. A
        /// non-empty reply replaces the lines, while an empty one keeps the previous lines.
        /// </summary>
        void handleFamilyBrowseLogRsp(int ret, int ver, List<GameClient.SFamily_Log_Pack> log_list)
        {
            if (!m_isSend)
            {
                return;
            }
            if (ret == (int)IdampClubErrorCode.IDAMP_CLUB_ERR_SUCCED)
            {
                m_logVer = ver;
                if (log_list.Count > 0)
                {
                    m_logList.Clear();
                    for (int i = 0; i < log_list.Count; ++i)
                    {
                        GameClient.SFamily_Log_Pack logData = log_list[i];
                        if (logData != null)
                        {
                            System.DateTime serverTime = getDateTime(logData.save_time_);
                            // Each line starts with a zero-padded year-month-day prefix built from
                            // the entry's save time.
                            string date = string.Format("{0}-{1}-{2} ", serverTime.Year.ToString("00"), serverTime.Month.ToString("00"), serverTime.Day.ToString("00"));

                            FamilySysHistroyData evt = FamilySysHistroyLogConfig.GetHistroyData(logData.template_);

                            string p1 = logData.param1_;
                            string p2 = logData.param2_;
                            string p3 = logData.param3_;
                            string p4 = logData.param4_;

                            // For template 7, param2 is parsed as an int function type and
                            // replaced by that function's system name. A non-numeric value makes
                            // int.Parse throw, and a missing config skips the entry.
                            if (logData.template_ == 7)
                            {
                                FamilyLevelUpDataMap upData = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>();
                                if (upData == null)
                                {
                                    continue;
                                }
                                int funcType = int.Parse(logData.param2_);
                                FamilyLevelUpData sendData = upData.GetFamilyLevelUpData((FamilyFuncType)funcType);
                                if (sendData == null)
                                {
                                    continue;
                                }
                                p2 = sendData.m_sysName;
                            }

                            // Placeholders {0} to {3} take the four parameters. An unknown
                            // template leaves only the date prefix.
                            if (evt != null)
                            {
                                date = date + evt.m_content;

                                date = date.Replace("{0}", p1);
                                date = date.Replace("{1}", p2);
                                date = date.Replace("{2}", p3);
                                date = date.Replace("{3}", p4);
                            }
                            m_logList.Add(date);
                        }
                    }
                }
            }


            // The list is pushed and the gate cleared even when ret reports failure.
            m_ui.SetFamilyEvtList(m_logList);
            m_isSend = false;
        }

        /// <summary>
        /// Linear search of the cached member list; returns null when the id is absent.
        /// </summary>
        private FamilyMemberData GetMemberData(long playerID)
        {
            for (int i = 0; i < m_memberDataList.Count; i++)
            {
                if (m_memberDataList[i].m_playerID == playerID)
                {
                    return m_memberDataList[i];
                }
            }
            return null;
        }

        private List<FamilyMemberFuncData> GetMemberFuncData(MemberLevel level)
        {
            return null;
        }

        /// <summary>
        /// Closes the badge dialog, then sends familySetIcon. A successful reply re-requests family
        /// info.
        /// </summary>
        private void OnClickBadge(int id)
        {
            FamilyBadgeDialog.GetInstance(OnClickBadge).Destroy();
            string cmdStr = string.Format("familySetIcon {0}", id.ToString());
            EldaRaCore.HandleGMCmd(cmdStr);
        }

        /// <summary>
        /// Adds type only when the limit's id equals the self flag and the member's rank lies
        /// within [m_fromRank, m_toRank], compared as bytes.
        /// </summary>
        private void ChackFunc(FamilySysLimitData limitData, int id, FamilyMemberData data, int type, ref List<int> funcList)
        {
            if (limitData.id == id && (byte)data.m_rank >= (byte)limitData.m_fromRank && (byte)data.m_rank <= (byte)limitData.m_toRank)
            {
                funcList.Add(type);
            }
        }
        #endregion
        #region IEventHandler
        /// <summary>
        /// Handles only FromServer events that carry FromServerData. A known command is dispatched,
        /// money is refreshed and true is returned to mark the event handled. Every other event
        /// returns false.
        /// </summary>
        public bool HandleMessage(GameEvent evt)
        {
            if (evt.EvtType == EventMainType.FromServer && evt.Para is FromServerData)
            {
                FromServerData serverData = (FromServerData)evt.Para;
                if (!string.IsNullOrEmpty(serverData.m_cmd) && m_msgHandlerDic != null && m_msgHandlerDic.ContainsKey(serverData.m_cmd))
                {
                    m_msgHandlerDic[serverData.m_cmd](serverData);      //函数指针调用
                    RefreshMoney();
                    return true;
                }
            }
            return false;
        }

        public bool IsHasHandler(GameEvent evt)
        {
            return false;
        }
        #endregion
        /// <summary>
        /// Returns whether the pray window is open at server time, with the window inclusive at
        /// both ends. During a pray, the start is pray_begin_ and the length is the cached cell's
        /// during_ in seconds. Without a pray, the start comes from the last order in m_orderList,
        /// which must have def_ 0. For example, a start T with during_ 3600 is open from T through
        /// T plus one hour.
        /// </summary>
        public bool GetFamilyPrayOpen(FamilyPray_Active pray, bool isUpdate)
        {
            DateTime beginDateTime = DateTime.MaxValue;
            DateTime endDateTime = DateTime.MaxValue;
            if (pray != null)
            {
                beginDateTime = getDateTime(pray.pray_begin_);

                // On this branch the cell is not loaded, so an uncached cell returns false.
                if (m_paryCell == null)
                {
                    return false;
                }
                endDateTime = beginDateTime.AddSeconds(m_paryCell.during_);
            }
            else//没有祈福活动
            {
                // With no pray active, the cell is loaded by family level when it is missing.
                if (game_client_.family_data_ == null)
                {
                    return false;
                }

                if (m_paryCell == null)
                {
                    m_paryCell = game_client_.getFamilyPrayCell(game_client_.family_data_.lev_);
                }
                if (m_paryCell == null)
                {
                    return false;
                }

                FamilyActiveOrder activeOrder = null;

                if (m_orderList == null)
                {
                    return false;
                }

                // The loop leaves activeOrder at the last element, so only the final order is
                // checked.
                for (int index = 0; index < m_orderList.Count; ++index)//去祈福数据
                {
                    activeOrder = m_orderList[index];
                }
                if (activeOrder == null)
                {
                    return false;
                }
                if (activeOrder.def_ != 0)//0 = pray
                {
                    return false;
                }
                // When isUpdate is set, an order with no start time counts as closed.
                if (isUpdate && activeOrder.begin_time_ == 0)
                {
                    return false;
                }
                beginDateTime = getDateTime(activeOrder.begin_time_);
                endDateTime = beginDateTime.AddSeconds(m_paryCell.during_);
            }

            bool openState = GameClient.server_time >= beginDateTime && GameClient.server_time <= endDateTime;
            return openState;
        }

        /// <summary>
        /// Handles at most one invite per call and only while the player has no family. It dequeues
        /// the invite and asks for confirmation, then sends familyInviteAccept with the inviter's
        /// family and player ids.
        /// </summary>
        public void CheckFamilyInvite()
        {
            var inviteQueue = game_client_.family_invite_queue_;
            var myFamilyData = game_client_.family_player_;
            if (inviteQueue == null || myFamilyData == null || inviteQueue.Count <= 0) return;
            if (myFamilyData.family_id_ != 0) return;

            m_inviter = game_client_.family_invite_queue_.Dequeue();

            if (m_inviter != null && m_inviter.inviter_ != null)
            {
                // The message joins colour-tagged inviter and family names.
                string showString = "[ffe957]" + m_inviter.inviter_.name_ + "[85d8ff]邀请你加入军团[5aff7d]【" + m_inviter.family_.family_name_ + "】";
                PublicDialogSys.GetInstance().ShowTextDialog(showString, (type, o) =>
                {
                    if (type == DialogEventType.RightBtn)
                    {
                        if (game_client_.family_player_.family_id_ != 0)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("不能重复加入军团");
                        }
                        string cmdStr = string.Format("familyInviteAccept {0} {1}", m_inviter.inviter_.family_id_.ToString(), m_inviter.inviter_.player_id_.ToString());
                        EldaRaCore.HandleGMCmd(cmdStr);
                        m_inviter = null;
                    }

                }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
            }
        }

        void RefreshWxGroupInfo()
        {
        }

        public void OnQueryQQGroupInfo()
        {
        }


        #region sysData
        /// <summary>
        /// Filled in the constructor and read by buildingRed.
        /// </summary>
        private List<FamilyFuncType> m_redPoints;

        #endregion
    }
}
