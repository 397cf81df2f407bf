// GameClient's nested enums and its log output delegate, as the code that uses them names them.
public abstract partial class GameClient
{
	public delegate void ClientOutputFun(string text, int level);

	/// <summary>
	/// The activities of the welfare and activity screens, as the server and the activity tables number
	/// them: ShopUI reads type 30 as the variety store, and Max bounds the types PreserveSetting marks.
	/// Value 0 is a welfare page that ActivityMixSysManager keeps no data for, as its reset to 0 expects.
	/// </summary>
	public enum ActivityType
	{
		ActivityType_DailyDiscount,
		ActivityType_Sign,
		ActivityType_DailyReward,
		ActivityType_LuckyDay,
		ActivityType_FortuneJackpot,
		ActivityType_SmallPaySend,
		ActivityType_RewardDoubleActivity,
		ActivityType_LimitedTimeShow,
		ActivityType_LimitMonthcard,
		ActivityType_ResourceExchange,
		ActivityType_CombatAward,
		ActivityType_AddCharge,
		ActivityType_MulRecharge,
		ActivityType_DailyTask,
		ActivityType_AccLoginSendMail,
		ActivityType_LoginSendMoney,
		ActivityType_CombatAwardNew,
		ActivityType_StrengthReward,
		ActivityType_RechargeReturn,
		ActivityType_RechargeReturnNew,
		ActivityType_EquipStonRebate,
		ActivityType_RankReward,
		ActivityType_MulYuanbao,
		ActivityType_MulCash,
		ActivityType_AddChallengeCount,
		ActivityType_ShareGift,
		ActivityType_EnhancePromotion,
		ActivityType_SeniorChest,
		ActivityType_TimeLimitDiscount,
		ActivityType_PlayPointReward,
		ActivityType_VarietyStore,
		ActivityType_SpurtReward,
		ActivityType_ChargeReward,
		ActivityType_CostReturn,
		ActivityType_VipDay,
		ActivityType_AccLoginSendDouble,
		ActivityType_WelfareShopDiscount,
		ActivityType_CrossArenaActivity,
		ActivityType_BaseServerConfigFile,
		ActivityType_FightingStar,
		ActivityType_FirstCharge,
		ActivityType_BaoKuGambol,
		ActivityType_GroupBuyDiscount,
		ActivityType_RewardGaveYou,
		ActivityType_OnLineTime,
		ActivityType_TimeGod,
		ActivityType_LotteryCard,
		ActivityType_LuckyDraw,
		ActivityType_Indiana,
		ActivityType_RegressPackage,
		ActivityType_Carnival,
		ActivityType_FestivalCarnival,
		fortunegift,
		consumegift,
		discountgift,
		BattleTrials,
		WingPower,
		GatherCard,
		Seven,
		DayPK,
		Fifteen,
		PPT,
		BigAmount,
		CrazyExchange,
		MondayWelfare,
		LitterMonday,
		FORTUNE_CAT,
		REDPACKET_REBATE,
		Max,
		/// <summary>
		/// The names the activities' own managers and tables write, each the activity it stands for.
		/// </summary>
		Signin = ActivityType_Sign,
		SignReward = ActivityType_DailyReward,
		PILOT_LUCKY_DAY = ActivityType_LuckyDay,
		PILOT_LUCKY_DAY_CS = ActivityType_FortuneJackpot,
		ActivityType_ActivityRank = ActivityType_LimitedTimeShow,
		Monthcard = ActivityType_LimitMonthcard,
		ITEM_EXCHANGE = ActivityType_ResourceExchange,
		ACTIVITY_SYSTEM_TIMES = ActivityType_AddChallengeCount,
		Cronus = ActivityType_ShareGift,
		Enhance = ActivityType_EnhancePromotion,
		AncientBattlefield = ActivityType_SeniorChest,
		TIME_LIMIT_DISCOUNT = ActivityType_TimeLimitDiscount,
		ACTIVITY_TYPE_LIMIT_DISCOUNT = ActivityType_TimeLimitDiscount,
		PlayPoint = ActivityType_PlayPointReward,
		ACTIVITY_PLAY_POINT_REWARD = ActivityType_PlayPointReward,
		AT_VARIETY_STORE = ActivityType_VarietyStore,
		RefreshStore = ActivityType_VarietyStore,
		ACTIVITY_TYPE_SPURT_REWARD = ActivityType_SpurtReward,
		ACTIVITY_RUSH_RECHARGE = ActivityType_SpurtReward,
		ACTIVITY_RECHARGEACTIVITY = ActivityType_ChargeReward,
		ACT_RECHARGE_REWARD_CONFIG = ActivityType_ChargeReward,
		Consume = ActivityType_CostReturn,
		ACTIVITY_SINGLECONSUME = ActivityType_CostReturn,
		VipDay = ActivityType_VipDay,
		ACTIVITY_TYPE_SHOP = ActivityType_WelfareShopDiscount,
		ACT_EXCHANGE_DROP_ITEMS = ActivityType_CrossArenaActivity,
		ActTypeFightRank = ActivityType_FightingStar,
		SORT_ACTIVITY = ActivityType_BaoKuGambol,
		DROP_RANK = ActivityType_BaoKuGambol,
		ACTTITY_GROUPON = ActivityType_GroupBuyDiscount,
		GROUP_PURCHASE = ActivityType_GroupBuyDiscount,
		ACTIVITY_3 = ActivityType_Indiana,
		SNATCH = ActivityType_Indiana,
		HoildayCarnival = ActivityType_FestivalCarnival,
		FORTUNEGIFT = fortunegift,
		CONSUMEGIFT = consumegift,
		ARENA_MATCH = BattleTrials,
		TOURNAMENT_MATCH = WingPower,
		SHANHEBAO_TIMELIMIT_REWARD = GatherCard,
		AT_FontuneCat = FORTUNE_CAT,
		RED_PACKET_REBATE = REDPACKET_REBATE
	}

