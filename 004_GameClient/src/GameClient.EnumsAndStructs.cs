/*
 * Declares, nested in GameClient, the enumerations the client uses for limit systems, login data,
 * rewards, scenes, shops, skills, equipment and similar ids, plus several plain structs and one
 * delegate. In most enums the members numbered by position come first. Extra values go after a Max
 * member or the last numbered member, or, in ESceneType, into a free gap, so no earlier number
 * changes. A block of second names follows, each set explicitly to an existing member. Because C#
 * lets several names share a value, Enum.ToString or Enum.GetName on such a value may return any
 * one of its names, and a switch may use only one of them as a case label. The StructLayout
 * attributes fix each struct's marshaled field order and cap field alignment at 4 bytes, which
 * sets the offsets worked out below.
 */
using System.Runtime.InteropServices;

public abstract partial class GameClient
{
	/// <summary>
	/// Each member before the first second name takes the previous value plus one, starting at 0.
	/// So ELimitSystemType_None is 0, ELimitSystemType_ShopCommon is 1 and ELimitSystemType_Max is
	/// 100. Inserting or reordering a line above the appended block renumbers every member after
	/// it, and every second name defined from those members.
	/// </summary>
	public enum ELimitSystemType
	{
		ELimitSystemType_None,
		ELimitSystemType_ShopCommon,
		ELimitSystemType_ShopMystic,
		ELimitSystemType_ShopMoney,
		ELimitSystemType_Friend,
		ELimitSystemType_Chat,
		ELimitSystemType_ChatSpeak,
		ELimitSystemType_Family,
		ELimitSystemType_FamilyPray,
		ELimitSystemType_FamilyBless,
		ELimitSystemType_FamilyRobber,
		ELimitSystemType_Fashion,
		ELimitSystemType_FashionFuse,
		ELimitSystemType_FashionBaptize,
		ELimitSystemType_FashionRefine,
		ELimitSystemType_FashionTrain,
		ELimitSystemType_Wing,
		ELimitSystemType_WingFuse,
		ELimitSystemType_WingBaptize,
		ELimitSystemType_WingRefine,
		ELimitSystemType_WingTrain,
		ELimitSystemType_FieldNormal,
		ELimitSystemType_FieldHard,
		ELimitSystemType_StarImage,
		ELimitSystemType_BuyCoin,
		ELimitSystemType_SkillLevelUp,
		ELimitSystemType_MopUp,
		ELimitSystemType_LuckReward,
		ELimitSystemType_SignReward,
		ELimitSystemType_Rune,
		ELimitSystemType_RuneMerge,
		ELimitSystemType_RuneNewMerge,
		ELimitSystemType_SignIn,
		ELimitSystemType_Mine,
		ELimitSystemType_PvpBottom,
		ELimitSystemType_HuLao,
		ELimitSystemType_KaoShangSanJun,
		ELimitSystemType_DianFeng,
		ELimitSystemType_Mail,
		ELimitSystemType_Lottery,
		ELimitSystemType_BillBoard,
		ELimitSystemType_Challege,
		ELimitSystemType_Expedition,
		ELimitSystemType_SkillActivity,
		ELimitSystemType_SkillActivityNoPhysic,
		ELimitSystemType_SkillActivityNoMgic,
		ELimitSystemType_SkillActivityNoMan,
		ELimitSystemType_EquipActivity,
		ELimitSystemType_RuneActivity,
		ELimitSystemType_PlayerSystem,
		ELimitSystemType_QuestSystem,
		ELimitSystemType_CardSystem,
		ELimitSystemType_BagSystem,
		ELimitSystemType_AutoFight,
		ELimitSystemType_FightSpeed2,
		ELimitSystemType_FightSpeed3,
		ELimitSystemType_Schedule,
		ELimitSystemType_LazyUp,
		ELimitSystemType_DisplayColor,
		ELimitSystemType_GeneralStory,
		ELimitSystemType_WarSoul,
		ELimitSystemType_LotteryActivity,
		ELimitSystemType_Charge,
		ELimitSystemType_LotteryBox,
		ELimitSystemType_Slot,
		ELimitSystemType_Dungeon,
		ELimitSystemType_DungeonLottery,
		ELimitSystemType_GeneralSystem,
		ELimitSystemType_Practiced,
		ELimitSystemType_WantedQuest,
		ELimitSystemType_Team,
		ELimitSystemType_LectureField,
		ELimitSystemType_Welfare,
		ELimitSystemType_TimeLimitedGodCard,
		ELimitSystemType_SceneGame,
		ELimitSystemType_SpecialWeapon,
		ELimitSystemType_Monthcard,
		ELimitSystemType_AddTimes,
		ELimitSystemType_FortuneCat,
		ELimitSystemType_ActPoint,
		ELimitSystemType_Snatch,
		ELimitSystemType_GroupPurchase,
		ELimitSystemType_Carnival,
		ELimitSystemType_TravelChina,
		ELimitSystemType_Pet,
		ELimitSystemType_RuneExplode,
		ELimitSystemType_RuneStrengthen,
		ELimitSystemType_RuneRecast,
		ELimitSystemType_Farm,
		ELimitSystemType_Equip,
		ELimitSystemType_FamilyDonate,
		ELimitSystemType_WishTree,
		ELimitSystemType_Fishing,
		ELimitSystemType_Sortition,
		ELimitSystemType_BuyPlayerPoint,
		ELimitSystemType_ApplyPvp,
		ELimitSystemType_Conquer,
		/// <summary>
		/// ELimitSystemType_ALL is 97, yet BackflowShop (98) and FamilySouth (99) come after it, so
		/// a range that ends at ALL does not include those two.
		/// </summary>
		ELimitSystemType_ALL,
		ELimitSystemType_BackflowShop,
		ELimitSystemType_FamilySouth,
		/// <summary>
		/// ELimitSystemType_Max is 100, one past FamilySouth, so it counts the 100 members from 0
		/// to 99. The names appended below start at 101 and fall outside any array or loop sized by
		/// it.
		/// </summary>
		ELimitSystemType_Max,
		/// <summary>
		/// Limit systems that 003_Msdk checks and that no member above stands for; they are numbered
		/// after ELimitSystemType_Max, so no value above moves.
		/// </summary>
		ELST_PLAYER_INFO,
		ELST_PLAYER_TITLE,
		ELIMITSYSTEM_CARD_INFO,
		ELST_EQUIP_SYN,
		ELST_SUBSCR,
		ELST_XG_ACTIVITY,
		ELST_LC_ACTIVITY,
		ELST_WEEKLYMEMBER,
		ELST_SWEARING_PK,
		ELST_BWCHALLENGE,
		ELST_FARM_PASTURE,
		ELST_FARM_FIELD,
		ELST_HonorShop,
		ELST_WarmeritsShop,
		ELST_MeritsShop,
		ELST_UNION_SHOP,
		ELST_Explore_ShopSecret,
		ELST_MainActivityBtn,
		ELST_FashionShopActivityBtn,
		ELST_ACTIVITY_RICHES,
		ELST_ACTIVITY_TOTAL_STAR,
		ELST_SINGLESTAR_RESET,
		ELST_FIELD_MAP_RANDON_EVENT,
		E_BIG_MAP_STAR_RANK,
		E_HERO_FIGHTING,
		E_PVE_PASS_SCENE,
		ELSTP_ZODIAC,
		ELSTP_NEW_COMPASS,
		ELSTP_EQUIPMENT_PROMOTION,
		ELSTP_MOSH_TOWER,
		ELSTP_SKY_ARENA,
		TOWERTEST_G1,
		TOWERTEST_G2,
		TOWERTEST_G3,
		TOWERTEST_STAR,
		WEN_DOU,
		FAMILY_ACTIVE,
		ELST_FAMILY_SLOTS,
		EM_ENABLE_UI_FAMILY_RS,
		PET_EQUIP_PROTECT_SYSTEM,
		EST_MessageCenter,
		eST_WorldBoss,
		/// <summary>
		/// ELMT_ENERGY is 143: ELST_PLAYER_INFO is 101 and each line adds one. A new limit system
		/// belongs right after ELMT_ENERGY so that it takes 144. Placed after the block of second
		/// names, it would take the last one's value plus one, 104, and silently equal
		/// ELST_EQUIP_SYN, since C# accepts two members with one value.
		/// </summary>
		ELMT_ENERGY,
		/// <summary>
		/// The names 003_Msdk reads these limit systems under, each the member it checks.
		/// </summary>
		NONE = ELimitSystemType_None,
		/// <summary>
		/// NONE and the eight names after it all equal 0. A default or zero-filled ELimitSystemType
		/// is 0 too, so an unset value reads as any of these nine names.
		/// </summary>
		ELST_NONE = ELimitSystemType_None,
		ELST_NONE_LIMIT = ELimitSystemType_None,
		ELST_Null = ELimitSystemType_None,
		LIMIT_SYS_NONE = ELimitSystemType_None,
		SYS_NULL = ELimitSystemType_None,
		ESYST_INVALID = ELimitSystemType_None,
		ELST_BEGIN = ELimitSystemType_None,
		SYSTEM_MIN = ELimitSystemType_None,
		/// <summary>
		/// SHOP, ELST_SHOP, ELST_Shop and ELST_HasMoney are 1, with ShopCommon. The mystic-shop
		/// names are 2 and the money-shop names 3. ELST_Shop and ELST_SHOP differ only in case,
		/// which C# keeps apart as two names for one value.
		/// </summary>
		SHOP = ELimitSystemType_ShopCommon,
		ELST_SHOP = ELimitSystemType_ShopCommon,
		ELST_Shop = ELimitSystemType_ShopCommon,
		ELST_HasMoney = ELimitSystemType_ShopCommon,
		MYSTIC_SHOP = ELimitSystemType_ShopMystic,
		ELST_SHOP_MYSTERY_VIP = ELimitSystemType_ShopMystic,
		ELST_SpecialShop = ELimitSystemType_ShopMystic,
		MONEY_SHOP = ELimitSystemType_ShopMoney,
		ELST_SHOP_MYSTERY_UNION = ELimitSystemType_ShopMoney,
		ELST_WanderingMerchant = ELimitSystemType_ShopMoney,
		FRIEND = ELimitSystemType_Friend,
		ELMT_FRIEND = ELimitSystemType_Friend,
		ELST_FRIEND_SYS = ELimitSystemType_Friend,
		ELMT_CHAT = ELimitSystemType_Chat,
		FAMILY = ELimitSystemType_Family,
		_FAMILY_ = ELimitSystemType_Family,
		ELST_FAMILY = ELimitSystemType_Family,
		ELST_FAMILY_CHAMBER = ELimitSystemType_Family,
		eST_Family = ELimitSystemType_Family,
		E_FAMILY = ELimitSystemType_Family,
		SYS_HOLYTOMB = ELimitSystemType_Family, // the family list's own open check (FamilyListSys.Init), its only user
		ST_FAMILY_FETE = ELimitSystemType_FamilyPray,
		ELST_FAMILY_GOD_BLESSING = ELimitSystemType_FamilyBless,
		ELIMITSYSTEM_GODBLESS = ELimitSystemType_FamilyBless,
		ELIMITSYSTEM_FAMILY_PLUNDER = ELimitSystemType_FamilyRobber,
		eLimitSys_FamilyActiveRobber = ELimitSystemType_FamilyRobber,
		ELST_PLAYER_FASHION = ELimitSystemType_Fashion,
		E_FASHION = ELimitSystemType_Fashion,
		ELST_WARFASHION_OPEN_CLOTH_LIMIT = ELimitSystemType_Fashion,
		ELST_PLAYER_WINGS = ELimitSystemType_Wing,
		E_WING = ELimitSystemType_Wing,
		ELST_WARFASHION_OPEN_WINGS_LIMIT = ELimitSystemType_Wing,
		/// <summary>
		/// The six names from AT_PLAYMODE down, the two minigame names among them, are all 21, the
		/// value of ELimitSystemType_FieldNormal. The three names after them are 22, FieldHard.
		/// </summary>
		AT_PLAYMODE = ELimitSystemType_FieldNormal,
		ELST_FIELD = ELimitSystemType_FieldNormal,
		ELST_FIELDMAP = ELimitSystemType_FieldNormal,
		GameFightFieldInSys = ELimitSystemType_FieldNormal,
		ELPST_TOMINIGAMES = ELimitSystemType_FieldNormal,
		EIT_MINIGAME_UPLIMIT = ELimitSystemType_FieldNormal,
		AT_FIELD_ELITE = ELimitSystemType_FieldHard,
		ELST_ELITEFIGHT = ELimitSystemType_FieldHard,
		ELST_SHILIAN = ELimitSystemType_FieldHard,
		ELST_WARMING_LIMIT = ELimitSystemType_StarImage,
		/// <summary>
		/// ELST_MALL, ELST_UsePower and ESYS_VIP all equal ELimitSystemType_BuyCoin, 24, so once
		/// stored as a number they cannot be told apart.
		/// </summary>
		ELST_MALL = ELimitSystemType_BuyCoin,
		ELST_UsePower = ELimitSystemType_BuyCoin,
		ESYS_VIP = ELimitSystemType_BuyCoin,
		LIMITSYS_PLAYER_SKILL = ELimitSystemType_SkillLevelUp,
		ELST_SKILL = ELimitSystemType_SkillLevelUp,
		/// <summary>
		/// Five names share 29 with ELimitSystemType_Rune, FORGE among them. ELST_Funwen alone is
		/// 30 (RuneMerge), not 29 like ELST_FUWEN.
		/// </summary>
		ELST_FUWEN = ELimitSystemType_Rune,
		ELST_RuneSys = ELimitSystemType_Rune,
		RUNE = ELimitSystemType_Rune,
		FORGE = ELimitSystemType_Rune,
		E_FUWEN = ELimitSystemType_Rune,
		ELST_Funwen = ELimitSystemType_RuneMerge,
		SIGN = ELimitSystemType_SignIn,
		ELST_SIGNIN = ELimitSystemType_SignIn,
		MineArea = ELimitSystemType_Mine,
		ELST_MINE = ELimitSystemType_Mine,
		ELST_CRYPT = ELimitSystemType_Mine,
		/// <summary>
		/// Each of the three PVP modes gets two second names: HuLao is 35, KaoShangSanJun 36 and
		/// DianFeng 37.
		/// </summary>
		JJC_TYPE_OPEN = ELimitSystemType_HuLao,
		ELIMITSYSTEM_FAMILYQT_GLORIA = ELimitSystemType_HuLao,
		XFJQ_TYPE_OPEN = ELimitSystemType_KaoShangSanJun,
		ELIMITSYSTEM_FAMILYQT_BRAVERY = ELimitSystemType_KaoShangSanJun,
		TSWS_TYPE_OPEN = ELimitSystemType_DianFeng,
		ELIMITSYSTEM_FAMILYQT_JUSTICE = ELimitSystemType_DianFeng,
		MAIL = ELimitSystemType_Mail,
		LST_MAIL = ELimitSystemType_Mail,
		EMBEDDED_LOTTERY = ELimitSystemType_Lottery,
		ELST_RECRUIT_SYS = ELimitSystemType_Lottery,
		ELIMITSYSTEM_RANK = ELimitSystemType_BillBoard,
		ARENA = ELimitSystemType_Challege,
		ELST_ARENA = ELimitSystemType_Challege,
		EST_RankedArena = ELimitSystemType_Challege,
		EXPEDITION = ELimitSystemType_Expedition,
		ELST_EXPEDITION = ELimitSystemType_Expedition,
		ELMT_NODERISK = ELimitSystemType_Expedition,
		ELST_ACTIVITY_HARD = ELimitSystemType_Expedition,
		/// <summary>
		/// The mirror and mystery-valley names pair with the four skill-activity members: the base
		/// member is 43, then level 1 and scale are 44, level 2 and challenge 45, and level 3 and
		/// nightmare 46.
		/// </summary>
		ELST_MIRROR = ELimitSystemType_SkillActivity,
		SecretArea = ELimitSystemType_SkillActivity,
		ELST_ACTIVITY_DAMISSION = ELimitSystemType_SkillActivity,
		MYSTERY_VALLEY_LEVEL_1 = ELimitSystemType_SkillActivityNoPhysic,
		ELST_MIRROR_SCALE = ELimitSystemType_SkillActivityNoPhysic,
		MYSTERY_VALLEY_LEVEL_2 = ELimitSystemType_SkillActivityNoMgic,
		ELST_MIRROR_CHALLENGE = ELimitSystemType_SkillActivityNoMgic,
		MYSTERY_VALLEY_LEVEL_3 = ELimitSystemType_SkillActivityNoMan,
		ELST_MIRROR_NIGHTMARE = ELimitSystemType_SkillActivityNoMan,
		ELST_ITEM_ACTIVE = ELimitSystemType_EquipActivity,
		ELST_RichActivity_ActEquipGet = ELimitSystemType_EquipActivity,
		ELST_RUNE_ACTIVE = ELimitSystemType_RuneActivity,
		ELST_RichActivity_ActRuneInscription = ELimitSystemType_RuneActivity,
		ELST_PLAYER_SYS = ELimitSystemType_PlayerSystem,
		ELST_MainPlayer = ELimitSystemType_PlayerSystem,
		ELST_SummonerSystem = ELimitSystemType_PlayerSystem,
		TASK = ELimitSystemType_QuestSystem,
		ELST_TASK_SYS = ELimitSystemType_QuestSystem,
		ESYST_TASK = ELimitSystemType_QuestSystem,
		E_SYS_QUEST = ELimitSystemType_QuestSystem,
		CARD = ELimitSystemType_CardSystem,
		CardBag = ELimitSystemType_CardSystem,
		ELST_CARD = ELimitSystemType_CardSystem,
		ELST_CARDSYS = ELimitSystemType_CardSystem,
		HERO_CARD_UPGRADE = ELimitSystemType_CardSystem,
		BAG = ELimitSystemType_BagSystem,
		BACK_PACK = ELimitSystemType_BagSystem,
		ELST_BAG = ELimitSystemType_BagSystem,
		FIGHT_AUTO = ELimitSystemType_AutoFight,
		LIMIT_TYPE_AUTO_BATTLE = ELimitSystemType_AutoFight,
		FIGHT_SPEED_X2 = ELimitSystemType_FightSpeed2,
		FIGHT_SPEED_X3 = ELimitSystemType_FightSpeed3,
		EST_Schedule = ELimitSystemType_Schedule,
		ELST_SCHEDULE = ELimitSystemType_Schedule,
		ELST_DAILYQIANDAO = ELimitSystemType_Schedule,
		ELST_LAZY = ELimitSystemType_LazyUp,
		ELST_FAIRY = ELimitSystemType_GeneralStory,
		JSB_HISTORY = ELimitSystemType_GeneralStory,
		ELST_RECHARGE_ACTIVITY = ELimitSystemType_GeneralStory,
		WAR_SOUL = ELimitSystemType_WarSoul,
		ELST_SOUL_LIMIT = ELimitSystemType_WarSoul,
		ELST_HALL_PLAYERSOUL = ELimitSystemType_WarSoul,
		/// <summary>
		/// Nine names, from CHARGE to Small_Pay_System, equal ELimitSystemType_Charge, 62.
		/// ELimitSystemType_Monthcard above is 76, but ELST_MONTH_CARD here is 62.
		/// </summary>
		CHARGE = ELimitSystemType_Charge,
		EST_Charge = ELimitSystemType_Charge,
		ELST_MONTH_CARD = ELimitSystemType_Charge,
		ELST_RECHARGE_LIMIT = ELimitSystemType_Charge,
		JSB_RECHARGE = ELimitSystemType_Charge,
		ELST_LimitedTimeHunt = ELimitSystemType_Charge,
		ELMT_DIAMOND_SHOP = ELimitSystemType_Charge,
		ELST_RMB_SHOP = ELimitSystemType_Charge,
		Small_Pay_System = ELimitSystemType_Charge,
		LIMIT_TREASURE_CHEST = ELimitSystemType_LotteryBox,
		ELST_SPECIAL_SHOP_2 = ELimitSystemType_LotteryBox,
		JEWELRY_BOX = ELimitSystemType_LotteryBox,
		ELST_SLOT_SYS = ELimitSystemType_Slot,
		ELimitSysdt_TurnPrize = ELimitSystemType_Slot,
		ELST_SCENE_INSTANCE = ELimitSystemType_Dungeon,
		ELST_PET_ISLAND = ELimitSystemType_DungeonLottery,
		ELST_General = ELimitSystemType_GeneralSystem,
		ELST_General496 = ELimitSystemType_GeneralSystem,
		ELST_SYS_GENERAL = ELimitSystemType_GeneralSystem,
		ELST_PRACTICED_SYSTEM = ELimitSystemType_Practiced,
		ELST_BACKFLOW = ELimitSystemType_Practiced,
		TEAM = ELimitSystemType_Team,
		MATCH_PVE = ELimitSystemType_Team,
		ELST_TeamMatch = ELimitSystemType_Team,
		/// <summary>
		/// Fourteen names share 72 with ELimitSystemType_Welfare, ELST_SORTITION_SHOP among them.
		/// ELST_SORTITION_SYS further down is 93 (Sortition), so the two sortition names are
		/// different values.
		/// </summary>
		EMBEDDED_ACTIVITY_WELFARE = ELimitSystemType_Welfare,
		ELSTYPE_WELFARE = ELimitSystemType_Welfare,
		ELST_WELFARE = ELimitSystemType_Welfare,
		ELS_WELFARESYS = ELimitSystemType_Welfare,
		ELST_ACTIVITY_WELFARE = ELimitSystemType_Welfare,
		TYPE_SHARE_WELFARE = ELimitSystemType_Welfare,
		ESYS_ACTIVITY_MIX = ELimitSystemType_Welfare,
		ELST_SORTITION_SHOP = ELimitSystemType_Welfare,
		ELST_TimeLimitDiscount = ELimitSystemType_Welfare,
		ELST_DAILY_DISCOUNT_NUM = ELimitSystemType_Welfare,
		Sale7Day = ELimitSystemType_Welfare,
		EST_CHANNEL_FRIEND = ELimitSystemType_Welfare,
		Recharge_System = ELimitSystemType_Welfare,
		ELMT_OACTIVE = ELimitSystemType_Welfare,
		TIME_BOUND = ELimitSystemType_TimeLimitedGodCard,
		GameMiniInSys = ELimitSystemType_SceneGame,
		LS_SPEC_WEAPON = ELimitSystemType_SpecialWeapon,
		ELST_PLAYER_ARTIFACT = ELimitSystemType_SpecialWeapon,
		ELST_ARTIFACT_OPEN = ELimitSystemType_SpecialWeapon,
		ELimitSystemType_Fortune = ELimitSystemType_FortuneCat,
		LUCKY_CAT = ELimitSystemType_FortuneCat,
		INDIANA = ELimitSystemType_Snatch,
		ELST_IndianaSys = ELimitSystemType_Snatch,
		ELST_CARNIVAL = ELimitSystemType_Carnival,
		LimitCarnival = ELimitSystemType_Carnival,
		ELST_TRAVEL_IN_CHINA = ELimitSystemType_TravelChina,
		ELS_TravelInChina = ELimitSystemType_TravelChina,
		/// <summary>
		/// The six pet names all equal ELimitSystemType_Pet, 84.
		/// </summary>
		PET_SYSTEM = ELimitSystemType_Pet,
		ELST_PET = ELimitSystemType_Pet,
		ELST_PET_SYS = ELimitSystemType_Pet,
		LIMITSYS_PLAYER_PET = ELimitSystemType_Pet,
		ChangePetSys = ELimitSystemType_Pet,
		XIANSHENGSYS = ELimitSystemType_Pet,
		EOS_EQUIP_SMELT = ELimitSystemType_RuneExplode,
		EOS_RUN_CHANGE = ELimitSystemType_RuneStrengthen,
		EOS_RUN_RESET = ELimitSystemType_RuneRecast,
		FARM = ELimitSystemType_Farm,
		ELST_FARM = ELimitSystemType_Farm,
		ELMT_SysFarm = ELimitSystemType_Farm,
		/// <summary>
		/// The five equipment names all equal ELimitSystemType_Equip, 89, ELS_LIMIT_17 included.
		/// </summary>
		EQUIP = ELimitSystemType_Equip,
		ELS_LIMIT_17 = ELimitSystemType_Equip,
		ELST_ENHANCEMENT = ELimitSystemType_Equip,
		ELST_EQUIP_INTENSIFY = ELimitSystemType_Equip,
		ELST_EQUIP_UPGRATE = ELimitSystemType_Equip,
		ELST_GOLD_SOUL_SYS = ELimitSystemType_FamilyDonate,
		ELST_FAMILY_BOON = ELimitSystemType_FamilyDonate,
		WISHING_TREE = ELimitSystemType_WishTree,
		ELST_WishTree = ELimitSystemType_WishTree,
		ELST_ACTIVITY_FISHING = ELimitSystemType_Fishing,
		ELST_FISHING_POND = ELimitSystemType_Fishing,
		ELST_SORTITION_SYS = ELimitSystemType_Sortition,
		/// <summary>
		/// ELIMITSYSTEM_FAMILYQT_GO is 94 (BuyPlayerPoint). The other three FAMILYQT names take the
		/// PVP modes 35 to 37.
		/// </summary>
		ELIMITSYSTEM_FAMILYQT_GO = ELimitSystemType_BuyPlayerPoint,
		ELST_BuyPower = ELimitSystemType_BuyPlayerPoint,
		CONQUER_ISLAND = ELimitSystemType_Conquer,
		ELST_CONQUEST = ELimitSystemType_Conquer,
		ELST_CoferSys = ELimitSystemType_Conquer,
		SOUTH_SYSTEM = ELimitSystemType_FamilySouth,
		ELST_FAMILY_BASE = ELimitSystemType_FamilySouth, // PubMethod gates it by the south's open level and sends it to the south war
		/// <summary>
		/// PLAYER_INFO is 101 and LIMITSYS_PLAYER is 103, the values of the appended members they
		/// name, so both lie above ELimitSystemType_Max.
		/// </summary>
		PLAYER_INFO = ELST_PLAYER_INFO,
		LIMITSYS_PLAYER = ELIMITSYSTEM_CARD_INFO
	}

