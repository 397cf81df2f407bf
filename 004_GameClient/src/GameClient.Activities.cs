using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// GameClient's nested types and native wrappers that the activity and welfare screens (003) use.
public abstract partial class GameClient
{
	/// <summary>
	/// One card slot of the lucky-day draw: the reward that the slot's drop id gives, and whether
	/// the card is already turned (show_flag_ 1).
	/// </summary>
	public class LuckReward
	{
		public byte item_pos_;
		public int reward_id_;
		public byte reward_type_;
		public float reward_count_;
		public byte show_flag_;
	}

	/// <summary>
	/// An exchange offer's state (SActivityDropItemsInfo.state_): 0 not reached, 1 can be taken,
	/// 2 taken.
	/// </summary>
	public enum reward_state
	{
		REWARD_NO = 0,
		REWARD_CAN = 1,
		REWARD_GOTTEN = 2,
	}

	/// <summary>
	/// A lucky-day activity's state: rewards taken today, rewards allowed today, cards turned so
	/// far, and the drop ids in slot order. 0 when the core holds no data for the activity yet.
	/// </summary>
	public static int getSerialLuckActInfo(int local_client_id, int act_type, ref byte reward_count, ref byte can_reward_count, ref byte cur_step, int[] drop_list, int[] drop_order)
	{
		return ClientImport.getSerialLuckActInfo(local_client_id, act_type, ref reward_count, ref can_reward_count, ref cur_step, drop_list, drop_order);
	}

	/// <summary>
	/// The reward that a lucky-day drop id gives, or null when the core has none.
	/// </summary>
	public static PlayerReward getLuckRewardInfo(int local_client_id, int act_type, int drop_id)
	{
		IntPtr p = ClientImport.getLuckRewardInfo(local_client_id, act_type, drop_id);
		if (p == IntPtr.Zero)
		{
			return null;
		}
		return (PlayerReward)Marshal.PtrToStructure(p, typeof(PlayerReward));
	}

	public static int getIDIPZeroProfitEndTime(int client_id)
	{
		return ClientImport.getIDIPZeroProfitEndTime(client_id);
	}

	/// <summary>
	/// The pray-lots reward for a number of hits, or null when the core has none.
	/// </summary>
	public PlayerReward getPrayLotsHitReward(int hit_cnt)
	{
		IntPtr p = ClientImport.getPrayLotsHitReward(hit_cnt);
		if (p == IntPtr.Zero)
		{
			return null;
		}
		return (PlayerReward)Marshal.PtrToStructure(p, typeof(PlayerReward));
	}

	/// <summary>
	/// The pray-lots rank rewards of a kind, in rank order.
	/// </summary>
	public List<SPrayLotsRankAward> getPrayLotsRankCell(int type)
	{
		IntPtr[] p = new IntPtr[50];
		if (!ClientImport.getPrayLotsRankData(type, p))
		{
			return new List<SPrayLotsRankAward>();
		}
		return readRecords<SPrayLotsRankAward>(p);
	}
}