	public enum Attri_Effect_Type
	{
		eSkill_Content_Attri,
		eSkill_Content_Skill,
		eSkill_Content_War_Solu,
		eSkill_Content_Leader,
		eSkill_Content_OneSkill
	}

	public enum EAchievement
	{
		EAchievement_Level,
		EAchievement_Prestige_Rank,
		EAchievement_Artifact_Rank
	}

	public enum EAppearaceFuseType
	{
		EAFT_Stone,
		EAFT_Scroll
	}

	public enum EAppearaceType
	{
		EAppearaceType_Clothes,
		EAppearaceType_Wings
	}

	public enum EArmyForm
	{
		Enemy3,
		Enemy4,
		Fixed,
		Challenge_PVPForm,
		EArmyForm_None,
		eArmyForm_Null
	}

	public enum EBackflowItem
	{
		EBIT_Best,
		EBIT_Lvbu,
		EBIT_Damage,
		EBIT_Five_Discount,
		EBIT_Gold_Quest
	}

	/// <summary>
	/// A fashion's or wings' state_ that leaves it out of the bag list: 2, worn, as
	/// FashionDataMgr's first build of the list leaves it out.
	/// </summary>
	public enum EBagItemState
	{
		EIS_delete = 2
	}

	/// <summary>
	/// The leaderboards. The screen shows 0 when it is opened with no board named, so 0 is its first
	/// tab, the arena's; 9 and 11 are the boards whose rows are guilds (the guilds' power, the southern
	/// guilds); the others follow the order in which the screen fills the player's own row and the
	/// core's rank changes list them.
	/// </summary>
	public enum EBillBoardType
	{
		BILLBOARD_TYPE_CHALLENGE,
		BILLBOARD_TYPE_ABILITY,
		BILLBOARD_TYPE_STAR,
		BILLBOARD_TYPE_PVP,
		BILLBOARD_TYPE_FIGHT,
		EBillBoardType_DropRank,
		BILLBOARD_TYPE_FASHION,
		BILLBOARD_TYPE_WINGS,
		BILLBOARD_TYPE_RUNES,
		BILLBOARD_TYPE_FAMILY,
		BILLBOARD_TYPE_SOUTH_MENBER,
		BILLBOARD_TYPE_SOUTH_FAMILY,
		BILLBOARD_TYPE_COUNT,
		// The names the core's rank changes and the screen's tabs write for the boards above: the
		// arena's (its fight power, which the arena's list button opens), the heroes' total power, the
		// stars, the six-hero team, the PvP wins; the barbarian invasion's rank button opens the
		// southern members.
		EBBT_COMBA_ATTR = BILLBOARD_TYPE_CHALLENGE,
		EBT_WealthLevel = BILLBOARD_TYPE_CHALLENGE,
		EBBT_CHARACTER = BILLBOARD_TYPE_ABILITY,
		EBBT_ACTIVITY_STAR = BILLBOARD_TYPE_STAR,
		EBBT_PVE_CHALLEGE = BILLBOARD_TYPE_PVP,
		EBBT_TEAM_ZHANLI = BILLBOARD_TYPE_FIGHT,
		EBillBoardType_Fashion = BILLBOARD_TYPE_FASHION,
		EBBT_FASHION = BILLBOARD_TYPE_FASHION,
		EBillBoardType_Wing = BILLBOARD_TYPE_WINGS,
		EBBT_WING = BILLBOARD_TYPE_WINGS,
		EBillBoardType_Rune = BILLBOARD_TYPE_RUNES,
		EBBT_FUWEN = BILLBOARD_TYPE_RUNES,
		EBillBoardType_Family = BILLBOARD_TYPE_FAMILY,
		EBBT_FAMILY_FIGHT = BILLBOARD_TYPE_FAMILY,
		EBillBoardType_SouthMember = BILLBOARD_TYPE_SOUTH_MENBER,
		EBBT_SOUTH_MEMBER = BILLBOARD_TYPE_SOUTH_MENBER,
		BT_SOUTH = BILLBOARD_TYPE_SOUTH_MENBER,
		EBillBoardType_SouthFamily = BILLBOARD_TYPE_SOUTH_FAMILY,
		EBBT_SOUTH_FAMILY = BILLBOARD_TYPE_SOUTH_FAMILY,
	}

