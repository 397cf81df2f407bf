/*
 * Runs a campaign screen where the player attacks a chain of cities, each split into child
 * battles. On entry it loads or reuses the "Scene_NMRQ" scene. GetSouthMainData then rebuilds all
 * city and card view data from GameClient tables and derives each city's display state, and the
 * result is pushed to the UI with the camera centred on the first current or next city. Clicks
 * arrive through the IBarbarianbreakout members. A reward claim sends a text command, stores the
 * expected rewards in shared fields and shows a connecting indicator. A later
 * "HandleRefreshSouthCmd" message carries a type code that HandleRefreshSouthCmdStatus maps to the
 * matching refresh, which shows the stored rewards and clears that state.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Button ids handled by IBarbarianbreakout.BtnListClick. Picture and Font have no case there, and
/// Refresh has an empty case, so clicking any of these three does nothing.
/// </summary>
public enum BarbarianbreakoutBtnType
{
    Back,
    Memberplan,
    Picture,
    Rank,
    Reward,
    Report,
    Preview,
    Refresh,
    Font,
    left,
    Right,
    Rule,
}

/// <summary>
/// 南蛮入侵
/// </summary>
public partial class BarbarianbreakoutSys : SubSysBase , IBarbarianbreakout
{
    /// <summary>
    /// Created on demand, either in LoadedScenes or in the Fight refresh, and destroyed and nulled
    /// in ExitSys. Most code that touches it checks for null first, because server refreshes can
    /// arrive while no UI exists.
    /// </summary>
    BarbarianbreakoutSysUI sysUI = null;

    /// <summary>
    /// Replaced with a new object on every GetSouthMainData call. Readers such as CityClick,
    /// GetReportData and GetCityBoxRewardData assume at least one rebuild has already happened.
    /// </summary>
    BarbarianData m_barbarianData;
    /// <summary>
    /// Built on the first Preview click and reused while it is non-null, so later preview clicks
    /// show the reward layout from that first build.
    /// </summary>
    List<RewardPreviewData> m_rewardPreviewDatas;

    /// <summary>
    /// A fresh scene manager is created on every EnterSys. It is used for camera moves, for
    /// centring on a city and for per-frame updates.
    /// </summary>
    BarbarianbreakoutSceneMgr sceneMgr = null;

    /// <summary>
    /// Rule-text popup, created on the first Rule click and destroyed in ExitSys.
    /// </summary>
    NPCWordInstructionUI wordUI;

    public BarbarianbreakoutSys()
        : base(ESubSys.Barbarianbreakout)
    {

    }

    //快速报名战力
    int m_sixFight = 0;

    public static bool isSouthReplay = false;

    //进入系统的传入数据
    private ChangeSysPara m_changeSysPara;

    //上个关卡是否固定跳转
    bool isShowCenter = false;

    /// <summary>
    /// Set only when a city itself is clicked. When the player returns forward from the formation
    /// system, LoadedScenes sends "southAttackFight" with this id.
    /// </summary>
    int selectCityID = 0;

    /// <summary>
    /// Static, so it spans every instance of this system. It starts true, which makes CheckRodPoint
    /// report a hint until the system is entered once, and EnterSys clears it.
    /// </summary>
    static bool isShowRod = true;

     #region InterfaceMethon

    /// <summary>
    /// Dispatches a clicked button. Cases that need server data only send a command; their panels
    /// are filled later by HandleRefreshSouthCmdStatus.
    /// </summary>
    void IBarbarianbreakout.BtnListClick(BarbarianbreakoutBtnType btnType)
    {
        switch (btnType)
        {
            case BarbarianbreakoutBtnType.Back:
                // Back shows the loading screen and clears lobby scene objects, then loads the
                // lobby level. The OnLevelLoaded callback then raises the ChangeSys event that
                // switches systems.
                LoadingUIMgr.GetInstance().ShowLoading(true);
                LobbySceneMgr.GetInstance().HideSceneInfoAll();
                LobbySceneMgr.GetInstance().DestroyAll();
                LobbySceneMgr.LoadLobbyLevel(new OnLevelLoaded(OnLevelLoaded), false, LobbySceneMgr.m_curIdx);
                break;
            case BarbarianbreakoutBtnType.Memberplan:
                // The member-plan panel is only filled when a refresh of type
                // SouthRrefType_MemberRate arrives, which builds the list from GameClient family
                // progress.
                EldaRaCore.HandleGMCmd("southMemberRate");
                break;
            case BarbarianbreakoutBtnType.Rank:
                // A non-empty return string is treated as a message to the player and shown as a
                // flash dialog. An empty string means the ranking system was opened.
                string str = PubMethod.ChangeSysCheckOpen(new RankingListSysPara(GameClient.EBillBoardType.BT_SOUTH));
                if(!string.IsNullOrEmpty(str))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(str);
                }
                break;
            case BarbarianbreakoutBtnType.Reward:
                // Builds the achievement reward list fresh from GameClient on every click.
                sysUI.ShowWantedRewardPanel( GetWantedRewardData());
                break;
            case BarbarianbreakoutBtnType.Report:
                // Report data is derived from m_barbarianData, so it reflects the last
                // GetSouthMainData rebuild.
                sysUI.ShowReportPanel(GetReportData());

                break;
            case BarbarianbreakoutBtnType.Preview:
                // Builds one entry per city, holding one item per child battle. Each item's index
                // is its 1-based position, so a city with child battles {11, 13} yields items 1
                // and 2.
                if (m_rewardPreviewDatas == null)
                {
                    m_rewardPreviewDatas = new List<RewardPreviewData>();
                    for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
                    {
                        RewardPreviewData rewardPreviewData = new RewardPreviewData();
                        rewardPreviewData.cityID = m_barbarianData.cityDataList[i].cityId;
                        List<RewardPreviewItemData> rewardPreviewItemDatas = new List<RewardPreviewItemData>();
                        for (int j = 0; j < m_barbarianData.cityDataList[i].childBattleIds.Count; j++)
                        {
                            RewardPreviewItemData rewardPreviewItemData = new RewardPreviewItemData();
                            List<GameClient.PlayerReward> pr = new List<GameClient.PlayerReward>();
                            // The child battle id itself is used as the reward id when the reward
                            // list is looked up.
                            GameClient.getSouthAttackReward(m_barbarianData.cityDataList[i].childBattleIds[j], ref pr);
                            rewardPreviewItemData.index = j + 1;
                            rewardPreviewItemData.rewards = pr;
                            rewardPreviewItemDatas.Add(rewardPreviewItemData);
                        }
                        rewardPreviewData.items = rewardPreviewItemDatas;
                        m_rewardPreviewDatas.Add(rewardPreviewData);
                    }
                }
                sysUI.ShowRewardPreviewPanel(m_rewardPreviewDatas);
                break;
            case BarbarianbreakoutBtnType.Refresh:
                break;
            case BarbarianbreakoutBtnType.left:
                // Left moves the camera by +100 and Right by -100; swapping these signs reverses
                // the arrows.
                sceneMgr.MoveCamera(100);
                break;
            case BarbarianbreakoutBtnType.Right:
                sceneMgr.MoveCamera(-100);
                break;
            case BarbarianbreakoutBtnType.Rule:
                // Rule text comes from the local data map entry with the key "south". If the map
                // or the key is missing, the popup is shown with an empty string instead.
                NPCWordInstruction npcWordInstruction = TGLocalDataManager.getInstance().GetDataMap<NPCWordInstruction>();
                
                if (wordUI == null)
                {
                    wordUI = new NPCWordInstructionUI(HideExplain);
                }
                if (npcWordInstruction != null && npcWordInstruction.m_npcInstructionDic.ContainsKey("south"))
                {
                    
                    wordUI.Show(npcWordInstruction.m_npcInstructionDic["south"]);
                }
                else
                {
                    wordUI.Show(string.Empty);
                }
                break;
        }
    }

    
    /// <summary>
    /// Finds the clicked city by linear search over m_barbarianData. An unknown id is logged and
    /// ignored, which also guarantees that GetCityBoxRewardData receives an id that is in the list.
    /// </summary>
    void IBarbarianbreakout.CityClick(CityClickType type, int cityID)
    {
        BarbarianCityData barbarianCityData = null;
        for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
        {
            if (m_barbarianData.cityDataList[i].cityId == cityID)
            {
                barbarianCityData = m_barbarianData.cityDataList[i];
                break;
            }
        }
        if(barbarianCityData==null)
        {
            EldaRaCore.LogError("南蛮大关卡ID没有在列表中找到     CityID"+cityID);
            return;
        }
        switch (type)
        {
            case CityClickType.city:
                // Only a city click records the selection used for the attack after the formation
                // screen; box and plot clicks leave it as it was.
                selectCityID = cityID;
                sysUI.ShowCityInfoPanel(barbarianCityData);
                break;
            case CityClickType.box:
                // Box rewards are sorted for display by GetCityBoxRewardData.
                sysUI.ShowBoxRewardPanel(GetCityBoxRewardData(cityID),barbarianCityData.cityId);
                break;
            case CityClickType.plot:
                sysUI.ShowPlotInfoPanel(barbarianCityData);
                break;
        }

      
    }


    /// <summary>
    /// Collects the card ids of the plot cards from every city in m_barbarianData, then switches to
    /// the formation system with those ids in the parameters.
    /// </summary>
    void IBarbarianbreakout.DispatchCards(int cityID)
    {//demo中没有使用到此字符串     只是为了参数统一，所以修改同意格式
        List<int> nonLockNpcIDs = new List<int>();
        for (int j = 0; j < m_barbarianData.cityDataList.Count; j++)
        {
            if (m_barbarianData.cityDataList[j].PlotCardList != null)
            {
                for (int i = 0; i < m_barbarianData.cityDataList[j].PlotCardList.Count; i++)
                {
                    nonLockNpcIDs.Add(m_barbarianData.cityDataList[j].PlotCardList[i].card_data_.card_sid_);
                }
            }
        }
        // ET_SOUTH marks the field type. When the player later returns forward from FORMATION,
        // LoadedScenes sends the attack command instead of rebuilding the UI.
        FormationSysPara para = new FormationSysPara(true,FieldEnterType.SEED, string.Empty, (int)ECreateFieldType.ET_SOUTH, -1, 1, -1, nonLockNpcIDs, GameClient.EArmyForm.Enemy3, GameClient.EArmyForm.Enemy4);
        GameEvent evt = new GameEvent
        {
            EvtType = EventMainType.ChangeSys,
            Para = para
        };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// The pending claim state is shared by the three claim methods and consumed by
    /// HandleRefreshSouthCmdStatus. A second claim made before the reply arrives overwrites the
    /// first one's rewards and city.
    /// </summary>
    List<GameClient.PlayerReward> showRewards = null;
    int cityBoxSelectedId = 0;
    void IBarbarianbreakout.GetBoxReward(int id, List<GameClient.PlayerReward> Rewards, int type,int cityID)
    {
        // Type 1 claims a city box and type 2 claims an achievement. Any other type sends no
        // command but still records the pending state and shows the indicator.
        if (type == 1)
        {
            EldaRaCore.HandleGMCmd("southGetReward " + id);
        }
        else if (type == 2)
        {
            EldaRaCore.HandleGMCmd("getAchmentReward " + id);
        }
        cityBoxSelectedId = cityID;
        showRewards = Rewards;
        // The connecting indicator is hidden again by the matching refresh branch in
        // HandleRefreshSouthCmdStatus.
        EldaRaCore.GetIntance().ShowConnectGO(true);
    }

    /// <summary>
    /// Claims every box of one city at once. The reply arrives as SouthRrefType_GetAllReward, which
    /// shares its branch with single box claims.
    /// </summary>
    void IBarbarianbreakout.GetBoxRewardOneKey(int cityId, List<GameClient.PlayerReward> Rewards)
    {
        EldaRaCore.HandleGMCmd("southGetRewardAll " + cityId);
        showRewards = Rewards;
        cityBoxSelectedId = cityId;
        EldaRaCore.GetIntance().ShowConnectGO(true);
    }

    /// <summary>
    /// The reply arrives as SouthRrefType_SecReward, which uses cityBoxSelectedId to find the plot
    /// panel's city.
    /// </summary>
    void IBarbarianbreakout.GetPloyReward(List<GameClient.PlayerReward> Rewards,int cityID)
    {
        //南蛮秘境奖励
        EldaRaCore.HandleGMCmd("southGetSecReward " + cityID);
        showRewards = Rewards;
        cityBoxSelectedId = cityID;
        EldaRaCore.GetIntance().ShowConnectGO(true);
    }
    #endregion


    /// <summary>
    /// 红点提示
    /// </summary>
    /// <returns></returns>
    public static bool CheckRodPoint()
    {
        // Static, so it reads GameClient tables directly instead of m_barbarianData. It returns
        // true only when the system is open and either isShowRod is still set or some child
        // battle, secret reward or achievement is in state 1.
        bool flags = false;
        bool systemState = false;
        //系统开启 判断系统开启

        systemState = PubMethod.CheckSysOpen(GameClient.ELimitSystemType.SOUTH_SYSTEM);
        if (systemState)
        {
            if (isShowRod)
            {
                flags = true;
            }
            else
            {
                // City data is looked up by 1-based id, from 1 up to the table size.
                int cityCount = GameClient.getSouthAttackSize();
                for (int i = 0; i < cityCount; i++)
                {
                    GameClient.SSouthAttack southAttack = GameClient.getSouthAttackData(i + 1);
                    if (southAttack != null)
                    {
                        List<int> childFieldIDList = new List<int>();
                        // Zero entries in the field id array are skipped, so they never count as
                        // child battles.
                        for (int j = 0; j < southAttack.m_nFieldID.Length; j++)
                        {
                            if (southAttack.m_nFieldID[j] != 0)
                            {
                                childFieldIDList.Add(southAttack.m_nFieldID[j]);
                            }
                        }
                        for (int j = 0; j < childFieldIDList.Count; j++)
                        {
                            GameClient.SouthData southData = GameClient.game_client_.getSouthData(childFieldIDList[j]);
                            if (southData != null)
                            {
                                if (southData.m_ucState == 1)
                                {
                                    flags = true;
                                    // This break leaves only the child loop, so the outer loop
                                    // still visits the remaining cities.
                                    break;
                                }
                            }
                        }
                        //秘境
                        int plotID = 0;
                        byte rewardType = 0;
                        GameClient.getSouthSecret(southAttack.m_nID, ref plotID, ref rewardType);
                        if (rewardType == 1)
                        {
                            // systemState is always true inside this branch, so this sets flags to
                            // true.
                            flags |= systemState;
                        }
                    }
                }
                // Achievements are also looked up by 1-based id. The first one with status 1 ends
                // this loop.
                int holeCnt = GameClient.getSouthAchmentSize();
                for (int i = 0; i < holeCnt; i++)
                {
                    GameClient.SouthAchment southAch = GameClient.getSouthAchmentData(i + 1);
                    RewardPreviewItemData rewardData = new RewardPreviewItemData();
                    if (southAch != null)
                    {
                        GameClient.SouthArchData southAchData = GameClient.getSouthArchData(southAch.m_nID);
                        if (southAchData != null)
                        {
                            if (southAchData.m_status == 1)
                            {
                                flags |= systemState;
                                break;
                            }
                        }
                    }
                }
            }

        }
        return flags;
    }

    /// <summary>
    /// The enum's ordinal values 0 to 8 are compared against the int type code in
    /// HandleRefreshSouthCmdStatus, so reordering the members changes which refresh each code
    /// triggers.
    /// </summary>
    private enum HandleTypeEnum
    {
        SouthRrefType_MemberRate,//请求成员列表
        SouthRrefType_AllData,     //请求所有的数据
        SouthRrefType_Achment,     //请求通缉令奖励
        SouthRrefType_GetReward,   //领取宝箱奖励
        SouthRrefType_GetAllReward,//领取所有宝箱奖励
        SouthRrefType_Fight,       //完成城市，请求重新加载 （有动画）
        SouthRrefType_NeedAnimotion ,//完成城市，请求重新加载 （无动画）   
        SouthRrefType_DeleteAllData,//清空数据，请求数据
        SouthRrefType_SecReward,  //领取南蛮秘境奖励
    }
    /// <summary>
    /// Maps message names to handlers. Each handler reads its arguments from serverData.m_paraList
    /// by position and casts them to the expected types.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();

            m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate> {               
                {"HandleRefreshSouthCmd", 
                    (serverData) => {
                        // The first parameter is the refresh type code, matched against
                        // HandleTypeEnum.
                        HandleRefreshSouthCmdStatus((int)(serverData.m_paraList[0]));
                    }
                },
                {
                    "HandleCreateFieldCmd",
                    (serverData)=>{
                        // The first parameter is the field data id and the second, narrowed to a
                        // byte, is the team id.
                        HandleCreateFieldCmdStatus((int)serverData.m_paraList[0],(byte)serverData.m_paraList[1]);
                    }
                },
            };
            

    }


    /// <summary>
    /// Stores the field and team ids in the data manager, then switches to the field system with
    /// the scene type taken from the field data. An unknown field id is only logged.
    /// </summary>
    private void HandleCreateFieldCmdStatus(int fieldDataID, byte teamID)
    {
        GameClient.SFightFieldData fieldData = GameClient.game_client_.getFieldData(fieldDataID);
        if (fieldData != null)
        {
            FieldSysPara para = new FieldSysPara(true);
            para.m_fieldID = fieldDataID;
            para.m_teamID = teamID;
            para.m_sceneType = (GameClient.ESceneType)fieldData.field_type_;
            EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
            EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = teamID;
            GameEvent evt = new GameEvent
            {
                EvtType = EventMainType.ChangeSys,
                Para = para
            };
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else
        {
            EldaRaCore.LogError("EldaRaCore.game_client_.getFieldData() is null");
        }
    }

    /// <summary>
    /// Every call rebuilds m_barbarianData first, whatever the type, so each branch below reads
    /// current GameClient state. atkType is the current fighting status that the card UI needs.
    /// </summary>
    public void HandleRefreshSouthCmdStatus(int type)
    {
        int atkType = GetSouthMainData();
        //成员列表
        if (type == (int)HandleTypeEnum.SouthRrefType_MemberRate)
        {
            List<MemberPlanItemData> memberData = new List<MemberPlanItemData>();
            List<GameClient.FamilyProcess> processList;
            GameClient.game_client_.getFamilyProcess(out processList);
            // Assumes getFamilyProcess always outputs a list; processList is read without a null
            // check.
            for (int i = 0; i < processList.Count; i++)
            {
                MemberPlanItemData member = new MemberPlanItemData();
                member.vipLv = processList[i].m_nVip;
                member.Level = processList[i].m_nPlayerLv;
                member.fight = processList[i].m_fight;
                member.userName = processList[i].m_pName;
                member.player_dbid = processList[i].player_db_id_;
                member.iconId = processList[i].m_nHeadIcon;
                member.cityCount = processList[i].m_nBattleRate;
                memberData.Add(member);
            }
            if (sysUI != null)
            {
                sysUI.ShowMemberPlanPanel(memberData);
            }
        }
        else if (type == (int)HandleTypeEnum.SouthRrefType_AllData)
        {
            // Full refresh. It runs only while a UI exists, because no UI is created here.
            if (sysUI != null)
            {
                sysUI.ShowUI(m_barbarianData);
                sysUI.ShowCardsUI(m_barbarianData.cardDataList, atkType);                
                RefreshRewardPoint();
                // The camera centres on the first city in list order whose state is CS_CUR or
                // CS_NEXT. If sceneMgr is null the loop runs on without centring anything.
                for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
                {
                    if (m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_CUR || m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_NEXT)
                    {//定位摄像机
                        if (sceneMgr != null)
                        {
                            sceneMgr.CenterCityUI(m_barbarianData.cityDataList[i].cityId);
                            break;
                        }
                    }
                }
            }
        }
        else if (type == (int)HandleTypeEnum.SouthRrefType_Achment)
        {//领取通缉令奖励
            
            // Shows the reward dialog only if a claim left pending rewards. The pending state is
            // cleared and the indicator hidden in either case.
            if (showRewards != null)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(showRewards, false, null, "Plan1", false, false);
                if (sysUI != null)
                {
                    sysUI.refreshWantedRewardPanel( GetWantedRewardData());                    
                }
            }
            showRewards = null;
            RefreshRewardPoint();
            EldaRaCore.GetIntance().ShowConnectGO(false);

        }
        else if (type == (int)HandleTypeEnum.SouthRrefType_GetReward || type == (int)HandleTypeEnum.SouthRrefType_GetAllReward)
        {//宝箱奖励领取 城市  通缉令
            // Handles single and all-box claims alike.
            if (showRewards != null)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(showRewards, false, null, "Plan1", false, false);
                if (sysUI != null )
                {
                    // The box panel is refreshed only for a recorded city id above zero, since ids
                    // are compared against real city ids.
                    if (cityBoxSelectedId > 0)
                    {
                       
                        sysUI.ShowUI(m_barbarianData);
                        sysUI.refreshCityBoxPanel(GetCityBoxRewardData(cityBoxSelectedId),cityBoxSelectedId);
                    }
                }
            }
            // Cleared whether or not rewards were pending, so a later reply cannot reuse a stale
            // city.
            cityBoxSelectedId = 0;
            showRewards = null;
            EldaRaCore.GetIntance().ShowConnectGO(false);
        }
        else if (type == (int)HandleTypeEnum.SouthRrefType_Fight)
        {//完成城市，刷新界面(有动画)

            // Creates the UI if needed, because the forward-from-formation path in LoadedScenes
            // sends the attack command without building one. The loading screen from EnterSys is
            // hidden at the end of this branch.
            if(sysUI == null)
            {
                sysUI = new BarbarianbreakoutSysUI(this);
            }
            sysUI.ShowUI(m_barbarianData);
            sysUI.ShowCardsUI(m_barbarianData.cardDataList, atkType);
            sysUI.refreshReportPanel(GetReportData());
            for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
            {
                if (m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_CUR || m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_NEXT)
                {//定位摄像机
                    if (sceneMgr != null)
                    {
                        sceneMgr.CenterCityUI(m_barbarianData.cityDataList[i].cityId);
                        break;
                    }

                }
            }
            LoadingUIMgr.GetInstance().ShowLoading(false);

        }
        else if (type == (int)HandleTypeEnum.SouthRrefType_DeleteAllData)
        {//清空数据，刷新界面
            // Same refresh as AllData; like it, nothing happens without an existing UI.
            if (sysUI != null)
            {
                sysUI.ShowUI(m_barbarianData);
                sysUI.ShowCardsUI(m_barbarianData.cardDataList, atkType);
                RefreshRewardPoint();
                for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
                {
                    if (m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_CUR || m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_NEXT)
                    {//定位摄像机
                        if (sceneMgr != null)
                        {
                            sceneMgr.CenterCityUI(m_barbarianData.cityDataList[i].cityId);
                            break;
                        }

                    }
                }
            }
        }
        else if (type == (int)HandleTypeEnum.SouthRrefType_SecReward)
        {
            // Here the pending state is cleared and the indicator hidden only when pending rewards
            // exist.
            if (showRewards != null)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(showRewards, false, null, "Plan1", false, false);
                // Also requires the UI's gameObject, then refreshes the plot panel of the claimed
                // city before redrawing the whole UI.
                if (sysUI != null && sysUI.gameObject != null )
                {
                    for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
                    {
                        if (m_barbarianData.cityDataList[i].cityId == cityBoxSelectedId)
                        {
                            sysUI.refreshPlotInfoPanel(m_barbarianData.cityDataList[i]);
                            break;
                        }
                    }
                    sysUI.ShowUI(m_barbarianData);
                }
                cityBoxSelectedId = 0;
                showRewards = null;
                EldaRaCore.GetIntance().ShowConnectGO(false);
            }
        }
    }

    #region BaseInterface
    /// <summary>
    /// Shows the loading screen and records the battle fight value that GetReportData later shows
    /// as the player's power. It then creates a scene manager and either continues at once or waits
    /// for the scene to load.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        LoadingUIMgr.GetInstance().ShowLoading(true);
        m_sixFight = PubMethod.GetBattleFightValue();
        m_changeSysPara = changeSysPara;
        if (isShowRod) {
            isShowRod = false;
        }

        sceneMgr = new BarbarianbreakoutSceneMgr();
        // If the scene is already loaded, LoadedScenes runs synchronously with an empty level
        // name; otherwise it runs as the async load callback.
        if (Application.loadedLevelName == "Scene_NMRQ")
        {
            LoadedScenes(string.Empty);
        }
        else
        {
            //再异步加载场景
            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync("Scene_NMRQ", LoadedScenes);
        }
       
    }
    #endregion

    /// <summary>
    /// Called once the scene is ready, and assumes EnterSys has already stored m_changeSysPara.
    /// </summary>
    private void LoadedScenes(string levelName)
    {
        if (sceneMgr != null)
        {
            sceneMgr.Show();
        }
        // Coming forward from FORMATION starts the fight for the recorded city instead of drawing
        // the UI. The loading screen stays up until the Fight refresh builds the UI and hides it.
        if (m_changeSysPara.m_bForward && m_changeSysPara.m_lastSys == ESubSys.FORMATION)
        {
            EldaRaCore.HandleGMCmd("southAttackFight "+selectCityID);
            isShowCenter = true;
        }
        else
        {
            // Normal entry builds view data, shows UI and cards, updates the reward dot, centres
            // the camera and hides the loading screen.
            int atkType = GetSouthMainData();
            if (sysUI == null)
            {
                sysUI = new BarbarianbreakoutSysUI(this);
            }
            sysUI.ShowUI(m_barbarianData);
            sysUI.ShowCardsUI(m_barbarianData.cardDataList, atkType);
            RefreshRewardPoint();
            for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
            {
                if (m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_CUR || m_barbarianData.cityDataList[i].cityInfo == (int)CityStateEnum.CS_NEXT)
                {//定位摄像机
                    if (sceneMgr != null)
                    {
                        sceneMgr.CenterCityUI(m_barbarianData.cityDataList[i].cityId);
                        break;
                    }

                }
            }
            LoadingUIMgr.GetInstance().ShowLoading(false);
        }
    }

    /// <summary>
    /// Rebuilds m_barbarianData from GameClient: cities with child battles, rewards, plot data, and
    /// the player's cards in the south army formation. It then assigns each city's state and
    /// returns the current fighting status, which is compared with city ids.
    /// </summary>
    private int GetSouthMainData()
    {
        m_barbarianData = new BarbarianData();

        List<BarbarianCityData> barbarianCityDataList = new List<BarbarianCityData>();
       
        int atkType = 0;
        
        int cityCount = GameClient.getSouthAttackSize();
        for (int i = 0; i < cityCount; i++)
        {
            // Cities are read by 1-based id. A null entry is skipped, so list positions need not
            // match ids.
            GameClient.SSouthAttack southAttack = GameClient.getSouthAttackData(i + 1);
            if (southAttack != null)
            {
                BarbarianCityData bcd = new BarbarianCityData();
                bcd.CityMoudleName = southAttack.m_pModelName;
                bcd.CityTitle = southAttack.m_pName;
                bcd.CityDesc1 = southAttack.m_pDes;
                bcd.CityDesc2 = southAttack.m_pContent;
                bcd.cityId = southAttack.m_nID;
                bcd.childBattleIds = new List<int>();
                // Zero field ids are dropped, so {11, 0, 13} becomes childBattleIds {11, 13}.
                // Every per-battle array below is indexed by this compacted list.
                for (int j = 0; j < southAttack.m_nFieldID.Length; j++)
                {
                    if (southAttack.m_nFieldID[j] != 0)
                    {
                        bcd.childBattleIds.Add(southAttack.m_nFieldID[j]);
                    }

                }

                List<GameClient.PlayerReward> rewardList = new List<GameClient.PlayerReward>();
                GameClient.getSouthAttackReward(southAttack.m_nRewardID, ref rewardList);
                bcd.CityInfoRewards = rewardList;
                // firstKillName is an empty string when no trunk data exists for the city.
                GameClient.SouthTrunkData st = GameClient.game_client_.getSouthTrunkData(southAttack.m_nID);
                if (st != null)
                {
                    bcd.firstKillName = st.m_pFirstBoold;
                }
                else
                {
                    bcd.firstKillName = "";
                }
                // Progress counts child battles in state 1 or 2. States {2, 1, 0} give nowValue 2
                // and maxValue 3.
                int nowValue = 0;
                int[] childBattleTypes = new int[bcd.childBattleIds.Count];
                string[] reportReplayes = new string[bcd.childBattleIds.Count];
               
                for (int j = 0; j < bcd.childBattleIds.Count; j++)
                {
                    GameClient.SouthData scsd = GameClient.game_client_.getSouthData(bcd.childBattleIds[j]);
                    if (scsd != null)
                    {
                        childBattleTypes[j] = scsd.m_ucState;
                        reportReplayes[j] = scsd.m_pReplaye;
                        if (scsd.m_ucState == 1 || scsd.m_ucState == 2)
                        {
                            nowValue++;
                        }
                    }
                    else
                    {
                        
                        // A battle with no data is recorded as state 0, and its replay entry stays
                        // null.
                        childBattleTypes[j] = 0;
                    }
                }
                bcd.childBattleTypes = childBattleTypes;
                bcd.Replayes = reportReplayes;
                bcd.nowValue = nowValue;
                bcd.maxValue = childBattleTypes.Length;

                int plotID = 0;
                byte rewardType = 0;
                // Fills plotID and rewardType for the city. A plot is shown only if a secret entry
                // exists for that plotID, and otherwise isPlot keeps its default.
                GameClient.getSouthSecret(southAttack.m_nID, ref plotID, ref rewardType);
                GameClient.SouthSecretRandom southSecretRandom = GameClient.getSouthSecretRandom(plotID);
                if (southSecretRandom != null)
                {
                    bcd.isPlot = true;
                    bcd.PlotTitle = southSecretRandom.m_pDesTitle;
                    bcd.PlotDesc1 = southSecretRandom.m_pDesContent1;
                    bcd.PlotDesc2 = southSecretRandom.m_pDesContent2;
                    bcd.plotRewardType = rewardType;
                    bcd.PlotRewards = new List<GameClient.PlayerReward>();
                    GameClient.getSouthAttackReward(southSecretRandom.m_nRewardId, ref bcd.PlotRewards);
                    bcd.PlotCardList = new List<GameCard>();
                    for (int j = 0; j < southSecretRandom.m_nCard_id.Length; j++)
                    {
                        // Card ids not found in the player's card bag are left out of
                        // PlotCardList.
                        GameCard gc = GameClient.game_client_.card_bag_.getGameCard(southSecretRandom.m_nCard_id[j]);
                        if(gc != null)
                        {
                            bcd.PlotCardList.Add(gc);
                        }
                    }
                }
                barbarianCityDataList.Add(bcd);
            }
        }

        m_barbarianData.cityDataList = barbarianCityDataList;
        

        //我方卡牌信息
        List<EnemySquadMemberData> enemySquadMemberDataList = new List<EnemySquadMemberData>();
        int type = GameClient.getSouthArmyForm();
        // The formation is read with the army form id narrowed to a byte. A null result leaves the
        // card list empty.
        Dictionary<int, GameCard> hash = GameClient.game_client_.getArmyFormation((byte)type);
        if (hash!=null)
        {
            foreach (var item in hash)
            {
                GameClient.SCardDisplayInfo scardDisplayInfo = new GameClient.SCardDisplayInfo();
                scardDisplayInfo.card_sid_ = item.Value.card_data_.card_sid_;
                // Fight ability is set to 0 for each card.
                scardDisplayInfo.fight_ability_ = 0;
                scardDisplayInfo.level_ = item.Value.game_card_.card_level_;
                scardDisplayInfo.star_ = item.Value.game_card_.card_star_level_;
                scardDisplayInfo.rank_ = item.Value.game_card_.card_official_rank_;
                EnemySquadMemberData esmd = new EnemySquadMemberData(scardDisplayInfo, true, true);
                enemySquadMemberDataList.Add(esmd);
            }
        }

        m_barbarianData.cardDataList = enemySquadMemberDataList;

        // The returned status doubles as the id of the city currently being attacked in
        // GetCityInfoByCityID.
        atkType = GameClient.getCurFightingStatus();


        GetCityInfoByCityID(atkType);
        return atkType;

    }

    /// <summary>
    /// Returns the speed value rounded to a whole number, so 123.6 gives "124". The "####" format
    /// gives an empty string for 0. Without a speed index above zero it returns "0", so index 0
    /// counts as absent.
    /// </summary>
    string GetSpeedPropertyStr(double[] curProps)
    {
        string strSpeed = "0";
        int prop_index = GameClient.game_client_.getPropIndex("speed_");
        if (prop_index > 0)
        {
            strSpeed = curProps[prop_index].ToString("####");
        }
        return strSpeed;
    }

    /// <summary>
    /// Assigns each city's state in list order. The first city, and any city after a CS_LOCK one,
    /// becomes CS_CUR if its id equals atkType, CS_NEXT if any child battle is NotOpen or Open, and
    /// CS_LOCK otherwise. Precondition: every city needs at least one child battle, because
    /// childBattleTypes[0] is read.
    /// </summary>
    private void GetCityInfoByCityID(int atkType)
    {
        for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
        {
            if (i == 0)
            {
                if (m_barbarianData.cityDataList[i].cityId == atkType)
                {
                    m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_CUR;
                }
                else if (m_barbarianData.cityDataList[i].childBattleTypes[0] == (int)ChildBattleTypes.NotOpen
                    || m_barbarianData.cityDataList[i].childBattleTypes[0] == (int)ChildBattleTypes.Open)
                {
                    m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_NEXT;
                }
                else
                {
                    // The first child battle is already known not to be NotOpen or Open, so this
                    // loop marks CS_LOCK and switches to CS_NEXT only if a later child is NotOpen
                    // or Open.
                    for (int j = 0; j < m_barbarianData.cityDataList[i].childBattleTypes.Length; j++)
                    {
                        if (m_barbarianData.cityDataList[i].childBattleTypes[j] == (int)ChildBattleTypes.NotOpen
                            || m_barbarianData.cityDataList[i].childBattleTypes[j] == (int)ChildBattleTypes.Open)
                        {
                            m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_NEXT;
                            break;
                        }
                        else
                        {
                            m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_LOCK;
                        }

                    }
                }
            }
            else
            {

                // A city's state depends on the previous city's state, so list order matters.
                switch (m_barbarianData.cityDataList[i - 1].cityInfo)
                {
                    case (int)CityStateEnum.CS_LOCK:
                        if (m_barbarianData.cityDataList[i].cityId == atkType)
                        {

                            m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_CUR;
                        }
                        else if (m_barbarianData.cityDataList[i].childBattleTypes[0] == (int)ChildBattleTypes.NotOpen
                            || m_barbarianData.cityDataList[i].childBattleTypes[0] == (int)ChildBattleTypes.Open)
                        {
                            m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_NEXT;
                        }
                        else
                        {
                            for (int j = 0; j < m_barbarianData.cityDataList[i].childBattleTypes.Length; j++)
                            {
                                if (m_barbarianData.cityDataList[i].childBattleTypes[j] == (int)ChildBattleTypes.NotOpen
                                    || m_barbarianData.cityDataList[i].childBattleTypes[j] == (int)ChildBattleTypes.Open)
                                {
                                    m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_NEXT;
                                    break;
                                }
                                else
                                {
                                    m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_LOCK;
                                }

                            }
                        }
                        break;
                    // After a CS_CUR, CS_NEXT or CS_DONE city, every later city becomes CS_DONE.
                    // For example, if city 1 is CS_LOCK and city 2 matches atkType, city 2 is
                    // CS_CUR and cities 3 onward are CS_DONE.
                    case (int)CityStateEnum.CS_CUR:
                        
                        m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_DONE;
                        
                        break;
                    case (int)CityStateEnum.CS_NEXT:
                        m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_DONE;
                        break;
                    case (int)CityStateEnum.CS_DONE:
                         m_barbarianData.cityDataList[i].cityInfo = (int)CityStateEnum.CS_DONE;
                        break;
                }
            }


        }
    }

    /// <summary>
    /// Tears down the system UI and the rule popup, nulling both so they are recreated on the next
    /// entry, and hides any loading screen left showing.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();
       
        if (sysUI != null)
        {
            sysUI.OnDestroy();
            sysUI = null;
        }
        if (wordUI != null)
        {
            wordUI.Destroy();
            wordUI = null;
        }
        LoadingUIMgr.GetInstance().ShowLoading(false);
    }

    /// <summary>
    /// Forwards the per-frame update to the UI and scene manager when they exist.
    /// </summary>
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        if (sysUI != null)
        {
            sysUI.OnUpdate();
        }
        if (sceneMgr != null)
        {
            sceneMgr.Update();
        }
    }

    /// <summary>
    /// Callback for the Back button's lobby load. It completes the progress bar and then raises the
    /// event that switches to the lobby system.
    /// </summary>
    private void OnLevelLoaded(int levelIdx)
    {
        LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
        GameEvent evt = new GameEvent
        {
            EvtType = EventMainType.ChangeSys,
            Para = new ChangeSysPara(false, ESubSys.SYS_LOBBY)

        };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Passed to NPCWordInstructionUI as its callback on Rule clicks; it has no body.
    /// </summary>
    private void HideExplain()
    {
    }
    /// <summary>
    /// 获得报告面板 宝箱奖励 数据
    /// </summary>
    /// <returns></returns>
    private List<RewardPreviewItemData>
        GetCityBoxRewardData(int cityID )
        {
           

            // Precondition: cityID must be in m_barbarianData's city list, because countCityData
            // is used without a null check. CityClick checks this, and the claim reply only uses a
            // recorded id above zero.
            BarbarianCityData countCityData = null;

            for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
            {
                if (m_barbarianData.cityDataList[i].cityId == cityID)
                {
                    countCityData = m_barbarianData.cityDataList[i];
                    break;
                }
            }
            
            List<RewardPreviewItemData> boxRewardDataList = new List<RewardPreviewItemData>();
            int now = 0;
            // Creates one item per child battle, with index and max both set to the 1-based
            // position and the child battle id used as the reward id.
            for (int j = 0; j < countCityData.childBattleTypes.Length; j++)
            {
                RewardPreviewItemData boxReportItemData = new RewardPreviewItemData();
                boxReportItemData.index = j + 1;
                boxReportItemData.max = j + 1;
                boxReportItemData.id = countCityData.childBattleIds[j];
                GameClient.getSouthAttackReward(countCityData.childBattleIds[j],ref boxReportItemData.rewards);
                
                // NotOpen and Open battles show as LockStage. Other child states are stored
                // unchanged, so below they are compared directly against RewardType values.
                if (countCityData.childBattleTypes[j] == (int)ChildBattleTypes.NotOpen ||
                    countCityData.childBattleTypes[j] == (int)ChildBattleTypes.Open)
                {
                    boxReportItemData.type = (int)RewardType.LockStage;
                }
                else
                {
                    boxReportItemData.type = countCityData.childBattleTypes[j];
                }
                if (boxReportItemData.type == (int)RewardType.PassedStage ||
                    boxReportItemData.type == (int)RewardType.PassingStage)
                {
                    now++;
                }
                boxRewardDataList.Add(boxReportItemData);
            }
            // Every item carries the same count of PassedStage and PassingStage battles, for
            // example 2 of 3.
            for (int i = 0; i < boxRewardDataList.Count; i++)
            {
                boxRewardDataList[i].now = now;
            }
            // Sort order: isCanGet items come first by index, then GetedAchment items by index,
            // then the rest by index. Types {rest 1, isCanGet 2, GetedAchment 3} sort as 2, 3, 1.
            boxRewardDataList.Sort((a, b) =>
            {
                int val = 0;
                int typeA = a.type;
                int typeB = b.type;
                if (typeA == (int)RewardType.isCanGet && typeB == (int)RewardType.isCanGet)
                {
                    val = a.index.CompareTo(b.index);
                }
                else if (typeA == (int)RewardType.isCanGet)
                {
                    val = -1;
                }
                else if (typeB == (int)RewardType.isCanGet)
                {
                    val = 1;
                }
                else if (typeA == (int)RewardType.GetedAchment && typeB == (int)RewardType.GetedAchment)
                {
                    val = a.index.CompareTo(b.index);
                }
                else if (typeA == (int)RewardType.GetedAchment)
                {
                    val = -1;
                }
                else if (typeB == (int)RewardType.GetedAchment)
                {
                    val = 1;
                }
                else
                {
                    val = a.index.CompareTo(b.index);
                }
                return val;
            }
            );
            return boxRewardDataList;
        }
    /// <summary>
    /// 获得报告面板 通缉令 奖励 数据
    /// </summary>
    /// <returns></returns>
    private List<RewardPreviewItemData> GetWantedRewardData()
    {
        // Creates one item per achievement id from 1 to the table size. A missing entry still adds
        // a blank item, and the server status becomes the item type.
        List<RewardPreviewItemData> rewardPreviewDataList = new List<RewardPreviewItemData>();
        int cityCount = GameClient.getSouthAchmentSize();
        for (int i = 0; i < cityCount; i++)
        {
            GameClient.SouthAchment southAch = GameClient.getSouthAchmentData(i + 1);
            
            RewardPreviewItemData rewardData = new RewardPreviewItemData();
            if (southAch != null)
            {
                rewardData.desc = southAch.m_pDes;

                rewardData.id = southAch.m_nID;
                rewardData.max = southAch.m_nTypeValue;
                GameClient.getSouthAttackReward(southAch.m_nRewardID, ref rewardData.rewards);
                GameClient.SouthArchData southAchData = GameClient.getSouthArchData(southAch.m_nID);

                if (southAchData != null)
                {
                    rewardData.now = southAchData.m_nCount;
                    rewardData.type = southAchData.m_status;
                }
            }
            rewardPreviewDataList.Add(rewardData);
        }
        // Same ordering as the box list, but ties are broken by achievement id instead of index.
        rewardPreviewDataList.Sort((a, b) =>
        {
            int val = 0;
            int typeA = a.type;
            int typeB = b.type;
            if (typeA == (int)RewardType.isCanGet && typeB == (int)RewardType.isCanGet)
            {
                val = a.id.CompareTo(b.id);
            }
            else if (typeA == (int)RewardType.isCanGet)
            {
                val = -1;
            }
            else if (typeB == (int)RewardType.isCanGet)
            {
                val = 1;
            }
            else if (typeA == (int)RewardType.GetedAchment && typeB == (int)RewardType.GetedAchment)
            {
                return a.id.CompareTo(b.id);
            }
            else if (typeA == (int)RewardType.GetedAchment)
            {
                val = -1;
            }
            else if (typeB == (int)RewardType.GetedAchment)
            {
                val  = 1;
            }
            else {
                return a.id.CompareTo(b.id);
            }
            return val;
        });
        return rewardPreviewDataList;

    }
    /// <summary>
    /// 获得报告 数据
    /// </summary>
    /// <returns></returns>
    private List<ReportCityData> GetReportData()
    {
        // Builds a report list per city, with one entry per child battle that is not NotOpen. Each
        // entry pairs the player's card info with the opponent's boss card info and adds the
        // battle's rewards.
        List<ReportCityData> cityDataList = new List<ReportCityData>();
        for (int i = 0; i < m_barbarianData.cityDataList.Count; i++)
        {
            ReportCityData reportListData = new ReportCityData();
            reportListData.cityID = m_barbarianData.cityDataList[i].cityId;
            reportListData.cityInfo = m_barbarianData.cityDataList[i].cityInfo;
            List<ReportItemData> reportDataList = new List<ReportItemData>();
            for (int j = 0; j < m_barbarianData.cityDataList[i].childBattleIds.Count; j++)
            {
                ReportItemData reportData = new ReportItemData();
                if (m_barbarianData.cityDataList[i].childBattleTypes[j] != (int)ChildBattleTypes.NotOpen)
                {
                    reportData.index = j + 1;
                    reportData.Replaye = m_barbarianData.cityDataList[i].Replayes[j];
                    // A battle counts as won when its state is Current or Previous.
                    reportData.isWin = (m_barbarianData.cityDataList[i].childBattleTypes[j] == (int)ChildBattleTypes.Current || m_barbarianData.cityDataList[i].childBattleTypes[j] == (int)ChildBattleTypes.Previous);

                    GameCard card = GameClient.game_client_.getPlayerGameCard();
                    if (card == null)
                    {
                        // Without a player card this battle is skipped, and the rest of the city
                        // is still processed.
                        continue;
                    }
                    ReportItemCardInfoData cardData = new ReportItemCardInfoData();
                    cardData.cardData = card.card_data_;
                    cardData.cardLv = GameClient.game_client_.player_.player_level_;
                    cardData.cardQuality = card.game_card_.card_official_rank_;
                    cardData.cardStart = card.game_card_.card_star_level_;
                    cardData.userName = GameClient.game_client_.player_.playerName_;
                    // Uses the fight value captured at EnterSys, not a value recomputed for this
                    // battle.
                    cardData.fight = m_sixFight;
                    reportData.myCardInfo = cardData;

                    ReportItemCardInfoData cardData1 = new ReportItemCardInfoData();

                    GameClient.SFightFieldData fieldData = GameClient.game_client_.getSouthField(m_barbarianData.cityDataList[i].childBattleIds[j]);
                    if (fieldData == null)
                    {
                        // Returns early with only the cities already completed. The city in
                        // progress and every later city are left out.
                        return cityDataList;
                    }
                    List<GameClient.SFightFieldArmysData> fiel_army_data = GameClient.game_client_.getSFightFieldArmysDatas(fieldData.scene_data_id_, fieldData.scene_node_id_);
                    cardData1.userName = fieldData.fieldName_;
                    cardData1.fight = fieldData.fight_ablity;
                    if(fiel_army_data != null)
                    {
                        for (int k = 0; k < fiel_army_data.Count; k++)
                        {
                            // Only boss armies fill the opponent card. If several are bosses, the
                            // last one in the list wins.
                            if (fiel_army_data[k].boss_flag_ == 1)
                            {
                                cardData1.cardData = GameClient.game_client_.getCardData(fiel_army_data[k].army_id_);
                                cardData1.cardLv = GameClient.game_client_.getAIExData(fiel_army_data[k].army_id_).level_;
                                cardData1.cardQuality = fiel_army_data[k].card_official_rank_;
                                cardData1.cardStart = fiel_army_data[k].card_star_level_;
                            }

                        }
                    }
                   
                    reportData.thereCardInfo = cardData1;

                    reportData.rewards = new List<GameClient.PlayerReward>();
                    GameClient.getSouthAttackReward(m_barbarianData.cityDataList[i].childBattleIds[j], ref reportData.rewards);
                    reportDataList.Add(reportData);
                }
            }
           
            reportListData.datas = reportDataList;
            cityDataList.Add(reportListData);
        }

        return cityDataList;
    }

    /// <summary>
    /// Lights the reward dot when any achievement has status 1. Unlike CheckRodPoint it ignores
    /// child battles and secret rewards, and it updates the UI only while the UI and its gameObject
    /// exist.
    /// </summary>
    void RefreshRewardPoint()
    {
        bool rodFlags = false;
        int achmentCnt = GameClient.getSouthAchmentSize();
        for (int i = 0; i < achmentCnt; i++)
        {
            GameClient.SouthAchment southAch = GameClient.getSouthAchmentData(i + 1);
            RewardPreviewItemData rewardData = new RewardPreviewItemData();
            if (southAch != null)
            {
                GameClient.SouthArchData southAchData = GameClient.getSouthArchData(southAch.m_nID);
                if (southAchData != null)
                {
                    if (southAchData.m_status == 1)
                    {
                        rodFlags = true;
                        break;
                    }
                }
            }
        }
        if (sysUI != null && sysUI.gameObject != null)
        {
            sysUI.RefreshRewardPoint(rodFlags);
        }
    }


}
