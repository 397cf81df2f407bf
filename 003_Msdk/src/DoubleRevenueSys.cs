/*
 * Runs a double-revenue activity as a singleton. On creation it registers for server events and
 * sends a request for activity info. The server reply goes through handleDoubleDropActivityData,
 * which stores the begin, end, countdown and target-system values and builds the text data. Show
 * loads the panel prefab asynchronously, and its callback creates or reuses the view and fills it.
 * UpdateSys refreshes the countdown about once a second while the view is active. The go button
 * then switches to a system chosen by the type the server sent. A PlayerPrefs flag records whether
 * the panel has been shown since the last data arrived, and HaveReward reads that flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DoubleRevenueSys : IEventHandler, IDoubleRevenueCall
{
    private DoubleRevenueSysUI m_viewInstance;

    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;

    private DoubleRevenueData data = new DoubleRevenueData();

    /// <summary>
    /// Time.unscaledTime when the last reply arrived; activityOverTime counts down from this point.
    /// </summary>
    private float timeStamp;
    private int cutDownTime;

    public int sysType;

    /// <summary>
    /// Starts at 1.0, so the first UpdateSys call refreshes the countdown at once.
    /// </summary>
    private double timer = 1.0;
    private long beginTime;
    private long endTime;
    /// <summary>
    /// Allows one automatic Show when data arrives; it is cleared after that first show.
    /// </summary>
    private bool canShow;

    /// <summary>
    /// Prefab returned by the asset bundle load; the view is instantiated from it.
    /// </summary>
    public GameObject m_UIObjTemp;

    private static DoubleRevenueSys _instance = null;
    private DoubleRevenueSys()
    {
        // A second construction throws, so GetInstance is the only way to get the object.
        if (_instance != null) { throw new Exception(); }
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handleDoubleDropActivityData", handleDoubleDropActivityData},
        };
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer,
                                                                   EventMainType.GuideEvent,
                                                                   EventMainType.ChangeSys);
        canShow = true;
        // The reply to this command comes back as a FromServer event and is routed through
        // m_msgHandlerDic.
        EldaRaCore.HandleGMCmd("getDoubleDropActivityInfo");
    }

    /// <summary>
    /// Only FromServer events whose command name is a key in m_msgHandlerDic are acted on.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData package = evt.Para as FromServerData;
            if (package != null)
            {
                if (m_msgHandlerDic.ContainsKey(package.m_cmd))
                {
                    m_msgHandlerDic[package.m_cmd](package);
                }
            }
        }
        return false;
    }

    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// sysType holds the raw number from the server and picks where the go button leads. Several
    /// cases lead to the same system. The VIP case opens a dialog instead of switching, and any
    /// type not listed only hides the welfare manager.
    /// </summary>
    void IDoubleRevenueCall.OnClickGoBtn(GameObject go)
    {       
        switch (sysType)
        {
            case ((int)ESubSys.EWelfare):
                {
                    SceneSysPara para = new SceneSysPara(true);
                    ChangeSysWithPara(para);
                    break;
                }
            case ((int)ESubSys.EAddActionPoint):
                {
                    SceneSysPara para = new SceneSysPara(true);
                    ChangeSysWithPara(para);
                    break;
                }
            case ((int)ESubSys.EMarriage):
                {
                    ChangeSysWithPara(new ChangeSysPara(ESubSys.EMail));
                    break;
                }
            case ((int)ESubSys.ECorps):
                {
                    ChangeSysWithPara(new ChangeSysPara(ESubSys.EChallengeField));
                    break;
                }
            case ((int)ESubSys.ECorpDataRank):
                {
                    ChangeSysWithPara(new ChangeSysPara(ESubSys.EChallengeField));
                    break;
                }
            case ((int)ESubSys.ECorpSerialDataRank):
                {
                    ChangeSysWithPara(new ChangeSysPara(ESubSys.EChallengeField));
                    break;
                }
            case ((int)ESubSys.EExpedition):
                {
                    ChangeSysWithPara(new ActivitySceneSysPara(true));
                    break;
                }
            case ((int)ESubSys.EExpeditionFree):
                {
                    ChangeSysWithPara(new ActivitySceneSysPara(true, ActivitySceneType.FreeExplore));
                    break;
                }
            case ((int)ESubSys.ECrusadeBookPack):
                {
                    ChangeSysWithPara(new ChangeSysPara(ESubSys.EActivityShow));
                    break;
                }
            case ((int)ESubSys.EVIPLvUpTip):
                {
                    PublicDialogSys.GetInstance().ShowSysTypeDialog((int)ESubSys.EVIPSys, null);
                    break;
                }
            default:
                {
                    WelfareSysManager.getInstance().hide();
                    break;
                }
        }
    }

    /// <summary>
    /// An empty result from CheckSysIsOpen means the target system can be entered. Only then is the
    /// double-revenue limit check left and the system switched. Otherwise the returned text is
    /// shown in a flash dialog.
    /// </summary>
    private void ChangeSysWithPara(ChangeSysPara para)
    {
        string res = PubMethod.CheckSysIsOpen(para);
        if (string.IsNullOrEmpty(res))
        {
            EldaRaCore.LeaveCheckSys((GameClient.ELimitSystemType)GameClient.LIMITED_TYPE.LIMITED_WARFARE_DOUBLEREVENUE);
            PubMethod.ChangeSys(para, null, null);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(res);
        }
    }

    public static DoubleRevenueSys GetInstance()
    {
        if (_instance == null)
        {
            _instance = new DoubleRevenueSys();
        }
        return _instance;
    }

    /// <summary>
    /// Expects the reply parameters in this order: activity id, begin time, end time, countdown
    /// seconds, target system type.
    /// </summary>
    void handleDoubleDropActivityData(FromServerData serverData)
    {
        if (serverData == null) { return; }
        beginTime = (long)serverData.m_paraList[1];
        endTime = (long)serverData.m_paraList[2];
        cutDownTime = (int)serverData.m_paraList[3];
        // The countdown starts from this reply, so activityOverTime counts from the data's arrival.
        timeStamp = UnityEngine.Time.unscaledTime;
        int id = (int)serverData.m_paraList[0];

        sysType = (int)serverData.m_paraList[4];
        data.limSysType = (int)serverData.m_paraList[4];
        GameClient.SActivityIndexItem activityIndexItem = EldaRaCore.GetIntance().getActivityIndexDataByActivityID(id);
        if (activityIndexItem != null)
        {
            data.description = activityIndexItem.description_;
        }
        DateTime beginDate = GameClient.getDateTime(beginTime);
        DateTime endDate = GameClient.getDateTime(endTime);
        data.beginEndTime = GetBeginEndTime(beginDate, endDate);
        // The automatic show happens only if a view already exists and the one-time flag is still
        // set.
        if (m_viewInstance != null && canShow)
        {
            Show();
            canShow = false;
        }
        // Resetting the flag to 0 on each reply makes HaveReward true again until InShow runs.
        PlayerPrefs.SetInt("DoubleRevenue", 0);
    }

    /// <summary>
    /// Builds a month, day and hour range such as "3月5日10时-3月7日22时" from the two dates.
    /// </summary>
    private string GetBeginEndTime(DateTime dt1, DateTime dt2)
    {
        return string.Format("{0}月{1}日{2}时-{3}月{4}日{5}时", dt1.Month.ToString(), dt1.Day.ToString(), dt1.Hour.ToString(), dt2.Month.ToString(), dt2.Day.ToString(), dt2.Hour.ToString());
    }

    /// <summary>
    /// Open means the end time is still ahead of the current server-side seconds and the countdown
    /// was positive when received.
    /// </summary>
    public bool IsOpen()
    {
        return endTime > GameClient.getDateSec() && cutDownTime > 0;
    }

    public bool Opened(GameClient.ActivityType type)
    {
        return endTime > GameClient.getDateSec() && cutDownTime > 0;
    }

    public bool HaveReward()
    {
        return endTime > GameClient.getDateSec() && cutDownTime > 0 && PlayerPrefs.GetInt("DoubleRevenue") == 0;
    }

    public long activityOverTime
    {
        get
        {
            // Seconds left, clamped at 0: a countdown of 100 with 30 s since the data arrived
            // gives 70.
            long leftTime = (long)(cutDownTime - (int)(UnityEngine.Time.unscaledTime - timeStamp));
            return leftTime >= 0 ? leftTime : 0;
        }
    }

    /// <summary>
    /// The argument is not used; Time.deltaTime is summed instead. The leftover past one second is
    /// dropped on reset, so refreshes run at most once per frame and about once per second.
    /// </summary>
    public void UpdateSys(double time)
    {
        timer += UnityEngine.Time.deltaTime;
        if (timer >= 1.0)
        {
            timer = 0;
            updateUI();
        }
    }

    /// <summary>
    /// Skips the refresh when there is no view or its object is inactive.
    /// </summary>
    private void updateUI()
    {
        if (m_viewInstance == null ||
            m_viewInstance.gameObject == null ||
            m_viewInstance.gameObject.activeSelf == false)
        {
            return;
        }
        m_viewInstance.RefreshCutDown();
    }

    /// <summary>
    /// The view appears only after the asset bundle callback runs.
    /// </summary>
    public void Show()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(DoubleRevenueSysUI.prefabPath,
                                                                            CallBack0);
    }

    /// <summary>
    /// The view is created once and reused on later shows, but it is refilled with the current data
    /// each time.
    /// </summary>
    private void InShow()
    {
        if (m_viewInstance == null)
        {
            m_viewInstance = new DoubleRevenueSysUI(this, m_UIObjTemp);
        }
        m_viewInstance.SetData(data);
        m_viewInstance.gameObject.SetActive(true);
        PlayerPrefs.SetInt("DoubleRevenue", 1);
    }

    /// <summary>
    /// A null load result leaves the view unshown and the flag unchanged.
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null) { return; }
        m_UIObjTemp = obj as GameObject;

        InShow();
    }

    /// <summary>
    /// After this, a later Show reloads the bundle, because its cached load is cleared here.
    /// </summary>
    public void Destroy()
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.Destroy();
        }
        m_viewInstance = null;
        ABClear();
    }

    private void ABClear()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(DoubleRevenueSysUI.prefabPath);
    }

    /// <summary>
    /// Only deactivates the view; the instance and the loaded bundle are kept for the next Show.
    /// </summary>
    public void Hide()
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.Enable(false);
        }
    }
}
