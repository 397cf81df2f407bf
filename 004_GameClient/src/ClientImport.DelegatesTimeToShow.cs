using System.Runtime.InteropServices;
using static GameClient;
using System;


#if UNITY_5
using UnityEngine;
using UnityEngine.UI;
#endif

#pragma warning disable 0649

public partial class ClientImport
{
    public delegate void ThandleTimeLimitedLoginReward(int client_id, int days, int result);
    public delegate void ThandleTimeLimitedLoginStatus(int client_id, int open, long end_time, int login_days, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] datas, int size);
    public delegate void ThandleTimeOutAttackAi(int client_id);
    public delegate void ThandleTreasureCoinChange(int client_id, int coin);
    public delegate void ThandleTreasureKeyChange(int client_id, int type, int num);
    public delegate void ThandleTreasureSysInfo(int client_id, int gold_key, int silver_key);
    public delegate void ThandleTrueCoinReward(int client_id, int count, int money_cost, [MarshalAs(UnmanagedType.LPArray, SizeConst = 60)] int[] rewardRate);
    public delegate void ThandleUnequipCard(int client_id, byte army_formation_id, byte slot_id);
    public delegate void ThandleUnequipFashion(int client_id, byte index);
    public delegate void ThandleUnequipItem(int client_id, int card_id, byte equip_slot);
    public delegate void ThandleUnequipRuneInst(int client_id, int card_sid, byte equip_slot);
    public delegate void ThandleUnitAttackEnd(int client_id, int src_id);
    public delegate void ThandleUnitBegin(int client_id, int unit_id);
    public delegate void ThandleUnitDead(int client_id, int unit_id);
    public delegate void ThandleUnitDisplayState(int client_id, int unit_id, int new_state, string new_texture);
    public delegate void ThandleUnitPropChange(int client_id, int unit_id, string prop_name, double pro_val);
    public delegate void ThandleUnitRevive(int client_id, int unit_id);
    public delegate void ThandleUnitSkillBegin(int client_id, int unit_id, float pvp_time);
    public delegate void ThandleUnitSkillInit(int client_id, int unit_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] pskills);
    public delegate void ThandleUnlcokPlatform(int client_id, int platform_id);
    public delegate void ThandleUpdateBuyPlayPointTime(int client_id, int point_buy_time);
    public delegate void ThandleUpdateBuySkillPointTime(int client_id, int point_buy_time);
    public delegate void ThandleUpdateFriendInfo(int client_id, IntPtr info);
    public delegate void ThandleUpdateFriendPower(int client_id, long p_id, int num, int state, int type);
    public delegate void ThandleUpdateMiningRsp(int client_id, int ret, IntPtr miner);
    public delegate void ThandleUpdatePFieldID(int client_id, int field_id);
    public delegate void ThandleUpdatePreventionInfo(int client_id, byte ucSended, int nTotalSec);
    public delegate void ThandleUpdatePvpApplyList(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] long[] end_time, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] long[] player_db_id);
    public delegate void ThandleUpdatePvpReceiveList(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] long[] end_time, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] player_info);
    public delegate void ThandleUpdateQQFriends(int client_id, IntPtr info);
    public delegate void ThandleUpdateRecentContacts(int client_id, IntPtr info);
    public delegate void ThandleUseGiftBox(int client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] items);
    public delegate void ThandleUseItem(int client_id, int item_sid, int item_count);
    public delegate void ThandleUseRuneBox(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] int[] runes);
    public delegate void ThandleUserData(int client_id, IntPtr player_ptr, [MarshalAs(UnmanagedType.LPStr)] string player_name);
    public delegate void ThandleVipChange(int client_id, int vip_level);
    public delegate void ThandleWishingTreeBrowseLogs(int client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] logs);
    public delegate void ThandleWishingTreeInfo(int client_id, long p_id, int home_cur_wish_count, int home_wish_lev, int home_wish_stat, long home_wish_time, int max_count, long fresh_daily_time, int player_wish_count, long player_wish_time, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] long[] family_player_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] long[] family_player_wish_time);
    public delegate void ThandleWorldBroadCast(int client_id, [MarshalAs(UnmanagedType.LPStr)] string bc_msg, int priority);
    public delegate void ThandleWorldShowCard(int client_id, [MarshalAs(UnmanagedType.LPStr)] string player_name, int card_id);
    public delegate void ThandleWorldShowItem(int client_id, [MarshalAs(UnmanagedType.LPStr)] string player_name, int item_id);
    public delegate void ThandleXGModifySwitchRsp(int client_id, int ret);
    public delegate void ThandleXGRequestSwitchRsp(int client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] int[] XGSwitchStatus);
    public delegate void TshowAttack(int client_id, int src_id, IntPtr pskill_data, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] pDamages, int count1, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] pstates, int count2, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] effect_show, int count3, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] raise_shows);
    public delegate void TshowAttackBack(int client_id, int src_id, SSkillData skill_data);
    public delegate void TshowAttackBegin(int client_id, int attack_id, int src_id, SSkillData skill_data);
    public delegate void TshowAttackEnd(int client_id, int attack_id, int src_id, int target_id, int corp0_kill, int corp1_kill, SSkillData skill_data);
    public delegate void TshowAttackerEnd(int client_id, int attack_id, int src_id, SSkillData skill_data);
    public delegate void TshowStateDamage(int client_id, int src_id, IntPtr pskill_state, IntPtr pDamage);
}
