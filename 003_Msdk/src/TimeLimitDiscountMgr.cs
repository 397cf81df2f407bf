/*
 * Keeps the client state of the time-limit discount activity and opens its view. The singleton
 * constructor registers for events and requests both status and data with GM commands. The replies
 * arrive as FromServer events, and HandleMessage routes them by command name to the two handlers.
 * The status handler stores the begin, end and remaining times and stamps the arrival time, which
 * activityOverTime uses to count down. Show loads the prefab bundle asynchronously, and its
 * callback creates or reuses a TimeLimitDiscountUI and fills it. UpdateSys drives a
 * once-per-second countdown refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class limitServerData
{
    public int open;
    public long start_time;
    public long end_time;
    public long remainTime;
    public List<int> subIDs;
}

public class TimeLimitDiscountMgr : IEventHandler, IDiscoutCall
{
    public const string PCS_GetActivityDataCmd = "gm timelimitdiscount";
    private static TimeLimitDiscountMgr _instance;
    private TimeLimitDiscountUI m_viewInstance;

    // 构造函数私有化，保证单例
    private TimeLimitDiscountMgr()
    {
        // Instance is the only caller, so this guard fires only if the private constructor runs a
        // second time.
        if (_instance != null)
            throw new Exception();
        m_timeLimitDiscountState = new GameClient.STimeLimitDiscountStatus();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
        {
            {"handleTimeLimitDiscountStatus", handleTimeLimitDiscountStatus},
            {"handleTimeLimitDiscountData", handleTimeLimitDiscountData},
        };

        // Three event types are registered, but HandleMessage acts only on FromServer events.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);

        // bSuo starts true so that, at most, one status message arriving while a view exists opens
        // that view.
        bSuo = true;

        EldaRaCore.HandleGMCmd("getTimeLimitDiscountState");
        EldaRaCore.HandleGMCmd("getTimeLimitDiscountData");
    }

    /// <summary>
    /// A server event is dispatched only when its m_cmd is a key in m_msgHandlerDic. It returns
    /// false in every case, including after a handler runs.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData != null && m_msgHandlerDic.ContainsKey(serverData.m_cmd))
            {
                m_msgHandlerDic[serverData.m_cmd](serverData);
            }
        }

        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// The instance is created lazily on first call, and that first construction also sends the two
    /// server requests.
    /// </summary>
    public static TimeLimitDiscountMgr Instance()
    {
        if (_instance == null)
        {
            _instance = new TimeLimitDiscountMgr();
        }
        return _instance;
    }

    /// <summary>
    /// Fields are copied one by one into the existing status object, so references held to
    /// m_timeLimitDiscountState see the update. A message with an empty parameter list changes
    /// nothing.
    /// </summary>
    private void handleTimeLimitDiscountStatus(FromServerData serverData)
    {
        if (m_timeLimitDiscountState == null)
        {
            m_timeLimitDiscountState = new GameClient.STimeLimitDiscountStatus();
        }

        if (serverData.m_paraList.Count > 0)
        {
            GameClient.STimeLimitDiscountStatus serState = (GameClient.STimeLimitDiscountStatus)serverData.m_paraList[0];
            m_timeLimitDiscountState.open_ = serState.open_;
            m_timeLimitDiscountState.begin_time_ = serState.begin_time_;
            m_timeLimitDiscountState.end_time_ = serState.end_time_;
            m_timeLimitDiscountState.remain_time_ = serState.remain_time_;
            // activityOverTime counts from the status message that set the remaining time.
            timeStamp = Time.unscaledTime;
            m_timeLimitDiscountState.subIDs_ = serState.subIDs_;
            
            // The auto-open happens only when a view already exists. After the first one, bSuo is
            // false and later status messages only update the data.
            if (m_viewInstance != null && bSuo)
            {
                Show();
                bSuo = false;
            }
        }
    }

    private void handleTimeLimitDiscountData(FromServerData serverData)
    {
        // The whole data object is replaced with the first parameter of the message.
        m_timeLimitData = (GameClient.STimeLimitDiscountData)serverData.m_paraList[0];
    }

    public void Show()
    {
        // Loading is asynchronous. The view appears only when CallBack0 runs with a non-null
        // prefab.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(TimeLimitDiscountUI.prefabPath, CallBack0, null);
    }

    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        m_UIObjTemp = obj as GameObject;

        // A view is created only once. Later Show calls re-activate the existing view and refill
        // its text, and the newly loaded prefab is just kept in m_UIObjTemp.
        if (m_viewInstance == null)
        {
            m_viewInstance = new TimeLimitDiscountUI(this, m_UIObjTemp);
        }

        m_viewInstance.gameObject.SetActive(true);
        SetData();
    }

    /// <summary>
    /// Only the description from the activity index and the formatted begin-end range reach the
    /// view. If the index entry is missing, the description is empty.
    /// </summary>
    private void SetData()
    {
        GameClient.SActivityIndexItem item = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(GameClient.ActivityType.ACTIVITY_TYPE_LIMIT_DISCOUNT);
        string title = string.Empty;
        string content = string.Empty;
        if (item != null)
        {
            content = item.description_;
        }

        DateTime beginTime = GameClient.getDateTime((double)m_timeLimitDiscountState.begin_time_);
        DateTime endTime = GameClient.getDateTime((double)m_timeLimitDiscountState.end_time_);
        string timeStr = PubMethod.GetBeginEndTime(beginTime, endTime);
        long totalCutDown = m_timeLimitDiscountState.remain_time_;
        m_viewInstance.SetUiData(timeStr, content);
    }

    /// <summary>
    /// Starting at 1 makes the first UpdateSys call tick at once instead of waiting a second.
    /// </summary>
    private double timer = 1f;

    public void UpdateSys(double time)
    {
        // Unity's frame delta is accumulated. Resetting to 0 drops any overshoot, so a 1.3 s total
        // still counts as one tick.
        timer += Time.deltaTime;
        if (timer >= 1f)
        {
            timer = 0;
            EldaRaCore.GetIntance().timerForLimitDiscount++;
            updateUI();
        }
    }

    private void updateUI()
    {
        if (m_viewInstance == null || m_viewInstance.gameObject == null || !m_viewInstance.gameObject.activeSelf)
        {
            return;
        }
        m_viewInstance.updateCutdown();
    }

    //是否开放
    public bool Opened(GameClient.ActivityType type)
    {
        // The activity counts as open only while its end time lies after the current server-side
        // seconds and open_ equals 1.
        return (m_timeLimitDiscountState.end_time_ > GameClient.getDateSec())&& m_timeLimitDiscountState.open_ == 1;
    }

    public void DestroyView()
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.Destroy();
            m_viewInstance = null;
        }
    }

    public void Hide()
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.Enable(false);
        }
    }

    //是否有红点提示
    public bool HaveReward(GameClient.ActivityType type)
    {
        // The red point shows while the activity is open and the "timeLimit" pref is 0 or unset.
        // UIWelfarePanelScript.buttonClick sets that pref to 1.
        return m_timeLimitDiscountState.open_ == 1 && PlayerPrefs.GetInt("timeLimit") == 0;
    }

    /// <summary>
    /// The jump target is the jumpSys of the first sub-id that has a config entry. If none has one,
    /// the click does nothing.
    /// </summary>
    public void Onclick(GameObject obj)
    {
        GameClient.ELimitSystemType _jumpSys = GameClient.ELimitSystemType.ELST_Null;
        List<int> _ids = m_timeLimitDiscountState.subIDs_;
        for (int i = 0; i < _ids.Count; i++)
        {
            TimeLimitDiscountConfigData config = TimeLimitDiscountDataMap.GetDataById(_ids[i]);
            if (config != null)
            {
                _jumpSys = config.jumpSys;
                break;
            }
        }
        if (_jumpSys != GameClient.ELimitSystemType.ELST_Null)
        {
            // The callback passed here leaves the discount system. Any non-empty string returned
            // is shown to the player as a flash dialog.
            string check  = PubMethod.ChangeSysCheckOpen(_jumpSys, null, () =>
            {
                EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELST_TimeLimitDiscount);
            });

            if (!string.IsNullOrEmpty(check))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(check);
            }
        }
    }

    public long activityOverTime
    {
        get
        {
            // The elapsed whole seconds since the last status message are subtracted. Example: a
            // remain_time_ of 100 with 30.7 s passed gives 100 - 30 = 70, and values below zero
            // are clamped to 0.
            long rtime = m_timeLimitDiscountState.remain_time_ - (int)(Time.unscaledTime - timeStamp);
            return rtime >= 0 ? rtime : 0;
        }
    }

    public GameClient.STimeLimitDiscountStatus m_timeLimitDiscountState;
    public GameClient.STimeLimitDiscountData m_timeLimitData;

    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;

    /// <summary>
    /// timeStamp is the Time.unscaledTime at which remain_time_ was last received, so the countdown
    /// ignores time scaling.
    /// </summary>
    private float timeStamp;
    private bool bSuo;//用来解决数据没加载出来；

    private TimeLimitDiscountState m_isOpen;
    public GameObject m_UIObjTemp = null;
}