	public enum ELobbyForm
	{
		ELobbyForm_Normal,
		ELobbyForm_WeiXin,
		ELobbyForm_QQ
	}

	/// <summary>
	/// ELoginDataType_PlatID is 0 and ELoginDataType_DeviceID is 24, so ELoginDataType_Count, 25,
	/// equals the number of fields. A new field placed before Count keeps that true.
	/// </summary>
	public enum ELoginDataType
	{
		ELoginDataType_PlatID,
		ELoginDataType_AppID,
		ELoginDataType_AppKey,
		ELoginDataType_AppFrom,
		ELoginDataType_LoginFrom,
		ELoginDataType_OpenID,
		ELoginDataType_OpenKey,
		ELoginDataType_AccessToken,
		ELoginDataType_UserIP,
		ELoginDataType_Extend2,
		ELoginDataType_ClientVersion,
		ELoginDataType_SysSoftware,
		ELoginDataType_SysHardware,
		ELoginDataType_TelecomOper,
		ELoginDataType_Network,
		ELoginDataType_ScreenWidth,
		ELoginDataType_ScreenHeight,
		ELoginDataType_Density,
		ELoginDataType_RegChannel,
		ELoginDataType_GetChannel,
		ELoginDataType_CpuHardware,
		ELoginDataType_MemoryInfo,
		ELoginDataType_OpenGLRender,
		ELoginDataType_OpenGLVersion,
		ELoginDataType_DeviceID,
		ELoginDataType_Count,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		ELDT_UIN = ELoginDataType_PlatID,
		/// <summary>
		/// ELDT_UIN is 0, ELDT_PLATFORM_TYPE 4, ELDT_PLATFORM_ID 5, ELDT_PLATFORM_TOKEN 7,
		/// ELDT_PHONE_NO 9 and ELDT_CONNECT_TYPE 14. OpenKey (6) and the other fields have only
		/// their ELoginDataType name.
		/// </summary>
		ELDT_PLATFORM_TYPE = ELoginDataType_LoginFrom,
		ELDT_PLATFORM_ID = ELoginDataType_OpenID,
		ELDT_PLATFORM_TOKEN = ELoginDataType_AccessToken,
		ELDT_PHONE_NO = ELoginDataType_Extend2,
		ELDT_CONNECT_TYPE = ELoginDataType_Network
	}

