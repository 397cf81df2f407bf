/*
 * Runs the welfare (activity) panel. It listens for server events, decides which activity systems
 * are listed and marked, and switches the right-hand view between many separate activity
 * subsystems. Server commands arrive in HandleMessage, which does one of three things: it
 * schedules a one-frame-delayed button and red-tip refresh, it passes a hot-updated configuration
 * to the system it concerns, or it stores the server's activity list in activitySortMap. That map
 * drives getActivityIDByActivityType, showInWelfare and GetCornerMark, which in turn gate
 * haveRedPoint and haveNew. The panel and curShowRightSysType are shared state: show builds the
 * panel, showRightSystem hides every subsystem before showing one, and hide tears all of them down
 * before destroying the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

/// <summary>
/// Reached through getInstance, which builds one object on first use and returns it after that.
/// Each constructed object registers itself for server, guide and system-change events.
/// </summary>
public class WelfareSysManager : IEventHandler 
{
	/// <summary>
	/// Assigned only by getInstance, after the constructor has returned.
	/// </summary>
	private static WelfareSysManager instance = null;

	/// <summary>
	/// Null until show runs. After hide destroys the panel the reference is kept, so later checks
	/// also test panel.gameObject.
	/// </summary>
	private UIWelfarePanelScript panel;

	/// <summary>
	/// Created lazily by the first of systemOpened, systemhaveReward, showRightSystem, haveRedPoint
	/// or haveNew that needs it. closeAllSys and hideAllSys skip it while it is still null.
	/// </summary>
	private SignSys signSys;
    /// <summary>
    /// Each ActivityInfo carries activity_type, activity_id and activity_begin_time. The map is
    /// null until the handleActivitySortIndex command arrives, and each later one replaces it
    /// wholesale.
    /// </summary>
    public Dictionary<int, ActivityInfo> activitySortMap;

    /// <summary>
    /// The activity whose view showRightSystem last opened; the hot-update branch re-opens it.
    /// Before the first showRightSystem call it holds the enum's default value.
    /// </summary>
    ActivityType curShowRightSysType;
    
	public WelfareSysManager()
	{
		// Throws only when instance is already set. getInstance assigns instance after
		// construction, so a call made through getInstance always passes this check.
		if (instance != null)
		{
			throw new Exception("单例");
		}

		// Registration happens here, so the handler is live as soon as getInstance first returns.
		RegisterHandler();
	}
	
	/// <summary>
	/// Creates the instance on the first call and returns the same object on every later call;
	/// there is no locking around the null check.
	/// </summary>
	public static WelfareSysManager getInstance()
	{
		if(instance == null)
		{
			instance = new WelfareSysManager();
		}
		
		return instance;
	}
	
	protected void RegisterHandler()
	{
		// Subscribes to three event types, but HandleMessage acts only on FromServer. GuideEvent
		// and ChangeSys events reach it and fall through to return false.
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);
	}

	public bool HandleMessage(GameEvent evt)
	{
		// Only FromServer events are inspected, and their Para is read as FromServerData.
		if (evt.EvtType == EventMainType.FromServer)
		{
			// The as-cast gives null when Para is some other type, and reading m_cmd on the next
			// line would then throw NullReferenceException.
			FromServerData serverData = evt.Para as FromServerData;

			// Every command in this list gets the same response: a refresh of the panel buttons
			// and a lobby red-tip event, both run by the refreshBtn coroutine. Adding a command
			// name here is all it takes to make it trigger that refresh.
			if (serverData.m_cmd == "HandleBuyDailyDiscountItemCmd"
				|| serverData.m_cmd == "HandleSignInCmd"
				|| serverData.m_cmd == "handleSignActReward"
				|| serverData.m_cmd == "handleRefreshLuckActivity"
				|| serverData.m_cmd == "HandleGetActivityRewardCmd"
				|| serverData.m_cmd == "handlePlayerLargeChargeAward"
				|| serverData.m_cmd == "HandleConsumeItemStatusCmd"
				|| serverData.m_cmd == "handlePlayerChargeTotalItems"
				|| serverData.m_cmd == "HandleMondayWelfareStatusCmd"
				|| serverData.m_cmd == "HandleMondayWelfareSingleStatusCmd"
				|| serverData.m_cmd == "handleTimeLimitedLoginRewardCmd"
				|| serverData.m_cmd == "handleGatherCardRewardCmd"
				|| serverData.m_cmd == "handleAddTimesData"
				|| serverData.m_cmd == "handleShopGoodsRefreshState"
				|| serverData.m_cmd == "handleEnhancePromotion"
				|| serverData.m_cmd == "HandleSportsGiftRewardCmd"
				|| serverData.m_cmd == "HandleBattleTrialsRewardCmd"
				|| serverData.m_cmd == "HandleShareGiftRewardCmd"
				|| serverData.m_cmd == "HandleChestRewardCmd"
				|| serverData.m_cmd == "handleRefreshShop"
				|| serverData.m_cmd == "handleTimeLimitDiscountStatus"
				|| serverData.m_cmd == "handlePlayPointItemRefresh"
				|| serverData.m_cmd == "handleSpurtItemRefresh"
				|| serverData.m_cmd == "handleSpurtItemOperate"
				|| serverData.m_cmd == "handle_CE_CostReturnItemOperate"
				|| serverData.m_cmd == "handle_CE_VipDayItemOperate"
				|| serverData.m_cmd == "handle_CE_ChargeItemRefresh"
				|| serverData.m_cmd == "handle_CE_ChargeItemOperate"
				|| serverData.m_cmd == "handleDoubleDropActivityData"
				|| serverData.m_cmd == "handleDropItemsActivityInfo"
                || serverData.m_cmd == "handleDropRedTipsFresh"
				|| serverData.m_cmd == "handleSpurtInfo"
				|| serverData.m_cmd == "handleSynFortuneGiftStat"
				|| serverData.m_cmd == "handleSynFortuneGiftUnit"
                || serverData.m_cmd == "HandleMonthCardInfoCmd")
			{
				// This class has no base class and cannot start a coroutine itself, so it uses
				// EldaRaCore's StartCoroutine to run refreshBtn.
				EldaRaCore.GetIntance().StartCoroutine(refreshBtn());
			}
            else if(serverData.m_cmd == "handleCommerceConfigFileHotUpdate")
            {
                // Set true by the first step that reports success. Every later check starts with
                // !bUpdate, so at most one branch handles a given hot update and the flash dialog
                // appears at most once.
                bool bUpdate = false;

                // The first parameter must be a boxed int: the cast unboxes it to int and then
                // converts to ActivityType. A boxed value of any other numeric type would throw
                // InvalidCastException.
                ActivityType type = (ActivityType)(int)serverData.m_paraList[0];
                // First case: the changed file concerns the activity shown on the right, or is the
                // base server file. When that holds and the panel is open and active, the current
                // view is rebuilt through showRightSystem, which hides all subsystems first.
                if(!bUpdate && NeedHotUpdate(type, curShowRightSysType))
                {
                    // A missing, destroyed or inactive panel skips the re-show and leaves bUpdate
                    // false, so the standalone systems below still get their turn.
                    if (panel != null
                        && panel.gameObject != null
                        && panel.gameObject.activeSelf)
                    {
                        showRightSystem(curShowRightSysType);
                        bUpdate = true;

                        // After the re-show, a double-drop or base-file change also asks the
                        // server for fresh double-drop data. This depends only on type, not on
                        // which activity is shown.
                        if (NeedHotUpdate(type, ActivityType.ActivityType_AccLoginSendDouble))
                        {
                            EldaRaCore.HandleGMCmd("getDoubleDropActivityInfo");
                        }
                    }
                }
                // The remaining branches offer the update to standalone systems in a fixed order,
                // and each HotUpdate returns whether it applied anything. With type equal to
                // BaseServerConfigFile every branch matches, so the first system that returns true
                // ends the chain. Example: type FirstCharge with the panel closed fails the
                // FightingStar test, then runs FirstChargeSysManager.FirstChangeHotUpdate; if that
                // returns true, nothing later runs.
                if(!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_FightingStar))
                {
                    bUpdate = FightRankDialogMgr.GetInstance().FileHotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_FirstCharge))
                {
                    bUpdate = FirstChargeSysManager.getInstance().FirstChangeHotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_BaoKuGambol))
                {
                    bUpdate = CollectionItemActivitySys.GetInstance().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_GroupBuyDiscount))
                {
                    bUpdate = GrouponSysMrg.getInstance().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_RewardGaveYou))
                {
                    bUpdate = SelectRewardGaveYouSys.GetInstance().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_OnLineTime))
                {
                    bUpdate = OnLineTimeSysManager.getInstance().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_TimeGod))
                {
                    bUpdate = TimeGodSys.GetInstance().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_LotteryCard))
                {
                    // LotteryCardSys is fetched as an EldaRaCore subsystem and may be absent. In
                    // that case bUpdate stays false and the chain goes on.
                    LotteryCardSys sys = EldaRaCore.GetIntance().GetSubSys<LotteryCardSys>();
                    if (sys != null)
                    {
                        bUpdate = sys.HotUpdate();
                    }
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_LuckyDraw))
                {
                    bUpdate = SortitionSys.GetIns().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_Indiana))
                {
                    // Same optional-subsystem lookup as LotteryCardSys above.
                    IndianaSys sys = EldaRaCore.GetIntance().GetSubSys<IndianaSys>();
                    if (sys != null)
                    {
                        bUpdate = sys.HotUpdate();
                    }
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_RegressPackage))
                {
                    bUpdate = RegressPackSysManager.getInstance().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_Carnival))
                {
                    bUpdate = CarnivalSysManager.getInstance().HotUpdate();
                }
                if (!bUpdate && NeedHotUpdate(type, ActivityType.ActivityType_FestivalCarnival))
                {
                    bUpdate = FestiCarnivalSysManager.getInstance().HotUpdate();
                }
                // One confirmation for the whole message, shown only when some step reported an
                // update.
                if (bUpdate)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("数据已更新！");
                }
            }
			else if (serverData.m_cmd == "handleActivitySortIndex")
			{
				// The server's list of running activities: what the page buttons and corner marks read.
				activitySortMap = (Dictionary<int, ActivityInfo>)serverData.m_paraList[0];
				// Pushes the visibility of every activity type to ActivityMixSysManager and
				// rebuilds an open panel.
				ServerSetButtonIsShow(activitySortMap);
			}
			else if (serverData.m_cmd == "ShareGiftRed")
			{
				// Goes through the ShareGift case of systemhaveReward, which calls
				// ShareGiftMgr.haveReward. The boolean it returns is not kept here.
				systemhaveReward (ActivityType.ActivityType_ShareGift);
			}
		}

		// Every path returns false, including commands that were acted on.
		return false;
	}

    /// <summary>
    /// True when the changed file is exactly the target, or when it is the base server config file,
    /// which counts as a change to every activity. Example: (FirstCharge, FightingStar) gives
    /// false, while (BaseServerConfigFile, FightingStar) gives true.
    /// </summary>
    private bool NeedHotUpdate(ActivityType source, ActivityType target)
    {
        return source == target || source == ActivityType.ActivityType_BaseServerConfigFile;
    }
	/// <summary>
	/// Returns false for every event.
	/// </summary>
	public bool IsHasHandler(GameEvent evt)
	{
		return false;
	}

	/// <summary>
	/// Opens the welfare panel after EnterCheckSys has run for the welfare system type. It then
	/// shows the fake lobby scene and records the activity scene type in the data manager.
	/// </summary>
	public void show()
	{
		EldaRaCore.EnterCheckSys(ELimitSystemType.ELSTYPE_WELFARE);
		// A panel whose gameObject reads null is treated as gone and replaced. This lets show work
		// both on first use and after hide has destroyed the previous panel.
		if (panel == null || panel.gameObject == null)
		{
			panel = new UIWelfarePanelScript();
		}
		panel.show();

		// Paired with ShowSceneFake(false) in hide, which runs only while the panel still exists.
		LobbySceneMgr.GetInstance().ShowSceneFake(true);

        // hide does not reset this scene type.
        EldaRaCore.GetIntance().GetDataMgr().m_currSceneType = ESceneType.SCENE_TYPE_ACTIVITY;
	}

	/// <summary>
	/// Maps an activity type to the subsystem that owns it and asks whether that subsystem is open.
	/// Types with no case return false. Grouped cases share one manager that receives sysType to
	/// tell the types apart.
	/// </summary>
	public bool systemOpened(ActivityType sysType)
	{
		bool bOpened = false;
		
		switch (sysType)
		{
		case ActivityType.ActivityType_DailyDiscount:
			bOpened = DailyDiscountSysManager.getInstance().opened();
			break;
		case ActivityType.ActivityType_Sign:
			if (signSys == null)
			{
				signSys = new SignSys();
			}
			// Built lazily here, as in the other dispatch methods.
			bOpened = signSys.opened();
			break;
		case ActivityType.ActivityType_DailyReward:
			bOpened = DailyRewardDialog.Instance.opened();
			break;
		case ActivityType.ActivityType_LuckyDay:
		case ActivityType.ActivityType_FortuneJackpot:
			// LuckyDayDialog serves two types and is told which one through sysType.
			bOpened = LuckyDayDialog.Instance.opened(sysType);
			break;
		case ActivityType.ActivityType_SmallPaySend:
			bOpened = SmallPaySysMgr.GetInstance().opened();
			break;
		case ActivityType.ActivityType_RewardDoubleActivity:
			bOpened = RewardDoubleSysManager.getInstance().Opend();
			break;
		case ActivityType.ActivityType_LimitedTimeShow:
			bOpened = ActivityShowSysManager.getInstance().opened();
			break;
		case ActivityType.ActivityType_LimitMonthcard:
			bOpened = ActivityMonthcardSysManager.getInstance().opened();
			break;
        case ActivityType.ActivityType_ResourceExchange:
            bOpened = ResourceExchangeSysManager.getInstance().opened();
            break;
		case ActivityType.ActivityType_CombatAward:
		case ActivityType.ActivityType_AddCharge:
		case ActivityType.ActivityType_MulRecharge:
		case ActivityType.ActivityType_DailyTask:
		case ActivityType.ActivityType_AccLoginSendMail:
		case ActivityType.ActivityType_LoginSendMoney:
		case ActivityType.ActivityType_CombatAwardNew:
		case ActivityType.ActivityType_StrengthReward:
		case ActivityType.ActivityType_RechargeReturn:
		case ActivityType.ActivityType_RechargeReturnNew:
		case ActivityType.ActivityType_EquipStonRebate:
		case ActivityType.ActivityType_RankReward:
		case ActivityType.ActivityType_MulYuanbao:
		case ActivityType.ActivityType_MulCash:
			// One manager answers for all fourteen of these types, keyed by sysType.
			bOpened = ActivityMixSysManager.getInstance().opened(sysType);
			break;
		case ActivityType.ActivityType_AddChallengeCount:
			bOpened = AddChallengCountManager.getInstance().Opened(sysType);
			break;
		case ActivityType.ActivityType_VarietyStore:
			bOpened = VarietyStoreMgr.getInstance().Opened(sysType);
			break;
		case ActivityType.ActivityType_ShareGift:
			bOpened = ShareGiftMgr.getInstance().opened();
			break;
		case ActivityType.ActivityType_EnhancePromotion:
			bOpened = EnhancePromotionMgr.Instance().Opened();
			break;
		case ActivityType.ActivityType_SeniorChest:
			bOpened = ChestSysMgr.getInstance().opened();
			break;
		case ActivityType.ActivityType_TimeLimitDiscount:
			bOpened = TimeLimitDiscountMgr.Instance().Opened(sysType);
			break;
		case ActivityType.ActivityType_PlayPointReward:
			bOpened = PlayPointRewardManager.Instance().Opened();
			break;
		case ActivityType.ActivityType_SpurtReward:
			bOpened = SpurtRewardManager.Instance().Opened();
			break;
		case ActivityType.ActivityType_ChargeReward:
			bOpened = ChargeRewardManager.Instance().Opened();
			break;
		case ActivityType.ActivityType_CostReturn:
			bOpened = CostReturnManager.Instance().Opened();
			break;
		case ActivityType.ActivityType_VipDay:
			bOpened = VipDayManager.Instance().Opened();
			break;
        case ActivityType.ActivityType_AccLoginSendDouble:
            bOpened = DoubleRevenueSys.GetInstance().IsOpen();
            break;
        case ActivityType.ActivityType_WelfareShopDiscount:
            bOpened = SoldesbyParisSysUI.GetInstance().Opened();
            break;
        case ActivityType.ActivityType_CrossArenaActivity:
            bOpened = ChaosFightSys.getInstance().opened();
            break;
		default:
			break;
		}

		return bOpened;
	}

	/// <summary>
	/// Same dispatch as systemOpened, but asks whether a reward can be claimed; unknown types give
	/// false. For RewardDoubleActivity the answer comes from IsOpenHint rather than a reward query.
	/// </summary>
	public bool systemhaveReward(ActivityType sysType)
	{
		bool bhavaReward = false;

		switch (sysType)
		{
		case ActivityType.ActivityType_DailyDiscount:
			bhavaReward = DailyDiscountSysManager.getInstance().haveReward();
			break;
		case ActivityType.ActivityType_Sign:
			if (signSys == null)
			{
				signSys = new SignSys();
			}
			bhavaReward = signSys.haveReward();
			break;
		case ActivityType.ActivityType_DailyReward:
			bhavaReward = DailyRewardDialog.Instance.haveReward();
			break;
		case ActivityType.ActivityType_LuckyDay:
		case ActivityType.ActivityType_FortuneJackpot:
			bhavaReward = LuckyDayDialog.Instance.haveReward(sysType);
			break;
		case ActivityType.ActivityType_SmallPaySend:
			bhavaReward = SmallPaySysMgr.GetInstance().haveReward();
			break;
		case ActivityType.ActivityType_RewardDoubleActivity:
			bhavaReward = RewardDoubleSysManager.getInstance().IsOpenHint();
			break;
		case ActivityType.ActivityType_LimitedTimeShow:
			bhavaReward = ActivityShowSysManager.getInstance().haveReward();
			break;
		case ActivityType.ActivityType_LimitMonthcard:
			bhavaReward = ActivityMonthcardSysManager.getInstance().haveReward();
			break;
        case ActivityType.ActivityType_ResourceExchange:
            bhavaReward = ResourceExchangeSysManager.getInstance().haveReward();
            break;
		case ActivityType.ActivityType_CombatAward:
		case ActivityType.ActivityType_AddCharge:
		case ActivityType.ActivityType_MulRecharge:
		case ActivityType.ActivityType_DailyTask:
		case ActivityType.ActivityType_AccLoginSendMail:
		case ActivityType.ActivityType_LoginSendMoney:
		case ActivityType.ActivityType_CombatAwardNew:
		case ActivityType.ActivityType_StrengthReward:
		case ActivityType.ActivityType_RechargeReturn:
		case ActivityType.ActivityType_RechargeReturnNew:
		case ActivityType.ActivityType_EquipStonRebate:
		case ActivityType.ActivityType_RankReward:
		case ActivityType.ActivityType_MulYuanbao:
		case ActivityType.ActivityType_MulCash:
			// The same fourteen types as in systemOpened go to ActivityMixSysManager with the
			// type.
			bhavaReward = ActivityMixSysManager.getInstance().haveReward(sysType);
			break;
		case ActivityType.ActivityType_AddChallengeCount:
			bhavaReward = AddChallengCountManager.getInstance().haveReward();
			break;
		case ActivityType.ActivityType_VarietyStore:
			bhavaReward = VarietyStoreMgr.getInstance().HaveReward();
			break;
		case ActivityType.ActivityType_ShareGift:
			bhavaReward = ShareGiftMgr.getInstance().haveReward();
			break;
		case ActivityType.ActivityType_EnhancePromotion:
			bhavaReward = EnhancePromotionMgr.Instance().HaveReward();
			break;
		case ActivityType.ActivityType_SeniorChest:
			bhavaReward = ChestSysMgr.getInstance().haveReward();
			break;
		case ActivityType.ActivityType_TimeLimitDiscount:
			bhavaReward = TimeLimitDiscountMgr.Instance().HaveReward(sysType);
			break;
		case ActivityType.ActivityType_PlayPointReward:
			bhavaReward = PlayPointRewardManager.Instance().HaveReward();
			break;
		case ActivityType.ActivityType_SpurtReward:
			bhavaReward = SpurtRewardManager.Instance().HaveReward();
			break;
		case ActivityType.ActivityType_ChargeReward:
			bhavaReward = ChargeRewardManager.Instance().HaveReward();
			break;
		case ActivityType.ActivityType_CostReturn:
			bhavaReward = CostReturnManager.Instance().HaveReward();
			break;
		case ActivityType.ActivityType_VipDay:
			bhavaReward = VipDayManager.Instance().HaveReward();
			break;
        case ActivityType.ActivityType_AccLoginSendDouble:
            bhavaReward = DoubleRevenueSys.GetInstance().HaveReward();
            break;
        case ActivityType.ActivityType_WelfareShopDiscount:
            bhavaReward = SoldesbyParisSysUI.GetInstance().HaveReward();
            break;
        case ActivityType.ActivityType_CrossArenaActivity:
            bhavaReward = ChaosFightSys.getInstance().HaveReward();
            break;
		default:
			break;
		}
		
		return bhavaReward;
	}

	/// <summary>
	/// Shows one activity's view on the right side of the panel. hideAllSys runs first, so the
	/// previously shown view is hidden. The type is recorded for hot-update replay even when no
	/// case matches, and in that case nothing is shown.
	/// </summary>
	public void showRightSystem(ActivityType sysType)
	{
		hideAllSys();
        curShowRightSysType = sysType;
		
		switch (sysType)
		{
		case ActivityType.ActivityType_DailyDiscount:
			DailyDiscountSysManager.getInstance().show();
			// Only this case refreshes the panel buttons after showing. It dereferences panel, so
			// show must already have built one.
			panel.refreshBtn();
			break;
		case ActivityType.ActivityType_Sign:
			if (signSys == null)
			{
				signSys = new SignSys();
			}
			signSys.ShowSignDialog();
			break;
		case ActivityType.ActivityType_DailyReward:
			DailyRewardDialog.Instance.Show();
			break;
		case ActivityType.ActivityType_LuckyDay:
		case ActivityType.ActivityType_FortuneJackpot:
			LuckyDayDialog.Instance.Show(sysType);
			break;
		case ActivityType.ActivityType_SmallPaySend:
			SmallPaySysMgr.GetInstance().Show();
			break;
		case ActivityType.ActivityType_RewardDoubleActivity:
			RewardDoubleSysManager.getInstance().show();
			break;
		case ActivityType.ActivityType_LimitedTimeShow:
			ActivityShowSysManager.getInstance().show();
			break;
		case ActivityType.ActivityType_LimitMonthcard:
			ActivityMonthcardSysManager.getInstance().Enter();
			break;
        case ActivityType.ActivityType_ResourceExchange:
            ResourceExchangeSysManager.getInstance().Enter();
            break;
		// Twelve of the mixed types enter directly. MulCash and MulYuanbao are handled further
		// down because they first send a data request.
		case ActivityType.ActivityType_CombatAward:
		case ActivityType.ActivityType_AddCharge:
		case ActivityType.ActivityType_MulRecharge:
		case ActivityType.ActivityType_DailyTask:
		case ActivityType.ActivityType_AccLoginSendMail:
		case ActivityType.ActivityType_LoginSendMoney:
		case ActivityType.ActivityType_CombatAwardNew:
		case ActivityType.ActivityType_StrengthReward:
		case ActivityType.ActivityType_RechargeReturn:
		case ActivityType.ActivityType_RechargeReturnNew:
		case ActivityType.ActivityType_EquipStonRebate:
		case ActivityType.ActivityType_RankReward:
			ActivityMixSysManager.getInstance().Enter(sysType);
			break;
		case ActivityType.ActivityType_AddChallengeCount:
			AddChallengCountManager.getInstance().Show();
			break;
		case ActivityType.ActivityType_VarietyStore:
			VarietyStoreMgr.getInstance ().Show ();
			break;
		case ActivityType.ActivityType_ShareGift:
			// The request command is sent just before the view is entered; this method does not
			// wait for any answer.
			EldaRaCore.HandleGMCmd(string.Format ("requestSharedAllInfo"));
			ShareGiftMgr.getInstance ().Enter ();
			break;
		case ActivityType.ActivityType_MulCash:
		case ActivityType.ActivityType_MulYuanbao:
			// The command text is the request name, a space, then the numeric value of sysType.
			// The same manager is then entered with that type.
			EldaRaCore.HandleGMCmd(string.Format ("getCompetitiveActivityInfo {0}", (int)sysType));
			ActivityMixSysManager.getInstance().Enter(sysType);
			break;
		case ActivityType.ActivityType_EnhancePromotion:
			EnhancePromotionMgr.Instance().Show();
			break;
		case ActivityType.ActivityType_SeniorChest:
			// The chest data request goes out before ChestSysMgr is entered, as with the other
			// request-first cases.
			EldaRaCore.HandleGMCmd(string.Format ("getSeniorChestData"));
			ChestSysMgr.getInstance ().Enter ();
			break;
		case ActivityType.ActivityType_TimeLimitDiscount:
			TimeLimitDiscountMgr.Instance().Show();
			break;
		case ActivityType.ActivityType_PlayPointReward:
			PlayPointRewardManager.Instance().Enter();
			break;
		case ActivityType.ActivityType_SpurtReward:
			SpurtRewardManager.Instance().Enter();
			break;
		case ActivityType.ActivityType_ChargeReward:
			ChargeRewardManager.Instance().Enter();
			break;
		case ActivityType.ActivityType_CostReturn:
			CostReturnManager.Instance().Enter();
			break;
		case ActivityType.ActivityType_VipDay:
			VipDayManager.Instance().Enter();
			break;
        case ActivityType.ActivityType_AccLoginSendDouble:
            DoubleRevenueSys.GetInstance().Show();
            break;
        case ActivityType.ActivityType_WelfareShopDiscount:
            // Asks for the shop discount time before opening the view.
            EldaRaCore.HandleGMCmd(string.Format("shopdiscount_time"));
            SoldesbyParisSysUI.GetInstance().Open();
            break;
        case ActivityType.ActivityType_CrossArenaActivity:
            ChaosFightSys.getInstance().Show();
            break;
		default:
			break;
		}
	}

	/// <summary>
	/// Forwards to the panel, so panel must be non-null when this is called.
	/// </summary>
	public void showLeftBtn(ActivityType sysType)
	{
		panel.showBtnEnabled(sysType);
	}
	
	/// <summary>
	/// Closes the welfare entry dialog and tears down every subsystem, then destroys the panel if
	/// it still exists. panel keeps its reference, and show rebuilds only when panel or its
	/// gameObject reads null.
	/// </summary>
	public void hide()
	{
		PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.WelfareEnterDialog);
		closeAllSys();

		if (panel != null 
		    && panel.gameObject != null)
		{
			panel.destroy();

            LobbySceneMgr.GetInstance().ShowSceneFake(false);
		}
	}
	
	/// <summary>
	/// Calls each subsystem's destroy method, covering every manager that showRightSystem can open.
	/// </summary>
	private void closeAllSys()
	{
		// Every manager is destroyed whether or not its view was ever shown. Only signSys is
		// guarded, because it may not exist yet.
		DailyDiscountSysManager.getInstance().Destroy();
		if (signSys != null)
		{
			signSys.ExitSys();
		}
		DailyRewardDialog.Instance.Destroy();
		LuckyDayDialog.Instance.Destroy();
		ActivityMixSysManager.getInstance().destroySelf();
		SmallPaySysMgr.GetInstance().Destroy();
		RewardDoubleSysManager.getInstance().DestorySys();
		ActivityShowSysManager.getInstance().Destroy();
		ActivityMonthcardSysManager.getInstance().destroySelf();
        ResourceExchangeSysManager.getInstance().destroySelf();
		AddChallengCountManager.getInstance().DestroySys();
		ShareGiftMgr.getInstance ().Destory ();
		VarietyStoreMgr.getInstance ().Destroy ();
		EnhancePromotionMgr.Instance().DestroyView();
		ChestSysMgr.getInstance().Destory();
		TimeLimitDiscountMgr.Instance().DestroyView();
		PlayPointRewardManager.Instance().Destroy();
		SpurtRewardManager.Instance().Destroy();
		ChargeRewardManager.Instance().Destroy();
		CostReturnManager.Instance().Destroy();
		VipDayManager.Instance().Destroy();
        DoubleRevenueSys.GetInstance().Destroy();
        SoldesbyParisSysUI.GetInstance().Destroy();
        ChaosFightSys.getInstance().DestroySelf();

		// Resource clearing is tied to a panel having been created at least once, so before the
		// first show it is skipped.
		if (panel != null)
		{
			EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
		}
	}
	
	/// <summary>
	/// Called at the start of showRightSystem. Most views are hidden or disabled, but
	/// SmallPaySysMgr and RewardDoubleSysManager are destroyed here just as in closeAllSys.
	/// </summary>
	private void hideAllSys()
	{
		DailyDiscountSysManager.getInstance().hide();
		if (signSys != null)
		{
			signSys.HideSignDialog();
		}
		DailyRewardDialog.Instance.Enable(false);
		LuckyDayDialog.Instance.Enable(false);
		ActivityMixSysManager.getInstance().Exit();
		SmallPaySysMgr.GetInstance().Destroy();
		RewardDoubleSysManager.getInstance().DestorySys();
		ActivityShowSysManager.getInstance().hide();
		ActivityMonthcardSysManager.getInstance().Exit();
        ResourceExchangeSysManager.getInstance().Exit();
		AddChallengCountManager.getInstance().Hide();
		VarietyStoreMgr.getInstance ().Hide ();
		ShareGiftMgr.getInstance ().Hide ();
		EnhancePromotionMgr.Instance().Hide();
		ChestSysMgr.getInstance().Hide();
		TimeLimitDiscountMgr.Instance().Hide();
		PlayPointRewardManager.Instance().Enable(false);
		SpurtRewardManager.Instance().Enable(false);
		ChargeRewardManager.Instance().Enable(false);
		CostReturnManager.Instance().Enable(false);
		VipDayManager.Instance().Enable(false);
        DoubleRevenueSys.GetInstance().Hide();
        SoldesbyParisSysUI.GetInstance().CloseUI();
        ChaosFightSys.getInstance().Exit();
	}

	/// <summary>
	/// Waits one frame, then refreshes an open panel's buttons and sends LobbyRefreshRedTip. The
	/// event goes out even when the panel is closed, so lobby red tips update on any of the listed
	/// commands.
	/// </summary>
	IEnumerator refreshBtn()
	{
		// The refresh runs on the next frame, not inside HandleMessage.
		yield return null;

		if (panel != null
		    && panel.gameObject != null)
		{
			panel.refreshBtn();
		}

		// A new event with only EvtType set.
		GameEvent newEvt = new GameEvent();
		newEvt.EvtType = EventMainType.LobbyRefreshRedTip;
		EldaRaCore.GetIntance().GetEventMgr().SendEvent(newEvt);
	}

	/// <summary>
	/// Answers whether any welfare activity should show a red point. Each check requires, in order,
	/// that the activity is listed (showInWelfare), open, and has a reward; &amp;&amp;
	/// short-circuits, so an unlisted activity never reaches its manager. The first activity that
	/// passes returns true, and the last check's result is returned directly. Example: if Sign is
	/// listed, open and has a reward, the method returns true without asking about MulCash or
	/// anything later.
	/// </summary>
	public bool haveRedPoint()
	{
		bool bHaveNews = false;

		// The first check; each later block repeats the pattern for one type.
		bHaveNews = showInWelfare(ActivityType.ActivityType_DailyDiscount) && DailyDiscountSysManager.getInstance().opened() && DailyDiscountSysManager.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

		// signSys must exist before the Sign check dereferences it.
		if (signSys == null)
		{
			signSys = new SignSys();
		}
		bHaveNews = showInWelfare(ActivityType.ActivityType_Sign) && signSys.opened() && signSys.haveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_MulCash) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_MulCash) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_MulCash);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_DailyReward) && DailyRewardDialog.Instance.opened() && DailyRewardDialog.Instance.haveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_MulYuanbao) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_MulYuanbao) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_MulYuanbao);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_LimitedTimeShow) && ActivityShowSysManager.getInstance().opened() && ActivityShowSysManager.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_LuckyDay) && LuckyDayDialog.Instance.opened(ActivityType.ActivityType_LuckyDay) && LuckyDayDialog.Instance.haveReward(ActivityType.ActivityType_LuckyDay);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_FortuneJackpot) && LuckyDayDialog.Instance.opened(ActivityType.ActivityType_FortuneJackpot) && LuckyDayDialog.Instance.haveReward(ActivityType.ActivityType_FortuneJackpot);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_SmallPaySend) && SmallPaySysMgr.GetInstance().opened() && SmallPaySysMgr.GetInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

		// For this type the reward hint is checked before the open state, the reverse of the other
		// checks.
		bHaveNews = showInWelfare(ActivityType.ActivityType_RewardDoubleActivity) && RewardDoubleSysManager.getInstance().IsOpenHint() && RewardDoubleSysManager.getInstance().Opend();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_StrengthReward) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_StrengthReward) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_StrengthReward);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_CombatAwardNew) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_CombatAwardNew) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_CombatAwardNew);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_DailyTask) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_DailyTask) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_DailyTask);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_CombatAward) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_CombatAward) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_CombatAward);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_AddCharge) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_AddCharge) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AddCharge);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_MulRecharge) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_MulRecharge) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_MulRecharge);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_AccLoginSendMail) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_AccLoginSendMail) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AccLoginSendMail);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_LoginSendMoney) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_LoginSendMoney) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_LoginSendMoney);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_RechargeReturn) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_RechargeReturn) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_RechargeReturn);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_LimitMonthcard) && ActivityMonthcardSysManager.getInstance().opened() && ActivityMonthcardSysManager.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

        bHaveNews = showInWelfare(ActivityType.ActivityType_ResourceExchange) && ResourceExchangeSysManager.getInstance().opened() && ResourceExchangeSysManager.getInstance().haveReward();
        if (bHaveNews)
        {
            return true;
        }

		bHaveNews = showInWelfare(ActivityType.ActivityType_SeniorChest) && ChestSysMgr.getInstance().opened() && ChestSysMgr.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

		// The open state comes from AddChallengCountManager with the type, while the reward state
		// comes from ActivityMixSysManager with the same type.
		bHaveNews = showInWelfare(ActivityType.ActivityType_AddChallengeCount) && AddChallengCountManager.getInstance().Opened(ActivityType.ActivityType_AddChallengeCount) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AddChallengeCount);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_ShareGift) && ShareGiftMgr.getInstance().opened() && ShareGiftMgr.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_PlayPointReward) && PlayPointRewardManager.Instance().Opened() && PlayPointRewardManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_SpurtReward) && SpurtRewardManager.Instance().Opened() && SpurtRewardManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		// RankReward is checked the same way: open through AddChallengCountManager, reward through
		// ActivityMixSysManager.
		bHaveNews = showInWelfare(ActivityType.ActivityType_RankReward) && AddChallengCountManager.getInstance().Opened(ActivityType.ActivityType_RankReward) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_RankReward);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_ChargeReward) && ChargeRewardManager.Instance().Opened() && ChargeRewardManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_CostReturn) && CostReturnManager.Instance().Opened() && CostReturnManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_VipDay) && VipDayManager.Instance().Opened() && VipDayManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_TimeLimitDiscount) && TimeLimitDiscountMgr.Instance().Opened(ActivityType.ActivityType_TimeLimitDiscount) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_TimeLimitDiscount);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_EquipStonRebate) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_EquipStonRebate) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_EquipStonRebate);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_RechargeReturnNew) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_RechargeReturnNew) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_RechargeReturnNew);
		if (bHaveNews)
		{
			return true;
		}

        bHaveNews = showInWelfare(ActivityType.ActivityType_AccLoginSendDouble) && DoubleRevenueSys.GetInstance().Opened(ActivityType.ActivityType_AccLoginSendDouble) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AccLoginSendDouble);
        if (bHaveNews)
        {
            return true;
        }

        bHaveNews = showInWelfare(ActivityType.ActivityType_WelfareShopDiscount) && SoldesbyParisSysUI.GetInstance().Opened() && SoldesbyParisSysUI.GetInstance().HaveReward();
        if (bHaveNews)
        {
            return true;
        }

        // The final check reads reward before open. Its result is the return value, which is false
        // when no earlier check matched.
        bHaveNews = showInWelfare(ActivityType.ActivityType_CrossArenaActivity) && ChaosFightSys.getInstance().HaveReward() && ChaosFightSys.getInstance().opened();
        return bHaveNews;
	}

	/// <summary>
	/// Runs checks like haveRedPoint's, each with an extra showNewInWelfare test after the listing
	/// check, so an activity counts only when its corner mark resolves to "biaoqiannew". The list
	/// is not identical: SeniorChest has no check here, and the CrossArena check differs.
	/// </summary>
	public bool haveNew()
	{
		bool bHaveNews = false;
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_DailyDiscount) && showNewInWelfare(ActivityType.ActivityType_DailyDiscount) && DailyDiscountSysManager.getInstance().opened() && DailyDiscountSysManager.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}
		
		// Created lazily, as in haveRedPoint.
		if (signSys == null)
		{
			signSys = new SignSys();
		}
		bHaveNews = showInWelfare(ActivityType.ActivityType_Sign) && showNewInWelfare(ActivityType.ActivityType_Sign) && signSys.opened() && signSys.haveReward();
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_MulCash) && showNewInWelfare(ActivityType.ActivityType_MulCash) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_MulCash) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_MulCash);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_DailyReward) && showNewInWelfare(ActivityType.ActivityType_DailyReward) && DailyRewardDialog.Instance.opened() && DailyRewardDialog.Instance.haveReward();
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_MulYuanbao) && showNewInWelfare(ActivityType.ActivityType_MulYuanbao) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_MulYuanbao) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_MulYuanbao);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_LimitedTimeShow) && showNewInWelfare(ActivityType.ActivityType_LimitedTimeShow) && ActivityShowSysManager.getInstance().opened() && ActivityShowSysManager.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_LuckyDay) && showNewInWelfare(ActivityType.ActivityType_LuckyDay) && LuckyDayDialog.Instance.opened(ActivityType.ActivityType_LuckyDay) && LuckyDayDialog.Instance.haveReward(ActivityType.ActivityType_LuckyDay);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_FortuneJackpot) && showNewInWelfare(ActivityType.ActivityType_FortuneJackpot) && LuckyDayDialog.Instance.opened(ActivityType.ActivityType_FortuneJackpot) && LuckyDayDialog.Instance.haveReward(ActivityType.ActivityType_FortuneJackpot);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_SmallPaySend) && showNewInWelfare(ActivityType.ActivityType_SmallPaySend) && SmallPaySysMgr.GetInstance().opened() && SmallPaySysMgr.GetInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_RewardDoubleActivity) && showNewInWelfare(ActivityType.ActivityType_RewardDoubleActivity) && RewardDoubleSysManager.getInstance().IsOpenHint() && RewardDoubleSysManager.getInstance().Opend();
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_StrengthReward) && showNewInWelfare(ActivityType.ActivityType_StrengthReward) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_StrengthReward) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_StrengthReward);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_CombatAwardNew) && showNewInWelfare(ActivityType.ActivityType_CombatAwardNew) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_CombatAwardNew) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_CombatAwardNew);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_DailyTask) && showNewInWelfare(ActivityType.ActivityType_DailyTask) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_DailyTask) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_DailyTask);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_CombatAward) && showNewInWelfare(ActivityType.ActivityType_CombatAward) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_CombatAward) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_CombatAward);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_AddCharge) && showNewInWelfare(ActivityType.ActivityType_AddCharge) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_AddCharge) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AddCharge);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_MulRecharge) && showNewInWelfare(ActivityType.ActivityType_MulRecharge) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_MulRecharge) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_MulRecharge);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_AccLoginSendMail) && showNewInWelfare(ActivityType.ActivityType_AccLoginSendMail) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_AccLoginSendMail) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AccLoginSendMail);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_LoginSendMoney) && showNewInWelfare(ActivityType.ActivityType_LoginSendMoney) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_LoginSendMoney) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_LoginSendMoney);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_RechargeReturn) && showNewInWelfare(ActivityType.ActivityType_RechargeReturn) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_RechargeReturn) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_RechargeReturn);
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_LimitMonthcard) && showNewInWelfare(ActivityType.ActivityType_LimitMonthcard) && ActivityMonthcardSysManager.getInstance().opened() && ActivityMonthcardSysManager.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

        bHaveNews = showInWelfare(ActivityType.ActivityType_ResourceExchange) && showNewInWelfare(ActivityType.ActivityType_ResourceExchange) && ResourceExchangeSysManager.getInstance().opened() && ResourceExchangeSysManager.getInstance().haveReward();
        if (bHaveNews)
        {
            return true;
        }

		bHaveNews = showInWelfare(ActivityType.ActivityType_AddChallengeCount) && showNewInWelfare(ActivityType.ActivityType_AddChallengeCount) && AddChallengCountManager.getInstance().Opened(ActivityType.ActivityType_AddChallengeCount) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AddChallengeCount);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_ShareGift) && showNewInWelfare(ActivityType.ActivityType_ShareGift) && ShareGiftMgr.getInstance().opened() && ShareGiftMgr.getInstance().haveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_RankReward) && showNewInWelfare(ActivityType.ActivityType_RankReward) && AddChallengCountManager.getInstance().Opened(ActivityType.ActivityType_RankReward) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_RankReward);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_TimeLimitDiscount) && showNewInWelfare(ActivityType.ActivityType_TimeLimitDiscount) && TimeLimitDiscountMgr.Instance().Opened(ActivityType.ActivityType_TimeLimitDiscount) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_TimeLimitDiscount);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_EquipStonRebate) && showNewInWelfare(ActivityType.ActivityType_EquipStonRebate) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_EquipStonRebate) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_EquipStonRebate);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_RechargeReturnNew) && showNewInWelfare(ActivityType.ActivityType_RechargeReturnNew) && ActivityMixSysManager.getInstance().opened(ActivityType.ActivityType_RechargeReturnNew) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_RechargeReturnNew);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_PlayPointReward) && showNewInWelfare(ActivityType.ActivityType_PlayPointReward) && PlayPointRewardManager.Instance().Opened() && PlayPointRewardManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_ChargeReward) && showNewInWelfare(ActivityType.ActivityType_ChargeReward) && ChargeRewardManager.Instance().Opened() && ChargeRewardManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_CostReturn) && showNewInWelfare(ActivityType.ActivityType_CostReturn) && CostReturnManager.Instance().Opened() && CostReturnManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_VipDay) && showNewInWelfare(ActivityType.ActivityType_VipDay) && VipDayManager.Instance().Opened() && VipDayManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_SpurtReward) && showNewInWelfare(ActivityType.ActivityType_SpurtReward) && SpurtRewardManager.Instance().Opened() && SpurtRewardManager.Instance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}
		
		bHaveNews = showInWelfare(ActivityType.ActivityType_AccLoginSendDouble) && showNewInWelfare(ActivityType.ActivityType_AccLoginSendDouble) && DoubleRevenueSys.GetInstance().Opened(ActivityType.ActivityType_AccLoginSendDouble) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_AccLoginSendDouble);
		if (bHaveNews)
		{
			return true;
		}

		bHaveNews = showInWelfare(ActivityType.ActivityType_WelfareShopDiscount) && showNewInWelfare(ActivityType.ActivityType_WelfareShopDiscount) && SoldesbyParisSysUI.GetInstance().Opened() && SoldesbyParisSysUI.GetInstance().HaveReward();
		if (bHaveNews)
		{
			return true;
		}

		// The last check's result is the return value.
		bHaveNews = showInWelfare(ActivityType.ActivityType_CrossArenaActivity) && showNewInWelfare(ActivityType.ActivityType_CrossArenaActivity) && ChaosFightSys.getInstance().Opened(ActivityType.ActivityType_CrossArenaActivity) && ActivityMixSysManager.getInstance().haveReward(ActivityType.ActivityType_CrossArenaActivity);

		return bHaveNews;
	}

	/// <summary>
	/// An activity is listed when the index record for its server activity ID exists and has
	/// activity_show_ equal to 1. A type missing from activitySortMap gives ID -1, no record, and
	/// false.
	/// </summary>
	private bool showInWelfare(ActivityType type)
	{
		SActivityIndexItem item = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(type);
		if (item != null)
		{
			// Any value other than 1 counts as not listed.
			return item.activity_show_ == 1;
		}
		
		return false;
	}

	/// <summary>
	/// True only when GetCornerMark returns exactly "biaoqiannew". For a type with no ID, the
	/// lookup is made with -1.
	/// </summary>
	private bool showNewInWelfare(ActivityType type)
	{
        return "biaoqiannew".Equals(GetCornerMark(getActivityIDByActivityType(type)));
	}
    /// <summary>
    /// Resolves the corner mark for an activity ID. A configured corner_mark_ is used as is, except
    /// the literal text "null", which yields an empty string. An empty corner_mark_ lets the mark
    /// be computed from the activity's age, and an ID with no index record gives an empty string.
    /// </summary>
    public string GetCornerMark(int activityId)
	{
		string mark = string.Empty;
		SActivityIndexItem item = EldaRaCore.GetIntance().getActivityIndexDataByActivityID(activityId);
		if (item != null)
		{
			if(string.IsNullOrEmpty(item.corner_mark_))
			{
				// The computed mark needs this ID in the server map; otherwise the empty string is
				// returned.
				if(activitySortMap.ContainsKey(activityId))
				{
					// Age is server_time minus the begin time converted by getDateTime, in whole
					// days, and TimeSpan.Days truncates. Example: an activity begun 47 hours ago
					// counts as 1 day and gets "biaoqiannew", while one begun 3 days ago gets
					// "biaoqianHot". A begin time in the future gives a negative count and also
					// "biaoqiannew".
					return ((server_time - getDateTime((double)activitySortMap[activityId].activity_begin_time)).Days) < 2 ? "biaoqiannew" : "biaoqianHot";
				}
			}
			else if(!"null".Equals(item.corner_mark_))
			{
				mark = item.corner_mark_;
			}
		}
		return mark;
    }
    /// <summary>
    /// Scans activitySortMap for an entry whose activity_type equals the enum's int value and
    /// returns that entry's activity_id. If several entries share a type, whichever the enumeration
    /// reaches first wins. Returns -1 when the map is null or nothing matches, and callers test for
    /// -1.
    /// </summary>
    public int getActivityIDByActivityType(ActivityType type)
    {
        if(activitySortMap == null)
        {
            // -1 is the not-found value, the same one returned after the loop below.
            return -1;
        }
        foreach (var p in activitySortMap)
        {
            if(p.Value.activity_type == (int)type)
            {
                //获取到了类型对应的活动ID
                return p.Value.activity_id;

            }
        }
        return -1;
    }
    /// <summary>
    /// Returns null for a type with no activity ID; otherwise returns whatever EldaRaCore holds for
    /// that ID, which may also be null.
    /// </summary>
    public SActivityIndexItem GetActivityIndexDataByActivityType(ActivityType type)
    {
        int activityId = getActivityIDByActivityType(type);
        SActivityIndexItem item = null;
        if(activityId != -1)
        {
            item = EldaRaCore.GetIntance().getActivityIndexDataByActivityID(activityId);
        }
        return item;
    }
	//显示活动按钮
	public void ServerSetButtonIsShow(Dictionary<int,ActivityInfo> _info)
    {
        // Builds a visibility table. Keys 0 to 58 start false, each activity type present in the
        // server map is set true, and every key is then passed to
        // ActivityMixSysManager.ModifyActivityState, so types the server omits are explicitly
        // switched off. Example: entries with types 3, 3 and 7 mark keys 3 and 7 true once and
        // produce 59 calls, 57 of them with false.
        Dictionary<int, ActivityInfo>.Enumerator _enter = _info.GetEnumerator();
        Dictionary<int, bool> _size = new Dictionary<int, bool>();
        // The table is pre-seeded with 59 keys. A type of 59 or above is not pre-seeded:
        // TryGetValue returns false and the indexer adds it as true, so it still gets its call.
        for (int j = 0; j < 59; j++)
        {
            _size.Add(j, false);
        }
        //iteritions all server data
        while(_enter.MoveNext())
        {
            bool have;
            // A type already marked is skipped with continue, which gives the same result as
            // setting it again.
            _size.TryGetValue(_enter.Current.Value.activity_type,out have);
            if(have)
            {
                continue;
            }
            else
            {
                _size[_enter.Current.Value.activity_type] = true;
            }
        }
        // Dictionary enumeration order decides the order of the ModifyActivityState calls.
        Dictionary<int, bool>.Enumerator _enter2 = _size.GetEnumerator();
        while(_enter2.MoveNext())
        {
            ActivityMixSysManager.getInstance().ModifyActivityState(_enter2.Current.Key,_enter2.Current.Value);
        }
        // An open panel is hidden and shown again so its buttons rebuild from the new states.
        if (panel != null
		    && panel.gameObject != null)
        {
			panel.hide();
            panel.show();
		}
    }
}
