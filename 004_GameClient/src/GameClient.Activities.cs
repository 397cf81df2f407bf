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
