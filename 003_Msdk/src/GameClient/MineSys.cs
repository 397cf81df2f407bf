/*
 * Runs the client side of a mining feature: entering and leaving the mine scene, placing the
 * player and other miners at mine points, and letting the player start mining, claim rewards, buy
 * food and rob or take revenge on other miners. Requests go out as text commands through
 * EldaRaCore.HandleGMCmd, and the replies come back by name through m_msgHandlerDic, whose
 * handlers fill the shared state myMineInfoData, otherMinePlayers, robLogs and selectMiner.
 * Entering the scene follows one path: an async level load calls OnLevelLoaded(string), which
 * waits one frame in DoInNextFrame and then runs showMineScene, which places each miner through
 * setMinerState. A rob runs as a chain: clickMiner asks for target details, OnRobPlayer locks the
 * target, and handleMineLockTargetRspCmd calls fuckSomebody, which switches to the formation
 * system. UpdateSys refreshes the UI once per second from the cached data and the mining state
 * held by game_client_.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract partial class GameClient
{
    /// <summary>
    /// Nested in GameClient so it can use game_client_ directly. ExitSys clears only the UI, the
    /// result info and the position index. myMineInfoData, otherMinePlayers and robLogs survive a
    /// switch to another system and back, so showMineScene can redraw the scene when control
    /// returns from FORMATION or FIELD.
    /// </summary>
    public class MineSys: SubSysBase,IMineSystem
    {
        /// <summary>
        /// Compared with Application.loadedLevelName in manageMainUI and passed to
        /// LoadTargetLevelAsync, so it must equal the level name the level manager loads.
        /// </summary>
        public string mineSceneName = "Scene_Kuangdong02";
        /// <summary>
        /// Keyed by the int value of EMineralType and holds only the gold and mushroom entries.
        /// clickMinePoint indexes it without a ContainsKey check, so every clickable mine point
        /// must have a type listed here. managePlayerMiningUI checks first and skips the progress
        /// panel for any other type.
        /// </summary>
        private static readonly Dictionary<int, MineralInfo> m_mineralTypeDic = new Dictionary<int, MineralInfo>() 
        {
            { (int)EMineralType.EMT_Gold, new MineralInfo() 
                {
                    type = EMineralType.EMT_Gold,
                    m_itemName = "金矿",
                    m_luaStr = "GV_MineType1Speed",
                    m_content = "(开采金矿可获得大量 金币)",
                }
            },
            { (int)EMineralType.EMT_Mushroom, new MineralInfo() 
                {
                    type = EMineralType.EMT_Mushroom,
                    m_itemName = "蘑菇",
                    m_luaStr = "GV_MineType2Speed",
                    m_content = "(开采蘑菇可获大量 经验药)",
                }
            },
        }; 
        
        /// <summary>
        /// True only while the power bar is held (CommonUIHandler). Until then refreshTopBarData
        /// stops after the basic bar and never builds the food detail text.
        /// </summary>
        private bool showBunInfo = false;
        private CommonUI m_commonUI = null;
        private MineChangeSysPara changeSysPara;
        /// <summary>
        /// Set only by OnRequestEnterMineBtn. It picks the mining or fighting branch in UpdateSys,
        /// showMineScene, setMinerState and HandleMessageImpl. Click events on mine points are
        /// acted on only in EMAT_Mining, and clicks on other players only in EMAT_Fighting.
        /// </summary>
        private EMineAreaType currentAreaType;
        /// <summary>
        /// Set by clickMinePoint, even when the player stands too far away to see the dialog.
        /// OnMineItemBtn reads it with no null check, so the point-check dialog must only open
        /// after a successful lookup.
        /// </summary>
        private MinePointInfo selectMinePointInfo = null;
        /// <summary>
        /// Set by clickMiner, or created by HandleFreshMineRobPlayerResourceCmd when a reply
        /// arrives with nothing selected. That handler then overwrites every field from the server
        /// record.
        /// </summary>
        private PlayerMineInfoData selectMiner = null;
        /// <summary>
        /// Built only by manageRobRewardUI when returning from FIELD. It is cleared by the back
        /// button, ShowMainUI and ExitSys. OnRobPlayer falls back to its user_id when called with
        /// player id 0.
        /// </summary>
        private ServerMineResultInfo m_mineServerResultInfo = null;
        /// <summary>
        /// Index of the mine point the local player occupies. setMinerState writes it and
        /// HandleMinePlayerMiningRewardCmd uses it to free that point.
        /// </summary>
        private int playerPosIndex = 0;
        /// <summary>
        /// Food a rob costs. fuckSomebody compares the current food count against it, and it is
        /// copied into challangeCost of the selected miner for the info panel.
        /// </summary>
        private int m_minePrice = 2;
        /// <summary>
        /// m_recordMineraType and m_recordIndex are captured by OnMineItemBtn before switching to
        /// the formation system. showMineScene sends them in mine_begin_mining when the player
        /// comes back with confirmBattle set.
        /// </summary>
        private EMineralType m_recordMineraType;
        private int m_recordIndex;
        /// <summary>
        /// Written by recordPlayerPos before every system or scene change and restored with
        /// SetLocalPlayerPosNoMove in showMineScene. It stays Vector3.zero when no local player
        /// object existed at record time.
        /// </summary>
        private Vector3 lastPlayerPos = Vector3.zero;
        private PlayerMineInfoData myMineInfoData = null;
        /// <summary>
        /// Other miners keyed by m_playerID. It stays null until the first reply about another
        /// player, and the back button and OnRequestFreshPlayers clear it. A repeated id overwrites
        /// the earlier entry.
        /// </summary>
        private Dictionary<int, PlayerMineInfoData> otherMinePlayers = null;
        /// <summary>
        /// Replaced wholesale by HandleMineRobLogsResultCmd. handleMineRevengeRspCmd edits entries
        /// in place, and managePlayerMiningUI filters it by time for the finish screen.
        /// </summary>
        private List<SMineRobbedLog_Pack> robLogs = null;
        /// <summary>
        /// Accumulates m_deltaTime and is reset to zero rather than reduced by one. For example,
        /// 0.4 + 0.7 = 1.1 fires a tick, and the extra 0.1 second is dropped.
        /// </summary>
        private double lastTimeTimerCkeck = 0;
        /// <summary>
        /// Counts down once per UpdateSys tick from REFRESH_TIME. EnterSys (from LOBBY) and
        /// OnRequestFreshPlayers reset it. Only the fighting branch clamps it at zero before
        /// showing it.
        /// </summary>
        private int refreshTimerCheck = REFRESH_TIME;
        private static int REFRESH_TIME = 5;
        /// <summary>
        /// freshMiningUI increments this from 0 to 1, which meets the threshold, so each call
        /// refreshes the resource text and resets it to 0.
        /// </summary>
        private double sourceAddTimerCheck = 0;
        /// <summary>
        /// Marks a rob started from the revenge list. It selects mine_begin_revenge in OnRobPlayer,
        /// lets fuckSomebody skip the food check, picks the failure message in manageRobRewardUI
        /// and makes manageMainUI show the main UI on return. Closing either list resets it.
        /// </summary>
        private bool enterFightFromRevange = false;
        private long revangeId = 0;
        /// <summary>
        /// Records whether the main UI was visible when the player was sent to buy VIP or diamonds.
        /// manageMainUI reopens the main UI on return from ChargeSys only when this is true.
        /// </summary>
        private bool enterChargeFromMain = false;
        /// <summary>
        /// Built by OnRobPlayer and held until the lock-target reply, which passes it to
        /// fuckSomebody.
        /// </summary>
        private string robTypeCmdStr;
        /// <summary>
        /// Prevents a second LoadLobbyLevel while the lobby is loading. EnterSys resets it.
        /// </summary>
        private bool inLoadingLobbyLevel = false;
        /// <summary>
        /// Lottery boxes left after a mining reward. ShowMineExtraBoxRewardDialog offers a box only
        /// while this is above zero.
        /// </summary>
        private int extraBoxCount = 0;
        /// <summary>
        /// True between the start of a mine-level load and DoInNextFrame. OnBackBtn ignores presses
        /// during that time.
        /// </summary>
        private bool isLoadingLevel = false;
        /// <summary>
        /// Lobby level index saved on EnterSys. ExitSys restores it to LobbySceneMgr.m_curIdx, and
        /// the back button passes it to LoadLobbyLevel.
        /// </summary>
        private LevelIdx lastLevelIdx;
        /// <summary>
        /// This class is not a component, so a GameObject is created lazily in EnterSys or
        /// OnLevelLoaded to host the coroutine that StartCoroutine needs.
        /// </summary>
        private UnityEngine.MonoBehaviour _monoBehaviourForCoroutine = null;
        /// <summary>
        /// When true, showMineScene clears scene data and re-adds every cached other miner. When
        /// false, it only refreshes their visibility. Entry from LOBBY or FIELD, the enter button,
        /// the fighting area and a fresh level load set it.
        /// </summary>
        private bool m_reloadPlayer = false;

        public MineSys() : base(ESubSys.MineSys)
        {

        }

        void IMineSystem.OnInfoBtn()
        {
            MineUIManager.getInstance().mineDescriptionUI.show = true;
        }

        void IMineSystem.OnMineRecordBtn()
        {
            // A null or empty log list shows a flash message and returns, so the record UI never
            // opens without data.
            if (robLogs == null || robLogs.Count == 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("暂无记录！");
                return;
            }
            EldaRaCore.EnterScene("mine_scene");
            MineUIManager.getInstance().mineRecordUI.setRecordData(robLogs);
        }

        void IMineSystem.OnCloseRobList()
        {
            enterFightFromRevange = false;
        }

        /// <summary>
        /// myMineInfoData must already hold the local player's data from the
        /// handleSearchMinersRspCmd reply with self set. currentAreaType and m_reloadPlayer are set
        /// before the async load because showMineScene reads them once the level is in.
        /// </summary>
        void IMineSystem.OnRequestEnterMineBtn(EMineAreaType type)
        {
            // The guide advances before the data check, so it moves on even when entry is refused.
            GuideSys.GetInstance().ExcuteNextGuide();
            if (myMineInfoData == null)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("服务器玩家挖矿数据未获取");
                return;
            }
            currentAreaType = type;
            isLoadingLevel = true;
            m_reloadPlayer = true;
            MineUIManager.getInstance().mineMainUI.show = false;
            LoadingUIMgr.GetInstance().ShowLoading(true);
            // Passing OnLevelLoaded here binds the string overload, which leads to showMineScene.
            // The int overload is reserved for the lobby load.
            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(mineSceneName, OnLevelLoaded);
            CommonBuildingsMgr.getInstance().Uninitiate();
            recordPlayerPos();
        }

        /// <summary>
        /// m_isEnough is set true by setMinerState when a miner occupies a point, and false after a
        /// reward. So only a free point records its type and index and switches to the formation
        /// system. On return, showMineScene begins mining there if the battle was confirmed.
        /// </summary>
        void IMineSystem.OnMineItemBtn()
        {
            MineUIManager.getInstance().minePointCheckUI.show = false;
            if (!selectMinePointInfo.m_isEnough)
            {
                recordPlayerPos();
                m_recordMineraType = selectMinePointInfo.m_mineraType;
                m_recordIndex = selectMinePointInfo.m_index;
                enterFightFromRevange = false;
                PubMethod.PlaySound("Sound_Drum");
                // Uses the same formation parameters as ChangeFormationBtn. The difference is that
                // type, index and position are recorded first.
                FormationSysPara para = new FormationSysPara(true, FieldEnterType.EFET_Other, string.Empty, 105);
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = para;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("该矿已有人开采！");
            }
        }

        void IMineSystem.OnBuyPointBtn()
        {
            // The reply comes back as handleMineBuyFoodRspCmd, which reports failures and
            // refreshes the top bar.
            EldaRaCore.HandleGMCmd("mine_buy_food");
            MineUIManager.getInstance().minePointCheckUI.show = false;
        }

        /// <summary>
        /// Sets the revenge flags before asking for the target's details.
        /// HandleFreshMineRobPlayerResourceCmd then opens the miner panel in revenge mode, and
        /// OnRobPlayer later builds mine_begin_revenge from revangeId.
        /// </summary>
        void IMineSystem.OnRevangePlayer(long playerID, long _revangeID)
        {
            enterFightFromRevange = true;
            MineUIManager.getInstance().minerInfoUI.enterFromRevange = true;
            revangeId = (int)_revangeID;
            EldaRaCore.HandleGMCmd("mine_robtarget_fresh " + playerID);
        }

        void IMineSystem.OnGetReward()
        {
            // The server answers with HandleMinePlayerMiningRewardCmd, which shows the rewards and
            // frees the point.
            EldaRaCore.HandleGMCmd("mine_obtain_miningaward");
        }

        /// <summary>
        /// Has two levels. Inside the mine scene (main UI hidden) it returns to the main UI and
        /// leaves the scene. From the main UI it loads the lobby and unregisters handlers. Presses
        /// during a mine-level load do nothing.
        /// </summary>
        void IMineSystem.OnBackBtn()
        {
            if (isLoadingLevel)
            {
                return;
            }
            if (!MineUIManager.getInstance().mineMainUI.show)
            {
                // The result info is dropped so that a later OnRobPlayer(0) cannot reuse an old
                // target.
                m_mineServerResultInfo = null;
                MineUIManager.getInstance().mineSceneUI.show = false;
                MineUIManager.getInstance().mineFinishUI.show = false;
                MineUIManager.getInstance().mineMainUI.show = true;
                EldaRaCore.LeaveScene();
                UnityEngine.Object.Destroy(GameObject.Find("Scene01"));
                CommonBuildingsMgr.getInstance().Uninitiate();
                // Records the position after Uninitiate, so the value depends on whether
                // getMyPlayer still returns an object at that point.
                recordPlayerPos();
            }
            else
            {
                MineUIManager.getInstance().mineMainUI.setUIEnabled(false);
                CommonBuildingsMgr.getInstance().Uninitiate();
                if (!inLoadingLobbyLevel)
                {
                    inLoadingLobbyLevel = true;
                    EldaRaCore.LeaveCheckSys(ELimitSystemType.MineArea);
                    // Binds the int overload of OnLevelLoaded, which switches to MainCityUISys
                    // once the lobby is loaded.
                    LobbySceneMgr.LoadLobbyLevel(OnLevelLoaded,false, lastLevelIdx);
                }
                // Handlers are removed right after the lobby load starts, so mine replies arriving
                // afterwards are no longer routed here.
                UnRegisterHandler();
                if (otherMinePlayers != null)
                {
                    otherMinePlayers.Clear();
                }
            }
        }

        /// <summary>
        /// Static, so lobby code can ask for a red dot without entering the system. It returns true
        /// only when the system is open for the player (CheckOpen returns null) and either food is
        /// full or mining has finished. Example: food 10 of 10 with the system open gives true.
        /// Food 4 of 10 while still mining gives false. It returns false when no NewSysOpenDialog
        /// instance exists.
        /// </summary>
        public static bool CheckShowRedTips()
        {
            if (NewSysOpenDialog.GetInstance() == null)
            {
                return false;
            }
            bool showTips = false;
            bool fitLv = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.MineArea) == null;

            long db = ClientImport.getPlayerDBId(game_client_.local_client_id_);
            int foodNum = ClientImport.getMineFoodNum(game_client_.local_client_id_);
            int maxFood = (int)EldaRaCore.GetIntance().getGlobalVar(ConstString.GV_MineFoodMax);

            EMinePlayerStatus state = (EMinePlayerStatus)game_client_.getMineCurState(db);
            if (foodNum >= maxFood || state == EMinePlayerStatus.ServerMineState_finish)
            {
                if (fitLv)
                {
                    showTips = true;
                }
            }
            return showTips;
        }

        /// <summary>
        /// Also claims ClickFuncModelEvent and HitLocalPlayerEvent when the base does not, so the
        /// event manager delivers them to HandleMessageImpl.
        /// </summary>
        protected override bool IsHasHandlerImpl(GameEvent evt)
        {
            bool isHas = base.IsHasHandlerImpl(evt);

            if (!isHas)
            {
                isHas = evt.EvtType == EventMainType.ClickFuncModelEvent ||
                        EventMainType.HitLocalPlayerEvent == evt.EvtType ;
            }

            return isHas;
        }

        /// <summary>
        /// The order matters. The lobby index is saved before being forced to LOBBY, handlers are
        /// registered after base.EnterSys, and manageMainUI runs before the per-source branch. A
        /// null parameter only registers handlers. A non-null parameter must be a
        /// MineChangeSysPara, because the `as` cast leaves changeSysPara null otherwise and
        /// m_lastSys is read from it.
        /// </summary>
        public override void EnterSys(double time, ChangeSysPara _changeSysPara)
        {
            if (_monoBehaviourForCoroutine == null)
            {
                GameObject go = new GameObject();
                _monoBehaviourForCoroutine = go.AddComponent<UnityEngine.MonoBehaviour>();
            }

            lastLevelIdx = LobbySceneMgr.m_curIdx;
            LobbySceneMgr.m_curIdx = LevelIdx.LOBBY;
            base.EnterSys(time, _changeSysPara);
            RegisterHandler();
            m_reloadPlayer = false;
            if (_changeSysPara != null)
            {
                changeSysPara = _changeSysPara as MineChangeSysPara;
                MineUIManager.getInstance().init(this);

                CommonBuildingsMgr.getInstance().addMyPlayer(TGEnum.PlayerSceneEnum.MinePlayer);
                CommonBuildingsMgr.getInstance().ShowCamera(true);
                m_commonUI = new CommonUI(CommonUIHandler);
                m_commonUI.ShowCommon(true);
                refreshTopBarData();
                playerPosIndex = 0;
                // manageMainUI reads m_lastSys before ShowMainUI or showMineScene rewrite it to
                // LOBBY, so it still sees the system the player came from.
                manageMainUI();
                inLoadingLobbyLevel = false;
                MineUIManager.getInstance().mineMainUI.setUIEnabled(true);
                MineUIManager.getInstance().mineMainUI.ShowTips();
                // Coming from the lobby sends the initial requests. Their replies fill robLogs,
                // myMineInfoData and otherMinePlayers through the handlers registered above.
                if (changeSysPara.m_lastSys == ESubSys.LOBBY)
                {
                    m_reloadPlayer = true;
                    long db = ClientImport.getPlayerDBId(game_client_.local_client_id_);
                    EldaRaCore.HandleGMCmd("locatePlayerGoto " + (int)TGEnum.PlayerSceneEnum.MinePlayer + " " + 0 + " " + 0);
                    EldaRaCore.EnterScene("mine_scene");
                    EldaRaCore.HandleGMCmd("mine_get_rob_logs " + db);
                    // The search is sent with 0 and then 1. The replies are split by the self flag
                    // in HandlePlayerMineInfoCmd. OnRequestFreshPlayers sends only the 1 form.
                    EldaRaCore.HandleGMCmd("mine_search_players 0");
                    EldaRaCore.HandleGMCmd("mine_search_players 1");
                    refreshTimerCheck = REFRESH_TIME;
                }
                else if (changeSysPara.m_lastSys == ESubSys.FIELD)
                {
                    m_reloadPlayer = true;
                    MineUIManager.getInstance().mineMainUI.show = false;
                    OnRequestFreshPlayers();
                }
                else if (changeSysPara.m_lastSys == ESubSys.FORMATION)
                {
                    MineUIManager.getInstance().mineMainUI.show = false;
                }
                extraBoxCount = 0;
                EldaRaCore.EnterCheckSys(ELimitSystemType.MineArea);
            }
        }
        
        /// <summary>
        /// Rebuilt on every registration. Each delegate unpacks serverData.m_paraList by position
        /// with direct casts, so the order and types the server side puts in the list must match
        /// these casts exactly, or an InvalidCastException is thrown.
        /// </summary>
        protected override void RegisterHandler()
        {
            base.RegisterHandler();

            EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]
            {
                EventMainType.ClickFuncModelEvent,
                EventMainType.MultiplayerEvent
            });

            m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
            {
                {"handleSearchMinersRspCmd", delegate(FromServerData serverData)
		                 { 
                           HandlePlayerMineInfoCmd((PlayerMineInfoData)serverData.m_paraList[0], (bool)serverData.m_paraList[1]);
                         }
                },
                {"HandlePlayerBeginMiningCmd", delegate(FromServerData serverData)
		                 { 
                           HandlePlayerBeginMiningCmd((byte)serverData.m_paraList[0], (int)serverData.m_paraList[1],(long)serverData.m_paraList[2]);
                        }
                },
                {"HandleMineRobLogsResultCmd", delegate(FromServerData serverData)
                         { 
                            HandleMineRobLogsResultCmd((List<SMineRobbedLog_Pack>)serverData.m_paraList[0]);
                         }
                },
                {"handleUpdateMiningRspCmd", delegate(FromServerData serverData)
		                 { 
                           handleUpdateMiningRspCmd((int)serverData.m_paraList[0]); 
                        }
                },
                {"HandleFreshMineRobPlayerResourceCmd", delegate(FromServerData serverData)
                         { 
                            // Reads only positions 1 and 2 of the list. Position 0 is not used
                            // here.
                            HandleFreshMineRobPlayerResourceCmd((List<SCardDisplayInfo>)serverData.m_paraList[1], (SMineMiner_Pack)serverData.m_paraList[2]);
                         }
                },
                {"HandleMineRobPlayerResultCmd", delegate(FromServerData serverData)
		                 { 
                           HandleMineRobPlayerResultCmd((int)serverData.m_paraList[0],(int)serverData.m_paraList[1],(int)serverData.m_paraList[2],
                                                    (int)serverData.m_paraList[3],(int)serverData.m_paraList[4],(int)serverData.m_paraList[5],(int)serverData.m_paraList[6],(long)serverData.m_paraList[7]);
                         } 
                },
                {"handleMineLockTargetRspCmd", delegate(FromServerData serverData)
		                 { 
                           handleMineLockTargetRspCmd((int)serverData.m_paraList[0]);
                         } 
                },
                {"handleMineRevengeRspCmd", delegate(FromServerData serverData)
		                 { 
                           // Receives the raw list, because handleMineRevengeRspCmd unpacks the
                           // result and the record id itself.
                           handleMineRevengeRspCmd(serverData.m_paraList);
                         } 
                },
                {"HandleMinePlayerMiningRewardCmd", delegate(FromServerData serverData)
		                 { 
                              HandleMinePlayerMiningRewardCmd((List<PlayerReward>)serverData.m_paraList[0], (int)serverData.m_paraList[1]);
                         } 
                },
                {"handleMineMinerLottoryRsp", delegate(FromServerData serverData)
		                 { 
                              handleMineMinerLottoryRsp((int)serverData.m_paraList[0],(int)serverData.m_paraList[1],(List<PlayerReward>)serverData.m_paraList[2]);
                         } 
                },
                {"handleMineBuyFoodRspCmd", delegate(FromServerData serverData)
		                 { 
                          handleMineBuyFoodRspCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);
                         }
                },
                {"HandleMoneyChangeCmd", delegate(FromServerData serverData)
		                 { 
                          // Money, play-point and coin changes all redraw the same top bar.
                          refreshTopBarData();
                         }
                },
                {"HandlePlayPointCmd", delegate(FromServerData serverData)
		                 { 
                          refreshTopBarData();
                         }
                },
                {"HandleCoinChangeCmd", delegate(FromServerData serverData)
		                 { 
                          refreshTopBarData();
                         }
                },
            };
        }

        /// <summary>
        /// The building manager updates every frame. The rest waits for myMineInfoData and runs
        /// once per second. Each tick takes exactly one branch: main UI visible → main UI info;
        /// mining area while mining → resource and time text; otherwise → nearby-player visibility,
        /// plus the refresh countdown in the fighting area.
        /// </summary>
        public override void UpdateSys(double time)
        {
            base.UpdateSys(time);
            CommonBuildingsMgr.getInstance().Update(time);

            if (myMineInfoData == null || MineUIManager.getInstance().mineMainUI == null)
            {
                return;
            }
            // The title name is copied every frame, so a title change shows up on the player's
            // label without a separate event.
            myMineInfoData.titleName = game_client_.getEuipSmartName().smart_name_;
            lastTimeTimerCkeck += m_deltaTime;
            if (lastTimeTimerCkeck >= 1)
            {
                lastTimeTimerCkeck = 0;
                refreshTimerCheck--;
                refreshTopBarData();
                EMinePlayerStatus minerState = (EMinePlayerStatus)game_client_.getMineCurState(myMineInfoData.m_dbPlayerID);
                
                if (MineUIManager.getInstance().mineMainUI != null && MineUIManager.getInstance().mineMainUI.show)
                {
                    MineUIManager.getInstance().mineMainUI.setUIInfo(minerState);
                }
                else if (currentAreaType == EMineAreaType.EMAT_Mining && minerState == EMinePlayerStatus.ServerMineState_mining)
                {
                    freshMiningUI();
                }
                else
                {
                    freshPlayersShow();
                    if (currentAreaType == EMineAreaType.EMAT_Fighting)
                    {
                        // Clamps the countdown at zero before display. Example: five ticks from 5
                        // reach 0, and a sixth tick reads −1 and is shown as 0.
                        if (refreshTimerCheck < 0)
                        {
                            refreshTimerCheck = 0;
                        }

                        if (MineUIManager.getInstance().mineSceneUI != null && MineUIManager.getInstance().mineSceneUI.show)
                        {
                            MineUIManager.getInstance().mineSceneUI.refreshRefreshTime(refreshTimerCheck);
                        }
                    }

                }
            }
        }

        public override void LateUpdateSys(double time)
        {
            base.LateUpdateSys(time);
            CommonBuildingsMgr.getInstance().LateUpdate(time);
        }

        /// <summary>
        /// Restores the lobby index saved in EnterSys. The cached mining data stays in place, so
        /// re-entering from FORMATION or FIELD can place players again without a new search.
        /// </summary>
        public override void ExitSys()
        {
            CommonBuildingsMgr.getInstance().ShowCamera(false);
            LobbySceneMgr.m_curIdx = lastLevelIdx;
            playerPosIndex = 0;
            m_mineServerResultInfo = null;
            MineUIManager.getInstance().Destroy();
            if (m_commonUI != null)
            {
                m_commonUI.Uninitiate();
                m_commonUI = null;
            }
            RewardItemTapDialog.GetInstance().Destroy();
        }

        /// <summary>
        /// Opens the main UI when arriving from the lobby, after a revenge fight, or back from
        /// charging when the charge was started on the main UI. Every other case goes straight to
        /// the mine scene: it loads the level when a different level is active, or calls the loaded
        /// callback directly when the mine level is already loaded.
        /// </summary>
        private void manageMainUI()
        {
            if (changeSysPara.m_lastSys == ESubSys.LOBBY || enterFightFromRevange || (changeSysPara.m_lastSys == ESubSys.ChargeSys && enterChargeFromMain))
            {
                ShowMainUI();
            }
            else
            {
                MineUIManager.getInstance().mineMainUI.show = false;
                if (Application.loadedLevelName != mineSceneName)
                {
                    m_reloadPlayer = true;
                    isLoadingLevel = true;
                    LoadingUIMgr.GetInstance().ShowLoading(true);
                    EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(mineSceneName, OnLevelLoaded);
                }
                else
                {
                    OnLevelLoaded(mineSceneName);
                }
            }
            GuideSys.GetInstance().CheckGuide(ESubSys.MineSys);
        }

        /// <summary>
        /// levelName is not read. The callback only sets the loading progress to full and defers
        /// the scene setup to the next frame through a coroutine.
        /// </summary>
        private void OnLevelLoaded(string levelName)
        {
            LoadingUIMgr.GetInstance().SetLoadingProgress(1);
            if (_monoBehaviourForCoroutine == null)
            {
                GameObject go = new GameObject();
                _monoBehaviourForCoroutine = go.AddComponent<UnityEngine.MonoBehaviour>();
            }
            _monoBehaviourForCoroutine.StartCoroutine(DoInNextFrame());
        }

        /// <summary>
        /// yield return 0 waits one frame before the loading screen is hidden and showMineScene
        /// runs. Clearing isLoadingLevel here re-enables the back button.
        /// </summary>
        private System.Collections.IEnumerator DoInNextFrame()
        {
            yield return 0;
            LoadingUIMgr.GetInstance().ShowLoading(false);
            isLoadingLevel = false;
            showMineScene();
            EldaRaCore.EnterScene("mine_scene");
        }

        /// <summary>
        /// manageRobRewardUI runs before m_lastSys is set to LOBBY, so a fight result is read only
        /// once. A later call no longer sees FIELD.
        /// </summary>
        private void ShowMainUI()
        {
            m_mineServerResultInfo = null;
            MineUIManager.getInstance().mineMainUI.show = true;
            manageRobRewardUI();
            changeSysPara.m_lastSys = ESubSys.LOBBY;
            recordPlayerPos();
        }

        /// <summary>
        /// Returns early without the local player's data. It resets point occupancy before placing
        /// anyone, because setMinerState marks points as taken. The own player is then rebuilt and
        /// placed before other miners are re-added.
        /// </summary>
        private void showMineScene()
        {
            if (myMineInfoData == null)
            {
                return;
            }

            // The fighting area always rebuilds the other players, whatever the caller set.
            if (currentAreaType == EMineAreaType.EMAT_Fighting)
            {
                m_reloadPlayer = true;
            }

            if (m_reloadPlayer)
            {
                // Scene data is cleared only when players are being reloaded. Otherwise the
                // existing miner objects stay and get a visibility refresh below.
                CommonBuildingsMgr.getInstance().setSecneData(false, null, LevelIdx.TypeMax, string.Empty);
            }

            if (MineUIManager.getInstance().mineMainUI != null)
                MineUIManager.getInstance().mineMainUI.show = false;
            if (MineUIManager.getInstance().mineSceneUI != null)
                MineUIManager.getInstance().mineSceneUI.show = true;

            MinePointManager.getInstance().ResetPointDic();
            CommonBuildingsMgr.getInstance().DestroyMyPlayer();
            CommonBuildingsMgr.getInstance().addMyPlayer(TGEnum.PlayerSceneEnum.MinePlayer, myMineInfoData);
            setMinerState(CommonBuildingsMgr.getInstance().getMyPlayer());
            if (currentAreaType == EMineAreaType.EMAT_Mining)
            {
                if (MineUIManager.getInstance().mineSceneUI != null)
                    MineUIManager.getInstance().mineSceneUI.SetSceneName("采矿区", "NameBg");
                // Returning from formation with a confirmed battle sends mine_begin_mining with
                // the recorded type and index when the player is free, or mine_update_mining when
                // the player is already mining. Otherwise a free player is put back at the last
                // recorded position.
                if (changeSysPara != null && changeSysPara.m_lastSys == ESubSys.FORMATION && changeSysPara.confirmBattle)
                {
                    if (game_client_.getMineCurState(myMineInfoData.m_dbPlayerID) == (byte)EMinePlayerStatus.ServerMineState_free)
                    {
                        EldaRaCore.HandleGMCmd("mine_begin_mining " + (int)m_recordMineraType + " " + m_recordIndex);
                    }
                    else
                    {
                        EldaRaCore.HandleGMCmd("mine_update_mining");
                    }
                }
                else
                {
                    EMinePlayerStatus minerState = (EMinePlayerStatus)game_client_.getMineCurState(myMineInfoData.m_dbPlayerID);
                    if (minerState == EMinePlayerStatus.ServerMineState_free)
                    {
                        CommonBuildingsMgr.getInstance().SetLocalPlayerPosNoMove(lastPlayerPos);
                    }
                }
                managePlayerMiningUI();
            }
            else
            {
                if (MineUIManager.getInstance().mineSceneUI != null)
                    MineUIManager.getInstance().mineSceneUI.SetSceneName("掠夺区","nameBg4Warning");
                // In the fighting area the position is always restored, and any fight result is
                // processed.
                CommonBuildingsMgr.getInstance().SetLocalPlayerPosNoMove(lastPlayerPos);
                manageRobRewardUI();
            }

            if (otherMinePlayers != null)
            {
                if (m_reloadPlayer)
                {
                    foreach (var key in otherMinePlayers.Keys)
                    {
                        addSomeMiner(otherMinePlayers[key]);
                    }
                }
                else
                {
                    freshPlayersShow();
                }
            }

            // m_lastSys is reset so that a later call does not repeat the formation or fight
            // branch.
            if (changeSysPara != null)
            {
                changeSysPara.m_lastSys = ESubSys.LOBBY;
            }
        }

        /// <summary>
        /// Shows a miner and its UI only within 30 units of the local player. The test is a strict
        /// less-than, so 29.9 is shown and 30.0 is hidden. It does nothing until both the local
        /// player and the miner dictionary exist.
        /// </summary>
        private void freshPlayersShow()
        {
            Dictionary<int, LobbyPlayerBase> playerDic = CommonBuildingsMgr.getInstance().getPlayersByType(TGEnum.PlayerSceneEnum.MinePlayer);
            LobbyPlayerBase myPlayer = CommonBuildingsMgr.getInstance().getMyPlayer();
            if (myPlayer == null || playerDic == null)
            {
                return;
            }
            foreach (var key in playerDic.Keys)
            {
                if (playerDic[key] == null)
                {
                    continue;
                }
                bool shouldShow = Vector3.Distance(myPlayer.GetPlayerPos(), playerDic[key].GetPlayerPos()) < 30;
                playerDic[key].ShowPlayerAndUI(shouldShow);
            }
        }

        /// <summary>
        /// Refuses to add a miner when the mine-point manager reports one point or fewer left for
        /// its type (for example, 1 left gives false), or when the miner is free. Otherwise the
        /// player object is added with a callback that places it at its point, updates it once and
        /// hides it. freshPlayersShow decides its visibility later.
        /// </summary>
        private bool addSomeMiner(PlayerMineInfoData data)
        {
            if (MinePointManager.getInstance().getMineLeftCountByType(data.mineralType) <= 1)
            {
                return false;
            }

            EMinePlayerStatus minerState = (EMinePlayerStatus)game_client_.getMineCurState(data.m_dbPlayerID);
            if (minerState == EMinePlayerStatus.ServerMineState_free)
            {
                return false;
            }
            CommonBuildingsMgr.getInstance().addPlayerInfo(TGEnum.PlayerSceneEnum.MinePlayer, data, false, true,
                new VoidDelegate(() =>
                {
                    LobbyPlayerBase playerBase = CommonBuildingsMgr.getInstance().GetOtherPlayerBase(data.m_playerName,
                        TGEnum.PlayerSceneEnum.MinePlayer);
                    if (playerBase != null)
                    {
                        setMinerState(playerBase);
                        playerBase.UpdatePlayer(0);
						playerBase.ShowPlayerAndUI(false);
                    }
                }));
            return true;
        }

        /// <summary>
        /// The local player in the fighting area gets skill 1 and a name label, and no point
        /// lookup. Every other case needs PlayerMineInfoData and a non-free state. The point is
        /// looked up by type, with the own minePos for the local player and −1 for others. The
        /// point is then marked taken and the player moved onto it.
        /// </summary>
        private void setMinerState(LobbyPlayerBase playerBase)
        {
            if (playerBase == CommonBuildingsMgr.getInstance().getMyPlayer() && currentAreaType == EMineAreaType.EMAT_Fighting)
            {
                int skillId = 1;
                if (playerBase != null)
                {
                    if ((int)playerBase.CurrentSkillID != skillId)
                    {
                        playerBase.SetPlayerSkill(skillId);
                    }
                    if (playerBase.m_playerInfo != null)
                    {
                        playerBase.PlayerHeadLabelInfo(playerBase.m_playerInfo.m_playerName);
                    }
                }
                return;
            }

            // Returns when the player is missing, has no info, or the info is not mining data. A
            // free miner also returns before any point is touched.
            if (playerBase == null || playerBase.m_playerInfo == null || !(playerBase.m_playerInfo is PlayerMineInfoData))
            {
                return;
            }

            EMinePlayerStatus minerState = (EMinePlayerStatus)game_client_.getMineCurState(playerBase.m_playerInfo.m_dbPlayerID);
            if (minerState == EMinePlayerStatus.ServerMineState_free)
            {
                return;
            }

            EMineralType mineType = (playerBase.m_playerInfo as PlayerMineInfoData).mineralType;
            int minePos = (playerBase.m_playerInfo as PlayerMineInfoData).minePos;
            MinePointInfo pointInfo = MinePointManager.getInstance().GetMinePointInfo(mineType, playerBase == CommonBuildingsMgr.getInstance().getMyPlayer() ? minePos : -1);
            if (pointInfo == null)
            {
                // A missing point is logged, and the player is left unplaced with the point left
                // free.
                EldaRaCore.LogWarning("找不到矿点:   " + playerBase.m_playerInfo.m_playerName + " type " + mineType + " pos " + minePos);
                return;
            }

            if (playerBase == CommonBuildingsMgr.getInstance().getMyPlayer())
            {
                playerPosIndex = pointInfo.m_index;
            }

            pointInfo.m_isEnough = true;
            playerBase.SetPlayerTransform(pointInfo.m_playMinePos);
            int skillID = 1;
            if (minerState == EMinePlayerStatus.ServerMineState_mining)
            {
                skillID = 3; //3 采矿中 4 采矿49% 6 采矿74% 5 开采完成 7小于25%
                // Example: a mining miner robbed twice gets skill 7, and one robbed three or more
                // times gets 4. A finished miner gets 5. Any other non-free state keeps 1.
                int robTimes = (playerBase.m_playerInfo as PlayerMineInfoData).robbedTimes;
                //因为已经受到一次抢夺，所以出现此逻辑
                if (robTimes == 1)
                {
                    skillID = 6;
                }
                else if (robTimes == 2)
                {
                    skillID = 7;
                }
                else if (robTimes > 2)
                {
                    skillID = 4;
                }
                playerBase.PlayerHeadLabelInfo(playerBase.m_playerInfo.m_playerName + "\n开采中...");
            }
            else if (minerState == EMinePlayerStatus.ServerMineState_finish)
            {
                skillID = 5;
            }
            // The skill is set only when it differs, so repeated refreshes do not restart it.
            if ((int)playerBase.CurrentSkillID != skillID)
            {
                playerBase.SetPlayerSkill(skillID);
            }
        }

        /// <summary>
        /// Mining shows the progress panel, re-places the player and forces a resource refresh.
        /// Finished filters robLogs to entries logged at or after beginTime. For example, with
        /// beginTime 1000 and logs at 900 and 1200, only the log at 1200 is listed. A free state
        /// does nothing.
        /// </summary>
        private void managePlayerMiningUI()
        {
            if (myMineInfoData == null)
            {
                return;
            }
            EMinePlayerStatus minerState = (EMinePlayerStatus)game_client_.getMineCurState(myMineInfoData.m_dbPlayerID);
            if (minerState == EMinePlayerStatus.ServerMineState_mining)
            {
                if (m_mineralTypeDic.ContainsKey((int)myMineInfoData.mineralType))
                {
                    MineUIManager.getInstance().mineSceneUI.SetMineProgressInfo(m_mineralTypeDic[(int)myMineInfoData.mineralType], myMineInfoData.m_displayInfoList);
                }
                setMinerState(CommonBuildingsMgr.getInstance().getMyPlayer());
                freshMiningUI(true);
            }
            else if (minerState == EMinePlayerStatus.ServerMineState_finish)
            {
                if (myMineInfoData == null || robLogs == null)
                {
                    return;
                }
                List<SMineRobbedLog_Pack> attackers = new List<SMineRobbedLog_Pack>();
                for (int i = 0; i < robLogs.Count; i++)
                {
                    if (robLogs[i].log_time_ >= myMineInfoData.beginTime)
                    {
                        attackers.Add(robLogs[i]);
                    }
                }
                MineUIManager.getInstance().mineFinishUI.setEnemyList(attackers);
            }
        }

        /// <summary>
        /// A result object is created only when returning from FIELD, and its fields are copied
        /// from the rob outcome on game_client_. A loss opens the plunder-fail UI, or a flash
        /// message for revenge. A win increments the robbed count of the cached target, so
        /// setMinerState picks a more-robbed skill the next time it is placed.
        /// </summary>
        private void manageRobRewardUI()
        {
            if (changeSysPara != null && changeSysPara.m_lastSys == ESubSys.FIELD)
            {
                m_mineServerResultInfo = new ServerMineResultInfo();
            }
            if (m_mineServerResultInfo != null && game_client_ != null)
            {
                m_mineServerResultInfo.is_win = game_client_.mine_rob_win_;
                m_mineServerResultInfo.itemType = (ERewardType)game_client_.mine_rob_is_coin_;
                m_mineServerResultInfo.itemId = game_client_.mine_rob_item_id_;
                m_mineServerResultInfo.itemCount = game_client_.mine_rob_num_;
                m_mineServerResultInfo.randItemType = (ERewardType)game_client_.mine_rob_num_;
                m_mineServerResultInfo.randItemId = game_client_.mine_rob_rand_item_id_;
                m_mineServerResultInfo.randItemNum = game_client_.mine_rob_rand_item_num_;
                m_mineServerResultInfo.user_id = game_client_.mine_rob_user_id_;

                if (m_mineServerResultInfo.is_win == 0)
                {
                    if (!enterFightFromRevange)
                    {
                        if (MineUIManager.getInstance().minePlunderFailUI != null)
                            MineUIManager.getInstance().minePlunderFailUI.show = true;
                    }
                    else
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("复仇失败");
                    }
                }
                else
                {
                    if (otherMinePlayers != null)
                    {
                        // user_id is cast to int to match the m_playerID key of otherMinePlayers.
                        // A target not cached here is skipped.
                        if (otherMinePlayers.ContainsKey((int)m_mineServerResultInfo.user_id))
                        {
                            if (otherMinePlayers[(int)m_mineServerResultInfo.user_id] != null)
                            {
                                otherMinePlayers[(int)m_mineServerResultInfo.user_id].robbedTimes++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remaining time is refreshed on every call. Resource text is refreshed when the counter
        /// reaches 1 or when forced. The third award value is shown with negatives clamped to 0,
        /// and speed is shown per hour.
        /// </summary>
        private void freshMiningUI(bool force = false)
        {
            sourceAddTimerCheck++;
            if (sourceAddTimerCheck >= 1 || force)
            {
                sourceAddTimerCheck = 0;
                int minerSpeed = game_client_.getMineAwardSpeed(game_client_.miner_db_id_);
                int soure1 = 0;
                int soure2 = 0;
                int soure3 = 0;
                game_client_.getMineCurAward(myMineInfoData.m_playerID, ref soure1, ref soure2, ref soure3);
                string speedStr = minerSpeed + "/小时";
                if (soure3 < 0)
                {
                    soure3 = 0;
                }
                MineUIManager.getInstance().mineSceneUI.refreshSource(speedStr, soure3.ToString());
            }
            string remainTime = PubMethod.GetRemainTimeFromSeconds(game_client_.getMineLastTime(game_client_.miner_db_id_));
            MineUIManager.getInstance().mineSceneUI.refreshTime(remainTime);
        }

        /// <summary>
        /// Does nothing before EnterSys creates m_commonUI. Coin and money use the "n0" format,
        /// which adds group separators for the current culture and drops decimals. Food shows as
        /// current/max, for example "7/10".
        /// </summary>
        private void refreshTopBarData()
        {
            if (m_commonUI == null)
            {
                return;
            }
            SUserPlayer player = game_client_.player_;

            int numFood = ClientImport.getMineFoodNum(game_client_.local_client_id_);
            int maxFoodNum = (int)EldaRaCore.GetIntance().getGlobalVar(ConstString.GV_MineFoodMax);
            m_commonUI.SetBasicData(player.coin_.ToString("n0"), player.money_.ToString("n0"), (numFood + "/" + maxFoodNum), "bun");
            m_commonUI.ShowCoinAndDiamondBar(false);
            m_commonUI.ShowPowerParticle(false);

            if (!showBunInfo)
            {
                return;
            }
            string resultString = string.Empty;

            //包子购买机会
            int bunCount = game_client_.getPlayerBuyCurrencyTime((int)ECurrenyProffer.ECPC_Mineral);
            int maxBunCount = EldaRaCore.GetIntance().getAllBuyCurrencyTime(17);
            resultString += "已购买包子次数:  " + bunCount + "/" + maxBunCount + "\n";
            //在未额满的情况下， 恢复剩余时间｜额满需要时间
            if (numFood < maxFoodNum)
            {
                // Remaining seconds become ticks for a TimeSpan. Example: 3725 seconds formats as
                // 01:02:05.
                System.TimeSpan remainSpan = System.TimeSpan.FromTicks((long)ClientImport.getMineFoodRemainSec(game_client_.local_client_id_) * System.TimeSpan.TicksPerSecond);
                resultString += "下点包子恢复:  " + remainSpan.Hours.ToString("00") + ":" + remainSpan.Minutes.ToString("00") + ":" + remainSpan.Seconds.ToString("00") + "\n";
                System.TimeSpan totalSpan = System.TimeSpan.FromTicks((long)ClientImport.getMineFoodRemainTotalSec(game_client_.local_client_id_) * System.TimeSpan.TicksPerSecond);
                resultString += "恢复全部包子:  " + totalSpan.Hours.ToString("00") + ":" + totalSpan.Minutes.ToString("00") + ":" + totalSpan.Seconds.ToString("00") + "\n";
                //整数除法后向下正好是分钟
                resultString += "恢复时间间隔:  " + (int)EldaRaCore.GetIntance().getGlobalVar(ConstString.GV_MineFoodIncElapsed) / 60 + "分钟";
            }
            else
            {
                resultString += "包子已回满";
            }
            m_commonUI.SetPowerInfo(resultString);
        }

        /// <summary>
        /// Buying food checks the daily purchase limit first, then the diamond balance. Example: 3
        /// of 3 purchases used gives the VIP tip even with enough diamonds. Otherwise diamonds ≥
        /// cost opens the confirm dialog. Both tip windows record whether the main UI was open, so
        /// manageMainUI can reopen it after charging.
        /// </summary>
        private void CommonUIHandler(CommonUI.CommonUIEventType eventType)
        {
            switch (eventType)
            {
                case CommonUI.CommonUIEventType.AddPlayerPoint:
                    long diamond_num = (long)EldaRaCore.GetIntance().player_.money_;

                    byte currencyRerr = (byte)ECurrencyErrorType.ECET_Mine;
                    int buyCost = game_client_.getPlayerBuyCurrencyCost((int)ECurrenyProffer.ECPC_Mineral, 0, 0, ref currencyRerr);
                    int bunCount = game_client_.getPlayerBuyCurrencyTime((int)ECurrenyProffer.ECPC_Mineral);
                    int bunNum = (int)EldaRaCore.GetIntance().getGlobalVar(ConstString.GV_MineFoodBuyNum);
                    //1.1 今日购买次数是否达到上限Vip等级购买限制
                    int bunMaxCount = EldaRaCore.GetIntance().getAllBuyCurrencyTime(17);
                    if (bunCount >= bunMaxCount)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty);
                        if (MineUIManager.getInstance().mineMainUI != null)
                        {
                            enterChargeFromMain = MineUIManager.getInstance().mineMainUI.show;
                        }
                        return;
                    }
                    else if (diamond_num >= buyCost)
                    {
                        if (MineUIManager.getInstance().minePointCheckUI != null)
                        {
                            MineUIManager.getInstance().minePointCheckUI.showBuyBaoUI(buyCost, bunNum, bunCount, true);
                        }
                        return;
                    }
                    else
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty);
                        if (MineUIManager.getInstance().mineMainUI != null)
                        {
                            enterChargeFromMain = MineUIManager.getInstance().mineMainUI.show;
                        }
                    }
                    break;
                // Press and release toggle showBunInfo. A press redraws at once so the detail text
                // appears without waiting for the next tick.
                case CommonUI.CommonUIEventType.PowerBarPress:
                    showBunInfo = true;
                    refreshTopBarData();
                    break;
                case CommonUI.CommonUIEventType.PowerBarRelease:
                    showBunInfo = false;
                    if (m_commonUI != null)
                    {
                        m_commonUI.HidePowerInfo();
                    }
                    break;
            }
        }

        //准备开始战斗，战斗结束回到矿区
        private void fuckSomebody(string cmdStr, bool force = false)
        {
            // A rob goes ahead when food is at least m_minePrice (for example, 2 or more when the
            // price is 2) or when forced, which handleMineLockTargetRspCmd does for revenge. The
            // rob or revenge command travels inside the formation parameters. The position is
            // recorded before Uninitiate so the player object still exists. With too little food,
            // the buy dialog opens instead.
            if (ClientImport.getMineFoodNum(game_client_.local_client_id_) >= m_minePrice || force)
            {
                FormationSysPara para = new FormationSysPara(true, FieldEnterType.EFET_MineFight, cmdStr, 104, -1, 30);
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = para;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                recordPlayerPos();
                CommonBuildingsMgr.getInstance().Uninitiate();
            }
            else
            {
                byte currencyRerr = (byte)ECurrencyErrorType.ECET_Mine;
                int buyCost = game_client_.getPlayerBuyCurrencyCost((int)ECurrenyProffer.ECPC_Mineral, 0, 0, ref currencyRerr);
                int bunCount = game_client_.getPlayerBuyCurrencyTime((int)ECurrenyProffer.ECPC_Mineral);

                int bunNum = (int)EldaRaCore.GetIntance().getGlobalVar(ConstString.GV_MineFoodBuyNum);
                MineUIManager.getInstance().minePointCheckUI.showBuyBaoUI(buyCost, bunNum, bunCount, false);
            }
        }

        /// <summary>
        /// Falls back to Vector3.zero when there is no local player or game object. showMineScene
        /// then restores the player to the origin.
        /// </summary>
        private void recordPlayerPos()
        {
            if (CommonBuildingsMgr.getInstance().getMyPlayer() != null && CommonBuildingsMgr.getInstance().getMyPlayer().gameObject != null)
            {
                lastPlayerPos = CommonBuildingsMgr.getInstance().getMyPlayer().gameObject.transform.position;
            }
            else
            {
                lastPlayerPos = Vector3.zero;
            }
        }

        /// <summary>
        /// Mine-point clicks are acted on only in the mining area, and only when the event
        /// parameter's string contains "EMineralType". Miner clicks are acted on only in the
        /// fighting area. Both event types are reported as handled even when the area does not
        /// match.
        /// </summary>
        protected override bool HandleMessageImpl(GameEvent evt)
        {
            bool isHandled = base.HandleMessageImpl(evt);

            if (!isHandled)
            {
                if (evt.EvtType == EventMainType.ClickFuncModelEvent)
                {
                    if (currentAreaType == EMineAreaType.EMAT_Mining && evt.Para.ToString().Contains("EMineralType"))
                    {
                        clickMinePoint(evt);
                    }
                    isHandled = true;
                }
                else if (evt.EvtType == EventMainType.MultiplayerEvent)
                {
                    if (currentAreaType == EMineAreaType.EMAT_Fighting)
                    {
                        clickMiner((evt.Para as MultiplayerEventData).playerInfo as PlayerMineInfoData);
                    }
                    isHandled = true;
                }
            }
            return isHandled;
        }

        /// <summary>
        /// The point is looked up by the same parameter string. The info dialog opens only when the
        /// player is within 5 units of the point's collider. At 4.9 it shows, and at 6 the click is
        /// ignored, though selectMinePointInfo is still updated.
        /// </summary>
        private void clickMinePoint(GameEvent evt)
        {
            //点击矿位置
            selectMinePointInfo = MinePointManager.getInstance().GetMinePointInfo(evt.Para.ToString());
            if (selectMinePointInfo == null)
            {
                return;
            }
            if ((selectMinePointInfo.m_boxCollider.transform.position - CommonBuildingsMgr.getInstance().GetLocalPlayerPos(Vector3.zero)).magnitude < 5)
            {
                MineralInfo mineInfo = m_mineralTypeDic[(int)selectMinePointInfo.m_mineraType];
                MineUIManager.getInstance().minePointCheckUI.showPointInfoUI(mineInfo);
            }
        }

        /// <summary>
        /// Shows the panel at once with the cached data and the current rob price. It then asks the
        /// server for fresh details, which HandleFreshMineRobPlayerResourceCmd writes over the same
        /// object.
        /// </summary>
        private void clickMiner(PlayerMineInfoData playerData)
        {
            if (playerData == null)
            {
                return;
            }
            selectMiner = playerData;
            selectMiner.challangeCost = m_minePrice;
            MineUIManager.getInstance().minerInfoUI.SetMinerInfo(selectMiner, false);
            EldaRaCore.HandleGMCmd("mine_robtarget_fresh " + playerData.m_dbPlayerID);
        }

        //服务器响应相关 //不是乱序，和服务器http请求顺序一致，先done的就先响应
        private void HandleFreshMineRobPlayerResourceCmd(List<SCardDisplayInfo> cards, SMineMiner_Pack minerInfo)
        {
            // Returns when the reply carries no miner record to read.
            if (minerInfo == null)
            {
                return;
            }
            // After OnRevangePlayer nothing has been clicked, so a new record is created to hold
            // the target's details.
            if (selectMiner == null)
            {
                selectMiner = new PlayerMineInfoData();
            }
            selectMiner.challangeCost = m_minePrice;
            selectMiner.m_playerLv = minerInfo.lev_;
            selectMiner.wingId = minerInfo.wingId_;
            selectMiner.fashionId = minerInfo.fashioId_;
            selectMiner.m_playerType = (EPlayerProfession)minerInfo.prof_;
            selectMiner.m_vipLevel = minerInfo.vip_;
            selectMiner.showFashion = minerInfo.show_appearace_;
            selectMiner.hairPlantId = minerInfo.hair_plant_id_;
            selectMiner.bodyPlantId = minerInfo.body_plant_id_;
            selectMiner.customHairColor = minerInfo.custom_hair_color_;
            selectMiner.customBodyColor = minerInfo.custom_body_color_;
            selectMiner.headIconId = minerInfo.headIcon_id_;
            selectMiner.infoId = minerInfo.info_id_;
            selectMiner.m_dbPlayerID = minerInfo.p_id_;
            selectMiner.m_playerID = (int)minerInfo.p_id_;
            selectMiner.minePos = minerInfo.pos_;
            selectMiner.m_playerPower = minerInfo.fight_ability_;
            selectMiner.mineralType = (EMineralType)minerInfo.mineral_type_;
            selectMiner.robbedTimes = minerInfo.rob_times_;
            selectMiner.beginTime = minerInfo.begin_time_;
            selectMiner.resourceCount = minerInfo.res_;
            selectMiner.m_playerName = minerInfo.playerName_;
            selectMiner.m_displayInfoList = cards;
            MineUIManager.getInstance().minerInfoUI.SetMinerInfo(selectMiner, MineUIManager.getInstance().minerInfoUI.enterFromRevange);
        }

        /// <summary>
        /// The self flag routes the data. For the local player, the record is replaced and the
        /// follow pet's info attached; then either the main UI is updated, or the own player is
        /// rebuilt in the scene. For another player, the entry is stored by m_playerID and added to
        /// the scene only while the main UI is hidden.
        /// </summary>
        private void HandlePlayerMineInfoCmd(PlayerMineInfoData data, bool self)
        {
            if (self)
            {
                myMineInfoData = data;
                myMineInfoData.m_petCharacterInfo = PetDataHelper.GetPetCharacterInfo(PetDataHelper.GetPlayerFollowPet(), true);
                if (MineUIManager.getInstance().mineMainUI.show)
                {
                    EMinePlayerStatus minerState = (EMinePlayerStatus)game_client_.getMineCurState(data.m_dbPlayerID);
                    MineUIManager.getInstance().mineMainUI.setUIInfo(minerState);
                }
                else
                {
                    CommonBuildingsMgr.getInstance().DestroyMyPlayer();
                    CommonBuildingsMgr.getInstance().addMyPlayer(TGEnum.PlayerSceneEnum.MinePlayer, data);
                    setMinerState(CommonBuildingsMgr.getInstance().getMyPlayer());
                    if (currentAreaType == EMineAreaType.EMAT_Mining)
                    {
                        managePlayerMiningUI();
                    }
                }
                HandleMineRobLogsResultCmd(robLogs);
            }
            else
            {
                if (otherMinePlayers == null)
                {
                    otherMinePlayers = new Dictionary<int, PlayerMineInfoData>();
                }
                otherMinePlayers[data.m_playerID] = data;
                if (!MineUIManager.getInstance().mineMainUI.show)
                {
                    addSomeMiner(data);
                }
            }
        }

        /// <summary>
        /// Acts only on success while in the mining area. It stores the mineral type before placing
        /// the player, because setMinerState looks up the point by that type. Other results are not
        /// reported.
        /// </summary>
        private void HandlePlayerBeginMiningCmd(byte result, int mineral_type, long beginTime)
        {
            if (result == (byte)ECurrencyErrorType.ECET_Success && currentAreaType == EMineAreaType.EMAT_Mining)
            {
                myMineInfoData.mineralType = (EMineralType)mineral_type;
                setMinerState(CommonBuildingsMgr.getInstance().getMyPlayer());
                managePlayerMiningUI();
            }
        }

        //服务端登陆GS信息推到客户端显示（自己的登录显示自己的登录数据，别人的登录显示别人的，包括上线吧信息推到登录客户端显示）{list<SMineRobbedLog>}
        private void HandleMineRobLogsResultCmd(List<SMineRobbedLog_Pack> logs)
        {
            // Replaces the list reference with what the server sent, so entries patched by
            // handleMineRevengeRspCmd are lost on the next update.
            robLogs = logs;
        }

        //开始开采处理相关（开采点选择的确定按钮事件处理）
        private void handleUpdateMiningRspCmd(int num)
        {
            // Closes the point dialog and forces the resource text, so the new mining state shows
            // without waiting for the next tick.
            MineUIManager.getInstance().minePointCheckUI.show = false;
            freshMiningUI(true);
            refreshTopBarData();
        }

        private void HandleMineRobPlayerResultCmd(int is_win, int is_coin, int profit_id, int profit_num, int money_num, int rand_item_id, int rand_item_num, long user_id)
        {
            EldaRaCore.LogWarning("Debug  :HandleMineRobPlayerResultCmd");
        }

        /// <summary>
        /// The waiting UI from OnRobPlayer is hidden for every result. 0 proceeds with the stored
        /// command, forced when this is a revenge. 1 and 2 show messages. Any other value only
        /// hides the waiting UI.
        /// </summary>
        private void handleMineLockTargetRspCmd(int result)
        {
            MineUIManager.getInstance().WaitingUI.SetActive(false);
            if (result == 0)
            {
                fuckSomebody(robTypeCmdStr, enterFightFromRevange);
            }
            else if (result == 1)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("目标正在被掠夺，请稍后再试");
            }
            else if (result == 2)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("目标不在矿区");
            }
        }

        /// <summary>
        /// The list holds the result at position 0 and the log id at position 1. Results 1, 2, 3
        /// and 12 show messages. Every result, including success, is written into revenge_flag of
        /// the first log with that id.
        /// </summary>
        private void handleMineRevengeRspCmd(List<object> list)
        {
            int result = (int)list[0];
            long recordId = (long)list[1];
            if (result == 1)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("目标忙");
            }
            else if (result == 2)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("需要更多的包子");
            }
            else if (result == 12)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("已经复仇过了");
            }
            else if (result == 3)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("目标挖矿已经结束");
            }
            if (robLogs != null)
            {
                for (int i = 0; i < robLogs.Count; i++)
                {
                    if (robLogs[i].log_id_ == recordId)
                    {
                        robLogs[i].revenge_flag = (byte)result;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the rewards, returns the player to skill 1 and frees the occupied point, found by
        /// the type and playerPosIndex set in setMinerState. When that point is not found, the
        /// method returns before storing lottoryCnt, so extraBoxCount keeps its earlier value.
        /// </summary>
        private void HandleMinePlayerMiningRewardCmd(List<PlayerReward> rewards, int lottoryCnt)
        {
            MineUIManager.getInstance().mineFinishUI.show = false;
            MineGetRewardDialogData data = new MineGetRewardDialogData();
            data.m_title = "开采获得";
            data.m_content = "开采成功，恭喜您获得以下奖品。";
            data.m_infoList = rewards;
            MineUIManager.getInstance().mineRewardUI.SetGetRewardDialog(data);
            CommonBuildingsMgr.getInstance().getMyPlayer().SetPlayerSkill(1);
            MineUIManager.getInstance().mineSceneUI.show = false;
            MinePointInfo pointInfo = MinePointManager.getInstance().GetMinePointByInfo(myMineInfoData.mineralType, playerPosIndex);
            if (pointInfo == null)
            {
                return;
            }
            pointInfo.m_particleGo.SetActive(true);
            pointInfo.m_isEnough = false;
            extraBoxCount = lottoryCnt;
        }

        /// <summary>
        /// Stores the remaining count before opening the flip dialog. Its close callback,
        /// ShowMineExtraBoxRewardDialog, offers another box while the count stays above zero.
        /// </summary>
        private void handleMineMinerLottoryRsp(int ret, int remainLottoryCnt, List<PlayerReward> rewards)
        {
            extraBoxCount = remainLottoryCnt;
            //抽奖翻牌
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, false,ShowMineExtraBoxRewardDialog);
            MineUIManager.getInstance().mineExtraBoxRewardUI.show = false;
        }

        /// <summary>
        /// Result 1 shows the VIP tip and remembers whether the main UI was open. Result 2 shows a
        /// diamond message. The top bar is redrawn for every result.
        /// </summary>
        private void handleMineBuyFoodRspCmd(int result, int num)
        {
            if (result == 1)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty);
                enterChargeFromMain = MineUIManager.getInstance().mineMainUI.show;
            }
            else if (result == 2)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足");
            }
            refreshTopBarData();
        }

        private void HandleMinePlayerRobedCmd()
        {
            if (currentAreaType == EMineAreaType.EMAT_Mining)
            {
                managePlayerMiningUI();
            }
        }

        /// <summary>
        /// Restarts the countdown and clears mine players, point occupancy and the cached
        /// dictionary before the replies arrive. Each reply re-adds its miner through
        /// HandlePlayerMineInfoCmd.
        /// </summary>
        public void OnRequestFreshPlayers()
        {
            EldaRaCore.HandleGMCmd("mine_search_players 1");
            refreshTimerCheck = REFRESH_TIME;
            CommonBuildingsMgr.getInstance().DestroyPlayerByType(TGEnum.PlayerSceneEnum.MinePlayer);
            MinePointManager.getInstance().ResetPointDic();
            if (otherMinePlayers != null)
            {
                otherMinePlayers.Clear();
            }
        }

        //UI控制
       public void ChangeFormationBtn()
        {
            // Sends the same formation switch as OnMineItemBtn, but leaves the recorded mineral
            // type and index unchanged.
            recordPlayerPos();
            MineUIManager.getInstance().minePointCheckUI.show = false;
            enterFightFromRevange = false;

            FormationSysPara para = new FormationSysPara(true, FieldEnterType.EFET_Other, string.Empty, 105);
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = para;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }

        /// <summary>
        /// The waiting UI stays up until handleMineLockTargetRspCmd. A player id of 0 falls back to
        /// the last fight result's user_id. The lock command carries 1 for revenge and 0 otherwise,
        /// and the command stored for the fight uses revangeId or the target id to match.
        /// </summary>
        public void OnRobPlayer(long playerID, bool _enterFromRevange)
        {
            MineUIManager.getInstance().WaitingUI.SetActive(true);

            enterFightFromRevange = _enterFromRevange;
            if (playerID == 0 && m_mineServerResultInfo != null)
            {
                playerID = m_mineServerResultInfo.user_id;
            }
            int revenge = _enterFromRevange ? 1 : 0;
            EldaRaCore.HandleGMCmd("mine_lock_target " + playerID + " " + revenge);

            if (enterFightFromRevange)
            {
                robTypeCmdStr = "mine_begin_revenge " + revangeId;
            }
            else
            {
                robTypeCmdStr = "mine_begin_rob " + playerID;
            }
        }

        /// <summary>
        /// Callback for the lobby load started by the back button. It hides loading and switches to
        /// MainCityUISys, which ends this system.
        /// </summary>
        private void OnLevelLoaded(int idx)
        {
            LoadingUIMgr.GetInstance().ShowLoading(false);
            //切换系统
            ChangeSysPara para = new ChangeSysPara(false, ESubSys.MainCityUISys);
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = para;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }

        public void AfterGetReward()
        {
            ShowMineExtraBoxRewardDialog();
        }

       public void OnCloseMinerInfoUi()
        {
            enterFightFromRevange = false;
        }

        /// <summary>
        /// Does nothing with no boxes left or no player. The cost comes from getMinerLottoryCost
        /// for the current count, and the player's money is cast to int for display.
        /// </summary>
        private void ShowMineExtraBoxRewardDialog()
        {
            if (extraBoxCount > 0)
            {
                SUserPlayer player = EldaRaCore.GetIntance().player_;
                if (player != null)
                {
                    MineExtraBoxRewardData data = new MineExtraBoxRewardData();
                    data.hasMoney = (int)player.money_;
                    data.costMoney = ClientImport.getMinerLottoryCost(extraBoxCount);
                    MineUIManager.getInstance().mineExtraBoxRewardUI.SetExtraBoxDialog(data);
                }
            }
        }
    }
}
