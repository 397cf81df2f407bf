/*
 * Runs the monthly sign-in feature. It builds one SignRewardData per calendar day from the game
 * client's sign-in table and the player's sign fields, and hands the list to SignSysUI. When a day
 * is claimed it sends the sign-in command, and when the server's HandleSignInCmd event comes back
 * it shows the reward. m_signTodayBeforeReward, recorded before sending, and m_showCheck, set when
 * the result arrives, carry state from the request to the result and the following refresh. The
 * event handler is registered in ABCall and removed in ExitSys, which also destroys the UI and
 * clears its asset bundles.
 */
using System;
using System.Collections.Generic;
using Protocol;
using Network;
using static GameClient;
using ProtoTable;

public class SignSys : IEventHandler, ISignSysInterface
{

    private SignSysUI m_signSysUI = null;
    /// <summary>
    /// Maps a VIP multiplier to its display label. In GetRewardData, multipliers outside 2 to 10
    /// fall back to the label for 2.
    /// </summary>
    private Dictionary<int, string> m_timesDic = new Dictionary<int, string>
    {
        { 2, "双倍" },
        { 3, "三倍" },
        { 4, "四倍" },
        { 5, "五倍" },
        { 6, "六倍" },
        { 7, "七倍" },
        { 8, "八倍" },
        { 9, "九倍" },
        { 10, "十倍" },
    };

    /// <summary>
    /// Stays -1 until a claim is sent. GetItemNormalDataForReward compares it with the server's new
    /// state to size the shown reward.
    /// </summary>
    private int m_signTodayBeforeReward = -1;

    //是否显示对勾动画
    private bool m_showCheck = false ;
    #region 继承ISignSysInterface

