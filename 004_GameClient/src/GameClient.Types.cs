/*
 * Holds the records that the native core hands back by pointer, each a class with sequential
 * layout and 4-byte packing, so that Marshal.PtrToStructure copies native bytes into managed
 * fields by offset. readRecords is the shared walker that turns a fixed array of record pointers
 * into a list. Many records hold inline arrays of further pointers, and their getters pass these
 * to readRecords when called, so nested records are read from native memory at that moment, not
 * when the outer record was copied. Field order, field widths and the Pack value together fix
 * every offset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// GameClient's nested records that the native core fills and the code reads with
// Marshal.PtrToStructure or takes as callback arguments: sequential layout, fields in the order the
// code first reads them.
public abstract partial class GameClient
{
	/// <summary>
	/// The records that a native array of pointers points at, up to the first zero pointer.
	/// </summary>
	static List<T> readRecords<T>(IntPtr[] ptrs)
	{
		// Walks from slot 0 and stops at the first IntPtr.Zero or at the array's end. Entries
		// after a zero slot are never read, even if non-zero: {p1, p2, 0, p4} gives two records.
		// An all-zero array gives an empty list, never null, while a null array throws on
		// ptrs.Length. Each record is a new object built by PtrToStructure, so later changes in
		// native memory do not reach it.
		List<T> records = new List<T>();
		// The bound test must stay left of the zero test. && stops before ptrs[i] is read once i
		// reaches Length, so a fully filled 10-slot array ends without an
		// IndexOutOfRangeException.
		for (int i = 0; i < ptrs.Length && ptrs[i] != IntPtr.Zero; i++)
		{
			// The cast holds because PtrToStructure builds an object of typeof(T). T needs
			// sequential or explicit layout, as every record here has, or the call throws
			// ArgumentException.
			records.Add((T)Marshal.PtrToStructure(ptrs[i], typeof(T)));
		}
		return records;
	}

	/// <summary>
	/// All fields are 4-byte ints, so begin_at_ sits at 0, during_ at 4 and the ten week_open_ ints
	/// at 8 to 47, 48 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class ActiveOpenAtCell
	{
		public int begin_at_;
		public int during_;
		/// <summary>
		/// ByValArray means the ten ints lie inline in the native record, not behind a pointer.
		/// Unmarshalling always creates a 10-element array, and the count must equal the native
		/// length or the record's size changes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] week_open_;
	}

	/// <summary>
	/// Only one byte is copied from the pointer it is read from.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class AIExData
	{
		public byte level_;
	}

	/// <summary>
	/// Each string field is a native char pointer that PtrToStructure copies into a new managed
	/// string with the default ANSI marshalling, and a zero pointer gives null. The ints between
	/// the strings therefore sit at offsets that depend on pointer width, 4 or 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class BuffStateData
	{
		public string m_strIcon;
		public string m_strName;
		public int m_nRound;
		public string m_strDesc;
		public int m_isDebuff;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class CTravelChinaItems
	{
		public int type_;
		public int index_;
		public string desc_;
		public int sign_;
		/// <summary>
		/// Ten native addresses of PlayerReward records, held inline. Only the addresses are
		/// copied, and getPlayerReward follows them when called, so the rewards must still be in
		/// native memory at that time.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] player_rewards_;

		/// <summary>
		/// Builds a new list on each call through readRecords, so with 10 slots it holds at most 10
		/// rewards and ends at the first empty slot.
		/// </summary>
		public List<PlayerReward> getPlayerReward()
		{
			return readRecords<PlayerReward>(player_rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Boss
	{
		public int field_id_;
		public int max_hp_;
		public int cur_hp_;
	}

	/// <summary>
	/// Pack = 4 is what places close_at_ at offset 12, right after three ints at 0, 4 and 8. With
	/// default 8-byte packing the double would move to 16 and blue_team_id_ from 20 to 24, so this
	/// value must match the native packing.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Info
	{
		public int red_team_id_;
		public int sceneId_;
		public int status_;
		public double close_at_;
		public int blue_team_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Monster
	{
		public int field_id_;
		public int pos_;
		public int status_;
	}

	/// <summary>
	/// With no fields, PtrToStructure copies no bytes into it, so a record of this type only tells
	/// that the core gave a non-zero pointer. The same holds for the other empty records below.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Stats
	{
	}

	/// <summary>
	/// alive_ is at 0 and revive_at_ is a double at 4 under Pack 4. The three inline arrays of ten
	/// ints follow at 12, 52 and 92, and p_id_ is a long at 132, for a 140-byte record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Dungeon_Warrior
	{
		public int alive_;
		public double revive_at_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] item_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] item_count_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] item_used_;
		public long p_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Family_PlayerActiveSet
	{
	}

	/// <summary>
	/// def_ is at 0 and begin_time_ is a double at 4, not 8, because of the 4-byte packing.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyActiveOrder
	{
		public int def_;
		public double begin_time_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyPray_Active
	{
		public double pray_begin_;
		public int pray_num_;
	}

	/// <summary>
	/// during_ is a double at 0, max_pray_ at 8, person_pray_times a long at 12, pray_cost_ at 20
	/// and open_stone_cost_ at 24, 28 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyPrayCell
	{
		public double during_;
		public int max_pray_;
		public long person_pray_times;
		public int pray_cost_;
		public int open_stone_cost_;
	}

	/// <summary>
	/// player_db_id_ is a long that comes after the m_pName pointer, so its offset shifts with
	/// pointer width and the native record must be built for the same bitness as this process.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyProcess
	{
		public int m_nVip;
		public int m_nPlayerLv;
		public int m_fight;
		public string m_pName;
		public long player_db_id_;
		public int m_nHeadIcon;
		public int m_nBattleRate;
	}

	/// <summary>
	/// Every field is an int or an inline array of ten ints. dailyCost_ is at 0, the two build-cost
	/// arrays fill 8 to 87, lev_ sits at 88, build_open_infos at 100, and the twelve donate arrays
	/// run from 140 to 619, a 620-byte record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyTableCell
	{
		public int dailyCost_;
		public int max_members_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] build_lev_coin_costs;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] build_lev_stone_costs;
		public int lev_;
		public int warehouse_coin_max_;
		public int warehouse_stone_max_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] build_open_infos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_coin_contrib_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_coin_stone_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_coin_coin_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_coin_praycoin_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_diamond_contrib_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_diamond_stone_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_diamond_coin_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_diamond_praycoin_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_extreme_diamond_contrib_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_extreme_diamond_stone_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_extreme_diamond_coin_ret;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] donate_extreme_diamond_praycoin_ret;
	}

	/// <summary>
	/// The m_n prefix does not fix the width. m_nStealPer is a float and m_nMaxStealTimes and
	/// m_nMaxMuckTimes are longs, so read each field as declared.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FarmData
	{
		public int m_nStateTime1;
		public string m_pStageMode1;
		public string m_pStageMode2;
		public string m_pStageMode3;
		public int m_nSeedId;
		public int m_nSpeedUpCost;
		public long m_nMaxStealTimes;
		public long m_nMaxMuckTimes;
		public int m_nMuckPer;
		public float m_nStealPer;
		public string m_pPlantsName;
		public int m_nOutputPerSeed;
		public int m_nSeedNo;
		public int m_nProductType;
		public int m_nProductID;
		public int m_nID;
		public int m_PlantState;
		public int m_nUserLv;
	}

	/// <summary>
	/// m_ucPlantID is at 0, m_nBeginTime at 4, m_fBuffRate at 8, m_ucStealTimes a long at 12,
	/// m_StealVec at 20 to 59, m_ucMuckTimes at 60, m_MuckVec at 68 to 107 and m_ucID at 108, 112
	/// bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FarmDataInfo
	{
		public int m_ucPlantID;
		public int m_nBeginTime;
		public float m_fBuffRate;
		public long m_ucStealTimes;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] m_StealVec;
		public long m_ucMuckTimes;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] m_MuckVec;
		public int m_ucID;
	}

	/// <summary>
	/// item_count_ is a float, so counts above 16777216 lose whole-number precision when read.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class GatherItemInfo
	{
		public int item_id_;
		public float item_count_;
		public int item_type_;
		public int quality_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class General
	{
		public int m_usGeneral;
		public int m_ucStage;
		public int m_ucLevel;
		public int m_ucCurLoyal;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class GeneralGift
	{
		public int m_nGeneral;
		public int m_nGift;
		public int m_nIcon;
	}

	/// <summary>
	/// Twenty inline addresses with no getter in this class. Whoever follows them has to know the
	/// record type they point at and stop at a zero slot, as readRecords does.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class GeneralStory
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public IntPtr[] story_list_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class HomeLandWishTreeLog
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class IDIPForbiddenSystem
	{
		public int system_id_;
		public string reason_;
	}

	/// <summary>
	/// leaderName_ is a pointer at offset 0, so every field after it moves with pointer width.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class KTeamInfo_Pack
	{
		public string leaderName_;
		public int id_;
		public int scene_id_;
		public long leader_id_;
		public int leader_head_icon_;
		public int leader_lev_;
		public int leader_vip_;
		public int partner_count_;
		public int min_lev_;
		public int max_lev_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class KTeamPartner_Pack
	{
		public string playerName_;
		public string familyName_;
		public long p_id_;
		public int head_icon_;
		public int lev_;
		public int leader_flag_;
		public int vip_;
		public int fight_ability_;
	}

	/// <summary>
	/// The four byte fields prof_, vip_, hair_plant_id_ and body_plant_id_ share offsets 12 to 15,
	/// and custom_hair_color_ follows at 16 with no padding. id_ is a long at 28. show_appearace_
	/// is a byte followed by three padding bytes before pet_sid_.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Locate_PlayerInfo_Pack
	{
		public int lev_;
		public int wingId_;
		public int fashioId_;
		public byte prof_;
		public byte vip_;
		public byte hair_plant_id_;
		public byte body_plant_id_;
		public int custom_hair_color_;
		public int custom_body_color_;
		public int headIcon_id_;
		public long id_;
		public int com_fight_ability_;
		public string name_;
		public string family_name_;
		public int weapon_level_;
		public byte show_appearace_;
		public int pet_sid_;
		public int pet_awaken_rank_;
		public string pet_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Locate_PlayerSync
	{
		public long id_;
		public int stat_;
	}

	/// <summary>
	/// m_sReard holds five inline addresses with no getter here. male and famale are string
	/// pointers read at marshal time.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalField
	{
		public int m_nStage;
		public string male;
		public string famale;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public IntPtr[] m_sReard;
	}

	/// <summary>
	/// m_nNo is a float despite its prefix.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalReward
	{
		public int m_nType;
		public int m_nItem;
		public float m_nNo;
	}

	/// <summary>
	/// m_sGenGift holds only three inline addresses, so its native counterpart must also have
	/// exactly three slots.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalTeamField
	{
		public int m_nGroup;
		public int m_nTeam;
		public string teamName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public IntPtr[] m_sGenGift;
	}

	/// <summary>
	/// Twelve ints fill offsets 0 to 47, then level_, rank_ and star_ take single bytes at 48, 49
	/// and 50.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class PersonCardDetail
	{
		public int card_sid_;
		public int hp_;
		public int speed_;
		public int phy_atk_;
		public int magic_atk_;
		public int phy_def_;
		public int magic_def_;
		public int skill_lev_0;
		public int skill_lev_1;
		public int skill_lev_2;
		public int skill_lev_3;
		public int fightability_;
		public byte level_;
		public byte rank_;
		public byte star_;
	}

	/// <summary>
	/// reward_type_ is one byte at 0, three padding bytes follow, reward_id_ is at 4 and
	/// reward_count_ is a float at 8, 12 bytes per record. As a float, the count keeps whole
	/// numbers exactly only up to 16777216. For example, 16777217 reads back as 16777216. Most
	/// reward getters in this file return lists of this type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class PlayerReward
	{
		public byte reward_type_;
		public int reward_id_;
		public float reward_count_;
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

	/// <summary>
	/// activity_id_ sits among string pointers, so its offset depends on pointer width like that of
	/// every field after a string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityIndexItem
	{
		public string title_;
		public string description_;
		public string item_indexs_;
		public int activity_show_;
		public int activity_type_;
		public string icon_;
		public int activity_id_;
		public int level_limit_;
		public int vip_limit_;
		public int sort_type_;
		public string corner_mark_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityItem
	{
		public string description_;
		public int item_id_;
		public int show_go_btn_;
		public int show_progress_;
		public int complete_value_;
		public int vip_level_limit_;
		public string jump_sys_;
		public string jump_talk_;
		/// <summary>
		/// chest_rewards_ is read through getChestReward only when that is called, using the same
		/// zero-slot cut-off as readRecords.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] chest_rewards_;

		public List<PlayerReward> getChestReward()
		{
			return readRecords<PlayerReward>(chest_rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivtyData
	{
		public int scene_data_id_;
		public int act_type_;
		public int open_flag_;
		public string timeDesc_;
		public string adviceDesc_;
		/// <summary>
		/// show_icon_ holds twenty inline ints and reward_hint_ ten more, 120 bytes copied at
		/// marshal time.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int[] show_icon_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] reward_hint_;

		/// <summary>
		/// Seconds until the activity of this scene closes, as the core counts them for the client.
		/// </summary>
		public int getRemainTime(int local_client_id)
		{
			// The core is asked on each call instead of a value being stored, so the answer moves
			// with time. scene_data_id_ is the only field used, and the caller supplies the client
			// id.
			return ClientImport.getActivityRemainTime(local_client_id, scene_data_id_);
		}
	}

	/// <summary>
	/// db_player_id is a long at offset 12, right after three ints, where default packing would put
	/// it at 16. max_serial_win_count_ is a single trailing byte.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SArena
	{
		public int sort_index_;
		public int player_id_;
		public int pro_id_;
		public long db_player_id;
		public int fashion_id_;
		public int hair_id_;
		public int hair_color_;
		public int body_id_;
		public int body_color_;
		public int wing_id_;
		public int weapon_level_;
		public int camp_flag_;
		public string playerName_;
		public int win_count_;
		public int arena_score_;
		public int fail_count_;
		public long clear_time_;
		public byte max_serial_win_count_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SArenaAiInfo
	{
	}

	/// <summary>
	/// Sixteen doubles, 128 bytes, in the native order rather than grouped. m_nPhy_attack is last
	/// at 120 and m_nHP just before it at 112.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAttributeField
	{
		public double m_nMag_attack;
		public double m_nPhy_defence;
		public double m_nMag_defence;
		public double m_nCrit;
		public double m_nAnti_crit;
		public double m_nHit;
		public double m_nDodge;
		public double m_nAnti_phy_defence;
		public double m_nAnti_mag_defence;
		public double m_nStat_hit;
		public double m_nStat_dodge;
		public double m_nCommand;
		public double m_nStrengh;
		public double m_nIntellect;
		public double m_nHP;
		public double m_nPhy_attack;
	}

	/// <summary>
	/// SAttriPair has the same three fields in the same order as SPropEntity, but the two are
	/// distinct types, so a list of one cannot stand where the other is expected.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAttriPair
	{
		public int attri_index_;
		public int attri_value_;
		public byte value_type_;
	}

	/// <summary>
	/// Several int fields here share names with byte fields in SChallegeInfo (loginform, lobbyform,
	/// qqvipflag). Copy such values field by field, not by layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SBillBoardData
	{
		public int sort_index;
		public string playerName_;
		public int billboard_prop1_;
		public int player_level;
		public int player_vip_level;
		public int player_pro_id;
		public int head_icon_id;
		public long db_player_id_;
		public string family_name_;
		public int player_fight_;
		public int family_id_;
		public int fashion_id_;
		public int hair_id_;
		public int hair_color_;
		public int body_id_;
		public int body_color_;
		public int wing_id_;
		public int billboard_prop2_;
		public int billboard_type_;
		public int lobbyform;
		public int loginform;
		public int qqvipflag;
		public string family_notice_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SBuffData
	{
		public int m_PlayerID;
		public int m_nBufferID;
		public int m_nBeginTime;
	}

	/// <summary>
	/// fragment_id_ is a ushort, and attack_type_ and force_type_ are bytes. Each is padded up to
	/// the next 4-byte boundary before the following int or pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardData
	{
		public int card_sid_;
		public byte attack_type_;
		public string cardName_;
		public string cardIcon_;
		public string ai_card_icon_;
		public string atlasName_;
		public string cardRes_;
		public int monster_type_;
		public string cardShortDesc_;
		public int talent_;
		public ushort fragment_id_;
		public int attribute_id_;
		public byte force_type_;
		public string cardDesc_;
		public int init_star_;
		public int card_sex_;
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
		public float next_exp_;
	}

	/// <summary>
	/// The five ints fill 0 to 15, official_rank_ is a byte at 16, and old_exp_ and new_exp_ are
	/// floats at 20 and 24.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardExpReward
	{
		public int new_level_;
		public int old_level_;
		public int card_sid_;
		public int star_level_;
		public byte official_rank_;
		public float old_exp_;
		public float new_exp_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardStarData
	{
		public int next_fragment_num_;
		public int next_coin_;
	}

	/// <summary>
	/// maxPoint_ comes first and the two title strings follow. The rewards_ addresses and the
	/// check_points_ ints are both inline, ten of each.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCarnivalConfigData
	{
		public int maxPoint_;
		public string c_title_;
		public string c_desc_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}

		/// <summary>
		/// Though declared after getRewards, this array follows rewards_ directly in the layout,
		/// because methods take no space in a record.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] check_points_;

		public List<int> getCheckPoints()
		{
			// getRewards counts filled slots up to the first zero, at most 10, so GetRange(0, n)
			// stays within the ten check points. Three rewards give check_points_[0] to [2]. The
			// rewards are read from native memory again on each call.
			return new List<int>(check_points_).GetRange(0, getRewards().Count); // each reward's check point, as the callers pair them
		}
	}

	/// <summary>
	/// Fourteen scalar and string fields precede rewards_, and targetValue_ is the last of them.
	/// Its offset depends on pointer width because of the string fields before it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCarnivalItemsData
	{
		public int mainType_;
		public int secondType_;
		public int completeValue_;
		public string c_desc_;
		public int id_;
		public string c_jumpSys_;
		public string c_mainIcon_;
		public string c_mainTitle_;
		public int point_;
		public string c_secondTitle_;
		public int showProgress_;
		public int startDay_;
		public string c_targetType_;
		public int targetValue_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeAwardRuleData
	{
		public string title_name_;
		public int challege_rank_;
		public int award_money_;
		public string icon_money_;
		public string atlas_money_;
		public int award_credit_;
		public string icon_credit_;
		public string atlas_credit_;
	}

	/// <summary>
	/// guid_ and reputation_ take 0 to 7, then ten inline reward addresses follow that getAllAwards
	/// turns into a list on each call.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeEverydayReward
	{
		public int guid_;
		public int reputation_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] all_awards_;

		public List<PlayerReward> getAllAwards()
		{
			return readRecords<PlayerReward>(all_awards_);
		}
	}

	/// <summary>
	/// Two bytes, guid_ at 0 and state_ at 1, so this record is only 2 bytes long.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeEverydayState
	{
		public byte guid_;
		public byte state_;
	}

	/// <summary>
	/// db_player_id_ is a long at 0, five ints take 8 to 27, then loginform, lobbyform, lobbytrace
	/// and qqvipflag are single bytes at 28 to 31, and win_count_ follows at 32.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeInfo
	{
		public long db_player_id_;
		public int old_sort_index_;
		public int sort_index_;
		public int head_icon_id_;
		public int player_level_;
		public int player_vip_level_;
		public byte loginform;
		public byte lobbyform;
		public byte lobbytrace;
		public byte qqvipflag;
		public int win_count_;
		public int fability_;
		public int challege_grade_;
		public int player_pro_;
		public string playerName_;
		public string familyName_;
		public int wing_id_;
		public int fashion_id_;
		public int hair_id_;
		public int hair_color_;
		public int body_id_;
		public int body_color_;
		public int weapon_level_;
		public long worship_number;
		public int worship_flag;
		public string declaration_text;
		public string signature_text;
		public int family_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeLog
	{
		public long log_id_;
		public string playerName_;
		public int fight_result_;
		public double log_time_;
		public int head_icon_id_;
		public int target_level_;
		public int target_vip_level_;
		public int rank_change_;
		public int revenge_flag_;
		public int fight_ability_;
	}

	/// <summary>
	/// rank_ and guid_ come before the color_atlas_ string pointer, so all_awards_ starts at 8 plus
	/// one pointer width.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegeMaxSortReward
	{
		public int rank_;
		public int guid_;
		public string color_atlas_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] all_awards_;

		public List<PlayerReward> getAllAwards()
		{
			return readRecords<PlayerReward>(all_awards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChallegePlayer
	{
		public int rank_;
		public int challege_remain_times_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] dailiy_grade_rewards_;
		public int daily_grade_;
		public double next_challegable_time_;
		/// <summary>
		/// vec_worship_ holds ten longs inline, 80 bytes, rather than addresses.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] vec_worship_;
		public string sign_;
		public long worshiped_times_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] rank_rewards_;
		public int history_best_rank_;
	}

	/// <summary>
	/// chat_type_ and sub_type_ are bytes at 0 and 1, then two padding bytes put the long src_id_
	/// at 4.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChatInfo
	{
		public byte chat_type_;
		public byte sub_type_;
		public long src_id_;
		public string src_name_;
		public int src_level_;
		public int src_head_icon_;
		public int src_vip_level_;
		public long time_;
		public string file_id_;
		public int file_time_;
		public string content_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChatPlayer
	{
		public string src_name_;
		public int level_;
		public int vip_level_;
		public int pro_id_;
		public int head_id_;
		public string family_name_;
		public long db_id_;
		public int family_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SChestData
	{
		public int guid_;
		public string p_title_;
		public string p_icon_;
		public int cost_1_;
		public int cost_10_;
		public string p_reward_type_;
		public int cost_num_;
		public int day_times_;
		public int cost_type_;
		public int is_need_cd_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCollectMasterData
	{
		public int id_;
		public string c_level_;
		public string c_info_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCompetitiveActivityItem
	{
		public int guid_;
		public int activity_type_;
		public string c_desc_;
		public string c_jumpSys_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SConsumeGiftUnitData
	{
		public int guid_;
		public int activity_id_;
		public int consume_num_;
		public string desc_;
		public int showGo_;
		public string jumpSys_;
		public string jumpTalk_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SConsumeRewardData
	{
		public int item_id_;
		public int status_;

		/// <summary>
		/// The enum adds nothing to the layout. Its members take the implicit values 0 to 3, so a
		/// cast of 2 gives eCan.
		/// </summary>
		public enum EStatus
		{
			eNot,
			eCannot,
			eCan,
			eDid
		}
	}

	/// <summary>
	/// SCostEntity and SCostItem share one shape: a byte at 0, three padding bytes, then ints at 4
	/// and 8, 12 bytes each.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCostEntity
	{
		public byte type_;
		public int id_;
		public int value_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCostItem
	{
		public byte cost_type_;
		public int cost_item_id_;
		public int cost_item_num_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDailyDiscountDayItem
	{
		public string c_title_;
		public string c_desc_;
		public int day_index_;
		public int normal_item_index_;
		public int vip_item_index_;
	}

	/// <summary>
	/// Prices are floats and money types ints, placed alternately, so old_price_ is at 16 and
	/// new_price_ at 24.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDailyDiscountDetailItem
	{
		public int item_id_;
		public int buy_times_;
		public int vip_level_condition_;
		public int discount_;
		public float old_price_;
		public int e_old_money_type_c_;
		public float new_price_;
		public int e_new_money_type_c_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDailyVipActivityUnitData
	{
		public int guid_;
		public int vip_lvl_;
		public string desc_;
		public string jumpSys_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDamageInfo
	{
		public int target_id_;
		public int target_part_;
		public int damage_sum_;
		public int damage_result_;
		public int damage_back_;
		public int stage_id_;
		public int absorb_hp_;
		public int combo_count_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDialogData
	{
		public string contextStr_;
		public int dialog_sid_;
		public int dialog_type_;
		public string contestStr2_;
		public string contextStr3_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDropRankItemData
	{
		public int guid_;
		public int activity_id_;
		public int exchange_times_;
		public int cost_id_;
		public int cost_num_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDropRankRewardData
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEnhancePromotion
	{
		public int id_;
		public string c_headIcon_;
		public string c_childIcon_;
		public string c_jumpSys_;
	}

	/// <summary>
	/// level_ and star_ are bytes at 4 and 5, then two padding bytes put level_full_ at 8. attrs_
	/// is read as SPropEntity records by getAttrs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquip
	{
		public int id_;
		public byte level_;
		public byte star_;
		public int level_full_;
		public int star_full_;
		public int exp_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] attrs_;

		public List<SPropEntity> getAttrs()
		{
			return readRecords<SPropEntity>(attrs_);
		}
	}

	/// <summary>
	/// drop_money_cost_ is a long at 0, card_level_limit_ a byte at 8, display_star_ an int at 12
	/// after three padding bytes, and the cost addresses start at 16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipAwaken
	{
		public long drop_money_cost_;
		public byte card_level_limit_;
		public int display_star_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] costs_;

		public List<SCostEntity> getCosts()
		{
			return readRecords<SCostEntity>(costs_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipConf
	{
		public string iconAwaken_;
		public string nameAwaken_;
		public string icon_;
		public string name_;
		public byte star_;
		public int strengthen_flag_;
		public int exp_item_effect_;
		public int show_getpath_sid_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipEffectData
	{
		public string prop_desc_;
		public float value_;
		public string action_;
	}

	/// <summary>
	/// costs_ is the only array here, and getCosts reads it as SCostEntity records at call time.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipStrengthen
	{
		public int display_qual_;
		public int display_level_;
		public int exp_;
		public int break_mark_;
		public int display_level_toplimit_;
		public int leader_level_limit_;
		public byte card_level_limit_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] costs_;

		public List<SCostEntity> getCosts()
		{
			return readRecords<SCostEntity>(costs_);
		}
	}

	/// <summary>
	/// Same cost tail as SEquipStrengthen, but with only two fields before it, so costs_ starts at
	/// offset 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SEquipStrengthenBreak
	{
		public int leader_level_limit_;
		public byte card_level_limit_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] costs_;

		public List<SCostEntity> getCosts()
		{
			return readRecords<SCostEntity>(costs_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_Active
	{
		public int last_save_;

		/// <summary>
		/// Indexed by Family_Build_Def values through GetBuildLev. The ten slots cover Max (8) and
		/// one value beyond it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] build_lev_;

		/// <summary>
		/// The family's buildings, as build_lev_ holds their levels: the main hall and the seven
		/// buildings FamilyBuildMgrSys maps its function types to. Max (8) is no building, the
		/// value GetBuildDefIndex falls back to; build_lev_ is 10 long, as FamilyTableCell's arrays
		/// that the same index reads, so that value reads level 0.
		/// </summary>
		public enum Family_Build_Def
		{
			enum_family_build_main,
			XueQiu,
			ShouHuDian,
			YaoDing,
			QiangWeiWu,
			LuoShuZhen,
			Ornaggun,
			CaoMaJiao,
			Max,
			/// <summary>
			/// The names other screens read these buildings under: the chamber is the main hall, the
			/// slots' temple and tree QiangWeiWu (FamilyFuncType.Slots), the fete's pray YaoDing
			/// (FamilyFuncType.FeteSys), the shop Ornaggun (FamilyFuncType.Shop).
			/// </summary>
			Chamber = enum_family_build_main,
			fbf_chamber = enum_family_build_main,
			FBD_BUILD_CENTER = enum_family_build_main,
			_Family_Build_Main = enum_family_build_main,
			Build_CDragonTemple = QiangWeiWu,
			Temple = QiangWeiWu,
			FAMILY_TREE_ID = QiangWeiWu,
			Family_Build_FetePray = YaoDing,
			_Family_Build_Shop = Ornaggun
		}

		public int GetBuildLev(Family_Build_Def build)
		{
			// Aliases share their target's value, so GetBuildLev(Temple) reads build_lev_[4], the
			// same slot as QiangWeiWu, and Chamber reads slot 0. A value cast from outside 0 to 9
			// throws IndexOutOfRangeException.
			return build_lev_[(int)build];
		}
		/// <summary>
		/// The nested enum and the method take no space in the layout, so coin_ directly follows
		/// build_lev_ at 4 + 40 = 44, and stone_ sits at 48.
		/// </summary>
		public int coin_;
		public int stone_;
		public int family_limit_type;
		public int family_limit_value;
		public int family_auto_join;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_ChestInfo
	{
		public int pos_id;
		public int get_;
		public int chest_id;
	}

	/// <summary>
	/// guid_ is a long at 0 and is followed by two string pointers, so lev_ and every later int
	/// depend on pointer width.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_FamilyBase
	{
		public long guid_;
		public string leader_name_;
		public string name_;
		public int lev_;
		public int num_;
		public int icon_;
		public int family_limit_type;
		public int family_limit_value;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_FamilyInfo_Pack
	{
		public int lev_;
		public string notice_;
		public string family_name_;
		public long family_id_;
		public int icon_;
		public string leader_name_;
		public int member_num_;
		public long leader_id_;
		public long create_time_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_Log_Pack
	{
		public string param1_;
		public string param2_;
		public long save_time_;
		public int template_;
		public string param3_;
		public string param4_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamily_RobberInfo
	{
		public int node_id;
		public int robber_id;
		public int robber_state;
		public int pos_id;
		public long fight_playerID;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamilyPlayer_Active
	{
		public int last_save_;
		public int salary_;
		public int get_salary_;
		public int donate_times_;
		public int pray_num;
		public int last_week_salary;
		public int last_week_contrib;
		/// <summary>
		/// get_chest_reward is the last field, ten inline ints copied at marshal time.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] get_chest_reward;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFamilyPlayer_Pack
	{
		public long player_id_;
		public int lev_;
		public string name_;
		public int rank_;
		public int vip_;
		public int family_id_;
		public int state_;
		public int prof_;
		public long joinTime_;
		public long lastLogin_;
		public int head_id_;
		public int online_;
		public int family_contrib_;
		public int family_contrib_history_;
		/// <summary>
		/// family_contrib_daily_ is a float while the other contribution counters are ints.
		/// </summary>
		public float family_contrib_daily_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFarmBuffer
	{
		public string m_pBufferName;
		public int m_nEffect;
		public long m_nTime;
		public int m_nCost;
		public string m_pBufferDes;
		/// <summary>
		/// reward_ is read through getReward as PlayerReward records when called, cut off at the
		/// first empty slot.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] reward_;

		public List<PlayerReward> getReward()
		{
			return readRecords<PlayerReward>(reward_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFarmConfig
	{
		public int m_nCondition1;
		public int m_nCondition2;
	}

	/// <summary>
	/// id_ and guid_ take 0 to 7, state_ and equip_index_ are bytes at 8 and 9, hair_plant_id_ is a
	/// short at 10 and custom_hair_color_ an int at 12. body_plant_id_ is a short at 16,
	/// custom_body_color_ is at 20 after two padding bytes, b_gem_ and source_ are bytes at 24 and
	/// 25, and expire_time_ is a long at 28.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFashionBaseInfo
	{
		public int id_;
		public int guid_;
		public byte state_;
		public byte equip_index_;
		public short hair_plant_id_;
		public int custom_hair_color_;
		public short body_plant_id_;
		public int custom_body_color_;
		public byte b_gem_;
		public byte source_;
		public long expire_time_;
		public int war_soul_effect_id_;
		public int war_soul_add_value_;
		public byte war_soul_order_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFashionData
	{
		public float buffer_scale_;
		public int guid_;
		public int is_show_;
		public int wear_limit_level_;
		public byte quality_;
		public int can_fuse_;
		public int locked_type_;
		public string descript_;
		public string name_;
		public int sell_of_ticket_;
		/// <summary>
		/// Each per-profession array has as many slots as EPlayerProfession_Max, read as an int.
		/// Changing that enum changes this record's size and every offset after the first array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public IntPtr[] icons_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public IntPtr[] atlases_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public IntPtr[] body_res_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public IntPtr[] hair_res_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public int[] default_body_colors_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public int[] default_hair_colors_;

		/// <summary>
		/// PtrToStringAnsi copies the name at call time and returns null for a zero slot. A pro_id
		/// outside 0 to EPlayerProfession_Max − 1 throws IndexOutOfRangeException.
		/// </summary>
		public string getFashionIcon(int pro_id)
		{
			return Marshal.PtrToStringAnsi(icons_[pro_id]);
		}

		public string getFashionAtlas(int pro_id)
		{
			return Marshal.PtrToStringAnsi(atlases_[pro_id]);
		}

		public string getFashionBodyRes(int pro_id)
		{
			return Marshal.PtrToStringAnsi(body_res_[pro_id]);
		}

		public string getFashionHairRes(int pro_id)
		{
			return Marshal.PtrToStringAnsi(hair_res_[pro_id]);
		}

		/// <summary>
		/// The default colours are plain ints copied when the record was read, so unlike the string
		/// getters they need no native memory at call time.
		/// </summary>
		public int getDefaultBodyColor(int pro_id)
		{
			return default_body_colors_[pro_id];
		}

		public int getDefaultHairColor(int pro_id)
		{
			return default_hair_colors_[pro_id];
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFateData
	{
		public int card_id_;
		public int index_;
		public int level_;
		public int fate_type_;
		public string fate_name_;
		public string fate_des_;
		public string fate_effect_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] need_cards;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] select_pets_;
	}

	/// <summary>
	/// old_money_ and old_coin_ are longs at 0 and 8 and old_risk_coin_ an int at 16, and the new
	/// values repeat that pattern from 20. The three pointer arrays hold 10, 20 and 20 slots and
	/// have no getters here.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFieldReward
	{
		public long old_money_;
		public long old_coin_;
		public int old_risk_coin_;
		public long new_money_;
		public long new_coin_;
		public int new_risk_coin_;
		public float player_inc_exp_;
		public float card_inc_exp_;
		public float old_play_point_;
		public float new_play_point_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] m_card_exp_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public IntPtr[] m_other_reward_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public IntPtr[] m_ex_other_reward_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightFieldArmysData
	{
		public int boss_flag_;
		public int army_id_;
		public byte card_official_rank_;
		public int card_star_level_;
		public string army_icon_;
		public int attribute_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightFieldData
	{
		public int daily_count_max_;
		public int field_type_;
		public int multiple_;
		public int add_times_;
		public int field_id_;
		public int scene_data_id_;
		public int scene_node_id_;
		public string icon_;
		public string fieldName_;
		public int is_primary_;
		/// <summary>
		/// teams_hint_ has three slots and armys_hint_ six. These counts must match the native
		/// arrays or every later field shifts.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public IntPtr[] teams_hint_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] armys_hint_;
		public int fight_ablity;
		public int m_iFlag;
		public int boss_flag_;
		public string resPath_;
		public int need_level_;
		public int start_play_point_;
		public int end_play_point_;
		public int daily_count_id_;
		public string fieldDesc_;
		public int army_formation_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightRankConfig
	{
		public string type_;
		public string name_;
		public string info_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightRankData
	{
		public double end_time_;
		public int my_fight_;
		public int my_rank_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFightRankState
	{
		public int score_;
		public byte state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFirstChargeActivityAward
	{
		public int item_id_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SForceLimitData
	{
		public int force_type_;
		public int limit_num_;
		public string des_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFortuneGift_Reward
	{
		public int guid_;
		public int activity_id_;
		public int target_num_;
		public string desc_;
		public int showGo_;
		public string jumpSys_;
		public string jumpTalk_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFriendGiftData
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFuwenStrengthenData
	{
		public float improve_factor_;
		public int need_level_;
		public int cost_num_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFuwenSuitData
	{
		public string suit_name_;
		public int suit_id_;
		public int need_num_;
		public int prop_op_type_;
		public int prop_value_;
	}

	/// <summary>
	/// pskills_ holds four addresses and pequips_ six. Three bytes follow at the same offset plus
	/// 0, 1 and 2, and card_exp_ is a float after one padding byte.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGameCard
	{
		public int card_sid_;
		public int default_skill_id_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public IntPtr[] pskills_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] pequips_;
		public byte card_level_;
		public byte card_official_rank_;
		public byte card_star_level_;
		public float card_exp_;
	}

	/// <summary>
	/// pet_level_ is a byte followed by three padding bytes before the float pet_exp_.
	/// pet_star_level_ and pet_awaken_rank_ are adjacent bytes followed by two padding bytes before
	/// the petName_ pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGamePet
	{
		public int pet_sid_;
		public byte pet_level_;
		public float pet_exp_;
		public byte pet_star_level_;
		public byte pet_awaken_rank_;
		public string petName_;
		public int pet_pid_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGamePlayer
	{
		public int player_id_;
		public string playerName_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGameUnit
	{
		public int unit_id_;
		public int card_sid_;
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
		public int showGoBtn_;
		public string c_desc_;
		public string c_jumpSys_;
		public string c_jumpTalk_;
		public int guid_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}

		/// <summary>
		/// Follows rewards_ directly in the layout, because getRewards takes no space.
		/// getGatherInfos reads the slots as GatherItemInfo records.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] gather_infos_;

		public List<GatherItemInfo> getGatherInfos()
		{
			return readRecords<GatherItemInfo>(gather_infos_);
		}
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
		public int chest_flag_;
		public int level_state_;
		public int boss_id_;
		public string accept_desc_;
		public int play_count_;
		public int finish_count_;
		public int scene_id_;
		public int field_id_;
		public string s_desc_;
		public int chest_open_times_;
		public int chest_open_max_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGodCardOneScoreRewardItem
	{
		/// <summary>
		/// Two parallel six-slot arrays of addresses, with no getters in this class.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] activity_rewards_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] item_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SGroupPurchaseConfigInfo
	{
		public int group_id_;
		public string c_icon_;
		public string c_title_;
		public int label_id_;
		public int purchase_times_;
		public int purchase_price_;
		public int purchase_type_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}

		/// <summary>
		/// discount_numbers_ and discounts_ are parallel by index, each ten long and inline, and
		/// both follow the reward addresses.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] discount_numbers_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public float[] discounts_;

		/// <summary>
		/// Discount by the number of buyers that reaches it; unused slots hold number 0.
		/// </summary>
		public Dictionary<int, float> getNumberDiscounts()
		{
			// Reads pairs until the first zero buyer count or slot 10, whichever comes first.
			// Numbers {5, 10, 0, …} with discounts {0.9, 0.8, …} give {5: 0.9, 10: 0.8}. A
			// repeated number keeps the discount of its later slot, because the indexer overwrites
			// it. A new dictionary is built on each call.
			Dictionary<int, float> discounts = new Dictionary<int, float>();
			for (int i = 0; i < discount_numbers_.Length && discount_numbers_[i] != 0; i++)
			{
				discounts[discount_numbers_[i]] = discounts_[i];
			}
			return discounts;
		}
	}

	/// <summary>
	/// Like SCarnivalConfigData, but with index_ after c_desc_, which puts rewards_ and
	/// check_points_ 4 bytes later, so the two records cannot be read with each other's type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SHolidayCarnivalConfigData
	{
		public int maxPoint_;
		public string c_title_;
		public string c_desc_;
		public int index_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] check_points_;

		public List<int> getCheckPoints()
		{
			// The same bound holds as in SCarnivalConfigData: at most 10 rewards, so at most 10
			// check points.
			return new List<int>(check_points_).GetRange(0, getRewards().Count); // each reward's check point, as the callers pair them
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SHolidayCarnivalItemsData
	{
		public int mainType_;
		public int secondType_;
		public int completeValue_;
		public string c_desc_;
		public int id_;
		public string c_jumpSys_;
		public string c_mainIcon_;
		public string c_mainTitle_;
		public int point_;
		public string c_secondTitle_;
		public int showProgress_;
		public int startDay_;
		public string c_targetType_;
		public int targetValue_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	/// <summary>
	/// SInt64Obj, SIntObj and SStrObj each wrap one value, so a single long, int or string pointer
	/// that the core returns by address can be read through PtrToStructure.
	/// </summary>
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
		public string itemName_;
		public string itemDesc_;
		public string showBoxTipsDesc_;
		public string itemOtherDesc_;
		public string dropDesc_;
		public string itemIcon_;
		public string itemIcon_left_;
		public string itemAtlas_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] materials_;
		/// <summary>
		/// synth_equip_ takes 20 bytes inline as ten ushorts, and drop_sys_ takes 10 bytes as ten
		/// bytes. Only the pointer arrays among these need following.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ushort[] synth_equip_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] equip_effect_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] drop_path_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public byte[] drop_sys_;
		/// <summary>
		/// item_effect_ is a byte right after the 10-byte drop_sys_ array, at offset +10 from its
		/// start. One padding byte follows, so item_effect_param2_ lands at +12.
		/// </summary>
		public byte item_effect_;
		public int item_effect_param2_;
		public ushort item_sid_;
		public byte show_type_;
		public int item_effect_param1_;
		public int cost_coin_;
		public byte need_level_;
		public int gift_sel_num_;
		public byte item_type_;
		public byte cost_type_;
		public int cost_value_;
		public byte quality_level_;
		public int sell_coin_;
		public ushort fragment_id_;
		public int rune_star_exp_;
		public int sell_type_;
		public byte item_effect2_;
	}

	/// <summary>
	/// item_sid_ is a ushort at 0, two padding bytes follow, and count_ is at 4.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SItemMaterialData
	{
		public ushort item_sid_;
		public int count_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SkillBuffData
	{
		/// <summary>
		/// m_buffSate holds ten addresses with no getter here. m_nCurHP and m_nMaxHP follow the
		/// array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] m_buffSate;
		public int m_nCurHP;
		public int m_nMaxHP;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SLimitSystemData
	{
		public string npc_name_;
		public int limit_level_;
		public int limit_open_server_days_;
		public int guid_;
		public int limit_field_sid_;
		public int show_type_;
		public int open_effect_type_;
		public string system_name_;
		public string dialog_str_;
		public string icon_name_;
		public string btn_name_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SLittleRechargeItem
	{
		public int consume_value_;
		public int activity_id_;
		public int day_;
		public string theme_;
		public int item_id_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	/// <summary>
	/// type_ is a byte at 0, then three ints at 4, 8 and 12.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SLotteryResultItem
	{
		public byte type_;
		public int card_id_;
		public int item_id_;
		public int num_;
	}

	/// <summary>
	/// p_id_ and begin_time_ are longs at 0 and 8, and eight ints fill 16 to 39. show_appearace_,
	/// hair_plant_id_ and body_plant_id_ are bytes at 40 to 42, so custom_hair_color_ is at 44.
	/// rob_times_ is a byte at 68, res_ a float at 72, and playerName_ a pointer at 76.
	/// hair_plant_id_ is a byte here but a short in SFashionBaseInfo.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SMineMiner_Pack
	{
		public long p_id_;
		public long begin_time_;
		public int mineral_type_;
		public int lev_;
		public int wingId_;
		public int fashioId_;
		public int prof_;
		public int vip_;
		public byte show_appearace_;
		public byte hair_plant_id_;
		public byte body_plant_id_;
		public int custom_hair_color_;
		public int custom_body_color_;
		public int headIcon_id_;
		public int info_id_;
		public int pos_;
		public int fight_ability_;
		public byte rob_times_;
		public float res_;
		public string playerName_;
	}

	/// <summary>
	/// revenge_flag is a byte after a string pointer, and log_time_ is a double aligned up to the
	/// next 4-byte boundary after it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SMineRobbedLog_Pack
	{
		public long log_id_;
		public string robber_name_;
		public byte revenge_flag;
		public double log_time_;
		public int result_;
		public int mineral_type_;
		public float profit_num_;
		public long s_p_id;
		public int s_prof_;
		public int s_lev_;
		public int headIcon_id_;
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

	/// <summary>
	/// SOfficialRankUp holds two ints, leader_level_limit_ at 0 and cost_coin_ at 4.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SOfficialRankUp
	{
		public int leader_level_limit_;
		public int cost_coin_;
	}

	/// <summary>
	/// award_seconds_ is an int in seconds, and the reward addresses follow at 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SOnlineRewardActivityItem
	{
		public int item_id_;
		public int award_seconds_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthAchment
	{
		public string m_pDes;
		public int m_nID;
		public int m_nTypeValue;
		public int m_nRewardID;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthArchData
	{
		public int m_nCount;
		public int m_status;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthData
	{
		public int m_ucState;
		public string m_pReplaye;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthSecretRandom
	{
		public string m_pDesTitle;
		public string m_pDesContent1;
		public string m_pDesContent2;
		public int m_nRewardId;
		/// <summary>
		/// m_nCard_id is ten inline ints after three string pointers and m_nRewardId.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] m_nCard_id;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SouthTrunkData
	{
		public string m_pFirstBoold;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPersonalInfo_Pack
	{
		public string Name_;
		public int headIcon_;
		public int lev_;
		public int vip_;
		public int fightability_;
		public string FamilyName_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPetAwakenData
	{
		/// <summary>
		/// getCostItems reads the slots as SCostItem records at call time.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] cost_items_;

		public List<SCostItem> getCostItems()
		{
			return readRecords<SCostItem>(cost_items_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPetData
	{
		public string petName_;
		public int pet_sid_;
		public string normalIcon_;
		public int be_human_awaken_rank_;
		public string humanIcon_;
		public string normalAtlas_;
		public string humanAtlas_;
		public int quality_;
		public int fragment_id_;
		public string humanModelRes_;
		public string normalModelRes_;
		public byte pet_sex_;
		public int attribute_type_;
		public string petDesc_;
		public int pet_type_;
		public int dec_monster_soul_num_;
		public string petTalk_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPetExpData
	{
		public float next_exp_;
	}

	/// <summary>
	/// level_limit_ and next_need_frag_num_ come before the ten cost-item addresses, which start at
	/// 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPetStarData
	{
		public int level_limit_;
		public int next_need_frag_num_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] cost_items_;

		public List<SCostItem> getCostItems()
		{
			return readRecords<SCostItem>(cost_items_);
		}
	}

	/// <summary>
	/// black_time_ is a double at 0, arena_score_ at 8, remain_reborn_time a long at 12, then seven
	/// ints from 20. clear_time_ is a long at 48, and max_serial_win_count_ is a byte at 56.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerArena
	{
		public double black_time_;
		public int arena_score_;
		public long remain_reborn_time;
		public int camp_flag_;
		public int win_count_;
		public int fail_count_;
		public int draw_count_;
		public int serial_win_count_;
		public int get_fb_flag_;
		public int finish_flag_;
		public long clear_time_;
		public byte max_serial_win_count_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerChargeTotalItems
	{
		public int item_id_;
		public int state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerExpData
	{
		public int play_point_max_;
		public float next_exp_;
		public int card_level_max_;
		public int seed_max_num_;
	}

	// The friend lists are kept with List.Sort(), which asks the record for its order; the tree does
	// not say which, so online friends come first.
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerFriendInfo : IComparable<SPlayerFriendInfo>
	{
		/// <summary>
		/// Compares the other record's online_ with this one's, which reverses the usual order.
		/// With a.online_ = 1 and b.online_ = 0, a.CompareTo(b) is 0.CompareTo(1), which is −1, so
		/// a sorts first. List.Sort is not stable, so friends with equal online_ may change order
		/// between sorts. A null other throws NullReferenceException.
		/// </summary>
		public int CompareTo(SPlayerFriendInfo other) { return other.online_.CompareTo(online_); }
		public string name_;
		public long friend_db_id_;
		public int need_refresh;
		public int level_;
		/// <summary>
		/// prof_ and vip_level_ are adjacent bytes, followed by two padding bytes before
		/// is_send_power_.
		/// </summary>
		public byte prof_;
		public byte vip_level_;
		public int is_send_power_;
		public int power_num_;
		public int is_receive_power_;
		public int headIcon_id_;
		public string family_name_;
		public int family_id;
		public int online_;
		public string server_name_;
		public long last_time_;
		public int can_callback;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPlayerMail
	{
		public long mail_sid_;
		public string sender_;
		public string theme_;
		public string content_head_;
		public string content_;
		public string content_end_;
		/// <summary>
		/// state_ is a byte after the string pointers, and time_ is a long aligned up to the next
		/// 4-byte boundary after it.
		/// </summary>
		public byte state_;
		public long time_;
		public long sender_id_;
		public int type_;
	}

	/// <summary>
	/// unlcok_money_ is a long at 8, right after two ints, and unlcok_level_ follows at 16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPracticedData
	{
		public int page_;
		public int guid_;
		public long unlcok_money_;
		public int unlcok_level_;
		public int p_model_;
		public string p_pos_;
	}

	/// <summary>
	/// pro_index_ is a byte at 0 and pro_value_ a float at 4, 8 bytes each.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SProInfo
	{
		public byte pro_index_;
		public float pro_value_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPropEntity
	{
		public int attri_index_;
		public int attri_value_;
		public byte value_type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SQuestData
	{
		public int quest_sid_;
		public byte achievement_id_;
		public int achievement_;
		public int quest_type_;
		public int sort_index_;
		public int go_type_;
		public string atlasName_;
		public string icon_;
		public string questDesc_;
		public string questTitle_;
		public string goOthers_;
		public string goParam1_;
		public int daily_reward_;
		public int daily_end_;
		public int level_limit_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRaiseSkillShow
	{
		public int stage_id_;
		public int src_id_;
		public int skill_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRechargeData
	{
		public int guid_;
		public string name_;
		public int price_;
		public int flag_;
		public string atlas_;
		public string icon_;
		public int money_first_;
		public int money_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRechargeHaveGiftData
	{
		public int guid_;
		public string desc;
		public string jump;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRedPacketRebate
	{
	}

	/// <summary>
	/// Five ints take 0 to 19, and begin_time_ is a long at 20.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRolePlatform
	{
		public int state_;
		public int card_sid_;
		public int platform_id_;
		public int exp_;
		public int minute_exp_;
		public long begin_time_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRuneStarData
	{
	}

	/// <summary>
	/// daily_begin_ and daily_end_ are doubles and are the last two fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSceneData
	{
		public int scene_data_id_;
		public string sceneTitle_;
		public int scene_type_;
		public string sceneName_;
		public int nodeIDMax_;
		public int round_max_;
		public double daily_begin_;
		public double daily_end_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSeniorChestCostItem
	{
		public int id_;
		public int cost_type_;
		public int cost_count_;
		public int base_buy_count_;
	}

	/// <summary>
	/// item_count_ is a float, unlike the int counts in SSeniorChestCostItem.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSeniorChestItem
	{
		public int id_;
		public int group_id_;
		public int sort_;
		public int item_type_;
		public int item_id_;
		public float item_count_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShareGiftRewards
	{
		public int guid_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopDiscountActivityUnitData
	{
		public int discount_num_;
		public int discount_val_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopItem
	{
		public int item_id_;
		public int item_num_;
		public int item_type_;
		public int guid_;
		public int buy_max_time_;
		public int mark_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopRefreshedItem
	{
		public int had_buy_;
		public int guid_;
		public int buy_time_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopRefreshSubstitudeItem
	{
		public int substitude_num_;
		public int substitude_id_;
		public int substitude_type_;
	}

	/// <summary>
	/// Every amount after item_id_ is a float, including money_num_, coin_ and the two key counts.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSignInData
	{
		public int vip_level_;
		public int vip_times_;
		public int card_sid_;
		public int item_id_;
		public float item_num_;
		public float money_num_;
		public float coin_;
		public float gold_key_;
		public float silver_key_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSingleConsumeUnitData
	{
		public int guid_;
		public int activity_id_;
		public int gift_limit_;
		public int consume_type_;
		public int consume_num_;
		public string desc_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillData
	{
		public int skill_raw_id_;
		public string skillRes_;
		public string skillName_;
		public int attack_go_usec_;
		public int aggression_;
		public string skillIcon_;
		public string skill_Desc_;
		public int cooldown_round_;
		public int skill_id_;
		public int target_type_;
		public int cost_angry_;
		public string skillIcon1_;
		public int isActive_;
		public int skill_show_level_;
		public string skill_short_desc_;
		public int isBeatBack_;

		/// <summary>
		/// The enum adds nothing to the layout. PASSIVE_SKILL1 is 0 and COUNT is 1.
		/// </summary>
		public enum SKILL_INDEX
		{
			PASSIVE_SKILL1,
			COUNT
		}

		/// <summary>
		/// skill_Desc_ with its placeholders filled by the numbers the core computes for the card.
		/// </summary>
		public string getSkillDesc(int local_client_id, int card_sid)
		{
			// skill_animation is filled by the core but not used for the text.
			int skill_animation = 0;
			// Eight slots, so skill_Desc_ may use placeholders {0} to {7}. A higher index throws
			// FormatException.
			double[] show_skill_params = new double[8];
			ClientImport.getSkillDescParams(local_client_id, card_sid, skill_id_, ref skill_animation, show_skill_params);
			// ConvertAll to object[] makes the eight doubles bind as separate format arguments. A
			// bare double[] is not an object[] and would be taken as the single {0}. A null
			// description yields an empty string, and numbers follow the current culture's
			// formatting. "Deals {0}% damage" with 150 in slot 0 gives "Deals 150% damage".
			return string.Format(skill_Desc_ ?? string.Empty, Array.ConvertAll(show_skill_params, p => (object)p));
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillEffectShow
	{
		public int stage_id_;
		public int unit_id_;
		public string effect_show_;
	}

	/// <summary>
	/// cost_coin_ is a long at 0 and cost_soul_ an int at 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillLevelData
	{
		public long cost_coin_;
		public int cost_soul_;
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
		public string damageName_;
		public string stateName_;
		public string attackedName_;
		public string stateShow_;
		public int state_sid_;
		public string icon_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillTarget
	{
		public int target_type_;
		public int target_id_;
	}

	/// <summary>
	/// num_ is at 0, slot_reset_total a byte at 4 with three padding bytes, then left_play_num_ at
	/// 8 and left_reset_num at 12.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSlotResult
	{
		public int num_;
		public byte slot_reset_total;
		public int left_play_num_;
		public int left_reset_num;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSmartNameData
	{
		public string smart_name_;
		public int name_id_;
		public string name_desc_;
		public string name_get_desc_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSouthAttack
	{
		/// <summary>
		/// m_nFieldID opens the record as ten inline ints, so m_nID is at 40.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] m_nFieldID;
		public int m_nID;
		public string m_pModelName;
		public string m_pName;
		public string m_pDes;
		public string m_pContent;
		public int m_nRewardID;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSpeWeaponTalentLevel
	{
		public int m_lineIdx;
		public int m_attrIdx;
		public int m_level;
		public int m_curexp;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSpurtActivityItem
	{
		public int guid_;
		public int activity_type_;
		public string desc_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] rewards_;

		public List<PlayerReward> getRewards()
		{
			return readRecords<PlayerReward>(rewards_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SStarImageData
	{
		public int need_battle_star_;
		public int need_coin_;
		public byte need_officialRank_;
		public string image_name_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] prop_names_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public double[] prop_values_;

		/// <summary>
		/// The name and value of property index; false past the last named one.
		/// </summary>
		public bool getImageDataProps(int index, ref string key, ref double value)
		{
			// Checks only the slot asked for, so a zero name at slot 2 does not stop slot 3 from
			// answering true. On false, key and value keep whatever the caller passed in.
			if (index < 0 || index >= prop_names_.Length || prop_names_[index] == IntPtr.Zero)
			{
				return false;
			}
			// The name is copied from native memory at this call, while the value comes from the
			// inline prop_values_ doubles copied with the record.
			key = Marshal.PtrToStringAnsi(prop_names_[index]);
			value = prop_values_[index];
			return true;
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SStateOperation
	{
		public int unit_id_;
		public int state_id_;
		public int op_;
		public int stage_id_;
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

	/// <summary>
	/// time_ is a long at 0, and player_name is a pointer at 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class StealMuckData
	{
		public long time_;
		public string player_name;
		public int plant_id;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STimeGodCardData
	{
	}

	/// <summary>
	/// discount_ is a float between ints, at offset 12.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STimeLimitDiscount
	{
		public int id_;
		public int activity_id_;
		public int type_;
		public float discount_;
		public int times_;
		public int param_;
		public string jumpSys_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STimeLimitedLoginState
	{
		public int days_;
		public int state_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STravelChinaDataInfo
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] player_rewards_;

		public List<PlayerReward> getPlayerReward()
		{
			return readRecords<PlayerReward>(player_rewards_);
		}
	}

	/// <summary>
	/// Three ints take 0 to 11, and remain_free_time_ is a long at 12.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class STreasureChest
	{
		public int currnt_times_;
		public int remain_;
		public int chest_sid_;
		public long remain_free_time_;
	}

	/// <summary>
	/// pskill_data_ is a raw address that nothing in this class dereferences. flag_ follows it at 4
	/// or 8, depending on pointer width.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SUnitSkill
	{
		public IntPtr pskill_data_;
		public int flag_;
	}

	/// <summary>
	/// A large record of mixed widths in native order. skill_Point_num_ is a float at 0 and
	/// skill_Point_time_ a long at 4. After the byte player_pro_id_, three padding bytes precede
	/// trank_scene_id_. The bytes apply_pvp_setting_ and real_name_flag_ share one 4-byte slot
	/// before dungeon_lottery_coin. qqvipflag and qqvip_award are adjacent bytes. m_uPetSoulNum is
	/// unsigned.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SUserPlayer
	{
		public float skill_Point_num_;
		public long skill_Point_time_;
		public int challege_sort_max_;
		public int challege_sort_;
		public int challege_old_sort_;
		public int challege_win_count_;
		public int challege_grade_;
		public int challege_left_count_;
		public long next_challege_time_;
		public int sign_today_;
		public int sign_vip_reward_;
		public long sign_time_;
		public int friend_dungeon_fatige_;
		public string playerName_;
		public int player_ability_sort;
		public int player_star_sort;
		public int player_pvp_sort;
		public int player_fight_sort;
		public int old_ability_sort;
		public int old_star_sort;
		public int old_pvp_sort;
		public int old_six_fight_sort;
		public int drop_rank_sort_;
		public int fight_by_fashion_sort_;
		public int fight_by_wing_sort_;
		public int fight_by_rune_sort_;
		public int family_sort_;
		public int south_member_sort_;
		public int south_family_sort_;
		public byte player_pro_id_;
		public int trank_scene_id_;
		public int trunk_node_id_;
		public int hard_scene_id_;
		public int hard_node_id_;
		public float play_point_;
		public int player_level_;
		public int backflow_credit_;
		public int noraml_farm_seed_;
		public int advance_farm_seed_;
		public int player_vip_level_;
		public int sign_num_;
		/// <summary>
		/// treasure_box_ is three inline ints, 12 bytes, not ten like most arrays here.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] treasure_box_;
		public int first_charge_state_;
		public byte apply_pvp_setting_;
		public byte real_name_flag_;
		public long dungeon_lottery_coin;
		public int family_contrib_;
		public int playerID_;
		public int mine_food_;
		public long money_;
		public long charge_total_money_;
		public long appearace_ticket_num_;
		public byte show_appearace_;
		public long coin_;
		public uint m_uPetSoulNum;
		public long soul_;
		public int treasure_coin_;
		public int credit_;
		public int hunshi_;
		public int risk_coin_;
		public int inspect_coin_;
		public int inspect_seniorcoin_;
		public int pvp_coin_;
		public int family_pray_coin_;
		public int act_point_;
		public int lottery_ticket1_;
		public int lottery_ticket10_;
		public int player_fashion_id_;
		public int player_wings_id_;
		public int player_defualt_fashion_id_;
		public float player_exp_;
		public int player_star_level_;
		public int player_image_index_;
		public int player_field_score_;
		public double card_exp_pool_;
		public int expedition_node_id_;
		public int expedition_pass_times_;
		public int expedition_add_hp_time_;
		public int headIcon_id_;
		public long create_time_;
		public int player_log_days_;
		public int expedition_reset_times_;
		public int expedition_difficulty_type_;
		public int last_expedion_node_;
		public int loginform;
		public int lobbyform;
		public int lobbytrace;
		public byte qqvipflag;
		public byte qqvip_award;
		public int challege_fight_ability_;
		public long play_lecture_times_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SVipFunc
	{
		public float vip_func_num;
		public string func_desc_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWarSoulActive
	{
		public int leader_level_;
		public int card_quality_;
		public int card_quality_num_;
		public int scene_star_all_num_;
		public int card_num_;
		public int the_sence_;
		public int id_;
		public string icon_;
	}

	/// <summary>
	/// The two attribute arrays are read separately, each as SAttriPair records at call time, and
	/// each stops at its own first empty slot.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWarSoulAwaken
	{
		public int rank_level_;
		public int display_level_;
		public int leader_level_limit_;
		public int cost_num_;
		public int awaken_stone_id_;
		public int awaken_stone_num_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] strengthen_attri_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] star_attri_;

		public List<SAttriPair> getStrengthenAttri()
		{
			return readRecords<SAttriPair>(strengthen_attri_);
		}

		public List<SAttriPair> getStarAttri()
		{
			return readRecords<SAttriPair>(star_attri_);
		}
	}

	/// <summary>
	/// Twelve scalar fields, one of them the float star_up_ods_, precede the ten star_attri_
	/// addresses, which start at 48.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWarSoulStar
	{
		public int star_level_;
		public int rank_;
		public int star_;
		public int break_mark_;
		public int leader_level_limit_;
		public float star_up_ods_;
		public int cost_value_;
		public int star_stone_id_;
		public int star_stone_num_;
		public int no_drop_level_money_num_;
		public int star_break_stone_id_;
		public int star_break_stone_num_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] star_attri_;

		public List<SAttriPair> getStarAttri()
		{
			return readRecords<SAttriPair>(star_attri_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWarSoulStarResonance
	{
		public int display_level_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] star_attri_;

		public List<SAttriPair> getStarAttri()
		{
			return readRecords<SAttriPair>(star_attri_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWarSoulStrengthen
	{
		public int strengthen_level_;
		public int display_level_;
		public int break_mark_;
		public int leader_level_limit_;
		public float strengthen_ods_;
		public int cost_value_;
		public int cost_item_id_;
		public int cost_item_count_;
		public int break_stone_id_;
		public int break_stone_num_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] strengthen_attri_;

		public List<SAttriPair> getStrengthenAttri()
		{
			return readRecords<SAttriPair>(strengthen_attri_);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWarSoulStrengthenResonance
	{
		public int strengthen_level_;
		public int display_level_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] strengthen_attri_;

		public List<SAttriPair> getStrengthenAttri()
		{
			return readRecords<SAttriPair>(strengthen_attri_);
		}
	}

	/// <summary>
	/// Holds the same war-soul fields as SFashionBaseInfo, but here b_gem_ and source_ come after
	/// war_soul_order_. inst_id_ is at 0, guid_ at 4, state_ and equip_index_ at 8 and 9,
	/// expire_time_ a long at 12, the war-soul ints at 20 and 24, and the three bytes at 28 to 30.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWingBaseInfo
	{
		public int inst_id_;
		public int guid_;
		public byte state_;
		public byte equip_index_;
		public long expire_time_;
		public int war_soul_effect_id_;
		public int war_soul_add_value_;
		public byte war_soul_order_;
		public byte b_gem_;
		public byte source_;
	}

	/// <summary>
	/// Holds single atlas_ and icon_ strings and also per-profession icons_ and atlases_ arrays.
	/// The getters read only the arrays.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWingsData
	{
		public float buffer_scale_;
		public string atlas_;
		public string icon_;
		public string name_;
		public string res_;
		public int guid_;
		public int is_show_;
		public int sell_of_ticket_;
		public int wear_limit_level_;
		public byte quality_;
		public int can_fuse_;
		public int locked_type_;
		public string descript_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public IntPtr[] icons_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public IntPtr[] atlases_;

		/// <summary>
		/// Copies the name at call time, returning null for a zero slot. pro_id must lie in 0 to
		/// EPlayerProfession_Max − 1.
		/// </summary>
		public string getWingsIcon(int pro_id)
		{
			return Marshal.PtrToStringAnsi(icons_[pro_id]);
		}

		public string getWingsAtlas(int pro_id)
		{
			return Marshal.PtrToStringAnsi(atlases_[pro_id]);
		}
	}

	/// <summary>
	/// lev_ is ten inline ints at 0 to 39, and min_lev_ is at 40.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class TeamMatchCell
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] lev_;
		public int min_lev_;
	}

	/// <summary>
	/// firstReward, secondReward, thirdReward and currReward are PlayerReward objects rather than
	/// IntPtr addresses, unlike the reward arrays elsewhere that readRecords follows.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class tuhaoCatInfoAttr
	{
		public int type;
		public int historicalDiamonds;
		public int todayCatTime;
		public PlayerReward firstReward;
		public PlayerReward secondReward;
		public PlayerReward thirdReward;
		public int todayMaxDiamonds;
		public int tommorrowMaxDiamonds;
		public int wishTimes;
		public int thisTimeDiamond;
		public int openActivePoint;
		public PlayerReward currReward;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class WeaponQualityAttr
	{
		public string m_attr_name;
		public int m_attr_max;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class WeaponQualityItem
	{
		public string m_desc;
		public string m_icon;
		/// <summary>
		/// Single addresses rather than arrays. getItemCost and getMoneyCost follow them one at a
		/// time, as readRecord does.
		/// </summary>
		public IntPtr item_cost_;
		public IntPtr money_cost_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] attrs_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] soaring_cost_;

		public PlayerReward getItemCost()
		{
			// Returns null for a zero address. Otherwise each call builds a new PlayerReward from
			// native memory, so two calls return two separate objects.
			return item_cost_ == IntPtr.Zero ? null : (PlayerReward)Marshal.PtrToStructure(item_cost_, typeof(PlayerReward));
		}

		public PlayerReward getMoneyCost()
		{
			return money_cost_ == IntPtr.Zero ? null : (PlayerReward)Marshal.PtrToStructure(money_cost_, typeof(PlayerReward));
		}

		public List<WeaponQualityAttr> getAttrs()
		{
			// attrs_ holds WeaponQualityAttr records and soaring_cost_ holds PlayerReward records.
			// Both are cut off at their first empty slot.
			return readRecords<WeaponQualityAttr>(attrs_);
		}

		public List<PlayerReward> getSoaringCost()
		{
			return readRecords<PlayerReward>(soaring_cost_);
		}
	}

	/// <summary>
	/// m_attr_maxexp is at 0 and m_attr_value at 4, 8 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class WeaponTalentAttrLevel
	{
		public int m_attr_maxexp;
		public int m_attr_value;
	}
}
