/*
 * Holds client session data used across scenes: server lists, the player's server history,
 * dialogue-skip state, double-reward checks, and store and overtime data objects. Server lists
 * come from configData by platform, with forbidden-expansion entries removed. The history lives in
 * historyGateData; SetCurGateServer reorders it and SaveLastGateInfo writes it as JSON. Dialogue
 * skipping is read from and written to the PreserveSetting singleton, except for battle types that
 * always skip. The double checks compare the current DoubleRevenueSys type with the scene type, a
 * scene data id and the doubles RegressPackSysManager reports open.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using LitJson;
using System.IO;
using Protocol;
using ProtoTable;
using Network;

public class TGDataMgr 
{
    private const string m_skipOpPath = "SkipOpSet";
    /// <summary>
    /// Off: a created field from the core switches to the battle at once (PreLoginSys).
    /// </summary>
    public static bool DataSwitch;
    public GateWayInfo cur_gate_;
    public NetConfigData configData;
    /// <summary>
    /// History file in Unity's persistent data folder; SaveLastGateInfo overwrites it whole.
    /// </summary>
    public static string HistoryGatePath = Application.persistentDataPath + "/last_servers.json";
    /// <summary>
    /// Null until assigned elsewhere or created by SetCurGateServer; while it is null,
    /// GetLastGateList returns an empty list.
    /// </summary>
    public HistoryServerListData historyGateData = null;
    public GameClient.SSceneData m_sceneData;
    public int m_fieldID;
    public byte m_localTeamID;
    private bool m_skipHeroOp;
    public GameClient.AddTimesData m_addTimesData;
    public GameClient.VarietyStoreData m_varietyStoreData;
    public GameClient.STimeLimitDiscountData m_timeLimitDiscountData;
    public PlayerDailyDiscountStatus m_playerDailyDiscountStatus;
    /// <summary>
    /// MaxType until set; RewardBoxIsDouble compares it with RuneActivityScene and with enum value
    /// 0.
    /// </summary>
    public ActivitySceneType type=ActivitySceneType.MaxType;
    public bool isOpenForAddtimes = false;
    public bool isOpenForRefreshStore = false;  // 进出场景要引导商城刷新
    public int m_currOtherSceneType;
    /// <summary>
    /// RewardBoxIsDouble clears these two flags when its matching black-market branch fires.
    /// </summary>
    public bool doubleSecret47 = false;
    public bool doubleSecret48 = false;
    public bool doubleSecret42 = false;
    public bool GerneralStory = false;
    public bool isEnterLobby = false;

    /// <summary>
    /// Starts at -1; RewardBoxIsDouble matches it against the Secret401 to Secret403 ids.
    /// </summary>
    public int secretValleyEnterSceneID = -1;
    public int sysType;
    public GameClient.ESceneType m_currSceneType = GameClient.ESceneType.ST_Max;
    public int m_currSceneDataId = -1;
    /// <summary>
    /// The overtime and store data objects start non-null so their getters work before any server
    /// data arrives; m_sceneData starts null.
    /// </summary>
    public TGDataMgr()
    {
        m_sceneData = null;
        m_fieldID = 0;

        m_skipHeroOp = false;

        // 加时赛数据
        m_addTimesData = new GameClient.AddTimesData();
        //各种商店
        m_varietyStoreData = new GameClient.VarietyStoreData();
        //限时折扣商店
        m_timeLimitDiscountData = new GameClient.STimeLimitDiscountData();
    }

    /// <summary>
    /// 获取共通的服务器列表
    /// </summary>
    /// <returns></returns>
    public List<GateWayInfo> GetGateList(EGatePlatform platform)
    {
        // Starts empty, so a missing configData gives an empty list.
        List<GateWayInfo> gateList = new List<GateWayInfo>();
        if (configData != null)
        {
            // QQ and WX have their own lists; every other platform, guest included, uses the guest
            // list.
            if (platform == GameClient.EGatePlatform.RELATION_QQ)
                gateList = configData.QQGateList;
            else if (platform == GameClient.EGatePlatform.RELATION_WX)
                gateList = configData.WXGateList;
            else
                gateList = configData.GuestGateList;
        }
        //删掉“不可扩展”的服务器信息
        List<GateWayInfo> RemoveList = new List<GateWayInfo>();
        // Matches are collected first and removed afterwards, because removing inside an index
        // loop would skip the element after each removed one.
        for (var i = 0; i < gateList.Count; i++)
        {
            if (gateList[i].state_ == (int)GateWayInfo.EServerState.ExpandForbidden)
            {
                RemoveList.Add(gateList[i]);
            }
        }
        for (var i = 0; i < RemoveList.Count; i++)
        {
            gateList.Remove(RemoveList[i]);
        }
        return gateList;
    }

    /// <summary>
    /// 获取历史服
    /// </summary>
    /// <param name="openId"></param>
    /// <returns></returns>
    public List<GateWayInfo> GetLastGateList(string openId)
    {
        List<GateWayInfo> history_list = new List<GateWayInfo>();
        if (historyGateData != null)
        {
            history_list = historyGateData.GetGateWayInfoList(openId);
        }
        EGatePlatform pform;
        // The platform is fixed to guest, so history is always checked against the guest server
        // list.
        pform = EGatePlatform.RELATION_GUEST;

        List<GateWayInfo> ret_list = new List<GateWayInfo>();
        List<GateWayInfo> server_list = GetGateList(pform);
        // The result keeps the history order, newest first since SetCurGateServer inserts at the
        // front. It holds the current server entries rather than the stored copies, and history
        // servers no longer listed are dropped.
        for(int i = 0; i < history_list.Count; ++i)
        {
            for(int j = 0; j < server_list.Count; ++j)
            {
                if (server_list[j].server_id_ == history_list[i].server_id_)
                {
                    ret_list.Add(server_list[j]);
                }
            }
        }
        return ret_list;
    }

    public ServerSateInfo GetServerSateInfo(int state)
    {
        // Returns the first entry whose state matches, or null when none does or configData is
        // null.
        ServerSateInfo sateInfo = null;
        if (configData != null)
        {
            for(int i = 0; i < configData.StateInfoList.Count; ++i)
            {
                if(configData.StateInfoList[i].state == state)
                {
                    sateInfo = configData.StateInfoList[i];
                    break;
                }
            }
        }
        return sateInfo;
    }

    // 保存当前选择的服务器
    public void SetCurGateServer( string openId, GateWayInfo gateInfo)
    {
        if (historyGateData == null)
            historyGateData = new HistoryServerListData();
        LastGateWayInfo lastGateInfo = null;

        // An existing record for the same openId and server is reused and moved to the front
        // rather than duplicated.
        bool bFind = false;
        for (int i = 0; i < historyGateData.LastGateList.Count; ++i)
        {
            if (historyGateData.LastGateList[i].OpenId == openId && historyGateData.LastGateList[i].server_id_ == gateInfo.server_id_)
            {
                bFind = true;
                lastGateInfo = historyGateData.LastGateList[i];
                break;
            }
        }
        // The history changes only in memory here; SaveLastGateInfo writes it to disk.
        cur_gate_ = gateInfo;
        if (lastGateInfo == null)
        {
            lastGateInfo = new LastGateWayInfo();
        }
        else
        {
            historyGateData.LastGateList.Remove(lastGateInfo);
        }
        lastGateInfo.OpenId = openId;
        lastGateInfo.ip_str_ = gateInfo.ip_str_;
        lastGateInfo.port_ = gateInfo.port_;
        lastGateInfo.server_id_ = gateInfo.server_id_;
        lastGateInfo.server_name_ = gateInfo.server_name_;
        lastGateInfo.show_index = gateInfo.show_index;
        lastGateInfo.state_ = gateInfo.state_;
        lastGateInfo.zone_id_ = gateInfo.zone_id_;
        lastGateInfo.zone_name_ = gateInfo.zone_name_;

        // Inserting at index 0 keeps the history most-recent first. Example: history A, B and
        // selecting B gives B, A.
        historyGateData.LastGateList.Insert(0, lastGateInfo);
    }

    public void SaveLastGateInfo()
    {
        if(historyGateData != null)
        {
            // Serialises the whole history with LitJson and replaces the file; file errors
            // propagate to the caller.
            string jData = LitJson.JsonMapper.ToJson(historyGateData);
            File.WriteAllText(HistoryGatePath, jData);
        }
    }
    /// <summary>
    /// 获取卡牌
    /// </summary>
    /// <returns></returns>
    public CardBag GetCardBag()
    {
        // Read straight from the static GameClient.game_client_; nothing is cached here.
        return GameClient.game_client_.card_bag_;
    }
     /// <summary>
    /// 获取道具
    /// </summary>
    /// <returns></returns>
    public GameItemBag GetItemBag()
    {
        return GameClient.game_client_.item_bag_;
    }
    public void ReLoginInit()
    {
        isEnterLobby = false;
    }
    /// <summary>
    /// 战斗类型强制跳过对话，其它根据设置来
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool ForceSkipOp(FieldEnterType type)
    {
        // Seven battle types always skip hero dialogue; any other type returns false and falls
        // back to the saved setting.
        bool forceSkip = false;
        switch (type)
        {
            case FieldEnterType.JJC:
            case FieldEnterType.JJC_Defend:
            case FieldEnterType.Mine:
            case FieldEnterType.Mine_Defend:
            case FieldEnterType.TeamPvE:
            case FieldEnterType.PK:
            case FieldEnterType.PVP_Player:
                forceSkip = true;
                break;
        }
        return forceSkip;
    }
    /// <summary>
    /// 从存盘中读取
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public void ReadSkipHero(FieldEnterType type)
    {
        // The main scene uses its own saved setting. Forced types skip without reading storage,
        // and the rest use the battle setting.
        if (type == FieldEnterType.Scene )
        {
            m_skipHeroOp = PreserveSetting.GetInstance().SkipHeroOp4Scene;
        }
        else
        {
            if (ForceSkipOp(type))
            {
                m_skipHeroOp = true;
            }
            else
            {
                m_skipHeroOp = PreserveSetting.GetInstance().SkipHeroOp4Other;
            }
        }
    }
    /// <summary>
    /// Reflects the last ReadSkipHero or SetSkipHeroOp call; false before either.
    /// </summary>
    public bool GetSkipHeroOp()
    {
        return m_skipHeroOp;
    }

    /// <summary>
    /// Checks the double-revenue branches in order and returns true on the first that holds. dataId
    /// defaults to -1, which matches none of the id checks, so the id-based cases need it passed.
    /// </summary>
    public bool CheckSetDouble(byte sceneType, int dataId = -1)
    {
        // The active double-revenue type is read from the DoubleRevenueSys singleton on every
        // call.
        int type1 = DoubleRevenueSys.GetInstance().sysType;
        bool bSet = false;

        if (sceneType == (int)ESceneType.ST_TIMELIMITED && type1 == (int)Protocol.OperatingActivities.DR_ORGAN_SYS)
        {
            bSet = true;
        }
        else if (sceneType == (int)ESceneType.ST_COIN && type1 == (int)Protocol.OperatingActivities.DR_COIN_SYS)
        {
            bSet = true;
        }
        else if (sceneType == (int)ESceneType.ST_ACTIVITYSTORY && type1 == (int)Protocol.OperatingActivities.DR_PLAYERLEVELSTORE_301_SYS && dataId == (int)ESecretScenceType.Secret401)
        {
            bSet = true;
        }
        else if (sceneType == (int)ESceneType.ST_ACTIVITYSTORY && type1 == (int)Protocol.OperatingActivities.DR_PLAYERLEVELSTORE_302_SYS && dataId == (int)ESecretScenceType.Secret402)
        {
            bSet = true;
        }
        else if ((sceneType == (int)ESceneType.ST_ACTIVITYSTORY && type1 == (int)Protocol.OperatingActivities.DR_PLAYERLEVELSTORE_303_SYS && dataId == (int)ESecretScenceType.Secret403) || 
            (sceneType == (int)ESceneType.ST_ACTIVITYSTORY && RegressPackSysManager.getInstance().JudgeOpenDouble(43)))
        {
            // The second half ignores the current type: any activity-story scene counts once
            // RegressPackSysManager reports double 43 open.
            bSet = true;
        }
        else if (type1 == (int)Protocol.OperatingActivities.DR_BLACKMARKET_301_SYS && (dataId == 301 || dataId == 302 || dataId == 303) || 
            (sceneType == (int)ESceneType.ST_TREASUREHUNTACT && RegressPackSysManager.getInstance().JudgeOpenDouble((int)OperatingActivities.DR_BLACKMARKET_301_SYS)))
        {
            // && binds tighter than ||. This branch holds for the 301 black-market type with
            // dataId 301 to 303 in any scene, or for a treasure-hunt scene whenever that double is
            // open in RegressPackSysManager, whatever the current type. The next branch has the
            // same shape for 302.
            bSet = true;
        }
        else if (type1 == (int)Protocol.OperatingActivities.DR_BLACKMARKET_302_SYS && (dataId == 304 || dataId == 305 || dataId == 306) || 
            (sceneType == (int)ESceneType.ST_MARKETACT && RegressPackSysManager.getInstance().JudgeOpenDouble((int)OperatingActivities.DR_BLACKMARKET_302_SYS)))
        {
            bSet = true;
        }
        else if ((type1 == (int)Protocol.OperatingActivities.DR_CHALLENGE_LEAGUE_SYS) && (sceneType == (int)ESceneType.ST_OUTSIDE_LORD_DUEL)
            || (sceneType == (int)ESceneType.ST_OUTSIDE_LORD_DUEL && RegressPackSysManager.getInstance().JudgeOpenDouble((int)OperatingActivities.DR_CHALLENGE_LEAGUE_SYS)))
        {
            // Holds for the challenge-league type in a lord-duel scene, or for a lord-duel scene
            // with that double open in RegressPackSysManager.
            bSet = true;
        }
        else if ((type1 == (int)Protocol.OperatingActivities.DR_REPRESS_BRAND_SYS && sceneType == (int)ESceneType.ST_PETROLEUM_RAID))
        {
            bSet = true;
        }
        return bSet;
    }

    /// <summary>
    /// Works on the data manager returned by EldaRaCore.GetIntance().GetDataMgr(), not on this
    /// object. It clears doubleSecret47 or doubleSecret48 there when those branches match; the
    /// flags themselves are not read here.
    /// </summary>
    public bool RewardBoxIsDouble()
    {
        bool isDouble = false;
        int type1 = DoubleRevenueSys.GetInstance().sysType;
        var dataMgr = EldaRaCore.GetIntance().GetDataMgr();

        if (type1 == (int)Protocol.OperatingActivities.DR_BLACKMARKET_302_SYS && dataMgr.type == ActivitySceneType.RuneActivityScene)
        {
            isDouble = true;
            dataMgr.doubleSecret47 = false;
        }
        else if (type1 == (int)Protocol.OperatingActivities.DR_BLACKMARKET_301_SYS && (int)dataMgr.type == 0)
        {
            isDouble = true;
            dataMgr.doubleSecret48 = false;
        }
        else if (type1 == (int)Protocol.OperatingActivities.DR_PLAYERLEVELSTORE_301_SYS && dataMgr.secretValleyEnterSceneID == (int)ESecretScenceType.Secret401)
        {
            isDouble = true;
        }
        else if (type1 == (int)Protocol.OperatingActivities.DR_PLAYERLEVELSTORE_302_SYS && dataMgr.secretValleyEnterSceneID == (int)ESecretScenceType.Secret402)
        {
            isDouble = true;
        }
        else if (type1 == (int)Protocol.OperatingActivities.DR_PLAYERLEVELSTORE_303_SYS && dataMgr.secretValleyEnterSceneID == (int)ESecretScenceType.Secret403)
        {
            isDouble = true;
        }
        return isDouble;
    }
    /// <summary>
    /// 保存到存盘
    /// </summary>
    /// <param name="skip"></param>
    /// <param name="type"></param>
    public void SetSkipHeroOp(bool skip, FieldEnterType type)
    {
        // A main-scene choice is saved to the scene setting. Forced battle types turn skipping on
        // without saving, so the player's battle setting is kept; other types save to the battle
        // setting.
        if (type == FieldEnterType.Scene)
        {
            PreserveSetting.GetInstance().SkipHeroOp4Scene = skip;
            m_skipHeroOp = skip;
        }
        else
        {
            if (ForceSkipOp(type))
            {
                m_skipHeroOp = true;
            }
            else
            {
                PreserveSetting.GetInstance().SkipHeroOp4Other = skip;
                m_skipHeroOp = skip;
            }
        }
    }

    public void SetAddTimesData(AddTimesData addTimesStart)
    {
        m_addTimesData = addTimesStart;

    }

    public AddTimesData GetAddTimesData()
    {
        return m_addTimesData;
    }

    public void SetVarietyStoreData(VarietyStoreData VarietyStoreData)
    {
        m_varietyStoreData = VarietyStoreData;
    }

    public VarietyStoreData GetVarietyStoreData()
    {
        return m_varietyStoreData;
    }

    public bool GetVarietyStoreDataState()
    {
        // Relies on m_varietyStoreData being non-null; the constructor creates one, and only
        // SetVarietyStoreData can replace it.
        return m_varietyStoreData.open_flag;
    }
}