    void ISignSysInterface.CloseSignSys()
    {
        HideSignDialog();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void ISignSysInterface.ShowRewardDes()
    {
        m_signSysUI.ShowSignSysDes();
    }

    /// <summary>
    /// A day can be claimed in two cases. The first is the next day when today is unsigned, so
    /// sign_num_ 4 allows day 5. The second is today's day again, for the VIP bonus, when already
    /// signed, the VIP level meets that day's entry and the bonus is unclaimed. Any other day
    /// advances the guide without sending anything.
    /// </summary>
    void ISignSysInterface.SignReward(int day)
    {
        // 1 隔天的签到
        SUserPlayer rUserData = game_client_.player_;
        if (rUserData != null)
        {
            int numNow = rUserData.sign_num_;  //现在为止的签到次数
            int dayNum = rUserData.sign_today_ == 0 ? numNow + 1 : numNow;  //当天签到显示当天的奖励  未签到显示的是 明天即numNow + 1
            SSignInData rSignInData = game_client_.getSignInData(dayNum);
            if (rSignInData != null)
            {
                //记录一下领取前是否已签到
                m_signTodayBeforeReward = rUserData.sign_today_;

                if (rUserData.sign_today_ == 0 && day == numNow + 1)
                {
                    //隔天的签到 原签到为0并且和现在签到是同一天则能签到
                }
                else if (rUserData.player_vip_level_ >= rSignInData.vip_level_ && rUserData.sign_today_ == 1 && rUserData.sign_vip_reward_ == 0 && day == numNow)
                {
                    //当天签到过vip达到即可再领
                }
                else
                {
                    GuideSys.GetInstance().ExcuteNextGuide();//这个语句的发送条件：由于客户端的错误，导致协议未发送
                    return;
                }
                // The request is sent as a GM command; the result arrives as the HandleSignInCmd
                // server event.
                EldaRaCore.HandleGMCmd("signIn");
            }
            else
            {
                GuideSys.GetInstance().ExcuteNextGuide();
            }            
        }
        else
        {
            EldaRaCore.LogError("!!!EldaRaCore.game_client_.player_ in null");
        }
    }

    #endregion

    #region 继承IEventHandler函数

    //服务器返回签到的操作
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        // Only the HandleSignInCmd server event is consumed. Its first three parameters are read,
        // in order, as today's sign flag, the VIP bonus flag and the sign count.
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            if (serverData.m_cmd == "HandleSignInCmd")
            {
                HandleSignInCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2]); 
                return true;
            }
        }
        return false;
    }

    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            if (serverData.m_cmd == "HandleSignInCmd")
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region 签到对话框
    // 显示签到对话框
	public void ShowSignDialog()
    {
		// The first call only creates the UI and returns without filling it. Later calls clear the
		// check animation flag and rebuild the calendar.
		if (m_signSysUI == null)
		{
			m_signSysUI = new SignSysUI( this, this );
		    return;
		}
		m_showCheck = false ;
		SetData();
        GuideSys.GetInstance().ExcuteNextGuide();
	}
    public void SetM_signSysUI(SignSysUI signSysUI)
    {
        m_signSysUI = signSysUI;
    }
    /// <summary>
    /// Hides the UI, registers this object for server events, and rebuilds the calendar with the
    /// check animation off.
    /// </summary>
    public void ABCall()
    {
            m_signSysUI.HideUI();

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler( this, new EventMainType[] { EventMainType.FromServer } );
        m_showCheck = false ;
        SetData();
        GuideSys.GetInstance().ExcuteNextGuide();
    }
    // 设置数据
    void SetData()
    {
        SUserPlayer rUserData = game_client_.player_;
        if (rUserData != null && m_signSysUI != null)
        {
            SignSysData sysData = new SignSysData();

            System.DateTime curDate = getLocalDateTime();
            int year = curDate.Year; //本年
            sysData.m_signMonth = curDate.Month; //本月
            
            sysData.m_signNumTips = "[85d8ff]本月已累计签到[-]" + rUserData.sign_num_ + "[85d8ff]次[-]";

            sysData.m_signRewardList = new List<SignRewardData>();
            //得到这个月有多少天
            for (int day = 1; day <= System.DateTime.DaysInMonth(year, curDate.Month); day++)
            {
                // Covers every day of the current local month, for example 1 to 30 in a 30-day
                // month. Days with no sign-in table entry are left out of the list.
                SignRewardData data = GetRewardData(day);
                if (data != null)
                {
                    sysData.m_signRewardList.Add(data);
                }
            }

            m_signSysUI.SetSignUIInfo( sysData );
        }
        else
        {
            EldaRaCore.LogError("!!!EldaRaCore.game_client_.player_ in null");
        }
    }

	// 隐藏签到对话框
    public void HideSignDialog()
    {
        if (m_signSysUI != null)
        {
            m_signSysUI.HideUI();
        }
	}

	/// <summary>
	/// 签到是否显示
	/// </summary>
	public bool opened()
	{
		// The sign system counts as open when the limit check returns no warning text.
		string rWarnings = PubMethod.CheckSysOpenWithWarningString(ELimitSystemType.SIGN, true, true);
		return string.IsNullOrEmpty(rWarnings);
	}

	/// <summary>
	/// 签到是否有奖励(活动提示图标接口)
	/// </summary>
	public bool haveReward()
	{
		// Uses the same rules as claiming. It gives a tip when today is unsigned, or when today is
		// signed, the entry for the current sign count needs no more than the player's VIP level,
		// and the VIP bonus is unclaimed. With no player it returns false.
		bool isTip = false;
		SUserPlayer rUserData = game_client_.player_;
		if (rUserData != null)
		{
            int signToday = rUserData.sign_today_;

            // 0表示还没有签到
            if (signToday == 0)
            {
                isTip = true;
            }
            else
            {
                int vipReward = rUserData.sign_vip_reward_;
                int signNum = rUserData.sign_num_;

                int playerVipLevel = rUserData.player_vip_level_;

                // 0表示还未领取放大一倍的东西
                SSignInData rSignInData = game_client_.getSignInData(signNum);
                if (rSignInData != null)
                {
                    if (rSignInData.vip_level_ <= playerVipLevel && vipReward == 0)
                    {
                        isTip = true;
                    }
                }
            }
		}
		return isTip;
	}

	public void ExitSys()
	{
		// Afterwards m_signSysUI is null, so the next ShowSignDialog creates a new UI.
		EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler( this );
        if (m_signSysUI != null)
        {
			m_signSysUI.Destroy();
            m_signSysUI = null;
        }

        //清掉AB
        DeleABPool();
    }

    void DeleABPool()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SignSys/SignSys");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath( SignSysUI.m_rewardGoStr);

    }

    #endregion

    #region 服务器返回的签到

    //处理服务器发来签到结果
    public void HandleSignInCmd(int signToday,int vipReward,int signNum)
    {
        // The reward dialog gets SetData as its callback, so the calendar can be rebuilt with
        // m_showCheck on. The guide advances whether or not the table has an entry for the new
        // count.
        SSignInData rSignInData = game_client_.getSignInData(signNum);
        if (rSignInData != null)
        {
            m_showCheck = true ;//显示对勾动画
            RewardBoxDialogUIMgr.GetInstance().ShowDialogQQSpecial(GetItemNormalDataForReward(rSignInData, m_signTodayBeforeReward, signToday, vipReward), false, SetData );
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }
	/// <summary>
	/// 得到UI传送的数据
	/// </summary>
	SignRewardData GetRewardData(int day)
	{
		SSignInData rSignInData = game_client_.getSignInData(day);
        int signToday = game_client_.player_.sign_today_;
        int vipReward = game_client_.player_.sign_vip_reward_;
        int signNum = game_client_.player_.sign_num_;
		SignRewardData rRewardData = null;
		if (rSignInData != null)
		{
            rRewardData = new SignRewardData();

            // Days up to the sign count are signed, and the next day becomes current when today is
            // unsigned. Example: with sign count 4 and today unsigned, days 1 to 4 are signed and
            // day 5 is current. If today is signed and the VIP level allows an unclaimed bonus,
            // day 4 is instead current and marked unsigned so it can be claimed again.
            rRewardData.m_signed = day <= signNum;


            rRewardData.m_curSign = false;

            if (signToday == 0)
            {
                if (day == signNum + 1)
                {
                    rRewardData.m_curSign = true;
                }
            }
            else if(signToday != 0 && game_client_.player_.player_vip_level_ >= rSignInData.vip_level_ && vipReward == 0 && day == signNum)
            {
                rRewardData.m_curSign = true;
                rRewardData.m_signed = false;
            }
            // With m_showCheck set by HandleSignInCmd, only the latest signed day animates. In the
            // VIP re-claim case m_signed is false, so that day never animates.
            rRewardData.m_showCheckAnimation = (day == signNum && rRewardData.m_signed && m_showCheck) ;   //当前天数相同并且 已签到 则显示对勾动画

            rRewardData.m_day = day;
            // Splits the VIP level into two digits: 12 gives 1 and 2, and 5 gives 0 and 5.
            rRewardData.m_decade = rSignInData.vip_level_ < 10 ? "0" : (rSignInData.vip_level_ / 10).ToString();
            rRewardData.m_unit = (rSignInData.vip_level_ % 10).ToString();
            rRewardData.m_vipLevel = "特" + rSignInData.vip_level_;
            if (m_timesDic.ContainsKey(rSignInData.vip_times_))
            {
                rRewardData.m_times = m_timesDic[rSignInData.vip_times_];
            }
            else
            {
                rRewardData.m_times = "双倍";
            }

            rRewardData.ItemNormalData = GetItemNormalData(rSignInData);
		}
        return rRewardData;
	}

    private ItemNormalData GetItemNormalDataForReward(SSignInData sSignInData, int signTodayBeforeReward, int signToday, int vipReward)
    {
        //注意如果vip领取双倍 则 signTodayBeforeReward = 1, signToday = 1, vipReward = 1
        //如果签到领了vip再次签到则 signTodayBeforeReward = 0, signToday = 1, vipReward = 1

        ItemNormalData rItemNormalData = GetItemNormalData(sSignInData);
        // The base reward is multiplied only for VIP claims. With vip_times_ 3 and 10 items,
        // signing and taking the VIP bonus in one step shows 30. A later VIP claim after a plain
        // sign shows 20, the extra part only. Any other flag combination shows the base 10.
        if (rItemNormalData != null && sSignInData != null && sSignInData.vip_times_ > 0)
        {
            if (signTodayBeforeReward == 0 && signToday == 1 && vipReward == 1)
            {
                rItemNormalData.ItemCount *= sSignInData.vip_times_;
            }
            else if (signTodayBeforeReward == 1 && signToday == 1 && vipReward == 1)
            {
                rItemNormalData.ItemCount *= (sSignInData.vip_times_ - 1);
            }
        }

        return rItemNormalData;
    }

    /// <summary>
    /// Builds one reward from the first positive field, in the order card, item, money, coin, gold
    /// key, silver key; a card always counts 1. With a null entry it returns an empty
    /// ItemNormalData without converting.
    /// </summary>
    private ItemNormalData GetItemNormalData(SSignInData sSignInData)
    {
        ItemNormalData rItemNormalData = new ItemNormalData();
        if (sSignInData != null)
        {
            PlayerReward reward = new PlayerReward();
            if (sSignInData.card_sid_ > 0)
            {
                reward.reward_type_ = (int)ERewardType.ERewardType_Card;
                reward.reward_id_ = sSignInData.card_sid_;
                reward.reward_count_ = 1 ;
            }
            else if (sSignInData.item_id_ > 0)
            {
                reward.reward_type_ = (int)ERewardType.ERewardType_Item;
                reward.reward_id_ = sSignInData.item_id_;
                reward.reward_count_ = sSignInData.item_num_;
            }
            else if (sSignInData.money_num_ > 0)
            {
                reward.reward_type_ = (int)ERewardType.ERewardType_Money;
                reward.reward_id_ = -1;
                reward.reward_count_ = sSignInData.money_num_;
            }
            else if (sSignInData.coin_ > 0)
            {
                reward.reward_type_ = (int)ERewardType.ERewardType_Coin;
                reward.reward_id_ = -1;
                reward.reward_count_ = sSignInData.coin_;
            }
            else if (sSignInData.gold_key_ > 0)
            {

                reward.reward_type_ = (int)ERewardType.ERewardType_GoldKey;
                reward.reward_id_ = -1;
                reward.reward_count_ = sSignInData.gold_key_;
            }
            else if (sSignInData.silver_key_ > 0)
            {
                reward.reward_type_ = (int)ERewardType.ERewardType_SilverKey;
                reward.reward_id_ = -1;
                reward.reward_count_ = sSignInData.silver_key_;
            }

            // Even when no field is positive, the unset reward is still converted.
            rItemNormalData = PubMethod.GetItemNormalData(reward, false, "Plan1");
        }

        return rItemNormalData;
    }
    #endregion

}