	public enum EBuyType
	{
		MALL_MONEY_PROP_TYPE,
		MALL_TICKET_TYPE,
		MALL_MONEY_BUY_TYPE,
		MALL_INTEGRAL_BUY_TYPE,
		Money,
		UseMoney,
		UseGold,
		Ticket
	}

	public enum ECardArrtibuteType
	{
	}

	public enum ECardAttackType
	{
		ECAT_NONE,
		ECAT_MAGIC_TYPE,
		ECAT_HEIGH_MAGIC_TYPE,
		ECAT_ATTACK_TYPE,
		ECAT_ASSISTANT_TYPE,
		ECAT_SPECAIL_TYPE,
		ECAT_MAX,
		ECAT_All,
		ECAT_MagicAndTankType,
		ECAT_AttackType,
		ECAT_MagicType,
		AttackType_Ranged,
		AttackType_Rush,
		AttackType_Melly,
		ECardAttackType_None,
		ECardAttackType_Tank,
		ECardAttackType_AP,
		ECardAttackType_AD,
		ECardAttackType_HighTank,
		ECardAttackType_Help,
		CAT_None,
		CAT_Attack,
		CAT_PhsicAttack,
		CAT_MagicAttack,
		ECAT_EXP,
		CAT_ALL,
		ECT_Max,
		ECT_MultiTarget,
		ECT_NormalAD,
		ECT_NormalAP
	}

