/*
 * Keeps the client state of the item-exchange activity: remaining time, the entry list from the
 * server, and the panel showing them. Server replies reach HandleMessage and are routed by command
 * name: the info reply replaces data and the open state, and the reward reply updates one entry.
 * Whenever the panel is shown, every entry's state_ is recomputed from the player's bag and
 * currencies and the list is sorted. A one-second timer then drives the countdown until it hits
 * zero and info is requested again. A new panel first loads its assets, then reports back through
 * ABCall.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoBuf;

public class ResourceExchangeSysManager:IEventHandler,ResourceExchangeCall
{
    /// <summary>
    /// Holds the single instance. The constructor throws if one already exists, so callers go
    /// through getInstance; ReLogInit clears it so the next getInstance builds a new one.
    /// </summary>
    private static ResourceExchangeSysManager instance;
    private UIResourceExchangePanelScript resourceExchangePanelScript;

    /// <summary>
    /// Maps server command names to handlers. HandleMessage looks up FromServerData.m_cmd here and
    /// ignores unknown names.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;

    public ResourceExchangeSysState m_ResourceExchangeSysState;

    /// <summary>
    /// Seconds left when the last info reply arrived. partyOverTime subtracts the time elapsed
    /// since then.
    /// </summary>
    public Int64 remainTime = 0L;
    public List<SItemExchange> data = new List<SItemExchange>();

    public ResourceExchangeSysManager()
    {
        if (instance != null)
        {
            throw new Exception();
        }

        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handleItemExchangeActivityInfo", HandleItemExchangeActivityInfoCmd},
            {"handleItemExchangeActivityReward", HandleItemExchangeActivityRewardCmd},
        };

        // Registering here and sending the info request at once means the first reply is stored
        // even while no panel is open.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);


        EldaRaCore.HandleGMCmd("getItemExchangeActivityInfo");
    }

    public static ResourceExchangeSysManager getInstance()
    {
        if (instance == null)
        {
            instance = new ResourceExchangeSysManager();
        }

        return instance;
    }

    /// <summary>
    /// Always returns false after dispatching, so the event is never marked as consumed here.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fsd = evt.Para as FromServerData;

            if (fsd != null && m_msgHandlerDic.ContainsKey(fsd.m_cmd))
            {
                m_msgHandlerDic[fsd.m_cmd](fsd);
            }
        }

        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// If no panel exists yet, this only creates one; its asset loading ends in ABCall, which does
    /// the state and show work. Otherwise it recomputes states, sorts, shows the panel and restarts
    /// the countdown timer.
    /// </summary>
    private void show()
    {
        if (data == null)
            return;
        if (resourceExchangePanelScript == null || resourceExchangePanelScript.gameObject==null)
        {
            resourceExchangePanelScript = new UIResourceExchangePanelScript(data.Count,this);
        }
        else
        {
            bool can = true;
            for (int i = 0; i < data.Count; i++)
            {
                // Entries used up to max_times_ become state 2 without any cost check.
                if (data[i].exchange_times_ >= (Int64)data[i].max_times_)
                {
                    data[i].state_=2;
                    continue;
                }
                can = true;
                // Cost type 4 is checked against the bag count of reward_id_, type 0 against
                // money_, and type 1 against coin_. Other types are not checked and never block
                // the exchange. The first short cost stops the scan: needing 10 of an item with 7
                // in the bag sets state_ 0.
                for (int j = 0; j < data[i].cost_items.Count;j++ )
                {
                    if (data[i].cost_items[j].reward_type_ == 4)
                    {
                        int itemcount = GameClient.game_client_.item_bag_.getItemCount((ushort)data[i].cost_items[j].reward_id_);
                        if (itemcount < (Int64)data[i].cost_items[j].reward_count_)
                        {
                            can = false;
                            break;
                        }
                    }
                    else if (data[i].cost_items[j].reward_type_ == 0)
                    {
                        double itemcount = GameClient.game_client_.player_.money_;
                        if (itemcount < (Int64)data[i].cost_items[j].reward_count_)
                        {
                            can = false;
                            break;
                        }
                    }
                    else if (data[i].cost_items[j].reward_type_ == 1)
                    {
                        double itemcount = GameClient.game_client_.player_.coin_;
                        if (itemcount < (Int64)data[i].cost_items[j].reward_count_)
                        {
                            can = false;
                            break;
                        }
                    }
                }
                if (can)
                {
                    data[i].state_=1;
                }
                else
                {
                    data[i].state_=0;
                }
            }

            // Sorting after the states are set puts exchangeable entries first.
            SortItemList();

            resourceExchangePanelScript.show(data);
            Update();
            // The old timer is killed before a new one starts, so only one repeating Update runs.
            // With no time left, the id resets to -1.
            if (partyOverTime > 0)
            {
                TimerHelper.KillTimer(m_MatchTimeTimeId);
                m_MatchTimeTimeId = TimerHelper.SetRepeatTimer(Update, 1f);
            }
            else
            {
                TimerHelper.KillTimer(m_MatchTimeTimeId);
                m_MatchTimeTimeId = -1;
            }
        }
    }

    public bool opened()
    {
        if (m_ResourceExchangeSysState == ResourceExchangeSysState.Open)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Whole seconds of Time.unscaledTime at the moment the info reply arrived, truncated to int.
    /// </summary>
    private int timeStamp;
    private void HandleItemExchangeActivityInfoCmd(FromServerData serverData)
    {
        if (serverData == null)
            return;

        // Parameter 0 is the remaining seconds and parameter 1 is the entry list. A positive time
        // opens the activity; zero or less closes it.
        remainTime = (Int64)serverData.m_paraList[0];
        timeStamp = (int)Time.unscaledTime;
        if (remainTime > 0)
        {
            m_ResourceExchangeSysState = ResourceExchangeSysState.Open;
        }
        else
        {
            m_ResourceExchangeSysState = ResourceExchangeSysState.NotOpen;
        }
        data = (List<GameClient.SItemExchange>)serverData.m_paraList[1];

        // The panel is refreshed only while it is visible, so a reply arriving after Exit just
        // updates the data for the next Enter.
        if (opened() && resourceExchangePanelScript != null && resourceExchangePanelScript.gameObject!=null && resourceExchangePanelScript.gameObject.activeInHierarchy)
        {
            show();
        }
    }

    void SortItemList()
    {
        if (data == null)
            return;

        // Entries with equal states are ordered by item_sid_ ascending. Otherwise state 1 comes
        // first, state 0 next and state 2 last. For example, states 2, 0, 1 with ids 5, 3, 9 sort
        // to 9, 3, 5.
        data.Sort((SItemExchange a, SItemExchange b) =>
        {
            if (a.state_ == b.state_)
            {
                return a.item_sid_.CompareTo(b.item_sid_);
            }
            else
            {
                if (a.state_ == 0)
                {
                    if (b.state_ == 1)
                        return 1;
                    else
                    {
                        return -1;
                    }
                }
                else if (a.state_ == 1)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        });
    }

    private void HandleItemExchangeActivityRewardCmd(FromServerData serverData)
    {
        if (serverData == null)
            return;

        // Parameter 0 is the entry id and parameter 1 is the result code.
        int id = (int)serverData.m_paraList[0];
        int result = (int)serverData.m_paraList[1];
        // On success (result 1), the matching entry's count is raised locally and its rewards are
        // shown in a dialog. Reaching max_times_ turns an exchangeable entry into state 2. An
        // entry already at its max is left as is.
        if (result == 1)
        {
            List<GameClient.PlayerReward> reward = null;
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].item_sid_ == id)
                {
                    if (data[i].exchange_times_ < data[i].max_times_)
                    {
                        data[i].exchange_times_++;
                        if (data[i].exchange_times_ == data[i].max_times_ && data[i].state_==1)
                        {
                            data[i].state_=2;
                        }
                        reward = data[i].reward_items;
                        if (reward != null)
                        {
                            RewardBoxDialogUIMgr.GetInstance().ShowDialog(reward);
                        }
                    }
                    break;
                }
            }
        }
        else if (result == 0)
        {
            // Codes 0, 2 and 3 flash a message (not enough property, no exchanges left, activity
            // not open). They then re-request the info so the list matches the server.
            PublicDialogSys.GetInstance().ShowFlashDialog("财产不足");
            EldaRaCore.HandleGMCmd("getItemExchangeActivityInfo");
        }
        else if (result == 2)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("兑换次数不足");
            EldaRaCore.HandleGMCmd("getItemExchangeActivityInfo");
        }
        else if (result == 3)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("活动未开启");
            EldaRaCore.HandleGMCmd("getItemExchangeActivityInfo");
        }
        // Any other result code changes nothing here but still refreshes a visible panel.
        if (opened() && resourceExchangePanelScript != null && resourceExchangePanelScript.gameObject != null && resourceExchangePanelScript.gameObject.activeInHierarchy)
        {
            show();
        }
    }

    /// <summary>
    /// Sends the exchange request with the id appended, so id 7 becomes
    /// "exchangeItemExchangeRewards 7". The outcome comes back through
    /// HandleItemExchangeActivityRewardCmd.
    /// </summary>
    public void OnClickExchangeBtn(int id)
    {
        EldaRaCore.HandleGMCmd("exchangeItemExchangeRewards " + id);
    }

    /// <summary>
    /// The panel calls this once its assets are loaded and its items are built. It stores the
    /// panel, then does the same state, sort, show and timer work that show does for an existing
    /// panel.
    /// </summary>
    public void ABCall(UIResourceExchangePanelScript _script)
    {
        resourceExchangePanelScript = _script;
        bool can = true;
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].exchange_times_ >= (Int64)data[i].max_times_)
            {
                data[i].state_=2;
                continue;
            }
            can = true;
            for (int j = 0; j < data[i].cost_items.Count;j++ )
            {
                if (data[i].cost_items[j].reward_type_ == 4)
                {
                    int itemcount = GameClient.game_client_.item_bag_.getItemCount((ushort)data[i].cost_items[j].reward_id_);
                    if (itemcount < (Int64)data[i].cost_items[j].reward_count_)
                    {
                        can = false;
                        break;
                    }
                }
                else if (data[i].cost_items[j].reward_type_ == 0)
                {
                    double itemcount = GameClient.game_client_.player_.money_;
                    if (itemcount < (Int64)data[i].cost_items[j].reward_count_)
                    {
                        can = false;
                        break;
                    }
                }
                else if (data[i].cost_items[j].reward_type_ == 1)
                {
                    double itemcount = GameClient.game_client_.player_.coin_;
                    if (itemcount < (Int64)data[i].cost_items[j].reward_count_)
                    {
                        can = false;
                        break;
                    }
                }
            }
            if (can)
            {
                data[i].state_=1;
            }
            else
            {
                data[i].state_ = 0;
            }
        }

        SortItemList();

        resourceExchangePanelScript.show(data);
        Update();
        if (partyOverTime > 0)
        {
            TimerHelper.KillTimer(m_MatchTimeTimeId);
            m_MatchTimeTimeId = TimerHelper.SetRepeatTimer(Update, 1f);
        }
        else
        {
            TimerHelper.KillTimer(m_MatchTimeTimeId);
            m_MatchTimeTimeId = -1;
        }
    }

    /// <summary>
    /// Id of the repeating countdown timer, or -1 when none is running.
    /// </summary>
    int m_MatchTimeTimeId = -1;
    /// <summary>
    /// Does nothing while the activity is closed or no panel exists. When the countdown reaches
    /// zero, the timer stops, the activity is marked closed and a new info request is sent. The
    /// label is still updated and shows zero.
    /// </summary>
    void Update()
    {
        if (!opened() || resourceExchangePanelScript == null || resourceExchangePanelScript.gameObject==null)
        {
            return;
        }

        TimeSpan t = TimeSpan.FromSeconds(partyOverTime);
        if ((int)t.TotalSeconds <= 0)
        {
            TimerHelper.KillTimer(m_MatchTimeTimeId);
            m_MatchTimeTimeId = -1;
            m_ResourceExchangeSysState = ResourceExchangeSysState.NotOpen;
            EldaRaCore.HandleGMCmd("getItemExchangeActivityInfo");
        }
        resourceExchangePanelScript.UpdateTime(t);
    }
    public Int64 partyOverTime
    {
        get
        {
            // Elapsed time is truncated to whole seconds and the result is clamped at zero. For
            // example, remainTime 3600, timeStamp 100 and unscaledTime 160.7 give 3600 - 60 =
            // 3540.
            long over = remainTime - (int)(Time.unscaledTime - timeStamp);
            return over >= 0 ? over : 0;
        }
    }

    /// <summary>
    /// Entries at their max become state 2 and are skipped, and cost checks use the same per-type
    /// rules as show. Returns false when data is null or every entry is used up.
    /// </summary>
    public bool haveReward()
    {
        if (data == null)
            return false;
        bool can = true;
        Int64 itemcount = 0;
        double count = 0;
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].exchange_times_ >= (Int64)data[i].max_times_)
            {
                data[i].state_=2;
                continue;
            }
            can = true;
            for (int j = 0; j < data[i].cost_items.Count; j++)
            {
                if (data[i].cost_items[j].reward_type_ == 4)
                {
                    itemcount = GameClient.game_client_.item_bag_.getItemCount((ushort)data[i].cost_items[j].reward_id_);
                    if (itemcount < (Int64)data[i].cost_items[j].reward_count_)
                    {
                        can = false;
                        break;
                    }
                }
                else if (data[i].cost_items[j].reward_type_ == 0)
                {
                    count = GameClient.game_client_.player_.money_;
                    if ( count < (double)data[i].cost_items[j].reward_count_)
                    {
                        can = false;
                        break;
                    }
                }
                else if (data[i].cost_items[j].reward_type_ == 1)
                {
                    count = GameClient.game_client_.player_.coin_;
                    if (count < (double)data[i].cost_items[j].reward_count_)
                    {
                        can = false;
                        break;
                    }
                }
            }
            if (can)
            {
                data[i].state_=1;
                return true;
            }
            else
            {
                data[i].state_ = 0;
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// Requests fresh info and shows the panel with the data held now. The reply calls show again
    /// if the panel is visible by then. While the activity is closed, this only flashes a message
    /// that the system is not open.
    /// </summary>
    public void Enter()
    {
        if (opened())
        {
            EldaRaCore.HandleGMCmd("getItemExchangeActivityInfo");
            show();
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("系统未开放");
        }
    }

    /// <summary>
    /// Stops the countdown and hides the panel, but keeps it for the next Enter.
    /// </summary>
    public void Exit()
    {
        if (resourceExchangePanelScript != null)
        {
            TimerHelper.KillTimer(m_MatchTimeTimeId);
            m_MatchTimeTimeId = -1;
            resourceExchangePanelScript.Enable(false);
        }
    }

    /// <summary>
    /// Destroys the panel and frees its asset bundles, so the next show creates and loads a new
    /// panel.
    /// </summary>
    public void destroySelf()
    {
        if (resourceExchangePanelScript != null)
        {
            TimerHelper.KillTimer(m_MatchTimeTimeId);
            m_MatchTimeTimeId = -1;
            resourceExchangePanelScript.destroy();
            resourceExchangePanelScript = null;
        }
    }

    /// <summary>
    /// Resets state for a new login and drops the singleton. The next getInstance then builds a
    /// fresh manager, which requests info again.
    /// </summary>
    public void ReLogInit()
    {
        TimerHelper.KillTimer(m_MatchTimeTimeId);
        m_MatchTimeTimeId = -1;
        m_ResourceExchangeSysState = ResourceExchangeSysState.NotOpen;
        remainTime = 0L;
        data = new List<GameClient.SItemExchange>();
        instance = null;
    }
}
