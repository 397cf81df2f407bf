/*
 * Keeps the client-side state of the recharge gift activity and drives its panel. Server replies
 * come in through HandleMessage, which routes each FromServer event by command name through
 * _cmdDic to HandleInfo, HandleItemRefresh or HandleItemOperate. These handlers fill or patch
 * _itemDataList and the deadline, then redraw the panel if one exists. The UI gets the manager
 * through Instance, calls Enter to open it, TimeUpdate each frame for the countdown and Exit to
 * destroy the panel. Requests go out as text commands through EldaRaCore.HandleGMCmd, both at
 * construction and when an award is claimed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// 充值送礼管理器
/// </summary>
public class ChargeRewardManager : IEventHandler
{
    #region 成员

    public ChargeRewardPanel objPanel = null;

    /// <summary>
    /// Maps incoming command names to their handler; HandleMessage runs a handler only when the
    /// name is a key here, so other server commands pass through untouched.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> _cmdDic;
    
    private bool _isOpen = false;

    private List<SActivityReward> _itemDataList = new List<SActivityReward>();

    /// <summary>
    /// Activity deadline from the server, on the same clock as GameClient.getDateSec; Opened and
    /// Enter compare against it.
    /// </summary>
    private long _sysTime = 0;

    private static ChargeRewardManager _instance = null;

    /// <summary>
    /// Set by Enter and cleared by Destroy; while it is true, an info reply that finds the activity
    /// open reopens the panel.
    /// </summary>
    private bool _isEnable = false;

    /// <summary>
    /// Seconds left, as shown on the panel; _spanTime below gathers frame time until a full second
    /// has passed.
    /// </summary>
    private int _leftTime = 0;
    private double _spanTime = 0;

    #endregion

    #region 接口
    
    public ChargeRewardManager()
    {
        _cmdDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handle_CE_ChargeInfo", HandleInfo},
            {"handle_CE_ChargeItemRefresh", HandleItemRefresh},
            {"handle_CE_ChargeItemOperate", HandleItemOperate},
        };

        // Registers for three event groups, but HandleMessage acts only on FromServer events.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);

        // Asks the server for this activity's info at construction, so the list and deadline can
        // be filled before the panel is first shown.
        string strCmd = string.Format("{0} {1}", "GetRechargeActivityInfo", (int)ActivityType.ACTIVITY_RECHARGEACTIVITY);
        EldaRaCore.HandleGMCmd(strCmd);
    }

    /// <summary>
    /// Creates the single instance on the first call, and that call also registers the event
    /// handler and sends the first info request.
    /// </summary>
    public static ChargeRewardManager Instance()
    {
        if (_instance == null)
        {
            _instance = new ChargeRewardManager();
        }

        return _instance;
    }

    public void Show()
    {
        // A new panel triggers another info request; if Enter has enabled the manager, its reply
        // calls Show again to redraw with fresh data.
        if (objPanel == null)
        {
            string strCmd = string.Format("{0} {1}", "GetRechargeActivityInfo", (int)ActivityType.ACTIVITY_RECHARGEACTIVITY);
            EldaRaCore.HandleGMCmd(strCmd);

            objPanel = new ChargeRewardPanel();
        }

        objPanel.Show();
    }

    /// <summary>
    /// 进入面板
    /// </summary>
    public void Enter()
    {
        if (Opened())
        {
            // Enable comes first so that _isEnable is set even though no panel exists yet on the
            // first entry.
            Enable(true);

            Show();

            // Opened guarantees the deadline is still ahead, so the result is positive; e.g. a
            // deadline of 1,000,360 at time 1,000,000 gives 360. Show runs before this because the
            // panel ignores time updates while inactive.
            _leftTime = (int)(_sysTime - (long)GameClient.getDateSec());
            objPanel.TimeUpdate(_leftTime);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("系统已关闭");
        }
    }

    public void TimeUpdate()
    {
        if (objPanel == null)
        {
            return;
        }

        // Gathers frame time and ticks down once per second; the remainder is dropped on reset, so
        // with 0.3-second frames a tick happens every fourth frame and can come up to one frame
        // late.
        _spanTime += Time.deltaTime;

        if (_spanTime >= 1.0)
        {
            _spanTime = 0;

            // Clamped at zero so the countdown never shows a negative time.
            _leftTime = Mathf.Max(_leftTime - 1, 0);
            objPanel.TimeUpdate(_leftTime);
        }
    }

    /// <summary>
    /// 是否开启
    /// </summary>
    public bool Opened()
    {
        // Open only when the server flag is set and the current time is still before the deadline;
        // either condition alone is not enough.
        return _isOpen && ((long)GameClient.getDateSec() < _sysTime);
    }

    public bool HaveReward()
    {
        // True as soon as any entry is in the Complete state, the state in which a row shows its
        // claim button; an empty list gives false.
        foreach (var item in _itemDataList)
        {
            if (item.state_ == (int)EChargeState.Complete)
            {
                return true;
            }
        }

        return false;
    }

    public void Enable(bool enable)
    {
        _isEnable = enable;

        if (objPanel != null)
        {
            objPanel.Enable(enable);
        }
    }

    public void Exit()
    {
        Destroy();
    }

    public void Destroy()
    {
        // Clears the enable flag first, even when no panel exists, so later info replies no longer
        // reopen the panel.
        _isEnable = false;
        
        if (objPanel == null)
        {
            return;
        }

        objPanel.Destroy();
        objPanel = null;
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            // Handlers are looked up by the command text; the method returns false whether or not
            // a handler ran.
            if (serverData != null && _cmdDic.ContainsKey(serverData.m_cmd))
            {
                _cmdDic[serverData.m_cmd](serverData);
            }
        }

        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
    #endregion

    /************************************************************************/
    /* S->C                                                                      */
    /************************************************************************/

    /// <summary>
    /// cmd:{0:活动类型;1:开启状;2:截止时间;3:列表:特殊奖励}
    /// </summary>
    private void HandleInfo(FromServerData serverData)
    {
        // A reply for any other activity type leaves all state untouched.
        ActivityType activityType = (ActivityType)(int)serverData.m_paraList[0];
        if (activityType != ActivityType.ACTIVITY_RECHARGEACTIVITY)
        {
            return;
        }

        _isOpen = (int)serverData.m_paraList[1] > 0;
        _sysTime = (long)serverData.m_paraList[2];
        // The whole list is replaced, not merged, so ids missing from this reply lose their data.
        _itemDataList = (List<SActivityReward>)serverData.m_paraList[3];

        // Redraws only when Enter has enabled the manager and the new data still counts as open.
        if (_isEnable && Opened())
        {
            Show();
        }
    }

    private void HandleItemRefresh(FromServerData serverData)
    {
        // Patches the state and progress of known entries, matched by item id. A null entry or an
        // id with no existing data stops processing there: earlier entries stay updated, later
        // ones are skipped and the panel is not redrawn.
        List<SActivityReward> itemList = (List<SActivityReward>)serverData.m_paraList[0];
        if (itemList == null || itemList.Count <= 0)
        {
            return;
        }

        foreach (var item in itemList)
        {
            if (item == null)
            {
                return;
            }

            int itemID = item.item_id_;
            int state = item.state_;
            int cur = item.cur_;

            SActivityReward actItemData = GetActivityData(itemID);
            if (actItemData == null)
            {
                return;
            }

            actItemData.state_ = state;
            actItemData.cur_ = cur;
        }
        
        if (objPanel != null)
        {
            objPanel.Show();
        }
    }

    private void HandleItemOperate(FromServerData serverData)
    {
        int itemID = (int)serverData.m_paraList[0];
        int state = (int)serverData.m_paraList[1];

        SActivityReward itemData = GetActivityData(itemID);
        if (itemData == null)
        {
            return;
        }

        // A reply saying the item is already claimed only shows the repeat-claim message and
        // leaves the stored state as it was.
        if (state == (int)EChargeState.Award)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经领取，不能重复领取");
            return;
        }

        if (state == (int)EChargeState.CompleteNo)
        {
            // For a CompleteNo reply, the gift's configured rewards with a positive count are
            // listed in the reward dialog; zero-count rewards are left out, and no dialog opens if
            // none remain.
            SRechargeHaveGiftData itmeData = GameClient.getRechargeHaveGiftItmeData(itemID);
            if (itmeData != null)
            {
                List<PlayerReward> playerRewards = itmeData.getRewards();
                if (playerRewards != null)
                {
                    List<ItemNormalData> itemList = new List<ItemNormalData>();
                    for (int i = 0; i < playerRewards.Count; i++)
                    {
                        if (playerRewards[i].reward_count_ > 0)
                        {
                            itemList.Add(PubMethod.GetItemNormalData(playerRewards[i]));
                        }
                    }

                    if (itemList.Count > 0)
                    {
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemList);
                    }
                }
            }
        }

        // The returned state is stored and the panel redrawn so the row switches its buttons.
        itemData.state_ = state;
        if (objPanel != null)
        {
            objPanel.Show();
        }
    }

    public SActivityReward GetActivityData(int id)
    {
        // Linear search by item id; returns null when the list is missing, empty or has no match,
        // and returns the first match if ids repeat.
        if (_itemDataList == null || _itemDataList.Count <= 0)
        {
            return null;
        }

        var _id = id;
        SActivityReward findData = _itemDataList.Find((SActivityReward _x) => _x.item_id_ == _id);
        return findData;
    }

    public EChargeState GetActivityStatus(int id)
    {
        SActivityReward data = GetActivityData(id);
        if (data != null)
        {
            return (EChargeState)data.state_;
        }

        // Ids without server data count as CompleteNo, so their rows show the go button and the
        // progress label.
        return EChargeState.CompleteNo;
    }

    public void CSGetAward(int itemID)
    {
        // Sends the activity type and the row's gift id as a text command; the resulting state
        // comes back through HandleItemOperate.
        EldaRaCore.HandleGMCmd(string.Format("{0} {1} {2}", "GetRechargeRewardByIndex", (int)ActivityType.ACTIVITY_RECHARGEACTIVITY, itemID));
    }

    public void CSGo(List<ELimitSystemType> jumpSys)
    {
        if (jumpSys == null || jumpSys.Count <= 0)
        {
            return;
        }
        
        // Holds the reason from the latest attempt; it stays empty only when a jump succeeded.
        string failedReason = string.Empty;
        
        // 不确定哪个界面打开成功,所以需要在提示的一刻离开以前的系统打开限制
        for (int i = 0; i < jumpSys.Count; i++)
        {
            // The welfare check is lifted before each attempt and restored after a failure, so it
            // is off only while a jump is being tried.
            EldaRaCore.LeaveCheckSys(ELimitSystemType.ELS_WELFARESYS);
            failedReason = PubMethod.ChangeSysCheckOpen(jumpSys[i]);

            // 如果跳转成功，则提示"跳转失败原因"为空
            if (string.IsNullOrEmpty(failedReason))
            {
                WelfareSysManager.getInstance().hide();
                break;
            }

            // 一旦检测到失败，则回归检测限制的系统
            EldaRaCore.EnterCheckSys(ELimitSystemType.ELS_WELFARESYS);
        }
        
        // 失败则提示原因
        if (!string.IsNullOrEmpty(failedReason))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(failedReason);
            return;
        }
    }
}
