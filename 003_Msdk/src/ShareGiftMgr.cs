/*
 * Tracks one share-gift activity from server messages and drives its on-screen panel. The private
 * constructor registers the singleton for server events. HandleMessage reads the status command
 * (open flag, begin and end times, remaining time, reward id and state) and the reward command
 * (new state plus a reward dialog) into fields and m_activityData, then raises a "ShareGiftRed"
 * event. Enter builds ShareGiftUI on first use, fills it from those fields and starts a repeating
 * timer whose Update counts m_remainTime down. Hide only deactivates the panel, while Destory
 * tears the panel down and stops the timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShareGiftMgr : IEventHandler, IVarietyStoreCall
{
    /// <summary>
    /// Holds the reward id and state; reused across messages, so a status message with no reward
    /// entries keeps the previous id.
    /// </summary>
    ActivityMixServerData m_activityData = new ActivityMixServerData();
    private long m_endTime;
    private long m_beginTime;
    private long m_remainTime;
    private float timer; 
    /// <summary>
    /// Set by every status message; opened() requires it.
    /// </summary>
    private bool isopen;
    private ShareGiftUI m_giftUI;
    private int m_timeID;
    /// <summary>
    /// True from Enter until Hide or Destory; server messages refresh the panel only while it is
    /// set, so they never reopen a hidden panel.
    /// </summary>
    private bool m_isShow;
    /// <summary>
    /// Created by the first getInstance call, so the constructor registers with the event manager
    /// only once.
    /// </summary>
    static ShareGiftMgr _instance;
    private ShareGiftMgr()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }
    public static ShareGiftMgr getInstance()
    {
        if(_instance == null)
        {
            _instance = new ShareGiftMgr();
        }
        return _instance;
    }
    /// <summary>
    /// Claims only the two share-gift commands among server events; Para is treated as
    /// FromServerData.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData trueData = evt.Para as FromServerData;
            if (trueData.m_cmd == "HandleShareGiftStatusCmd" || trueData.m_cmd == "HandleShareGiftRewardCmd")
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Always returns false after handling. Status layout: index 1 is the open flag; when true, 2
    /// is begin time, 3 end time, 4 remaining time, 5 the reward dictionary and 6 the state. A
    /// closed status only clears isopen, leaving times, state and red dot as they were.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData trueData = evt.Para as FromServerData;
            if(trueData.m_cmd == "HandleShareGiftStatusCmd")
            {
                isopen = (bool)trueData.m_paraList[1];
                if(isopen)
                {
                    m_beginTime = (long)trueData.m_paraList[2];
                    m_endTime = (long)trueData.m_paraList[3];
                    m_remainTime = (long)trueData.m_paraList[4];
                    Dictionary<int, GameClient.PlayerReward> reward = (Dictionary<int, GameClient.PlayerReward>)trueData.m_paraList[5];
                    if(reward != null)
                    {
                        Dictionary<int, GameClient.PlayerReward>.Enumerator it = reward.GetEnumerator();
                        // Every entry writes the same two fields, so with several entries the key
                        // enumerated last becomes the id, and the state always comes from index 6
                        // rather than from the entry.
                        while(it.MoveNext())
                        {
                            m_activityData.id = it.Current.Key;
                            m_activityData.state = (ActivityMixRewardState)(int)trueData.m_paraList[6];                          
                        }
                   }
                    // Calling Enter again refills the panel and restarts the countdown from the
                    // fresh remaining time.
                    if(m_giftUI != null && m_isShow)
                    {
                        Enter();
                    }
                    //红点
                    GameEvent refreshSub = FromServerData.CreateFromServerEvent("ShareGiftRed");
                    // Lets listeners recompute the red dot, which haveReward reports.
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(refreshSub);
                }
            }
            //领取按钮
            else if(trueData.m_cmd == "HandleShareGiftRewardCmd")
            {
                //领取成功，变状态
                m_activityData.state = (ActivityMixRewardState)(int)trueData.m_paraList[0];
                // Uses the id from the last status message; the dialog shows only when both the
                // config entry and its item list exist.
                ShareData curData = ActivityShareGiftMap.getDataById(m_activityData.id);
                if (curData != null )
                {
                    if (curData.items != null)
                    {
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(curData.items, false, null);

                    }
                }
                // Refreshes an open panel so it shows the new state, for example hiding the Get
                // button once rewarded.
                if(m_giftUI != null && m_isShow)
                {
                    Enter();
                }
                //红点
                GameEvent refreshSub = FromServerData.CreateFromServerEvent("ShareGiftRed");
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(refreshSub);
            }
                   
         }
        return false;
    }
    public void OnClickGoBtn(GameObject go)
    {
    }
    /// <summary>
    /// Marks the panel shown, creates it if needed, fills it with config, time range and state, and
    /// restarts the per-tick countdown.
    /// </summary>
    public void Enter()
    {
        m_isShow = true;
        timer = 0;
        
        ShareData curdata = ActivityShareGiftMap.getDataById(m_activityData.id);
        GameObject uiCamera = EldaRaCore.GetIntance().GetUICameraGO();
        // The panel is instantiated once under the UI camera; later calls reuse it until Destory
        // clears m_giftUI.
        if (m_giftUI == null && null != uiCamera)
        {
            GameObject giftUIGO = PubMethod.GetInstanceGObyPath("ShareGift/ShareGift", uiCamera);
            m_giftUI = new ShareGiftUI(giftUIGO.transform,uiCamera.transform);
        }
        DateTime dt1 = GameClient.getDateTime(m_beginTime);
        DateTime dt2 = GameClient.getDateTime(m_endTime);
        string time1 = string.Format("开始时间：{0}",dt1.Date.ToString());
        string time2 = string.Format("结束时间：{0}",dt2.Date.ToString());
        // Example: begin 3 March 10:00 and end 5 March 22:00 give "3月3日10时-3月5日22时".
        m_giftUI.setData(curdata,this.GetBeginEndTime(dt1, dt2), m_activityData);
        // Killing the previous timer keeps a single repeat timer; without it each Enter would add
        // another decrement per tick.
        if(m_timeID != 0)
        {
            TimerHelper.KillTimer(m_timeID);
        }
       m_timeID = TimerHelper.SetRepeatTimer(Update, 1);
    }
    /// <summary>
    /// 获得时间
    /// </summary>
    private string GetBeginEndTime(DateTime dt1, DateTime dt2)
    {
     string str = string.Format("{0}月{1}日{2}时-{3}月{4}日{5}时", dt1.Month.ToString(), dt1.Day.ToString(), dt1.Hour.ToString(), dt2.Month.ToString(), dt2.Day.ToString(), dt2.Hour.ToString());
     return str;
    }
    private void Update()
    {
        if(m_giftUI != null)
        {
            timer = 0;
            // Each tick subtracts one and clamps at zero: 2, 1, 0, 0. The panel formats this value
            // as seconds.
            m_remainTime = (long)Mathf.Max(m_remainTime -1,0);
            m_giftUI.update((int)m_remainTime);
        }

    }
    /// <summary>
    /// Keeps the UI object and the timer; m_remainTime keeps counting down, while the panel's
    /// update skips an inactive object.
    /// </summary>
    public void Hide()
    {
        if(m_giftUI == null)
        {
            return;
        }
        m_giftUI.Hide();
        m_isShow = false;
    }
    /// <summary>
    /// Open only while the status flag is set and the end time is later than
    /// GameClient.getDateSec().
    /// </summary>
    public bool opened()
    {
        return (m_endTime > GameClient.getDateSec()) && this.isopen;
    }
   //红点
    public bool haveReward()
    {
        if(m_activityData.state == ActivityMixRewardState.Complete)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// After this, Enter rebuilds the panel from the prefab; m_timeID is zeroed so the next Enter
    /// does not kill a stale timer id.
    /// </summary>
    public void Destory()
    {
        if(m_giftUI == null )
        {
            return;
        }
        m_isShow = false;
        m_giftUI.Destory();
        m_giftUI = null;
        TimerHelper.KillTimer(m_timeID);
        m_timeID = 0;    
    }

}


public class RewardData
{
    public UISprite icon;
    public UILabel num;

}
/// <summary>
/// Wraps the instantiated share-gift prefab: binds child widgets by name, shows reward items with
/// press-and-hold tips, toggles buttons by reward state and formats the countdown.
/// </summary>
public class ShareGiftUI
{
    private UIButton m_buttonGo;
    private UILabel m_limiteTime;
    private UILabel m_countdown;
    private Transform m_root;
    public Transform shareGiftObj;

    //默认活动
    private UILabel Label_Description;
    private UIButton Button_Get;
    private UIButton Button_Go;
    private UISprite Sprite_Complete;
    private UISprite Sprite_NotComplete;
    private GameObject Con_Item;
    private ShareData localData;
    private List<ItemNormalData> items;
    private static UIMsgDelegate brp;

    private ActivityMixServerData m_activityData = new ActivityMixServerData();
    /// <summary>
    /// m_buttonGo and Button_Get both resolve "Button_Get", so the click handler sits on the Get
    /// button, which refreshState shows only in state Complete; a click sends "requestSharedStatus"
    /// through HandleGMCmd.
    /// </summary>
    public ShareGiftUI(Transform _go,Transform _parent)
    {
        m_root = _parent;
        shareGiftObj = _go;
        m_limiteTime = TGCommonFunc.GetComponentByName<UILabel>(_go.gameObject, "Label_TimeBeginEnd");
        m_buttonGo = TGCommonFunc.GetComponentByName<UIButton>(_go.gameObject,"Button_Get");
        m_countdown = TGCommonFunc.GetComponentByName<UILabel>(_go.gameObject,"Label_TimeCountDown");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(_go.gameObject, "Label_Description");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(_go.gameObject, "Button_Get");
        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(_go.gameObject, "Button_Go");

        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(_go.gameObject, "Sprite_Complete");
        Sprite_NotComplete = TGCommonFunc.GetComponentByName<UISprite>(_go.gameObject, "Sprite_NotComplete");
        Con_Item = TGCommonFunc.GetGameObjectByName(_go.gameObject, "Con_Item");

    

        TGCommonFunc.AddBtnMsg(this.m_buttonGo.gameObject, delegate(GameObject btn) 
        {
            EldaRaCore.HandleGMCmd("requestSharedStatus");
        }, UIButtonMsg.Trigger.OnClick, AudioType.UI);
    }
    /// <summary>
    /// Matches the pressed object to its data by child index, which works because showItems adds
    /// children and items entries in the same order.
    /// </summary>
    private void showTips(GameObject btn)
    {
        for (int i = 0; i < Con_Item.transform.childCount; ++i)
        {
            if (Con_Item.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(m_root.gameObject, items[i], btn.transform.position, new Vector3(), true, "");
                break;
            }
        }
    }
    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
    public void setData(ShareData _data,string _time,ActivityMixServerData _activityData)
    {
        this.localData = _data;
       
        this.m_activityData = _activityData;
        if(null != shareGiftObj)
        {
            shareGiftObj.gameObject.SetActive(true);
        }
        refreshState();
        showItems();
        // Wraps the range in NGUI colour markup: "[32ffd1]" starts the colour and "[-]" ends it.
        m_limiteTime.text = string.Format("{0}{1}{2}", "[32ffd1]", _time, "[-]");
    }
    public void refreshState()
    {
        ActivityMixServerData activityData = this.m_activityData;
        // Hides both buttons and the finished sprite first, so each state below shows only its own
        // widgets; Sprite_NotComplete is set only inside the branches.
        this.Sprite_Complete.gameObject.SetActive(false);
        this.Button_Get.gameObject.SetActive(false);
        this.Button_Go.gameObject.SetActive(false);
        if (activityData.state == ActivityMixRewardState.Completed || activityData.state == ActivityMixRewardState.Rewarded)
        {
            Sprite_Complete.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (activityData.state == ActivityMixRewardState.Complete)
        {
            Button_Get.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (activityData.state == ActivityMixRewardState.Running)
        {
            Sprite_NotComplete.gameObject.SetActive(true);
        }
    }
    void showItems()
    {
        if (this.Con_Item != null)
        {
            // DestroyImmediate drops childCount at once; the deferred GameObject.Destroy would
            // leave children in place and this loop would not end.
            while (Con_Item.transform.childCount > 0)
            {
                Transform trans = Con_Item.transform.GetChild(0);
                if (trans != null)
                {
                    GameObject.DestroyImmediate(trans.gameObject);
                }
            }
            if (items != null)
            {
                for (int i = 0; i < items.Count; ++i)
                {
                    items[i].Destory();
                }
                items.Clear();
            }
            else
            {
                items = new List<ItemNormalData>();
            }

            // Null config entries are skipped for both the list and the children, keeping indices
            // aligned for showTips.
            if(localData != null && localData.items != null)
            {
                for (int i = 0; i < localData.items.Count; ++i)
                {
                    int j = i;
                    if (localData.items[i] != null)
                    {
                        GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Item.gameObject);
                        if (go != null)
                        {
                            ItemNormalUI i_ui = new ItemNormalUI(go);
                            ItemNormalData data = PubMethod.GetItemNormalData(localData.items[i], false, "Plan1");
                            items.Add(data);
                            i_ui.Show(data, "");
                            i_ui.nameShow = false;
                            // Positions by config index at 100 units apart, so the third entry
                            // sits at x = 200; a skipped null entry leaves a gap.
                            go.transform.localPosition = new Vector3(100 * i, 0f, 0f);
                            go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                            TGCommonFunc.AddBtnMsg(go, showTips, UIButtonMsg.Trigger.OnPress, AudioType.UI);
                            TGCommonFunc.AddBtnMsg(go, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.UI);

                        }
                    }
                }
            }
        }
    }
    public ShareData getData()
    {
        return this.localData;
    }
    /// <summary>
    /// Example: 3725 seconds shows "01:02:05"; 90061 seconds is one day and shows "01天01:01:01".
    /// Skipped while the panel is inactive.
    /// </summary>
    public void update(int _leftTime)
    {
        if(shareGiftObj == null || !shareGiftObj.gameObject.activeSelf)
        {
            return;
        }
        TimeSpan ts = TimeSpan.FromSeconds(_leftTime);
        if (ts.Days == 0)
        {
            this.m_countdown.text = string.Format("倒计时[32ffd1]:{0}:{1}:{2}", ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }
        else
        {
            this.m_countdown.text = string.Format("倒计时[32ffd1]:{0}天{1}:{2}:{3}", ts.Days.ToString("D2"), ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }
    }
    public void Hide()
    {
        this.shareGiftObj.gameObject.SetActive(false);
    }
    /// <summary>
    /// Frees item data before releasing references, then destroys the panel object at the end of
    /// the frame.
    /// </summary>
    public void Destory()
    {
        m_root = null;
        m_buttonGo = null;
        m_limiteTime = null;
        m_countdown = null;
      
        Label_Description = null ;
        Button_Get = null ;
        Button_Go = null;
        Sprite_Complete = null ;
        Sprite_NotComplete = null;
        Con_Item = null;
        this.localData = null;
        if (items != null)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                items[i].Destory();
            }
            items.Clear();
            items = null;
        }


        GameObject.Destroy(this.shareGiftObj.gameObject);
        this.shareGiftObj = null;
    }
}
