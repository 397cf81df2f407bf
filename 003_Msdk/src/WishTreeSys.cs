/*
 * Drives the wishing-tree feature by sending text commands through EldaRaCore.HandleGMCmd and
 * taking the replies as FromServer events, which HandleMessage routes by command name to the
 * handler table built in initEventHandler. Enter checks the open-day limit, loads the UI prefab
 * asynchronously, requests tree info for a player id (0 means the local player's own tree) and
 * shows the panel unless m_dontShowUI is set. Tree-info replies refresh WishTreeUI and the hint
 * callback, and reward replies show rewards, refresh seeds and may re-enter silently. Exit
 * unregisters the handler, drops the singleton and frees the UI and its bundle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;


public class WishTreeSys : IEventHandler
{
    /// <summary>
    /// Created lazily by getinstance and cleared by Exit, so the next getinstance builds a fresh
    /// instance that registers for events again.
    /// </summary>
    private static WishTreeSys m_instance;
    /// <summary>
    /// Keys must match the m_cmd strings carried by FromServerData; set to null by Exit.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> m_serverMsgEventDic;

    private WishTreeUI m_ui;
    /// <summary>
    /// Id of the tree being viewed, where 0 is the local player's own tree; it is also the target
    /// of the doWishingTreeReward request.
    /// </summary>
    private long m_curPlayerId;
    private System.Action m_showTreeFxu;
    private System.Action<bool> m_wishingFxu;
    private System.Action<int, bool> m_hintBack;
    private System.Action m_refreshSeedUi;
    /// <summary>
    /// While true, the next tree-info reply for m_curPlayerId only calls m_wishingFxu(false) and
    /// returns, with no UI refresh or hint update; Enter resets it to false.
    /// </summary>
    public bool m_isGetData = false;
    /// <summary>
    /// Set by RefreshMyHint and cleared when a reply for id 0 arrives while another player's tree
    /// is being viewed.
    /// </summary>
    private bool m_isGetFrendData;

    /// <summary>
    /// One-shot flag: the next Enter skips ShowPanel and then clears it.
    /// </summary>
    private bool m_dontShowUI = false;
    private int m_wishMaxCount = 0;
    /// <summary>
    /// Set when a farm-refresh reply carries a negative code, passed to the reward dialog, then
    /// cleared by handleDoWishingTreeRewards.
    /// </summary>
    private bool m_isDouble = false;

    public WishTreeSys()
    {
        // Exit must unregister with the same two event types.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.ChangeSys);
        m_wishMaxCount = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WishingTreeDailyCount");
        initEventHandler();
    }

    public static WishTreeSys getinstance()
    {
        if (m_instance == null)
        {
            m_instance = new WishTreeSys();
        }
        return m_instance;
    }

    private void initEventHandler()
    {
        Dictionary<string, ServerMsgHandlerDelegate> tmpDic = new Dictionary<string, ServerMsgHandlerDelegate>();
        // Each lambda casts m_paraList by position, so the sender must supply exactly this order
        // and these types; handleWishingTreeInfo, for example, expects [long id,
        // HomeLandWishTreeInfo], and a wrong type throws an InvalidCastException.
        tmpDic.Add("handleWishingTreeInfo", (ServerData) => { handleWishingTreeInfo((long)ServerData.m_paraList[0], (GameClient.HomeLandWishTreeInfo)ServerData.m_paraList[1]); });
        tmpDic.Add("handleDoWishingTree", (ServerData) => { handleDoWishingTree((int)ServerData.m_paraList[0]); });
        tmpDic.Add("handleDoWishingTreeRewards", (ServerData) => { handleDoWishingTreeRewards((int)ServerData.m_paraList[0], (List<GameClient.PlayerReward>)ServerData.m_paraList[1]); });
        tmpDic.Add("handleWishingTreeBrowseLogs", (ServerData) => { handleWishingTreeBrowseLogs((int)ServerData.m_paraList[0], (int)ServerData.m_paraList[1], (List<GameClient.HomeLandWishTreeLog>)ServerData.m_paraList[2]); });

        tmpDic.Add("HandleRefreshFarmCmd", (data) => { HandleRefreshFarmCmd(data.m_paraList); });

        m_serverMsgEventDic = tmpDic;
    }
    void InitUI()
    {
        if (m_ui != null)
        {
            return;
        }
        // The load completes later in bundleCall; until then m_ui stays null, so ShowPanel and the
        // refresh in handleWishingTreeInfo do nothing.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(WishTreeUI.m_goStr, AssetType.AT_Ui, bundleCall);

    }
    void bundleCall(UnityEngine.Object gbAb, params object[] _param)
    {
        GameObject m_parent = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject m_bundle = PubMethod.GetInstanceGobyPrefab((GameObject)gbAb, m_parent);
        // The UI keeps the m_wishingFxu delegate it receives here, so a later GetTreeFxuAction
        // call does not change the callback the UI uses.
        m_ui = new WishTreeUI(m_bundle, OnClickWish, m_wishingFxu);
    }

    /// <summary>
    /// Requests tree info for id without going through Enter; because m_isGetData is set, the
    /// matching reply only calls m_wishingFxu(false) and returns.
    /// </summary>
    public void RefreshMyHint(long id = 0)
    {
        m_isGetFrendData = true;
        m_curPlayerId = id;
        m_isGetData = true;
        EldaRaCore.HandleGMCmd("getWishingTreeInfo " + id);
    }

    public void Enter(long playerId = 0)
    {
        string limitDes = GetWishTreeStatue();
        // A non-empty string means the system is still locked, so Enter does nothing.
        if (!string.IsNullOrEmpty(limitDes))
        {
            return;
        }

        InitUI();

        m_isGetData = false;
        m_curPlayerId = playerId;

        // For example, playerId 0 sends "getWishingTreeInfo 0".
        string cmdStr = string.Format("getWishingTreeInfo {0}", m_curPlayerId);
        EldaRaCore.HandleGMCmd(cmdStr);

        if (!m_dontShowUI)
        {
            ShowPanel(true);
        }
        m_dontShowUI = false;
    }

    public void Exit()
    {
        // After this the object no longer receives events and getinstance will create a new one.
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, EventMainType.FromServer, EventMainType.ChangeSys);
        m_instance = null;
        m_serverMsgEventDic = null;
        m_showTreeFxu = null;
        m_wishingFxu = null;
        m_hintBack = null;
        m_refreshSeedUi = null;
        m_wishMaxCount = 0;

        if (m_ui != null)
        {
            m_ui.Exit();
            m_ui = null;
        }
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(WishTreeUI.m_goStr);
    }

    public void ShowPanel(bool active)
    {
        if (m_ui != null)
        {
            m_ui.SetUIActive(active);
        }
    }

    public void GetTreeFxuAction(System.Action treeFxu, System.Action<bool> wishingFxu, System.Action<List<string>> logs, System.Action<int, bool> wishingHint, System.Action refreshSeed)
    {
        m_showTreeFxu = treeFxu;
        m_wishingFxu = wishingFxu;
        m_hintBack = wishingHint;
        m_refreshSeedUi = refreshSeed;
    }

    /// <summary>
    /// Returns an empty string when the system is open. Otherwise it fills the days still to wait
    /// into the warning: with a limit of 7 days and 5 days since the server opened, the format
    /// argument is 2.
    /// </summary>
    public string GetWishTreeStatue()
    {
        string limitDes = PubMethod.CheckSysOpenWithWarningString(ELimitSystemType.ELST_WishTree);
        if (!string.IsNullOrEmpty(limitDes))
        {
            int openDays = ClientImport.getServerOpenDays(GameClient.game_client_.local_client_id_);
            SLimitSystemData limitData = GameClient.game_client_.getLimitSystemData((int)ELimitSystemType.ELST_WishTree);
            if (limitData != null)
            {
                int limit_open_server_days = limitData.limit_open_server_days_;
                if (openDays < limit_open_server_days)
                {
                    limitDes = string.Format(limitDes, (limit_open_server_days - openDays));
                }
            }
        }
        return limitDes;
    }

    /// <summary>
    /// Only FromServer events with a registered command return true; ChangeSys events and unknown
    /// commands return false.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData ServerData = (FromServerData)evt.Para;
            if (m_serverMsgEventDic.ContainsKey(ServerData.m_cmd))
            {
                m_serverMsgEventDic[ServerData.m_cmd](ServerData);
                return true;
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }


    void HandleRefreshFarmCmd(List<object> para)
    {
        int retCode = (int)para[0];
        // Only a negative code sets the flag, and a non-negative code leaves the current value
        // unchanged.
        if (retCode < 0)
        {
            m_isDouble = true;
        }
    }

    void handleWishingTreeInfo(long id, GameClient.HomeLandWishTreeInfo info)
    {
        // Example: while friend 123's tree is viewed after RefreshMyHint, a reply for id 0 clears
        // the flag and is then ignored because 0 differs from 123.
        if (m_isGetFrendData && id == 0 && m_curPlayerId != 0)
        {
            m_isGetFrendData = false;
        }
        if (id == m_curPlayerId)
        {
            if (m_wishingFxu != null)
            {
                m_wishingFxu(false);
            }
            if (m_isGetData)
            {
                m_isGetData = false;
                return;
            }

            if (m_ui != null)
            {
                m_ui.RefreshSecenes(info, (int)m_curPlayerId);
            }
            bubbleState(info);

        }
    }

    void bubbleState(GameClient.HomeLandWishTreeInfo info)
    {
        if (m_hintBack == null || info == null) { return; }
        // Own tree: no wish time with stat 0 gives hint code 1, no wish time with stat 1 gives
        // code 2, and anything else turns the hint off.
        if (m_curPlayerId == 0)
        {
            long curTime = info.player_wish_time;
            if (curTime == 0 && info.home_wish_stat == 0)
            {
                //hint 闪动
                m_hintBack(1, true);
            }
            else if (curTime == 0 && info.home_wish_stat == 1)
            {
                m_hintBack(2, true);
            }
            else
            {
                m_hintBack(0, false);
            }
        }
        else
        {
            // Friend tree: stat 2 turns the hint off; otherwise the hint lights only if the local
            // player has no positive wish time there and the tree is below its maximum count.
            if (info.home_wish_stat == 2)
            {
                m_hintBack(0, false);
                return;
            }
            Dictionary<long, long> idToTimeMap = info.player_id_to_time_map;
            long id = ClientImport.getPlayerDBId(game_client_.local_client_id_);
            // A missing entry counts as 0, which means the local player has not wished on this
            // tree.
            long curTime = idToTimeMap.ContainsKey(id) ? idToTimeMap[id] : 0;
            if (curTime <= 0 && info.home_cur_wish_count < info.home_max_count)
            {
                //hint 闪动
                m_hintBack(1, true);
            }
            else
            {
                m_hintBack(0, false);;
            }
        }
    }

    void handleDoWishingTree(int ret)
    {
        // Code 0 plays the tree effect and stops the wishing effect, code 1 only shows a failure
        // message, and any other code does nothing.
        if (ret == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("操作成功");
            if (m_showTreeFxu != null)
            {
                m_showTreeFxu();
            }
            if(m_wishingFxu != null)
            {
                m_wishingFxu(false);
            }
        }
        else if (ret == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("操作失败");
        }
    }

    void handleDoWishingTreeRewards(int trigger_type, List<GameClient.PlayerReward> list)
    {
        // A non-empty list shows the reward dialog with the current double flag. An empty list
        // with trigger 3 shows a message and returns before m_isDouble is cleared.
        if (list.Count > 0)
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(list, false, null, "Plan1", m_isDouble);
        }
        else if (list.Count == 0 && trigger_type == 3)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有可许愿好友喔~");
            return;
        }
        m_isDouble = false;
        // Skipped if GetTreeFxuAction was never called, as in handleDoWishingTree.
        if (m_refreshSeedUi != null)
        {
            m_refreshSeedUi();
        }
        //trigger_type 3 刷新红点
        if (trigger_type == 3 
            || trigger_type == 2)
        {
            string cmdStr = "requestFriendWishStat ";
            EldaRaCore.HandleGMCmd(cmdStr);
        }
        if (trigger_type == 1 && m_showTreeFxu != null)
        {
            m_showTreeFxu();
        }

        if (trigger_type == 3)
        {
            // Reloads the current tree's data without calling ShowPanel again.
            m_dontShowUI = true;
            Enter(m_curPlayerId);
        }
    }

    void handleWishingTreeBrowseLogs(int ret, int count, List<GameClient.HomeLandWishTreeLog> logs)
    {
        for (int i = 0; i < logs.Count; i++)
        {
            Debug.Log(logs[i]);
        }
    }

    //request
    void OnClickWish()
    {
        string cmdStr = string.Format("doWishingTreeReward {0}", m_curPlayerId);
        EldaRaCore.HandleGMCmd(cmdStr);
    }

    public void OnClickWishAll()
    {
        // Missing tree info or friend list returns silently; the daily cap and an empty friend
        // list each show a message instead.
        if (game_client_.m_homeWishTreeInfo == null
            || game_client_.friend_sys_.friends_ == null)
        {
            return;
        }

        if (game_client_.m_homeWishTreeInfo.player_wish_count >= m_wishMaxCount)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("今日许愿次数已达上限");
            return;
        }

        List<SPlayerFriendInfo> friendInfos = game_client_.friend_sys_.friends_;
        if (friendInfos == null || friendInfos.Count <= 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有好友");
            return;
        }

        string cmdStr = "oneKeyWishingTree";
        EldaRaCore.HandleGMCmd(cmdStr);
    }

    /// <summary>
    /// Switches to the own tree (id 0); m_dontShowUI makes Enter skip ShowPanel.
    /// </summary>
    public void OnClickGoHome()
    {
        m_isGetData = true;
        m_curPlayerId = 0;
        m_dontShowUI = true;
        Enter();
    }
}