	/// <summary>
	/// A carnival's state as the core hands it to both carnivals; the holiday carnival's and the
	/// limit check's names stand for the states that the carnival's readers show the same way (not
	/// open, the reward days with their red dot, ended).
	/// </summary>
	public enum ECarnivalSystemStatus
	{
		SystemCarnivalNone,
		SystemCarnivalBonus,
		SystemCarnivalEnd,
		ECARNIVALSYSTEM_NOTOPEN = SystemCarnivalNone,
		ECARNIVALSYSTEM_END = SystemCarnivalBonus,
		ES_END = SystemCarnivalEnd
	}

	/// <summary>
	/// A carnival task's state as the core hands it to both carnivals; the holiday carnival's names
	/// stand for the states that the carnival's readers show the same way (claimed, not ready,
	/// claimable with its red dots, in progress).
	/// </summary>
	public enum ECarnivalTaskStatus
	{
		TaskHadGetBonus,
		TaskNotReady,
		TaskHadComplish,
		TaskDoing,
		ECARNIVALTASK_OVER = TaskHadGetBonus, ECarnivalTaskStatus_Over = TaskHadGetBonus,
		ECARNIVALTASK_NOT_FINISH = TaskNotReady, ECarnivalTaskStatus_NONE = TaskNotReady,
		ECARNIVALTASK_FINISH = TaskHadComplish, ECTaskStatus_Complete = TaskHadComplish, ECarnivalTaskStatus_Err = TaskHadComplish, CANREWARD = TaskHadComplish,
		ECarnivalTaskStatus_Right = TaskDoing
	}

	public enum EClientMode
	{
		EClientMode_OfflineDirect,
		EClientMode_Online,
		EFULL_SERVER,
		ENONE,
		CLIENT_MIX,
		MULTI,
		ECM_SERVER = EClientMode_Online
	}

	/// <summary>
	/// A cost's currency as the core numbers it: as the shop names them (ShopSys.m_typeToName: 1 coins,
	/// 3 diamonds, 4 honour, 6 将军令, 7 武勋, 8 contribution; 9, relic fragments, has no name here), an
	/// item 2 (CardEquipPanelUI.COST_TYPE_ITEM), no price 0 (getShopItemPrice). A name that its callers
	/// pay with in a currency that its readers handle under another name is that name's alias: coins
	/// (player.coin_, the coin shortage), diamonds (player.money_, the diamond shortage), items, the
	/// honour and merits shops' currencies, the return shop's credit.
	/// </summary>
	public enum ECostType
	{
		Gold = 1,
		Item,
		Diamond,
		Pvpcredit,
		ExpeditionCoin = 6,
		Pvpcoin,
		ContributMoney,
		PET = 10,
		COST_POINT,
		COST_EQUIPBREAKSTONE,
		COST_SOUL,
		CT_PlayerPoint,
		ECT_RMB,
		ECT_WINE,
		ECT_Ticket,
		Coin,
		PAY_EVENT_TYPE_ACTIVE_CARD,
		COST_MONEY,
		CTP_COIN,
		ECT_REDMARKET,
		CT_WARMERITS,
		CT_COST_CORPS,
		CT_COST_PROBE,
		CT_HIGHELITE_SOUL,
		TreasureCoin,
		BackFlowCredit,
		PetSoul,
		COST_COIN = Gold, COINS = Gold, ECT_COIN = Gold, ECOST_CASH = Gold, ECT_GOLD = Gold, ECT_Coin = Gold, MONEY_GOLD = Gold,
		ECostType_COIN = Gold, CONSUME_COIN = Gold, ECostType_CardGold = Gold, CT_INSUFFICIENT_GOLD = Gold, ECT_MONEY = Gold,
		ECONSUME_TYPE_SILVER = Gold, cost_silver = Gold,
		DIAMOND = Diamond, COST_DIAMOND = Diamond, ECostType_DIAMOND = Diamond, CT_DIAMOND = Diamond, CT_DIAMONDS = Diamond,
		CostDiamond = Diamond, MONEY_DIAMOND = Diamond, ECT_YUANBAO = Diamond, MONEY = Diamond, Money = Diamond,
		CONSUME_MONEY = Diamond, COST_TYPE_MONEY = Diamond,
		ECT_ITEM = Item, ECT_Item = Item,
		CT_HONOR = Pvpcredit,
		CT_BATTLEPOINTS = Pvpcoin,
		COST_CREDIT = BackFlowCredit, BACKFLOWSHOP_MONEY = BackFlowCredit
	}