	public enum ELoginForm
	{
		ELoginForm_None,
		ELoginForm_Weixin,
		ELoginForm_QQ,
		ELoginForm_WTLogin,
		ELoginForm_QQHall,
		ELoginForm_Guest
	}

	public enum ELotteryCardType
	{
		ELotteryCardType_None,
		ELotteryCardType_Coin,
		ELotteryCardType_Money,
		ELotteryCardType_Activity,
		ELotteryCardType_Max
	}

	/// <summary>
	/// Clash is 0, MinePlunderPlace 1 and EMineAreaType_Max 2, the number of areas. Each area gets
	/// two second names below.
	/// </summary>
	public enum EMineAreaType
	{
		EMineAreaType_Clash,
		MinePlunderPlace,
		EMineAreaType_Max,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		EMAT_Fighting = EMineAreaType_Clash,
		MAT_HotArea = EMineAreaType_Clash,
		EMAT_Mining = MinePlunderPlace,
		MAT_PrivateArea = MinePlunderPlace
	}

	public enum EMinePlayerStatus
	{
		EMinePlayerStatus_None,
		EMinePlayerStatus_Mining,
		EMinePlayerStatus_Done,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		EMPS_Nothing = EMinePlayerStatus_None,
		/// <summary>
		/// Two name sets cover the three statuses: the EMPS and ServerMineState names both map to
		/// 0, 1 and 2.
		/// </summary>
		ServerMineState_free = EMinePlayerStatus_None,
		EMPS_Mining = EMinePlayerStatus_Mining,
		ServerMineState_mining = EMinePlayerStatus_Mining,
		EMPS_MiningOver = EMinePlayerStatus_Done,
		ServerMineState_finish = EMinePlayerStatus_Done
	}

