/*
 * Runs the client side of a fishing activity. It loads the UI bundle and reacts to FishingSysUI
 * button events by checking local coin, money and vitality before sending text commands through
 * EldaRaCore.HandleGMCmd. It updates its state from server replies that arrive as FromServer
 * events in HandleMessage. fishingData is built only from the handleFishPondConfiginfo reply, and
 * ShowUI writes into it, so that reply must arrive before the bundle finishes loading. RodID is -1
 * until a handleFishingRodInfo reply sets a rod from 0 to 2, and each fishing result puts it back
 * to -1 and asks for the config again.
 */
using System;
using static GameClient;
using ClientServiceShare;
using ProtoTable;

/// <summary>
/// Snapshot of the fishing config reply plus local bag counts; handleFishPondConfigInfoStatus
/// replaces the whole object on every reply instead of editing it.
/// </summary>
public class FishingData
{
    /// <summary>
    /// Starting, fishing and asking for a rod refresh without the advanced toggle all require this
    /// to be above zero; a successful purchase adds 1 locally.
    /// </summary>
    public int vitality;
    /// <summary>
    /// Coin cost of one rod refresh, compared with player coin_ on the reset button.
    /// </summary>
    public int resetCoin;
    public int vitality_max;
    /// <summary>
    /// Money cost of one vitality point; it is both checked against money_ and sent inside the buy
    /// command.
    /// </summary>
    public int vitalityCoin;
    public int haveVitalityMax;
    /// <summary>
    /// Money cost of the advanced rod request (getFishPondFishingRodInfo 2).
    /// </summary>
    public int maxRodCoin;
    /// <summary>
    /// fishCount1 to fishCount3 hold bag counts for item ids 40090, 40091 and 40092 in that order,
    /// refreshed whenever the UI opens or config arrives.
    /// </summary>
    public int fishCount1;
    public int fishCount2;
    public int fishCount3;
    /// <summary>
    /// 0 means the guide hint has not been shown; the start flow then shows the hint panel and
    /// sends fishGuideOK instead of fishing.
    /// </summary>
    public int isShowHint;
    /// <summary>
    /// True when the server reports any free refresh times left; it lets the reset button skip the
    /// coin check.
    /// </summary>
    public bool isShowCoin;
}

