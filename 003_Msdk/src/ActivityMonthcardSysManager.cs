/// <summary>
/// 月卡的数据
/// </summary>
public class MonthcardServerData
{
    /// <summary>
    /// 月卡的ID
    /// </summary>
    public int id;
    /// <summary>
    /// 月卡的状态
    /// </summary>
    public int state;
    /// <summary>
    /// 月卡剩余时间
    /// </summary>
    public long duration;
    /// <summary>
    /// 已经领取的钻石
    /// </summary>
    public int get_money;
    /// <summary>
    /// 钻石上限
    /// </summary>
    public int moneyLimit;
    /// <summary>
    /// 每天可领取的钻石
    /// </summary>
    public int daily_getMoney;
    /// <summary>
    /// 连续充值的天数
    /// </summary>
    public int sustainDays;
}
/// <summary>
/// Singleton manager for the month-card activity. The constructor registers for server events and
/// asks the server for system info. Server replies update the open state, first-time flag and
/// per-card data, and redraw the panel only while it is visible. The panel is loaded asynchronously
/// and built in ShowCallBack.
/// </summary>
public class ActivityMonthcardSysManager : IEventHandler, MonthcardCall
{
    /// <summary>
    /// Set from the second parameter of the system-info reply; while it is 1, haveReward reports
    /// true. Enter sets it to 0 locally and on the server, and ReLogInit resets it to 1.
    /// </summary>
    public int ism_FirstTime = 1;
    private static ActivityMonthcardSysManager instance = null;
    private UIActivityMonthcardPanelScript activityMonthcardPanel = null;
    /// <summary>
    /// Maps a server command string to its handler; HandleMessage looks commands up here.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;
    public ActivityMonthcardSysState m_ActivityMonthcardSysState;
    /// <summary>
    /// Recomputed on every card message: 1 if any stored card has state 1, otherwise 0.
    /// </summary>
    public int haveGet = 0;
    /// <summary>
    /// Keyed by card id and created lazily on the first card message; only ids 1 and 2 are stored.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, MonthcardServerData> m_MonthcardServerData;
    /// <summary>
    /// Set by either claim click and consumed by the next card message that arrives while the panel
    /// is visible, so the reward dialog appears once per claim.
    /// </summary>
    private bool showGetEffect = false;
    public ActivityMonthcardSysManager()
    {
        // A second construction throws, so callers go through getInstance; ReLogInit clears
        // instance so a fresh manager can be built after reconnecting.
        if (instance != null)
        {
            throw new System.Exception();
        }

        m_msgHandlerDic = new System.Collections.Generic.Dictionary<string, ServerMsgHandlerDelegate>();
        m_msgHandlerDic.Add("HandleMonthCardSysInfoCmd", HandleMonthCardSysInfoCmd);
        m_msgHandlerDic.Add("HandleMonthCardInfoCmd", HandleMonthCardInfoCmd);
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);
        // The reply comes back as a FromServer event with the "HandleMonthCardSysInfoCmd" command
        // and is routed through HandleMessage.
        EldaRaCore.HandleGMCmd("getMonthCardSysInfo");
    }

    public static ActivityMonthcardSysManager getInstance()
    {
        if (instance == null)
        {
            instance = new ActivityMonthcardSysManager();
        }
        return instance;
    }

    public bool HandleMessage(GameEvent evt)
    {
        // Only FromServer events are dispatched; unknown commands are ignored, and false is
        // returned in every case.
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

    private void HandleMonthCardSysInfoCmd(FromServerData serverData)
    {
        // Expects parameter 0 boxed as an int and parameter 1 boxed as a byte, because unboxing
        // needs the exact boxed type.
        m_ActivityMonthcardSysState = (ActivityMonthcardSysState)(int)serverData.m_paraList[0];
        ism_FirstTime = (byte)serverData.m_paraList[1];
        // 领取后 服务器返回月卡信息的时候
        if (activityMonthcardPanel != null && activityMonthcardPanel.gameObject != null && activityMonthcardPanel.gameObject.activeInHierarchy)
        {
            show();
        }
    }

    private void HandleMonthCardInfoCmd(FromServerData serverData)
    {
        if (m_MonthcardServerData == null)
        {
            m_MonthcardServerData = new System.Collections.Generic.Dictionary<int, MonthcardServerData>();
        }

        // The parameter order differs from the field order: index 5 is sustainDays and index 6 is
        // daily_getMoney.
        MonthcardServerData oneMonthCard = new MonthcardServerData();
        oneMonthCard.id = (int)serverData.m_paraList[0];
        oneMonthCard.state = (int)serverData.m_paraList[1];
        oneMonthCard.duration = (long)serverData.m_paraList[2];
        oneMonthCard.get_money = (int)serverData.m_paraList[3];
        oneMonthCard.moneyLimit = (int)serverData.m_paraList[4];
        oneMonthCard.sustainDays = (int)serverData.m_paraList[5];
        oneMonthCard.daily_getMoney = (int)serverData.m_paraList[6];
        // Bad ids are logged and dropped before the dictionary, haveGet or the panel are touched.
        if (oneMonthCard.id != 1 && oneMonthCard.id != 2)
        {
            UnityEngine.Debug.LogError("ActivityMonthCard id is errpr");
            return;
        }
        m_MonthcardServerData[oneMonthCard.id] = oneMonthCard;
        // Example: card 1 with state 0 and card 2 with state 1 gives haveGet = 1; if both have
        // state 0, it gives 0.
        haveGet = 0;
        foreach (MonthcardServerData card in m_MonthcardServerData.Values)
        {
            if (card.state == 1)
            {
                haveGet = 1;
            }
        }

        // 月卡信息
        if (activityMonthcardPanel != null && activityMonthcardPanel.gameObject != null && activityMonthcardPanel.gameObject.activeInHierarchy)
        {
            // The dialog shows this message's card's daily_getMoney as one diamond item; for
            // example, 100 daily gives a single diamond entry of count 100.
            if (showGetEffect)
            {
                showGetEffect = false;
                System.Collections.Generic.List<ItemNormalData> items = new System.Collections.Generic.List<ItemNormalData>();
                items.Add(GetItemNormalDataForReward(oneMonthCard.daily_getMoney));
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(items, false, null);
            }
            show();
        }
    }

    private ItemNormalData GetItemNormalDataForReward(int count)
    {
        // Builds a diamond-cost item with id 0 and replaces its count with the given amount.
        ItemNormalData newData = PubMethod.GetItemNormalData(0, GameClient.ECostType.CT_DIAMOND, 0, false);
        newData.ItemCount = count;
        return newData;
    }

    // 左边的图片 permanent
    public void OnClickLeftBtn(UnityEngine.GameObject go)
    {
        ToChargeSys();
    }

    private void ToChargeSys()
    {

        // A non-empty message means the recharge system cannot be entered and is shown as a flash;
        // an empty one closes the welfare view. The recharge-state command is sent either way.
        string msg = PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.EST_Charge, null, null);
        if (!string.IsNullOrEmpty(msg))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(msg);
        }
        else
        {
            // 关闭福利界面
            WelfareSysManager.getInstance().hide();
        }
        EldaRaCore.HandleGMCmd("setMonthCardRechargeState 1");
    }

    // 右边的图片 temporary
    public void OnClickRightCell(UnityEngine.GameObject go)
    {
        ToChargeSys();
    }

    // 点击规则提示
    public void OnClickPrompt(UnityEngine.GameObject go)
    {
        // Leaves the friend-channel system first, then shows a flash only if the message center
        // check returns a message.
        EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.EST_CHANNEL_FRIEND);
        string msg = PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.EST_MessageCenter, null, null);
        if (!string.IsNullOrEmpty(msg))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(msg);
        }
    }

    // 领取radio
    public void OnClickLeftGet(UnityEngine.GameObject go)
    {
        showGetEffect = true;
        // Sends "getMonthCardRewards 1"; the flag set above makes the following card message pop
        // the reward dialog.
        EldaRaCore.HandleGMCmd(string.Format("{0} {1}", "getMonthCardRewards", 1));
    }

    // 领取temp
    public void OnClickRightGet(UnityEngine.GameObject go)
    {
        showGetEffect = true;
        EldaRaCore.HandleGMCmd(string.Format("{0} {1}", "getMonthCardRewards", 2));
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    private void show()
    {
        // The panel is drawn in ShowCallBack once the asset loads; a null asset means nothing is
        // shown.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("ActivityMonthcardSys/ActivityMonthcardPanel", AssetType.AT_Ui, ShowCallBack);
    }

    void ShowCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        // Reuses the existing panel unless it or its gameObject is gone, and passes this manager
        // as the panel's callback target.
        if (activityMonthcardPanel == null || activityMonthcardPanel.gameObject == null)
        {
            activityMonthcardPanel = new UIActivityMonthcardPanelScript(obj, this);
        }
        activityMonthcardPanel.show();
    }

    public bool opened()
    {
        if (m_ActivityMonthcardSysState == ActivityMonthcardSysState.Open)
        {
            return true;
        }
        return false;
    }

    public bool haveReward()
    {
        // True while the first-time flag is set or while any card has state 1.
        if (ism_FirstTime == 1)
        {
            return true;
        }
        if (haveGet == 1)
        {
            return true;
        }

        return false;
    }

    public void Enter()
    {
        if (opened())
        {
            if (haveReward())
            {

                // The first-time flag is cleared both locally and on the server before the panel
                // opens, so the red dot hides after the first entry.
                ism_FirstTime = 0;
                EldaRaCore.HandleGMCmd("setIsFirstIn 0");//第一次登陆的时候 隐藏红点
            }

            // 不需要处理 听窗体自己处理
            show();//只要点击就弹窗
        }
        else
        {
            // Shown when the server has not reported the Open state.
            PublicDialogSys.GetInstance().ShowFlashDialog("系统未开放");
        }
    }

    public void Exit()
    {

        if (activityMonthcardPanel != null)
        {
            // Exit only disables the panel and keeps the object, so the next show can reuse it;
            // the loaded asset bundle is released.
            activityMonthcardPanel.Enable(false);//背景不消失，


        }
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("ActivityMonthcardSys/ActivityMonthcardPanel");
    }

    public void destroySelf()
    {
        if (activityMonthcardPanel != null)
        {
            // The reference is nulled so the next ShowCallBack builds a new panel.
            activityMonthcardPanel.destroy();
            activityMonthcardPanel = null;
        }
    }

    //重连
    public void ReLogInit()
    {

        // Returns the state to NotOpen, sets the first-time flag, and empties the card table.
        // Clearing instance makes the next getInstance construct a new manager, which registers
        // again and requests fresh info.
        m_ActivityMonthcardSysState = ActivityMonthcardSysState.NotOpen;
        ism_FirstTime = 1;
        m_MonthcardServerData = new System.Collections.Generic.Dictionary<int, MonthcardServerData>();

        instance = null;
    }
}