	public enum EMineralType
	{
		EMineralType_None,
		EMineralType_Mushroom,
		EMineralType_Crystal,
		EMineralType_SkillStone,
		EMineralType_RuneStone,
		EMineralType_Max,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		EMineralType_Null = EMineralType_None,
		/// <summary>
		/// EMT_Mushroom and EMT_Iron are both 1, and EMT_Gold and EMT_Diamond both 2. SkillStone
		/// (3) and RuneStone (4) have no second name.
		/// </summary>
		EMT_Mushroom = EMineralType_Mushroom,
		EMT_Iron = EMineralType_Mushroom,
		EMT_Gold = EMineralType_Crystal,
		EMT_Diamond = EMineralType_Crystal
	}

	public enum EMonsterType
	{
		EMonsterType_Normal,
		EMonsterType_Elite,
		EMonsterType_Hero,
		EMonsterType_Leader,
		EMonsterType_Boss
	}

	public enum EPetArrtibuteType
	{
		EPetArrtibuteType_None,
		EPetArrtibuteType_Fire,
		EPetArrtibuteType_Wind,
		EPetArrtibuteType_Water,
		EPetArrtibuteType_Magic,
		EPetArrtibuteType_Max
	}

	public enum EPetSlot
	{
		EPetSlot_1,
		EPetSlot_2,
		EPetSlot_3,
		/// <summary>
		/// EPetSlot_Max is 3, the number of slots. EPetSlot_0 below equals EPetSlot_1, so both
		/// names mean the first slot, 0.
		/// </summary>
		EPetSlot_Max,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		EPetSlot_0 = EPetSlot_1
	}

	/// <summary>
	/// Numbering starts at 1, so Defense is 1 and Heal is 5. A default or zero-filled EPetType is
	/// 0, which names no member, and Enum.IsDefined returns false for it.
	/// </summary>
	public enum EPetType
	{
		EPetType_Defense = 1,
		EPetType_Physical,
		EPetType_Magic,
		EPetType_Seal,
		EPetType_Heal
	}

	public enum EPlayerProfession
	{
		EPlayerProfession_None,
		EPlayerProfession_1,
		EPlayerProfession_2,
		EPlayerProfession_3,
		EPlayerProfession_4,
		EPlayerProfession_5,
		/// <summary>
		/// EPlayerProfession_Max is 6, one past EPlayerProfession_5. The four names appended below
		/// run from 7 to 10, above Max.
		/// </summary>
		EPlayerProfession_Max,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		JiaXu,
		/// <summary>
		/// JiaXu (7) and LvBu (8) are also names in ESkillActType, where they are 3 and 0. Casting
		/// EPlayerProfession.LvBu to ESkillActType gives 8, which names no member there, while
		/// Enum.Parse of "LvBu" into ESkillActType gives 0.
		/// </summary>
		LvBu,
		MAIN_WAR,
		MAIN_MAGIC,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		Player_Boy01 = EPlayerProfession_1,
		/// <summary>
		/// These second names cover only 1 to 4, with EPP_Role2 a third name for 2.
		/// EPlayerProfession_5 has no second name.
		/// </summary>
		Player_Girl01 = EPlayerProfession_2,
		Player_Boy02 = EPlayerProfession_3,
		Player_Girl02 = EPlayerProfession_4,
		EPP_Role2 = EPlayerProfession_2,
		LuoHan = EPlayerProfession_1,
		KongQue = EPlayerProfession_2,
		XiaoQiao = EPlayerProfession_3,
		DiaoChan = EPlayerProfession_4
	}

	public enum EPropOpType
	{
		EPropOpType_Diff,
		EPropOpType_Per,
		EPropOpType_BaseDiff,
		EPropOpType_BasePer
	}

	public enum EPvpDropType
	{
		EPvpDropType_HuLao_Fight,
		EPvpDropType_HuLao_Fb,
		EPvpDropType_HuLao_Finish,
		EPvpDropType_KaoShang_Meat,
		EPvpDropType_KaoShang_Fight,
		EPvpDropType_KaoShang_Fb,
		EPvpDropType_KaoShang_Finish,
		EPvpDropType_DianFeng_Fight,
		EPvpDropType_DianFeng_Fb,
		EPvpDropType_DianFeng_Finish,
		EPvpDropType_CampWin
	}

	public enum EPvpFightType
	{
		EPvpFightType_Init,
		EPvpFightType_AnimationWating1,
		EPvpFightType_AnimationWating2,
		EPvpFightType_Pick,
		EPvpFightType_InPick1,
		EPvpFightType_InPickAll,
		EPvpFightType_PReady,
		EPvpFightType_PReadyAll,
		EPvpFightType_WaitRival1,
		EPvpFightType_WaitRival2,
		EPvpFightType_AllReady,
		EPvpFightType_Fight,
		EPvpFightType_WaitClose
	}

	public enum EPvpRecordType
	{
		EPvpRecordType_Win,
		EPvpRecordType_Lose,
		EPvpRecordType_Meat,
		EPvpRecordType_SerialWin,
		EPvpRecordType_ShutDownSerial,
		EPvpRecordType_HuLao_FirstBlood,
		EPvpRecordType_HuLao_Finish,
		EPvpRecordType_KaoShang_FirstBlood,
		EPvpRecordType_KaoShang_Finish,
		EPvpRecordType_DianFeng_FirstBlood,
		EPvpRecordType_DianFeng_Finish
	}

	public enum EPvpType
	{
		EPvpType_None,
		EPvpType_HuLao,
		EPvpType_KaoShang,
		EPvpType_DianFeng,
		EPvpType_MatchPvp,
		EPvpType_Arena
	}

	/// <summary>
	/// The values after NewNormal are set to 4 and 8, so all five are 0 or a single bit (0, 1, 2,
	/// 4, 8). Several can be combined into one mask and tested with bitwise AND. The type has no
	/// Flags attribute, so ToString on a combined value such as 5 prints the number.
	/// </summary>
	public enum EQQVipFlag
	{
		EQQVipFlag_None,
		EQQVipFlag_Normal,
		EQQVipFlag_NewNormal,
		EQQVipFlag_Supper = 4,
		EQQVipFlag_NewSupper = 8
	}

	/// <summary>
	/// Numbering starts at 1, so zero names no level. Each colour's base member is followed by its
	/// numbered steps: White 1, Green 2 to 3, Blue 4 to 6, Purple 7 to 11, Gold 12 to 16, Red 17 to
	/// 23, and EQualityLevel_Max 24. Numeric order is therefore colour first, then step.
	/// </summary>
	public enum EQualityLevel
	{
		EQualityLevel_White = 1,
		EQualityLevel_Green,
		EQualityLevel_Green1,
		EQualityLevel_Blue,
		EQualityLevel_Blue1,
		EQualityLevel_Blue2,
		EQualityLevel_Purple,
		EQualityLevel_Purple1,
		EQualityLevel_Purple2,
		EQualityLevel_Purple3,
		EQualityLevel_Purple4,
		EQualityLevel_Gold,
		EQualityLevel_Gold1,
		EQualityLevel_Gold2,
		EQualityLevel_Gold3,
		EQualityLevel_Gold4,
		EQualityLevel_Red,
		EQualityLevel_Red1,
		EQualityLevel_Red2,
		EQualityLevel_Red3,
		EQualityLevel_Red4,
		EQualityLevel_Red5,
		EQualityLevel_Red6,
		EQualityLevel_Max
	}

	public enum EQualityType
	{
		EQualityType_None,
		EQualityType_Lower,
		EQualityType_High,
		EQualityType_Max
	}

	public enum EQuestType
	{
		EQuestType_Trunk,
		EQuestType_Daily,
		EQuestType_Achievement,
		EQuestType_Branch
	}

	public enum ERechargeItemTips
	{
		ERechargeItemTips_None,
		ERechargeItemTips_Recommend,
		ERechargeItemTips_HotSale,
		ERechargeItemTips_Max
	}

