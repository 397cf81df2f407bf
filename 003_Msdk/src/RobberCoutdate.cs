/*
 * Tracks robber counts reported by the server through a lazily created singleton registered for
 * server events. SendRobberCoutdateCMd issues the details command once, only while m_RobberEnter
 * is set and m_exitfighted is not, then sets m_exitfighted. When handleRobberDetailsRsp arrives,
 * HandleMessage stores the used and total counts. If both flags are set, it shows the remaining
 * count as a flash message and clears both flags.
 */
using static GameClient;
using UnityEngine;

public class RobberCoutdate : IEventHandler
{
	public int m_player_count;
	public int m_guid_count;
	public bool m_exitfighted;
	public bool m_RobberEnter;
	private static RobberCoutdate _instance = null;
	public static RobberCoutdate GetInstance()
	{
		if (RobberCoutdate._instance == null)
		{
			RobberCoutdate._instance = new RobberCoutdate();
		}
		return RobberCoutdate._instance;
	}
	/// <summary>
	/// Every construction registers with the event manager, so an instance made directly with new
	/// also receives events.
	/// </summary>
	public RobberCoutdate()
	{
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]
		{
			EventMainType.FromServer
		});
	}
	public bool IsHasHandler(GameEvent evt)
	{
		if (evt.EvtType == EventMainType.FromServer)
		{
			FromServerData fromServerData = (FromServerData)evt.Para;
			return fromServerData.m_cmd == "handleRobberDetailsRsp";
		}
		return false;
	}
	public void SendRobberCoutdateCMd0()
	{
		EldaRaCore.HandleGMCmd("familyRobberDetails");
	}
	public void SendRobberCoutdateCMd()
	{
		if (this.m_RobberEnter && !this.m_exitfighted)
		{
			EldaRaCore.HandleGMCmd("familyRobberDetails");
			RobberCoutdate.GetInstance().m_exitfighted = true;
		}
	}
	public bool HandleMessage(GameEvent evt)
	{
		if (evt.EvtType == EventMainType.FromServer)
		{
			FromServerData fromServerData = evt.Para as FromServerData;
			if (fromServerData.m_cmd == "handleRobberDetailsRsp")
			{
				// paraList[0] is stored as the used count and [1] as the total; with 3 and 5, the
				// message shows 2/5.
				int usedCount = (int)fromServerData.m_paraList[0];
				int totalCount = (int)fromServerData.m_paraList[1];
				RobberCoutdate.GetInstance().m_player_count = usedCount;
				RobberCoutdate.GetInstance().m_guid_count = totalCount;
				if (this.m_exitfighted && this.m_RobberEnter)
				{
					int remainCount = RobberCoutdate.GetInstance().m_guid_count - RobberCoutdate.GetInstance().m_player_count;
					PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("今日强盗剩余次数：{0}/{1}", remainCount, RobberCoutdate.GetInstance().m_guid_count));
					this.m_exitfighted = false;
					this.m_RobberEnter = false;
				}
			}
		}
		// Returns false whether or not the event was handled.
		return false;
	}
}
