/*
 * Keeps a shared top bar showing coin, money and play points in step with server messages and
 * common events. Three server handlers (money, play point, coin) call RefreshBasicData, and
 * CommonEvent events decide whether the bar is visible and where it sits for the subsystem being
 * entered. The bar is created lazily by Initiate with OnUIEvent as its callback, so presses on the
 * bar come back here to run the play-point purchase dialog, an open check, or a once-per-second
 * power info refresh. m_timerId is shared by the press and release handlers, ShowCommon and
 * DestroyCommonSys, and is reset to -1 whenever the timer is killed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Games.LogicObj;
using ProtoBuf;


public class CommonSys : SubSysBase
{

    /// <summary>
    /// Assigned in the constructor, so it points at the most recently constructed instance.
    /// </summary>
    public static CommonSys m_instance = null;
    /// <summary>
    /// Id of the repeating power-info timer; -1 means none is running. It is set on PowerBarPress
    /// and killed on PowerBarRelease, on hide and on destroy.
    /// </summary>
    int m_timerId = -1;

    /// <summary>
    /// Stays null until Initiate creates it or Setm_commonUI supplies it; each use is null-checked,
    /// so UI work is skipped while it is absent.
    /// </summary>
    private CommonUI m_commonUI;
    public static GameObject m_sceneGo;

    /// <summary>
    /// Entering any subsystem in this list hides the bar, and entering any other shows it. Contains
    /// scans the list linearly, and a repeated entry such as TeamPlayerSys changes nothing.
    /// </summary>
    private static readonly List<ESubSys> m_hideCommonSysList = new List<ESubSys>() 
    {
        ESubSys.FullScreen_Merge,
        ESubSys.SignSys,
        ESubSys.SuitGainSys,

        ESubSys.TeamPlayerSys,
        ESubSys.TeamLeaderSys,
        ESubSys.MultiActivitySys,
        ESubSys.FeastActivitySys,



        ESubSys.FriendSys,
        ESubSys.RecruitSys,
        ESubSys.ReturnRedeemSys,

        ESubSys.RouletteSys,
        ESubSys.CircusSys,
        ESubSys.AudtionSys,
        ESubSys.ChooseCardSys,
        ESubSys.TeamPlayerSys,

        ESubSys.DivineArmUpgradeSys,
        ESubSys.TitleSys,
        ESubSys.HookMapFBSys,
        ESubSys.RuneSys,
        ESubSys.ComposeEquipSys,
        ESubSys.FaceIconUseSys,
    };
    
    /// <summary>
    /// Bar offsets keyed by the subsystem's int value. Entering one of these moves the bar to the
    /// given position; any other subsystem gets Vector3.zero.
    /// </summary>
    private static readonly Dictionary<int, Vector3> m_specialPosSysList = new Dictionary<int, Vector3>()
    {
        { (int)ESubSys.BonusSys, new Vector3(50,-8,0) },
        { (int)ESubSys.MarketSys, new Vector3(22, -12, 0) },
        { (int)ESubSys.FaceIconSys, new Vector3(15, -12, 0) },
    };

    public CommonSys()
        : base(ESubSys.CommonSys)
    {
        m_commonUI = null;
        m_instance = this;
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        // Runs after base.RegisterHandler and assigns a new dictionary, replacing whatever
        // m_msgHandlerDic held before rather than adding to it.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleMoneyChangeCmd", (serverData) => 
            {
                RefreshBasicData();
            }},
            {"HandlePlayPointCmd", (serverData) =>
            {
                RefreshBasicData();
            }},
            {"HandleCoinChangeCmd", (serverData) =>
            {
                RefreshBasicData();
            }},
            {"HandleUpdateBuyPlayPointTimeCmd", (serverData) =>
            {
                // Expects the new purchase count as the first parameter, cast to int.
                HandleUpdateBuyPlayPointTimeCmd((int)serverData.m_paraList[0]);
            }}
        };

        // CommonEvent events registered here reach this class through HandleMessageImpl.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.CommonEvent });
    }

    private void HandleUpdateBuyPlayPointTimeCmd(int time)
    {
        // When a text dialog exists, its BuyPlayPoint content is rebuilt with the server's new
        // count, so the cost and the used/allowed count it shows are current.
        if (PublicDialogSys.GetInstance().TextDialog != null)
        {
            string buyPlayPointContent = GetBuyPlayPointContent(time);
            PublicDialogSys.GetInstance().TextDialog.SetContentByType(buyPlayPointContent, TextDialogType.BuyPlayPoint);
        }
        
       // The fixed success flash is shown whether or not the dialog exists.
       PublicDialogSys.GetInstance().ShowFlashDialog("购买成功，体力增加120点"); 
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

    }

    protected override bool HandleMessageImpl(GameEvent evt)
    {
        // Base handling runs first. This class looks at the event only when base did not handle
        // it.
        bool breturn = base.HandleMessageImpl(evt);

        if (!breturn)
        {
            if (evt.EvtType == EventMainType.CommonEvent)
            {
                CommonEventData evtData = (CommonEventData)evt.Para;

                switch (evtData.m_evtType)
                {
                    case CommonEventType.SysChange:
                        {
                            // The parameters are boxed objects, so they must have been boxed as
                            // byte. Unboxing a value of any other type with this cast throws
                            // InvalidCastException.
                            ESubSys endSys = (ESubSys)(byte)evtData.m_evtParaList[0];
                            ESubSys enterSys = (ESubSys)(byte)evtData.m_evtParaList[1];
                            HandleCommonSysChange(endSys, enterSys);
                            break;
                        }
                    case CommonEventType.ShowTopUI:
                        {
                            bool _isShow = (bool)evtData.m_evtParaList[0];
                            ShowCommon(_isShow);
                            break;
                        }
                    case CommonEventType.HideEndTopUI:
                        {
                            ESubSys enterSys = (ESubSys)(byte)evtData.m_evtParaList[0];
                            bool _isShow = (bool)evtData.m_evtParaList[1];
                            HandleCommonSysChangeShow(enterSys, _isShow);
                            break;
                        }
                    default:
                        break;
                }

                // Every CommonEvent, including subtypes that reach the default branch, is reported
                // as handled.
                breturn = true;
            }
        }

        return breturn;
    }

    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        // Claims CommonEvent here too, matching what HandleMessageImpl consumes.
        bool breturn = base.IsHasHandlerImpl(evt);

        if (!breturn)
        {
            if (evt.EvtType == EventMainType.CommonEvent)
            {
                breturn = true;
            }
        }

        return breturn;
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

    }

    //处理系统切换过来的移动
    public void HandleCommonSysChange(ESubSys endSys, ESubSys enterSys)
    {
        // For example, entering SignSys hides the bar. Entering BonusSys shows it, and the next
        // step then moves it.
        ShowCommon(!m_hideCommonSysList.Contains(enterSys));

        if (m_commonUI != null)
        {
            // BonusSys gives (50,-8,0). A subsystem missing from the table gets Vector3.zero,
            // which resets any earlier offset.
            Vector3 pos = m_specialPosSysList.ContainsKey((int)enterSys) ? m_specialPosSysList[(int)enterSys] : Vector3.zero;
            m_commonUI.SetPos(pos);
        }
    }

    public void ShowCommon(bool show)
    {
        // Avoids creating the UI only to hide it.
        if (m_commonUI == null && !show)
            return;

        Initiate();

        if (m_commonUI != null)
        {
            m_commonUI.ShowCommon(show);
            // Data is refreshed on hide as well as on show.
            RefreshBasicData();
        }

        // Hiding the bar also stops the power-info timer, so refreshes do not continue behind a
        // hidden bar.
        if(!show)
        {
            TimerHelper.KillTimer(m_timerId);
            m_timerId = -1;
        }
    }

    public void HandleCommonSysChangeShow(ESubSys enterSys, bool _isShow)
    {
        // Only TravelChina changes the play-point bar; every other subsystem is ignored.
        if (enterSys == ESubSys.TravelChina)
        {
            Initiate();

            if (m_commonUI != null)
            {
                m_commonUI.ShowPlayPonitBar(_isShow);
            }
        }
    }

    void Initiate()
    {
        if (null == m_commonUI)
        {
            // OnUIEvent is passed as the callback, so the bar's button events come back to this
            // class.
            m_commonUI = new CommonUI(OnUIEvent);
        }
    }

    /// <summary>
    /// Lets outside code supply the UI instance. Once it is non-null, Initiate does not create
    /// another.
    /// </summary>
    public void Setm_commonUI(CommonUI ComUI)
    {
        m_commonUI = ComUI;
    }

    /// <summary>
    /// Builds the bar texts from the player record: coin, money, and a "current/max" play-point
    /// string.
    /// </summary>
    private void RefreshBasicData()
    {
        if (m_commonUI != null)
        {
            string Icon = string.Empty;
            SpecialItemInfo iteminfo = PubMethod.GetSpecialItemInfo(GameClient.ERewardType.REWARD_TYPE_PLAYER_POINT);
            if (iteminfo != null)
                Icon = iteminfo.Icon;

            GameClient.SUserPlayer sPlayer = GameClient.game_client_.player_;

            long coin = 0;
            long money = 0;
            int mPlayPoint = 0;
            int playPoint = 0;
            if (sPlayer != null)
            {
                coin = (long)sPlayer.coin_;
                money = (long)sPlayer.money_;
                // playPoint starts as the current value and is replaced by the level's maximum
                // only if exp data is found.
                playPoint = (int)sPlayer.play_point_;
                mPlayPoint = (int)sPlayer.play_point_;

                GameClient.SPlayerExpData PlayerExpData = EldaRaCore.GetIntance().getPlayerExpData(sPlayer.player_level_);
                if (PlayerExpData != null)
                {
                    playPoint = PlayerExpData.play_point_max_;
                }
            }

            // For example, 80 current points with a 120 max gives "[ffffff]80[-]/120". Without exp
            // data the right side falls back to the current value, giving "80/80", and with no
            // player it is "0/0".
            m_commonUI.SetBasicData(coin.ToString(), money.ToString(), "[ffffff]" + mPlayPoint + "[-]/" + playPoint, Icon);
        }
    }

    public void DestroyCommonSys()
    {
        if (m_commonUI != null)
        {
            m_commonUI.Uninitiate();
            // Clearing the reference lets a later ShowCommon create a fresh UI through Initiate.
            m_commonUI = null;
        }

        TimerHelper.KillTimer(m_timerId);
        m_timerId = -1;
    }

    /// <summary>
    /// Returns "cost|increase|used/allowed" for the BuyPlayPoint dialog. The cost is halved by
    /// integer division when backflow is open and logout days reach level2Days, then scaled by the
    /// time-limit discount and truncated. For example, 51 becomes 25, and with a discount of 0.8 it
    /// becomes 20, giving "20|&lt;increase&gt;|3/10".
    /// </summary>
    string GetBuyPlayPointContent(int time)
    {
        int curVipNum = 0;
        if (GameClient.game_client_.player_ != null)
        {
            curVipNum = GameClient.game_client_.player_.player_vip_level_;
        }
        
        byte currencytype = (byte)emBuyCurrencyType.BUY_CURRENCY_TYPE_DIAMOND;
        // currencytype is passed by ref and may be changed by the callee, but its value is not
        // read afterwards.
        int cost = GameClient.game_client_.getPlayerBuyCurrencyCost((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT, 0, 0, ref currencytype);

        if (GameClient.game_client_.backflow_info != null && GameClient.game_client_.backflow_info.is_open == 1
            && GameClient.game_client_.backflow_info.logout_days_ >= GameClient.game_client_.backflow_info.level2Days)
        {
            cost = cost / 2;
        }

        //限时秒杀的折扣
        cost = (int)(cost * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.ETimeLimitDiscountPower));

        string content = string.Format("{0}|{1}|{2}/{3}", cost,
            GameClient.game_client_.getGlobalVar("GV_BuyPlayPointIncrease"), time
            , GameClient.game_client_.getVipFuncNum(curVipNum, (int)GameClient.EVipFuncType.EVipFuncType_BuyPointTime));

        return content;
    }

    public void OnUIEvent(CommonUI.CommonUIEventType eventType)
    {
        if (eventType == CommonUI.CommonUIEventType.AddPlayerPoint)
        {
            // A non-empty string means the server has closed this system. The text is flashed and
            // no dialog opens.
            string tipsColsy = PubMethod.IsServerCloseSys(GameClient.ELimitSystemType.ELST_BuyPower);
            if (!string.IsNullOrEmpty(tipsColsy))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(tipsColsy);
                return;
            }

            // The opening dialog content uses the current purchase count.
            int times = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT);
            string content = GetBuyPlayPointContent(times);

            //设置提示信息
            PublicDialogSys.GetInstance().ShowTextDialog(content, (type, para) =>
            {
                // The confirm button checks, in order: the ownership cap, the diamond balance, and
                // the VIP purchase count. Only when all three pass is the buy command sent.
                if (type == DialogEventType.RightBtn)
                {
                    // A current play-point value at or above GV_PlayerPointOwnMax refuses the
                    // purchase.
                    int globalVarValue = (int)EldaRaCore.GetIntance().getGlobalVar("GV_PlayerPointOwnMax");
                    if (globalVarValue <= EldaRaCore.GetIntance().player_.play_point_)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("当前体力已达上限，无法购买！");
                        return;
                    }

                    int curTimes = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT);
                    int allTimes = EldaRaCore.GetIntance().getVipFuncNum(EldaRaCore.GetIntance().player_.player_vip_level_, (int)GameClient.EVipFuncType.EVipFuncType_BuyPointTime);
                    long diamond = (long)EldaRaCore.GetIntance().player_.money_;
                    byte tempValue = (byte)emBuyCurrencyType.BUY_CURRENCY_TYPE_DIAMOND;
                    long cost = EldaRaCore.GetIntance().getPlayerBuyCurrencyCost((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT, 0, 0, ref tempValue);
                    // This cost is scaled by the time-limit discount before it is compared with
                    // the player's diamonds.
                    cost = (long)(cost * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.ETimeLimitDiscountPower));

                    if (diamond < cost)
                    {
                        //钻石不够    
                        PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.PowerPoint);
                        PublicDialogSys.GetInstance().HideTextDialog();


                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack,
                                 string.Empty, "取 消", "前 往");
                    }
                    else if (curTimes >= allTimes)
                    {                        
                        //购买体力的VIP权限次数不足,当前vip等级是不是16,如果是则提示次数不足
                        if ((16 - EldaRaCore.GetIntance().player_.player_vip_level_) > 1)
                        {
                            // Reached when (16 - VIP level) > 1, that is level 14 or below. Level
                            // 14 gives 2 and opens the VIP-lack window; level 15 gives 1 and falls
                            // to the flash message.
                            PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.PowerPoint);
                            PublicDialogSys.GetInstance().HideTextDialog();


                            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack,
                            string.Empty, "取 消", "前 往");
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("购买次数已到达上限!");
                        }
                        
                    }
                    else
                    {
                        //向服务器发起购买
                        EldaRaCore.HandleGMCmd("buyPlayerPoint");
                    }
                }
                else if (type == DialogEventType.CloseDialog 
                    || type == DialogEventType.LeftBtn)
                {
                    // Closing or pressing the left button closes both dialogs.
                    PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.PowerPoint);
                    PublicDialogSys.GetInstance().HideTextDialog();
                }

            }, TextDialogType.BuyPlayPoint);
        }
        else if(eventType == CommonUI.CommonUIEventType.AddMoney)
        {
            // AddMoney only runs the open check and flashes its message when the check fails.
            // Otherwise nothing further happens here.
            string strCheck = PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_LimitedTimeHunt);
            if (!string.IsNullOrEmpty(strCheck))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(strCheck);
                return;
            }
        }
        else if (eventType == CommonUI.CommonUIEventType.HeadIcon1)
        {
            // Opens the PowerPoint dialog and then advances the guide.
            PublicDialogSys.GetInstance().ShowSysTypeDialog((int)ESysTypeDialog.PowerPoint, null);

            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (eventType == CommonUI.CommonUIEventType.PowerBarPress)
        {
            //打开体力显示框之后开始刷新时间
            m_timerId = TimerHelper.SetRepeatTimer(RefreshPowerInfoUI, 1f);
        }
        else if ( eventType == CommonUI.CommonUIEventType.PowerBarRelease)
        {
            // Releasing the power bar stops the once-per-second refresh started on press.
            TimerHelper.KillTimer(m_timerId);
            m_timerId = -1;
        }
    }

    /// <summary>
    /// Rebuilds the multi-line power info text on each timer tick. Recovery times appear only while
    /// points are below the level's maximum; otherwise the text says points are full.
    /// </summary>
    private void RefreshPowerInfoUI()
    {
        int playerPower = 0;
        if (null != GameClient.game_client_.player_)
        {
            playerPower = (int)EldaRaCore.GetIntance().player_.play_point_;
        }
        
        //体力上限
        GameClient.SPlayerExpData PlayerExpData = EldaRaCore.GetIntance().getPlayerExpData(EldaRaCore.GetIntance().player_.player_level_);
        int playPointMaxValue = 0;
        if (PlayerExpData != null)
        {
            playPointMaxValue = PlayerExpData.play_point_max_;
        }

        // The local date-time is the "now" used for the clock line and both countdowns.
        DateTime nowServerTime = GameClient.getLocalDateTime();

        string _content = "当前时间:  ";
        _content += nowServerTime.ToString("HH:mm:ss") + "\n";
        
        int curTimes = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT);
        int allTimes = EldaRaCore.GetIntance().getAllBuyCurrencyTime((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT);
        _content += "已买体力次数:  " + curTimes + "/" + allTimes + "\n";

        // When no exp data exists the maximum stays 0, so any non-negative power takes the full
        // branch.
        if (playerPower < playPointMaxValue)
        {
            DateTime checkNexttime = EldaRaCore.GetIntance().getNextPointTime();
            // Only the Hours, Minutes and Seconds components are formatted, so days are dropped. A
            // span of 25h 3m shows as "01:03:00".
            TimeSpan intervalTime = checkNexttime - nowServerTime;
            _content += "下点体力恢复:  " + intervalTime.Hours.ToString("00") + ":" + intervalTime.Minutes.ToString("00") + ":" + intervalTime.Seconds.ToString("00") + "\n";

            DateTime chechAllPointTime = EldaRaCore.GetIntance().getAllPointTime();
            intervalTime = chechAllPointTime - nowServerTime;
            _content += "恢复全部体力:  " + intervalTime.Hours.ToString("00") + ":"
                   + intervalTime.Minutes.ToString("00") + ":" + intervalTime.Seconds.ToString("00") + "\n";
            // The interval is shown in minutes.
            _content += "恢复时间间隔:  " + EldaRaCore.GetIntance().getOnePointTimeInterval() + "分钟\n";
        }
        else
        {            
            _content += "体力已回满";
        }
        
        if (null != m_commonUI)
        {
            m_commonUI.SetPowerInfo(_content);
        }
    }
}