	/// <summary>
	/// ERewardType_Invalid is -1, so the next member, Money, is 0: Coin is 1, Item 4, Card 9,
	/// PetSoul 36 and ERewardType_Max 37. A default or zero-filled ERewardType is therefore Money,
	/// not Invalid.
	/// </summary>
	public enum ERewardType
	{
		ERewardType_Invalid = -1,
		ERewardType_Money,
		ERewardType_Coin,
		ERewardType_Soul,
		ERewardType_Credit,
		ERewardType_Item,
		ERewardType_PlayerExp,
		ERewardType_PlayPoint,
		ERewardType_CardExp,
		ERewardType_Rune,
		ERewardType_Card,
		ERewardType_RiskCoin,
		ERewardType_PvpCoin,
		ERewardType_ActPoint,
		ERewardType_CardToFrag,
		ERewardType_Wing,
		ERewardType_Fashion,
		ERewardType_AppearanceCoin,
		ERewardType_MineFood,
		ERewardType_GoldKey,
		ERewardType_SilverKey,
		ERewardType_FamilyCoin,
		ERewardType_FamilyContr,
		ERewardType_Stone,
		ERewardType_SmartName,
		ERewardType_DungeonCoin,
		ERewardType_Lottery1Ticket,
		ERewardType_Lottery10Ticket,
		ERewardType_Pet,
		ERewardType_PetToMonsterSoul,
		ERewardType_ExpSkill,
		ERewardType_FarmNormalSeed,
		ERewardType_FarmAdvanceSeed,
		ERewardType_FamilyPrayCoin,
		ERewardType_InspectCoin,
		ERewardType_InspectSeniorCoin,
		ERewardType_BackflowCredit,
		ERewardType_PetSoul,
		ERewardType_Max,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		RET_title,
		/// <summary>
		/// RET_title is 38, and the list adds one per line up to RET_Money at 47. RET_Money is thus
		/// a different value from ERewardType_Money (0) and from its second names such as Diamond.
		/// </summary>
		ROBOT_EQUIP,
		RW_TYPE_MEDAL,
		ERT_ROGUE_POINT,
		REWARD_TYPE_LOTTERY_ITEM,
		ERewardType_Fashion_Forge,
		ERewardType_Fashion_Resonance,
		ERewardType_Wing_Forge,
		ERewardType_Wing_Resonance,
		RET_Money,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		REWARD_TYPE_NONE = ERewardType_Invalid,
		ERT_INVALID = ERewardType_Invalid,
		/// <summary>
		/// Diamond, REWARD_TYPE_GOLD and REWARD_STAR are 0, with ERewardType_Money. GOLDMONEY and
		/// REWARD_GOLD are 1, with ERewardType_Coin.
		/// </summary>
		Diamond = ERewardType_Money,
		REWARD_TYPE_GOLD = ERewardType_Money,
		REWARD_STAR = ERewardType_Money,
		GOLDMONEY = ERewardType_Coin,
		REWARD_GOLD = ERewardType_Coin,
		ERT_SOUL = ERewardType_Soul,
		Pvp_Credit = ERewardType_Credit,
		ERT_PVP_HONOR = ERewardType_Credit,
		/// <summary>
		/// The seven names from ERT_Item to ERT_ACTOR are all 4. ERT_Item and ERT_ITEM differ only
		/// in case, so Enum.Parse with ignoreCase may match either, but both give 4.
		/// </summary>
		ERT_Item = ERewardType_Item,
		ERT_ITEM = ERewardType_Item,
		ERW_user_item = ERewardType_Item,
		REWARD_TYPE_ITEM = ERewardType_Item,
		REWARD_ITEM = ERewardType_Item,
		ERT_GOODS = ERewardType_Item,
		ERT_ACTOR = ERewardType_Item,
		ERT_PlayerExp = ERewardType_PlayerExp,
		REWARD_TYPE_PLAYER_POINT = ERewardType_PlayPoint,
		/// <summary>
		/// The six card names are 9. The three fragment names below are 13 (CardToFrag), a separate
		/// value.
		/// </summary>
		ERT_Card = ERewardType_Card,
		ERT_CARD = ERewardType_Card,
		ERW_card = ERewardType_Card,
		REWARD_TYPE_CARD = ERewardType_Card,
		REWARD_TYPE__CARD = ERewardType_Card,
		RW_TYPE_CARD = ERewardType_Card,
		ERT_ExpeditionCoin = ERewardType_RiskCoin,
		RET_PVP_COIN = ERewardType_PvpCoin,
		ERT_ActivityPoint = ERewardType_ActPoint,
		CardDebris = ERewardType_CardToFrag,
		ERT_CARDITEM_DEBRIS = ERewardType_CardToFrag,
		ERT_FRAGMENT = ERewardType_CardToFrag,
		RET_wing = ERewardType_Wing,
		ERewardType_Wings = ERewardType_Wing,
		RET_fashion = ERewardType_Fashion,
		ERT_appeareace_ticket_ = ERewardType_AppearanceCoin,
		REWARD_TYPE_ITEM_GOLD_KEY = ERewardType_GoldKey,
		REWARD_TYPE_ITEM_TSILVER_KEY = ERewardType_SilverKey,
		ERT_FAMILY_RESOURCE = ERewardType_FamilyCoin,
		ERT_FamilyContrib = ERewardType_FamilyContr,
		ERT_DUNGEON_LOTTERY_COIN = ERewardType_DungeonCoin,
		ERT_PET = ERewardType_Pet,
		REWARD_TYPE_PET = ERewardType_Pet,
		REWARD_TYPE__PET = ERewardType_Pet,
		ROBOT_PET = ERewardType_Pet,
		ERT_FamilyPrayGoldMoney = ERewardType_FamilyPrayCoin,
		ERT_BackFlowCredit = ERewardType_BackflowCredit,
		ERT_PetSoul = ERewardType_PetSoul,
		/// <summary>
		/// These last five reuse values already named above: Rune 8, Wing 14, and the three
		/// template names 0, 1 and 4.
		/// </summary>
		REWARD_TYPE_EQUIP_RUNE = ERewardType_Rune,
		REWARD_TYPE_WINGS = ERewardType_Wing,
		ITEM_REWARD_TEMPLATE_GOLD = ERewardType_Money,
		ITEM_REWARD_TEMPLATE_COIN = ERewardType_Coin,
		ITEM_REWARD_TEMPLATE_ITEM = ERewardType_Item
	}

	public enum ERunePropType
	{
		ERunePropType_Main,
		ERunePropType_Prefix,
		ERunePropType_Append,
		ERunePropType_Max
	}

	public enum ERuneQuality
	{
		ERuneQuality_White,
		ERuneQuality_Green,
		ERuneQuality_Blue,
		ERuneQuality_Purple,
		ERuneQuality_Gold,
		/// <summary>
		/// ERuneQuality_Max is 5, and RQ_MAX, MaxCount and ERQ_BUTT below are 5 too. RQ_RED,
		/// appended after Max, is 6, so red lies above every one of them.
		/// </summary>
		ERuneQuality_Max,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		RQ_RED,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		ERQ_BEGIN = ERuneQuality_White,
		RQ_WRITE = ERuneQuality_White,
		RQ_BLUE = ERuneQuality_Blue,
		RQ_PURPLE = ERuneQuality_Purple,
		RQ_GOLD = ERuneQuality_Gold,
		ERQ_Epic = ERuneQuality_Purple,
		RQ_MAX = ERuneQuality_Max,
		MaxCount = ERuneQuality_Max,
		ERQ_BUTT = ERuneQuality_Max
	}

	public enum ERuneSlot
	{
		ERuneSlot_1,
		ERuneSlot_2,
		ERuneSlot_3,
		ERuneSlot_4,
		ERuneSlot_5,
		ERuneSlot_6,
		/// <summary>
		/// ERuneSlot_Max is 6, the number of slots. RUNE_NULL after it is 7, past Max. RUNE_1 to
		/// RUNE_6 are 0 to 5, so RUNE_n equals n minus 1, and ERS_Core and Pos1 are 0 as well.
		/// </summary>
		ERuneSlot_Max,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		RUNE_NULL,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		ERS_Core = ERuneSlot_1,
		Pos1 = ERuneSlot_1,
		RUNE_1 = ERuneSlot_1,
		RUNE_2 = ERuneSlot_2,
		RUNE_3 = ERuneSlot_3,
		RUNE_4 = ERuneSlot_4,
		RUNE_5 = ERuneSlot_5,
		RUNE_6 = ERuneSlot_6,
		ERS_Num = ERuneSlot_Max,
		ERS_SIZE = ERuneSlot_Max,
		MaxCount = ERuneSlot_Max,
		RS_LENGTH = ERuneSlot_Max
	}

