using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// GameClient's nested records that the native core fills and the code reads with
// Marshal.PtrToStructure or takes as callback arguments: sequential layout, fields in the order the
// code first reads them.
public abstract partial class GameClient
{
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class ActiveOpenAtCell
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class AIExData
	{
		public byte level_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class BuffStateData
	{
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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class Family_PlayerActiveSet
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyActiveOrder
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyPray_Active
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FamilyPrayCell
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
	public class FarmData
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class FarmDataInfo
	{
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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class HomeLandWishTreeLog
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class IDIPForbiddenSystem
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class KTeamInfo_Pack
	{
		public string leaderName_;
		public int id_;
		public int scene_id_;
		public long leader_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class KTeamPartner_Pack
	{
		public string playerName_;
		public string familyName_;
		public long p_id_;
	}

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
		public int show_appearace_;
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
		public int m_nStage;
		public string male;
		public string famale;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public IntPtr[] m_sReard;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalReward
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class LoyalTeamField
	{
		public int m_nGroup;
		public int m_nTeam;
		public string teamName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public IntPtr[] m_sGenGift;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class PersonCardDetail
	{
	}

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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityIndexItem
	{
		public string title_;
		public string description_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SActivityItem
	{
		public string description_;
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
	public class SAttributeField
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
	public class SBillBoardData
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SBuffData
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SCardData
	{
		public int card_sid_;
		public byte attack_type_;
		public string cardName_;
		public string cardIcon_;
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
		public int target_id_;
		public int target_part_;
		public int damage_sum_;
		public int damage_result_;
		public int damage_back_;
		public int stage_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SDialogData
	{
		public string contextStr_;
		public int dialog_sid_;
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
		public int id_;
		public byte level_;
		public byte star_;
		public int level_full_;
		public int star_full_;
		public int exp_;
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
		public int lev_;
		public string notice_;
		public string family_name_;
		public long family_id_;
		public int icon_;
		public string leader_name_;
		public int member_num_;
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
	public class SFamilyPlayer_Active
	{
		public int last_save_;
		public int salary_;
		public int get_salary_;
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
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SFateData
	{
	}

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
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public IntPtr[] teams_hint_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public IntPtr[] armys_hint_;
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
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ushort[] synth_equip_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] equip_effect_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] drop_path_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public byte[] drop_sys_;
		public byte item_effect_;
		public int item_effect_param2_;
		public ushort item_sid_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SItemMaterialData
	{
		public ushort item_sid_;
		public int count_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SkillBuffData
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public IntPtr[] m_buffSate;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SLimitSystemData
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SMineMiner_Pack
	{
		public long p_id_;
		public long begin_time_;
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
	public class SPersonalInfo_Pack
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SPetData
	{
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
		public string name_;
		public long friend_db_id_;
		public int need_refresh;
		public int level_;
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
		public byte state_;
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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SQuestData
	{
		public int quest_sid_;
		public byte achievement_id_;
		public int achievement_;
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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRolePlatform
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SRuneStarData
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSceneData
	{
		public int scene_data_id_;
		public string sceneTitle_;
		public int scene_type_;
		public string sceneName_;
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
	public class SShopRefreshedItem
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SShopRefreshSubstitudeItem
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
		public int skill_raw_id_;
		public string skillRes_;
		public string skillName_;
		public int attack_go_usec_;
		public int aggression_;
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
		public string damageName_;
		public string stateName_;
		public string attackedName_;
		public string stateShow_;
		public int state_sid_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SSkillTarget
	{
	}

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
		public int unit_id_;
		public int state_id_;
		public int op_;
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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class StealMuckData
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
		public IntPtr pskill_data_;
		public int flag_;
	}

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
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SVipFunc
	{
	}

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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SWingsData
	{
		public float buffer_scale_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class TeamMatchCell
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class tuhaoCatInfoAttr
	{
		public int type;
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

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class WeaponTalentAttrLevel
	{
	}
}
