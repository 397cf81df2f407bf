// GameClient's nested enums and its log output delegate, as the code that uses them names them.
public abstract partial class GameClient
{
	public enum ActivityType
	{
		fortunegift,
		consumegift
	}

	public delegate void ClientOutputFun(string text, int level);

	public enum EAchievement
	{
		EAchievement_Level,
		EAchievement_Prestige_Rank,
		EAchievement_Artifact_Rank
	}

	public enum EBillBoardType
	{
		EBillBoardType_DropRank,
		EBillBoardType_Family,
		EBillBoardType_Fashion,
		EBillBoardType_Rune,
		EBillBoardType_SouthFamily,
		EBillBoardType_SouthMember,
		EBillBoardType_Wing,
		EBBT_COMBA_ATTR,
		EBBT_CHARACTER,
		EBBT_ACTIVITY_STAR,
		EBBT_TEAM_ZHANLI,
		EBBT_FASHION,
		EBBT_WING,
		EBBT_FUWEN,
		EBBT_FAMILY_FIGHT,
		EBBT_SOUTH_MEMBER,
		EBBT_SOUTH_FAMILY,
		EBBT_PVE_CHALLEGE,
		BT_SOUTH,
		BILLBOARD_TYPE_CHALLENGE,
		BILLBOARD_TYPE_ABILITY,
		BILLBOARD_TYPE_STAR,
		BILLBOARD_TYPE_FIGHT,
		BILLBOARD_TYPE_RUNES,
		BILLBOARD_TYPE_WINGS,
		BILLBOARD_TYPE_FASHION,
		BILLBOARD_TYPE_FAMILY,
		BILLBOARD_TYPE_SOUTH_FAMILY,
		BILLBOARD_TYPE_SOUTH_MENBER,
		BILLBOARD_TYPE_PVP,
		BILLBOARD_TYPE_COUNT,
		EBT_WealthLevel
	}

	public enum EClientMode
	{
		EClientMode_OfflineDirect,
		EClientMode_Online,
		EFULL_SERVER,
		ENONE,
		CLIENT_MIX,
		MULTI,
		ECM_SERVER
	}

	public enum ECostType
	{
		COST_COIN,
		DIAMOND,
		PET,
		COST_POINT,
		COINS,
		MONEY,
		Item,
		ECT_YUANBAO,
		COST_EQUIPBREAKSTONE,
		COST_SOUL,
		CT_PlayerPoint,
		ECT_COIN,
		ECOST_CASH,
		CostDiamond,
		ECT_ITEM,
		BACKFLOWSHOP_MONEY,
		MONEY_GOLD,
		MONEY_DIAMOND,
		ECT_RMB,
		ECT_WINE,
		ECT_GOLD,
		ECT_Ticket,
		ECT_Item,
		ECT_Coin,
		Gold,
		Coin,
		CT_DIAMOND,
		COST_DIAMOND,
		PAY_EVENT_TYPE_ACTIVE_CARD,
		COST_MONEY,
		CTP_COIN,
		ECostType_DIAMOND,
		ECostType_COIN,
		CONSUME_MONEY,
		CONSUME_COIN,
		ECostType_CardGold,
		ECT_MONEY,
		ECT_REDMARKET,
		COST_CREDIT,
		CT_DIAMONDS,
		CT_INSUFFICIENT_GOLD,
		CT_HONOR,
		CT_WARMERITS,
		CT_BATTLEPOINTS,
		CT_COST_CORPS,
		CT_COST_PROBE,
		CT_HIGHELITE_SOUL,
		Diamond,
		Pvpcredit,
		ExpeditionCoin,
		Pvpcoin,
		ContributMoney,
		TreasureCoin,
		BackFlowCredit,
		PetSoul,
		COST_TYPE_MONEY,
		ECONSUME_TYPE_SILVER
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

	public enum EEquipIndex
	{
		EEquipIndex_1,
		EEquipIndex_MAX,
		HeadSlot,
		BodySlot,
		ShoeSlot,
		JewelrySlot,
		WeaponSlot,
		ClothesSlot,
		MAX_PET_EQUIP_INDEX,
		EII_Equip1,
		EII_Equip2,
		EII_Equip3,
		EII_Equip4,
		EII_Equip5,
		EII_Equip6,
		EQUIP_1,
		EQUIP_2,
		EQUIP_3,
		EQUIP_4,
		EQUIP_5,
		RING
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

	public enum ENetClientCloseReason
	{
		CloseReason_IOExcept,
		CloseReason_LocalErr,
		CloseReason_PongOver,
		CloseReason_SendMsg,
		CloseReason_SvrClose
	}

	public enum EQuestCounter
	{
		EQuestCounter_Achievement
	}

	public enum EQuestState
	{
		EQuestState_Processing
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

	public enum EUnitStatus
	{
		USTATUS_IDLE
	}

	public enum GameUnitState
	{
		GUS_Removed
	}
}
