/*
 * Keeps the client-side state of a holiday carnival activity in a singleton event handler fed by
 * server messages, and drives its UI panel. getInstance builds the one instance, whose constructor
 * registers for server, guide and system-change events and sends requests for item and activity
 * info. After DestroyRes, the next getInstance call resends those requests. Enter loads the panel
 * prefabs from asset bundles, and the bundle callback creates the panel; Exit destroys the panel
 * and unloads those bundles. HandleMessage updates activity status, per-task progress and totals,
 * which the query methods and countdown properties read for the UI.
 */
using static GameClient;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One task's server record, kept by id in progressData; when it is stored, its point value
/// replaces currentPoints.
/// </summary>
public class FestiCarnivalServerData
{
	public int id;
	public int progress;
	public ECarnivalTaskStatus state;
	public int point;
}

public class FestiCarnivalSysManager : IEventHandler
{
	/// <summary>
	/// Order matters: the single-object bundleCall pairs each loaded object with the path at
	/// prefabIndex, and Exit unloads bundles by walking this same list.
	/// </summary>
	private string[] prefabPathArray = new string[] {
		"FestiCarnivalSys/FestiCarnivalItemPanel",
		"FestiCarnivalSys/FestiCarnivalSecondButton",
		"FestiCarnivalSys/FestiCarnivalItem",
		"SharePrefab/RewardItemPrefab",
		"FestiCarnivalSys/FestiCarnivalPanel",
		"FestiCarnivalSys/FestiCarnivalMainButton",
		"FestiCarnivalSys/FestiCarnivalRewardPanel",
		"FestiCarnivalSys/FestiCarnivalProgressTriangle"
	};

	private static FestiCarnivalSysManager instance;
	private UIFestiCarnivalPanelScript carnivalUI;
	private Dictionary<int, FestiCarnivalServerData> progressData;
	public ECarnivalSystemStatus currentState = ECarnivalSystemStatus.ECARNIVALSYSTEM_NOTOPEN;
	private int currentPoints;
	public bool hadGetReward;
	public int getRewardNum;
	public int days;
	private int serverPartyOverTime;
	private int serverGetRewardTime;
	private float timeStamp;
	/// <summary>
	/// Seconds accumulated by UpdateSys toward the next once-per-second UI update.
	/// </summary>
	double timer = 0d;
	private bool hadGetTotalInfo = false;
	/// <summary>
	/// Set while the server reports the activity open; together with shutDownActivity it decides
	/// whether a global status message is processed.
	/// </summary>
	private bool statusFromServer = false;
	private long timeFromServer;

	public List<int> itemOpenList;
	public int configIndex = 0; ///活动索引
	public int globalWeight = 0;
	public int globalRewardState = 0; ///全服进度奖励状态
	public bool shutDownActivity = false; ///关掉活动

	public List<ItemNormalData> CurrentItems;

	public Dictionary<string, UnityEngine.Object> prefabGoDict;
	private int prefabIndex;

	public FestiCarnivalSysManager()
	{
		// Throws if an instance already exists, so construction goes through getInstance, which
		// assigns instance only after this returns.
		if (instance != null)
		{
			throw new Exception("啊西八！！！！，你想干嘛？！！！！！！！！");
		}
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);

