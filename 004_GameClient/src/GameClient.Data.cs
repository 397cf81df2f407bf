/*
 * Most of these nested types are plain records whose fields other code fills. A few carry logic.
 * CommerceActivityManager reads a commerce activity message from a StreamBuffer, one activity
 * after another, and hands each one to a GameClient handler chosen by its activity type.
 * SPlayerLoginData keeps one string per ELoginDataType slot and can turn them into JSON.
 * SnatchAwardInfo creates a reward list for every SnatchFuncType when it is built, and
 * GeneralSystem finds a general by id. The classes marked with sequential layout keep their
 * declared field order so they can be marshalled to and from native structs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// GameClient's nested records and holders that the managed code builds and fills itself, and
// records that only 003_Msdk's code reads.
public abstract partial class GameClient
{
	public class ActData
	{
		public int act_id;
		public long begin_time;
		public long end_time;
		public bool open_flag;
		public long remain_time;
	}

	public class AddTimesData
	{
		public Dictionary<int, fieldInfo> field_types;
		/// <summary>
		/// getSceneDailyCount reads this flag through GameClient.m_addTimesData. While it is true,
		/// every scene's daily maximum comes from GetAddTimesDailyMax, whatever the add_times_open
		/// callback answers.
		/// </summary>
		public bool open_flag;
		public long begin_time;
		public long end_time;
		public long lave_time;
		public int act_id;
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

	public class BuyCoinReward
	{
		public int money_cost_;
		public int true_coin_reward_;
		public int crit_rate_;
	}

	/// <summary>
	/// The receive buffer's size, 10240 * 10 bytes: what initNetWork allocates and each read asks for.
	/// </summary>
	public static class C
	{
		/// <summary>
		/// 10240 * 10 = 102400 bytes. Because the value is a const, the product is worked out at
		/// compile time.
		/// </summary>
		public const int PACKET_MAX_SIZE = 10240 * 10;
	}

	public class CarnivalGlobalInfo
	{
		public int Global_reward_flag;
	}

	public class ChatInfoData
	{
	}

	public class CLoyalField
	{
		public int m_nStage;
		public string male;
		public string famale;
		public List<LoyalReward> items;
	}

	public class CommerceActivityManager
	{
		/// <summary>
		/// The manager keeps nothing between messages, each is handed on whole, so there is nothing to
		/// reset.
		/// </summary>
		public void resetActMgr(GameClient game_client)
		{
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
				// Each entry has to be read in full by singleActivityOperate, whatever its type,
				// because the next entry starts right after the previous one's last unit.
				singleActivityOperate(stream, game_client);
			}
		}

		/// <summary>
		/// One activity: int32 id, int32 type, int32 state, int64 end time, a uint32 count and that many
		/// units of three int32s (guid, progress, state). Gift, daily VIP and single consume activities go
		/// to their handler; others are read and left.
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
			// Units are read for every activity type, handled or not, so the stream ends up at the
			// next entry's id even when no handler runs.
			for (uint i = 0; i < count; ++i)
			{
				FortuneGiftUnitStat unit = new FortuneGiftUnitStat();
				unit.guid_ = stream.ReadInt32();
				unit.progress_ = stream.ReadInt32();
				unit.stat_ = stream.ReadInt32();
				fortune_units.Add(unit);
				// The second copy holds the same three values in its own object, so the fortune
				// and consume lists share no units.
				consume_units.Add(new ConsumeGiftUnitStat { guid_ = unit.guid_, progress_ = unit.progress_, stat_ = unit.stat_ });
			}
			// At most one handler runs for an entry. Fortune gifts receive the fortune units,
			// consume gifts the consume units, and any other type is dropped after reading.
			if (activity_type == (int)ActivityType.fortunegift)
			{
				game_client.handleSynFortuneGiftStat(activity_id, activity_type, act_stat, end_time, fortune_units);
			}
			else if (activity_type == (int)ActivityType.consumegift)
			{
				game_client.handleSynConsumeGiftStat(activity_id, activity_type, act_stat, end_time, consume_units);
			}
			else if (activity_type == (int)ActivityType.VipDay || activity_type == (int)ActivityType.Consume)
			{
				// The daily VIP and single consume activities, whose rewards are claimed through the same
				// commerce operation, read their units as activity rewards (id, progress, state).
				List<SActivityReward> rewards = fortune_units.ConvertAll(unit => new SActivityReward { item_id_ = unit.guid_, cur_ = unit.progress_, state_ = unit.stat_ });
				// VipDay goes to the daily VIP handler and Consume to the single consume handler.
				// For example, a unit with guid 3, progress 40 and state 1 becomes a reward with
				// item_id_ 3, cur_ 40 and state_ 1, while total_ stays 0.
				if (activity_type == (int)ActivityType.VipDay)
					game_client.handleSynDailyVipStat(activity_id, activity_type, act_stat, end_time, rewards);
				else
					game_client.handleSynSingleConsumeStat(activity_id, activity_type, act_stat, end_time, rewards);
			}
		}
	}

	public class CTravelChinaData
	{
		public int current_dice_;
		public int current_round_;
		public int current_index_;
		public int current_index_npc_;
		public int travel_times_;
		public int max_travel_times_;
		public int buy_times_;
		public int max_buy_times_;
		public int buy_consume_;
		public int buy_consume_type_;
		public int total_round_;
		public int reward_round_;
	}

	public class DamageShowData
	{
		/// <summary>
		/// Numbered from 1 as EDamageStage gives it; stage 1 is the skill's hit on its own targets.
		/// </summary>
		public int stage_id_;
		public SDamageInfo damage_info_;
		public SSkillEffectShow text_show_;
		public SRaiseSkillShow raise_skill_;
	}

	/// <summary>
	/// Array sizes of the unused delegates in GameClientAdapter.QuestsChallengeBillboard.cs; the
	/// first three are the sizes the registered callbacks of the same shape declare
	/// (ThandleChallegeInfo, ThandleChallegeLogs, ThandleChallegeTop).
	/// </summary>
	public static class Data
	{
		public const int MAX_CARD_COUNT = 8;
		public const int MAX_LOG_COUNT = 10;
		public const int LIST_COUNT_MAX = 50;
		public const int SIGN_REWARD_NUM = 10;
	}

	public class DivinationReward
	{
		public int reward_type_;
		public int reward_item_id;
		public int reward_num;
	}

	public class DropPathData
	{
		public int field_sid_;
		public int scene_data_id_;
		public string sceneTitle_;
		public int scene_node_id_;
		public string fieldicon_;
		public string fieldName_;
		public ESceneType scene_type_;
		public byte daily_count_;
		public int daily_count_max_;
	}

	public class Equip
	{
		public int id_;
		public byte level_;
		public byte star_;
		public int level_full_;
		public int star_full_;
		public int exp_;
		/// <summary>
		/// This list starts empty rather than null, so callers can loop over it or add to it
		/// straight away.
		/// </summary>
		public List<SPropEntity> attrs_ = new List<SPropEntity>();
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

	public class FieldReward : SFieldReward
	{
		/// <summary>
		/// These three lists are not created here, so they stay null until something assigns them.
		/// </summary>
		public List<SCardExpReward> card_exp_;
		public List<PlayerReward> other_reward_;
		public List<PlayerReward> ex_other_rewards_;
	}

	public class FontuneCatInfo
	{
		public bool bActivityOpen;
		public int limitType;
		public long beginTime;
		public long endTime;
		public long currentTime;
		public int current_lotter_index;
		public List<int> record_lotter_list;
		public Dictionary<int, FortuneCatItem> lotter_cost_dic;
	}

	public class FortuneCatItem
	{
		public int fortune_index;
		public int cost_diamond;
		public int min_diamond;
		public int max_diamond;
		public int vip_level;
	}

	public class FriendSystem
	{
		public bool search_flag_;
		/// <summary>
		/// Every collection in FriendSystem starts empty, not null, so a screen can read it before
		/// any data arrives.
		/// </summary>
		public Dictionary<string, SPlayerFriendInfo> searched_players_ = new Dictionary<string, SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> friend_requests_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> friends_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> friend_recommends_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> recent_contacts_ = new List<SPlayerFriendInfo>();
		public List<SPlayerFriendInfo> qq_friends_ = new List<SPlayerFriendInfo>();
	}

	public class GeneralSystem
	{
		public List<General> m_sGenerals = new List<General>();

		public General GetGenInfo(int general_id)
		{
			// A linear search through the list. It returns the first general whose m_usGeneral
			// equals general_id, or the type's default value when none matches. When two generals
			// share an id, the earlier one in the list wins.
			return m_sGenerals.Find(g => g.m_usGeneral == general_id);
		}
	}

	public class GodCardOneScoreRewardDetialInfo
	{
		public List<PlayerReward> rewards_;
		public List<string> name_list_;
	}

	public class GroupPurchaseRecord
	{
		public int purchase_num;
		public int purchase_times;
		public int purchase_price;
		public int original_price;
		public int total_purchase_times;
	}

	public class HoildayActInfo
	{
		public bool act_state_;
		public int act_id_;
		public int total_weight_;
		public long act_over_time_;
	}

	public class HoildayDeTialInfo
	{
		public List<int> cur_act_index_;
	}

	public class HomeLandWishTreeInfo
	{
		public long m_player_id;
		public int home_cur_wish_count;
		public int home_wish_lev;
		public int home_wish_stat;
		public long home_wish_time;
		public int home_max_count;
		public long fresh_daily_time;
		public int player_wish_count;
		public long player_wish_time;
		public Dictionary<long, long> player_id_to_time_map;
	}

	public class ItemData
	{
		public SItemData sitem_data_;
		public List<SItemMaterialData> materials_;
		public string itemName_;
		public string itemDesc_;
		public string showBoxTipsDesc_;
		public string itemOtherDesc_;
		public string dropDesc_;
		public string itemIcon_;
		public string itemIcon_left_;
		public string itemAtlas_;
		public List<SItemData> synth_equip_;
		public List<SEquipEffectData> item_effects_;
		public string item_desc_id_;
		public string item_quality_;
		public int item_type_;
		public int subtype_;

		public enum quality_type
		{
			TOOL_Q_orange = 12
		}
	}

	public class MallItemsData
	{
	}

	public class MopUpReward
	{
		public int old_level_;
		public int new_level_;
		public float old_play_point_;
		public float new_play_point_;
		public List<FieldReward> other_reward_;
		public FieldReward last_exp_reward_;
	}

	public class OnedayWelfareInfo
	{
		public int current_value;
		public int target_type;
		public int task_status;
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
		public SQuestData quest_data_;
		public int quest_state_;
		public Dictionary<int, QuestCounter> counters_ = new Dictionary<int, QuestCounter>();
	}

	public class PlayerSkillInfo
	{
	}

	public class playerWarSoul
	{
		public int id_;
		public byte star_level_;
		public byte strengthen_level_;
		public byte awaken_level_;
		public byte star_full_;
		public byte strengthen_full_;
		public byte awaken_full_;
		public Dictionary<int, SAttriPair> star_attri_map_ = new Dictionary<int, SAttriPair>();
		public Dictionary<int, SAttriPair> strengthen_attri_map_ = new Dictionary<int, SAttriPair>();
		public Dictionary<int, SAttriPair> star_awaken_attri_map_ = new Dictionary<int, SAttriPair>();
		public Dictionary<int, SAttriPair> strengthen_awaken_attri_map_ = new Dictionary<int, SAttriPair>();
	}

	public class QQAwardGroup
	{
		public string new_title;
		public string privilege_title;
		public string privilege_des;
		public List<PlayerReward> m_award_list = new List<PlayerReward>();
	}

	public class QuestCounter
	{
		public int count_max_;
		public int count_;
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
		public int item_sid_;
		/// <summary>
		/// A byte, so the remaining count can only range from 0 to 255.
		/// </summary>
		public byte remain_counts_;
		public int state_;
		public List<PlayerReward> cost_items_;
		public List<PlayerReward> reward_items_;
	}

	public class SActivityReward
	{
		public int item_id_;
		public int state_;
		public int cur_;
		/// <summary>
		/// singleActivityOperate never sets this field, so the rewards it builds keep 0 here.
		/// </summary>
		public int total_;
	}

	public class SActorActionCmd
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
		public byte guid_;
		public int exp_;
		public int coin_;
		public int complete_value_;
		public byte state_;
		public int is_daily_;
		public byte main_type_;
		public byte second_type_;
		public byte third_type_;
		public int need_value_;
		public int cur_levelDays;
		public string mainTypeTitle;
		public string scecondTypeTitle;
		public int showProgress;
		public int jumpSys;
		public int showTyp;
		public List<PlayerReward> rewards_;
		public string content;
	}

	public class SBackflowInfo
	{
		public int is_open;
		public int cycle_days;
		public int level1Days;
		public int level2Days;
		public int level3Days;
		public int expItem_id;
		public int cardItem_id;
		public int slotHalfPriceNum;
		public int slotFreeNum;
		public float slotDropItemRate;
		public int logout_days_;
		public double end_time;
		public int goldexplore;
		public byte slotResetTotal;
		public List<int> dropRate = new List<int>();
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

	public class SceneGroupData
	{
	}

	public class SDropRankItem
	{
		public int item_sid_;
		public int state_;
		public int cur_exchange_times_;
		public int remain_times_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEventData
	{
		/// <summary>
		/// With sequential layout and 4-byte packing, m_count sits at offset 0 and m_type at offset
		/// 4, which matches a native struct of two ints in that order.
		/// </summary>
		public int m_count;
		public int m_type;
	}

	public class ShareAGiftData
	{
		public ActData cur_act_info;
		public Dictionary<int, PlayerReward> reward_info;
	}

	public class SItemExchange
	{
		public int item_sid_;
		public int state_;
		public long exchange_times_;
		public int max_times_;
		public List<PlayerReward> cost_items;
		public List<PlayerReward> reward_items;
	}

	public class SkillCDTimeData
	{
	}

	public class SkillData
	{
	}

	public class SkillState
	{
		public SSkillState state_;
		public SSkillStateData state_data_;
		public int end_round_;
	}

	public class SnatchAwardInfo
	{
		public int activity_id;
		public int activity_state;
		public int snatch_times;
		public int lucky_value;
		public long beginTime;
		public long endTime;
		public long currentTime;
		/// <summary>
		/// Unlike snatch_award_items, this map and snatch_cost_items start with no keys. Reading a
		/// type that was never stored through the indexer therefore throws KeyNotFoundException.
		/// </summary>
		public Dictionary<SnatchFuncType, int> snatch_box_reward_states = new Dictionary<SnatchFuncType, int>();
		public Dictionary<SnatchBugType, SnatchCostItem> snatch_cost_items = new Dictionary<SnatchBugType, SnatchCostItem>();
		public Dictionary<SnatchFuncType, List<PlayerReward>> snatch_award_items = new Dictionary<SnatchFuncType, List<PlayerReward>>();
		public PlayerReward final_award_item;

		public SnatchAwardInfo()
		{
			// Every function type has its reward list from the start; the award message fills the lists
			// of the types it names.
			foreach (SnatchFuncType func_type in Enum.GetValues(typeof(SnatchFuncType)))
			{
				// The indexer is used instead of Add, so an enum value that Enum.GetValues lists
				// twice replaces its list rather than throwing.
				snatch_award_items[func_type] = new List<PlayerReward>();
			}
		}
	}

	public class SnatchCostItem
	{
		public ECostType cost_type;
		public float cost_num;
	}

	public class SPlatformComentInfo
	{
		public bool is_show;
		public string addr_comment;
		public string title_content;
		public string text_content;
		public string refuse_button;
		public string accept_button;
	}

	public class SPlayerLoginData
	{
		/// <summary>
		/// There is one slot for each ELoginDataType value below ELoginDataType_Count. Passing a
		/// type at or above that count throws IndexOutOfRangeException in every accessor.
		/// </summary>
		public string[] values_ = new string[(int)ELoginDataType.ELoginDataType_Count];

		public string GetValueStr(ELoginDataType type)
		{
			// A slot that was never set reads as an empty string, never null, so serialData writes
			// "" for it.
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
				// The key is the name of the enum member at index i. An index with no named member
				// turns into its digits, so slot 5 with no name becomes the key "5".
				data[((ELoginDataType)i).ToString()] = GetValueStr((ELoginDataType)i);
			}
			return System.Text.Json.JsonSerializer.Serialize(data);
		}

		public void SetValueStr(ELoginDataType type, string value)
		{
			values_[(int)type] = value;
		}

		public void SetValueInt(ELoginDataType type, int value)
		{
			// The int is stored as its decimal text, so SetValueInt with 42 makes GetValueStr
			// return "42".
			values_[(int)type] = value.ToString();
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPvpData
	{
		public int pvp_type_;
		/// <summary>
		/// The marshaller treats this as seven ints stored inline rather than as a pointer, so
		/// open_day_ takes 28 bytes of the layout, from offset 4 to 32.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public int[] open_day_;
		public int ex_win_;
		public int drop_type1_;
		public int drop_type2_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPvpRecord
	{
		/// <summary>
		/// With 4-byte packing the byte sits at offset 0 and three padding bytes follow it, so
		/// record_parama_ starts at offset 4.
		/// </summary>
		public byte record_type_;
		public int record_parama_;
		public string record_str_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPvpRollRecord
	{
		/// <summary>
		/// As in SPvpRecord, the byte is at offset 0, record_parama_ at 4, and camp_flag_ at 8
		/// followed by its own padding.
		/// </summary>
		public byte record_type_;
		public int record_parama_;
		public byte camp_flag_;
		public string src_name_;
		public string target_name_;
	}

	public class SQQGroupInfo
	{
		public long family_id;
		public string group_name;
		public string finger_memo;
		public int member_num;
		public int max_member;
		public string owner_openid;
		public string admin_openids;
		public string group_openid;
		public string join_group_key;
		public long bindtime;
	}

	public class SQuestFinished
	{
	}

	public class SRedPacketRebateDayData
	{
		public long money_saved_;
		public int drawed_;
	}

	public class SSceneActor
	{
	}

	public class SSceneJunctiondData
	{
	}

	public class SSoundCmd
	{
	}

	public class SSyncActionCmd
	{
	}

	public class STimeLimitDiscountData
	{
		public Dictionary<int, int> data;
	}

	public class STimeLimitDiscountStatus
	{
		public int open_;
		public long begin_time_;
		public long end_time_;
		public long remain_time_;
		public List<int> subIDs_;
	}

	public class STimeLimitGodCardInfo
	{
		/// <summary>
		/// TimeGodSys closes its screen as soon as a message arrives with 0 here, then refreshes
		/// from the new info.
		/// </summary>
		public int open_;
		public long begin_time_;
		/// <summary>
		/// TimeGodSys shows end_time_ minus GameClient.getDateSec() as the time left, clamped at 0.
		/// For example, with an end of 1000, second 940 shows 60 seconds and second 1010 shows 0.
		/// </summary>
		public long end_time_;
		public long remain_time_;
		public int player_score_;
		public int server_score_;
		public Dictionary<int, int> god_act_scores_;
		/// <summary>
		/// This list is not created here and may be null, in which case TimeGodSys lists no one.
		/// Otherwise each entry becomes one line of top_, name_ and score_.
		/// </summary>
		public List<PlayerGodCardActTopItem> top_list_;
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

	public class WeaponTalentAttr
	{
		public string m_attr_name;
		public int m_attr_oper;
		public string m_attr_desc;
		/// <summary>
		/// This list starts empty, so a talent read with no level slots filled still has a list to
		/// walk.
		/// </summary>
		public List<WeaponTalentAttrLevel> m_attr_list = new List<WeaponTalentAttrLevel>();

		/// <summary>
		/// Slots of the pointer array that getWeaponTalentItem fills: name, operator, description, then
		/// attribute levels up to the end of the 50 slots the caller passes.
		/// </summary>
		public enum EIdx
		{
			IDX_TALENT_NAME,
			IDX_TALENT_OPERATOR,
			IDX_TALENT_DESC,
			/// <summary>
			/// This is slot 3. Attribute levels therefore fill slots 3 through 49, which allows at
			/// most 47 levels.
			/// </summary>
			IDX_TALENT_ATTR_START,
			IDX_TALENT_ATTR_END = 50
		}
	}
}