	public enum EDisplayGetType
	{
		EDGT_Clothes,
		EDGT_SellShop
	}

	public enum EDisplayType
	{
	}

	public enum EDll2CS
	{
		EDll2CS_ChallegeShow,
		EDll2CS_GetAllSceneEvent,
		EDll2CS_GetPrayLotsInfo,
		EDll2CS_RefreshPrayLots,
		EDll2CS_RefreshPrayLotsRank,
		EDll2CS_RefreshQQAward,
		EDll2CS_RefreshWeaponAttr,
		EDll2CS_SceneEventNewAdd,
		EDll2CS_SceneGameResult,
		EDll2CS_Test
	}

	/// <summary>
	/// A card's six equipment slots, under the names each caller writes (the info screen's slots,
	/// the left panel's Equipment0-5, CardData's list ending in the ring); EEquipIndex_MAX and
	/// MAX_PET_EQUIP_INDEX are the count, as the item bag's per-card block and the one-key loop read it.
	/// </summary>
	public enum EEquipIndex
	{
		EEquipIndex_1 = 0,
		EEquipIndex_MAX = 6,
		HeadSlot = 0,
		BodySlot,
		ShoeSlot,
		JewelrySlot,
		WeaponSlot,
		ClothesSlot,
		MAX_PET_EQUIP_INDEX,
		EII_Equip1 = 0,
		EII_Equip2,
		EII_Equip3,
		EII_Equip4,
		EII_Equip5,
		EII_Equip6,
		EQUIP_1 = 0,
		EQUIP_2,
		EQUIP_3,
		EQUIP_4,
		EQUIP_5,
		RING
	}

	/// <summary>
	/// A field's open state as getUserFieldData answers it. The campaign's nodes and letters read
	/// it under the FIELD_OPEN_STATE_ and EFS_ names: newly open (active), open, passed for good
	/// (complete), not open; -1 is a state the core does not know.
	/// </summary>
	public enum EFieldOpenState
	{
		ST_NO_OPEN_OPEN,
		ST_OPENED,
		ST_OPENED_FIRST,
		ST_OPENED_CAN_NOT_CHALLENGE,
		ST_NO_OPEN_CAN_NOT_CHALLENGE,
		EFS_OPENED = ST_OPENED,
		FIELD_OPEN_STATE_ACTIVE = ST_NO_OPEN_OPEN,
		FIELD_OPEN_STATE_OPENED = ST_OPENED,
		FIELD_OPEN_STATE_COMPLETE = ST_OPENED_CAN_NOT_CHALLENGE,
		FIELD_OPEN_STATE_NONE = ST_NO_OPEN_CAN_NOT_CHALLENGE,
		FIELD_OPEN_STATE_UNKNOW = -1,
	}

	public enum EForceType
	{
		force_type_0,
		force_type_1,
		force_type_2,
		force_type_3,
		force_type_4,
		force_type_5
	}

	public enum EGameLogLevel
	{
		EGameLogLevel_0,
		EGameLogLevel_FATAL,
		EGameLogLevel_ERR,
		EGameLogLevel_Error,
		EGameLogLevel_Normal,
		EGameLogLevel_debug
	}

	public enum EGameShopType
	{
		EGST_RANDOM,
		EGST_ARENA
	}

	public enum EGatePlatform
	{
		RELATION_QQ,
		RELATION_WX,
		RELATION_GUEST,
		E_GP_QQ
	}

	public enum EHintType
	{

	}