/// <summary>
/// Singleton controller: FishingSysUI calls back into ButtonClick, and the event manager calls
/// HandleMessage.
/// </summary>
public class FishingSys :IEventHandler
{
    /// <summary>
    /// -1 means no rod chosen; only values 0 to 2 count as a valid rod, and only a server rod reply
    /// sets one.
    /// </summary>
    int RodID;
    FishingSysUI sysUI;
    /// <summary>
    /// When true, the reset button sends refresh mode 1 instead of mode 0 and skips the vitality
    /// check.
    /// </summary>
    bool isSelectMaxRod;
    FishingData fishingData;
    int rodType;
    bool isCoinBuy;
    /// <summary>
    /// Throws if an instance already exists, so creation must go through GetInstance; registration
    /// routes FromServer and SystemMessageEvent events to HandleMessage.
    /// </summary>
    public FishingSys()
    {
        if (instance != null)
        {
            throw new Exception("单例啊啊啊啊啊啊啊啊啊啊啊啊!!!!!!!!!!!!!");
        }
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] 
            {
                EventMainType.FromServer,
                EventMainType.SystemMessageEvent
            });
    }
    static FishingSys instance;

    public static FishingSys GetInstance()
    {
        if (instance == null)
        {
            instance = new FishingSys();
        }
        return instance;
    }

    /// <summary>
    /// Clears the rod before the asynchronous bundle load, so the screen always opens on rod
    /// selection; bundleCall runs once the asset is ready.
    /// </summary>
    public void Enter()
    {
        RodID = -1;
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("FishingSys/FishingSys", bundleCall, null);    
    }

    /// <summary>
    /// Instantiates the loaded prefab under the UI camera and hands it to ShowUI.
    /// </summary>
    void bundleCall(UnityEngine.Object gbAb, params object[] _param)
    {
        UnityEngine.GameObject camera = EldaRaCore.GetIntance().GetUICameraGO();
        UnityEngine.GameObject go = PubMethod.GetInstanceGobyPrefab(gbAb as UnityEngine.GameObject, camera);
        ShowUI(go);
    }

    /// <summary>
    /// Builds a new FishingSysUI on each open, shows the selection panel with no rod, then pushes
    /// the data.
    /// </summary>
    void ShowUI(UnityEngine.GameObject go)
    {
        sysUI = new FishingSysUI(ButtonClick, go);
        sysUI.Show();
        sysUI.ShowPlayerModel();
        sysUI.ShowSelectRodPanel(true, -1);
        sysUI.SetRodData(RodID);
        // Recounts the bag here because items may have changed since the last config reply.
        fishingData.fishCount1 = GameClient.game_client_.item_bag_.getItemCount((ushort)40090);
        fishingData.fishCount2 = GameClient.game_client_.item_bag_.getItemCount((ushort)40091);
        fishingData.fishCount3 = GameClient.game_client_.item_bag_.getItemCount((ushort)40092);
        sysUI.SetData(fishingData);
        // The advanced-rod toggle never survives a reopen.
        isSelectMaxRod = false;
    }

    /// <summary>
    /// Most branches only validate locally and send a command; the real state change happens when
    /// the matching reply reaches HandleMessage.
    /// </summary>
    void ButtonClick(FishingBtnEvent btnEvent,object obj)
    {
        switch (btnEvent)
        {
            // Returns the UI to rod selection while keeping the current RodID and data.
            case FishingBtnEvent.back:
                if (sysUI != null)
                {
                    sysUI.resetSys();
                    sysUI.ShowSelectRodPanel(true, -1);
                    sysUI.SetRodData(RodID);
                    sysUI.SetData(fishingData);
                }
                break;
            case FishingBtnEvent.reset:
                if (fishingData != null)
                {
                    // The free-refresh flag bypasses the coin check; for example coin 50 with
                    // resetCoin 100 still proceeds when isShowCoin is true.
                    if (game_client_.player_.coin_ >= fishingData.resetCoin || fishingData.isShowCoin)
                    {
                        if(isSelectMaxRod == false)
                        {
                            // Without vitality the player is offered one point instead; the dialog
                            // text parameter is the cost followed by "|1".
                            if (fishingData.vitality <= 0)
                            {
                                //活动不足时需要购买
                                PublicDialogSys.GetInstance().ShowTextDialog(fishingData.vitalityCoin+"|1", (DialogEventType type, object o) =>
                                {
                                    if (type == DialogEventType.RightBtn)
                                    {
                                        if (game_client_.player_.money_ >= fishingData.vitalityCoin)
                                        {
                                            // Sends quantity 1 and the unit price; the outcome is
                                            // handled in handleBuyFishPondVitalityStatus.
                                            handleToServerCmd("buyFishPondVitality 1 " + fishingData.vitalityCoin);
                                        }
                                        else
                                        {
                                            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                                        }
                                    }
                                    else
                                    {
                                        PublicDialogSys.GetInstance().HideTextDialog();
                                    }
                                }, TextDialogType.BuyFishVitality, 100, false, false, false, false, "确定");         
                            }
                            else
                            {
                                // Mode 0 refresh; the reply handleFishingRodInfo sets RodID and
                                // may start fishing straight away.
                                handleToServerCmd("getFishPondFishingRodInfo 0");
                                isCoinBuy = true;
                            }
                        }
                        else
                        {
                            // Mode 1 refresh, sent without the local vitality check used for mode
                            // 0.
                            handleToServerCmd("getFishPondFishingRodInfo 1");
                        }
                    }
                    else
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                    }
                }
                break;
            case FishingBtnEvent.start:
                // Start needs a rod already granted by the server; otherwise only a flash message
                // is shown.
                if (RodID >= 0 && RodID <= 2)
                {
                    if (fishingData != null)
                    {
                        if (fishingData.vitality > 0 && sysUI != null)
                        {
                            sysUI.ShowSelectRodPanel(false, RodID);
                            // The first start shows the guide and reports it done; isShowHint
                            // stays 0 locally until the next config reply rebuilds fishingData.
                            if (fishingData.isShowHint == 0)
                            {
                                sysUI.ShowHintPanel();
                                handleToServerCmd("fishGuideOK");
                            }
                            else
                            {
                                sysUI.GoFishing();
                            }
                        }
                        else
                        {
                            //活动不足时需要购买
                            PublicDialogSys.GetInstance().ShowTextDialog(fishingData.vitalityCoin+"|1", (DialogEventType type, object o) =>
                            {
                                if (type == DialogEventType.RightBtn)
                                {
                                    if (game_client_.player_.money_ >= fishingData.vitalityCoin)
                                    {
                                        handleToServerCmd("buyFishPondVitality 1 " + fishingData.vitalityCoin);
                                    }
                                    else
                                    {
                                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                                    }
                                }
                                else
                                {
                                    PublicDialogSys.GetInstance().HideTextDialog();
                                }
                            }, TextDialogType.BuyFishVitality, 100, false, false, false, false, "确定");                            
                        }
                    }
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("还没有选择鱼竿哦");
                }
                break;
            // With no valid rod, this event sends the player back to rod selection instead of
            // fishing.
            case FishingBtnEvent.fising:
                if (fishingData != null)
                {
                    if (RodID >= 0 && RodID <= 2)
                    {
                        if (fishingData.vitality > 0)
                        {
                            if (sysUI != null)
                            {
                                sysUI.GoFishing();
                            }
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("活力不足");
                        }
                    }
                    else 
                    {
                        if (sysUI != null)
                        {
                            sysUI.ShowSelectRodPanel(true, -1);
                            sysUI.SetRodData(RodID);
                            sysUI.SetData(fishingData);
                        }
                    }
                }
                break;
            // Money is checked before vitality, so a player short on both sees the money prompt
            // first.
            case FishingBtnEvent.getmaxRod:
                if (fishingData != null)
                {
                    if (game_client_.player_.money_ >= fishingData.maxRodCoin)
                    {
                        if (fishingData.vitality <= 0)
                        {
                            //活动不足时需要购买
                            PublicDialogSys.GetInstance().ShowTextDialog(fishingData.vitalityCoin+"|1", (DialogEventType type, object o) =>
                            {
                                if (type == DialogEventType.RightBtn)
                                {
                                    if (game_client_.player_.money_ >= fishingData.vitalityCoin)
                                    {
                                        handleToServerCmd("buyFishPondVitality 1 " + fishingData.vitalityCoin);
                                    }
                                    else
                                    {
                                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                                    }
                                }
                                else
                                {
                                    PublicDialogSys.GetInstance().HideTextDialog();
                                }
                            }, TextDialogType.BuyFishVitality, 100, false, false, false, false, "确定");
                        }
                        else
                        {
                            isCoinBuy = false;
                            // Mode 2 asks for the advanced rod; the reply goes through the same
                            // rod handler as a refresh.
                            handleToServerCmd("getFishPondFishingRodInfo 2");
                        }
                    }
                    else
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                    }
                }
                break;
            case FishingBtnEvent.addVigor:
                if (fishingData != null)
                {
                    PublicDialogSys.GetInstance().ShowTextDialog(fishingData.vitalityCoin+"|1", (DialogEventType type, object o) =>
                    {
                        if (type == DialogEventType.RightBtn)
                        {
                            if (game_client_.player_.money_ >= fishingData.vitalityCoin)
                            {
                                handleToServerCmd("buyFishPondVitality 1 " + fishingData.vitalityCoin);
                            }
                            else
                            {
                                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                            }
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().HideTextDialog();
                        }
                    }, TextDialogType.BuyFishVitality, 100, false, false, false, false, "确定");   
                }
                break;
            case FishingBtnEvent.friend:
                
                break;
            case FishingBtnEvent.isSelectMax:
                // Flips the toggle and mirrors it in the UI; it decides which refresh mode the
                // reset button sends.
                isSelectMaxRod = !isSelectMaxRod;
                if (sysUI != null)
                {
                   sysUI.SetSelectShow(isSelectMaxRod);
                }
                break;
            case FishingBtnEvent.closeDialog:
                if (sysUI != null)
                {
                    sysUI.ShowSelectRodPanel(false, -1);
                }
                break;
            case FishingBtnEvent.addCoin:
                // Opens the shared system dialog of type 1 with no callback.
                PublicDialogSys.GetInstance().ShowSysTypeDialog(1, null);
                break;
            case FishingBtnEvent.addmoney:
                // Checks whether the recharge subsystem is open; a warning is shown only when the
                // check returns a non-empty string.
                ChangeSysPara changePara = new ChangeSysPara(true, ESubSys.ESS_RECHARGE, 0);
                string warning = PubMethod.ChangeSysCheckOpen(changePara);
                if (!string.IsNullOrEmpty(warning))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(warning);
                }
                break;
        }
    }

    /// <summary>
    /// Forwards the per-frame update only while the UI exists.
    /// </summary>
    public void OnUpdate() 
    {
        if (sysUI != null)
        {
            sysUI.OnUpdate();
        }
    }

    /// <summary>
    /// Nulling sysUI makes later server replies skip UI work; requesting config keeps fishingData
    /// current for ChekShowHint after the screen closes, and then the bundle is released.
    /// </summary>
    public void OnDestroy()
    {
        if (sysUI != null)
        {
            sysUI.OnDestroy();
            sysUI = null;
        }
        handleToServerCmd("getFishPondConfigInfo");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FishingSys/FishingSys");
    }

    /// <summary>
    /// Every request to the server goes out as one space-separated text command.
    /// </summary>
    void handleToServerCmd(string cmd)
    {
        EldaRaCore.HandleGMCmd(cmd);
    }

    /// <summary>
    /// Replies are matched by m_cmd and their arguments are cast by position from m_paraList; it
    /// returns true only for the four commands it consumes, and HandleTrueCoinReward and
    /// SystemMessageEvent events still return false.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromServerData = evt.Para as FromServerData;
            if (fromServerData.m_cmd == "handleFishPondConfiginfo")
            {
                // The eight values map in order onto the config handler's parameters, ending with
                // showHint and free_refresh_rod_times.
                handleFishPondConfigInfoStatus((int)fromServerData.m_paraList[0], (int)fromServerData.m_paraList[1],
                    (int)fromServerData.m_paraList[2], (int)fromServerData.m_paraList[3], (int)fromServerData.m_paraList[4],
                    (int)fromServerData.m_paraList[5], (int)fromServerData.m_paraList[6], (int)fromServerData.m_paraList[7]);
                return true;

            } if (fromServerData.m_cmd == "handleFishingRodInfo")
            {
                handleFishingRodInfoStatus((int)fromServerData.m_paraList[0]);
                return true;
            } 
            if (fromServerData.m_cmd == "handleFishingRewards")
            {
                handleFishingFishingRewardsStatus((int)fromServerData.m_paraList[0],(int)fromServerData.m_paraList[1]);
                return true;
            }
            if (fromServerData.m_cmd == "handleBuyFishPondVitality")
            {
                handleBuyFishPondVitalityStatus((int)fromServerData.m_paraList[0]);
                return true;
            }
            if(fromServerData.m_cmd == "HandleTrueCoinReward")
            {
                if (sysUI != null)
                {
                    sysUI.resetCoin();
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Always reports no handler for the event.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// Builds a fresh FishingData and pushes it to the UI only while it is open.
    /// vitality_possess_upper_bound is stored in haveVitalityMax, and free_refresh_rod_times
    /// becomes a flag, so 2 gives true and 0 gives false.
    /// </summary>
    void handleFishPondConfigInfoStatus(int vitality,int single_refresh_cost, int vitality_upper_bound, int vitality_possess_upper_bound, int buy_one_vitality_cost, int buy_advancedfishingrod_cost,int showHint,int free_refresh_rod_times)
    {
        fishingData = new FishingData();
        fishingData.vitality = vitality;
        fishingData.resetCoin = single_refresh_cost;
        fishingData.vitality_max = vitality_upper_bound;
        fishingData.vitalityCoin = buy_one_vitality_cost;
        fishingData.maxRodCoin = buy_advancedfishingrod_cost;
        fishingData.haveVitalityMax = vitality_possess_upper_bound;
        fishingData.fishCount1 = GameClient.game_client_.item_bag_.getItemCount((ushort)40090);
        fishingData.fishCount2 = GameClient.game_client_.item_bag_.getItemCount((ushort)40091);
        fishingData.fishCount3 = GameClient.game_client_.item_bag_.getItemCount((ushort)40092);
        fishingData.isShowHint = showHint;
        fishingData.isShowCoin = free_refresh_rod_times > 0;
        if (sysUI != null)
        {
            sysUI.SetData(fishingData);
        }
    }

    /// <summary>
    /// -1 prompts for diamonds and -2 prompts for gold; 0 to 2 set the rod, and any other value is
    /// ignored. RodID is still set when vitality is 0 or the UI is closed, so the start or fishing
    /// button can use it later.
    /// </summary>
    void handleFishingRodInfoStatus(int rod_type)
    {
        if(rod_type == -1)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
        }
        if (rod_type == -2)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
        }
        if (rod_type >= 0 && rod_type <= 2)
        {
            RodID = rod_type;
            // Same hint-or-fish choice as the start button, so a granted rod begins fishing
            // without another click.
            if (fishingData.vitality > 0 && sysUI != null)
            {
                sysUI.ShowSelectRodPanel(false, RodID);
                if (fishingData.isShowHint == 0)
                {
                    sysUI.ShowHintPanel();
                    handleToServerCmd("fishGuideOK");
                }
                else
                {
                    sysUI.GoFishing();
                }
            }
        }
    }

    /// <summary>
    /// oper 0 ends fishing without a reward and 1 ends it with reward_id; 2 and 3 only show flash
    /// messages, and other values show nothing.
    /// </summary>
    void handleFishingFishingRewardsStatus(int oper,int reward_id)
    {
        switch (oper)
        {
            case 0:
                if (sysUI != null)
                {
                    sysUI.fashingOver(false,0);
                }
                break;
            case 1:
                if (sysUI != null)
                {
                    sysUI.fashingOver(true,reward_id);
                }
                break;
            case 2:
                PublicDialogSys.GetInstance().ShowFlashDialog("条件不满足");
                break;
            case 3:
                PublicDialogSys.GetInstance().ShowFlashDialog("活动未开启");
                break;
        }
        // Whatever the outcome, the rod is used up and fishingData is rebuilt from a fresh config
        // reply.
        RodID = -1;
        handleToServerCmd("getFishPondConfigInfo");
    }

    /// <summary>
    /// -2, -1, 0, 2 and 3 map to flash messages; only 1 changes state.
    /// </summary>
    void handleBuyFishPondVitalityStatus(int opr)
    {
        switch (opr)
        {
            case -2:
                PublicDialogSys.GetInstance().ShowFlashDialog("超过购买次数");
                break;
            case -1:
                PublicDialogSys.GetInstance().ShowFlashDialog("超过购买数量");
                break;
            case 0:
                PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足");
                break;
            case 1:
                // Adds exactly one point, matching the quantity 1 sent in every buy command.
                fishingData.vitality += 1;
                if (sysUI != null)
                {
                    sysUI.SetData(fishingData);
                }
                break;
            case 2:
                PublicDialogSys.GetInstance().ShowFlashDialog("条件不满足");
                break;
            case 3:
                PublicDialogSys.GetInstance().ShowFlashDialog("活动未开启");
                break;
        }
    }

    /// <summary>
    /// Returns true only when the activity check returns an empty string, the fishing pond system
    /// is unlocked, vitality is above zero and the player can pay for something. It uses strict
    /// comparisons, so coin equal to resetCoin with money 0 and no free refresh gives false.
    /// </summary>
    public bool ChekShowHint()
    {
        bool isShow = false;
        if (string.IsNullOrEmpty(CheckFishingOpen()))
        {
            if(PubMethod.CheckSysOpen(ELimitSystemType.ELST_FISHING_POND, true))
            {
                if(fishingData != null && fishingData.vitality > 0)
                {
                    if (game_client_.player_.coin_ > fishingData.resetCoin || game_client_.player_.money_ > fishingData.maxRodCoin||fishingData.isShowCoin)
                    {
                        isShow = true;
                    }
                }
            }
        }
        return isShow;
    }

    /// <summary>
    /// An empty result means the activity is open. Otherwise the warning is formatted with the days
    /// left when the server has not yet reached the opening day; for example, with 3 server days
    /// and openDay 7, the placeholder becomes 4.
    /// </summary>
    public string CheckFishingOpen()
    {
        string str = PubMethod.CheckSysOpenWithWarningString(ELimitSystemType.ELST_ACTIVITY_FISHING, false, true);
        if (!string.IsNullOrEmpty(str))
        {
            int serverOpenDay = ClientImport.getServerOpenDays(game_client_.local_client_id_);
            SLimitSystemData data = game_client_.getLimitSystemData((int)ELimitSystemType.ELST_ACTIVITY_FISHING);
            if (data != null)
            {
                int openDay = data.limit_open_server_days_;
                if (serverOpenDay < openDay)
                {
                    str = string.Format(str, openDay - serverOpenDay);
                }
            }
        }
        
        return str;
    }
}
