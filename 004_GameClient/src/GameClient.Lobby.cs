using System;
using System.Collections.Generic;

/// <summary>
/// What the login, lobby and its panels ask GameClient for that the other partial files do not hold.
/// </summary>
public abstract partial class GameClient
{
	/// <summary>
	/// Whether a time-limited shop stands in the lobby, and which: the main or the fashion shop (the
	/// two the lobby's shop button and its dialog know) while the core counts a discount activity
	/// running for it.
	/// </summary>
	public bool getTimeLimitShopAppear(ref EShopType shop_type)
	{
		foreach (EShopType type in new EShopType[] { EShopType.EST_Main, EShopType.EST_Fashion })
		{
			int progress = 0;
			int stat = 0;
			getShopDiscountActivityStateByShopType((byte)type, ref progress, ref stat);
			if (stat > 0)
			{
				shop_type = type;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The rewards (at most 5) that a global value of the core's tables names, e.g. GV_RealName.
	/// </summary>
	public int getGlobalRewards(string key_str, out List<PlayerReward> rewards)
	{
		IntPtr[] reward_ptrs = new IntPtr[MAX_REWARD];
		int ret = ClientImport.getGlobalRewards(key_str, reward_ptrs);
		rewards = readRecords<PlayerReward>(reward_ptrs);
		return ret;
	}

	/// <summary>
	/// The guids of the recharge-with-gift rewards in the core's table.
	/// </summary>
	public List<int> getRechargeHaveGiftDataIds()
	{
		return readIds(ClientImport.getRechargeHaveGiftItemIds);
	}

	/// <summary>
	/// The guids of the small recharges in the core's table.
	/// </summary>
	public List<int> getLittleRechargeDataIds()
	{
		return readIds(ClientImport.getSLittleRechargeIds);
	}

	static List<int> readIds(Func<int[], int> get_ids)
	{
		int[] datas = new int[ClientImport.TABLE_MAX_NUM];
		int num = get_ids(datas);
		List<int> ids = new List<int>();
		for (int i = 0; i < num && i < datas.Length; ++i)
		{
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// One item of a VIP gift pack.
	/// </summary>
	public class VipShopItem
	{
		public int item_type_;
		public int item_id_;
		public int item_count_;
	}

	/// <summary>
	/// The VIP gift pack of one VIP level: its prices and its items.
	/// </summary>
	public class VipShopItemGroup
	{
		public int vip_level_;
		public float original_price_;
		public float present_price_;
		public int limit_times_;
		public List<VipShopItem> vip_items_ = new List<VipShopItem>();
	}

	/// <summary>
	/// The VIP gift packs of the core's table, read group by group and item by item; an item's
	/// reading answers 0 past the group's last item.
	/// </summary>
	public List<VipShopItemGroup> getVipShopItemGroupList()
	{
		List<VipShopItemGroup> groups = new List<VipShopItemGroup>();
		for (int group_index = 0, count = ClientImport.getVipShopItemGroupCount(); group_index < count; ++group_index)
		{
			VipShopItemGroup group = new VipShopItemGroup();
			ClientImport.getVipShopItemGroupInfo(group_index, ref group.vip_level_, ref group.original_price_, ref group.present_price_, ref group.limit_times_);
			VipShopItem item = new VipShopItem();
			for (int item_index = 0; ClientImport.getVipShopItemInfo(group_index, item_index, ref item.item_type_, ref item.item_id_, ref item.item_count_) != 0; ++item_index)
			{
				group.vip_items_.Add(item);
				item = new VipShopItem();
			}
			groups.Add(group);
		}
		return groups;
	}

	/// <summary>
	/// The PvP match open now: its type and its window's begin and end times.
	/// </summary>
	public int getNowMatchPvpData(ref byte pvp_type, ref long begin_time, ref long end_time)
	{
		return ClientImport.getNowMatchPvpData(local_client_id_, ref pvp_type, ref begin_time, ref end_time);
	}

	/// <summary>
	/// A PvP type's row for a server age, or null when the core holds none.
	/// </summary>
	public SPvpData getPvpData(byte type, int opend_day)
	{
		return readRecord<SPvpData>(ClientImport.getPvpData(local_client_id_, type, opend_day));
	}

	/// <summary>
	/// The open match's rolling records (at most 10).
	/// </summary>
	public int getNowMatchPvpRollRecord(out List<SPvpRollRecord> roll_records)
	{
		IntPtr[] record_ptrs = new IntPtr[10];
		int ret = ClientImport.getNowMatchPvpRollRecord(local_client_id_, record_ptrs);
		roll_records = readRecords<SPvpRollRecord>(record_ptrs);
		return ret;
	}

	/// <summary>
	/// The extra rewards of the Hulao pass's gift of a type (at most 10).
	/// </summary>
	public int showHuLaoExReward(byte type, out List<PlayerReward> rewards)
	{
		IntPtr[] reward_ptrs = new IntPtr[10];
		int ret = ClientImport.showHuLaoExReward(local_client_id_, type, reward_ptrs);
		rewards = readRecords<PlayerReward>(reward_ptrs);
		return ret;
	}

	/// <summary>
	/// The player's PvP fight records (at most 50).
	/// </summary>
	public int getPvpFightRecord(out List<SPvpRecord> records)
	{
		IntPtr[] record_ptrs = new IntPtr[50];
		int ret = ClientImport.getPvpFightRecord(local_client_id_, record_ptrs);
		records = readRecords<SPvpRecord>(record_ptrs);
		return ret;
	}
}
