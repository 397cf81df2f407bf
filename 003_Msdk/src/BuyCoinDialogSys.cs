/*
 * Runs the dialog that trades money_ for coin_ in single or batch buys. ShowBuyCoinDialog disables
 * EasyTouch, reads the batch size, creates BuyCoinDialogUI with OnCommenEvent as its callback,
 * fills it and registers for FromServer events. Button clicks in the UI reach OnCommenEvent, which
 * checks the remaining times and money before sending a "buyCoin 0" or "buyCoin 1" command. The
 * server's HandleTrueCoinReward reply comes back through HandleMessage to RefreshBuyCoinRecords,
 * which redraws the counts and plays the reward records. m_curClickType is set at click time and
 * read when the reply arrives. CloseBuyCoinSys undoes what ShowBuyCoinDialog set up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
public class BuyCoinDialogSys:IEventHandler
{
    public BuyCoinDialogUI m_buyCoinDialogUI;
    /// <summary>
    /// Read later in RefreshBuyCoinRecords to choose the per-record gold value and which roll
    /// animation plays.
    /// </summary>
    private EBuyModeType m_curClickType;//点击"买"还是"买x10"
    /// <summary>
    /// Batch size for the multi-buy and the divisor for per-record gold in multi mode; it stays 10
    /// until ShowBuyCoinDialog reloads it.
    /// </summary>
    public int m_buyCoinSerialTime = 10;

    public BuyCoinDialogSys()
    {
        m_curClickType=EBuyModeType.OneTime;
    }

    /// <summary>
    /// Only consumes HandleTrueCoinReward commands. m_paraList[0] must be an int and m_paraList[1]
    /// a BuyCoinReward list, or the casts throw.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        bool handled = false;
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData d = (FromServerData)evt.Para;
            if (d.m_cmd== "HandleTrueCoinReward")
            {
                RefreshBuyCoinRecords((int)d.m_paraList[0], (List<GameClient.BuyCoinReward>)d.m_paraList[1]);
                handled = true;
            }
        }
        return handled;
    }
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        bool handled = true;
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData d = (FromServerData)evt.Para;
            if (d.m_cmd == "HandleTrueCoinReward")
            {
                handled = true;
            }
        }
        return handled;
    }

    public void ShowBuyCoinDialog()
    {
        // Para false turns EasyTouch off while the dialog is up; CloseBuyCoinSys sends true to
        // turn it back on.
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(new GameEvent() { EvtType = EventMainType.EasyTouch, Para = false });
        int allBuyCoinTimes = EldaRaCore.GetIntance().getAllBuyCurrencyTime( 2 );//可拜财神的次数
        int curHasBuyTimes = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime(0);//已经拜财神的次数

            // The batch size is read from the global var before the refresh, so the confirm labels
            // show the batch that is bought.
            m_buyCoinSerialTime = (int)EldaRaCore.GetIntance().getGlobalVar("GV_BuyCoinSerialTime");

            // An open dialog is reused, so a second call only refreshes its content.
            if (m_buyCoinDialogUI == null)
                m_buyCoinDialogUI = new BuyCoinDialogUI(OnCommenEvent);
            RefreshAddCoinDialog(allBuyCoinTimes, curHasBuyTimes);

            // Registration is paired with UnregisterHandler in CloseBuyCoinSys; until then reward
            // replies reach HandleMessage.
            EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    
    /// <summary>
    /// Receives every EBuyCoinEventType raised by the BuyCoinDialogUI buttons.
    /// </summary>
    private void OnCommenEvent(EBuyCoinEventType type)
    {
        if (type == EBuyCoinEventType.GoToPay)
        {
            //前往-充值界面
            ChangeSysPara paraReqOpen = new ChangeSysPara(true, ESubSys.ESubChargeView);

            // A non-empty string from ChangeSysCheckOpen is shown as a flash message, and the buy
            // dialog closes either way.
            string str = PubMethod.ChangeSysCheckOpen(paraReqOpen);
            if (!string.IsNullOrEmpty(str))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(str);
            }

            CloseBuyCoinSys();
        }
        else if (type == EBuyCoinEventType.BuyCoin)
        {
            int allBuyCoinTimes = EldaRaCore.GetIntance().getAllBuyCurrencyTime( 2 );//可拜财神的次数
            int curHasBuyTimes = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime(0);//已经拜财神的次数

            // The single buy is refused once used reaches total, for example used 20 of 20.
            if (curHasBuyTimes >= allBuyCoinTimes)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("可用次数不足");
                return;
            }
            long money = (long)EldaRaCore.GetIntance().player_.money_;//拥有元宝数
            // vip_level is passed by ref, and its value is not read after the call.
            byte vip_level = 3;
            long cost = GameClient.game_client_.getPlayerBuyCurrencyCost(0, 0, 0,ref vip_level);//消费元宝数
            // The command is sent only when money_ covers the cost. Otherwise the diamond-lack
            // window opens and nothing goes to the server.
            if (money >= cost)
                EldaRaCore.HandleGMCmd("buyCoin " + 0);//一次
            else
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);

            // This is recorded whether or not a command was sent, so it reflects the last click
            // when rewards arrive.
            m_curClickType=EBuyModeType.OneTime;
        }
        else if (type == EBuyCoinEventType.BuyCoinMul)
        {
            int allBuyCoinTimes = EldaRaCore.GetIntance().getAllBuyCurrencyTime(2);//可拜财神的次数
            int curHasBuyTimes = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime(0);//已经拜财神的次数
            int needBuyMulTimes = m_buyCoinSerialTime;
            // With a batch of 10: total 20 and used 10 passes, because 20 is not greater than 20,
            // while used 11 gives 21 and is refused.
            if (curHasBuyTimes + needBuyMulTimes > allBuyCoinTimes)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("可用次数不足连续使用");
                return;
            }

            long money = (long)EldaRaCore.GetIntance().player_.money_;//拥有元宝数
            byte vip_level = 3;
            // Second argument 1 asks for the multi-buy cost, in step with "buyCoin 1" below, just
            // as 0 goes with "buyCoin 0" above.
            long cost = GameClient.game_client_.getPlayerBuyCurrencyCost(0, 1, 0, ref vip_level);//消费元宝数
            if (money >= cost)
                EldaRaCore.HandleGMCmd("buyCoin " + 1);//十次
            else
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);

            m_curClickType = EBuyModeType.MulTime;
        }
        else if (type == EBuyCoinEventType.Close)
        {
            CloseBuyCoinSys();
        }
        else if(type==EBuyCoinEventType.SkipAnimation)
        {
            m_buyCoinDialogUI.SkipRecordItemsAnimation();
        }
    }
    /// <summary>
    /// With no UI, only the unregister and the MoneyToCoin dialog close run. EasyTouch is
    /// re-enabled only when a UI was actually destroyed.
    /// </summary>
    public void CloseBuyCoinSys()
    {
        if (m_buyCoinDialogUI != null)
        {
            m_buyCoinDialogUI.DestroyDialog();
            m_buyCoinDialogUI = null;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(new GameEvent() { EvtType = EventMainType.EasyTouch, Para = true });
        }
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
        PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.MoneyToCoin);
    }


    /// <summary>
    /// count is not read; the record list drives the display. Times are fetched again so the header
    /// reflects the purchase that produced these records.
    /// </summary>
    private void RefreshBuyCoinRecords(int count, List<GameClient.BuyCoinReward> records)
    {
        int allBuyCoinTimes = EldaRaCore.GetIntance().getAllBuyCurrencyTime(2);//可拜财神的次数
        int curHasBuyTimes = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime(0);//已经拜财神的次数
        RefreshAddCoinDialog(allBuyCoinTimes, curHasBuyTimes);

        List<BuyCoinRecordItemData> buyCoinRecords = new List<BuyCoinRecordItemData>();
        for (int i = 0; i < records.Count;++i )
        {
            BuyCoinRecordItemData data = new BuyCoinRecordItemData();
            // Example in multi mode with a batch of 10: money_cost_ 500 gives m_goldNum 50.
            // Integer division drops the remainder, so 505 also gives 50.
            data.m_goldNum = (m_curClickType == EBuyModeType.OneTime) ? records[i].money_cost_ : records[i].money_cost_ / m_buyCoinSerialTime;//元宝可能需要除10(x10金币次数消耗的元宝是一次的10倍)
            data.m_coinNum = records[i].true_coin_reward_;
            data.m_critNum = records[i].crit_rate_;
            buyCoinRecords.Add(data);
        }
        // Records are shown only while the dialog object still exists.
        if (m_buyCoinDialogUI != null)
        {
            m_buyCoinDialogUI.ShowRecordItems(buyCoinRecords, m_curClickType == EBuyModeType.OneTime);
            m_buyCoinDialogUI.ShowRecordItemsOnBottom(buyCoinRecords);
        }
    }

    /// <summary>
    /// Chooses the purchase view while used is below total and the no-times view otherwise. Both
    /// branches dereference m_buyCoinDialogUI, so ShowBuyCoinDialog must have created it.
    /// </summary>
    private void RefreshAddCoinDialog(int totalTimes, int usedTimes)
    {
        if (usedTimes < totalTimes)
        {
            BuyCoinPara para = new BuyCoinPara();

            byte vip_level = 3;
            int costGold = EldaRaCore.GetIntance().getPlayerBuyCurrencyCost(0, 0, 0, ref vip_level);//消费元宝数
            // The single cost is scaled by the active time-limited discount factor and truncated
            // by the int cast, for example 100 × 0.85 gives 85.
            para.m_costGoldNum = (int)(costGold * PubMethod.GetTimeLimtActiveDiscount(ETimeLimitDiscountType.ETimesLimitDiscountMoneytoCoin));//消费元宝数

            para.m_gainCoinNum = EldaRaCore.GetIntance().getAllRewardCoin(1);
            para.m_useMulTimes = m_buyCoinSerialTime;

            byte vip_level2 = 3;
            // The multi cost uses the config's times and discount fields when a config exists, and
            // the plain multi cost otherwise.
            TimeLimitDiscountConfigData discount = PubMethod.GetTimeLimtActiveDiscountConfigData(ETimeLimitDiscountType.ETimesLimitDiscountMoneytoCoin);
            if (discount != null)
            {
                para.m_costGoldNumMul = EldaRaCore.GetIntance().getPlayerBuyCurrencyCostWithDiscount(0, 1, 0, ref vip_level2, discount.times, discount.discount);//消费元宝数
            }
            else
            {
                para.m_costGoldNumMul = EldaRaCore.GetIntance().getPlayerBuyCurrencyCost(0, 1, 0, ref vip_level2);//消费元宝数
            }

            para.m_gainCoinNumMul = EldaRaCore.GetIntance().getAllRewardCoin(para.m_useMulTimes);
            // Example: total 20 and used 12 give 8 left, shown as 8/20.
            para.m_leavedTimes = totalTimes - usedTimes;
            para.m_totalTimes = totalTimes;
            para.m_hasCoinNum = EldaRaCore.GetIntance().player_.coin_;
            m_buyCoinDialogUI.SetDialogContent(para);
        }
        else
        {
            BuyCoinPara para = new BuyCoinPara();
            // Here used is at least total, so the remaining count is zero or negative.
            para.m_leavedTimes = totalTimes - usedTimes;
            para.m_totalTimes = totalTimes;
            para.m_hasCoinNum = EldaRaCore.GetIntance().player_.coin_;
            m_buyCoinDialogUI.ShowNoTimesDialogUI(para);
        }
    }
}

/// <summary>
/// Carries values into BuyCoinDialogUI. The single fields feed the main labels, the Mul fields feed
/// the confirm panel, and the no-times view reads only the counts and m_hasCoinNum.
/// </summary>
public class BuyCoinPara
{
    public int m_leavedTimes;
    public int m_totalTimes;

    public int m_costGoldNum;
    public int m_gainCoinNum;

    public int m_useMulTimes;
    public int m_costGoldNumMul;
    public int m_gainCoinNumMul;
    public double m_hasCoinNum;
}
//买龙币展示界面记录
public class BuyCoinRecordItemData
{
    /// <summary>
    /// In multi mode this has already been divided by the batch size.
    /// </summary>
    public int m_goldNum;
    public int m_coinNum;
    public int m_critNum;//暴击类型
}

//买币的ui
public class BuyCoinDialogUI
{
    /// <summary>
    /// Receives the event type that m_goToType maps each clicked button to.
    /// </summary>
    private Action<EBuyCoinEventType> m_callback;

    private GameObject m_go;
    private UILabel m_addCoinInfoLabel;
    private UILabel m_costGoldNumLabel;
    private UILabel m_gainCoinNumLabel;
    private BuyRecordsRollDialog m_buyRecordsRollDialog;

    private GameObject m_ConfirmDialogGo;
    private UILabel m_confirmUseTimesLabel;
    private UILabel m_confirmGoldNumLabel;
    private UILabel m_confirmCoinNumLabel;
    private UILabel m_hasCoinNum;

    /// <summary>
    /// Holds only the buttons wired to OnBtnClick. Btn_Right_P opens the confirm panel instead and
    /// has no entry.
    /// </summary>
    private Dictionary<GameObject, EBuyCoinEventType> m_goToType;
    private GameObject m_hasTimesGo;
    private BuyCoinNoTimeDialogUI m_noTimesUi;
    private BuyCoinRecordsOnBottomUI m_recordsOnBottomUi;

    private int m_timerId = -1;

    /// <summary>
    /// The prefab is instantiated under the UI camera and starts hidden; SetDialogContent or
    /// ShowNoTimesDialogUI makes it visible.
    /// </summary>
    public BuyCoinDialogUI(Action<EBuyCoinEventType> callback)
    {
        m_callback = callback;
        m_goToType = new Dictionary<GameObject, EBuyCoinEventType>();
        GameObject UICameraGo = EldaRaCore.GetIntance().GetUICameraGO();
        m_go = PubMethod.GetInstanceGObyPath("BuyCoinDialog/BuyCoinDialog", UICameraGo);
        m_go.SetActive(false);
        m_addCoinInfoLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_AddCoinInfo");
        m_costGoldNumLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_CostGoldNum");
        m_gainCoinNumLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_GainCoinNum");
        m_hasCoinNum = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_HasCoinNum");

        // HasTimes groups the purchase controls, which are hidden when no times remain.
        m_hasTimesGo = TGCommonFunc.GetGameObjectByName(m_go, "HasTimes");

        //close
        GameObject goTempChild = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Close_P");
        TGCommonFunc.AddBtnMsg(goTempChild, OnBtnClick);
        m_goToType.Add(goTempChild, EBuyCoinEventType.Close);

        //left
        goTempChild = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Left_P");
        TGCommonFunc.AddBtnMsg(goTempChild, OnBtnClick);
        m_goToType.Add(goTempChild, EBuyCoinEventType.BuyCoin);

        //right
        goTempChild = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Right_P");
        TGCommonFunc.AddBtnMsg(goTempChild, ShowConfirmDialog);

        goTempChild = TGCommonFunc.GetGameObjectByName(m_go, "Btn_CloseBg");
        TGCommonFunc.AddBtnMsg(goTempChild, OnBtnClick);
        m_goToType.Add(goTempChild, EBuyCoinEventType.SkipAnimation);

        //confirm dialog
        m_ConfirmDialogGo = TGCommonFunc.GetGameObjectByName(m_go, "ConfirmBuyCoin");
        m_ConfirmDialogGo.SetActive(false);
        m_confirmUseTimesLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ConfirmDialogGo, "Label_UseTime");
        m_confirmGoldNumLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ConfirmDialogGo, "Label_GoldNum");
        m_confirmCoinNumLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ConfirmDialogGo, "Label_CoinNum");

        goTempChild = TGCommonFunc.GetGameObjectByName(m_ConfirmDialogGo, "Btn_Left");
        TGCommonFunc.AddBtnMsg(goTempChild, HideConfirmDialog);

        goTempChild = TGCommonFunc.GetGameObjectByName(m_ConfirmDialogGo, "Btn_Close");
        TGCommonFunc.AddBtnMsg(goTempChild, HideConfirmDialog);

        goTempChild = TGCommonFunc.GetGameObjectByName(m_ConfirmDialogGo, "Btn_Right");
        // The confirm panel's Right button is what raises BuyCoinMul; its Left and Close buttons
        // only hide the panel.
        TGCommonFunc.AddBtnMsg(goTempChild, OnBtnClick);
        m_goToType.Add(goTempChild, EBuyCoinEventType.BuyCoinMul);
    }

    public void SetDialogContent(BuyCoinPara para)
    {
        m_hasTimesGo.SetActive(true);
        // The bracketed hex code and [-] are NGUI color tags around the remaining/total count.
        m_addCoinInfoLabel.text = "[85d8ff]（今日可用[-]" + para.m_leavedTimes + "/" + para.m_totalTimes + "[85d8ff]）[-]";
        m_costGoldNumLabel.text = para.m_costGoldNum.ToString();
        m_gainCoinNumLabel.text = para.m_gainCoinNum.ToString();

        m_confirmUseTimesLabel.text = "[85d8ff]连续使用[-]" + para.m_useMulTimes + "[85d8ff]次拜财神[-]";
        m_confirmCoinNumLabel.text = string.Empty + para.m_gainCoinNumMul;
        m_confirmGoldNumLabel.text = string.Empty + para.m_costGoldNumMul;
        m_hasCoinNum.text = para.m_hasCoinNum.ToString();

        m_go.SetActive(true);
        // Each refresh closes the confirm and no-times panels so only the purchase view remains.
        m_ConfirmDialogGo.SetActive(false);

        if (m_noTimesUi != null)
            m_noTimesUi.Hide();
    }

    /// <summary>
    /// Keeps the root visible but hides HasTimes, then shows the no-times panel with a message.
    /// </summary>
    public void ShowNoTimesDialogUI(BuyCoinPara para)
    {
        m_go.SetActive(true);
        m_hasTimesGo.SetActive(false);
        m_addCoinInfoLabel.text = "[85d8ff]（今日可用[-]" + para.m_leavedTimes + "/" + para.m_totalTimes + "[85d8ff]）[-]";
        m_hasCoinNum.text = para.m_hasCoinNum.ToString();

        // Created lazily and kept until DestroyDialog.
        if (m_noTimesUi == null)
            m_noTimesUi = new BuyCoinNoTimeDialogUI(m_go, m_callback);

        string str = "今日拜财神次数已经用完";
        //本地玩家没有噢~ 判断是否为null
        if (EldaRaCore.GetIntance().player_ != null && EldaRaCore.GetIntance().player_.player_vip_level_ < 15)
        {
            str += "，" + "\r\n" + "提升特权等级可以增加使用次数。";
        }
        m_noTimesUi.ShowDialog(str);
    }

    public void ShowRecordItems(List<BuyCoinRecordItemData> datas, bool isOneTime)
    {
        if (m_buyRecordsRollDialog == null)
            m_buyRecordsRollDialog = new BuyRecordsRollDialog(m_go);
        m_buyRecordsRollDialog.ShowRewardRollBox(datas, isOneTime);
    }

    public void ShowRecordItemsOnBottom(List<BuyCoinRecordItemData> datas)
    {
        if (m_recordsOnBottomUi == null)
            m_recordsOnBottomUi = new BuyCoinRecordsOnBottomUI(m_go);
        m_recordsOnBottomUi.ShowRecordItems(datas);

        // The lambda checks m_recordsOnBottomUi again because DestroyDialog may null it before the
        // 0.5 s delay ends.
        m_timerId = TimerHelper.SetTimer(() =>
            {
                if (m_recordsOnBottomUi != null)
                    m_recordsOnBottomUi.ShowLastOne();
            }, 0.5f);
    }


    public void SkipRecordItemsAnimation()
    {
        if (m_buyRecordsRollDialog != null)
            m_buyRecordsRollDialog.SkipAnimation();
    }
    public void Hide()
    {
        if (m_go != null)
        {
            m_go.SetActive(false);
        }
    }

    /// <summary>
    /// Kills the timer before anything else so it cannot fire into destroyed objects, destroys the
    /// child panels, then the root. Since m_go ends null, the instance cannot be shown again.
    /// </summary>
    public void DestroyDialog()
    {
        TimerHelper.KillTimer(m_timerId);
        m_timerId = -1;
        if (m_buyRecordsRollDialog != null)
        {
            m_buyRecordsRollDialog.Destroy();
            m_buyRecordsRollDialog = null;
        }

        if (m_noTimesUi != null)
        {
            m_noTimesUi.DestroyGo();
            m_noTimesUi = null;
        }

        if (m_recordsOnBottomUi != null)
        {
            m_recordsOnBottomUi.Destroy();
            m_recordsOnBottomUi = null;
        }
        m_addCoinInfoLabel = null;
        m_costGoldNumLabel = null;
        m_gainCoinNumLabel = null;
        m_ConfirmDialogGo = null;
        m_confirmUseTimesLabel = null;
        m_confirmGoldNumLabel = null;
        m_confirmCoinNumLabel = null;
        m_hasCoinNum = null;

        if (m_go != null)
        {
            GameObject.Destroy(m_go);
            m_go = null;

            m_noTimesUi = null;
        }
    }
    /// <summary>
    /// Throws KeyNotFoundException for a button that has no entry in m_goToType, so every
    /// OnBtnClick binding needs one.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        m_callback(m_goToType[go]);
    }

    private void ShowConfirmDialog(GameObject go)
    {
        if (m_ConfirmDialogGo != null)
        {
            m_ConfirmDialogGo.SetActive(true);
        }
    }

    private void HideConfirmDialog(GameObject go)
    {
        if (m_ConfirmDialogGo != null)
        {
            m_ConfirmDialogGo.SetActive(false);
        }
    }

    // 主界面关闭时候把页面上弹出的面板都关上
    public void HideDialog()
    {
    	if( m_ConfirmDialogGo != null )
    	{
    		m_ConfirmDialogGo.SetActive(false);
    	}
        DestroyDialog();
    }
}


/// <summary>
/// One animated reward popup in the roll. ShowRollBox fills and plays it, a 1.5 s timer calls
/// HideRollBox, and HideRollBox hides it and calls the caller's delegate.
/// </summary>
public class BuyRecordItemUI
{
    private Vector3 m_pos;
    private const float xOffset = 100;
    private GameObject m_content;
    private GameObject m_root;
    private UISprite m_critNum;
    private UISpriteLabel m_coinNum;
    private int m_timerID;
    private bool m_tweenEnd;
    private TimerFunctionDelegate m_callBack;
    private float m_tweenTime = 1.5f;

    /// <summary>
    /// Crit values that have a sprite; any other value hides the crit sprite.
    /// </summary>
    public static Dictionary<int, string> m_indexToCritNames;

    private Animation m_itemAnimation;
    private AnimationState[] m_itemAnimationStates;

    public BuyRecordItemUI(GameObject go)
    {
        m_root = go;
        m_critNum = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_CritNum");
        m_coinNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_root, "Label_CoinNum");
        m_content = TGCommonFunc.GetGameObjectByName(m_root, "Content");
        m_pos = m_content.transform.localPosition;

        // States are copied in the Animation's enumeration order. ShowRollBox plays index 0 for a
        // single buy and index 1 otherwise, so the prefab needs at least two clips.
        m_itemAnimation = go.GetComponent<Animation>();
        int animationCount = m_itemAnimation.GetClipCount();
        m_itemAnimationStates = new AnimationState[animationCount];
        int temp = 0;
        foreach (AnimationState animationState in m_itemAnimation)
        {
            m_itemAnimationStates[temp] = animationState;
            ++temp;
        }
        HideRollBoxSimple();
    }

    static BuyRecordItemUI()
    {
        m_indexToCritNames = new Dictionary<int, string> 
        {
            {2, "crit2"},
            {3, "crit3"},
            {5, "crit5"},
            {10, "crit10"},
        };
    }

    public bool TweenEnd
    { get { return m_tweenEnd; } }

    public void ShowRollBox(BuyCoinRecordItemData data, TimerFunctionDelegate callBackDelegate, bool isOneTime)
    {
        m_tweenEnd = false;
        m_coinNum.text = data.m_coinNum.ToString();
        if (m_indexToCritNames.ContainsKey(data.m_critNum))
        {
            m_critNum.spriteName = m_indexToCritNames[data.m_critNum];
            m_critNum.gameObject.SetActive(true);
            m_content.transform.localPosition = m_pos;
        }
        else
        {
            m_critNum.gameObject.SetActive(false);
            // Without a crit sprite the content moves right by xOffset from its cached position,
            // for example x 20 becomes 120.
            m_content.transform.localPosition = m_pos + new Vector3(xOffset, 0, 0);
        }
        m_root.SetActive(true);

        int index = (isOneTime == true) ? 0 : 1;
        m_itemAnimation.Play(m_itemAnimationStates[index].clip.name);
        m_callBack = callBackDelegate;
        m_timerID = TimerHelper.SetTimer(HideRollBox, m_tweenTime);
    }

    /// <summary>
    /// Can also be called before the timer ends. Killing the timer first keeps it from calling
    /// again, and m_callBack must already be set by ShowRollBox.
    /// </summary>
    public void HideRollBox()
    {
        TimerHelper.KillTimer(m_timerID);
        m_tweenEnd = true;
        HideRollBoxSimple();
        m_callBack();
    }

    public void HideRollBoxSimple()
    {
        m_root.SetActive(false);
    }

    /// <summary>
    /// Clears references and kills the pending timer; the GameObject itself is not destroyed here.
    /// </summary>
    public void Destroy()
    {
        m_critNum = null;
        m_coinNum = null;
        m_content = null;
        m_itemAnimation = null;
        m_itemAnimationStates = null;
        TimerHelper.KillTimer(m_timerID);
    }
}