	public enum ESceneType
	{
		ESceneType_Normal,
		ESceneType_Hard,
		ESceneType_Test,
		ESceneType_Show,
		ESceneType_Activity,
		ESceneType_Stone,
		ESceneType_GeneralStore,
		ESceneType_FriendActivity,
		ESceneType_SkillActivity,
		ESceneType_GeneralStory,
		ESceneType_HardGeneralStory,
		ESceneType_FamilyRobber,
		ESceneType_Dungeon,
		/// <summary>
		/// ESceneType_PVE restarts numbering at 100, so Challege is 101, NodePVP 110 and
		/// ESceneType_Max 111. The first block ends at Dungeon, 12, which leaves 13 to 99 free.
		/// </summary>
		ESceneType_PVE = 100,
		ESceneType_Challege,
		ESceneType_Mine,
		ESceneType_Expedition,
		ESceneType_FamilyGodBless,
		ESceneType_Conquer,
		ESceneType_South,
		ESceneType_PVP,
		ESceneType_MatchPvp,
		ESceneType_ApplyPvp,
		ESceneType_NodePVP,
		ESceneType_Max,
		/// <summary>
		/// Scene types that 003_Msdk names and no member above stands for: numbered in the free range
		/// after ESceneType_Dungeon, so they stay below ESceneType_PVE and the PVP types that 003
		/// compares ranges against (a scene below ESceneType_PVP reads the PVE target).
		/// </summary>
		ESceneTye_NONE = ESceneType_Dungeon + 1,
		ESCENE_ARENANPC,
		ESCENE_ARENA_ELITENPC,
		ESCENA_BARBARIAN,
		ESCENE_EUDEMONKING,
		ESCENE_BOSSCOME,
		ESCENE_ACTIBATTLE,
		ESCENA_RUNE,
		ESCENA_RUNE_ELITE,
		ESC_TD,
		SCENE_PRACTICE,
		SCENE_TYPE_CON_LADDER,
		SCENE_TYPE_CON_WORLD_LADDER,
		SCENE_TYPE_CON_EVENT,
		ST_D5v5,
		ST_COIN,
		ST_TIMELIMITED,
		ST_TREASUREHUNTACT,
		ST_MARKETACT,
		ST_PETROLEUM_RAID,
		Main,
		Battle,
		BACK_LOBBY,
		SCENE_TYPE_ACTIVITY,
		/// <summary>
		/// ESceneTye_NONE is 13 and each line adds one, so SCENE_TYPE_PLAYER_SYSTEM is 37. A new
		/// entry goes right after it and takes 38. Since C# accepts two members with one value
		/// without complaint, more than 62 new entries would reach 100 and silently equal
		/// ESceneType_PVE.
		/// </summary>
		SCENE_TYPE_PLAYER_SYSTEM,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		ESCENE_NORMALFIELD = ESceneType_Normal,
		SCENE_2D = ESceneType_Normal,
		ElitMap = ESceneType_Hard,
		ESCENE_NEWBIE = ESceneType_Show,
		/// <summary>
		/// ESCENA_ACTIVITY is 4 (Activity), while ESCENE_ACTIVITY below is 9 (GeneralStory). The
		/// two names differ by one letter and hold different values.
		/// </summary>
		ESCENA_ACTIVITY = ESceneType_Activity,
		Mystery = ESceneType_Activity,
		secret_area = ESceneType_SkillActivity,
		ST_ACTIVITYSTORY = ESceneType_SkillActivity,
		ESCENE_ACTIVITY = ESceneType_GeneralStory,
		SCENE_HOT = ESceneType_GeneralStory,
		SCENE_TYPE_CON_HEROFIELD = ESceneType_GeneralStory,
		SCENE_EXPLOIT = ESceneType_HardGeneralStory,
		ESCENE_ROBBER = ESceneType_FamilyRobber,
		ESceneType_Rob = ESceneType_FamilyRobber,
		FamilyRobberScene = ESceneType_FamilyRobber,
		SCENE_TYPE_PVE = ESceneType_PVE,
		ESCENE_ARENA = ESceneType_Challege,
		SCENE_TYPE_CON_ARENA = ESceneType_Challege,
		ST_OUTSIDE_LORD_DUEL = ESceneType_Challege,
		ESCENE_MINE = ESceneType_Mine,
		ESCENE_CONQUER = ESceneType_Conquer,
		ESCENE_ARENASOUTH = ESceneType_South,
		/// <summary>
		/// ESCENE_PVP and the four names after it are all 107. ESCENE_MULTPVP is 108.
		/// </summary>
		ESCENE_PVP = ESceneType_PVP,
		ESC_PVPSTART = ESceneType_PVP,
		ESCENE_TEAMPVP = ESceneType_PVP,
		ESCENE_BLACK = ESceneType_PVP,
		SCENE_PVP = ESceneType_PVP,
		ESCENE_MULTPVP = ESceneType_MatchPvp,
		ST_Max = ESceneType_Max,
		/// <summary>
		/// ESC_NULL and SCENE_NULLTYPE are 13, like ESceneTye_NONE, not 0. A default or zero-filled
		/// ESceneType is ESceneType_Normal.
		/// </summary>
		ESC_NULL = ESceneTye_NONE,
		SCENE_NULLTYPE = ESceneTye_NONE,
		/// <summary>
		/// These reach into the appended block: SCENE_TYPE_CON_LEGION_WAR is 19,
		/// SCENE_TYPE_CON_YTASK 22 and SCENE_TYPE_CON_PRACTISE 23.
		/// </summary>
		SCENE_TYPE_CON_LEGION_WAR = ESCENE_ACTIBATTLE,
		SCENE_TYPE_CON_YTASK = ESC_TD,
		SCENE_TYPE_CON_PRACTISE = SCENE_PRACTICE
	}

	public enum ESellType
	{
		ESellType_None,
		ESellType_Artware
	}

	public enum EServerBattleType
	{
		EServerBattleType_None,
		EServerBattleType_Conquer,
		EServerBattleType_South,
		EServerBattleType_Max
	}

	public enum EServerState
	{
		Close,
		Recommend,
		Normal,
		Busy,
		Full,
		Maintenance
	}

	public enum ESexType
	{
		ESexType_None,
		ESexType_Male,
		ESexType_Female,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		Man = ESexType_Male,
		Woman = ESexType_Female
	}

	public enum EShopItemMarkType
	{
		EShopItemMarkType_begin,
		EShopItemMarkType_hot
	}

	/// <summary>
	/// The underlying type is byte, so each value takes one byte when stored or marshaled. An
	/// unchecked cast from a wider int keeps only the low 8 bits.
	/// </summary>
	public enum EShopItemType : byte
	{
		EShopItemType_Equipment,
		EShopItemType_Prop,
		EShopItemType_CardFragment,
		EShopItemType_OtherFragment,
		EShopItemType_Rune,
		EShopItemType_PetFragment
	}

	public enum EShopType : byte
	{
		EShopType_Common,
		EShopType_Mystic,
		EShopType_Money,
		EShopType_Challege,
		EShopType_Expedition,
		EShopType_Pvp,
		EShopType_Family,
		EShopType_TreasureSys,
		EShopType_Backflow,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		SHOP_TYPE_INVALID,
		/// <summary>
		/// SHOP_TYPE_INVALID is 9, one past Backflow, and the names after it run from 10 to 13,
		/// well inside the byte range.
		/// </summary>
		EST_Main,
		EST_Fashion,
		EST_BaZi_Discount,
		ST_ENCHASE_SECRETLY_SHOP,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		EST_NormalShop = EShopType_Common,
		ES_Shop_Normal = EShopType_Common,
		EST_SpecialShop = EShopType_Mystic,
		MysteryVip = EShopType_Mystic,
		SHOP_TYPE_MYSTERY = EShopType_Mystic,
		EST_WanderingMerchant = EShopType_Money,
		MysteryUnion = EShopType_Money,
		/// <summary>
		/// SHOP_TYPE_HONOR is 2 (Money), while EST_HonorShop below is 3 (Challege), so the two
		/// honor names are different values.
		/// </summary>
		SHOP_TYPE_HONOR = EShopType_Money,
		EST_HonorShop = EShopType_Challege,
		EST_WarmeritsShop = EShopType_Expedition,
		ES_Shop_Copy = EShopType_Expedition,
		EST_MeritsShop = EShopType_Pvp,
		ES_Shop_PVP = EShopType_Pvp,
		EST_FamilyShop = EShopType_Family,
		ES_Shop_Family_Contribut = EShopType_Family,
		EST_Explore_ShopSecret = EShopType_TreasureSys,
		SHOP_SOURCECAVE = EShopType_Backflow,
		/// <summary>
		/// EST_None equals EShopType_Common, 0, so a shop typed as none and the common shop are the
		/// same value, and so is a default EShopType.
		/// </summary>
		EST_None = EShopType_Common
	}

	/// <summary>
	/// ESkillActType_None is set to -1, which makes Physical 0, Magic 1, Female 2 and Man 3. A
	/// default or zero-filled value is therefore Physical, not None.
	/// </summary>
	public enum ESkillActType
	{
		ESkillActType_None = -1,
		ESkillActType_Physical,
		ESkillActType_Magic,
		ESkillActType_Female,
		ESkillActType_Man,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		Undefine = ESkillActType_None,
		LvBu = ESkillActType_Physical,
		KongChengJi = ESkillActType_Magic,
		NvMeng = ESkillActType_Female,
		JiaXu = ESkillActType_Man
	}

	/// <summary>
	/// Numbering starts at 1: Damage is 1, Rate 2 and Round 3. Zero names no member.
	/// </summary>
	public enum ESkillParamType
	{
		ESkillParamType_Damage = 1,
		ESkillParamType_Rate,
		ESkillParamType_Round
	}

	public enum ESkillResult
	{
		ESkillResult_NORMAL,
		ESkillResult_MISSING,
		ESkillResult_CRITICAL,
		ESkillResult_IMMUNE,
		ESkillResult_BLOCK,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		ESKILL_RESULT_CRITICAL = ESkillResult_CRITICAL,
		ESR_DAMAGE_CRIT = ESkillResult_CRITICAL
	}

	public enum ESkillSlot
	{
		ESkillSlot_1,
		ESkillSlot_2,
		ESkillSlot_3,
		ESkillSlot_4,
		ESkillSlot_Max,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		PassiveSlot = ESkillSlot_3,
		ESS_NORMALATTACK2 = ESkillSlot_3,
		ESS_PASSIVESKILL = ESkillSlot_3,
		AngerSlot = ESkillSlot_4,
		ESS_NORMALATTACK3 = ESkillSlot_4,
		/// <summary>
		/// SummonSlot and SkillSlots equal ESkillSlot_Max (4), one past the last slot, 3.
		/// PassiveSlot and ESS_NORMALATTACK2 are 2, and AngerSlot and ESS_NORMALATTACK3 are 3.
		/// </summary>
		SummonSlot = ESkillSlot_Max,
		SkillSlots = ESkillSlot_Max
	}

	public enum ETargetType
	{
		ETargetType_Unit,
		ETargetType_Self,
		ETargetType_Enemy,
		ETargetType_Friend,
		ETargetType_FriendNoSelf,
		ETargetType_Loc,
		ETargetType_SelfLoc,
		ETargetType_RandUnit,
		ETargetType_Targets,
		ETargetType_AITarget
	}

