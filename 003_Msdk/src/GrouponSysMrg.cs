/*
 * A lazily created singleton that drives the group-buy activity. It listens for server replies,
 * keeps the end time and purchase records, and owns the single UIGrouponPanel. A status reply
 * stores the seconds left and the records, loads and shows the panel, then starts a one-second
 * repeating timer that counts the end time down into the panel. A reward reply either opens a
 * resource-lack window for codes -1 and -2, or shows the reward dialog and refreshes one entry.
 * Config lookups by id read localDataList, which only GetGroupPurchaseDataByGroupId rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrouponSysMrg : IEventHandler, IVarietyStoreCall
{
	private long m_endTime;
	private List<GameClient.GroupPurchaseRecord> m_data = new List<GameClient.GroupPurchaseRecord>();
	private float timer;
	private static GrouponSysMrg _instance;
	public int groupID;
	public bool isShow = false;
	private int m_timeID;
	private UIGrouponPanel m_panel;
    public List<string> paths = new List<string>() 
    {   
		"GrouponSys/GrouponSys",
		"GrouponSys/GrouponButton",
		"SharePrefab/RewardItemPrefab",
	};
	private int m_loadCount;

	private int m_serverId;
	private int serverCmd = -1; 
	private GameClient.GroupPurchaseRecord m_record;
	private List<GroupLocalData> localDataList = new List<GroupLocalData>();
	private List<GameClient.SGroupPurchaseConfigInfo> serverDatalist = new List<GameClient.SGroupPurchaseConfigInfo>();

	/// <summary>
	/// Registration happens once, on the first getInstance call; the constructor is private, so
	/// every caller shares _instance.
	/// </summary>
	private GrouponSysMrg()
	{
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] 
        {
            EventMainType.FromServer,
            EventMainType.ChangeSys,
			EventMainType.CommonAlertWinEvent
		});
	}


    #region instance
    static bool isFrist = false;
    public static Dictionary<string, Object> m_ObjDic = new Dictionary<string, Object>();
    public static GrouponSysMrg getInstance()
    {
        if (_instance == null)
        {
            _instance = new GrouponSysMrg();
        }
        return _instance;
    }
    #endregion

    /// <summary>
    /// Only the two group-buy command names on FromServer events are claimed; every other event
    /// returns false here.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
	{
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData mData = (FromServerData)evt.Para;
            return mData.m_cmd == "HandleGrouponStatusCmd" || mData.m_cmd == "HandleGrouponRewardCmd";
        }
        return false;
	}

	public bool HandleMessage(GameEvent evt)
	{
		if(evt.EvtType == EventMainType.CommonAlertWinEvent)
		{
			List<object> tempObjectList = (List<object>)evt.Para;
            if (tempObjectList == null)
            {
                return true;
            }
			// The first list entry is read as a bool; true tears the whole activity down through
			// Destory.
			bool tempValue = (bool)tempObjectList[0];
			if(tempValue)
			{
				getInstance().Destory();
			}
		}
		if (evt.EvtType == EventMainType.FromServer) 
		{
			FromServerData tempData = evt.Para as FromServerData;
			if (tempData.m_cmd == "HandleGrouponStatusCmd") 
			{
				serverCmd = 0;
				// m_paraList[1] holds the records and m_paraList[0] holds the remaining time in
				// seconds, which Update counts down.
				m_data = (List<GameClient.GroupPurchaseRecord>)tempData.m_paraList [1];
				m_endTime = (long)tempData.m_paraList[0];
				show ();
			}
			else if(tempData.m_cmd == "HandleGrouponRewardCmd")
			{
				serverCmd = 1;
				// m_paraList[0] is either a label id or a negative code. The codes -1 and -2 open
				// the matching resource-lack window and return before any panel update.
				m_serverId = (int)tempData.m_paraList[0];	
				m_record = (GameClient.GroupPurchaseRecord)tempData.m_paraList[1];
				timer = 1;
				if(m_serverId == -1)
				{
					ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack,string.Empty,"取 消", "前 往");
					return false;
				}
				if(m_serverId == -2)
				{
					ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
					return false;
				}
				// The entry is found only if its labelID also belongs to the current groupID,
				// because GetGroupPurchaseDataById checks both. It also needs localDataList filled
				// by an earlier GetGroupPurchaseDataByGroupId call.
				GroupLocalData tempData2 = GetGroupPurchaseDataById ((int)tempData.m_paraList [0]);
				if (tempData2 != null && tempData2.rewards != null) 
				{
					RewardBoxDialogUIMgr.GetInstance ().ShowDialog (tempData2.rewards, false, null, "Plan1", false, false);
				}
				EldaRaCore.GetIntance ().GetResourceMgr ().AnsycGetResourceByPath (paths [0], AssetType.AT_Ui, HandleMessageCallBack, new object[]{ tempData });
			}
		}
		return false;
	}
	private void HandleMessageCallBack(Object obj, params object[] _params)
	{
		if (obj == null) 
		{
			return;
		}
		FromServerData tempData = _params [0] as FromServerData;
		// The panel is reused while its object exists and rebuilt only after Destory or
		// destruction, so a reward reply can also create it.
		if (m_panel == null || m_panel.gameObject == null) 
		{
			m_panel = new UIGrouponPanel (obj);
		}
		m_panel.SetData ((int)tempData.m_paraList [0], (GameClient.GroupPurchaseRecord)tempData.m_paraList [1]);
		LobbySceneMgr.GetInstance ().ShowSceneFake (true);
	}

	private void ShowCallBack(Object obj, params object[] _params)
	{
		if (obj == null) {
			return;
		}
		if (m_panel == null || m_panel.gameObject == null) {
			m_panel = new UIGrouponPanel (obj);
		}
		timer = 1.0f;
		// The new-activity mark is set only the first time, and only then is the lobby told to
		// refresh its marks.
		if (!PreserveSetting.GetInstance ().GetActivityNewMark (GameClient.ActivityType.ACTTITY_GROUPON)) {
			PreserveSetting.GetInstance ().SetActivityNewMark (GameClient.ActivityType.ACTTITY_GROUPON);
			GameEvent evt = new GameEvent ();
			evt.EvtType = EventMainType.LobbyRefreshNewMark;
			EldaRaCore.GetIntance ().GetEventMgr ().SendEvent (evt);
		}

		m_panel.Show (groupID, m_data);
		LobbySceneMgr.GetInstance().ShowSceneFake(true);
		// Killing the previous timer first keeps repeated status replies from running several
		// countdowns at once.
		if(m_timeID != 0)
		{
			TimerHelper.KillTimer(m_timeID);
		}
		m_timeID = TimerHelper.SetRepeatTimer(Update,1f);	
	}

	public void OnClickGoBtn (GameObject go)
	{
		
	}

	public void show()
	{
		if (m_data == null) {
			return;
		}
		EldaRaCore.GetIntance ().GetResourceMgr ().AnsycGetResourceByPath (paths [0], AssetType.AT_Ui, ShowCallBack, null);
    }

	private void Update()
	{
		if (m_panel != null) {
			timer = 0f;

			// Each tick removes one second and stops at zero: 3600 becomes 3599, and 0 stays 0.
			// The long is narrowed to int before it reaches the panel.
			m_endTime = Mathf.Max(((int)m_endTime - 1),0);
			m_panel.update(((int)m_endTime));
		}  
	}

	public void Destory()
	{
		// Without a panel, the timer and bundles are left alone as well.
		if (m_panel == null) {
			return;
		}
		m_panel.Destory ();
		m_panel = null;
		LobbySceneMgr.GetInstance().ShowSceneFake(false);
		EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
		TimerHelper.KillTimer(m_timeID);
		m_timeID = 0;
		// Only the GrouponSys and RewardItemPrefab bundles are released; GrouponButton is not in
		// this list.
		EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("GrouponSys/GrouponSys");
		EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SharePrefab/RewardItemPrefab");
	}

    public void ReLoginInit()
    {
        // Resetting isFrist lets the next GetInfo send the activity request again. Without this
        // reset the request is sent at most once.
        isFrist = false;
        isShow = false;
        Destory();
    }

    public void GetInfo()
    {
        if (!isFrist)
        {
            isFrist = true;
            EldaRaCore.HandleGMCmd("getGroupPurchaseActivity");
        }
    }


	public GroupLocalData GetServerGroupConfigData(GameClient.SGroupPurchaseConfigInfo serverData)
	{
		GroupLocalData data = new GroupLocalData ();
        data.groupID = serverData.group_id_;
        data.iconName = serverData.c_icon_;
        data.title = serverData.c_title_;
        data.labelID = serverData.label_id_;
        data.buyLimitNum = serverData.purchase_times_;
        data.price = serverData.purchase_price_;
        data.costType = (GameClient.ECostType)serverData.purchase_type_;
		List<GameClient.PlayerReward> templist = new List<GameClient.PlayerReward> ();
		templist = serverData.getRewards ();
		// Zero-count rewards are left out, so they never reach the reward dialog or the item list.
		for (int i = 0; i < templist.Count; i++)
		{
			if(templist[i].reward_count_ != 0)
			{
				data.rewards.Add (templist[i]);
			}
		}
		
		// Keys and values are copied in two separate passes, so personNum[i] matches discount[i]
		// only as far as both enumerations follow the same order.
		foreach(int key in serverData.getNumberDiscounts().Keys)
		{
			data.personNum.Add (key);
		}
		foreach (float value in serverData.getNumberDiscounts().Values) 
		{
			data.discount.Add (value);
		}
		return data;
	}

	public List<GroupLocalData> GetGroupDataList()
	{
		List<GroupLocalData> list = new List<GroupLocalData> ();
		// The server config is re-read and converted on every call; nothing is cached here.
		serverDatalist = GameClient.getGroupPurchaseDatas ();
		for(int i = 0; i < serverDatalist.Count; i ++)
		{
			list.Add (GetServerGroupConfigData(serverDatalist[i]));
		}
		return list;
	}
	public GroupLocalData GetGroupPurchaseDataById(int _id)
	{
		for (int i = 0; i < localDataList.Count; i++) {
			if(localDataList[i].labelID == _id && localDataList[i].groupID == groupID)
				return localDataList [i];
		}
		return null;
	}

	public List<GroupLocalData> GetGroupPurchaseDataByGroupId(int _groupId)
	{
		// Side effect: this call refreshes the localDataList cache that GetGroupPurchaseDataById
		// searches.
		localDataList = GetGroupDataList ();
		List<GroupLocalData> list = new List<GroupLocalData> ();
		for (int i = 0; i < localDataList.Count; i++) {
			if(localDataList[i].groupID == _groupId)
				list.Add(localDataList [i]);
		}
		return list;
	}

	public bool HotUpdate()
	{
		bool isShowing = false;
		if (m_panel != null && m_panel.gameObject != null && m_panel.gameObject.activeSelf) {
			EldaRaCore.HandleGMCmd ("getGroupPurchaseInfo");
			isShowing = true;
		}
		return isShowing;
	}
}

/// <summary>
/// Client copy of one group-buy entry. personNum and discount are parallel lists of tier thresholds
/// and rates, and UIGrouponPanel treats the last personNum entry as the count that fills the bar.
/// </summary>
public class GroupLocalData
{
	public int groupID;
	public int labelID;
	public string iconName;
	public string title;
	public int price;
	public int buyLimitNum;
	public List<GameClient.PlayerReward> rewards = new List<GameClient.PlayerReward> ();
	public List<int> personNum = new List<int> ();
	public List<float> discount = new List<float> (); 
	public GameClient.ECostType costType;
}
