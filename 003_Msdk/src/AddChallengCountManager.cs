/*
 * A singleton manager for the add-challenge-times activity panel. It registers for server and
 * system-change events and reacts to the "handleAddTimesData" server command, which shows the
 * panel once if it has already been built. Show reads the begin and end times, the first open
 * field type and the activity description from the data manager, then asks for the UI prefab
 * asynchronously; InitUI builds the panel once loading finishes. The panel's Go button calls back
 * into OnClickGoBtn, which maps sysType to a limit system type and checks that it is open.
 * UpdateSys ticks once a second and refreshes the countdown as lave_time minus the shared core
 * timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using Network;

public class AddChallengCountManager : IEventHandler, AddCountCall 
{
	/// <summary>
	/// Collects Time.deltaTime between one-second ticks in UpdateSys and is reset to 0 on each
	/// tick, so any amount over one second is dropped.
	/// </summary>
	private double timer = 0;
	private static AddChallengCountManager instance;
	private AddChallengCountUI addChallengePanel = null;
	/// <summary>
	/// Recomputed from the game client on every Opened call.
	/// </summary>
	AddChallengCountSysState openState = AddChallengCountSysState.None;
	/// <summary>
	/// Maps server command names to their handlers; HandleMessage looks up the handler here by the
	/// command string.
	/// </summary>
	private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;
	/// <summary>
	/// Holds the field_type_ of the first open entry that Show found, and is read by
	/// SwitchSceneTypeToLimitType when the Go button is clicked.
	/// </summary>
	public int sysType;
	private ELimitSystemType limitType;
	/// <summary>
	/// A latch that lets HandleAddChallengeCount call Show only once for the life of this manager.
	/// </summary>
	bool canShow = true;
	
	public AddChallengCountManager()
	{
		// Throws once getInstance has stored an instance, so any later direct construction fails.
		if( instance != null )
		{
			throw new Exception();
		}
		m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate> (){
			{"handleAddTimesData",HandleAddChallengeCount},
		};
		
		// Both FromServer and ChangeSys events are registered, but IsHasHandler only accepts
		// FromServer events.
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,EventMainType.FromServer,EventMainType.ChangeSys);

		EldaRaCore.HandleGMCmd("handleAddTimesData");

	}

	public static AddChallengCountManager getInstance()
	{
		if( instance == null )
		{
			instance = new AddChallengCountManager();
		}
		return instance;	
	}

	public bool IsHasHandler(GameEvent evt)
	{
		// Only FromServer events whose command is "handleAddTimesData" are accepted; every other
		// event returns false.
		if(evt.EvtType == EventMainType.FromServer)
		{
			FromServerData dataMap = (FromServerData)evt.Para;
			if( dataMap.m_cmd == "handleAddTimesData" )
			{
				return true;
			}
		}
		return false;
	}

	public bool HandleMessage(GameEvent evt)
	{
		if(evt.EvtType == EventMainType.FromServer)
		{
			FromServerData dataMap = evt.Para as FromServerData;
			if( dataMap.m_cmd == "handleAddTimesData" )
			{
				// The string check above ensures the key exists in m_msgHandlerDic before this
				// indexer runs.
				m_msgHandlerDic[dataMap.m_cmd](dataMap);	
			}
		}
		return false;
	}

	private void HandleAddChallengeCount(FromServerData serverData)
	{
		// Works only if a panel was already built by an earlier Show; together with canShow, the
		// server message reopens it just the first time.
		if(addChallengePanel != null){
			if(canShow)
			{
				Show();
				canShow = false;
			}
		}
	}

	public void Show()
	{
		// Loading is asynchronous, so addChallengePanel is still null right after the request; the
		// SetActive below only applies to a panel already built by an earlier call.
		if (addChallengePanel == null || (addChallengePanel.gameObject == null && EldaRaCore.GetIntance().GetDataMgr().isOpenForAddtimes))
		{
			DateTime startTime = GameClient.getDateTime(EldaRaCore.GetIntance().GetDataMgr().GetAddTimesData().begin_time);
			DateTime endTime = GameClient.getDateTime(EldaRaCore.GetIntance().GetDataMgr().GetAddTimesData().end_time);	
			// Takes the first entry with open_flag_ 1 in dictionary iteration order; if none is
			// open, sysType keeps its earlier value, which starts at 0 and falls to the default
			// branch of SwitchSceneTypeToLimitType.
			foreach (var item in EldaRaCore.GetIntance().GetDataMgr().GetAddTimesData().field_types)
			{	
				if(item.Value.open_flag_ == 1)//判断开启状态
				{
					sysType = item.Value.field_type_;
					break;
				}
			}
			string beginEnd = PubMethod.GetBeginEndTime(startTime,endTime);
			SActivityIndexItem indexData = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(GameClient.ActivityType.ACTIVITY_SYSTEM_TIMES);
			string activityTip = string.Empty;
			if (indexData != null)
			{
				activityTip = indexData.description_;
			}
			// Once the prefab loads, InitUI receives beginEnd and activityTip as _params[0] and
			// _params[1], in this order.
			EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("AddChallengeCountSys/AddChallengeCount",AssetType.AT_Ui,
			                                                               InitUI,beginEnd,activityTip);
		}

		if (addChallengePanel != null)
			addChallengePanel.gameObject.SetActive(true);
		// Clears the open request and stores 1 under "AddChallengeCount", which makes haveReward
		// return false from then on.
		EldaRaCore.GetIntance().GetDataMgr().isOpenForAddtimes = false;
		PlayerPrefs.SetInt("AddChallengeCount",1);
	}
	
	private void InitUI(UnityEngine.Object obj,params object[] _params)
	{
		if (obj == null)
			return;
		GameObject gameBase = obj as GameObject;
		// The casts depend on the argument order passed to AnsycGetResourceByPath in Show.
		string activityTime = (string)_params[0];
		string activityTip = (string)_params[1];
		addChallengePanel = new AddChallengCountUI(gameBase,this,activityTime,activityTip);
	}
	
	public void DestroySys()
	{
		if (addChallengePanel != null) 
		{
			addChallengePanel.Destroy ();
			// Setting the field to null makes the next Show load and build a new panel.
			addChallengePanel = null;
		}
	}

	public void Hide()
	{
		if (addChallengePanel != null) 
		{
			// Only deactivates the panel, so a later Show can reactivate it without loading it
			// again.
			addChallengePanel.Enable(false);
		}
	}

	public bool Opened(GameClient.ActivityType type)
	{
		openState = GameClient.game_client_.GetAddTimesActivityState()?AddChallengCountSysState.Open:AddChallengCountSysState.Closed;
		if(openState == AddChallengCountSysState.Open)
		{
			return true;
		}
		return false;
	}

	public bool haveReward()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this is true while the activity data
		// is open and Show has never stored 1.
		if(EldaRaCore.GetIntance().GetDataMgr().GetAddTimesData().open_flag
		   && PlayerPrefs.GetInt("AddChallengeCount") != 1)
		{
			return true;
		}
		return false;
	}

	public void OnClickGoBtn(GameObject go)
	{
        EldaRaCore.LeaveCheckSys(ELimitSystemType.ELST_ACTIVITY_WELFARE);
        // Sets limitType from sysType before the open check below reads it.
        SwitchSceneTypeToLimitType();

		string noOpenHint = PubMethod.ChangeSysCheckOpen(limitType);
		
		// A non-empty hint means the target system is not open and is shown as a flash dialog; the
		// welfare panel is hidden either way.
		if(!String.IsNullOrEmpty(noOpenHint))
		{
			PublicDialogSys.GetInstance().ShowFlashDialog(noOpenHint);
		}
        WelfareSysManager.getInstance().hide();
	}
	private void SwitchSceneTypeToLimitType()
	{
		// For example, sysType 6 gives ELST_ACTIVITY_TOTAL_STAR. The default branch leaves
		// limitType as it was (its default value the first time) and also checks ESS_CONSUME
		// directly.
		switch (sysType)
		{
            case 1:
                limitType = ELimitSystemType.ELST_SHILIAN;
                break;
            case 5:
                limitType = ELimitSystemType.ELST_ACTIVITY_RICHES;
                break;
            case 6:
                limitType = ELimitSystemType.ELST_ACTIVITY_TOTAL_STAR;
                break;
            case 8:
                limitType = ELimitSystemType.ELST_ACTIVITY_DAMISSION;
                break;
            case 9:
                limitType = ELimitSystemType.ELST_RECHARGE_ACTIVITY;
                break;
			case 103:
				limitType = ELimitSystemType.ELST_ACTIVITY_HARD;
				break;
            default:
                ChangeSysWithPara(new ChangeSysPara(ESubSys.ESS_CONSUME));
                break;
		}
	}
	
	public void UpdateSys(double time)
	{
		// Uses Unity's frame delta rather than the time argument; at 60 fps about 60 frames pass
		// for each one-second tick.
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			timer = 0;
			// The core timer counts elapsed seconds, and updateUI subtracts it from lave_time.
			EldaRaCore.GetIntance().timer += 1;
			updateUI ();
		}
	}
	
	private void updateUI()
	{
		// For example, lave_time 3600 after 10 ticks passes 3590 seconds to the panel.
		long cutdownTime = EldaRaCore.GetIntance().GetDataMgr().GetAddTimesData().lave_time;
		if( addChallengePanel != null)
			addChallengePanel.updateCutdown(cutdownTime - EldaRaCore.GetIntance().timer);
	}

	private void ChangeSysWithPara(ChangeSysPara para)
	{
		string noOpenHint = PubMethod.ChangeSysCheckOpen(para);
		if(!String.IsNullOrEmpty(noOpenHint))
		{
			PublicDialogSys.GetInstance().ShowFlashDialog(noOpenHint);
		}
	}
}