	public enum ETimeLimitDiscountType
	{
		ETimeLimitDiscountType_BuyCoin,
		ETimeLimitDiscountType_BuyPlayPoint,
		ETimeLimitDiscountType_CostPlayerPoint,
		ETimeLimitDiscountType_OpenChestL,
		ETimeLimitDiscountType_OpenChestH,
		ETimeLimitDiscountType_LotteryL,
		ETimeLimitDiscountType_LotteryH,
		ETimeLimitDiscountType_SkillLevelUp,
		ETimeLimitDiscountType_RuneStrengthen,
		ETimeLimitDiscountType_RefineAppearace,
		ETimeLimitDiscountType_ChallengeBuyTime,
		ETimeLimitDiscountType_HardFieldBuyTime,
		ETimeLimitDiscountType_DyeingFashionL,
		ETimeLimitDiscountType_DyeingFashionH,
		/// <summary>
		/// The eight RefreshShop members run from 14 to 21 in the same order as EShopType_Common
		/// through EShopType_TreasureSys, so each equals 14 plus that shop's value.
		/// EShopType_Backflow (8) would map to 22, which is ETimeLimitDiscountType_Max.
		/// </summary>
		ETimeLimitDiscountType_RefreshShop_Common,
		ETimeLimitDiscountType_RefreshShop_Mystic,
		ETimeLimitDiscountType_RefreshShop_Money,
		ETimeLimitDiscountType_RefreshShop_Challege,
		ETimeLimitDiscountType_RefreshShop_Expedition,
		ETimeLimitDiscountType_RefreshShop_Pvp,
		ETimeLimitDiscountType_RefreshShop_Family,
		ETimeLimitDiscountType_RefreshShop_TreasureSys,
		ETimeLimitDiscountType_Max,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		ETimesLimitDiscountMoneytoCoin = ETimeLimitDiscountType_BuyCoin,
		/// <summary>
		/// ETimeLimitDiscountPower and PhyPwrPurchase are both 1. ChallengeBuyTime (10) and the two
		/// Lottery members (5, 6) have no second name.
		/// </summary>
		ETimeLimitDiscountPower = ETimeLimitDiscountType_BuyPlayPoint,
		PhyPwrPurchase = ETimeLimitDiscountType_BuyPlayPoint,
		BattleEndConsumeElectricDiscount = ETimeLimitDiscountType_CostPlayerPoint,
		TLDT_TREASURE_HUNTER_SILVER_DISCOUNT = ETimeLimitDiscountType_OpenChestL,
		TLDT_TREASURE_HUNTER_GOLD_DISCOUNT = ETimeLimitDiscountType_OpenChestH,
		Time_Limit_Discount_Skill = ETimeLimitDiscountType_SkillLevelUp,
		RUNE_UP_DISCOUNT = ETimeLimitDiscountType_RuneStrengthen,
		ReSetFieldTimesDiscount = ETimeLimitDiscountType_HardFieldBuyTime,
		ActiveShopSaleNormalShop = ETimeLimitDiscountType_RefreshShop_Common,
		ActiveShopSaleSpecialShop = ETimeLimitDiscountType_RefreshShop_Mystic,
		ActiveShopSaleWanderingMerchant = ETimeLimitDiscountType_RefreshShop_Money,
		ActiveShopSaleHonorShop = ETimeLimitDiscountType_RefreshShop_Challege,
		ActiveShopSaleWarmeritsShop = ETimeLimitDiscountType_RefreshShop_Expedition,
		ActiveShopSaleMeritsShop = ETimeLimitDiscountType_RefreshShop_Pvp,
		ActiveShopSaleFamilyShop = ETimeLimitDiscountType_RefreshShop_Family,
		ActiveShopSaleExploreSecretShop = ETimeLimitDiscountType_RefreshShop_TreasureSys,
		FreeColor = ETimeLimitDiscountType_DyeingFashionL
	}

	public enum ETravelChinaItemsType
	{
		ETravelChinaType_None,
		ETravelChinaType_IncreaseItem,
		ETravelChinaType_ReduceItem,
		ETravelChinaType_Max,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		ETCIT_Normal = ETravelChinaType_None,
		ETCIT_Lucky = ETravelChinaType_IncreaseItem,
		TCIT_REWARD = ETravelChinaType_IncreaseItem,
		ETCIT_Trap = ETravelChinaType_ReduceItem
	}

	public enum ETreasureChestKeyType
	{
		ETreasureChestKeyType_None,
		ETreasureChestKeyType_GoldKey,
		ETreasureChestKeyType_SilverKey,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		KEY_TYPE_GOLD = ETreasureChestKeyType_GoldKey,
		KEY_TYPE_SILVER = ETreasureChestKeyType_SilverKey
	}

	public enum EVipFuncType
	{
		/// <summary>
		/// The 27 members run from 0 to 26 with no Max or Count member, so MatchPvpExReward, 26, is
		/// the highest value.
		/// </summary>
		EVipFuncType_MopTicNum,
		EVipFuncType_BuyPointTime,
		EVipFuncType_BuyCoinTime,
		EVipFuncType_MultiMop,
		EVipFuncType_RobEsTime,
		EVipFuncType_DivnationTime,
		EVipFuncType_FriendNum,
		EVipFuncType_HardTime,
		EVipFuncType_ChallengeTicNum,
		EVipFuncType_RChallengeCd,
		EVipFuncType_MisShop,
		EVipFuncType_MonShop,
		EVipFuncType_ExpeditionTime,
		EVipFuncType_ExtraExpReward,
		EVipFuncType_MineTime,
		EVipFuncType_HuLaoRebornTime,
		EVipFuncType_SkillPointMax,
		EVipFuncType_BuyMineFoodTime,
		EVipFuncType_MineProductFactor,
		EVipFuncType_FamilyDonateCoinTime,
		EVipFuncType_FamilyDonateDiamondTime,
		EVipFuncType_GeneralTime,
		EVipFuncType_MopExpedition,
		EVipFuncType_ChallegeFailReputation,
		EVipFuncType_FamilyDonateExtremeTime,
		EVipFuncType_TravelChina,
		EVipFuncType_MatchPvpExReward,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		DONATE_MONEY = EVipFuncType_FamilyDonateCoinTime,
		/// <summary>
		/// DONATE_MONEY and VFT_DONATE_COUNT are 19 and DONATE_DIAMOND is 20.
		/// FamilyDonateExtremeTime (24) has no second name.
		/// </summary>
		VFT_DONATE_COUNT = EVipFuncType_FamilyDonateCoinTime,
		DONATE_DIAMOND = EVipFuncType_FamilyDonateDiamondTime
	}

	/// <summary>
	/// EVipLevel_n equals n, from EVipLevel_None at 0 to EVipLevel_15 at 15, and EVipLevel_Max is
	/// 16.
	/// </summary>
	public enum EVipLevel
	{
		EVipLevel_None,
		EVipLevel_1,
		EVipLevel_2,
		EVipLevel_3,
		EVipLevel_4,
		EVipLevel_5,
		EVipLevel_6,
		EVipLevel_7,
		EVipLevel_8,
		EVipLevel_9,
		EVipLevel_10,
		EVipLevel_11,
		EVipLevel_12,
		EVipLevel_13,
		EVipLevel_14,
		EVipLevel_15,
		EVipLevel_Max
	}

	public enum EWarSoulAttriType
	{
		EWarSoulAttriType_None,
		EWarSoulAttriType_StarUp,
		EWarSoulAttriType_Strengthen,
		EWarSoulAttriType_Awaken,
		EWarSoulAttriType_StarAwaken,
		EWarSoulAttriType_StrengthenAwaken,
		EWarSoulAttriType_StarUpBreak,
		EWarSoulAttriType_StrengthenBreak,
		EWarSoulAttriType_StrengthenResonance,
		EWarSoulAttriType_StarUpResonance,
		/// <summary>
		/// EWarSoulAttriType_Max is 10. ALLATTRI_RESONANCE, appended after it, is 11, and
		/// WSDAT_SUB_TOTAL below names that same 11.
		/// </summary>
		EWarSoulAttriType_Max,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		ALLATTRI_RESONANCE,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		UP_STAR = EWarSoulAttriType_StarUp,
		Star = EWarSoulAttriType_StarUp,
		SAT_TYPE_STAR = EWarSoulAttriType_StarUp,
		STRENGTHEN = EWarSoulAttriType_Strengthen,
		Strengthen = EWarSoulAttriType_Strengthen,
		SAT_TYPE_POWER = EWarSoulAttriType_Strengthen,
		WSDAT_SOUL_STRENGTHEN = EWarSoulAttriType_Strengthen,
		AWAKEN = EWarSoulAttriType_Awaken,
		Awaken = EWarSoulAttriType_Awaken,
		SAT_AWAKEN = EWarSoulAttriType_Awaken,
		WSDAT_SOUL_AWAKEN = EWarSoulAttriType_Awaken,
		UP_STAR_BREAK = EWarSoulAttriType_StarUpBreak,
		SAT_BREAK_STAR = EWarSoulAttriType_StarUpBreak,
		STRENGTHEN_BREAK = EWarSoulAttriType_StrengthenBreak,
		SAT_BREAK_POWER = EWarSoulAttriType_StrengthenBreak,
		STRENGTHEN_RESONANCE = EWarSoulAttriType_StrengthenResonance,
		WSDAT_SUB_STRENGTHEN = EWarSoulAttriType_StrengthenResonance,
		UPSTAR_RESONANCE = EWarSoulAttriType_StarUpResonance,
		/// <summary>
		/// WSDAT_SOUL_STAR is 1 (StarUp), the fourth name for that value. StarAwaken (4) and
		/// StrengthenAwaken (5) have none.
		/// </summary>
		WSDAT_SOUL_STAR = EWarSoulAttriType_StarUp,
		WSDAT_SUB_TOTAL = ALLATTRI_RESONANCE
	}

	public enum EWeaponMsgResult
	{
		/// <summary>
		/// Success takes 0 by position, and each failure is set to a negative number: -1 coin, -2
		/// money, -3 item. A zero-filled value is Success.
		/// </summary>
		EWeaponMsgResult_Success,
		EWeaponMsgResult_LackCoin = -1,
		EWeaponMsgResult_LackMoney = -2,
		EWeaponMsgResult_LackItem = -3
	}

	public enum EWeaponUpgrade
	{
		EWeaponUpgrade_Quality,
		EWeaponUpgrade_Talent,
		EWeaponUpgrade_Reset,
		EWeaponUpgrade_Visible
	}

	public enum EWeatherSkill
	{
		EWeatherSkill_Dark,
		EWeatherSkill_Rain,
		EWeatherSkill_Moonlight,
		EWeatherSkill_Sand,
		EWeatherSkill_Lightning,
		EWeatherSkill_Sunny,
		EWeatherSkill_Default
	}

	public enum EWingsCostType
	{
		EWingsCostType_None,
		EWingsCostType_Coin,
		EWingsCostType_Money,
		EWingsCostType_Max
	}

	public enum EWingsState
	{
		EWingsState_None,
		EWingsState_Own,
		EWingsState_On,
		EWingsState_active
	}

