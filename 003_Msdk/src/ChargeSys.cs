/*
 * Runs the recharge screen. It builds a table of recharge offers from the game client and shows it
 * through a ChargesysUI, which switches between the diamond list and a VIP privilege page that
 * pages through levels. On entry the offer table is filled first, then the UI is shown. If the
 * status tables are still null, the server is asked for them with text commands. Server replies
 * come back as FromServer events in HandleMessageImpl; they replace or bump the two status
 * dictionaries, rewrite offer descriptions and redraw. ExitSys drops all three tables and the
 * dialog, so the next entry asks the server for status again.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using ClientService;
using UnityEngine;
using Protocol;

public class ChargeSys : SubSysBase,IChargeCallBack
{
    private GameObject m_sys;
    private ChargesysUI m_ui;
    private bool _isShowPriority = true;
    private int priorityNum;
	/// <summary>
	/// Keyed by an offer's Diamonds amount, not its guid. A value of 0 means that offer's one-time
	/// bonus is still open. It stays null until the HandleVipFirstButStatus reply arrives.
	/// </summary>
	private Dictionary<int,int> m_chargeStatus;
    /// <summary>
    /// Keyed by VIP level. A value of 0 means that level's shop pack has not been bought yet. It
    /// stays null until the HandleVipExtraShopStatusCmd reply arrives.
    /// </summary>
    private Dictionary<int,int> m_vipItemsStatus;
    /// <summary>
    /// Keyed by recharge guid and rebuilt from scratch on each entry by PackageChargeInfoList.
    /// </summary>
    private Dictionary<int, ChargeItemInfo> m_chargeItemInfos;
    /// <summary>
    /// The VIP level shown on the privilege page. It starts at the player's own level whenever the
    /// page opens, and OnPageUpDown keeps it between 0 and 15.
    /// </summary>
    private int currentPriorityNum;
    private Action m_chargeAction;
    public ChargeSys():base(ESubSys.ChargeSys)
    {
    }

    /// <summary>
    /// The id argument is only logged. The pay call gets the player's name, or an empty string when
    /// there is no player, plus the player's DB id as text.
    /// </summary>
    void IChargeCallBack.OnCharge(int id)
    {
        Debug.Log("id: "+id);
        string name = string.Empty;
        if (GameClient.game_client_.player_ != null)
            name = GameClient.game_client_.player_.playerName_;
        var playerDBId = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
        Msdk.WGPlatform.Instance.CallPay(name, playerDBId.ToString());
    }

    /// <summary>
    /// Turning the page on resets it to the player's VIP level before redrawing. Turning it off
    /// redraws the diamond list instead.
    /// </summary>
    void IChargeCallBack.OnPriority()
    {
        isShowPriority = !isShowPriority;
        m_ui.ShowPriority(isShowPriority);
        if (isShowPriority)
        {
            currentPriorityNum = EldaRaCore.GetIntance().player_.player_vip_level_;
            RefreshPriority();
        }
        else
        {
            FreshenUI();
        }
    }

    /// <summary>
    /// Goes back to the previous subsystem, tears down the dialog, then sends a command that sets
    /// the month card recharge state to 0.
    /// </summary>
    void IChargeCallBack.OnClose()
    {
        PubMethod.NormalBackToLastSysCall();
        DestoryChargeDialog();
        EldaRaCore.HandleGMCmd("setMonthCardRechargeState 0");
    }

    /// <summary>
    /// Example: at 15, next keeps 15; at 1, last gives 0; at 0, last keeps 0. The page is redrawn
    /// even when the level did not change.
    /// </summary>
    void IChargeCallBack.OnPageUpDown(EPageUpDown _normal)
    {
        switch(_normal)
        {
            case EPageUpDown.last:
                if (currentPriorityNum >= 1)
                    currentPriorityNum = currentPriorityNum - 1;
                break;
            case EPageUpDown.next:
                if (currentPriorityNum < 15)
                    currentPriorityNum = currentPriorityNum + 1;
                break;
        }
        RefreshPriority();
    }

    /// <summary>
    /// Checks run in order: enough VIP level, then a price no higher than money_, then an unbought
    /// status. A null table or a level missing from it gives the already-bought message. So the buy
    /// command goes out only when the server's table lists this level with 0.
    /// </summary>
    void IChargeCallBack.OnBuyVipItems()
    {
        var player = EldaRaCore.GetIntance().player_;
        if (player == null || player.player_vip_level_ < currentPriorityNum)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("特权等级不足");
            return;
        }
        var curDiamond = player.money_;
        // Takes the first non-null group whose vip_level_ matches the shown level. If none is
        // found, the player gets the same message as for too few diamonds.
        var vipList = EldaRaCore.GetIntance().getVipShopItemGroupList();
        VipShopItemGroup vipShopItemGroup = null;
        if (vipList != null)
        {
            for (var i =0; i< vipList.Count;i++)
            {
                if (vipList[i] != null)
                {
                    if (vipList[i].vip_level_ == currentPriorityNum)
                    {
                        vipShopItemGroup = vipList[i];
                        break;
                    }
                }
            }
        }
        // Example: with a present_price_ of 300 and money_ of 250, the diamond message is shown;
        // with money_ of 300 the status check runs.
        if (vipShopItemGroup != null && vipShopItemGroup.present_price_ <= curDiamond)
        {
            if (m_vipItemsStatus != null && m_vipItemsStatus.ContainsKey(currentPriorityNum)
                 && m_vipItemsStatus[currentPriorityNum] == 0)
            {
                EldaRaCore.HandleGMCmd("requestBuyVIPShopItem " + currentPriorityNum);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("已购买该礼包");
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足");
        }
    }

    /// <summary>
    /// The setter copies the flag into the TChargeSysMgr singleton, so code outside this class sees
    /// which page is up.
    /// </summary>
    private bool isShowPriority
    {
        get{ return _isShowPriority;}
        set
        {
            _isShowPriority = value;
            TChargeSysMgr.GetInstance().bShowPriority = _isShowPriority;
        }
    }

    /// <summary>
    /// Offers are packaged before Show so FreshenUI has data. Descriptions built here read
    /// m_chargeStatus as it is now, which is null on first entry, so bonus text stays empty until
    /// the server reply rewrites it. The Diamond child type opens the list; any other type opens
    /// the privilege page. A null para skips all of this except the guide check.
    /// </summary>
    public override void EnterSys(double time , ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        if(changeSysPara != null)
        {
            PackageChargeInfoList();
            if (changeSysPara.m_childSysType == (int)ChatChildType.Diamond)
            {
                isShowPriority = false;
                Show();
            }
            else
            {
                isShowPriority = true;
                Show();
                m_ui.ShowPriority(isShowPriority);
                currentPriorityNum = EldaRaCore.GetIntance().player_.player_vip_level_;
                RefreshPriority();
            }
            //请求充值次数
            if (m_chargeStatus == null)
            {
                EldaRaCore.HandleGMCmd("vipExtraMoneyStatus");
            }
            if (m_vipItemsStatus == null)
            {
                EldaRaCore.HandleGMCmd("vipExtraShopStatus");
            }
        }
        GuideSys.GetInstance().CheckGuide(m_subSysType);
    }


    /// <summary>
    /// Loaded-asset variant of EnterSys. _params[0] must be a boxed double and _params[1] a
    /// ChangeSysPara; a null object ends the call at once. In the Diamond branch the dialog is made
    /// from the loaded object; the other branch goes through Show, which loads by path if no dialog
    /// exists yet.
    /// </summary>
    private void EnterCallBack(UnityEngine.Object obj,params object[] _params)
    {
        if(obj == null)
        {
            return;
        }
        double _time = (double)_params[0];
        ChangeSysPara _changeSysPara = _params[1] as ChangeSysPara;
        if(_changeSysPara != null)
        {
            PackageChargeInfoList();
            if (_changeSysPara.m_childSysType == (int)ChatChildType.Diamond)
            {
                isShowPriority = false;
                if (m_sys == null)
                {
                    GameObject mRootContent = EldaRaCore.GetIntance().GetUICameraGO();
                    m_sys = UnityEngine.Object.Instantiate(obj) as GameObject;
                    PubMethod.DefineChildPosition(m_sys, mRootContent);
                    m_ui = new ChargesysUI(m_sys, this);
                 
                    EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
                        new EventMainType[]{EventMainType.FromServer});
                }
                FreshenUI();
            }
            else
            {
                isShowPriority = true;
                Show();
                m_ui.ShowPriority(isShowPriority);
                currentPriorityNum = EldaRaCore.GetIntance().player_.player_vip_level_;
                RefreshPriority();
            }
            //请求充值次数
            if (m_chargeStatus == null)
            {
                EldaRaCore.HandleGMCmd("vipExtraMoneyStatus");
            }
            if (m_vipItemsStatus == null)
            {
                EldaRaCore.HandleGMCmd("vipExtraShopStatus");
            }
        }
        GuideSys.GetInstance().CheckGuide(m_subSysType);
    }

    /// <summary>
    /// The dialog and its FromServer handler are made together, once per dialog instance;
    /// DestoryChargeDialog undoes both.
    /// </summary>
    public void Show()
    {
        if(m_sys == null)
        {
            GameObject mRootContent = EldaRaCore.GetIntance().GetUICameraGO();
            m_sys = PubMethod.GetInstanceGObyPath("ChargeSystem/ChargeSys", mRootContent);
            m_ui = new ChargesysUI(m_sys, this);
         
            EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
                new EventMainType[]{EventMainType.FromServer});
        }
        FreshenUI();
    }

    /// <summary>
    /// Setting the tables to null, not only clearing them, is what makes the next EnterSys send the
    /// status requests again.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();
        if(m_chargeItemInfos != null)
        {
            m_chargeItemInfos.Clear();
            m_chargeItemInfos = null;
        }
        if (m_chargeStatus != null)
        {
            m_chargeStatus.Clear();
            m_chargeStatus = null;
        }
        if (m_vipItemsStatus != null)
        {
            m_vipItemsStatus.Clear();
            m_vipItemsStatus = null;
        }
        DestoryChargeDialog();
        m_chargeAction = null;
    }

    /// <summary>
    /// Called from both OnClose and ExitSys. After teardown it sends an EasyTouch event with Para
    /// set to true.
    /// </summary>
    public void DestoryChargeDialog()
    {
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
        UnityEngine.Object.DestroyImmediate(m_sys);
        m_sys = null;
        if(m_ui != null )
        {
            m_ui.Destroy();
            m_ui = null;
        }

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(new GameEvent
        {
            EvtType = EventMainType.EasyTouch,
            Para = true,
        });
    }

    private void PackageChargeInfoList()
    {
        // Fixed buffer of 32 ids; getRechargeItems returns how many it filled. Ids whose recharge
        // data comes back null are skipped.
        int[] items = new int[32];
        int count = GameClient.game_client_.getRechargeItems(items);
        m_chargeItemInfos = new Dictionary<int, ChargeItemInfo>();
        for (int i = 0; i < count; ++i)
        {
            SRechargeData srRechargeData = GameClient.game_client_.getRechargeData(items[i]);
            if (srRechargeData != null)
            {
                ChargeItemInfo chargeItemInfo = new ChargeItemInfo();
                chargeItemInfo.Id = srRechargeData.guid_;
                chargeItemInfo.Name = srRechargeData.name_;
                chargeItemInfo.Cost = srRechargeData.price_;
                chargeItemInfo.Tag = srRechargeData.flag_;
                chargeItemInfo.AtlasName = srRechargeData.atlas_;
                chargeItemInfo.IconName = srRechargeData.icon_;
                chargeItemInfo.GiveDiamonds = srRechargeData.money_first_;
                chargeItemInfo.Diamonds = srRechargeData.money_;
                chargeItemInfo.Description = DealWithDescription(chargeItemInfo);
                m_chargeItemInfos.Add(chargeItemInfo.Id, chargeItemInfo);
            }
        }
    }

    /// <summary>
    /// Example: Diamonds 60 with a table of {60:0} gives the bonus text naming GiveDiamonds.
    /// {60:1}, a missing key or a null table gives an empty string.
    /// </summary>
    private string DealWithDescription(ChargeItemInfo info)
    {
        string value = string.Empty;
        if (m_chargeStatus != null && m_chargeStatus.ContainsKey(info.Diamonds) && m_chargeStatus[info.Diamonds] == 0)
        {
            value = "另赠送" + info.GiveDiamonds + "钻石(限赠一次)";
        }
        return value;
    }


    //刷新界面
    private void FreshenUI()
    {
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null && m_chargeItemInfos != null)
        {
            // Passes a new list copied from the dictionary's values, so the UI does not hold the
            // dictionary itself.
            m_ui.Freshen(player.player_vip_level_, player.charge_total_money_, GameClient.game_client_.getCurVipNeedMoney(), new List<ChargeItemInfo>(m_chargeItemInfos.Values));
        }
    }


    /// <summary>
    /// 刷新vip特权信息
    /// </summary>
    private void RefreshPriority()
    {
        // With no entry for the level, status stays true and the pack is shown as buyable. true
        // here matches a stored value of 0.
        if(isShowPriority)
        {
            bool status = true;
            if(m_vipItemsStatus != null && m_vipItemsStatus.ContainsKey(currentPriorityNum))
            {
                status = m_vipItemsStatus[currentPriorityNum] == 0;
            }
            m_ui.ShowCurrentContent(currentPriorityNum, status);
        }
    }

    /// <summary>
    /// Always returns false, whatever the state.
    /// </summary>
    public static bool ChekShowRedTips()
    {
        return false;
    }

    /// <summary>
    /// Dispatches on the server command's name. It returns true only for the commands it handles;
    /// anything else falls through with false.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        bool ret = false;
        if(evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromData = (FromServerData)evt.Para;
            if(fromData.m_cmd == "HandleMoneyChangeCmd")
            {
                UnityEngine.Debug.Log("HandleMoneyChangeCmd");
                ret = true;
                FreshenUI();
            }else if(fromData.m_cmd == "HandleBuyRechargeItemOkCmd")
            {
                UnityEngine.Debug.Log("HandleBuyRechargeItemOkCmd");
                FreshenUI();
                ret = true;
            }else if(fromData.m_cmd == "HandleVipFirstButStatus")
            {
                // The whole table is replaced, so every offer's description is recomputed from the
                // new status before the redraw.
                m_chargeStatus = (Dictionary<int, int>)fromData.m_paraList[0];
                foreach (var info in m_chargeItemInfos)
                {
                    info.Value.Description = DealWithDescription(info.Value);
                }
                FreshenUI();
                ret = true;
            }else if(fromData.m_cmd == "HandleVipExtraShopStatusCmd")
			{
				m_vipItemsStatus = (Dictionary<int, int>)fromData.m_paraList[0];
                RefreshPriority();
				ret = true;
			}else if(fromData.m_cmd == "HandleSendVipWelfareSingleStatusCmd")
            {
                // guid is matched against Diamonds, the same key m_chargeStatus uses. On status 1
                // the count goes up from 0, so DealWithDescription drops the bonus text. Only the
                // first offer with that amount is updated.
                int guid = (int)fromData.m_paraList[0];
                int status = (int)fromData.m_paraList[1];
                if(status == 1)
                {
                    if (m_chargeStatus.ContainsKey(guid))
                    {
                        m_chargeStatus[guid]++;
                    }
                    foreach (var info in m_chargeItemInfos)
                    {
                        if (info.Value.Diamonds == guid)
                        {
                            info.Value.Description = DealWithDescription(info.Value);
                            break;
                        }
                    }
                }
                FreshenUI();
                ret = true;
            }else if(fromData.m_cmd == "HandleSendVipShopSingleStatusCmd")
            {
                int vipLevel = (int)fromData.m_paraList[0];
                int status = (int)fromData.m_paraList[1];
                // A status of 1 marks a successful purchase. The count goes up so RefreshPriority,
                // and any later buy, see the pack as taken. The reward dialog below opens only on
                // that status.
                if(status == 1 && m_vipItemsStatus.ContainsKey(vipLevel))
                {
                    m_vipItemsStatus[vipLevel]++;
                }
                //显示获得奖励
                var vipGroupList = EldaRaCore.GetIntance().getVipShopItemGroupList();
                if (status == 1 && vipGroupList != null)
                {
                    // Builds the reward list from the first group for that level only, mapping
                    // each vip item's count, id and type into a PlayerReward.
                    for (int i = 0; i < vipGroupList.Count;i++ )
                    {
                        if (vipGroupList[i].vip_level_ == vipLevel)
                        {
                            List<PlayerReward> playerRewardList = new List<PlayerReward>();
                            for (int j = 0; j < vipGroupList[i].vip_items_.Count; j++)
                            {
                                var reward = new PlayerReward()
                                {
                                    reward_count_ = vipGroupList[i].vip_items_[j].item_count_,
                                    reward_id_ = vipGroupList[i].vip_items_[j].item_id_,
                                    reward_type_ = (byte)vipGroupList[i].vip_items_[j].item_type_
                                };
                                playerRewardList.Add(reward);
                            }
                            RewardBoxDialogUIMgr.GetInstance().ShowDialog(playerRewardList);
                            break;
                        }
                    }
                }
                RefreshPriority();
                ret = true;
            }
        }
        return ret;
    }

    /// <summary>
    /// Reports true only for the money-change and buy-ok commands. The status commands that
    /// HandleMessageImpl also handles return false here.
    /// </summary>
    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        bool ret = false;
        if(evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromData = (FromServerData)evt.Para;
            if(fromData.m_cmd == "HandleMoneyChangeCmd")
            {
                ret = true;
            }
            else if(fromData.m_cmd == "HandleBuyRechargeItemOkCmd")
            {
                ret = true;
            }
        }
        return ret;
    }
}
