/*
 * Drives the variety store activity page in the welfare screen. Show loads the page prefab
 * asynchronously, and CallBack0 builds a VarietyStoreUI once and fills it. The Go button handler
 * leaves the welfare screen for the shop. Countdown text is lave_time from the store data minus a
 * per-second counter kept on the core object; UpdateSys advances that counter, and server events
 * also trigger a redraw. Opened and HaveReward answer the welfare screen's queries from the data
 * manager and from a PlayerPrefs flag that the Go button sets.
 */
using System.Collections.Generic;
using System;
using System.Runtime;
using Logic;
using Utility;
using static GameClient;
using Module;
using UnityEngine;
using ProtoBuf;
using Protocol;



public class VarietyStoreMgr : IEventHandler, IVarietyStoreCall
{
	float timer;

	/// <summary>
	/// Unscaled time at which the last server event arrived; activityOverTime measures elapsed
	/// seconds from it.
	/// </summary>
	float timeStamp;
	int serverleftTime;

	private static VarietyStoreMgr _instance;
	
	public List<string> refreshItemNames = new List<string>();
	
	public GameObject m_UIObjTemp = null;


	private VarietyStoreUI m_viewInstance;
	private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic = null;






	private VarietyStoreMgr()
	{

	}

	/// <summary>
	/// Lazily creates the single instance on first call.
	/// </summary>
	public static VarietyStoreMgr getInstance()
	{

		if (_instance == null)
		{
			_instance = new VarietyStoreMgr();
		}
		return _instance;
	}
	

	
	public bool HandleMessage(GameEvent evt)
	{
		if(evt.EvtType == EventMainType.FromServer)
		{
			FromServerData data = evt.Para as FromServerData;
			// For every server event, the fourth parameter is read as remaining seconds and its
			// arrival time is stored, then the countdown is redrawn.
			serverleftTime = (int)data.m_paraList[3];
			timeStamp = Time.unscaledTime;
			upDateUICutDown();
		}
		return false;
	}

	public bool IsHasHandler(GameEvent evt)
	{
		return false;
	}
	
	public void Show()
	{
		EldaRaCore.GetIntance().GetAssetBundlePoolMgr()
					.GetAssetBundleByPath(VarietyStoreUI.prefabPath, CallBack0);
	}
	
	private void CallBack0(UnityEngine.Object obj, params object[] _params)
	{
        if(null == obj)
        {
            return;
        }
        m_UIObjTemp = obj as GameObject;
		
		// The view is built and filled only when none exists or its object has been destroyed;
		// otherwise the existing page is just reactivated and keeps its earlier text.
		if(m_viewInstance == null || m_viewInstance.gameObject == null)
		{
			m_viewInstance = new VarietyStoreUI(this, m_UIObjTemp);
			SetData();
		}
		m_viewInstance.gameObject.SetActive(true);
    }
	private  void SetData()
	{
		if (m_viewInstance != null || (m_viewInstance.gameObject != null && 
		                               EldaRaCore.GetIntance().GetDataMgr().isOpenForRefreshStore == true)) {
			SActivityIndexItem indexItem = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.RefreshStore);
		    string description=string.Empty ;
		
			if (indexItem != null) {
				description=indexItem.description_;
			}
			string activityTiem = string.Empty;
			var tmpBegintime = GameClient.getDateTime(EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreData().begin_time);
			var tmpEndTime = GameClient.getDateTime(EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreData().end_time);
			activityTiem = PubMethod.GetBeginEndTime(tmpBegintime, tmpEndTime);

			var countDown = (EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreData().lave_time).ToString();

			m_viewInstance.SetData(description,activityTiem);
			upDateUICutDown();
			// Clears the data manager's refresh flag after the page has been filled.
			EldaRaCore.GetIntance().GetDataMgr().isOpenForRefreshStore = false;

		}
	}
	/// <summary>
	/// Stores 1 under refreshStore, which makes HaveReward false from then on. It then closes the
	/// welfare screen and requests a switch to the shop.
	/// </summary>
	public void OnClickGoBtn(GameObject go)
	{
		//参加杂货铺
		//跳转至杂货铺
		PlayerPrefs.SetInt("refreshStore",1);
		//先关闭福利界面
		EldaRaCore.LeaveCheckSys(ELimitSystemType.TYPE_SHARE_WELFARE);
		//先关闭界面
		if (WelfareSysManager.getInstance() != null) {
			WelfareSysManager.getInstance().hide();
		}
			
		ESubSys subSys = ESubSys.Shop;
		
		ChangeSysWithPara(new ChangeSysPara(subSys));
	}
	void ChangeSysWithPara(ChangeSysPara para)
	{
		// A non-empty result from the open check is shown to the player as a flash dialog.
		var errMessage = PubMethod.ChangeSysCheckOpen(para);
		if (!string.IsNullOrEmpty(errMessage))
		{
			PublicDialogSys.GetInstance().ShowFlashDialog(errMessage);
		}
	}
	public void Hide()
	{
		if (m_viewInstance != null)
		{
			m_viewInstance.Enable(false);
		}
	}
	
	public void Destroy()
	{
		if (m_viewInstance != null)
		{
			m_viewInstance.Destroy();
			m_viewInstance = null;
		}
	}

	public bool Opened(ActivityType type)
	{
		return EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreDataState();
	}
	
	/// <summary>
	/// True only while the store data's open_flag is set and the Go button has not yet stored 1
	/// under refreshStore; an unset pref reads as 0.
	/// </summary>
	public bool HaveReward()
	{
		return EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreData().open_flag &&
						PlayerPrefs.GetInt ("refreshStore") == 0;
	}

	public void UpdateSys(double time)
	{
		timer += Time.deltaTime;
		// Fires about once per second. Resetting to zero instead of subtracting drops the
		// overshoot: frames of 0.4, 0.4 and 0.3 s reach 1.1 s, and the extra 0.1 s is lost.
		if(timer>=1.0f){
			timer=0.0f;
			EldaRaCore.GetIntance().timerForRefreshStore++;
			upDateUICutDown();
		}

	}

	private void upDateUICutDown()
	{
		// Remaining seconds are lave_time minus the shared counter; for example, lave_time 3700
		// after 100 ticks gives 3600, shown as 01:00:00.
		var dateTime= EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreData().lave_time;
		if(m_viewInstance != null)
			m_viewInstance.updateCutdown(dateTime - EldaRaCore.GetIntance().timerForRefreshStore);
	}
	private int activityOverTime
	{
		get
		{
			// Remaining seconds by unscaled time since the last server event, clamped at 0;
			// lave_time 500 with 20 s elapsed gives 480.
			int time = (int)EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreData().lave_time - (int)(Time.unscaledTime - timeStamp);
			return time >= 0 ? time : 0;
		}
	}

}
