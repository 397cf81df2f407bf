/*
 * Keeps the client-side state of the VipDay activity and links the server with VipDayPanel. Server
 * messages arrive through HandleMessage and are dispatched by command name. The handlers store the
 * open flag, the deadline and the per-item reward list, update single items, or show a reward
 * dialog. Panels and rows read that state through GetActivityData, GetActivityStatus and
 * GetCurValue, and send requests back through CSGetAward and CSGo. Enter opens the panel and seeds
 * a countdown that TimeUpdate lowers once per second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;
using Utility;
using Module.Log;

public class VipDayManager : IEventHandler 
{
    /// <summary>
    /// 活动界面
    /// </summary>
    public VipDayPanel objPanel;

    /// <summary>
    /// Maps server command names to handlers; HandleMessage ignores any other command.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> _cmdDic;
	private int _curValue;//独立活动当前值
	private bool _isOpen;//活动是否开启
	private long _sysTime;//系统截止时间
    private List<SActivityReward> _itemDataList = new List<SActivityReward>();
    
    private static VipDayManager _instance;
    /// <summary>
    /// Set while the player has the page entered; HandleInfo shows the panel on new info only when
    /// this flag is set.
    /// </summary>
    private bool _isEnable;//生存周期内是否开启

	private int _leftTime;//倒计时（秒）
	private double _spanTime;

	public VipDayManager()
	{
		_cmdDic = new Dictionary<string, ServerMsgHandlerDelegate>()
		{
			{VipDayData.CMD_SC_Info, HandleInfo},
			{VipDayData.CMD_SC_ItemRefresh, HandleItemRefresh},
			{VipDayData.CMD_SC_ItemOperate, HandleItemOperate},
		};
		
		// Also registers for guide and system-change events, which HandleMessage ignores. The
		// constructor then requests the current state so it can arrive before the panel opens.
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);

        string strCmd = VipDayData.CMD_CS_Info;
        EldaRaCore.HandleGMCmd(strCmd);
	}

    /// <summary>
    /// Lazily creates the instance, which registers for events and requests state when first
    /// created.
    /// </summary>
    public static VipDayManager Instance()
    {
        if (_instance == null)
        {
            _instance = new VipDayManager();
        }
        return _instance;
    }
    public void Show()
    {
        // State is requested again whenever a new panel is built; the panel fills itself from
        // whatever has arrived so far and refills when later messages arrive.
        if (objPanel == null)
        {
            string strCmd = VipDayData.CMD_CS_Info;
            EldaRaCore.HandleGMCmd(strCmd);
            objPanel = new VipDayPanel();
        }
        objPanel.Show();
    }
    /// <summary>
    /// 进入每日vip活动
    /// </summary>
    public void Enter()
    {
        if (Opened())
        {
			Enable (true);
            Show();
			// Seconds left until the deadline; a deadline 3661 s from now gives 01:01:01.
			_leftTime = (int)(_sysTime - GameClient.getDateSec());
			objPanel.TimeUpdate(_leftTime);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("系统已关闭");
        }
    }

	public void TimeUpdate()
	{
		if (objPanel == null)
			return;

		_spanTime += Time.deltaTime;
		if (_spanTime >= 1.0f)
		{
			_spanTime = 0.0f;
			// Each tick of at least one second lowers the count by one, stopping at 0. Overshoot
			// beyond a second is dropped when the timer resets to zero.
			_leftTime = Mathf.Max(_leftTime - 1, 0);
			objPanel.TimeUpdate(_leftTime);
		}
	}

    public bool Opened()
    {
		// Counts as open only when the server flag is set and the deadline is still in the future.
		return _isOpen && _sysTime > GameClient.getDateSec();
    }
	
	public bool HaveReward()
    {
		foreach (SActivityReward data in _itemDataList)
		{
			// True as soon as any item is in the Complete state.
			if (data.state_ == (int)EVipDayState.Complete)
			{
				return true;
			}
		}

		return false;
    }

    public void Enable(bool enable)
    {
        _isEnable = enable;
		if (objPanel != null)
			objPanel.Enable(enable);
    }

	/// <summary>
	/// 退出系统
	/// </summary>
    public void Exit()
    {
        Destroy();
    }

	/// <summary>
	/// 游戏内存
	/// </summary>
    public void Destroy()
    {
        // The enable flag is cleared even when no panel exists, so later info messages do not
        // reopen the panel.
        _isEnable = false;
        if (objPanel == null)
            return;
        objPanel.Destroy();
        objPanel = null;
    }

	#region IEventHandler
	public bool HandleMessage(GameEvent evt)
	{
		switch (evt.EvtType)
		{
			case EventMainType.FromServer:
				FromServerData data = evt.Para as FromServerData;
				if (data != null && _cmdDic.ContainsKey(data.m_cmd))
				{
					_cmdDic[data.m_cmd](data);
				}
				break;
		}
		return false;
	}

	public bool IsHasHandler(GameEvent evt)
	{
		return false;
	}
	#endregion

    #region Handle
	private void HandleInfo(FromServerData serverData)
	{
		// Parameter 0 is the activity type, 1 the open flag as an int, 2 the deadline and 3 the
		// whole item list. Messages for other activity types are ignored.
		ActivityType actType = (ActivityType)serverData.m_paraList[0];
		if (actType != VipDayData.ACTIVITY_TYPE)
			return;
		_isOpen = (int)serverData.m_paraList[1] > 0;
		_sysTime = (long)serverData.m_paraList[2];
        // Replaces the list rather than merging it, so items missing from the message are dropped.
        _itemDataList = (List<SActivityReward>)serverData.m_paraList[3];
		
		if (_isEnable && Opened())
			Show();
	}
    
    /// <summary>
    /// 独立条目刷新
    /// </summary>
    private void HandleItemRefresh(FromServerData serverData)
    {
        SActivityReward tmpData = (SActivityReward)serverData.m_paraList[0];
        if (tmpData == null)
            return;
        
        // Only an item already in the list is updated, and unknown ids are ignored. Showing the
        // panel again rebuilds every row, so ordering and buttons follow the new state.
        SActivityReward tmpReward = GetActivityData(tmpData.item_id_);
		if (tmpReward == null)
			return;
        
		tmpReward.state_ = tmpData.state_;
        tmpReward.cur_ = tmpData.cur_;
        _curValue = tmpData.cur_;
        
        if (objPanel != null)
            objPanel.Show();
    }

    /// <summary>
    /// 独立条目操作，暂时只有领取
    /// </summary>
    private void HandleItemOperate(FromServerData serverData)
    {
        int itemID = (int)serverData.m_paraList[0];
        
		SActivityReward data = GetActivityData(itemID);
		if (data == null)
			return;
        
        // The rewards shown come from the local config for the item id, not from the message. Only
        // entries with a positive count are listed, and no dialog appears if none remain.
        SDailyVipActivityUnitData itemData = GameClient.getDailyVipData(itemID);
		if (itemData != null)
		{
            List<PlayerReward> tmpRewardList = itemData.getRewards();
            if (tmpRewardList != null)
            {
                List<ItemNormalData> tmpItemList = new List<ItemNormalData>();
                for (int i = 0; i < tmpRewardList.Count; i++)
                {
                    if (tmpRewardList[i].reward_count_ > 0)
                        tmpItemList.Add(PubMethod.GetItemNormalData(tmpRewardList[i], false, string.Empty));
                }
                if (tmpItemList.Count > 0)
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(tmpItemList);
            }
		}
    }
    #endregion

	/// <returns>The activity data.</returns>
	/// <param name="id">Identifier.</param>
	public SActivityReward GetActivityData(int id)
	{
		// Returns null for a null or empty list, or when no item has the id; otherwise returns the
		// first match.
		if (_itemDataList == null || _itemDataList.Count <= 0)
			return null;

		int _id = id;
		SActivityReward data = _itemDataList.Find(_x => _x.item_id_ == _id);
		return data;
	}

	public EVipDayState GetActivityStatus(int id)
	{
		SActivityReward data = GetActivityData(id);

		if (data != null)
		{
			return (EVipDayState)data.state_;
		}
		else
		{
			// Ids with no server data count as not complete.
			return EVipDayState.CompleteNo;
		}
	}

	public int GetCurValue(int id)
	{
		SActivityReward data = GetActivityData(id);
		if (data != null)
		{
			return data.cur_;
		}

		return 0;
	}

    public void CSGetAward(int itemID)
    {
		// The command carries the activity type, the operate code and the item id, all as
		// integers.
		string strCmd = string.Format("commerceAct_singleoperate {0} {1} {2}", (int)VipDayData.ACTIVITY_TYPE, (int)EVipDayOperateCmd.Request, itemID);
        EldaRaCore.HandleGMCmd(strCmd);
    }

    public void CSGo(List<ELimitSystemType> jumpSys)
    {
        if (null == jumpSys || jumpSys.Count <= 0)
            return;

        string strCmd = string.Empty;
        // Tries each system in turn. It leaves the welfare check before testing a system; a
        // non-empty message re-enters the check and moves on to the next system. An empty message
        // hides the welfare screen and ends the loop.
        for (int i = 0; i < jumpSys.Count; i++)
        {
            EldaRaCore.LeaveCheckSys(ELimitSystemType.TYPE_SHARE_WELFARE);
            strCmd = PubMethod.ChangeSysCheckOpen(jumpSys[i], null);
            if (string.IsNullOrEmpty(strCmd))
            {
                WelfareSysManager.getInstance().hide();
                break;
            }
            else
            {
                EldaRaCore.EnterCheckSys(ELimitSystemType.TYPE_SHARE_WELFARE);
            }
        }
        // strCmd holds the last attempt's message, so it is shown only when every system failed.
        if (!string.IsNullOrEmpty(strCmd))
            PublicDialogSys.GetInstance().ShowFlashDialog(strCmd);
    }
}