	public enum EHuLaoCamp
	{
		HULAO_CAMP_QUN,
		HULAO_CAMP_LV,
		EHuLaoCamp_Lvbu,
		EHuLaoCamp_Yuan
	}

	public enum EItemConfigType
	{
		EICT_ProStone,
		EICT_UpStone
	}

	public enum EItemEffect
	{
		INVALID_BASE_ITEM,
		CARD_FRAG_IMMEDIATE_EXP,
		EIE_NONE
	}

	public enum EItemType
	{
		GIFT_BOX,
		EQUIP_RUNE,
		WINSDEQUIP,
		EQUIP_DEBRIS,
		LIMIT_TIME_BOX,
		EQUIPEMTN,
		PROPS,
		GM_CARD,
		STONE3_ITEM,
		/// <summary>
		/// The two the rune workshop hands FuWenSysDataMgr.GetItemDataList as its list type: 3, the runes no hero wears (decompose,
		/// synthesis); 1, every rune (strengthen, recast).
		/// </summary>
		ItemType_NormalRune = 3,
		ItemType_UpgradeRune = 1,
		fraction = 11,
		card_fraction,
		Item_Rune_Fragment,
		CARD,
		equip_fraction,
		EITEM_MAX
	}

	/// <summary>
	/// Currencies by the keys of PlayerFashionPredefine.MoneySpriteDic (1 diamond, 2 the fashion
	/// ticket that a fashion sells for, sell_of_ticket_).
	/// </summary>
	public enum EMoneyType
	{
		BindDiamond = 2
	}

	public enum ENetClientCloseReason
	{
		CloseReason_IOExcept,
		CloseReason_LocalErr,
		CloseReason_PongOver,
		CloseReason_SendMsg,
		CloseReason_SvrClose
	}

	public enum ENewLotteryType
	{
		ENLT_BOX_GOLD
	}

	public enum EPlayerFasionState
	{
		Body
	}

	public enum EQuestCounter
	{
		EQuestCounter_Achievement
	}

	public enum EQuestState
	{
		EQuestState_Processing
	}

	public enum EquipValueType
	{
		EquipValueType_Percent,
		EquipValueType_FixedPercent
	}

	/// <summary>
	/// The scene games, numbered as MiniGamesSys takes them: types 1-7 index its list of screens
	/// (rock-paper-scissors, guess the cup, borrowing arrows, the cat, the equip master, the quiz,
	/// the cooking wine).
	/// </summary>
	public enum ESceneObjGameType
	{
		SOGameType_DrunkKing = 7,
		SOGameType_CatSeller = 4,
		SOGameType_ScissorsAndBrick = 1,
		SOGameType_ShellGame = 2,
		SOGameType_ShipLendArrow = 3,
		SOGameType_AForger = 5,
		SOGameType_Quiz = 6
	}

	public enum ESearchFriendResult
	{
		ESearchFriendResult_Not_Exist
	}

	public enum ESearchResult
	{

	}

	public enum ESkillTarget
	{

	}

	public enum ESkillType
	{

	}

	public enum ETalentLevelMolde
	{
		ELEVEL_DEFAULT
	}

	public enum EUnitStatus
	{
		USTATUS_IDLE
	}

	public enum GameUnitState
	{
		GUS_Removed
	}

	public enum ITEM_CONFIG_EFFECT_TYPE
	{
		GIFT_WING_HONOR = (int)ItemEffect.ITEM_EFFECT_EQUIP_WINGS
	}

	public enum KKE_PRIZE_ITEM_TYPE
	{
		KKE_PRIZE_ITEM_TYLE = (int)ERewardType.ERewardType_Item
	}

	public enum LIMITED_TYPE
	{
		LIMITED_WARFARE_DOUBLEREVENUE
	}

	public enum SConsumeActivityType
	{
		CONSUME_ACTIVITY_SMALLPAY
	}

	public enum SubSystemID
	{
		ESUBSYS_GIFT,
		ESUBSYS_SORTITION_SYSTEM
	}
}