		EldaRaCore.HandleGMCmd("hoildaycarnivalGetItems");
		EldaRaCore.HandleGMCmd("hoildayCarnivalActInfo");
	}
	/// <summary>
	/// Set by DestroyRes so that the next getInstance call re-requests server data instead of
	/// building a new instance.
	/// </summary>
	private static bool progressNeedReload = false;
	public static FestiCarnivalSysManager getInstance()
	{
		if (instance == null)
		{
			progressNeedReload = false;
			instance = new FestiCarnivalSysManager();
		}
		else if (progressNeedReload)
		{
			//需要重新获取数据
			progressNeedReload = false;
			EldaRaCore.HandleGMCmd("hoildaycarnivalGetItems");
			EldaRaCore.HandleGMCmd("hoildayCarnivalActInfo");
		}
		return instance;
	}

	/// <summary>
	/// Rebuilds the panel's main buttons and reports true only when a panel exists.
	/// </summary>
	public bool HotUpdate()
	{
		bool ret = false;
		if (carnivalUI != null)
		{
			carnivalUI.initMainButtons();
			ret = true;
		}
		return ret;
	}

	public void Enter()
	{
		if (CurrentItems == null)
		{
			CurrentItems = new List<ItemNormalData>();
		}

		// Requests bundles only when no live panel exists and no prefab set is loaded; Exit nulls
		// prefabGoDict, which lets a later Enter load again.
		if (carnivalUI == null || carnivalUI.gameObject == null)
		{
			if (prefabGoDict == null)
			{
				EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(prefabPathArray, bundleCall);
			}
		}
	}

	/// <summary>
	/// Stores each delivered object under the path at prefabIndex and advances the index, so
	/// objects must arrive in prefabPathArray order; a path already present keeps its first object.
	/// </summary>
	private void bundleCall(UnityEngine.Object obj, params object[] _params)
	{
		if (!prefabGoDict.ContainsKey(prefabPathArray[prefabIndex]))
		{
			prefabGoDict.Add(prefabPathArray[prefabIndex], obj as GameObject);
		}
		prefabIndex++;
	}

	public void Exit()
	{
		// With no panel there is nothing to tear down, so bundles are unloaded only after a panel
		// was created.
		if (carnivalUI == null)
		{
			return;
		}
		carnivalUI.destroy();
		carnivalUI = null;

		EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
		LobbySceneMgr.GetInstance().ShowSceneFake(false);

		for (int i = 0; i < prefabPathArray.Length; i++)
		{
			EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(prefabPathArray[i]);
		}
		if (prefabGoDict != null)
		{
			prefabGoDict.Clear();
			prefabGoDict = null;
		}
	}

	/// <summary>
	/// Completion callback for the path-list load: keeps the loaded set, builds the panel, turns on
	/// the lobby's fake scene (Exit turns it off again) and pushes the current state to the panel.
	/// </summary>
	private void bundleCall(Dictionary<string, UnityEngine.Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params object[] _param)
	{
		prefabGoDict = Dic;

		carnivalUI = new UIFestiCarnivalPanelScript();
		LobbySceneMgr.GetInstance().ShowSceneFake(true);
		refreshUI();
  }

	/// <summary>
	/// Clears task progress and flags a reload for the next getInstance; it does nothing if no
	/// progress was ever received.
	/// </summary>
	public void DestroyRes()
	{
		if (progressData != null)
		{
			progressData.Clear();
			progressData = null;
			progressNeedReload = true;
		}
	}

	/// <summary>
	/// Adds frame time and refreshes the panel about once per second; at 60 frames per second that
	/// is roughly every 60 frames. Resetting to zero drops the fraction past one second.
	/// </summary>
	public void UpdateSys(double time)
	{
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			timer = 0d;
			updateUI();
		}
	}

	private void updateUI()
	{
		if (carnivalUI == null || carnivalUI.gameObject == null || !carnivalUI.gameObject.activeSelf)
		{
			return;
		}

		carnivalUI.update();
	}

	public bool HandleMessage(GameEvent evt)
	{
		if (evt.EvtType == EventMainType.FromServer)
		{
			FromServerData data = evt.Para as FromServerData;

			if (data.m_cmd == "hoildayCarnivalActInfo")
			{
				HoildayActInfo temp = (HoildayActInfo)data.m_paraList[0];
				// An open report records the end time, config index and global weight. A closed
				// report after an open one sets shutDownActivity, so the next global status
				// message is still handled and marks the activity not open.
				if (temp.act_state_)
				{
					statusFromServer = true;
					timeFromServer = temp.act_over_time_;
					configIndex = temp.act_id_;
					globalWeight = temp.total_weight_;
				}
				else if(statusFromServer)
				{
					shutDownActivity = true;
					statusFromServer = false;
				}
			}
			else if (data.m_cmd == "hoildayCarnivalActCurIndex")
			{
				// Replaced with a fresh copy of the server's open index list on every such
				// message.
				HoildayDeTialInfo tempInfo = (HoildayDeTialInfo)data.m_paraList[0];

				itemOpenList = new List<int>();
				for(int i = 0; i < tempInfo.cur_act_index_.Count; i++)
				{
					itemOpenList.Add(tempInfo.cur_act_index_[i]);
				}
			}

			if (data.m_cmd == "HandleHoildayCarnivalItemStatusCmd")
			{
				FestiCarnivalServerData carnivalInfo = (FestiCarnivalServerData)data.m_paraList[0];

				// Pending reward items are shown in a reward dialog and cleared before the new
				// state is applied.
				if ((CurrentItems != null) && (CurrentItems.Count > 0))
				{
					RewardBoxDialogUIMgr.GetInstance().ShowDialog(CurrentItems);
					CurrentItems.Clear();
				}
				refreshOneCarnivalState(carnivalInfo);
				// The red-tip refresh is sent only once a full global status message has been
				// received.
				if (hadGetTotalInfo)
				{
					GameEvent tempEvt = new GameEvent();
					tempEvt.EvtType = EventMainType.LobbyRefreshRedTip;
					EldaRaCore.GetIntance().GetEventMgr().SendEvent(tempEvt);
				}
			}
			else if (data.m_cmd == "HandleHoildayCarnivalGlobaleStatusCmd")
			{
				// Global status is ignored while the activity is not reported open and no shutdown
				// is pending.
				if (!statusFromServer && !shutDownActivity)
				{
					return false;
				}
				if ((CurrentItems != null) && (CurrentItems.Count > 0))
				{
					RewardBoxDialogUIMgr.GetInstance().ShowDialog(CurrentItems);
					CurrentItems.Clear();
				}
				refreshAllCarnivalState(data.m_paraList, statusFromServer, timeFromServer);
				hadGetTotalInfo = true;
				GameEvent tempEvt = new GameEvent();
				tempEvt.EvtType = EventMainType.SystemMessageEvent;
				tempEvt.Para = "FestiCarnivalStateChange";
				EldaRaCore.GetIntance().GetEventMgr().SendEvent(tempEvt);
				tempEvt = new GameEvent();
				tempEvt.EvtType = EventMainType.LobbyRefreshRedTip;
				EldaRaCore.GetIntance().GetEventMgr().SendEvent(tempEvt);
			}
			else if (data.m_cmd == "HandleHoildayCarnGlobalRewardStatusCmd")
			{
				globalRewardState = (int)data.m_paraList[0];
			}

		}
		// Returns false for every event, whether handled or not.
		return false;
	}

	public bool IsHasHandler(GameEvent evt)
	{
		return false;
	}

	void refreshOneCarnivalState(FestiCarnivalServerData _data)
	{
		if (this.progressData == null)
		{
			this.progressData = new Dictionary<int, FestiCarnivalServerData>();
		}
		// A task already in the OVER state is final: later updates for that id are dropped and do
		// not change currentPoints.
		if ((this.progressData.ContainsKey(_data.id)) && (this.progressData[_data.id].state == ECarnivalTaskStatus.ECARNIVALTASK_OVER))
		{
			return;
		}
		this.progressData[_data.id] = _data;
		this.currentPoints = _data.point;
		refreshUI();
	}

	void refreshAllCarnivalState(List<object> list, bool m_Status, long m_Time)
	{
		if (m_Status)
		{
			// Status comes from list[0] only while the server reports the activity open; otherwise
			// it is forced to not-open. hadGetReward is true only when list[2] is exactly 1.
			currentState = (ECarnivalSystemStatus)list[0];
		}
		else
		{
			currentState = ECarnivalSystemStatus.ECARNIVALSYSTEM_NOTOPEN;
		}
		currentPoints = (int)list[1];
		hadGetReward = (int)list[2] == 1;
		days = (int)list[3];
		getRewardNum = (int)list[5];


		serverPartyOverTime = (int)m_Time;
		// The reward deadline is one day (86400 seconds) before the end time; an end of 100000
		// gives 13600. Only the end time is clamped at zero here, and timeStamp records when these
		// values arrived so the countdowns can subtract elapsed time.
		serverGetRewardTime = serverPartyOverTime - 86400;
		if (serverPartyOverTime < 0)
		{
			serverPartyOverTime = 0;
		}

		timeStamp = Time.unscaledTime;
		refreshUI();
	}
		
	void refreshUI()
	{
		if (carnivalUI == null)
		{
			return;
		}
		if (carnivalUI.gameObject == null)
		{
			return;
		}
		if (!carnivalUI.gameObject.activeSelf)
		{
			return;
		}
		carnivalUI.refresh();
	}

	public int carnivalProgress(int carnivalId)
	{
		// Ids with no stored record report 0 progress here and NOT_FINISH state below.
		if ((progressData != null)
			&& (progressData.ContainsKey(carnivalId)))
		{
			return progressData[carnivalId].progress;
		}
		return 0;
	}

	public ECarnivalTaskStatus carnivalState(int carnivalId)
	{
		if ((progressData != null)
			&& (progressData.ContainsKey(carnivalId)))
		{
			return progressData[carnivalId].state;
		}
		return ECarnivalTaskStatus.ECARNIVALTASK_NOT_FINISH;
	}

	public int getCurrentPoint()
	{
			return currentPoints;
	}

	public bool canGetReward()
	{
		// Returns false until some task status has arrived, even if the activity has ended.
		if (progressData == null)
			return false;
		///活动结束领取奖励在奖励界面的积分奖励
		FestiCarnivalConfigDataMap carnivalConfigDataMap = new FestiCarnivalConfigDataMap();
		List<SHolidayCarnivalConfigData> carnivalConfigData = GameClient.getHolidayCarnivalConfigData();
		// Rebuilds the config as CSV lines for FestiCarnivalConfigDataMap: a header line, then for
		// each entry its maxPoint, title, description, a checkpoint/type/count/id group per
		// reward, and the index last. Reward groups are written only when an entry has as many
		// checkpoints as rewards.
		string csvText = "TableTitle" + '\n';
		for (int i = 0; i < carnivalConfigData.Count; ++i)
		{
			string rowText = carnivalConfigData[i].maxPoint_.ToString() + ",";
			rowText += carnivalConfigData[i].c_title_.ToString() + ",";
			rowText += carnivalConfigData[i].c_desc_.ToString() + ",";
			for (int j = 0; j < carnivalConfigData[i].getRewards().Count; ++j)
			{
				List<int> _checkPoints = carnivalConfigData[i].getCheckPoints();
				List<PlayerReward> _rewards = carnivalConfigData[i].getRewards();
				if ((_checkPoints.Count == _rewards.Count))
				{
					rowText += _checkPoints[j].ToString() + ",";
					rowText += _rewards[j].reward_type_.ToString() + ",";
					rowText += _rewards[j].reward_count_.ToString() + ",";
					rowText += _rewards[j].reward_id_.ToString() + ",";
				}
			}
			rowText += carnivalConfigData[i].index_.ToString();

			if (i != carnivalConfigData.Count - 1)
			{
				csvText = csvText + rowText + '\n';
			}
			else
			{
				csvText += rowText;
			}
		}
		string[] strs = csvText.TrimEnd('\n').Split('\n');
		carnivalConfigDataMap.SetMapCsv(strs);
		bool checkCodition = false;
		if (carnivalConfigDataMap != null && carnivalConfigData.Count > 0)
		{
			// The threshold is the first checkpoint of the entry selected by configIndex and
			// globalWeight; with a first checkpoint of 100, 120 current points meet it, and an
			// empty checkpoint list leaves the condition false.
			var checkPoints = carnivalConfigDataMap.getData(configIndex, globalWeight).checkPoint;
			if (checkPoints.Count > 0)
			{
				checkCodition = (currentPoints >= checkPoints[0]);
			}
		}
		// True when the activity has ended, the first threshold is met and the reward was not yet
		// taken; failing that, true if any task is in the FINISH state.
		if ((currentState == GameClient.ECarnivalSystemStatus.ECARNIVALSYSTEM_END)
			&& checkCodition
			&& (!hadGetReward))
		{
			return true;
		}
		///检查所有的活动，有没达成的目标
		foreach (KeyValuePair<int, FestiCarnivalServerData> keyValue in progressData)
		{
			if (keyValue.Value.state == GameClient.ECarnivalTaskStatus.ECARNIVALTASK_FINISH)
			{
				return true;
			}
		}
		return false;
	}

	public bool systemOpen()
	{
		return statusFromServer;
	}

	/// <summary>
	/// 展示时间
	/// </summary>
	/// <value>The party over time.</value>
	public int partyOverTime
	{
		get
		{
			// Subtracts the whole seconds elapsed since the last full status message from the
			// server end time, clamped at zero; an end time of 3600 with 10.7 seconds elapsed
			// gives 3590.
			int overTime = serverPartyOverTime - (int)(Time.unscaledTime - timeStamp);
			if (overTime < 0)
			{
				overTime = 0;
			}
			return overTime;
		}
	}
	/// <summary>
	/// 领取奖励时间
	/// </summary>
	/// <value>The get reward time.</value>
	public int getRewardTime
	{
		get
		{
			// Same countdown measured against the reward deadline, which is one day before the end
			// time.
			int overTime = serverGetRewardTime- (int)(Time.unscaledTime - timeStamp);
			if (overTime < 0)
			{
				overTime = 0;
			}
			return overTime;
		}
	}
}
