/*
 * Singleton controller for the daily discount purchase panel. show() asks the server for the
 * current status and creates the panel if needed. It then copies the counters from the data
 * manager's shared PlayerDailyDiscountStatus into its own fields and paints them. HandleMessage
 * reacts to the server's status and purchase replies, to the buy confirmation dialog and to
 * resource-shortage jumps. A one-second repeating timer drives the countdown. Day and item configs
 * are read from GameClient tables and converted into DailyDiscountData and DailyDiscountItemsData
 * on every request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyDiscountSysManager : IEventHandler
{
	/// <summary>
	/// Created lazily by getInstance; the constructor throws if a second instance is made.
	/// </summary>
	private static DailyDiscountSysManager instance;
	
    private UIDailyDiscountPanelScript discountPanel;
    /// <summary>
    /// Id of the countdown timer. It is killed before a new one is set, so only one runs at a time.
    /// </summary>
    private int m_timerID;
    private DailyDiscountData m_dayData;
    /// <summary>
    /// Absolute deadline in GameClient.getDateSec() seconds. SetData computes it and the panel's
    /// countdown compares against it.
    /// </summary>
    private int m_endTime;

    private int m_day;
    private int m_normalLimit;
    private int m_normalCount;
    private int m_vipLimit;
    private int m_vipCount;
    /// <summary>
    /// Remaining seconds as recorded in the shared status, not a timestamp; SetData turns it into
    /// m_endTime.
    /// </summary>
    private Int64 m_recordEndTime;
    private bool m_open;

	public DailyDiscountSysManager()
    {
        if(instance != null)
        {
            throw new Exception();
        }

        // Listens for server replies, dialog results and resource-shortage jumps from the moment
        // the singleton exists.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer,
                                                                     EventMainType.GuideEvent,
                                                                     EventMainType.ChangeSys,
                                                                     EventMainType.CommonAlertWinEvent,
                                                                     EventMainType.ResoucesLackSysJumpEvt);
		
	}
	
	public static DailyDiscountSysManager getInstance()
    {
        if(instance == null)
        {
            instance = new DailyDiscountSysManager();
        }
        return instance;
	}
	
	/// <summary>
	/// Destroys the panel and clears loaded UI resources only when a panel exists. The handler is
	/// unregistered either way.
	/// </summary>
	public void Destroy()
    {
        if(discountPanel != null)
        {
            discountPanel.Destroy();
            discountPanel = null;
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }

        ///移除事件监听
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
	}

    public bool HandleMessage(GameEvent evt)
    {
        // Returning true marks the event as handled; the final return false covers everything that
        // falls through.
        if(evt == null) return true;
        
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serData = evt.Para as FromServerData;
            if (serData == null) return true;
            List<System.Object> _paralist = serData.m_paraList;
            if (serData.m_cmd == "HandleDailyDiscountTotalStatusCmd")
            {
                //玩家每日抢购状态
                if (_paralist != null && _paralist.Count == 7)
                {
                    handlePlayerDailyDiscounTotalStatus((int)_paralist[0],
                                                        (Int64)_paralist[1],
                                                        (int)_paralist[2],
                                                        (int)_paralist[3],
                                                        (int)_paralist[4],
                                                        (int)_paralist[5],
                                                        (int)_paralist[6]);
                    return true;
                }
                else
                {
    				return false;
                }
            }
            else if (serData.m_cmd == "HandleBuyDailyDiscountItemCmd")
            {
                //购买每日抢购物品结果
                if (_paralist != null && _paralist.Count > 1)
                {
                    handlePlayerBuyDailyDiscountItem((int)_paralist[0],
                                                     (int)_paralist[1]);
                }
                return true;
            }
        }
        else if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            // Dialog results carry the confirm flag at index 0 and the window id at index 1.
            List<System.Object> evtParams = (List<System.Object>)evt.Para;
            if (evtParams != null && evtParams.Count >= 2)
            {
                string strWinID = evtParams[1].ToString();

                if (strWinID == "dailyDiscountBuyItem")
                {
                    // Only a confirmed dialog with this window id triggers a switch to the red
                    // diamond system. A cancel is consumed without any action.
                    bool bokFlag = (bool)evtParams[0];
                    if (!bokFlag)
                    {
                        return true;
                    }
                    ChangeSysPara _para = new ChangeSysPara(true, ESubSys.ESys_RedDiamond);
                    GameEvent _evt = new GameEvent();
                    _evt.EvtType = EventMainType.ChangeSys;
                    _evt.Para = _para;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(_evt);
                }
            }
        }
        else if (evt.EvtType == EventMainType.ResoucesLackSysJumpEvt)
        {
            // Leaves the daily discount limit check only while the panel is visible. The welfare
            // screen is hidden in every case.
            if (discountPanel != null && discountPanel.gameObject != null && discountPanel.gameObject.activeSelf)
            {
                EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELST_DAILY_DISCOUNT_NUM);
            }
            WelfareSysManager.getInstance().hide();
        }

        return false;
    }

    /// <summary>
    /// Claims the two discount server commands and every dialog result and shortage jump; all other
    /// events return false.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serData = evt.Para as FromServerData;
            if (serData.m_cmd == "HandleDailyDiscountTotalStatusCmd")
            {
                return true;
            }
            else if (serData.m_cmd == "HandleBuyDailyDiscountItemCmd")
            {
                return true;
            }
        }
        else if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            return true;
        }
        else if (evt.EvtType == EventMainType.ResoucesLackSysJumpEvt)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Opening the panel clears the shared isShow flag, so haveReward returns false until a new
    /// status update sets it again.
    /// </summary>
    public void show()
    {
        // Requests fresh status from the server. The reply arrives later through HandleMessage and
        // repaints the panel.
        EldaRaCore.HandleGMCmd("dailyDiscountTotalStatus");//主动请求

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer,
                                                                    EventMainType.GuideEvent,
                                                                    EventMainType.ChangeSys,
                                                                    EventMainType.CommonAlertWinEvent,
                                                                    EventMainType.ResoucesLackSysJumpEvt);

        // A new panel is made when none exists or its GameObject is gone; the panel loads its
        // prefab asynchronously.
        if (discountPanel == null || discountPanel.gameObject == null)
        {
            discountPanel = new UIDailyDiscountPanelScript();
        }
        // Paints from the cached status straight away, before the server reply comes back.
        FreshActiveStatus();
        SetData();

        ///界面显隐标记设置
        EldaRaCore.GetIntance().GetDataMgr().m_playerDailyDiscountStatus.isShow = false;
    }

    public void hide()
    {
        // Stops the countdown and only deactivates the panel, so show() can reuse it.
        TimerHelper.KillTimer(m_timerID);
        if (discountPanel != null && discountPanel.gameObject != null)
        {
            discountPanel.gameObject.SetActive(false);
        }
    }

    public bool opened()
    {
        return m_open;
    }

    /// <summary>
    /// Reports an outstanding reward only while the shared isShow flag is set and at least one
    /// purchase count is below its limit. Example: normal 1/1 with VIP 0/1 returns true.
    /// </summary>
    public bool haveReward()
    {
        if (!EldaRaCore.GetIntance().GetDataMgr().m_playerDailyDiscountStatus.isShow)
        {
            return false;
        }

        if (m_normalLimit == m_normalCount
            && m_vipLimit == m_vipCount)
        {
            return false;
        }
        return true;
    }

    #region private
    private void SetData()
    {
        if (!m_open)
        {
            return;
        }

        // Example: 3600 recorded seconds with getDateSec() at 1000 give a deadline of 4600.
        m_endTime = (int)(m_recordEndTime + GameClient.getDateSec());

        if (discountPanel == null) return;

        // The panel receives the remaining purchases as limit minus count; for example, a limit of
        // 2 with 1 bought shows 1.
        discountPanel.show((int)m_endTime,
                           m_day,
                           m_normalLimit - m_normalCount,
                           m_vipLimit - m_vipCount);
        // Cached so that purchase replies can map an item index to its config id.
        m_dayData = this.GetDailyDiscountDataByDay(m_day);
        discountPanel.showItems(m_dayData, m_normalCount, m_vipCount);
        TimerHelper.KillTimer(m_timerID);
        // Ticks once a second while the panel is active, and kills its own timer as soon as the
        // panel is hidden or gone.
        m_timerID = TimerHelper.SetRepeatTimer(() =>
            {
                if (discountPanel != null && discountPanel.gameObject != null
                    && discountPanel.gameObject.activeSelf)
                {
                    discountPanel.update((int)m_endTime);
                }
                else
                {
                    TimerHelper.KillTimer(m_timerID);
                }
            }, 1.0f);
    }

    /// <summary>
    /// Rebuilds the view from the shared status object in the data manager rather than from the
    /// reply's values.
    /// </summary>
    private void handlePlayerDailyDiscounTotalStatus(int sys_on,
                                                    Int64 end_second,
                                                    int day_index,
                                                    int normal_buy_limit,
                                                    int normal_buy_count,
                                                    int vip_buy_limit,
                                                    int vip_buy_count)
    {
        FreshActiveStatus();
        SetData();
    }

    /// <summary>
    /// Copies every field from the shared status; when the status is null the previous values stay.
    /// </summary>
    private void FreshActiveStatus()
    {
        PlayerDailyDiscountStatus status = EldaRaCore.GetIntance().GetDataMgr().m_playerDailyDiscountStatus;
        if (status != null)
        {
            m_open = status.m_open;
            m_day = status.m_day;
            m_normalLimit = status.m_normalLimit;
            m_normalCount = status.m_normalCount;
            m_vipLimit = status.m_vipLimit;
            m_vipCount = status.m_vipCount;
            m_recordEndTime = status.m_recordEndTime;
        }
    }

    private void handlePlayerBuyDailyDiscountItem(int itemIdx, int ret)
    {
        // A result code of 0 leaves the counts and the view untouched.
        if (ret == 0)
        {
            return;
        }

        // Needs m_dayData from an earlier SetData. itemIdx picks the normal (0) or VIP (1) entry
        // in that day's list.
        DailyDiscountItemsData itemData = this.GetDailyDiscountItemDataById(m_dayData.items[itemIdx]);
        if (itemData == null)
        {
            return;
        }
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemData.items);
        // Bumps the matching local count, then writes both counts back to the shared status so a
        // later FreshActiveStatus keeps them.
        if (itemIdx == 0)
        {
            ++m_normalCount;
        }
        if (itemIdx == 1)
        {
            ++m_vipCount;
        }
        EldaRaCore.GetIntance().GetDataMgr().m_playerDailyDiscountStatus.m_normalCount = m_normalCount;
        EldaRaCore.GetIntance().GetDataMgr().m_playerDailyDiscountStatus.m_vipCount = m_vipCount;
        discountPanel.show((int)m_endTime, m_day, m_normalLimit - m_normalCount, m_vipLimit - m_vipCount);
        m_dayData = this.GetDailyDiscountDataByDay(m_day);
        discountPanel.showItems(m_dayData, m_normalCount, m_vipCount);
    }
    #endregion 

    #region 数据转换
    /// <summary>
    /// Builds the day entry with its item list ordered normal then VIP, the order that purchase
    /// indices and showItems rely on.
    /// </summary>
    private DailyDiscountData GetDailyDiscount(GameClient.SDailyDiscountDayItem serverData)
    {
        DailyDiscountData clientData = new DailyDiscountData();
        clientData.title = serverData.c_title_;
        clientData.description = serverData.c_desc_;
        clientData.day = serverData.day_index_;
        int normal = serverData.normal_item_index_;
        int vip = serverData.vip_item_index_;
        clientData.items.Add(normal);
        clientData.items.Add(vip);
        return clientData;
    }

    //获取玩家每日抢购条目列表
    public List<DailyDiscountData> GetDailyDiscountDataList()
    {
        // Rebuilt from the GameClient tables on every call; ids with no day row are left out.
        List<DailyDiscountData> clientDatas = new List<DailyDiscountData>();
        List<int> Ids = new List<int>();
        Ids = GetDailyDiscountIdList();
        for (int i = 0; i < Ids.Count; i++)
        {
            GameClient.SDailyDiscountDayItem serverData = GameClient.getSDailyDiscountDayItem(Ids[i]);
            if (serverData != null)
            {
                DailyDiscountData clientData = GetDailyDiscount(serverData);
                clientDatas.Add(clientData);
            }
        }

        return clientDatas;
    }

    //通过day获取玩家每日抢购条目列表
    public DailyDiscountData GetDailyDiscountDataByDay(int _day)
    {
         // Linear scan over a freshly built list. Returns the first entry whose day matches, or
         // null.
         List<DailyDiscountData> clientDatas = GetDailyDiscountDataList();
         for (int i = 0; i < clientDatas.Count; i++)
         {
             if (clientDatas[i].day == _day)
             {
                 return clientDatas[i];
             }
         }

        return null;
    }

    //获取玩家每日抢购条目列表中id的集合
    public List<int> GetDailyDiscountIdList()
    {
        List<int> Ids = new List<int>();
        Ids = GameClient.getSDailyDiscountDayItemIds();
        return Ids;
    }

    //将服务器数据赋值为客服端数据
    private DailyDiscountItemsData GetDailyDiscoutItem(GameClient.SDailyDiscountDetailItem serverData)
    {
        // The money type fields are cast from the raw config values to GameClient.ERewardType.
        DailyDiscountItemsData clientData = new DailyDiscountItemsData()
        {
            id = serverData.item_id_,
            maxBuyTimes = serverData.buy_times_,
            vipLevel = serverData.vip_level_condition_,
            discount = serverData.discount_,
            oldPrice = serverData.old_price_,
            oldMoneyType = (GameClient.ERewardType)serverData.e_old_money_type_c_,
            newPrice = serverData.new_price_,
            newMoneyType = (GameClient.ERewardType)serverData.e_new_money_type_c_,
            items = serverData.getRewards()
        };
        return clientData;
    }

    //通过Item的id获取玩家每日抢购条目列表
    public DailyDiscountItemsData GetDailyDiscountItemDataById(int guid)
    {
         // A missing config returns an empty item object rather than null, so callers' null checks
         // do not catch it.
         DailyDiscountItemsData configDiscountItemData = new DailyDiscountItemsData();

        GameClient.SDailyDiscountDetailItem serverData = GameClient.getSDailyDiscountDetailItem(guid);
        if (serverData == null)
        {
            return configDiscountItemData;
        }

        configDiscountItemData = GetDailyDiscoutItem(serverData);

        return configDiscountItemData;
    }

    #endregion

}