	public enum EWorkState
	{
		EWorkState_Idle,
		EWorkState_Load,
		EWorkState_Running,
		EWorkState_Reconnect,
		EWorkState_Close
	}

	/// <summary>
	/// Byte-backed. E_ACEET_NONE, appended after Gifted, is 7, while E_ACEET_NO_ERROR is 0, so the
	/// two "none" names are different values.
	/// </summary>
	public enum E_ActivateCodeExchangeErrorType : byte
	{
		E_ActivateCodeError_None,
		E_ActivateCodeError_WrongCode,
		E_ActivateCodeError_Expire,
		E_ActivateCodeError_Used,
		E_ActivateCodeError_SysError,
		E_ActivateCodeError_BagFull,
		E_ActivateCodeError_Gifted,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		E_ACEET_NONE,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		E_ACEET_NO_ERROR = E_ActivateCodeError_None,
		E_ACEET_INVALID = E_ActivateCodeError_WrongCode,
		E_ACEET_EXPIRED = E_ActivateCodeError_Expire,
		E_ACEET_USED = E_ActivateCodeError_Used,
		E_ACEET_SYSTEM = E_ActivateCodeError_SysError,
		E_ACEET_BAG_FULL = E_ActivateCodeError_BagFull,
		E_ACEET_REWARD_USED = E_ActivateCodeError_Gifted
	}

	public enum E_ActivityStat
	{
		enum_closed,
		enum_running,
		enum_expire
	}

	public enum EquipmentState
	{
		StateError,
		CanEquip,
		Equiped,
		UnEquiped,
		CanFuse,
		NoEquip,
		NoNeedEquip,
		/// <summary>
		/// MaxState is 7. The ten values appended after it run from CHECK_PATH at 8 to
		/// EQUIPMENT_UNEQUIPED_PROTECT at 17, all above MaxState.
		/// </summary>
		MaxState,
		/// <summary>
		/// Values 003_Msdk names that no member above stands for, numbered after the last one.
		/// </summary>
		CHECK_PATH,
		CONDITION_FAIL,
		ALREADY_LEVEL_FAIL,
		CAN_NOT_EQUIP,
		EQUIPED_CAN_FUSE,
		EQUIPMENT_EQUIPED_FOR_OTHER_CARD,
		EQUIPMENT_EQUIPED_STATE_COANGE_CARD,
		EQUIPMENT_MAX_LEVEL,
		EQUIPMENT_NO_SELECT,
		EQUIPMENT_UNEQUIPED_PROTECT,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		INVALID = StateError,
		/// <summary>
		/// INVALID, NONE and AddItem are 0 with StateError, so a default or zero-filled
		/// EquipmentState reads as an error state.
		/// </summary>
		NONE = StateError,
		AddItem = StateError,
		CAN_EQUIP = CanEquip,
		ES_CANEQUIP = CanEquip,
		EQUIPMENT_CANEQUIP = CanEquip,
		EQUIPED = Equiped,
		ALREADY_EQUIPED = Equiped,
		Wear = Equiped,
		/// <summary>
		/// EQUIPMENT_CANHOLD is 2 (Equiped) and EQUIPMENT_CANGET is 4 (CanFuse), not CanEquip (1).
		/// </summary>
		EQUIPMENT_CANHOLD = Equiped,
		CAN_FUSE = CanFuse,
		EQUIPMENT_CANGET = CanFuse,
		NO_ITEM = NoEquip
	}

	/// <summary>
	/// Byte-backed. NoFamily is 0, which a default value takes, and the ranks run from RankLeader
	/// at 1 to RankBase at 5.
	/// </summary>
	public enum FamilyMemberLevel : byte
	{
		NoFamily,
		RankLeader,
		RankAssist,
		RankElder,
		RankElite,
		RankBase
	}

	public enum NameActiveType
	{
		NameActiveType_NoActive,
		NameActiveType_Active,
		NameActiveType_Equip,
		NameActiveType_EquipHide,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		NameType_deactive = NameActiveType_NoActive,
		NameType_active = NameActiveType_Active
	}

	public enum NameType
	{
		NameType_Begin,
		NameType_ArmyGroup
	}

	public enum Personal_Class
	{
		/// <summary>
		/// Numbering starts at 1, so normal is 1, challenge AI 2 and miner AI 3, and zero names no
		/// member.
		/// </summary>
		personal_normal = 1,
		personal_challegeAI,
		personal_minerAI
	}

	/// <summary>
	/// All 15 fields are int, so the marshaled layout is 15 consecutive 4-byte values with no
	/// padding, 60 bytes, and Pack = 4 changes nothing here.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
	public struct SExpeditionBox
	{
		public int m_nPassID;

		public int m_nMinLv;

		public int m_nMaxLv;

		/// <summary>
		/// The five free-drop fields and the five cost-drop fields are separate ints rather than
		/// arrays, so they sit inline at offsets 12 to 51.
		/// </summary>
		public int m_nFreeDrop1;

		public int m_nFreeDrop2;

		public int m_nFreeDrop3;

		public int m_nFreeDrop4;

		public int m_nFreeDrop5;

		public int m_nCostDrop1;

		public int m_nCostDrop2;

		public int m_nCostDrop3;

		public int m_nCostDrop4;

		public int m_nCostDrop5;

		public int m_nCoin;

		public int m_nNum;
	}

	/// <summary>
	/// Nine ints with no padding: 36 bytes, with m_nPassID at offset 0.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
	public struct SExpeditionDrop
	{
		public int m_nPassID;

		public int m_nDrop1;

		public int m_nDrop2;

		public int m_nDrop3;

		public int m_nDrop4;

		public int m_nCost1;

		public int m_nCost2;

		public int m_nCost3;

		public int m_nCost4;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
	public struct SExpeditionInfo
	{
		/// <summary>
		/// The long takes offsets 0 to 7. The fifteen ints after it run from 8 to 67, since each
		/// int is already 4-aligned.
		/// </summary>
		public long db_player_id_;

		public int scene_node_id_;

		public int player_level_;

		public int player_vip_level_;

		public int headIcon_id_;

		public int frameIcon_id_;

		public int display_card_sid_;

		public int fight_ability_;

		public int pro_id_;

		public int wing_id_;

		public int fashion_id_;

		public int hair_id_;

		public int hair_color_;

		public int body_id_;

		public int body_color_;

		public int weapon_level_;

		/// <summary>
		/// By default, a string field marshals as a pointer, so the offsets of the two strings and
		/// of the two bytes after them depend on the platform's pointer size.
		/// </summary>
		public string unionName_;

		public string playerName_;

		public byte reward_state_;

		public byte win_flag_;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
	public struct SExpeditionSkill
	{
		/// <summary>
		/// The four ints take offsets 0 to 15. The six strings after them marshal by default as
		/// pointers, so the native size depends on pointer size.
		/// </summary>
		public int m_nID;

		public int m_nType;

		public int m_nSkill;

		public int m_nValueType;

		public string m_pskillName;

		public string m_pskillDesc;

		public string m_pskillIcon;

		public string m_pskillNameIcon;

		public string m_pbgName;

		public string m_pskillValue;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
	public struct SPrayLotsRankAward
	{
		public int m_RankBgn;

		public int m_RankEnd;

		/// <summary>
		/// With Pack = 4, the next int must sit on a 4-byte boundary, so this byte at offset 8 is
		/// followed by 3 padding bytes. m_RewardID lands at 12, m_RewardCount at 16, and the struct
		/// takes 20 bytes.
		/// </summary>
		public byte m_RewardType;

		public int m_RewardID;

		public int m_RewardCount;
	}

	/// <summary>
	/// It carries no StructLayout attribute, so it gets the C# default for structs: sequential
	/// layout with default packing.
	/// </summary>
	public struct SPrayLotsRankInfo
	{
		public int m_RankIdx;

		public string m_PlayerName;

		public int m_RankValue;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct SSceneNode
	{
		/// <summary>
		/// The marshaled offsets are is_root_ 0 followed by 3 padding bytes, node_id_ 4, force_id_
		/// 8 followed by 2 padding bytes, field_sid_ 12, and adjoins_ 16 to 31, for 32 bytes in
		/// all.
		/// </summary>
		public byte is_root_;

		public int node_id_;

		public short force_id_;

		public int field_sid_;

		/// <summary>
		/// ByValArray with SizeConst 16 stores the array inline as 16 bytes, not as a pointer, and
		/// unmarshaling produces a 16-element array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] adjoins_;
	}

	public enum SnatchBugType
	{
		/// <summary>
		/// Each value is set explicitly, 1 and 10, rather than numbered 0 and 1 by position.
		/// </summary>
		buy_1 = 1,
		buy_10 = 10,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		SBT_Once = buy_1,
		SBT_Ten = buy_10
	}

	public enum SnatchFuncType
	{
		/// <summary>
		/// fun_roulette is 0, and the five extra_award members are 1 to 5, which the SFT names
		/// below repeat in order.
		/// </summary>
		fun_roulette,
		extra_award_5s,
		extra_award_20s,
		extra_award_50s,
		extra_award_100s,
		extra_award_200s,
		/// <summary>
		/// The names 003_Msdk reads these values under, each the member that means the same.
		/// </summary>
		SFT_NORMAL = fun_roulette,
		SFT_1 = extra_award_5s,
		SFT_2 = extra_award_20s,
		SFT_3 = extra_award_50s,
		SFT_4 = extra_award_100s,
		SFT_5 = extra_award_200s
	}

	/// <summary>
	/// Three ints with no StructLayout attribute, so the C# default of sequential layout applies:
	/// 12 bytes.
	/// </summary>
	public struct fieldInfo
	{
		public int field_type_;

		public int open_flag_;

		public int mulitiple_flag_;
	}

	/// <summary>
	/// Any method taking an int and returning bool can be assigned. If several are combined with
	/// +=, invoking the delegate returns only the last one's result.
	/// </summary>
	public delegate bool getAddTimesActivityStatedelegate(int feild_type);
}
