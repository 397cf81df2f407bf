using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public abstract partial class GameClient
{
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class AIExData
	{
		public byte level_;
	}

	public class ActData
	{
		public int act_id;
		public long begin_time;
		public long end_time;
		public bool open_flag;
		public long remain_time;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class ActiveOpenAtCell
	{

	}

	public enum ActivityType
	{
		fortunegift,
		consumegift
	}

	public class AddTimesData
	{
		public Dictionary<int, fieldInfo> field_types = new Dictionary<int, fieldInfo>();
		public bool open_flag;
		public int act_id;
		public long begin_time;
		public long end_time;
		public long lave_time;
	}

	public class BagCard
	{

	}

	public class BillBoardData
	{

	}

	public class BillboardData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class BuffStateData
	{

	}

	public class BuyCoinReward
	{
		public int crit_rate_;
		public int money_cost_;
		public int true_coin_reward_;
	}

	public static class C
	{
		public const int PACKET_MAX_SIZE = 1;
	}

	public class CLoyalField
	{
		public string famale;
		public List<LoyalReward> items = new List<LoyalReward>();
		public int m_nStage;
		public string male;
	}

	public class CTravelChinaData
	{
		public int buy_consume_;
		public int buy_consume_type_;
		public int buy_times_;
		public int current_dice_;
		public int current_index_;
		public int current_index_npc_;
		public int current_round_;
		public int max_buy_times_;
		public int max_travel_times_;
		public int reward_round_;
		public int total_round_;
		public int travel_times_;
	}

	public class CarnivalGlobalInfo
	{
		public int Global_reward_flag;
	}

	public class ChatInfoData
	{

	}

	public delegate void ClientOutputFun(string text, int level);

	public class CommerceActivityManager
	{
		private GameClient game_client_;

		public void resetActMgr(GameClient game_client)
		{
			game_client_ = game_client;
		}

		/// <summary>
		/// The state of every commerce activity: a uint32 count, then one entry per activity as
		/// singleActivityOperate reads it.
		/// </summary>
		public void synActivityStat(StreamBuffer stream, GameClient game_client)
		{
			uint count = stream.ReadUInt32();
			for (uint i = 0; i < count; ++i)
			{
				singleActivityOperate(stream, game_client);
			}
		}

		/// <summary>
		/// One activity: int32 id, int32 type, int32 state, int64 end time, a uint32 count and that many
		/// units of three int32s (guid, progress, state). Gift activities go to their handler; others are
		/// read and left.
		/// </summary>
		public void singleActivityOperate(StreamBuffer stream, GameClient game_client)
		{
			int activity_id = stream.ReadInt32();
			int activity_type = stream.ReadInt32();
			int act_stat = stream.ReadInt32();
			long end_time = stream.ReadInt64();
			uint count = stream.ReadUInt32();
			List<FortuneGiftUnitStat> fortune_units = new List<FortuneGiftUnitStat>();
			List<ConsumeGiftUnitStat> consume_units = new List<ConsumeGiftUnitStat>();
			for (uint i = 0; i < count; ++i)
			{
				FortuneGiftUnitStat unit = new FortuneGiftUnitStat();
				unit.guid_ = stream.ReadInt32();
				unit.progress_ = stream.ReadInt32();
				unit.stat_ = stream.ReadInt32();
				fortune_units.Add(unit);
				consume_units.Add(new ConsumeGiftUnitStat { guid_ = unit.guid_, progress_ = unit.progress_, stat_ = unit.stat_ });
			}
			if (activity_type == (int)ActivityType.fortunegift)
			{
				game_client.handleSynFortuneGiftStat(activity_id, activity_type, act_stat, end_time, fortune_units);
			}
			else if (activity_type == (int)ActivityType.consumegift)
			{
				game_client.handleSynConsumeGiftStat(activity_id, activity_type, act_stat, end_time, consume_units);
			}
		}
	}

	public class DamageShowData
	{
		public SDamageInfo damage_info_;
		public SRaiseSkillShow raise_skill_;
		public int stage_id_;
		public SSkillEffectShow text_show_;
	}

	public static class Data
	{
		public const int MAX_CARD_COUNT = 1;
		public const int MAX_LOG_COUNT = 1;
		public const int LIST_COUNT_MAX = 1;
		public const int SIGN_REWARD_NUM = 1;
	}

	public class DivinationReward
	{
		public int reward_item_id;
		public int reward_num;
		public int reward_type_;
	}

	public class DropPathData
	{
		public byte daily_count_;
		public int daily_count_max_;
		public string fieldName_;
		public int field_sid_;
		public string fieldicon_;
		public string sceneTitle_;
		public int scene_data_id_;
		public int scene_node_id_;
		public ESceneType scene_type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Boss
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Info
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Monster
	{
		public int field_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Stats
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Warrior
	{

	}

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
		EGameLogLevel_ERR,
		EGameLogLevel_Error,
		EGameLogLevel_FATAL,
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

	public class Equip
	{
		public int exp_;
		public int id_;
		public byte level_;
		public int level_full_;
		public byte star_;
		public int star_full_;
		public List<SAttriPair> attrs_ = new List<SAttriPair>();
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyActiveOrder
	{

	}

	public class FamilyInviteDef
	{
		public SFamilyPlayer_Pack inviter_;
		public SFamily_FamilyInfo_Pack family_;

		public FamilyInviteDef(SFamilyPlayer_Pack inviter, SFamily_FamilyInfo_Pack family)
		{
			inviter_ = inviter;
			family_ = family;
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyPrayCell
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyPray_Active
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyProcess
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyTableCell
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Family_PlayerActiveSet
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FarmData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FarmDataInfo
	{

	}

	public class FieldReward : SFieldReward
	{
		public List<SCardExpReward> card_exp_ = new List<SCardExpReward>();
		public List<PlayerReward> ex_other_rewards_ = new List<PlayerReward>();
		public List<PlayerReward> other_reward_ = new List<PlayerReward>();
	}

	public class FontuneCatInfo
	{
		public bool bActivityOpen;
		public long beginTime;
		public int current_lotter_index;
		public long endTime;
		public Dictionary<int, FortuneCatItem> lotter_cost_dic = new Dictionary<int, FortuneCatItem>();
		public List<int> record_lotter_list = new List<int>();
		public long currentTime;
		public int limitType;
	}

	public class FortuneCatItem
	{
		public int cost_diamond;
		public int fortune_index;
		public int max_diamond;
		public int min_diamond;
		public int vip_level;
	}

	public class FriendSystem
	{
		public List<SPlayerFriendInfo> friend_recommends_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> friend_requests_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> friends_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> qq_friends_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> recent_contacts_ = new List<SPlayerFriendInfo>();
		public bool search_flag_;
		public Dictionary<string, SPlayerFriendInfo> searched_players_ = new Dictionary<string, SPlayerFriendInfo>();
	}

	public enum GameUnitState
	{
		GUS_Removed
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class General
	{
		public int m_usGeneral;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class GeneralGift
	{
		public int m_nGeneral;
		public int m_nGift;
		public int m_nIcon;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class GeneralStory
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public IntPtr[] story_list_;
	}

	public class GeneralSystem
	{
		public List<General> m_sGenerals = new List<General>();
	}

	public class GodCardOneScoreRewardDetialInfo
	{
		public List<string> name_list_ = new List<string>();
		public List<PlayerReward> rewards_ = new List<PlayerReward>();
	}

	public class GroupPurchaseRecord
	{
		public int purchase_times;
		public int total_purchase_times;
		public int original_price;
		public int purchase_num;
		public int purchase_price;
	}

	public class HoildayActInfo
	{
		public int act_id_;
		public long act_over_time_;
		public bool act_state_;
		public int total_weight_;
	}

	public class HoildayDeTialInfo
	{
		public List<int> cur_act_index_ = new List<int>();
	}

	public class HomeLandWishTreeInfo
	{
		public long fresh_daily_time;
		public int home_cur_wish_count;
		public int home_max_count;
		public int home_wish_lev;
		public int home_wish_stat;
		public long home_wish_time;
		public long m_player_id;
		public Dictionary<long, long> player_id_to_time_map = new Dictionary<long, long>();
		public int player_wish_count;
		public long player_wish_time;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class HomeLandWishTreeLog
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class IDIPForbiddenSystem
	{

	}

	public class ItemData
	{
		public string dropDesc_;
		public string itemAtlas_;
		public string itemDesc_;
		public string itemIcon_;
		public string itemIcon_left_;
		public string itemName_;
		public string itemOtherDesc_;
		public List<SEquipEffectData> item_effects_ = new List<SEquipEffectData>();
		public List<SItemMaterialData> materials_ = new List<SItemMaterialData>();
		public SItemData sitem_data_;
		public List<SItemData> synth_equip_ = new List<SItemData>();
		public string showBoxTipsDesc_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class KTeamInfo_Pack
	{
		public string leaderName_;
		public long leader_id_;
		public int scene_id_;
		public int id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class KTeamPartner_Pack
	{
		public string familyName_;
		public long p_id_;
		public string playerName_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Locate_PlayerInfo_Pack
	{
		public byte body_plant_id_;
		public int com_fight_ability_;
		public int custom_body_color_;
		public int custom_hair_color_;
		public string family_name_;
		public int fashioId_;
		public byte hair_plant_id_;
		public int headIcon_id_;
		public long id_;
		public int lev_;
		public string name_;
		public byte prof_;
		public int show_appearace_;
		public byte vip_;
		public int weapon_level_;
		public int wingId_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Locate_PlayerSync
	{
		public long id_;
		public int stat_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalField
	{
		public string famale;
		public int m_nStage;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public IntPtr[] m_sReard;
		public string male;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalReward
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalTeamField
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public IntPtr[] m_sGenGift;
		public int m_nGroup;
		public int m_nTeam;
		public string teamName;
	}

	public class MallItemsData
	{

	}

	public class MopUpReward
	{
		public FieldReward last_exp_reward_;
		public int new_level_;
		public int old_level_;
		public List<FieldReward> other_reward_ = new List<FieldReward>();
		public float old_play_point_;
		public float new_play_point_;
	}

	public class OnedayWelfareInfo
	{
		public int current_value;
		public int target_type;
		public int task_status;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class PersonCardDetail
	{

	}

	public class PlayerData
	{

	}

	public class PlayerGodCardActTopItem
	{
		public long db_player_id_;
		public string name_;
		public int score_;
		public long time;
		public int top_;
	}

	public class PlayerListData
	{

	}

	public class PlayerQuest
	{
		public Dictionary<int, QuestCounter> counters_ = new Dictionary<int, QuestCounter>();
		public SQuestData quest_data_;
		public int quest_state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class PlayerReward
	{
		public float reward_count_;
		public int reward_id_;
		public byte reward_type_;
	}

	public class PlayerSkillInfo
	{

	}

	public class QQAwardGroup
	{
		public List<PlayerReward> m_award_list = new List<PlayerReward>();
		public string new_title;
		public string privilege_des;
		public string privilege_title;
	}

	public class QuestCounter
	{
		public int count_;
		public int count_max_;
	}

	public class RetAddAchievementData
	{

	}

	public static class RuneDef
	{
		public enum ERuneProp
		{
			ERuneProp_Main,
			ERuneProp_Prefix,
			ERuneProp_Append
		}
	}

	public class SActivityDropItemsInfo
	{
		public List<PlayerReward> cost_items_ = new List<PlayerReward>();
		public int item_sid_;
		public List<PlayerReward> reward_items_ = new List<PlayerReward>();
		public int state_;
		public byte remain_counts_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityFieldAward
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityGodCardTopListReward
	{
		public string item_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityIndexItem
	{
		public string description_;
		public string title_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityItem
	{
		public string description_;
	}

	public class SActivityReward
	{
		public int cur_;
		public int item_id_;
		public int state_;
		public int total_;
	}

	public class SActorActionCmd
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SArena
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SArenaAiInfo
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAttriPair
	{
		public int attri_index_;
		public int attri_value_;
		public byte value_type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAttributeField
	{

	}

	public class SBackflowAwardInfo
	{
		public byte guid;
		public int result;
		public byte state;
	}

	public class SBackflowData
	{
		public int complete_value_;
		public string content;
		public int cur_levelDays;
		public byte guid_;
		public int is_daily_;
		public int jumpSys;
		public string mainTypeTitle;
		public byte main_type_;
		public int need_value_;
		public List<PlayerReward> rewards_ = new List<PlayerReward>();
		public string scecondTypeTitle;
		public byte second_type_;
		public int showProgress;
		public byte state_;
		public byte third_type_;
		public int coin_;
		public int exp_;
		public int showTyp;
	}

	public class SBackflowInfo
	{
		public List<int> dropRate = new List<int>();
		public double end_time;
		public int goldexplore;
		public int is_open;
		public int logout_days_;
		public int cardItem_id;
		public int cycle_days;
		public int expItem_id;
		public int level1Days;
		public int level2Days;
		public int level3Days;
		public float slotDropItemRate;
		public int slotFreeNum;
		public int slotHalfPriceNum;
		public byte slotResetTotal;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SBillBoardData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SBuffData
	{

	}

	public class SCard
	{

	}

	public class SCardBagTab
	{

	}

	public class SCardBrifeInfo
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardData
	{
		public byte attack_type_;
		public string cardIcon_;
		public string cardName_;
		public int card_sid_;
		public string ai_card_icon_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardDisplayInfo
	{
		public int card_sid_;
		public int fight_ability_;
		public byte level_;
		public byte rank_;
		public int speed_;
		public byte star_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardExpData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardExpReward
	{
		public int new_level_;
		public int old_level_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardStarData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCarnivalConfigData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCarnivalItemsData
	{
		public int mainType_;
		public int secondType_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeAwardRuleData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeEverydayReward
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeEverydayState
	{
		public byte guid_;
		public byte state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeInfo
	{
		public int body_color_;
		public long db_player_id_;
		public string declaration_text;
		public int fability_;
		public string familyName_;
		public int fashion_id_;
		public int hair_color_;
		public int head_icon_id_;
		public string playerName_;
		public int player_level_;
		public int player_pro_;
		public int player_vip_level_;
		public int sort_index_;
		public int weapon_level_;
		public int wing_id_;
		public int body_id_;
		public int challege_grade_;
		public int hair_id_;
		public byte lobbyform;
		public byte lobbytrace;
		public byte loginform;
		public int old_sort_index_;
		public byte qqvipflag;
		public string signature_text;
		public int win_count_;
		public int worship_flag;
		public long worship_number;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeLog
	{
		public long log_id_;
		public string playerName_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeMaxSortReward
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegePlayer
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChatInfo
	{
		public string content_;
		public string file_id_;
		public int file_time_;
		public int src_head_icon_;
		public long src_id_;
		public int src_level_;
		public string src_name_;
		public int src_vip_level_;
		public long time_;
		public byte chat_type_;
		public byte sub_type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChatPlayer
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChestData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCollectMasterData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCompetitiveActivityItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SConsumeGiftUnitData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SConsumeRewardData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDailyDiscountDayItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDailyDiscountDetailItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDailyVipActivityUnitData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDamageInfo
	{
		public int damage_back_;
		public int damage_sum_;
		public int stage_id_;
		public int target_id_;
		public int target_part_;
		public int damage_result_;
	}

	public class SDialogData
	{
		public string contextStr_;
		public int dialog_sid_;
	}

	public class SDropRankItem
	{
		public int cur_exchange_times_;
		public int item_sid_;
		public int remain_times_;
		public int state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDropRankItemData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDropRankRewardData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEnhancePromotion
	{
		public int id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquip
	{
		public int exp_;
		public int id_;
		public byte level_;
		public int level_full_;
		public byte star_;
		public int star_full_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] attrs_;
		/// <summary>
		/// Reads the attribute pairs up to the first zero pointer.
		/// </summary>
		public List<SAttriPair> getAttrs()
		{
			List<SAttriPair> attrs = new List<SAttriPair>();
			for (int i = 0; i < attrs_.Length && attrs_[i] != IntPtr.Zero; i++)
			{
				attrs.Add((SAttriPair)Marshal.PtrToStructure(attrs_[i], typeof(SAttriPair)));
			}
			return attrs;
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipAwaken
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipConf
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipEffectData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipStrengthen
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipStrengthenBreak
	{

	}

	public class SEventData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamilyPlayer_Active
	{
		public int get_salary_;
		public int last_save_;
		public int salary_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamilyPlayer_Pack
	{
		public int family_id_;
		public int lev_;
		public string name_;
		public long player_id_;
		public int rank_;
		public int vip_;
		public int state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_Active
	{
		public int last_save_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)Family_Build_Def.Max)]
		public int[] build_lev_;

		public enum Family_Build_Def
		{
			enum_family_build_main,
			Max
		}

		public int GetBuildLev(Family_Build_Def build)
		{
			return build_lev_[(int)build];
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_ChestInfo
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_FamilyBase
	{
		public long guid_;
		public string leader_name_;
		public string name_;
		public int lev_;
		public int num_;
		public int icon_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_FamilyInfo_Pack
	{
		public long family_id_;
		public string family_name_;
		public int icon_;
		public string leader_name_;
		public int lev_;
		public int member_num_;
		public string notice_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_Log_Pack
	{
		public string param1_;
		public string param2_;
		public long save_time_;
		public int template_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_RobberInfo
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFarmBuffer
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFarmConfig
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFashionBaseInfo
	{
		public byte b_gem_;
		public short body_plant_id_;
		public int custom_body_color_;
		public int custom_hair_color_;
		public byte equip_index_;
		public long expire_time_;
		public int guid_;
		public short hair_plant_id_;
		public int id_;
		public byte source_;
		public byte state_;
		public int war_soul_add_value_;
		public int war_soul_effect_id_;
		public byte war_soul_order_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFashionData
	{
		public float buffer_scale_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFateData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFieldReward
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] m_card_exp_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public IntPtr[] m_ex_other_reward_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public IntPtr[] m_other_reward_;
		public long old_money_;
		public long new_money_;
		public long old_coin_;
		public long new_coin_;
		public int old_risk_coin_;
		public int new_risk_coin_;
		public float player_inc_exp_;
		public float card_inc_exp_;
		public float old_play_point_;
		public float new_play_point_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightFieldArmysData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightFieldData
	{
		public int add_times_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] armys_hint_;
		public int daily_count_max_;
		public string fieldName_;
		public int field_id_;
		public int field_type_;
		public string icon_;
		public int is_primary_;
		public int multiple_;
		public int scene_data_id_;
		public int scene_node_id_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public IntPtr[] teams_hint_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightRankConfig
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightRankData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightRankState
	{
		public int score_;
		public byte state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFortuneGift_Reward
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFriendGiftData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFuwenStrengthenData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFuwenSuitData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGameCard
	{
		public float card_exp_;
		public byte card_level_;
		public byte card_official_rank_;
		public int card_sid_;
		public byte card_star_level_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] pequips_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public IntPtr[] pskills_;
		public int default_skill_id_;
	}

	public class SGamePet
	{
		public string petName_;
		public byte pet_awaken_rank_;
		public float pet_exp_;
		public byte pet_level_;
		public int pet_pid_;
		public int pet_sid_;
		public byte pet_star_level_;
	}

	public class SGamePlayer
	{
		public int player_id_;
		public string playerName_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGameUnit
	{
		public int card_sid_;
		public int unit_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGatherCardState
	{
		public int card_id_;
		public int state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGatherItemTable
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGeneralStory
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] story_data_;
		public string method_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGeneralStoryData
	{
		public string level_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGodCardOneScoreRewardItem
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] activity_rewards_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] item_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGroupPurchaseConfigInfo
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SHolidayCarnivalConfigData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SHolidayCarnivalItemsData
	{
		public int mainType_;
		public int secondType_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SInt64Obj
	{
		public long m_data;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SIntObj
	{
		public int m_data;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SItemData
	{
		public string dropDesc_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] drop_path_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] equip_effect_;
		public string itemAtlas_;
		public string itemDesc_;
		public string itemIcon_;
		public string itemIcon_left_;
		public string itemName_;
		public string itemOtherDesc_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] materials_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ushort[] synth_equip_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public byte[] drop_sys_;
		public byte item_effect_;
		public int item_effect_param2_;
		public ushort item_sid_;
		public string showBoxTipsDesc_;
	}

	public class SItemExchange
	{
		public List<PlayerReward> cost_items = new List<PlayerReward>();
		public long exchange_times_;
		public int item_sid_;
		public List<PlayerReward> reward_items = new List<PlayerReward>();
		public int state_;
		public int max_times_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SItemMaterialData
	{
		public int count_;
		public ushort item_sid_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SLimitSystemData
	{

	}

	public class SLotteryResultItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SMineMiner_Pack
	{
		public long begin_time_;
		public long p_id_;
		public int mineral_type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SMineRobbedLog_Pack
	{
		public long log_id_;
		public string robber_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SMonthCardItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SOfficialRankData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SOfficialRankProp
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SOfficialRankUp
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SOnlineRewardActivityItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPersonalInfo_Pack
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPetData
	{

	}

	public class SPlatformComentInfo
	{
		public string accept_button;
		public string addr_comment;
		public bool is_show;
		public string refuse_button;
		public string text_content;
		public string title_content;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerChargeTotalItems
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerExpData
	{
		public int play_point_max_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerFriendInfo
	{
		public long friend_db_id_;
		public string name_;
		public int need_refresh;
		public int level_;
	}

	public class SPlayerLoginData
	{
		public string[] values_ = new string[(int)ELoginDataType.ELoginDataType_Count];

		public string GetValueStr(ELoginDataType type)
		{
			return values_[(int)type] ?? string.Empty;
		}

		/// <summary>
		/// The values as one JSON object keyed by the login field names.
		/// </summary>
		public string serialData()
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			for (int i = 0; i < values_.Length; i++)
			{
				data[((ELoginDataType)i).ToString()] = GetValueStr((ELoginDataType)i);
			}
			return System.Text.Json.JsonSerializer.Serialize(data);
		}
	}

	public class SPlayerMail
	{
		public string content_;
		public string content_end_;
		public string content_head_;
		public long mail_sid_;
		public string sender_;
		public byte state_;
		public string theme_;
		public long time_;
		public long sender_id_;
		public int type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPracticedData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SProInfo
	{
		public byte pro_index_;
		public float pro_value_;
	}

	public class SQQGroupInfo
	{
		public long family_id;
		public string admin_openids;
		public long bindtime;
		public string finger_memo;
		public string group_name;
		public string group_openid;
		public string join_group_key;
		public int max_member;
		public int member_num;
		public string owner_openid;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SQuestData
	{
		public int achievement_;
		public byte achievement_id_;
		public int quest_sid_;
	}

	public class SQuestFinished
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRaiseSkillShow
	{
		public int stage_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRechargeData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRedPacketRebate
	{

	}

	public class SRedPacketRebateDayData
	{
		public int drawed_;
		public long money_saved_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRolePlatform
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRuneStarData
	{

	}

	public class SSceneActor
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSceneData
	{
		public string sceneName_;
		public string sceneTitle_;
		public int scene_data_id_;
		public int scene_type_;
	}

	public class SSceneJunctiondData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSeniorChestCostItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSeniorChestItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShareGiftRewards
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopDiscountActivityUnitData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopRefreshSubstitudeItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopRefreshedItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSignInData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSingleConsumeUnitData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillData
	{
		public int aggression_;
		public int attack_go_usec_;
		public string skillName_;
		public string skillRes_;
		public int skill_raw_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillEffectShow
	{
		public int stage_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillLevelData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillState
	{
		public int left_round_;
		public int state_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillStateData
	{
		public string attackedName_;
		public string damageName_;
		public string stateName_;
		public string stateShow_;
		public int state_sid_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillTarget
	{

	}

	public class SSlotResult
	{
		public int left_play_num_;
		public int left_reset_num;
		public int num_;
		public byte slot_reset_total;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSmartNameData
	{

	}

	public class SSoundCmd
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSouthAttack
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSpeWeaponTalentLevel
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSpurtActivityItem
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SStarImageData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SStateOperation
	{
		public int op_;
		public int state_id_;
		public int unit_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SStrObj
	{
		public string m_data;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSuggestTeam
	{

	}

	public class SSyncActionCmd
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STimeGodCardData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STimeLimitDiscount
	{

	}

	public class STimeLimitDiscountData
	{
		public Dictionary<int, int> data = new Dictionary<int, int>();
	}

	public class STimeLimitDiscountStatus
	{
		public long end_time_;
		public int open_;
		public long remain_time_;
		public List<int> subIDs_ = new List<int>();
		public long begin_time_;
	}

	public class STimeLimitGodCardInfo
	{
		public Dictionary<int, int> god_act_scores_ = new Dictionary<int, int>();
		public int open_;
		public List<PlayerGodCardActTopItem> top_list_ = new List<PlayerGodCardActTopItem>();
		public long begin_time_;
		public long end_time_;
		public int player_score_;
		public long remain_time_;
		public int server_score_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STimeLimitedLoginState
	{
		public int days_;
		public int state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STreasureChest
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SUnitSkill
	{
		public int flag_;
		public IntPtr pskill_data_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SUserPlayer
	{
		public int act_point_;
		public int advance_farm_seed_;
		public long appearace_ticket_num_;
		public byte apply_pvp_setting_;
		public int backflow_credit_;
		public double card_exp_pool_;
		public int challege_grade_;
		public int challege_left_count_;
		public int challege_old_sort_;
		public int challege_sort_;
		public int challege_sort_max_;
		public int challege_win_count_;
		public long charge_total_money_;
		public long coin_;
		public int credit_;
		public int drop_rank_sort_;
		public long dungeon_lottery_coin;
		public int expedition_node_id_;
		public int expedition_pass_times_;
		public int family_contrib_;
		public int family_pray_coin_;
		public int family_sort_;
		public int fight_by_fashion_sort_;
		public int fight_by_rune_sort_;
		public int fight_by_wing_sort_;
		public int first_charge_state_;
		public int friend_dungeon_fatige_;
		public int hard_node_id_;
		public int hard_scene_id_;
		public int hunshi_;
		public int inspect_coin_;
		public int inspect_seniorcoin_;
		public int lottery_ticket10_;
		public int lottery_ticket1_;
		public uint m_uPetSoulNum;
		public int mine_food_;
		public long money_;
		public long next_challege_time_;
		public int noraml_farm_seed_;
		public int old_ability_sort;
		public int old_pvp_sort;
		public int old_six_fight_sort;
		public int old_star_sort;
		public float play_point_;
		public int playerID_;
		public string playerName_;
		public int player_ability_sort;
		public int player_defualt_fashion_id_;
		public float player_exp_;
		public int player_fashion_id_;
		public int player_field_score_;
		public int player_fight_sort;
		public int player_image_index_;
		public int player_level_;
		public byte player_pro_id_;
		public int player_pvp_sort;
		public int player_star_level_;
		public int player_star_sort;
		public int player_vip_level_;
		public int player_wings_id_;
		public int pvp_coin_;
		public byte real_name_flag_;
		public int risk_coin_;
		public byte show_appearace_;
		public int sign_num_;
		public long sign_time_;
		public int sign_today_;
		public int sign_vip_reward_;
		public float skill_Point_num_;
		public long skill_Point_time_;
		public long soul_;
		public int south_family_sort_;
		public int south_member_sort_;
		public int trank_scene_id_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] treasure_box_;
		public int treasure_coin_;
		public int trunk_node_id_;
		public int expedition_add_hp_time_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SVipFunc
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWingBaseInfo
	{
		public byte b_gem_;
		public byte equip_index_;
		public long expire_time_;
		public int guid_;
		public int inst_id_;
		public byte source_;
		public byte state_;
		public int war_soul_add_value_;
		public int war_soul_effect_id_;
		public byte war_soul_order_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWingsData
	{
		public float buffer_scale_;
	}

	public class SceneGroupData
	{

	}

	public class ShareAGiftData
	{
		public ActData cur_act_info;
		public Dictionary<int, PlayerReward> reward_info = new Dictionary<int, PlayerReward>();
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SkillBuffData
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] m_buffSate;
	}

	public class SkillCDTimeData
	{

	}

	public class SkillData
	{

	}

	public class SkillState
	{
		public int end_round_;
		public SSkillState state_;
		public SSkillStateData state_data_;
	}

	public class SnatchAwardInfo
	{
		public int activity_state;
		public PlayerReward final_award_item;
		public int lucky_value;
		public Dictionary<SnatchFuncType, List<PlayerReward>> snatch_award_items = new Dictionary<SnatchFuncType, List<PlayerReward>>();
		public int snatch_times;
		public int activity_id;
		public long beginTime;
		public long currentTime;
		public long endTime;
		public Dictionary<SnatchFuncType, int> snatch_box_reward_states = new Dictionary<SnatchFuncType, int>();
		public Dictionary<SnatchBugType, SnatchCostItem> snatch_cost_items = new Dictionary<SnatchBugType, SnatchCostItem>();

		public SnatchAwardInfo()
		{
			// Every function type has its reward list from the start; the award message fills the lists
			// of the types it names.
			foreach (SnatchFuncType func_type in Enum.GetValues(typeof(SnatchFuncType)))
			{
				snatch_award_items[func_type] = new List<PlayerReward>();
			}
		}
	}

	public class SnatchCostItem
	{
		public ECostType cost_type;
		public float cost_num;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthAchment
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthArchData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthSecretRandom
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthTrunkData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class StealMuckData
	{

	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class TeamMatchCell
	{

	}

	public class UnitSkill
	{
		public int flag_;
		public SSkillData skill_data_;
	}

	public class VarietyStoreData
	{
		public bool open_flag;
		public long begin_time;
		public long end_time;
		public long lave_time;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class WeaponQualityItem
	{
		public IntPtr item_cost_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] attrs_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] soaring_cost_;

		public PlayerReward getItemCost()
		{
			return item_cost_ == IntPtr.Zero ? null : (PlayerReward)Marshal.PtrToStructure(item_cost_, typeof(PlayerReward));
		}

		public List<SAttriPair> getAttrs()
		{
			List<SAttriPair> attrs = new List<SAttriPair>();
			for (int i = 0; i < attrs_.Length && attrs_[i] != IntPtr.Zero; i++)
			{
				attrs.Add((SAttriPair)Marshal.PtrToStructure(attrs_[i], typeof(SAttriPair)));
			}
			return attrs;
		}

		public List<PlayerReward> getSoaringCost()
		{
			List<PlayerReward> costs = new List<PlayerReward>();
			for (int i = 0; i < soaring_cost_.Length && soaring_cost_[i] != IntPtr.Zero; i++)
			{
				costs.Add((PlayerReward)Marshal.PtrToStructure(soaring_cost_[i], typeof(PlayerReward)));
			}
			return costs;
		}
	}

	public class WeaponTalentAttr
	{
		public string m_attr_desc;
		public List<WeaponTalentAttrLevel> m_attr_list = new List<WeaponTalentAttrLevel>();
		public string m_attr_name;
		public int m_attr_oper;
		/// <summary>
		/// Slots of the pointer array that getWeaponTalentItem fills: name, operator, description, then
		/// attribute levels up to the end of the 50 slots the caller passes.
		/// </summary>
		public enum EIdx
		{
			IDX_TALENT_NAME,
			IDX_TALENT_OPERATOR,
			IDX_TALENT_DESC,
			IDX_TALENT_ATTR_START,
			IDX_TALENT_ATTR_END = 50
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class WeaponTalentAttrLevel
	{

	}

	public class playerWarSoul
	{
		public byte awaken_full_;
		public byte awaken_level_;
		public int id_;
		public Dictionary<int, SAttriPair> star_attri_map_ = new Dictionary<int, SAttriPair>();
		public Dictionary<int, SAttriPair> star_awaken_attri_map_ = new Dictionary<int, SAttriPair>();
		public byte star_full_;
		public byte star_level_;
		public Dictionary<int, SAttriPair> strengthen_attri_map_ = new Dictionary<int, SAttriPair>();
		public Dictionary<int, SAttriPair> strengthen_awaken_attri_map_ = new Dictionary<int, SAttriPair>();
		public byte strengthen_full_;
		public byte strengthen_level_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class tuhaoCatInfoAttr
	{
		public int type;
	}
}

public enum EMsgCmdID
{
	CMD_ACTIVATE_CODE_EXCHANGE_RESULT,
	CMD_ACTIVITY_SORT_INDEX,
	CMD_ADDTIMES_ACTIVITY_INFO,
	CMD_BACK_FLOW,
	CMD_BIND_QQ_GROUP,
	CMD_CARNIVAL_GLOBAL_INFO,
	CMD_CHARGE_ACTIVITY,
	CMD_CHARGE_ACTIVITY_DRAW_REPLY,
	CMD_CHARGE_ACTIVITY_MERGE_REFRESH,
	CMD_COMMERCE_ACT_SWITCH,
	CMD_COMMERCE_ACT_TOP_STAT,
	CMD_COMOM_ACT_ADAPTER,
	CMD_COMOM_ACT_DROP_RED_TIPS,
	CMD_COMOM_DROP_ACT_INFO,
	CMD_COMOM_DROP_ACT_REWARD_INFO,
	CMD_COMOM_SYN_SELECT_GIVE_ACT,
	CMD_COMPETION_DRAW_REPLY,
	CMD_COMPETION_MERGE_REFRESH,
	CMD_COMPETION_REPLY,
	CMD_COMPETITIVE_ACTIVIYT_SEND_ITEM_STATE,
	CMD_CONFIG_UPDATES,
	CMD_DEAL_CARDS,
	CMD_DROP_RANK_ACTIVITY_INFO,
	CMD_DROP_RANK_ACTIVITY_RWARD_RET,
	CMD_DROP_RANK_INFO_CHANGE,
	CMD_DROP_RANK_ITEM_INFO,
	CMD_ENHANCE_PROMOTION_MESSAGE,
	CMD_FISHING_ROD_INFO,
	CMD_FISH_BUY_VITALITYS,
	CMD_FISH_POND_APPEAR,
	CMD_FOTUNE_CAT_DETAILINFO,
	CMD_FOTUNE_CAT_SIMPLEINFO,
	CMD_GET_SHAKE_REWARD,
	CMD_GROUP_PURCHASE_BUY_ITEM,
	CMD_GROUP_PURCHASE_INFO,
	CMD_GROUP_PURCHASE_SEND,
	CMD_HOILDAY_DETAILINFO,
	CMD_HOILDAY_INFO,
	CMD_ITEM_EXCHANGE_ACTIVITY_INFO,
	CMD_ITEM_EXCHANGE_ACTIVITY_REWARD,
	CMD_LIMIT_TIME_COMPETITIVE_ACTIVIYT_INFO,
	CMD_LIMIT_TIME_COMPETITIVE_ACTIVIYT_REWARD_RET,
	CMD_QUERY_BIND_FRIEND,
	CMD_QUERY_QQ_GROUP_INFO,
	CMD_RANKED_ARENA_CHALLENGE_LIST,
	CMD_RANKED_ARENA_DECLARATION,
	CMD_RANKED_ARENA_SIGNATURE,
	CMD_RANKED_ARENA_TOTAL_WORSHIP,
	CMD_RANKED_ARENA_WORSHIP,
	CMD_RANKED_ARENA_WORSHIP_NUM,
	CMD_RANKED_ARENA_WORSHIP_REWARD,
	CMD_REDPACKET_REBATE_DRAW,
	CMD_REDPACKET_REBATE_INFO,
	CMD_REPORT_SQ_INVITE_INFO,
	CMD_SEND_FISH_INFO,
	CMD_SHAKE_HEART_APPEAR,
	CMD_SHARE_A_GIFT_CAN_REWARD,
	CMD_SHARE_A_GIFT_INFO,
	CMD_SHOP_DISCOUNT_INFO,
	CMD_SNATCH_AWARD_INFO_RESPONE,
	CMD_SNATCH_AWARD_MULTI_RESPONE,
	CMD_SNATCH_AWARD_SINGLE_RESPONE,
	CMD_SNATCH_BOX_RESPONE,
	CMD_SNATCH_SIMPLE_INFO_RESPONE,
	CMD_SQ_INVITE_CALLBACK,
	CMD_SQ_INVITE_INFO,
	CMD_SYN_BACK_CREDIT,
	CMD_TIME_LIMIT_DISCOUNT_INFO,
	CMD_TIME_LIMIT_DISCOUNT_OPEN_NOTICE,
	CMD_TIME_LIMIT_DISCOUNT_STATUS,
	CMD_TIME_LIMIT_GOD_CARD_INFO,
	CMD_UNBIND_QQ_GROUP,
	CMD_UPDATE_FORTUNE_CAT,
	CMD_VARIETY_STORE_INFO
}

public interface IPointer<T>
{

}

public enum WingState
{
	wing_take_off,
	wing_on
}
