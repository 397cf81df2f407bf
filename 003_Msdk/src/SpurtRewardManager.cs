/*
 * Holds the client state of the spurt reward activity and drives its panel. The lazily created
 * singleton registers for events, maps three server commands to handlers and sends the info
 * request at once. HandleSpurtInfo stores the open flag, end time and entry list that the panel
 * and rows read through GetActivityData and GetActivityStatus. Enter opens the panel only while
 * Opened() is true and seeds the countdown that TimeUpdate steps each second. Batch refreshes and
 * claim results edit the stored entries and redraw the panel.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpurtRewardManager : IEventHandler
{
    public SpurtRewardPanel objPanel;
    private Dictionary<string, ServerMsgHandlerDelegate> _cmdDic;

    private bool _isOpen = false;
    /// <summary>
    /// Activity end time in the same seconds as GameClient.getDateSec().
    /// </summary>
    private long _sysTime;

    //internal Property
    private static SpurtRewardManager instance = null;

    /// <summary>
    /// Server entries keyed by item_id_; replaced by each info message and edited in place by the
    /// refresh and operate handlers.
    /// </summary>
    List<SActivityReward> _itemDataList = new List<SActivityReward>();

    public SpurtRewardManager()
    {
        _cmdDic = new Dictionary<string, ServerMsgHandlerDelegate>();
        _cmdDic.Add(SpurtData.CMD_SC_SpurtInfo, new ServerMsgHandlerDelegate(HandleSpurtInfo));
        _cmdDic.Add(SpurtData.CMD_SC_SpurtItemRefresh, new ServerMsgHandlerDelegate(HandleSpurtItemRefresh));
        // Full info, a batch refresh of entries and the result of a single claim, in that order.
        _cmdDic.Add(SpurtData.CMD_SC_SpurtItemOperate, new ServerMsgHandlerDelegate(HandleSpurtItemOperate));

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
            EventMainType.FromServer,
            EventMainType.GuideEvent,
            EventMainType.ChangeSys);

        // The info request is the bare command with no parameters.
        string cmd = SpurtData.CMD_CS_SpurtInfo ;
        EldaRaCore.HandleGMCmd(cmd);

    }

    public static SpurtRewardManager Instance()
    {
        if (instance == null)
        {
            instance = new SpurtRewardManager();
        }
        return instance;
    }

    public void Show()
    {
        if (objPanel == null)
        {
			// The first Show creates the panel and re-requests info; HandleSpurtInfo shows it
			// again when the reply arrives, if enabled and open.
			string cmd = SpurtData.CMD_CS_SpurtInfo; 
            EldaRaCore.HandleGMCmd(cmd);
            objPanel = new SpurtRewardPanel();
        }
        objPanel.Show();
    }

    public void Enter()
    {
        if (Opened())
        {
            Enable(true);
            Show();
            // Seconds until the end time; Opened() has just ensured the value is positive.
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

        // Counts down one step per accumulated second, clamped at zero; the leftover fraction is
        // dropped on reset.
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
        // Open only while the server flag is set and the end time is still ahead of now.
        return this._isOpen && this._sysTime > GameClient.getDateSec();
    }

    public bool HaveReward()
    {
        // True as soon as any entry has state_ 1; an empty list gives false.
        foreach (SActivityReward reward in _itemDataList)
        {
            if (reward.state_ == 1)
            {
                return true;
            }
        }
        return false;
    }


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
        if (objPanel == null)
        {
            return;
        }
        objPanel.Destroy();
        objPanel = null;
    }

    #region IEventHandler Implement

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData != null)
            {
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

    private void HandleSpurtInfo(FromServerData serverData)
    {
        // Parameters are read by position as type, open flag, end time and entry list; replies for
        // any other activity type are skipped.
        GameClient.ActivityType type = (GameClient.ActivityType)(int)serverData.m_paraList[0];
        if (type != SpurtData.ACTIVITY_TYPE)
        {
            return;
        }

        _isOpen = (int)serverData.m_paraList[1] > 0;
        _sysTime = (long)serverData.m_paraList[2];
        _itemDataList = (List<GameClient.SActivityReward>)serverData.m_paraList[3];
        if (_isEnable && Opened())
        {
            Show();
        }
    }

    private void HandleSpurtItemRefresh(FromServerData serverData)
    {
        // A null or empty list changes nothing.
        List<GameClient.SActivityReward> rewardData = (List<GameClient.SActivityReward>)serverData.m_paraList[0];
        if (rewardData == null || rewardData.Count <= 0)
        {
            return;
        }

        foreach (var reward in rewardData) 
        {
            if (reward == null)
            {
                // A null entry or an unknown id returns from the whole handler: entries already
                // applied stay, later ones are skipped and the panel is not redrawn.
                return;
            }
            int id = reward.item_id_;
            int state = reward.state_;
            int cur = reward.cur_;

            GameClient.SActivityReward itemData = GetActivityData(reward.item_id_);
            if (itemData == null)
            {
                return;
            }
            // Only the matching entry's state and progress are overwritten.
            itemData.state_ = state;
            itemData.cur_ = cur;
        }
       
        if (objPanel != null)
        {
            objPanel.Show();
        }
    }


    private void HandleSpurtItemOperate(FromServerData serverData)
    {
        // Parameters by position are item id then state; each must be a boxed int for the cast to
        // succeed.
        int id = (int)serverData.m_paraList[0];
        int state = (int)serverData.m_paraList[1];

        GameClient.SActivityReward itemData = GetActivityData(id);
        if (itemData == null)
        {
            return;
        }
        // State 3 only flashes the already-claimed message and leaves the entry unchanged; state 2
        // also shows the item's rewards in a reward box before the update.
        if (state == 3)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经领取，不能重复领取");
            return;
        }
        else if (state == 2)
        {
            SpurtItemData data = SpurtItemDataMap.getDataById(id);
            if (data != null && data.AwardList != null)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.AwardList, false, null, "Plan1");
            }
        }

        itemData.state_ = state;
        if (objPanel != null)
        {
            objPanel.Show();
        }
    }

    public GameClient.SActivityReward GetActivityData(int id)
    {
        if (_itemDataList == null || _itemDataList.Count <= 0)
        {
            return null;
        }
        int _id = id;
        GameClient.SActivityReward item = _itemDataList.Find(_x => _x.item_id_ == _id);
        return item;
    }

    public ESpurtState GetActivityStatus(int id)
    {
        GameClient.SActivityReward item = GetActivityData(id);
        if (item != null)
        {
            return (ESpurtState)item.state_;
        }
        // Ids without a server entry report CompleteNo.
        return ESpurtState.CompleteNo;
    }

    public void CSGetSpurtAward(int itemID)
    {
        // E.g. item 12 sends "getRewardByIndex 12"; no activity type is included.
        string cmd = string.Format("{0} {1}", SpurtData.CMD_CS_SpurtAward, itemID);   
        EldaRaCore.HandleGMCmd(cmd);
    }
}
