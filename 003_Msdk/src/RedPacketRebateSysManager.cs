/*
 * Drives the red-packet rebate panel from server replies. Construction registers for server events
 * and sends a GM command asking for rebate info. Each reply loads the panel bundle asynchronously,
 * then copies stage, sub ID, current day, remaining seconds and the per-day rebate list into the
 * public fields. The panel opens only when show() has set m_Lock before that reply arrives; a
 * reply without the lock only stores the data, or asks again if the panel is already visible. A
 * one-second repeat timer counts partyOverTime down from remainTime and the timestamp taken at
 * each reply, and a claim reply either plays the reward or shows an error before asking for fresh
 * data.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// Implements RedPacketRebateCall so the panel's back, explanation and day-slot buttons call back
/// into this manager.
/// </summary>
public class RedPacketRebateSysManager : IEventHandler, RedPacketRebateCall
{
    public int stage;
    public int subID;
    public int cur_day;
    /// <summary>
    /// Seconds left as of timeStamp; read the live value through partyOverTime.
    /// </summary>
    public long remainTime;
    /// <summary>
    /// Indexed by day number; OnClickRedPackeBtn and HandleDrawRedPacketRebateReward both use the
    /// day as the list index.
    /// </summary>
    public List<GameClient.SRedPacketRebateDayData> rebates = new List<GameClient.SRedPacketRebateDayData>();

    private static RedPacketRebateSysManager instance;
    private UIRedPacketRebatePanelScript panel;

    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;

    public static RedPacketRebateSysManager getInstance()
    {
        if (instance == null)
        {
            instance = new RedPacketRebateSysManager();
        }
        return instance;
    }

    /// <summary>
    /// Throws if an instance already exists, so create it only through getInstance. The info
    /// request sent here replies while m_Lock is false, so it stores data without opening the
    /// panel.
    /// </summary>
    public RedPacketRebateSysManager()
    {
        if (instance != null)
        {
            throw new System.Exception("单例");
        }
        // Keys must match FromServerData.m_cmd exactly; HandleMessage ignores any other command.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
        {
            {"handleRedPacketRebate", HandleRedPacketRebate},
            {"handleDrawRedPacketRebateReward", HandleDrawRedPacketRebateReward},
        };
        RegisterHandler();

        EldaRaCore.HandleGMCmd("getRedPacketRebateInfo");
    }
    protected void RegisterHandler()
    {
        //注册事件处理器
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);
    }

    /// <summary>
    /// Runs the handler registered for the incoming command and always returns false, whatever the
    /// event type.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData _req = evt.Para as FromServerData;
            if (_req == null)
            {
                return false;
            }

            if (m_msgHandlerDic.ContainsKey(_req.m_cmd))
            {
                m_msgHandlerDic[_req.m_cmd](_req);
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }


    /// <summary>
    /// Set by show() and cleared by the next rebate reply; it marks that reply as one that should
    /// open the panel.
    /// </summary>
    private bool m_Lock = false;
    private void HandleRedPacketRebate(FromServerData serverData)
    {
        // The bundle loads asynchronously, so serverData travels in the params array for the
        // callback to read.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("RedPacketRebateSys/RedPacketRebateSysPanel", HandleRedPacketRebateCallBack, new object[] { serverData });
    }

    void HandleRedPacketRebateCallBack(UnityEngine.Object obj, params object[] _params)
    {
        FromServerData serverData = _params[0] as FromServerData;
        if (obj == null || serverData == null)
        {
            return;
        }
        // The parameter list has a fixed order: stage, subID, cur_day, remainTime, rebates. Each
        // cast throws if the server sends a different type.
        stage = (int)serverData.m_paraList[0];
        subID = (int)serverData.m_paraList[1];
        cur_day = (int)serverData.m_paraList[2];
        remainTime = (long)serverData.m_paraList[3];
        rebates = (List<GameClient.SRedPacketRebateDayData>)serverData.m_paraList[4];
        // Truncated to whole seconds. Example: remainTime 3600 taken at unscaledTime 10.7 gives
        // timeStamp 10; at 15.2, partyOverTime is 3600 - 5 = 3595.
        timeStamp = (int)Time.unscaledTime;

        if (m_Lock)
        {
            // The lock is cleared before the stage check, so a stage other than 1 or 2 drops the
            // open request instead of leaving it pending.
            m_Lock = false;
            if (stage != 1 && stage != 2)
            {
                return;
            }
            if (panel == null || panel.gameObject == null)
            {
                panel = new UIRedPacketRebatePanelScript(obj, this);
            }

            // Only the first opening sets the activity's new mark and tells the lobby to refresh
            // its markers.
            if (PreserveSetting.GetInstance().GetActivityNewMark(GameClient.ActivityType.REDPACKET_REBATE) == false)
            {
                PreserveSetting.GetInstance().SetActivityNewMark(GameClient.ActivityType.REDPACKET_REBATE);
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.LobbyRefreshNewMark;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }

            panel.show();
            LobbySceneMgr.GetInstance().ShowSceneFake(true);
            // Draws the countdown at once so the label is filled before the first timer tick.
            Update();

            if (partyOverTime > 0)
                m_MatchTimeTimeId = TimerHelper.SetRepeatTimer(Update, 1.0f);
            else
            {
                TimerHelper.KillTimer(m_MatchTimeTimeId);
                m_MatchTimeTimeId = -1;
            }
        }
        else if (panel != null && panel.gameObject != null && panel.gameObject.activeInHierarchy)
        {
            // The panel is already on screen, so request the data again; the locked reply redraws
            // it.
            show();
        }
    }

    void HandleDrawRedPacketRebateReward(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        // On success (result 0), day selects the rebates entry whose saved amount plays in the
        // reward animation.
        int result = (int)serverData.m_paraList[0];
        int day = (int)serverData.m_paraList[1];
        if (result == 0)
        {
            long num = getInstance().rebates[day].money_saved_;
            if (panel != null)
            {
                panel.Reward(num);
            }
        }
        else if (result == 1)
        {
            // Results 1 to 5 each show their own flash message; any other result shows nothing.
            PublicDialogSys.GetInstance().ShowFlashDialog("领取时间未到，主公耐心等待");
        }
        else if (result == 2)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("活动未开启");
        }
        else if (result == 3)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("错误请求");
        }
        else if (result == 4)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经领取");
        }
        else if (result == 5)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有可领取的红包");
        }

        // After any result, a visible panel asks for fresh data so the claimed markers update.
        if (panel != null && panel.gameObject != null && panel.gameObject.activeInHierarchy)
        {
            show();
        }
    }

    /// <summary>
    /// Opening is two-step: this call only sets the lock and sends the request, and the panel
    /// appears when the reply comes back.
    /// </summary>
    public void show()
    {
        m_Lock = true;
        EldaRaCore.HandleGMCmd("getRedPacketRebateInfo");
    }

    void Update()
    {
        if (panel == null || panel.gameObject == null)
        {
            return;
        }

        if (this.partyOverTime <= 0)
        {
            TimerHelper.KillTimer(m_MatchTimeTimeId);
            m_MatchTimeTimeId = -1;
        }

        // Example: 90061 seconds becomes 1 day 01:01:01 for the panel's day sprite and time label.
        TimeSpan time = TimeSpan.FromSeconds(this.partyOverTime);
        panel.UpdateTime(time);
    }

    public long partyOverTime
    {
        get
        {
            // Clamped at 0, so once the time runs out the countdown stays at zero.
            long i = remainTime - (int)(Time.unscaledTime - timeStamp);
            return i >= 0 ? i : 0;
        }
    }

    public void OnClickBackBtn(GameObject go)
    {
        hide();
    }

    public void OnClickShuoMingBtn(GameObject go)
    {
        NPCWordInstructionDialog.GetInstance().ShowExplain("RedPacketRebate", null);
    }

    public void OnClickRedPackeBtn(GameObject go)
    {
        // The slot objects are named "0" to "6", so the name parses back to the day index;
        // int.Parse throws on any other name.
        int day = int.Parse(go.name);
        if (stage == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("领取时间未到，主公耐心等待");
        }
        else if (stage == 2)
        {
            // A claim is sent only for an in-range day that has not been drawn yet.
            if(day < getInstance().rebates.Count && getInstance().rebates[day].drawed_ == 0)
            {
                EldaRaCore.HandleGMCmd("drawRedPacketRebateReward " + day);
            }
        }
    }

    /// <summary>
    /// True only in stage 2 when some day is undrawn and holds more than 0.
    /// </summary>
    public bool haveRedPoint()
    {
        if (stage != 2)
        {
            return false;
        }
        for(int i = 0; i < rebates.Count; i++)
        {
            if (rebates[i].drawed_ == 0 && rebates[i].money_saved_ > 0)
            {
                return true;
            }
        }
        return false;
    }


    public void hide()
    {
        if (panel != null && panel.gameObject != null)
        {
            panel.destroy();
            panel = null;
            LobbySceneMgr.GetInstance().ShowSceneFake(false);
            // Runs only when a live panel existed, so repeated hide calls do nothing.
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);

            TimerHelper.KillTimer(m_MatchTimeTimeId);
            m_MatchTimeTimeId = -1;
        }
    }

    /// <summary>
    /// Clearing instance makes the next getInstance build a new manager, which registers again and
    /// requests info again.
    /// </summary>
    public void ReLogInit()
    {
        stage = 0;
        subID = 0;
        cur_day = 0;
        remainTime = 0;
        rebates = new List<GameClient.SRedPacketRebateDayData>();
        instance = null;
        TimerHelper.KillTimer(m_MatchTimeTimeId);
        m_MatchTimeTimeId = -1;
    }

    /// <summary>
    /// -1 means no countdown timer is running.
    /// </summary>
    int m_MatchTimeTimeId = -1;
    int timeStamp = 0;
}
