/*
 * Runs the family (legion) list screen. User actions that come in from FamilyListSysUI become text
 * commands sent through EldaRaCore.HandleGMCmd. Server replies come back through HandleMessage,
 * which finds a handler by command name and turns each reply into UI updates. Families received
 * are cached in m_familyDatasDic, keyed by guid. SortFamilyDatas reorders the cache by rebuilding
 * it, and SetFamilyList shows it in pages of 20, using m_curGroup as a 1-based page number. The
 * selected family m_curGuide and the pending applications m_applies decide the flags passed to
 * SetSelectFamily. SetActive(true, 1) starts loading the UI bundle, BundleCall0 then sets up
 * state, sends the first requests and registers the handler table, and DestroySys tears all of it
 * down and clears the singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


using static GameClient;
using Family.FamilySysChamber;
using TG.Utils;
using EVDEFEN.Data;

/// <summary>
/// Receives server events through IEventHandler and takes callbacks from the UI through
/// FamilyList.IFamilyListCall; a single instance is shared through GetInstance.
/// </summary>
public class FamilyListSys : IEventHandler, FamilyList.IFamilyListCall
{ 
    /// <summary>
    /// Result code meaning success; CheckSuccess compares every reply code against it.
    /// </summary>
    const int m_ret = 0;
    /// <summary>
    /// Page size for SetFamilyList and OnSwitchPage, and also the cache size limit that
    /// handleFamilyFamilyInfoRsp checks before adding or updating an entry.
    /// </summary>
    const int m_onGroupCount = 20;

    /// <summary>
    /// Created lazily by GetInstance and set to null at the end of DestroySys, so the next
    /// GetInstance starts from fresh field values.
    /// </summary>
    static FamilyListSys m_instance = null;
    /// <summary>
    /// Built in BundleCall0 only when it is null. Several methods use it without a null check, so
    /// they rely on the bundle having loaded.
    /// </summary>
    public static FamilyListSysUI m_ui = null;
    /// <summary>
    /// Family cache keyed by guid; SetFamilyList pages over its enumeration order. It is null
    /// before BundleCall0 and after DestroySys, and finding it non-null in BundleCall0 skips the
    /// first browse request.
    /// </summary>
    Dictionary<long,FamilyList.FamilyData>  m_familyDatasDic = null;
    
    /// <summary>
    /// Maps a server command name to its handler; it is filled by InitMsgHandler and looked up by
    /// m_cmd in HandleMessage and IsHasHandler.
    /// </summary>
    Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic = null;
    /// <summary>
    /// Reused buffer that holds the current page and is cleared before each redraw.
    /// </summary>
    List<FamilyList.FamilyData> m_groupDatasList = null;
    /// <summary>
    /// OnApplyJoin fills it with the selected family's m_num and m_totalNum.
    /// </summary>
    List<object> m_checkDataList = null;
    /// <summary>
    /// Badge id placed in the create request; it is reset to 1 after each request is sent.
    /// </summary>
    int m_badgeID = 1;
    /// <summary>
    /// Guids of families the player has applied to; when its count reaches m_applyTotalCount,
    /// further applications are blocked.
    /// </summary>
    List<long> m_applies = null;
    long m_curGuide = 0u;
    int m_curGroup = 0;
    string m_familyNoticeName = null;
    /// <summary>
    /// Application cap, read from the global var GV_Family_APPLY_NUM in BundleCall0.
    /// </summary>
    int m_applyTotalCount = 0;
    /// <summary>
    /// Sort direction: true maps to sort flag 0 in browse requests and false maps to 1.
    /// </summary>
    bool m_increaseSort = true;
    FamilyList.SortType m_curSortType;
    List<FamilySortHelper> m_sortHelperList = null;
    /// <summary>
    /// Mode passed to SetActive; only the value 1 runs Init, and it is forwarded to
    /// SetFuncBtnsActive.
    /// </summary>
    int m_sys;
    /// <summary>
    /// Server-side family count from the last browse reply; it sets the page limit and decides
    /// whether SetFamilyList draws from the cache or asks the server.
    /// </summary>
    int m_totalFamilyNum = 0;
    #region IEventHandler
    /// <summary>
    /// Only FromServer events whose command has a registered handler are handled. After the handler
    /// runs, the money display is refreshed and true marks the event as consumed; every other event
    /// returns false.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (m_msgHandlerDic.ContainsKey(serverData.m_cmd))
            {
                m_msgHandlerDic[serverData.m_cmd](serverData);
                RefreshMoney();
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Makes the same test as HandleMessage but does not run the handler.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (m_msgHandlerDic.ContainsKey(serverData.m_cmd))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region call
    #region 筛选与排序
    /// <summary>
    /// Checks the application cap, then advances the guide, then refuses if the cache is empty;
    /// otherwise it sends a random join request, whose reply goes to handleFamilyRndJoinRsp.
    /// </summary>
    public void OnRandomApply()
    {
        // When m_applies is still null, the cap check is skipped.
        if (m_applies != null && m_applies.Count >= m_applyTotalCount)
        { 
            FamilyHandleType domain = FamilyHandleType.HandleApplies;
            FamilySysLogDataMap map = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>() ;
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
            return;
        }
        // The guide step advances before the empty-cache check, so it advances even when no
        // request is sent.
        GuideSys.GetInstance().ExcuteNextGuide();
        if (m_familyDatasDic == null || m_familyDatasDic.Count <= 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("暂无军团");
            return;
        }
        EldaRaCore.HandleGMCmd("familyRndJoinRequest");
    }
   
    /// <summary>
    /// Returns silently while the applications list is not loaded, and shows the cap dialog when
    /// the cap is reached. Otherwise it sends a join request for the selected family if its m_limit
    /// is at or below the player level. For example, with m_limit 20, a level-25 player sends the
    /// request and a level-15 player gets a flash message. The reply goes to handleFamilyJoinRsp.
    /// </summary>
    public void OnApplyJoin()
    {
        if (m_applies == null)
        {
            return;
        }
        if(m_applies.Count >= m_applyTotalCount)
        {
            FamilyHandleType domain = FamilyHandleType.HandleApplies;
            FamilySysLogDataMap map = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>() ;
            if (map != null)
            {
                FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
            }
            return ;
        }
        // If the selected guid is not in the cache, nothing is sent and nothing is shown.
        FamilyList.FamilyData data = GetFamilyDataByGuide(m_curGuide);
        if (data != null && m_checkDataList != null)
        {
            m_checkDataList.Clear();
            m_checkDataList.Add(data.m_num);
            m_checkDataList.Add(data.m_totalNum);

            if (data.m_limit <= GameClient.game_client_.player_.player_level_)
            {
                string cmd = string.Format("familyJoinRequest {0}", m_curGuide.ToString());
                EldaRaCore.HandleGMCmd(cmd);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("等级不足");
            } 
        }
    }

    /// <summary>
    /// Shows log entry 2 of the ApplyJoinFamily domain, unless the cache is empty.
    /// </summary>
    public void OnWaitForJoinRes()
    {
        if (m_familyDatasDic.Count == 0)
        {
            return;
        }
        FamilyHandleType domain = FamilyHandleType.ApplyJoinFamily;
        FamilySysLogDataMap map = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
        FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 2), null);
    }
    #region 军团创建
    /// <summary>
    /// Has no effect until the UI exists; otherwise it opens the creation panel with a new
    /// FamilyCreateData.
    /// </summary>
    public void OnShowCreateFamilyUI()
    {
        if (m_ui != null)
        {
            FamilyList.FamilyCreateData data = new FamilyList.FamilyCreateData();
            m_ui.SetCreateFamilyUIActive(true, data);
        }
    }
    
    /// <summary>
    /// The name is first packaged with StringPackageFunc(true, …). Empty names and names containing
    /// "&lt;br&gt;" are rejected, and then level and money are checked against global vars, with
    /// the panel closed on either failure. Only after that does a confirmation dialog open. The
    /// request it finally sends uses m_badgeID.
    /// </summary>
    public void OnCreateFamily(string familyName, string familyNotice, int badgeID)
    {
        if (m_ui == null)
        {
            return;
        }

        int needMoney = (int)GameClient.game_client_.getGlobalVar("GV_Family_CreateNeedMoney");
        int needLev = (int)GameClient.game_client_.getGlobalVar("GV_Family_CreateNeedLev");

        // The empty check and the "<br>" check below both run on the packaged name, not on the raw
        // input.
        familyName = FamilyChamberPredefine.StringPackageFunc(true, familyName);

        FamilyHandleType domain = FamilyHandleType.CreateFamily;
        FamilySysLogDataMap map = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
        if (map == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(familyName))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("军团名称不能为空！");
            return;
        }

        if (familyName.Contains("<br>"))
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
            return;
        }
       
        // The notice is stored before the level and money checks, so it is kept even when creation
        // stops there.
        m_familyNoticeName = familyNotice;

        int curLev = (int)GameClient.game_client_.player_.player_level_;
        if (curLev < needLev)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
            m_ui.SetCreateFamilyUIActive(false);
            return;
        }

        // Compares the player's money_ (not coin_) with the cost. For example, needMoney 500 and
        // money 300 opens the lack window and closes the panel.
        double curCoin = GameClient.game_client_.player_.money_;
        if (curCoin < needMoney)
        {            
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
            m_ui.SetCreateFamilyUIActive(false);
            return;
        }
        // The cost is placed with Replace on "{0}" instead of string.Format.
        string cnt = "[caefff]是否花费[-]          {0}[caefff]，创建新的军团？";
        string comfirmNum = cnt.Replace("{0}", needMoney.ToString());
        // The callback acts only on the right button; any other button closes the dialog with no
        // request.
        m_ui.ShowCheckDialog(comfirmNum, delegate(DialogEventType evtType, object obj){
            if (evtType == DialogEventType.RightBtn)
            {
                // familyName is a captured variable passed by ref, so any change stringFilter
                // makes carries into the special-character check and the command. A result of 0
                // means the name passed.
                int result = GameClient.game_client_.stringFilter(ref familyName);
                if (result == 0)
                {                  
                    string tmpStr = PubMethod.CheckNameSpecialChar(familyName);
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("军团" + tmpStr);                        
                        return;
                    }
                    
                    tmpStr = PubMethod.CheckNameSpecialChar(familyNotice);
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("军团誓言含有屏蔽字");                        
                        return;
                    }
                    
                    // Badge, name and notice are joined with spaces into one command string.
                    string cmd = string.Format("familyCreateRequest {0} {1} {2}", m_badgeID.ToString(), familyName, familyNotice);
                    EldaRaCore.HandleGMCmd(cmd);
                    m_badgeID = 1;
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("军团名称含有非法字符，请重新输入！");                   
                    return;
                }
            }
        });
    }
    
    /// <summary>
    /// Hides the creation panel; m_ui must already exist.
    /// </summary>
    public void OnCancelCreate()
    {
        m_ui.SetCreateFamilyUIActive(false);
    }
    #endregion

    #region 军团搜搜
    /// <summary>
    /// Only input that parses as an int is sent, and the raw input string is sent. For example,
    /// "123" gives "familySearchByIDRequest 123", while "abc" or a value beyond int range shows a
    /// flash message. The reply goes to handleSearchFamilyRsp.
    /// </summary>
    public void OnFindFamily(string inputInfo)
    {
        int tmpVal = 0;
        if (!int.TryParse(inputInfo, out tmpVal))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("输入序号有误！");
            m_ui.HideCancelInputBtn();
            return;
        }

        string cmd = string.Format("familySearchByIDRequest {0}", inputInfo);
        EldaRaCore.HandleGMCmd(cmd);
    }
    
    /// <summary>
    /// Clears the search box, redraws the current page from the cache and selects the first cached
    /// family. The first flag is false when the cache is empty or the cap is reached; the second is
    /// true when the family has not been applied to.
    /// </summary>
    public void OnCancelFindFamily()
    {
        m_ui.ResetSearchInput(string.Empty);
        m_ui.HideCancelInputBtn();

        SetFamilyList();
        // The loop takes only the first key; with an empty cache, m_curGuide keeps its earlier
        // value.
        foreach (KeyValuePair<long, FamilyList.FamilyData> data in m_familyDatasDic)
        {
            m_curGuide = data.Key;
            break;
        }
        m_ui.SetSelectFamily(m_curGuide, !(m_familyDatasDic.Count == 0 || m_applies.Count >= m_applyTotalCount), !m_applies.Contains(m_curGuide));
    }
    #endregion

    #region 翻页 排序
    public void OnSwitchPage(bool forward)
    {
        // Paging uses 20 entries per page and m_curGroup counts from 1. With m_totalFamilyNum 45,
        // maxPageIndex is (45 + 19) / 20 = 3, so moving on is allowed while on page 1 or 2, which allows
        // page 3 (entries 40 to 59).
        int maxPageIndex = (m_totalFamilyNum + m_onGroupCount - 1) / m_onGroupCount;
        // forward true lowers m_curGroup and false raises it. At page 1 or at maxPageIndex the
        // call does nothing and nothing is redrawn.
        if (forward)
        {
            if (m_curGroup > 1)
            {
                m_curGroup--;
                SetFamilyList();
            }
        }
        else
        {
            if (m_curGroup < maxPageIndex)
            {
                m_curGroup++;
                SetFamilyList();
            }
        }
    }
    
    /// <summary>
    /// Choosing a new column starts ascending, and choosing the same column again flips the
    /// direction. For example, Level, Level, FamilyName gives true, false, true. The cache is then
    /// re-sorted and the current page redrawn.
    /// </summary>
    public void OnSortList(FamilyList.SortType sortType)
    {      
        if (m_curSortType != sortType)
        {
            m_increaseSort = true;
        }
        else
        {
            m_increaseSort = !m_increaseSort;
        }
        m_curSortType = sortType;
        SortFamilyDatas();
        SetFamilyList();
    }
    #endregion

    #region 军团系统界面
    /// <summary>
    /// Choosing the family that is already selected does nothing. Otherwise the selection changes
    /// and a detail request is sent; its reply in handleFamilyFamilyInfoRsp shows the family's
    /// notice.
    /// </summary>
    public void OnSelectFamily(long familyKey)
    {
        if (m_curGuide == familyKey)
        {
            return;
        }
        m_curGuide = familyKey;
        m_ui.SetSelectFamily(familyKey, !(m_familyDatasDic.Count == 0 || m_applies.Count >= m_applyTotalCount), !m_applies.Contains(m_curGuide));

        string cmd = string.Format("familyFamilyInfoRequest {0}", familyKey.ToString());
        EldaRaCore.HandleGMCmd(cmd);
    }

    public void OnCloseUI()
    {
        DestroySys();
    }

    public void OnShowBadgeSelectUI(int badgeID)
    {
    }

    /// <summary>
    /// Requires family_data_ with a non-zero family_id_. The screen is torn down before ExitToLobby
    /// moves to the family level.
    /// </summary>
    public void EnterFamily()
    {
        if(GameClient.game_client_.family_data_ == null || GameClient.game_client_.family_data_.family_id_ == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("暂无军团");
            return;
        }
        DestroySys();
        FamilySysChamber.Getinstance().ExitToLobby(LevelIdx.FAMILY);
    }

    public void OnChatWithLeader()
    {
    }

    
    /// <summary>
    /// Refreshes the selection flags with the same rule as OnCancelFindFamily.
    /// </summary>
    public void SetListEnd()
    {
        m_ui.SetSelectFamily(m_curGuide, !(m_familyDatasDic.Count == 0 || m_applies.Count >= m_applyTotalCount), !m_applies.Contains(m_curGuide));
    }

    public void AddCoin()
    {
        PublicDialogSys.GetInstance().ShowSysTypeDialog(1, null);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Asks the event manager to switch to the ADDMONEY subsystem.
    /// </summary>
    public void AddDiamond()
    {        
        ChangeSysPara para = new ChangeSysPara(true, ESubSys.ADDMONEY);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = para;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }
    #endregion
    #endregion
    #endregion

    # region public
    /// <summary>
    /// Creates the instance on the first call, and again after DestroySys has cleared it.
    /// </summary>
    public static FamilyListSys GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new FamilyListSys();
        }
        return m_instance;
    }
    
    /// <summary>
    /// Only sys 1 calls Init, which loads the bundle asynchronously, so on a first call m_ui is
    /// still null and the UI part is skipped; BundleCall0 later sets the buttons. The top UI is
    /// hidden on every call, whatever active is.
    /// </summary>
    public void SetActive(bool active, int sys = 1)
    {
        m_sys = sys;
        if (sys == 1)
        {
            Init();
        }
        if (m_ui != null)
        {
            m_ui.SetActive(active);   
            if (active)
            {
                SetBtnsState();
            }     
        }

        RefreshMoney();
        SetCommonSysActive(false);
    }
    
    public bool GetActive()
    {
        if(m_ui != null)
        {
            return m_ui.GetActive();
        }
        return false;
    }
    
    /// <summary>
    /// Unregisters first, so no further server messages reach handlers whose table is about to be
    /// cleared. The top UI comes back only when the current subsystem is LOBBY. Dropping the cache
    /// makes the next BundleCall0 browse again from the server.
    /// </summary>
    public void DestroySys()
    {
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, new EventMainType[] { 
          EventMainType.FromServer,
        });
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilyListSys/FamilyListSys");

        bool enterOrStay = (EldaRaCore.GetIntance().CurSubSys == ESubSys.LOBBY);
        SetCommonSysActive(enterOrStay);

        if (m_familyDatasDic != null)
        {
            m_familyDatasDic.Clear();
            m_familyDatasDic = null;
        }
        
        if (m_ui != null)
        {
            m_ui.Destroy();
            m_ui = null;
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }

        if (m_checkDataList != null)
        {
            m_checkDataList.Clear();
            m_checkDataList = null;
        } 

        if (m_msgHandlerDic != null)
        {
            m_msgHandlerDic.Clear();
            m_msgHandlerDic = null;
        }
        
        if (m_sortHelperList != null)
        {
            m_sortHelperList.Clear();
            m_sortHelperList = null;
        }
              
        if (m_instance != null)
        {
            m_instance = null;
        }
    }

    public void HideUI()
    {
        if (m_ui != null)
        {
            m_ui.HideUI();
        }
    }
    #endregion

    #region const
    /// <summary>
    /// Registers for FromServer events and then builds the table. Each entry casts m_paraList
    /// elements by position, so their order and types must match what the sender puts in; a wrong
    /// type throws InvalidCastException.
    /// </summary>
    void InitMsgHandler()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { 
          EventMainType.FromServer,
        });
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handleFamilyCreateRsp",       (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleFamilyCreateRsp((int)serverData.m_paraList[0]);}},
            {"handleFamilyJoinRsp",         (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleFamilyJoinRsp((int)serverData.m_paraList[0], (long)serverData.m_paraList[1]);}},
            {"handleBrowseFamiliesRsp",            (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleBrowseFamiliesRsp((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (List<SFamily_FamilyBase>)serverData.m_paraList[2]);}},
            {"handleFamilyFamilyInfoRsp",   (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleFamilyFamilyInfoRsp((int)serverData.m_paraList[0] , (SFamily_FamilyInfo_Pack)serverData.m_paraList[1], (SFamily_Active)serverData.m_paraList[2]);}},
            {"handleFamilySetNoticeRsp",    (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleFamilySetNoticeRsp((int)serverData.m_paraList[0]);}},
            {"handleFamilyMyAppliesRsp",    (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleFamilyMyAppliesRsp((int)serverData.m_paraList[0], (List<long>)serverData.m_paraList[1]);}},
            {"HandleMoneyChangeCmd",        (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {  HandleMoneyChangeCmd();}},
            {"handleFamilyPlayerInfoRsp",   (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleFamilyPlayerInfoRsp((int)serverData.m_paraList[0] ,(int)serverData.m_paraList[1], (SFamilyPlayer_Pack)serverData.m_paraList[2], (SFamilyPlayer_Active)serverData.m_paraList[3]);}},
            {"handleFamilyRndJoinRsp",      (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleFamilyRndJoinRsp((int)serverData.m_paraList[0]);}},
            {"handleSearchFamilyRsp",       (ServerMsgHandlerDelegate)delegate (FromServerData serverData) {handleSearchFamilyRsp((int)serverData.m_paraList[0], ((List<SFamily_FamilyBase>)serverData.m_paraList[1]));}}
                    
        };      
    }
    /// <summary>
    /// A null result from CheckOpen for SYS_HOLYTOMB means open. When it is closed, the
    /// server-closed text is shown if there is any, and either way nothing is loaded.
    /// </summary>
    void Init()
    {
        bool isOpen = (NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.SYS_HOLYTOMB) == null);
        if (!isOpen)
        {             
            string strInfo = PubMethod.IsServerCloseSys(ELimitSystemType.SYS_HOLYTOMB); 
            if (strInfo != string.Empty )
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(strInfo); 
                return;
            }                     
            return;
        }
        // The load is asynchronous, and setup continues in BundleCall0.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilyListSys/FamilyListSys", AssetType.AT_Ui, (AssetBundleManager.BundleLoadedCallback)BundleCall0);
    }

    /// <summary>
    /// An existing m_ui is reused, and all working lists are rebuilt on every call. The server is
    /// asked for data only when the cache is null: applications only when family_player_ exists
    /// with family_id_ 0, then the first page. Otherwise the page is redrawn from the cache.
    /// InitMsgHandler runs last, after these requests are sent.
    /// </summary>
    void BundleCall0(UnityEngine.Object obj, params object[] _params) 
    {
        GameObject go = EldaRaCore.GetIntance().GetUICameraGO();
        if (m_ui == null)
        {
            m_ui = new FamilyListSysUI(obj, go, this); 
        } 
        m_familyNoticeName = string.Empty;      
        m_applyTotalCount = (int)GameClient.game_client_.getGlobalVar("GV_Family_APPLY_NUM");
        m_sortHelperList = new List<FamilySortHelper>();
        m_applies = new List<long>();
        m_curGroup = 1;
        m_checkDataList = new List<object>();
        m_groupDatasList = new List<FamilyList.FamilyData>();
        if (m_familyDatasDic == null)
        {
            m_familyDatasDic = new Dictionary<long, FamilyList.FamilyData>();
            string cmd = string.Empty;
            if (GameClient.game_client_.family_player_ != null && GameClient.game_client_.family_player_.family_id_ == 0)
            {
                cmd = string.Format("familyMyApplies");
                EldaRaCore.HandleGMCmd(cmd);
            }
            // The arguments are "0", the start index and the sort flag, in the same order
            // SetFamilyList uses, so this asks for offset 0 in ascending order.
            cmd = string.Format("familyBrowseFamiliesRequest {0} {1} {2}","0","0","0");
            EldaRaCore.HandleGMCmd(cmd);
        }
        else
        {   
            SetFamilyList();
        }
        SetBtnsState();
        InitMsgHandler();
    }
    
    /// <summary>
    /// Returns true only when ret is 0; funcName and debug have no effect in this body.
    /// </summary>
    bool CheckSuccess(int ret, string funcName, bool debug = true)
    {
        if (ret != m_ret)
        {
            if (debug)
            {
            }
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Sends ShowTopUI with active as its only parameter.
    /// </summary>
    public void SetCommonSysActive(bool active)
    {
        CommonEventData evtData = new CommonEventData();
        evtData.m_evtType = CommonEventType.ShowTopUI;
        evtData.m_evtParaList = new List<object>();
        evtData.m_evtParaList.Add(active);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.CommonEvent;
        evt.Para = evtData;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }
    
    /// <summary>
    /// Returns null when there is no cache or the guid is not cached.
    /// </summary>
    FamilyList.FamilyData GetFamilyDataByGuide(long guide)
    {
        FamilyList.FamilyData data = null;
        if (m_familyDatasDic == null)
        {
            return data;
        }
        if (m_familyDatasDic.ContainsKey(guide))
        {
            return m_familyDatasDic[guide];
        }
        return null;
    }
    
    /// <summary>
    /// Function buttons are enabled when there is no family_player_, or when its family_id_ is 0.
    /// </summary>
    void SetBtnsState()
    {
        bool state = true;
        if (GameClient.game_client_.family_player_ != null)
        {
            state = GameClient.game_client_.family_player_.family_id_ == 0;
        }
        m_ui.SetFuncBtnsActive(state , m_sys);
    }
    
    /// <summary>
    /// startIndex is (page − 1) × 20. If the server reports families and the cache does not reach
    /// startIndex, the page is requested at that offset and nothing is drawn now;
    /// handleBrowseFamiliesRsp adds the entries and redraws. Otherwise cache positions startIndex
    /// to startIndex + 19 are shown. For example, page 3 with 35 cached and total 45 requests
    /// offset 40, while 60 cached shows entries 40 to 59. When the total is 0, the cache is always
    /// drawn.
    /// </summary>
    void SetFamilyList()
    {
        int startIndex = (m_curGroup - 1) * m_onGroupCount;        
        int group = 0;
        if (m_totalFamilyNum != 0 && m_familyDatasDic.Count <= startIndex)
        {
            int sortType = m_increaseSort == true ? 0 : 1;
            string cmd = string.Format("familyBrowseFamiliesRequest {0} {1} {2}", "0", startIndex.ToString(), sortType.ToString());
            EldaRaCore.HandleGMCmd(cmd);
            
        }
        else
        {
            m_groupDatasList.Clear();
            foreach (KeyValuePair<long, FamilyList.FamilyData> pa in m_familyDatasDic)
            {
                if (group >= startIndex && group < startIndex + m_onGroupCount)
                {
                    m_groupDatasList.Add(pa.Value);
                }
                group++;
            }
            m_ui.SetFamilyList(m_groupDatasList, m_familyDatasDic.Count == 0, "暂时没有军团哦~");
        }   
    }
    
    /// <summary>
    /// Shows an empty list with the not-found text.
    /// </summary>
    void EmptyFamilyList()
    {
        m_ui.SetFamilyList(new List<FamilyList.FamilyData>(), true, "未找到此军团哦~");
    }
        
    /// <summary>
    /// Wraps each cached family in a FamilySortHelper that carries the key for the current sort
    /// type and the direction, sorts the helpers with List.Sort, and re-adds the families in that
    /// order. An unmatched sort type leaves the key fields at their defaults. The cache is keyed by
    /// guid, so Add cannot meet a duplicate here.
    /// </summary>
    void SortFamilyDatas()
    {
        m_sortHelperList.Clear();
        for (int i = 0; i < m_familyDatasDic.Count; i++)
        {
            FamilyList.FamilyData data = m_familyDatasDic.ElementAt(i).Value;
            FamilySortHelper helper = new FamilySortHelper();
            helper.Data = data;
            helper.IncreasingSort = m_increaseSort;
            switch (m_curSortType)
            {
                case FamilyList.SortType.ID:
                    helper.SortType = FamilySortType.Long;
                    helper.SortLong = data.m_guide;
                    break;
                case FamilyList.SortType.FamilyName:
                    helper.SortType = FamilySortType.String;
                    helper.SortStr = data.m_name;
                    break;
                case FamilyList.SortType.LeaderName:
                    helper.SortType = FamilySortType.String;
                    helper.SortStr = data.m_leaderName;
                    break;
                case FamilyList.SortType.Level:
                    helper.SortType = FamilySortType.Int;
                    helper.SortInt = data.m_level;
                    break;
                case FamilyList.SortType.MemberNum:
                    helper.SortType = FamilySortType.Int;
                    helper.SortInt = data.m_num;
                    break;
                case FamilyList.SortType.Limit:
                    helper.SortType = FamilySortType.Int;
                    helper.SortInt = data.m_limit;
                    break;
            }
            m_sortHelperList.Add(helper);
        }
        m_sortHelperList.Sort();
        m_familyDatasDic.Clear();
        for (int i = 0; i < m_sortHelperList.Count;i++)
        {
            FamilyList.FamilyData data = m_sortHelperList[i].Data as FamilyList.FamilyData;
            m_familyDatasDic.Add(data.m_guide, data);
        }
        // The sort header is updated after every re-sort, including the ones triggered by server
        // replies.
        m_ui.SetSortState(m_curSortType,m_increaseSort);
    }

    /// <summary>
    /// The notice is unpackaged with flag false, the opposite flag to the one OnCreateFamily uses
    /// on names.
    /// </summary>
    void SetFamilyNoticeData(SFamily_FamilyInfo_Pack info )
    {
        FamilyList.FamilyListNoticeData data = new FamilyList.FamilyListNoticeData();
         
        data.m_familyNoite = FamilyChamberPredefine.StringPackageFunc(false, info.notice_);

        m_ui.SetFamilyNotice(data);
    }

    #endregion

    #region handle server message
    /// <summary>
    /// Only codes 2 (duplicate name) and 105 (lack window) show anything on failure. On success the
    /// function buttons are hidden, the success panel opens, a sound plays and the list is redrawn.
    /// </summary>
    void handleFamilyCreateRsp(int ret)
    {
        if (!CheckSuccess(ret, "handleFamilyCreateRsp", false))
        {
            if (ret == 2)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("军团名称重复，请重新输入！");
            }

            if (ret == 105)
            {                
                //金钱不足
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
            }
            return;
        }
        m_ui.SetFuncBtnsActive(false, m_sys);
        m_ui.SetCreateFamilySuccessUIActive(true, null);
        PubMethod.PlaySound(AudioType.FamilyCreateSuccess);
        SetFamilyList();
    }

    /// <summary>
    /// Maps reply codes to log entries: 0 shows a flash message, 2 shows entry 1, 4 shows entry 0,
    /// 5 shows the same HandleApplies entry as the cap check, and 102 shows entry 3. Any other code
    /// shows nothing.
    /// </summary>
    void handleFamilyRndJoinRsp(int ret)
    {        
        FamilyHandleType domain = FamilyHandleType.ApplyJoinFamily;
        FamilySysLogDataMap map = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
        if (map == null)
        {
            return;
        }
        if (ret == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("申请已发送！");
        }
        else if (ret == 2)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
        }
        else if (ret == 4)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 0), null);
        }
        else if (ret == 5)
        {
            domain = FamilyHandleType.HandleApplies;
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
        }
        else if(ret == 102)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 3), null);
        }
        else
        {
            CheckSuccess(ret, "handleFamilySetNoticeRsp", false);
        }
    }    
 
    /// <summary>
    /// Shows only the first family found. The second argument is true when it has not been applied
    /// to, and the last is true when it has. The cache is not changed, so OnCancelFindFamily can
    /// restore the normal list.
    /// </summary>
    public void handleSearchFamilyRsp(int ret, List<SFamily_FamilyBase> families_list)
    {
        if (ret == 0)
        {
            List<FamilyList.FamilyData> datas = new List<FamilyList.FamilyData>();
            if (families_list.Count > 0)
            {
                FamilyList.FamilyData data = new FamilyList.FamilyData(families_list[0],
                                            m_applies != null && families_list.Count != 0 && !m_applies.Contains(families_list[0].guid_), false,
                                                        m_applies.Contains(families_list[0].guid_));
                datas.Add(data);
            }
            m_ui.SetFamilyList(datas,datas.Count == 0, "没有找到该军团哦~");    
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("未找到此序号的军团！");
            
            EmptyFamilyList();
        }
    }

    /// <summary>
    /// On success the stored notice is cleared and the selected family's details are requested
    /// again, so the new notice is shown.
    /// </summary>
    void handleFamilySetNoticeRsp(int ret)
    {
        if (!CheckSuccess(ret, "handleFamilySetNoticeRsp", false))
        {
            return;
        }
        m_familyNoticeName = string.Empty;
        string cmd = string.Format("familyFamilyInfoRequest {0}", m_curGuide.ToString());
        EldaRaCore.HandleGMCmd(cmd);          
    }

    /// <summary>
    /// ret is not checked. A player who already has a family gets an empty applications list;
    /// otherwise a non-null list replaces m_applies and re-flags every cached family. A null list
    /// redraws but skips the selection update.
    /// </summary>
    void handleFamilyMyAppliesRsp(int ret, List<long> list)
    {
        if (GameClient.game_client_.family_player_ != null && GameClient.game_client_.family_player_.family_id_ != 0)
        {
            m_applies = new List<long>();
        }
        else if(list != null)
        {
            m_applies = list;            
            foreach(KeyValuePair<long,FamilyList.FamilyData> data in  m_familyDatasDic)
            {
                data.Value.m_applie = m_applies.Contains(data.Value.m_guide);
            }
        }
        SetFamilyList();
        
        if(list == null)
        {
            return;
        }
        m_ui.SetSelectFamily(m_curGuide, (!(m_familyDatasDic.Count == 0 || m_applies.Count >= m_applyTotalCount)), (!list.Contains(m_curGuide)));
    }

    /// <summary>
    /// Rebuilds the creation panel with a new FamilyCreateData only while it is open.
    /// </summary>
    void HandleMoneyChangeCmd()
    {
        if (m_ui != null && m_ui.GetCreateFamilyUIActive())
        {
            m_ui.SetCreateFamilyUIActive(true, new FamilyList.FamilyCreateData());
        }
    }
    
    /// <summary>
    /// On code 0, the guid is added to m_applies locally and selected, applications are requested
    /// again to stay in step with the server, and the cached entry is flagged. For example, with a
    /// cap of 3 and 2 pending, the count becomes 3 and the apply flag becomes false. Code 1 means
    /// joined, and the other codes map to the same log entries as handleFamilyRndJoinRsp.
    /// </summary>
    void handleFamilyJoinRsp(int ret, long familyId)
    {
        FamilyHandleType domain = FamilyHandleType.ApplyJoinFamily;
        FamilySysLogDataMap map = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
        if (ret == 0)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 2), null);
            m_applies.Add(familyId);
            m_curGuide = familyId;
            string cmd = string.Format("familyMyApplies");
            EldaRaCore.HandleGMCmd(cmd);
            m_ui.SetSelectFamily(m_curGuide, (m_applies.Count < m_applyTotalCount), true);
            if (m_familyDatasDic.ContainsKey(familyId))
            {
                m_familyDatasDic[familyId].m_applie = true;
            }
            SetFamilyList();
        }
        else if (ret == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("加入军团成功");
        }
        else if (ret == 2)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
        }
        else if (ret == 4)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 0), null);
        }
        else if (ret == 5)
        {
            domain = FamilyHandleType.HandleApplies;
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 1), null);
        }
        else if(ret == 102)
        {
            FamilySysErrorLogMgr.ShowDialog(domain, map.GetLogData(domain, 3), null);
        }
        else
        {
            CheckSuccess(ret, "handleFamilySetNoticeRsp", false);
        }        
    }
    
    /// <summary>
    /// The total is stored before the result is checked. On failure the page resets to 1 and is
    /// redrawn, but the list is still processed. Guids already cached are skipped, so fetching
    /// pages again adds no duplicates. After re-sorting and redrawing, the first returned family is
    /// selected and its details are requested.
    /// </summary>
    void handleBrowseFamiliesRsp(int ret, int total, List<SFamily_FamilyBase> families_list)
    {
        m_totalFamilyNum = total;
        if (!CheckSuccess(ret, "handleBrowseFamiliesRsp", true))
        {
            m_curGroup = 1;
            SetFamilyList();
        } 
        for (int i = 0; i < families_list.Count; i++)
        {
            if (families_list[i] == null)
            {
                continue;
            }            
            bool haveApply = false;
            if (m_applies != null)
            {
                haveApply = m_applies.Contains(families_list[i].guid_);
            }
            // With m_applies present, the second argument equals !haveApply; when m_applies is
            // null it is false.
            FamilyList.FamilyData data = new FamilyList.FamilyData(families_list[i],
                                        m_applies != null && families_list.Count != 0 && !m_applies.Contains(families_list[i].guid_), !haveApply,
                                            haveApply);
            if (!m_familyDatasDic.ContainsKey(data.m_guide))
            {
                m_familyDatasDic.Add(data.m_guide, data);   
            }                                   
        }

        SortFamilyDatas();      
        SetFamilyList();
          
        if (families_list.Count != 0)
        {
            m_curGuide = families_list[0].guid_;
        }
        
        // Applying is enabled only when applications and the cache are loaded, the cache is not
        // empty and the count is below the cap.
        m_ui.SetSelectFamily(m_curGuide, (m_applies != null && m_familyDatasDic != null && m_familyDatasDic.Count != 0) && m_applies.Count < m_applyTotalCount, !m_applies.Contains(m_curGuide));

        string cmdfam = string.Format("familyFamilyInfoRequest {0}", m_curGuide.ToString());
        EldaRaCore.HandleGMCmd(cmdfam);
    }
    
    /// <summary>
    /// Replies to familyFamilyInfoRequest, which is sent by OnSelectFamily,
    /// handleFamilySetNoticeRsp and handleBrowseFamiliesRsp. A failed code returns without touching
    /// the UI.
    /// </summary>
    void handleFamilyFamilyInfoRsp(int ret , SFamily_FamilyInfo_Pack info, SFamily_Active active)
    {
        if (!CheckSuccess(ret, "handleFamilyPlayerInfoRsp", true))
        {
            return;
        }
        
        // A family not yet cached is added only while the cache holds fewer than 20 entries, which
        // is one page. The list is then re-sorted and redrawn. A known family gets its data
        // refreshed under the same 20-entry limit. Either way its notice is shown.
        if (!m_familyDatasDic.ContainsKey(info.family_id_))
        {
            if(m_familyDatasDic.Count < m_onGroupCount)
            { 
                // Application flags for a new entry are taken from m_curGuide, while the update
                // branch below takes them from info.family_id_.
                m_familyDatasDic.Add(info.family_id_, new FamilyList.FamilyData(info, m_familyDatasDic.Count != 0 && m_applies.Count < m_applyTotalCount, !m_applies.Contains(m_curGuide), m_applies.Contains(m_curGuide), info.leader_id_));
            }
            SortFamilyDatas();      
            SetFamilyList();
        }
        else
        {
            if (m_familyDatasDic.Count < m_onGroupCount)
            {
                m_familyDatasDic[info.family_id_].SetData(info, m_familyDatasDic.Count != 0 && m_applies.Count < m_applyTotalCount, !m_applies.Contains(info.family_id_), m_applies.Contains(info.family_id_), info.leader_id_);
            }
            
        }
        SetFamilyNoticeData(info);
        
        m_ui.SetSelectFamily(m_curGuide, (m_familyDatasDic.Count != 0 && m_applies.Count < m_applyTotalCount), !m_applies.Contains(m_curGuide));
    }

    /// <summary>
    /// The payload is ignored; only the button state is re-evaluated.
    /// </summary>
    void handleFamilyPlayerInfoRsp(int ret ,int self_flag, SFamilyPlayer_Pack info, SFamilyPlayer_Active active)
    {
        SetBtnsState();
    }

    /// <summary>
    /// Opens the gold-lack window only when the right button is pressed.
    /// </summary>
    void OnCreateFaileCall(DialogEventType type, object para)
    {
        if (type == DialogEventType.RightBtn)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack);
        }
    }

    /// <summary>
    /// Values come from EldaRaCore's player_ and stay 0 when it is null. They are passed as money
    /// first and then coin.
    /// </summary>
    void RefreshMoney()
    {
        if (m_ui != null)
        {
            double ownCoin = 0;
            double ownMoney = 0;
            double ownTicket = 0;
            SUserPlayer player = EldaRaCore.GetIntance().player_;
            if (player != null)
            {
                ownCoin = player.coin_;
                ownMoney = player.money_;
                ownTicket = player.appearace_ticket_num_;
            }
            m_ui.RefreshMoneyCount(ownMoney, ownCoin);
        }
    }
    #endregion
}
