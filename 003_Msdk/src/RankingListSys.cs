/*
 * Shows ranking boards in the client: the arena board plus several billboard types, each fetched
 * from the server with a text command and cached per board. Entering the system builds
 * RankingListSysUI and calls RefreshRankingList. That call either redraws from the cache or sends
 * the board's command and shows an empty list. The handlers registered in RegisterHandler store
 * each reply, mark the board refreshed, start a ten-second throttle and redraw if that board is
 * still selected. RefreshCurRankingList turns cached entries into RankingListItemData rows, then
 * handleSetBillBoarData builds the local player's own row, from the list when present or else from
 * GameClient state.
 */
using System.Collections.Generic;
using static GameClient;
using ProtoTable;
using UnityEngine;

/// <summary>
/// Runs as a SubSysBase for ESubSys.RanklingList. ExitSys resets only the refresh flags, the UI and
/// the family dialog, so the board caches, throttle times and the family-request flag carry over to
/// the next visit.
/// </summary>
public class RankingListSys : SubSysBase, IRankingList
{
    /// <summary>
    /// Created in EnterSys and destroyed in ExitSys. RefreshRankingList, RefreshCurRankingList and
    /// handleSetBillBoarData call it directly, so they must only run while it is set.
    /// </summary>
    RankingListSysUI m_rankingSysUI;
    /// <summary>
    /// Selected board; it decides which cache RefreshCurRankingList reads, which cache ClickPlayer
    /// searches, and whether an incoming reply is drawn at once.
    /// </summary>
    private EBillBoardType m_rankingType;
    /// <summary>
    /// Written only when a command is actually sent, never on a tab switch alone.
    /// </summary>
    private EBillBoardType m_requestedType; // 最近一次请求的榜单
    /// <summary>
    /// Arena cache keyed by db player id. Only a non-empty arena reply replaces it, so an empty
    /// reply keeps the previous contents.
    /// </summary>
    private Dictionary<long, SChallegeInfo> m_challegeInfoDic = new Dictionary<long, SChallegeInfo>(); // 服务器数据
    /// <summary>
    /// Billboard caches: the outer key is the board type as int, the inner key the db player id.
    /// Each reply replaces the whole inner dictionary for its board, even with an empty one.
    /// </summary>
    private Dictionary<int, Dictionary<long, SBillBoardData>> m_rankingDataDic = new Dictionary<int, Dictionary<long, SBillBoardData>>(); // 服务器数据
    /// <summary>
    /// Its keys are the boards that can be requested, and the same key set seeds m_refreshDic in
    /// EnterSys. A board type absent here is never requested and is drawn from whatever cache it
    /// has.
    /// </summary>
    private Dictionary<int, string> m_borardTypeToCmdDic; //获取排行榜数据命令对象
    /// <summary>
    /// True once a reply for that board has arrived during the current visit. ExitSys clears it, so
    /// each new visit goes through the request check again.
    /// </summary>
    private Dictionary<int, bool> m_refreshDic = new Dictionary<int, bool>(); // 已刷新列表
    /// <summary>
    /// Earliest Time.realtimeSinceStartup at which a board may be requested again; it is set on
    /// every reply and kept across ExitSys.
    /// </summary>
    private Dictionary<int, float> m_nextTime = new Dictionary<int, float>(); // 限制客户端访问频率
    /// <summary>
    /// Seconds added to the arrival time; e.g. a reply at 100.0 s blocks a new request for that
    /// board until 110.0 s.
    /// </summary>
    private float m_interval = 10f; // 访问间隔
    /// <summary>
    /// Rows last handed to the UI. handleSetBillBoarData searches it for the local player, so it
    /// must be assigned before that call.
    /// </summary>
    private List<RankingListItemData> ListDatas;
    /// <summary>
    /// Created on the first family click of a visit, reused after that, and dropped in ExitSys.
    /// </summary>
    private RankFamilyInfoDialog familyInfoDialogUI;
    /// <summary>
    /// Set to false after the first request and never set back, so the family info request goes out
    /// at most once per instance.
    /// </summary>
    private bool isSendFamilyCmd =  true; //军团查看只发送一次命令
    public RankingListSys()
        : base(ESubSys.RanklingList)
    {
        // The board-to-command table is built once, and RefreshRankingList sends these strings
        // unchanged through EldaRaCore.HandleGMCmd.
        m_borardTypeToCmdDic = new Dictionary<int, string>();
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_CHALLENGE, "getChallegeTop");
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_ABILITY, "getAbilityTop");
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_STAR, "getStarTop");
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_FIGHT, "getSixFightRankTop");
        // The generic getSortTop command takes the board's numeric enum value as its argument,
        // appended after a space.
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_RUNES, "getSortTop " + (int)EBillBoardType.BILLBOARD_TYPE_RUNES);
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_WINGS, "getSortTop " + (int)EBillBoardType.BILLBOARD_TYPE_WINGS);
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_FASHION, "getSortTop " + (int)EBillBoardType.BILLBOARD_TYPE_FASHION);
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_FAMILY, "getSortTop " + (int)EBillBoardType.BILLBOARD_TYPE_FAMILY);
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_SOUTH_FAMILY, "getSortTop " + (int)EBillBoardType.BILLBOARD_TYPE_SOUTH_FAMILY);
        m_borardTypeToCmdDic.Add((int)EBillBoardType.BILLBOARD_TYPE_SOUTH_MENBER, "getSortTop " + (int)EBillBoardType.BILLBOARD_TYPE_SOUTH_MENBER);
    }

    #region 基类方法

    /// <summary>
    /// Maps server message names to handlers. Each lambda casts entries of m_paraList to the
    /// expected types, so a payload of another shape throws InvalidCastException inside the lambda.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Assigning a new dictionary replaces any table the base call left in m_msgHandlerDic, so
        // only these three names reach this system.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handleChallegeTopCmd",(serverData) => handleChallegeTopCmd((List<SChallegeInfo>)serverData.m_paraList[0])},
            {"handleBillBoardTop",(serverData) =>handleBillBoardTop((List<SBillBoardData>)serverData.m_paraList[0])},
            {"handlePvpSortInfo",(serverData) =>handlePvpSortinfo((long)serverData.m_paraList[0],(List<SCardDisplayInfo>)serverData.m_paraList[1])}
        };
    }

    /// <summary>
    /// Called when the system opens. Without a parameter object the UI is not built and no board is
    /// requested, but the arena and family info requests below run either way.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        if (null != changeSysPara)
        {
            // The arena board is the default tab; a RankingListSysPara overrides it with its
            // m_childSysType cast to EBillBoardType.
            m_rankingType = EBillBoardType.BILLBOARD_TYPE_CHALLENGE;
            if (changeSysPara is RankingListSysPara)
            {
                RankingListSysPara sysPara = (RankingListSysPara)changeSysPara;
                m_rankingType = (EBillBoardType)sysPara.m_childSysType;
            }

            GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
            GameObject rankingSysGO = PubMethod.GetInstanceGObyPath("RankingSys/RankingSys", uiCameraGO);

            //根据当前子系统刷新按钮
            m_rankingSysUI = new RankingListSysUI(rankingSysGO, this);
            // BtnsShow receives m_childSysType from any ChangeSysPara, not only from a
            // RankingListSysPara.
            m_rankingSysUI.BtnsShow(changeSysPara.m_childSysType);

            //设置已刷新列表，红点计算使用的数据
            foreach (int tmpKey in m_borardTypeToCmdDic.Keys)
            {
                // Dictionary.Add throws on an existing key, so this loop relies on ExitSys having
                // cleared m_refreshDic before the system is entered again.
                m_refreshDic.Add(tmpKey, false);
            }

            // Every flag is false at this point, so the selected board's command is sent unless
            // its m_nextTime has not yet passed, in which case the cached rows are drawn.
            RefreshRankingList();
        }

        // 请求鼠标点击玩家信息数据
        if (null == GameClient.getChallegeInfo())
        {
            // Requests the local arena info when GameClient has none; handleSetBillBoarData reads
            // it for the player's own arena rank.
            EldaRaCore.HandleGMCmd("challegeInit");
        }

        // Asks for family details only when the player has a family whose data is not loaded yet.
        // While family_data_ is null, handleSetBillBoarData fills the family rows with the
        // no-family text.
        if (GameClient.game_client_.family_data_ == null && isSendFamilyCmd &&
            GameClient.game_client_.family_player_ != null)
        {
            EldaRaCore.HandleGMCmd(string.Format("familyFamilyInfoRequest {0}", GameClient.game_client_.family_player_.family_id_.ToString()));
            isSendFamilyCmd = false;
        }
    }

    /// <summary>
    /// Tears down the per-visit state. Caches and m_nextTime remain, so re-entering within the
    /// interval draws cached rows instead of requesting.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();
        
        if (null != m_rankingSysUI)
        {
            m_rankingSysUI.Destroy();
            m_rankingSysUI = null;
        }
        
        // Clearing the flags sends the next visit through the request check in RefreshRankingList
        // and lets EnterSys add the keys again.
        m_refreshDic.Clear();
        // The dialog was built on the panel of the destroyed UI, so it is dropped and rebuilt on
        // the next family click.
        familyInfoDialogUI = null;
    }

    /// <summary>
    /// Forwards the frame tick to the UI only while the UI exists.
    /// </summary>
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        if (null != m_rankingSysUI)
        {
            m_rankingSysUI.OnUpdate();
        }
    }

    #endregion

    #region 接口回调

    void IRankingList.Exit()
    {
        // Leaves through the shared back-navigation helper rather than going to a fixed system.
        PubMethod.NormalBackToLastSysCall();
    }

    //查看玩家信息
    void IRankingList.ClickPlayer(RankingListItemData itemData)
    {
        // Family rows open the family dialog. Other rows are looked up in the cache of the
        // selected board, not by the row's own rankingType, and nothing happens when the id is not
        // found.
        if (null != itemData)
        {
            //显示军团信息
            if ((int)EBillBoardType.BILLBOARD_TYPE_FAMILY == itemData.rankingType
                || (int)EBillBoardType.BILLBOARD_TYPE_SOUTH_FAMILY == itemData.rankingType)
            {
                // Family rows whose m_ID is 0 are ignored.
                if (itemData.m_ID != 0)
                {
                    if (null == familyInfoDialogUI)
                    {
                        // Built over the current UI's ranking panel, once per visit.
                        familyInfoDialogUI = new RankFamilyInfoDialog(m_rankingSysUI.m_rankingPanel);
                    }
                    familyInfoDialogUI.Show(itemData);
                }
            }
            else //显示玩家信息
            {
                // Arena rows live in m_challegeInfoDic, whose entry type uses different field
                // names from SBillBoardData, hence two parallel branches.
                if (m_rankingType == EBillBoardType.BILLBOARD_TYPE_CHALLENGE)
                {
                    if (m_challegeInfoDic.ContainsKey(itemData.m_ID))
                    {
                        SChallegeInfo info = m_challegeInfoDic[itemData.m_ID];

                        SUserPlayer player = EldaRaCore.GetIntance().player_;
                        bool filter = false; //可以为自己查看名片
                        if (null != player)
                        {
                            // The self check compares names, not db ids. When player_ is null,
                            // filter stays false and the card opens.
                            filter = player.playerName_ == info.playerName_;
                        }
                        if (filter)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("主公，你点击的是自己呦");
                        }
                        else
                        {
                            // Copies the arena entry into the LobbyPlayerInfo that
                            // RoleClickManager shows; family_id_ is narrowed to int.
                            LobbyPlayerInfo newInfo = new LobbyPlayerInfo
                            {
                                m_playerName = info.playerName_,
                                m_playerLv = info.player_level_,
                                m_vipLevel = info.player_vip_level_,
                                m_playerType = (EPlayerProfession)info.player_pro_,
                                headIconId = info.head_icon_id_,
                                m_dbPlayerID = info.db_player_id_,
                                faminlyName = info.familyName_,
                                m_ability = info.fability_,
                                familyId = (int)info.family_id_,
                            };
                            RoleClickManager.getInstance().showFunctionUI(newInfo, TGEnum.PlayerSceneEnum.RankingList, false);
                        }
                    }
                }
                else
                {
                    // Both checks cover a board with no reply yet and a row id that is not in the
                    // board's current cache.
                    if (m_rankingDataDic.ContainsKey((int)m_rankingType))
                    {
                        if (m_rankingDataDic[(int)m_rankingType].ContainsKey(itemData.m_ID))
                        {
                            SBillBoardData info = m_rankingDataDic[(int)m_rankingType][itemData.m_ID];

                            SUserPlayer player = EldaRaCore.GetIntance().player_;
                            bool filter = false; //可以为自己查看名片
                            if (null != player)
                            {
                                filter = player.playerName_ == info.playerName_;
                            }
                            if (filter)
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog("主公，你点击的是自己呦");
                            }
                            else
                            {
                                // Same mapping as the arena branch, except that the ability value
                                // comes from player_fight_.
                                LobbyPlayerInfo newInfo = new LobbyPlayerInfo
                                {
                                    m_playerName = info.playerName_,
                                    m_playerLv = info.player_level,
                                    m_vipLevel = info.player_vip_level,
                                    m_playerType = (EPlayerProfession)info.player_pro_id,
                                    headIconId = info.head_icon_id,
                                    m_dbPlayerID = info.db_player_id_,
                                    faminlyName = info.family_name_,
                                    m_ability = info.player_fight_,
                                    familyId = (int)info.family_id_,
                                };
                                RoleClickManager.getInstance().showFunctionUI(newInfo, TGEnum.PlayerSceneEnum.RankingList, false);
                            }
                        }
                    }
                }
            }
        }
    }

    //查看排行榜
    void IRankingList.OnClickToggle(EBillBoardType type)
    {
        // The selection is stored first because RefreshRankingList and the reply handlers read
        // m_rankingType.
        m_rankingType = type;
        RefreshRankingList();
    }

    #endregion

    #region 数据处理逻辑

    /// <summary>
    /// If the board was refreshed this visit, the cache is drawn. Otherwise a request goes out when
    /// the board has a command and was never requested or its m_nextTime has passed. Any other case
    /// draws the cache, e.g. reopening at 105 s after a reply at 100 s.
    /// </summary>
    private void RefreshRankingList()
    {
        if (m_refreshDic.ContainsKey((int)m_rankingType) && m_refreshDic[(int)m_rankingType])
        {
            RefreshCurRankingList();
        }
        else
        {
            bool haveRequest = false;
            // realtimeSinceStartup does not follow Time.timeScale, so the interval is measured in
            // real seconds.
            if (m_nextTime.ContainsKey((int)m_rankingType) && Time.realtimeSinceStartup >= m_nextTime[(int)m_rankingType])
            {
                haveRequest = true;
            }
            else if (!m_nextTime.ContainsKey((int)m_rankingType))
            {
                haveRequest = true;
            }

            if (haveRequest && m_borardTypeToCmdDic.ContainsKey((int)m_rankingType))
            {
                // Recorded before sending so that handleBillBoardTop can file an empty reply under
                // this board.
                m_requestedType = m_rankingType;
                EldaRaCore.HandleGMCmd(m_borardTypeToCmdDic[(int)m_rankingType]);
                //显示为空
                m_rankingSysUI.SetEmpty();
            }
            else
            {
                // Also reached for boards without a command, such as BILLBOARD_TYPE_PVP, which is
                // not in m_borardTypeToCmdDic; they show whatever m_rankingDataDic holds for them,
                // or an empty list.
                RefreshCurRankingList();
            }
        }
    }

    //刷新当前榜单数据
    private void RefreshCurRankingList()
    {
        // Rows come from enumerating the selected cache, which the handlers filled in sort-index
        // order. The method then sets the PVP column label, hands the rows to the UI and rebuilds
        // the player's own row.
        List<RankingListItemData> dataList = new List<RankingListItemData>();

        if (m_rankingType == EBillBoardType.BILLBOARD_TYPE_CHALLENGE)
        {
            foreach (var tmpInfo in m_challegeInfoDic)
            {
                RankingListItemData openData = new RankingListItemData();
                // Arena rows use fability_ as the score, and m_score2 is -1, so they never carry a
                // second score.
                openData.m_score = (int)tmpInfo.Value.fability_;
                openData.m_score2 = -1;
                openData.family_leadName = string.Empty;
                openData.m_name = tmpInfo.Value.playerName_;
                openData.m_level = tmpInfo.Value.player_level_;
                openData.m_ranking = (int)tmpInfo.Value.sort_index_;
                openData.m_headSprite = PubMethod.GetCirclePlayerIconByProfession((EPlayerProfession)tmpInfo.Value.head_icon_id_);
                openData.m_ID = tmpInfo.Value.db_player_id_;
                openData.m_vip = tmpInfo.Value.player_vip_level_;
                openData.rankingType = (int)EBillBoardType.BILLBOARD_TYPE_CHALLENGE;
                openData.m_appfrom = (int)tmpInfo.Value.lobbyform;
                openData.m_loginfrom = (int)tmpInfo.Value.loginform;
                openData.m_tencvipflag = (int)tmpInfo.Value.qqvipflag;
                // Only the rank-1 entry gets PlayerModelInfoData; other rows leave modelData
                // unset.
                if (tmpInfo.Value.sort_index_ == 1)
                {
                    openData.modelData = GetModelData(tmpInfo.Value);
                }
                dataList.Add(openData);
            }
        }
        else
        {
            if (m_rankingDataDic.ContainsKey((int)m_rankingType))
            {
                foreach (var tmpInfo in m_rankingDataDic[(int)m_rankingType])
                {
                    dataList.Add(GetRankingListItemData(tmpInfo.Value));
                }
            }
        }

        //pvp 配置
        int pvpType = 0;
        // The PVP label is chosen from the first row. An m_score2 of 0 or more selects the
        // two-part label and pvpType 1; a negative value or an empty list selects the single label
        // and pvpType 0. Arena rows carry -1 and so always give 0. The shared TypeToStrDic is
        // modified here.
        if (RankingSysPredefine.TypeToStrDic.ContainsKey((int)EBillBoardType.BILLBOARD_TYPE_PVP))
        {
            if (dataList.Count > 0)
            {
                if (dataList[0].m_score2 >= 0)
                {
                    RankingSysPredefine.TypeToStrDic[(int)EBillBoardType.BILLBOARD_TYPE_PVP] = "喝酒   吃肉";
                    pvpType = 1;
                }
                else
                {
                    RankingSysPredefine.TypeToStrDic[(int)EBillBoardType.BILLBOARD_TYPE_PVP] = "胜场";
                    pvpType = 0;
                }
            }
            else
            {
                RankingSysPredefine.TypeToStrDic[(int)EBillBoardType.BILLBOARD_TYPE_PVP] = "胜场";
                pvpType = 0;
            }
        }

        ListDatas = dataList;
        // The indexer throws KeyNotFoundException when TypeToStrDic has no label for the selected
        // board, so every selectable board needs an entry.
        m_rankingSysUI.SetRankingList(dataList, RankingSysPredefine.TypeToStrDic[(int)m_rankingType]);
        // Must follow the ListDatas assignment, since handleSetBillBoarData searches that list.
        handleSetBillBoarData(pvpType);
    }

    /// <summary>
    /// Builds the display model for the top arena entry: the resource comes from the profession,
    /// and the fashion from the fashion, hair and body ids. fashion_id_ fills both id_ and guid_,
    /// the hair and body ids are narrowed to short, and artifactLv is -1.
    /// </summary>
    private PlayerModelInfoData GetModelData(SChallegeInfo info)
    {
        PlayerModelInfoData data = new PlayerModelInfoData();
        data.PlayerRes = PubMethod.GetPlayerResByProfession((EPlayerProfession)info.player_pro_);
        // The only animation path is the resource name with "_Panel_Idle" appended.
        data.AnimationPathList.Add(data.PlayerRes + "_Panel_Idle");
        data.PlayerDBId = info.db_player_id_;
        PlayerFashion fashion = new PlayerFashion();
        fashion.id_ = info.fashion_id_;
        fashion.guid_ = info.fashion_id_;
        fashion.hair_plant_id_ = (short)info.hair_id_;
        fashion.custom_hair_color_ = info.hair_color_;
        fashion.body_plant_id_ = (short)info.body_id_;
        fashion.custom_body_color_ = info.body_color_;
        data.PlayerFashionData = fashion;
        data.ProfId = (int)info.player_pro_;
        data.WingId = info.wing_id_;
        data.artifactLv = -1;
        return data;
    }

    /// <summary>
    /// Same construction for billboard entries, reading player_pro_id in place of player_pro_.
    /// </summary>
    private PlayerModelInfoData GetModelData(SBillBoardData info)
    {
        PlayerModelInfoData data = new PlayerModelInfoData();
        data.PlayerRes = PubMethod.GetPlayerResByProfession((EPlayerProfession)info.player_pro_id);
        data.AnimationPathList.Add(data.PlayerRes + "_Panel_Idle");
        data.PlayerDBId = info.db_player_id_;
        PlayerFashion fashion = new PlayerFashion();
        fashion.id_ = info.fashion_id_;
        fashion.guid_ = info.fashion_id_;
        fashion.hair_plant_id_ = (short)info.hair_id_;
        fashion.custom_hair_color_ = info.hair_color_;
        fashion.body_plant_id_ = (short)info.body_id_;
        fashion.custom_body_color_ = info.body_color_;
        data.PlayerFashionData = fashion;
        data.ProfId = (int)info.player_pro_id;
        data.WingId = info.wing_id_;
        data.artifactLv = -1;
        return data;
    }
    
    /// <summary>
    /// Both prop fields become scores, so an entry whose prop2 is 0 or more shows a second value.
    /// The row's rankingType is taken from the entry, not from the selected tab.
    /// </summary>
    private RankingListItemData GetRankingListItemData(SBillBoardData value)
    {
        RankingListItemData item = new RankingListItemData();
        item.m_vip = value.player_vip_level;
        item.m_ranking = (int)value.sort_index;
        item.m_level = value.player_level;
        item.m_name = value.playerName_;
        item.m_headSprite = PubMethod.GetCirclePlayerIconByProfession((EPlayerProfession)value.head_icon_id);
        item.m_ID = value.db_player_id_;
        item.m_score = (int)value.billboard_prop1_;
        item.m_score2 = (int)value.billboard_prop2_;

        item.rankingType = (int)value.billboard_type_;
        // family_leadName is filled from playerName_, and family_fight from player_fight_; these
        // are the fields the family rows read.
        item.family_leadName = value.playerName_;
        item.family_name = value.family_name_;
        item.family_fight = value.player_fight_;
        item.m_appfrom = (int)value.lobbyform;
        item.m_loginfrom = (int)value.loginform;
        item.m_tencvipflag = (int)value.qqvipflag;
        //军团描述
        item.familyDesc = value.family_notice_;

        // The model is built for the rank-1 entry only.
        if (value.sort_index == 1)
        {
            item.modelData = GetModelData(value);
        }
        return item;
    }

    /// <summary>
    /// The item starts with m_score2 -1 and an empty leader name. On non-family boards a row whose
    /// m_ID equals the local db id is passed on as it is. Family boards always build the row from
    /// client state.
    /// </summary>
    private void handleSetBillBoarData(int pvp_type)
    {
        RankingListItemData item = new RankingListItemData();
        item.m_score2 = -1;
        item.family_leadName = string.Empty;
        item.rankingType = (int)m_rankingType;
        //查找当前列表中是否已经获取到我的数据
        bool find = false;
        // Only the two family cases can set this to false, when family_data_ is null; every other
        // board keeps it true.
        bool inFamily = true;
        if (EBillBoardType.BILLBOARD_TYPE_FAMILY != m_rankingType
            && EBillBoardType.BILLBOARD_TYPE_SOUTH_FAMILY != m_rankingType)
        {
            for (int i = 0; i < ListDatas.Count; i++)
            {
                if (ListDatas[i].m_ID == ClientImport.getPlayerDBId(game_client_.local_client_id_))
                {
                    // The found row is the same object held in ListDatas, not a copy.
                    item = ListDatas[i];
                    find = true;
                    break;
                }
            }
        }

        // 如果未找到当前玩家数据则进行相应处理
        if (!find)
        {
            switch (m_rankingType)
            {
                case EBillBoardType.BILLBOARD_TYPE_CHALLENGE:
                    // The arena rank stays 0 until challegeInit has filled GameClient's arena
                    // info; the score comes from ArenaRankSys.
                    item.m_ranking = 0;
                    if (null != GameClient.getChallegeInfo())
                    {
                        item.m_ranking = (int)GameClient.getChallegeInfo().rank_;
                    }

                    item.m_score = ArenaRankSys.GetArenaBattleValue();
                    break;

                case EBillBoardType.BILLBOARD_TYPE_ABILITY:
                    item.m_ranking = (int)game_client_.player_.player_ability_sort;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_ABILITY);
                    break;

                case EBillBoardType.BILLBOARD_TYPE_STAR:
                    item.m_ranking = (int)game_client_.player_.player_star_sort;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_STAR);
                    break;

                case EBillBoardType.BILLBOARD_TYPE_PVP:
                    item.m_ranking = (int)game_client_.player_.player_pvp_sort;
                    int oneProp = -1;
                    int twoProp = -1;
                    // Fills both out values for the given pvpType. The second becomes m_score2
                    // only when pvpType is 1; otherwise the row keeps -1 and shows one score.
                    game_client_.getUserPVPBillBoardProp(pvp_type, ref oneProp, ref twoProp);
                    item.m_score = oneProp;
                    if (pvp_type == 1)
                    {
                        item.m_score2 = twoProp;
                    }
                    break;

                case EBillBoardType.BILLBOARD_TYPE_FIGHT:
                    item.m_ranking = (int)game_client_.player_.player_fight_sort;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_FIGHT);
                    break;

                case EBillBoardType.BILLBOARD_TYPE_FASHION:
                    item.m_ranking = (int)game_client_.player_.fight_by_fashion_sort_;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_FASHION);
                    break;

                case EBillBoardType.BILLBOARD_TYPE_WINGS:
                    item.m_ranking = (int)game_client_.player_.fight_by_wing_sort_;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_WINGS);
                    break;

                case EBillBoardType.BILLBOARD_TYPE_RUNES:
                    item.m_ranking = (int)game_client_.player_.fight_by_rune_sort_;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_RUNES);
                    break;

                case EBillBoardType.BILLBOARD_TYPE_FAMILY:
                    // Until the family request from EnterSys is answered, the fallback text fills
                    // the row. The rank comes from family_sort_ in either case.
                    SFamily_FamilyInfo_Pack familyInfo = game_client_.family_data_;
                    if (null != familyInfo)
                    {
                        item.family_leadName = familyInfo.leader_name_;
                        item.family_name = familyInfo.family_name_;
                        item.family_fight = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_FAMILY);
                        inFamily = true;
                    }
                    else
                    {
                        item.family_name = "无军团";
                        item.family_leadName = "无军团";
                        item.family_fight = 0;
                        inFamily = false;
                    }
                    item.m_ranking = (int)game_client_.player_.family_sort_;
                    break;

                case EBillBoardType.BILLBOARD_TYPE_SOUTH_MENBER:
                    item.m_ranking = (int)game_client_.player_.south_member_sort_;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_SOUTH_MENBER);
                    break;

                case EBillBoardType.BILLBOARD_TYPE_SOUTH_FAMILY:
                    item.m_ranking = (int)game_client_.player_.south_family_sort_;
                    item.m_score = (int)game_client_.getUserBillBoardProp((int)EBillBoardType.BILLBOARD_TYPE_SOUTH_FAMILY);
                    SFamily_FamilyInfo_Pack southfamilyInfo = game_client_.family_data_;
                    if (null != southfamilyInfo)
                    {
                        item.family_leadName = southfamilyInfo.leader_name_;
                        item.family_name = southfamilyInfo.family_name_;
                        inFamily = true;
                    }
                    else
                    {
                        item.family_name = "无军团";
                        item.family_leadName = "无军团";
                        inFamily = false;
                    }
                    break;

                // COUNT and any board not listed leave only the fields set after the switch.
                case EBillBoardType.BILLBOARD_TYPE_COUNT:
                    break;

                default:
                    break;
            }

            // Boards listed in TypeTolimitSysDic get a lock state, with isNull true while the
            // gating system is closed. A closed system gives "未开启". An open one gives "未开启" when
            // inFamily is true and "无军团" otherwise.
            if (RankingSysPredefine.TypeTolimitSysDic.ContainsKey((int)m_rankingType))
            {
                item.isNull = !PubMethod.CheckSysOpen(RankingSysPredefine.TypeTolimitSysDic[(int)m_rankingType], true);
                if (!item.isNull)
                {
                    item.desc = inFamily ? "未开启" : "无军团"; //军团显示
                }
                else
                {
                    item.desc = "未开启";
                }
            }

            // Identity fields always come from player_; this block runs only when no list row
            // matched.
            item.m_headSprite = PubMethod.GetCirclePlayerIconByProfession((EPlayerProfession)game_client_.player_.player_pro_id_);
            item.m_name = game_client_.player_.playerName_;
            item.m_vip = (int)game_client_.player_.player_vip_level_;
            item.m_level = (int)game_client_.player_.player_level_;
            item.m_appfrom = game_client_.player_.lobbyform;
            item.m_loginfrom = game_client_.player_.loginform;
            item.m_tencvipflag = game_client_.player_.qqvipflag;
        }

        // Receives either the matched list row or the row built above.
        m_rankingSysUI.SetMyRankingData(item);
    }

    #endregion

    #region 服务器消息回调
    //更新竞技场榜单信息
    private void handleChallegeTopCmd(List<SChallegeInfo> ch_list)
    {
        // The reply always belongs to the arena board, whichever tab is selected when it arrives.
        m_refreshDic[(int)EBillBoardType.BILLBOARD_TYPE_CHALLENGE] = true;

        // A null or empty list leaves the previous arena cache in place; only a non-empty list
        // clears and refills it.
        if (null != ch_list)
        {
            if (ch_list.Count > 0)
            {
                m_challegeInfoDic.Clear();
                // Sorting before insertion means that, for a repeated db id, the entry with the
                // lower sort index is kept and later ones are only logged.
                ch_list.Sort((l, r) => { return l.sort_index_.CompareTo(r.sort_index_); });
                for (int i = 0; i < ch_list.Count; i++)
                {
                    if (!m_challegeInfoDic.ContainsKey(ch_list[i].db_player_id_))
                    {
                        m_challegeInfoDic.Add(ch_list[i].db_player_id_, ch_list[i]);
                    }
                    else
                    {
                        EldaRaCore.LogWarning(string.Format("已存在相同dbid数据：dbid={0},name={1},sort={2}", m_challegeInfoDic[ch_list[i].db_player_id_].db_player_id_, m_challegeInfoDic[ch_list[i].db_player_id_].playerName_, m_challegeInfoDic[ch_list[i].db_player_id_].sort_index_));
                        EldaRaCore.LogWarning(string.Format("想要增加数据：dbid={0},name={1},sort={2}", ch_list[i].db_player_id_, ch_list[i].playerName_, ch_list[i].sort_index_));
                    }
                }
            }
        }

        // Redraws only if the arena tab is still selected; otherwise the data waits in the cache
        // for the next switch.
        if (m_rankingType == EBillBoardType.BILLBOARD_TYPE_CHALLENGE)
        {
            RefreshCurRankingList();
        }
        // The throttle starts from the arrival time, e.g. a reply at 50.0 s allows the next arena
        // request at 60.0 s.
        m_nextTime[(int)EBillBoardType.BILLBOARD_TYPE_CHALLENGE] = Time.realtimeSinceStartup + m_interval;
    }

    //更新排行榜信息
    private void handleBillBoardTop(List<SBillBoardData> billboard_list)
    {
        // Keyed by the board type carried in the entries, or by the last requested board when
        // the reply has no entries.
        int boardType = (int)m_requestedType;
        // A fresh dictionary replaces the board's cache, so an empty reply empties that board.
        Dictionary<long, SBillBoardData> billboardDic = new Dictionary<long, SBillBoardData>();
        if (null != billboard_list)
        {
            //数据排序
            billboard_list.Sort((l, r) => { return l.sort_index.CompareTo(r.sort_index); });
            //数据添加
            for (int i = 0; i < billboard_list.Count; i++)
            {
                // Null entries are skipped, and boardType ends up as the type of the last non-null
                // entry.
                if (null != billboard_list[i])
                {
                    boardType = (int)billboard_list[i].billboard_type_;
                    if (!billboardDic.ContainsKey(billboard_list[i].db_player_id_))
                    {
                        billboardDic.Add(billboard_list[i].db_player_id_, billboard_list[i]);
                    }
                    else
                    {
                        EldaRaCore.LogWarning(string.Format("已存在相同dbid数据：dbid={0},name={1},sort={2}", billboardDic[billboard_list[i].db_player_id_].db_player_id_, billboardDic[billboard_list[i].db_player_id_].playerName_, billboardDic[billboard_list[i].db_player_id_].sort_index));
                        EldaRaCore.LogWarning(string.Format("想要增加数据：dbid={0},name={1},sort={2}", billboard_list[i].db_player_id_, billboard_list[i].playerName_, billboard_list[i].sort_index));
                    }
                }
            }
        }
        // The key can be any type carried in the entries, including a board not listed in
        // m_borardTypeToCmdDic.
        m_refreshDic[boardType] = true;
        m_rankingDataDic[boardType] = billboardDic;
        // The reply is drawn only when its board is still the selected tab.
        if (boardType == (int)m_rankingType)
        {
            RefreshCurRankingList();
        }
        // Stamped after the redraw, so a rapid tab switch back to this board within ten seconds
        // reuses the cache.
        m_nextTime[boardType] = Time.realtimeSinceStartup + m_interval;
    }

    //跨服pvp数据
    private void handlePvpSortinfo(long ID, List<SCardDisplayInfo> cards_lisr)
    {
    }

    #endregion
}
