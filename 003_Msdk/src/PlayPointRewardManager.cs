/*
 * Holds the client state of the play-point reward activity and drives its panel. The lazily
 * created singleton registers for events, maps two server command names to handlers and requests
 * the activity info at once. HandlePlayPointInfo stores the open flag, end time and
 * SActivityReward list that panel and rows read through GetActivityData and GetActivityStatus.
 * Enter opens the panel only while Opened() is true and seeds a countdown that TimeUpdate lowers
 * by one per elapsed second. Item refreshes edit the stored entries and redraw the panel, and the
 * CS methods send claim and jump requests.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayPointRewardManager : IEventHandler
{
    #region define

    #endregion


    #region veriable

    /// <summary>
    /// Null until Show first runs and again after Destroy; methods that touch the panel check it
    /// first.
    /// </summary>
    public PlayPointRewardPanel objPanel;

    //Binder
    private Dictionary<string, ServerMsgHandlerDelegate> _cmdDic;

    //Data
    private bool _isOpen = false;
    /// <summary>
    /// Activity end time in the same seconds as GameClient.getDateSec(), taken from the info
    /// message.
    /// </summary>
    private long _sysTime;

    //internal Property
    private static PlayPointRewardManager instance = null;

    /// <summary>
    /// Server entries keyed by item_id_; replaced wholesale by each info message and edited in
    /// place by item refreshes.
    /// </summary>
    List<GameClient.SActivityReward> _itemDataList = new List<GameClient.SActivityReward>();
    #endregion

    #region override
    public PlayPointRewardManager()
    {
        _cmdDic = new Dictionary<string, ServerMsgHandlerDelegate>();
        _cmdDic.Add("handlePlayPointInfo", new ServerMsgHandlerDelegate(HandlePlayPointInfo));
        _cmdDic.Add("handlePlayPointItemRefresh", new ServerMsgHandlerDelegate(HandlePlayPointItemRefresh));

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
            EventMainType.FromServer,
            EventMainType.GuideEvent,
            EventMainType.ChangeSys);

		// Requests the activity info as soon as the singleton exists; the reply comes back through
		// HandleMessage to HandlePlayPointInfo.
		string cmd = string.Format("getCompetitiveActivityInfo {0}", (int)GameClient.ActivityType.ACTIVITY_PLAY_POINT_REWARD);
        EldaRaCore.HandleGMCmd(cmd);
    }
    #endregion

    #region Override Function
    public static PlayPointRewardManager Instance()
    {
        if (instance == null)
        {
            instance = new PlayPointRewardManager();
        }
        return instance;
    }
    #endregion

    #region General function

    public void Show()
    {
        // The first Show creates the panel and requests fresh info; when that reply arrives
        // HandlePlayPointInfo calls Show again if the panel is enabled and the activity open.
        if (objPanel == null)
        {
			string cmd = string.Format("getCompetitiveActivityInfo {0}", (int)GameClient.ActivityType.ACTIVITY_PLAY_POINT_REWARD);
            EldaRaCore.HandleGMCmd(cmd);
            objPanel = new PlayPointRewardPanel();
        }
        objPanel.Show();
    }

    public void Enter()
    {
        if (Opened())
        {
            Enable(true);
            Show();
            // Seconds until the end time, e.g. an end 3600 seconds after now gives 3600, shown as
            // 01:00:00; Opened() has just ensured the value is positive.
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
        if (this.objPanel == null)
        {
            return;
        }

        // Accumulates frame time and steps the countdown once per second, clamped at zero; the
        // accumulator is reset to zero instead of keeping the remainder.
        _spanTime += Time.deltaTime;
        if (_spanTime >= 1)
        {
            _spanTime = 0;
            _leftTime = Mathf.Max(_leftTime - 1, 0);
            objPanel.TimeUpdate(_leftTime);
        }
    }

    public bool Opened()
    {
        // Open only while the server flag is set and the end time is still ahead of the current
        // clock.
        return this._isOpen && this._sysTime > GameClient.getDateSec();
    }

    public bool HaveReward()
    {
        // True as soon as any stored entry has state_ 1; an empty list gives false.
        foreach (GameClient.SActivityReward reward in _itemDataList)
        {
            if (reward.state_ == 1)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// _isEnable records whether an arriving info message should show the panel; _leftTime is the
    /// countdown in seconds and _spanTime the frame-time accumulator.
    /// </summary>
    private bool _isEnable = false;
    private int _leftTime = 0;
    private double _spanTime = 0;

    public void Enable(bool enable)
    {
        _isEnable = enable;
        if (objPanel != null)
        {
            objPanel.Enable(enable);
        }
    }

    public void Exit()
    {
        Destroy();
    }

    public void Destroy()
    {
        // A second call does nothing because objPanel is already null.
        if (objPanel == null)
        {
            return;
        }
        objPanel.Destroy();
        objPanel = null;
    }
    #endregion

    #region interface function

    #region IEventHandler Implement

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData != null)
            {
                // Commands with no registered handler are ignored; the method returns false for
                // every event.
                if (_cmdDic.ContainsKey(serverData.m_cmd))
                {
                    _cmdDic[serverData.m_cmd](serverData);
                }
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
    #endregion
    #endregion

    #region server message handler

    private void HandlePlayPointInfo(FromServerData serverData)
    {
        // Parameters are read by position as type, open flag, end time and entry list; each cast
        // expects that exact type and throws InvalidCastException otherwise.
        GameClient.ActivityType type = (GameClient.ActivityType)(int)serverData.m_paraList[0];
        if (type != GameClient.ActivityType.ACTIVITY_PLAY_POINT_REWARD)
        {
            return;
        }

        _isOpen = (int)serverData.m_paraList[1] > 0;
        _sysTime = (long)serverData.m_paraList[2];
        _itemDataList = (List<GameClient.SActivityReward>)serverData.m_paraList[3];
        // Redraws only when Enter has enabled the panel and the activity is still open.
        if (_isEnable && Opened())
        {
            Show();
        }
    }

    private void HandlePlayPointItemRefresh(FromServerData serverData)
    {
        // Only the first parameter is used; a null entry or an id missing from the stored list
        // ends the handler with nothing changed.
        GameClient.SActivityReward rewardData = (GameClient.SActivityReward)serverData.m_paraList[0];
        if (rewardData == null)
        {
            return;
        }
        int id = rewardData.item_id_;
        int state = rewardData.state_;
        int cur = rewardData.cur_;

        GameClient.SActivityReward itemData = GetActivityData(rewardData.item_id_);
        if (itemData == null)
        {
            return;
        }
        // State 3 only flashes the already-claimed message and leaves the stored state alone;
        // state 2 also shows the config rewards in a reward box before the update below.
        if (state == 3)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经领取，不能重复领取");
            return;
        }
        else if (state == 2)
        {
            PlayPointItemData data = TGLocalDataManager.getInstance().GetDataMap<PlayPointItemDataMap>().getDataById(id);
            if (data != null && data.AwardList != null)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.AwardList, false, null, "Plan1");
            }
        }

        itemData.state_ = state;
        // Every stored entry receives this refresh's cur_, not only the matching one, so all rows
        // then show the same progress count.
        foreach (GameClient.SActivityReward item in _itemDataList)
        {
            item.cur_ = cur;
        }
        if (objPanel != null)
        {
            objPanel.Show();
        }
    }

    public GameClient.SActivityReward GetActivityData(int id)
    {
        // Returns null when nothing is stored yet or no entry has the id; List.Find returns the
        // first match.
        if (_itemDataList == null || _itemDataList.Count <= 0)
        {
            return null;
        }
        int _id = id;
        GameClient.SActivityReward item = _itemDataList.Find(_x => _x.item_id_ == _id);
        return item;
    }

    public EPlayPointState GetActivityStatus(int id)
    {
        GameClient.SActivityReward item = GetActivityData(id);
        if (item != null)
        {
            return (EPlayPointState)item.state_;
        }
        // Ids without a server entry report CompleteNo.
        return EPlayPointState.CompleteNo;
    }

    public void CSGetPlayPointAward(int itemID)
    {
		// E.g. item 7 sends "getActivityReward <type> 7", the middle value being the activity type
		// cast to int.
		string cmd = string.Format("{0} {1} {2}", "getActivityReward", (int)GameClient.ActivityType.ACTIVITY_PLAY_POINT_REWARD, itemID);
        EldaRaCore.HandleGMCmd(cmd);
    }

    public void CSPlayPointGo(List<GameClient.ELimitSystemType> jumpSys)
    {
        // A null or empty list does nothing.
        if (jumpSys == null || jumpSys.Count <= 0)
        {
            return;
        }
        string _reason = string.Empty;
        // For each target the welfare system is left and the target checked; an empty reason hides
        // the welfare panel and stops the loop, otherwise the welfare system is re-entered and the
        // next target tried.
        for (int i = 0; i < jumpSys.Count; i++)
        {
            EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELST_WELFARE);   //离开检查
            _reason = PubMethod.ChangeSysCheckOpen(jumpSys[i]);
            if (string.IsNullOrEmpty(_reason))
            {
                WelfareSysManager.getInstance().hide();
                break;
            }
            EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.ELST_WELFARE);    //返回检查
        }
        // The last refusal reason is flashed only when no target was opened.
        if (!string.IsNullOrEmpty(_reason))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(_reason);
        }
    }
    #endregion
}
