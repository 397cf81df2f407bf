/*
 * Holds plain data for one family row and for the family-creation panel, filled from game-client
 * network messages and client globals. FamilyData can be built from either a family base record or
 * a family info pack, and both paths derive member capacity from the family level through the
 * client's max-member lookup. FamilyCreateData reads the player's money, the creation cost and the
 * required level once, at construction.
 */
using ProtoBuf;
using UnityEngine;

namespace FamilyList
{
	public class FamilyData
	{
		public FamilyData(GameClient.SFamily_FamilyBase data, bool appliesCanClick, bool rndCanClick, bool applie)
		{
			this.m_guide = data.guid_;
			this.m_level = (int)data.lev_;
			this.m_num = (int)data.num_;
			this.m_name = data.name_;
			this.m_leaderName = data.leader_name_;
			this.m_rndCanClick = rndCanClick;
			this.m_appliesCanClick = appliesCanClick;
			this.m_totalNum = GameClient.game_client_.getFamilyMaxMemberNum((int)data.lev_);
			this.m_applie = applie;
			// A limit type of 0 is stored as -1, which the row view treats as no level limit
			// because it shows a limit only when it is above zero.
			if (data.family_limit_type == 0)
			{
				this.m_limit = -1;
			}
			else
			{
				this.m_limit = (int)data.family_limit_value;
			}
		}

		public FamilyData(GameClient.SFamily_FamilyInfo_Pack data, bool appliesCanClick, bool rndCanClick, bool applie, long leaderid)
		{
			this.SetData(data, appliesCanClick, rndCanClick, applie, leaderid);
		}

		public void SetData(GameClient.SFamily_FamilyInfo_Pack data, bool appliesCanClick, bool rndCanClick, bool applie, long leaderId)
		{
			this.m_guide = data.family_id_;
			this.m_level = (int)data.lev_;
			this.m_num = (int)data.member_num_;
			this.m_name = data.family_name_;
			this.m_leaderName = data.leader_name_;
			this.m_rndCanClick = rndCanClick;
			this.m_appliesCanClick = true;
			// Capacity comes from the level, so the row view can show current members against it,
			// for example 12/30.
			this.m_totalNum = GameClient.game_client_.getFamilyMaxMemberNum(data.lev_);
			this.m_applie = applie;
			this.m_leaderId = leaderId;
		}

		public long m_guide;

		public int m_level;

		public int m_num;

		public int m_totalNum;

		public string m_badge;

		public string m_badgeAtlas;

		public string m_name;

		public string m_leaderName;

		public bool m_rndCanClick;

		public bool m_appliesCanClick;

		public bool m_applie;

		public long m_leaderId;

		/// <summary>
		/// The row view compares this with the player's level to color its limit label.
		/// </summary>
		public int m_limit;
	}

	public class FamilyCreateData
	{
		public FamilyCreateData()
		{
			// Without a player object m_totalMoney stays at 0.
			if (GameClient.game_client_.player_ != null)
			{
				this.m_totalMoney = (int)GameClient.game_client_.player_.money_;
			}
			this.m_costMoney = (int)GameClient.game_client_.getGlobalVar("GV_Family_CreateNeedMoney");
			this.m_limitLevel = (int)GameClient.game_client_.getGlobalVar("GV_Family_CreateNeedLev");
		}

		public readonly int m_badgeID;

		public readonly string m_badge;

		public readonly string m_badgeAtlas;

		public readonly int m_costMoney;

		public readonly int m_totalMoney;

		public readonly int m_limitLevel;
	}
}
