/*
 * Lazily created singleton for a discount panel on the main screen. On the first Open it only
 * requests the prefab bundle. CallBack0 then instantiates the prefab under the UI camera, finds
 * the labels and button, and renders. SetDate stores a formatted begin–end text and the countdown
 * seconds. An outside caller must call UpdateTime every frame so the countdown drops by one per
 * second while the panel is open. Destroy removes the instance and releases the bundle, so the
 * next Open loads it again. HaveReward is true only while the discount stat is positive and no
 * Open has completed yet.
 */
using UnityEngine;
using System;

/// <summary>
/// 巴黎打折(主界面显示)
/// </summary>
public class SoldesbyParisSysUI
{
    private GameObject m_Obj;
    private UILabel m_timeDayLabel;
    private UILabel m_timeLabel;
    private UILabel m_XuanChuan;
    private UIButton m_GoBtn;

    private bool m_isInit = false;
    private double m_countdown = 0;
    private double m_timer = 0;
    private bool m_isOpen = false;
    private string m_sTime;
    private bool m_bRedShow = true;
    private static SoldesbyParisSysUI _instance = null;
    public static SoldesbyParisSysUI GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SoldesbyParisSysUI();
            
        }
        return _instance;
    }

    private void InitUI()
    {
        if (m_Obj == null) return;
        m_timeDayLabel = TGCommonFunc.GetComponentByName<UILabel>(m_Obj, "Label_TimeBeginEnd");
        m_timeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_Obj, "Label_TimeCountDown");
        m_XuanChuan = TGCommonFunc.GetComponentByName<UILabel>(m_Obj, "Label_Description");
        m_GoBtn = TGCommonFunc.GetComponentByName<UIButton>(m_Obj, "Button_Go");
        // Clicking the button goes to ClickChangeSys. The sound value is passed on as given.
        TGCommonFunc.AddBtnMsg(m_GoBtn.gameObject, ClickChangeSys, UIButtonMsg.Trigger.OnClick, (AudioType)(byte)30);
        m_isInit = true;
    }

    void ClickChangeSys(GameObject gb)
    {
       if (gb == null) return;
        // First leaves the Sale7Day check and then asks to switch to the gift subsystem. A
        // non-empty returned string is an error text and is shown as a flash dialog.
        EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.Sale7Day);

        string errorTip = PubMethod.ChangeSysCheckOpen((GameClient.ELimitSystemType)GameClient.SubSystemID.ESUBSYS_GIFT, null, null);
        if(!string.IsNullOrEmpty(errorTip))
             PublicDialogSys.GetInstance().ShowFlashDialog(errorTip);
    }

    public void Open()
    {        
        // The first call only starts the asynchronous load and returns. Showing, rendering and
        // clearing the red-dot flag happen in CallBack0.
        if (!m_isInit)
        {
            GameObject CameraObj = EldaRaCore.GetIntance().GetUICameraGO();

            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("SoldesbyParis/SoldesbyParisPrefab",CallBack0);
            return;
        }

        if (m_Obj != null)
        {
            m_Obj.SetActive(true);
        }
        Render();
        m_isOpen = true;
        m_bRedShow = false;
    }

    void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null) return;
        GameObject CameraObj = EldaRaCore.GetIntance().GetUICameraGO();
        m_Obj = PubMethod.GetInstanceGobyPrefab((GameObject)obj, CameraObj);
        InitUI();
        // Repeats the tail of Open, because the early return in Open skipped it.
        m_Obj.SetActive(true);
        Render();
        m_isOpen = true;
        m_bRedShow = false;
    }


    /// <summary>
    /// 设置时间
    /// </summary>
    /// <param name="endTime">结束时间</param>
    /// <param name="beginTime">开始时间</param>
    /// <param name="countdown">倒计时的值</param>
    public void SetDate(string endTime, string beginTime, double countdown)
    {
        // Both strings are split on '.' and need at least four parts. Parts 1, 2 and 3 fill the
        // month, day and hour slots, and part 0 is not used. Fewer parts throw an index exception.
        string[] begin = beginTime.Split('.');
        string[] end = endTime.Split('.');
        m_sTime = string.Format("[32ffd1]{0}月{1}日{2}时-{3}月{4}日{5}时",
            begin[1], begin[2], begin[3], end[1], end[2], end[3]);
        m_countdown = countdown;
        // When the panel is closed, only the stored text changes. Render shows it on the next
        // Open.
        if (m_isOpen)
        {
            SetTimeBeginEnd();
        }
    }
     
    private void Render()
    {
        SetTime(m_countdown);
       
        GameClient.SActivityIndexItem item=WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(GameClient.ActivityType.ACTIVITY_TYPE_SHOP);
        // Without activity data, the description and begin–end label are left as they are, but the
        // countdown has already been drawn.
        if (item == null) return;
        m_XuanChuan.text = item.description_;
        SetTimeBeginEnd();
    }
    
    private void SetTime(double remainSeconds)
    {
        // Seconds are dropped. For example, 90061 seconds shows as 1 day, 1 hour and 1 minute.
        TimeSpan SpanSeconds = TimeSpan.FromSeconds(remainSeconds);
        string sTime = string.Format("倒计时:[32ffd1]{0}天{1}小时{2}分", SpanSeconds.Days, SpanSeconds.Hours, SpanSeconds.Minutes);
        m_timeLabel.text = sTime;
    }

    public void UpdateTime()
    {       
        m_timer += Time.deltaTime;
        // Uses scaled frame time. Resetting to zero instead of subtracting loses the fraction past
        // one second. The countdown stops at zero.
        if (m_timer >= 1.0)
        {
            m_timer = 0;
            if (m_countdown > 0)
            {
                m_countdown--;
            }
            if (m_isOpen)
            {
                SetTime(m_countdown);
            }
        }
    }
    private void SetTimeBeginEnd()
    {
        m_timeDayLabel.text = m_sTime;
    }

    public void CloseUI()
    {

        m_isOpen = false;
        if (m_Obj)
        {
            m_Obj.SetActive(false);
        }
    }
    
    public void Destroy()
    {
        m_isOpen = false;       
        m_isInit = false;
        m_timeLabel = null;
        m_XuanChuan = null;
        m_GoBtn = null;
        m_countdown = 0;
        if (m_Obj != null)
        {
            GameObject.Destroy(m_Obj);
        }
        // Releasing the bundle here means a later Open fetches it again through the callback path.
        ABClear();
    }

    void ABClear()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SoldesbyParis/SoldesbyParisPrefab");
    }

    public bool Opened()
    {
        // Reflects the client's discount state, not whether the panel is visible.
        return GameClient.game_client_.getShopDiscountStat() > 0; 
    }

    public bool HaveReward()
    {
        return Opened() && m_bRedShow;
    }
}
