/*
 * Runs the pre-battle screen for one field. EnterSys keeps the field, scene and target-item data
 * from the first forward entry and restores them on backward entries, then builds the UI and fills
 * it through RefreshUI. Player actions arrive through the IPrepareSysInterface methods. Starting a
 * fight checks the remaining count and stamina, then sends a ChangeSys event to the formation
 * system. Mop-up checks unlock, remaining count, vouchers, diamonds and stamina before issuing a
 * "mopUpNode" command, and a daily-count reset is confirmed through a dialog whose answer returns
 * as a CommonAlertWinEvent. Server messages registered in RegisterHandler refresh the UI or show
 * mop-up results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The instance keeps state across entries: the saved entry data, the UI wrapper (present only
/// between EnterSys and ExitSys) and the reset guard flag.
/// </summary>
public class PrepareSys : SubSysBase, IPrepareSysInterface
{
    //正确进入系统，第一次进入该系统的数据
    private PrepareSysPara m_para;

    //UI管理
    private PrepareSysUI m_prepareSysUI;

    //正常关卡无法重置次数的类型
    private List<GameClient.ESceneType> m_cannotReset;
    //本次关卡重置次数成功标识符
    private bool hasReset;
    #region 商店词条相关
    private byte m_shopType;
    #endregion

    #region 扫荡相关
    /// <summary>
    /// Enter types listed here make RefreshUI force CanCleanOut to false, whatever the star rating
    /// or voucher count.
    /// </summary>
    private List<FieldEnterType> m_forbidenCleanList;

    /// <summary>
    /// These five fields hold the values from the last forward entry. A backward entry copies them
    /// back into m_para, so returning from another system shows the same field; they stay at their
    /// defaults until a forward entry has happened.
    /// </summary>
    private GameClient.SSceneData m_sceneData;
    private GameClient.SFightFieldData m_fieldData;

    private FieldEnterType m_enterType;
    private int m_getItemId;
    private int m_getItemCount;
    #endregion

    /// <summary>
    /// Set on every interface CleanOut call. CleanOut_1 reads it to decide whether the VIP check
    /// applies, so it must be written before the private CleanOut runs.
    /// </summary>
    public static bool m_isOne;

    public PrepareSys()
        : base(ESubSys.PREPARE)
    {
        // For these scene types, running out of count shows a flash message instead of the prompt
        // asking the player to reset.
        m_cannotReset = new List<GameClient.ESceneType> 
                { 
                    GameClient.ESceneType.SCENE_TYPE_CON_PRACTISE,
                    GameClient.ESceneType.SCENE_TYPE_CON_ARENA,
                    GameClient.ESceneType.SCENE_TYPE_CON_LADDER,
                    GameClient.ESceneType.SCENE_TYPE_CON_WORLD_LADDER,
                    GameClient.ESceneType.SCENE_TYPE_CON_LEGION_WAR,
                    GameClient.ESceneType.SCENE_TYPE_CON_EVENT 
                };

        m_forbidenCleanList = new List<FieldEnterType>
        {
            FieldEnterType.ActivityCrystalField
        };
    }

    void IPrepareSysInterface.BackToLastSys()
    {
        PubMethod.NormalBackToLastSysCall();
    }

    /// <summary>
    /// The remaining count decides the branch. If it is above zero, the full stamina cost is
    /// checked and the system switches to formation; otherwise only a message is shown. Main-line
    /// fields (count id 0) always get a count of 10, so they never take the else branch.
    /// </summary>
    void IPrepareSysInterface.ChangeToFormationSys()
    {
        byte count = 0;   //剩下挑战次数
        byte starLv = 0;
        EldaRaCore.GetUserFieldInfo(m_para.m_fieldData.field_id_, ref starLv, ref count);

        int showCount = GetShowCountByTodayCount(m_para.m_fieldData.daily_count_id_, count);

        if (showCount>0)
        {
            // The cost is the sum of start and end points, checked before the fight starts. For
            // example, start 6 and end 4 need 10 points, so a player with 9 gets the wrong-guide
            // signal and the stamina dialog.
            int needPoint = m_para.m_fieldData.start_play_point_ + m_para.m_fieldData.end_play_point_;//对应消耗的精力
            //如果消耗精力不足，弹出对话框
            if (needPoint > GameClient.game_client_.player_.play_point_)
            {
                GuideSys.GetInstance().WrongGuide();
                ShowNoPointDialog();
                return;
            }

            //发送网络数据更改系统
            string strGMToServer = "requestNode " + m_para.m_fieldData.scene_node_id_;

            // The "requestNode" string is not sent here; it travels inside FormationSysPara
            // together with the enter type, formation id, target item and warning text.
            FormationSysPara formationPara = new FormationSysPara(true, m_para.m_enterType, strGMToServer, (int)m_para.m_fieldData.army_formation_id_, m_para.m_getItemId,m_para.m_getItemCount,m_para.m_formationWarningStr);
            // The special exit parameter is forwarded unchanged so that it reaches the next
            // system.
            formationPara.m_specialExitSysPara = m_para.m_specialExitSysPara;
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.ChangeSys;
            gameEvent.Para = formationPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
        else
        {
            GuideSys.GetInstance().WrongGuide();
            GameClient.ESceneType currSceneType = (GameClient.ESceneType)m_para.m_fieldData.field_type_;

            // Modes in m_cannotReset only report that the count is used up. Other modes clear
            // hasReset, so a later ResetChallegeSuccess is accepted once, and show a one-button
            // dialog that only closes itself.
            if (m_cannotReset.Contains(currSceneType))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("挑战次数已用完");
            }
            else
            {
                //如果次数不足，弹出对话框
                hasReset = false;
                PublicDialogSys.GetInstance().ShowTextDialog("挑战次数不足，请重置挑战次数！", (type, o) =>
                    {
                        PublicDialogSys.GetInstance().HideTextDialog();
                    }, 
                    TextDialogType.OneBtn, 100, false, false, false, false, "确定");
            }
        }
    }

    /// <summary>
    /// The checks run in a fixed order and each failure returns early: auto-battle unlock, entry
    /// data present, remaining count, stamina cap, zero count on a limited field, voucher shortfall
    /// paid in diamonds, then stamina for one run and for all runs. Only then does the private
    /// CleanOut send the request.
    /// </summary>
    void IPrepareSysInterface.CleanOut(bool isOne)
    {
        m_isOne = isOne;

        // When auto battle is locked, the unlock text is looked up through the limit data, the
        // local dialog map and the dialog content. A null at any step returns silently with no
        // message.
        bool isOpen = PubMethod.CheckSysOpen(GameClient.ELimitSystemType.LIMIT_TYPE_AUTO_BATTLE, true);
        if (isOpen == false)
        {
            GameClient.SLimitSystemData sLimitData = NewSysOpenDialog.GetInstance().CheckOpen(GameClient.ELimitSystemType.LIMIT_TYPE_AUTO_BATTLE);

            if (sLimitData == null)
                return;

            DialogMap dialogMap = TGLocalDataManager.GetLocalDataMap<DialogMap>();
            if (dialogMap == null)
                return;

            DialogContent dialogContent = dialogMap.GetDialogContent(sLimitData.dialog_str_, 1);
            if (dialogContent == null)
                return;


            PublicDialogSys.GetInstance().ShowFlashDialog(dialogContent.m_dialog);
            return;
        }

        //扫荡券数量
        int itemQuantity = GameClient.game_client_.item_bag_.getItemCount(GameClient.game_client_.getMopUpVoucherId());

        byte count = 0;   //剩下挑战次数
        byte starLv = 0;
        if (m_para ==null || m_para.m_fieldData ==null)
        {
            return;
        }
        EldaRaCore.GetUserFieldInfo(m_para.m_fieldData.field_id_, ref starLv, ref count);

        // A single mop-up asks for 1 run even when the remaining count is 0. The daily-count check
        // further down still rejects that case on limited fields.
        int showCleanCount = 0;
        if (m_isOne)
        {
            showCleanCount = 1;
        }
        else
        {
            showCleanCount = GetShowCountByTodayCount(m_para.m_fieldData.daily_count_id_, count);
        }

        //玩家精力最大值能否满足10次
        int maxTime = showCleanCount;
        if (GameClient.game_client_.player_==null)
        {
            EldaRaCore.LogError("game_client_.player_ == null");
            return;
        }

        // Integer division gives how many full runs the current stamina can pay for. For example,
        // 45 points at a cost of 10 give 4, which caps a count of 10 down to 4. A cost of 0 skips
        // the division and keeps the count.
        if (m_para.m_fieldData.start_play_point_ + m_para.m_fieldData.end_play_point_ != 0)
        {
            maxTime = (int)GameClient.game_client_.player_.play_point_ / (m_para.m_fieldData.start_play_point_ + m_para.m_fieldData.end_play_point_);
        }

        //限制最大次数
        if (maxTime < showCleanCount)
        {
            showCleanCount = maxTime;
        }

        // Only fields with a daily counter (non-zero id) are rejected at zero remaining; main-line
        // fields pass this check.
        if (m_para.m_fieldData.daily_count_id_ != 0 && count == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("剩余次数不足无法扫荡");
            return;
        }

        

        //如果道具数量的十倍数量小于今日剩余挑战次数，弹出对话框
        if (showCleanCount > itemQuantity)
        {
            //所需钻石数量
            var factor = EldaRaCore.GetIntance().getGlobalVar("GV_MopUpItemCostMoneyFactor");
            var sigle = EldaRaCore.GetIntance().getGlobalVar("GV_MopUpItemCostMoney");
            // Each run not covered by a voucher costs factor × single price, rounded up. For
            // example, factor 1.5, price 20, 4 runs and 1 voucher give ceil(1.5 × 20 × 3) = 90.
            // The confirm callback compares money with this cost and reuses the count captured at
            // this point; this path returns before the stamina checks below.
            int cost = (int)Mathf.CeilToInt((float)(factor*sigle*(showCleanCount - itemQuantity)));

            CostMoneyDialog.GetInstance().Refresh(CostMoneyType.CleanOut, cost, () =>
            {
                if (EldaRaCore.GetIntance().player_.money_ >= cost)
                {
                    CleanOut(showCleanCount);
                }
                else
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                }
            });
            return;
        }

        // The first stamina check covers a single run, which also catches a count of 0 capped by
        // maxTime.
        if (GameClient.game_client_.player_.play_point_< m_para.m_fieldData.start_play_point_ + m_para.m_fieldData.end_play_point_)
        {
            ShowNoPointDialog();
            return;
        }

        int need = m_para.m_fieldData.start_play_point_ + m_para.m_fieldData.end_play_point_;
        // For a multi-run request, the cost is multiplied by the run count. For example, cost 10 ×
        // 4 runs = 40 points.
        need = isOne ? need : need * showCleanCount;
        if (need > GameClient.game_client_.player_.play_point_)
        {
            ShowNoPointDialog();
            return;
        }


        CleanOut(showCleanCount);
    }

    /// <summary>
    /// The reset count already used is compared with the VIP cap before any price is shown. The
    /// price is the buy cost times the time-limited discount, truncated by the int cast; for
    /// example, 50 × 0.8 gives 40.
    /// </summary>
    void IPrepareSysInterface.ShowBuyCountDialog(bool isShow)
    {
        hasReset = false;
        int buyMaxTime = GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, 7); //等级最多可重置次数
        int reSetCount = GameClient.game_client_.getDailyResetTimes(m_para.m_fieldData.field_id_);//当前已重置的次数
        if (reSetCount >= buyMaxTime)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty, "取 消", "前 往");

            return;
        }

        byte itemIdx = (byte)(ELimitedCountConsumeIndex.MERIDIAN + 1);
        int buyCost = GameClient.game_client_.getPlayerBuyCurrencyCost(2, 0, m_para.m_fieldData.field_id_, ref itemIdx);

        buyCost = (int)(buyCost * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.ReSetFieldTimesDiscount));

        // The list is passed in this order: the discounted cost, then the field's maximum daily
        // count.
        List<string> para;
        para = new List<string>()
        {
            (buyCost).ToString(),
            m_para.m_fieldData.daily_count_max_.ToString()
        };

        string costIcon = string.Empty;
        UIAtlas atlas = null;
        string alsName = string.Empty;
        // Only the icon name of the money cost type is used; the atlas outputs are discarded.
        PubMethod.GetIconNameAndAtlas(GameClient.ECostType.COST_TYPE_MONEY, 0, out costIcon, out atlas, out alsName, false);


        List<string> iconAndAtlasName = new List<string>()
        {
            costIcon
        };

        //重置副本次数
        ResourcesLackSys.GetInstance().ShowFunctionWindow((int)ECommonFunctionDialogType.BuyFbCount, para, iconAndAtlasName, "重置次数", "resetDailyCounter", "取 消", "确 定");
    }

    void IPrepareSysInterface.ClosePowerDialog(bool value)
    {
        m_prepareSysUI.ShowPowerDialog(value);
    }

    /// <summary>
    /// The hasReset guard makes this act once until ChangeToFormationSys or ShowBuyCountDialog
    /// clears it. Unlike the dialog path in HandleMessageImpl, the cost compared here is the
    /// undiscounted buy cost.
    /// </summary>
    void IPrepareSysInterface.ResetChallegeSuccess()
    {
        if (!hasReset)
        {
            hasReset = true;
            ShowChallegeCountDialog(false);
            //购买
            byte itemIdx = (byte)(ELimitedCountConsumeIndex.MERIDIAN + 1);
            int buyCost = GameClient.game_client_.getPlayerBuyCurrencyCost(2, 0, m_para.m_fieldData.field_id_, ref itemIdx);
            if (buyCost > GameClient.game_client_.player_.money_)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                return;
            }
            EldaRaCore.HandleGMCmd("resetDailyCounter " + m_para.m_fieldData.field_id_);
        }
    }

    /// <summary>
    /// Registers for the common-alert and role-function events, then maps server message names to
    /// actions. Item, counter, reset and stamina messages all just call RefreshUI, because they
    /// change values the screen shows.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.CommonAlertWinEvent, EventMainType.RoleFunctionEvent);

        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
            {
                {
                    "HandleMopUpNodeEndCmd",
                    (FromServerData serverData) =>
                    {
                        // The "as" cast yields null for any other payload type, and MopUpReward
                        // then only refreshes the UI.
                        MopUpReward(serverData.m_paraList[0]as GameClient.MopUpReward);

                    }
                },
                {
                    "HandleChangeItemCmd",
                    (FromServerData serverData) =>
                    {
                        RefreshUI();
                    }
                },
                {
                    "HandleDelItemCmd",
                    (FromServerData serverData) =>
                    {
                        RefreshUI();
                    }
                },
                {
                    "HandleResetDailyCounterCmd",
                    (FromServerData serverData) =>
                    {
                        RefreshUI();
                    }
                },
                {
                    "handleDailyCount",
                    (FromServerData serverData) =>
                    {
                        RefreshUI();
                    }
                },
                {
                    "HandleShopItemsRefreshedCmd",
                    (FromServerData serverData) =>
                    {
                        // Direct casts like this and the one in the handleNewSceneEventNum entry
                        // throw if the first parameter has a different type.
                        HandleShopItemsRefreshedCmd((byte)serverData.m_paraList[0]);
                    }
                },
                {
                    "HandlePlayPointCmd",
                    (FromServerData serverData) =>
                    {
                        RefreshUI();
                    }
                },

                {
                    "handleNewSceneEventNum",
                    (FromServerData serverData) =>
                    {
                        HandleNewSceneEventNumStatus((int)serverData.m_paraList[0]);
                    }
                },
   
            };
    }

    //处理引导系统的请求
    private void HandleNewSceneEventNumStatus(int num)
    {
        MopupResultDialog.GetInstance().ShoweventCount(num);
    }

    /// <summary>
    /// A payload that is not a PrepareSysPara returns before any UI is built. m_para and
    /// m_prepareSysUI then keep their previous values, and the later actions read them.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        if (changeSysPara == null || !(changeSysPara is PrepareSysPara))
        {
            return;
        }

        m_para = (PrepareSysPara)changeSysPara;

        if (m_para == null)
        {
            return;
        }

        // A forward entry also stores the current scene type and data id in the data manager.
        if (m_para.m_bForward)
        {//如果是正向输入，说明是第一次进入，那么将这个对象保存，防止倒退的时候倒退的对象不是第一次进入的

            EldaRaCore.GetIntance().GetDataMgr().m_currSceneType = (GameClient.ESceneType)m_para.m_sceneData.scene_type_;
            EldaRaCore.GetIntance().GetDataMgr().m_currSceneDataId = m_para.m_sceneData.scene_data_id_;

            m_sceneData = m_para.m_sceneData;
            m_fieldData = m_para.m_fieldData;
            m_enterType = m_para.m_enterType;
            m_getItemId = m_para.m_getItemId;
            m_getItemCount = m_para.m_getItemCount;
        }
        else
        {//如果是反向输入，则使用第一次保存的对象。
            // A backward entry overwrites the new parameter's field data with the saved values, so
            // every later read of m_para sees the first entry's field.
            m_para.m_enterType = m_enterType;
            m_para.m_fieldData = m_fieldData;
            m_para.m_getItemId = m_getItemId;
            m_para.m_sceneData = m_sceneData;
            m_para.m_getItemCount = m_getItemCount;
        }

        GameObject camera = EldaRaCore.GetIntance().GetUICameraGO();

        // The prefab is instantiated under the UI camera. m_prepareSysUI must exist before
        // RefreshUI, which writes into it.
        GameObject obj = PubMethod.GetInstanceGObyPath(PrepareSysPredefine.m_preWarSystem, camera);
        m_prepareSysUI = new PrepareSysUI(obj, this);

        RefreshUI();

        GuideSys.GetInstance().CheckGuide(m_subSysType);
    }

    /// <summary>
    /// Sets up the UI from an already loaded asset by cloning it under the UI camera, then
    /// refreshes and runs the guide check as EnterSys does. A null asset leaves no UI created.
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
            return;

        GameObject camera = EldaRaCore.GetIntance().GetUICameraGO();
        //将obj设置到camera中
        GameObject objSave = GameObject.Instantiate(obj as GameObject) as GameObject;
        PubMethod.DefineChildPosition(objSave, camera);

        m_prepareSysUI = new PrepareSysUI(objSave, this);

        RefreshUI();

        GuideSys.GetInstance().CheckGuide(m_subSysType);
    }

    /// <summary>
    /// Recomputes everything the screen shows from m_para and the current player state, then hands
    /// one PrepareSysUIData to the UI together with the double-reward flag.
    /// </summary>
    private void RefreshUI()
    {
        GameClient.SFightFieldData fieldData = m_para.m_fieldData;

        byte count = 0;   //剩下挑战次数
        byte starLv = 0;
        EldaRaCore.GetUserFieldInfo(fieldData.field_id_, ref starLv, ref count);

        //1.显示第几次挑战
        int showCount = GetShowCountByTodayCount(m_para.m_fieldData.daily_count_id_, count);

        //玩家精力最大值能否满足10次
        int maxTime = showCount;

        // This uses the same stamina cap as CleanOut, so the "mop up N times" label matches the
        // number of runs a mop-up would actually request.
        if (fieldData.start_play_point_ + fieldData.end_play_point_!=0)
        {
            maxTime = (int)GameClient.game_client_.player_.play_point_ / (fieldData.start_play_point_ + fieldData.end_play_point_);
        }
      
        //限制最大次数
        if (maxTime < showCount)
        {
            showCount = maxTime;
        }

        PrepareSysUIData data = new PrepareSysUIData();

        //活动副本不显示评价结果
        if (m_enterType == FieldEnterType.HeroField)
        {
            data.ShowStar = false;
        }

        data.FieldId = fieldData.field_id_;
        //2.敌人信息
        data.FormationInfoList = GetFieldInfo(out data.FirstInfo);

        //3.掉落信息
        data.DropDataList = GetRewardDataList();

        //4.评价信息
        data.StarCount = starLv;

        //5.关卡信息：名称和介绍
        data.FieldName = m_para.m_fieldData.fieldName_;
        data.FieldDesc = m_para.m_fieldData.fieldDesc_;

        //6体力
        data.PlayerPoint = (int)((m_para.m_fieldData.start_play_point_ + m_para.m_fieldData.end_play_point_) * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.BattleEndConsumeElectricDiscount));

        //7.挑战次数描述
        data.CountMax = m_para.m_fieldData.daily_count_max_;

        //主线关卡，体力扫荡面板显示，如果有挑战次数显示更多2和3挑战次数面板
        data.ShowCostPanel = ((m_para.m_fieldData.is_primary_) != 0 && m_para.m_fieldData.daily_count_id_ != 0);

        //英雄试炼和守塔副本也显示扫荡面板
        if (m_para.m_fieldData.field_type_ == (int)GameClient.ESceneType.SCENE_TYPE_CON_HEROFIELD
            || m_para.m_fieldData.field_type_ == (int)GameClient.ESceneType.SCENE_TYPE_CON_YTASK)
        {
            // Hero-trial and tower fields show the cost panel even when they are not primary or
            // have no daily counter.
            data.ShowCostPanel = true;
        }

        data.CleanTimesContent= "扫荡" + showCount + "次";
        data.ShowBuyBtn = false;
        bool isPveField = m_para.m_fieldData.field_type_ ==(int)GameClient.ESceneType.SCENE_TYPE_PVE;
        //如果剩余0次
        if (showCount == 0)
        {
            // When stamina or the remaining count caps the runs to 0, the label is replaced with
            // "cannot mop up".
            data.CleanTimesContent = "无法扫荡";
        }
            
        //PVE普通关卡，如果当天重置次数为0值，则显示重置消息
        if (isPveField && count == 0 )
        {
            // The reset button appears only on plain PVE fields whose remaining count is 0.
            data.ShowBuyBtn = true;
        }

        //扫荡券数量
        int itemQuantity = GameClient.game_client_.item_bag_.getItemCount(GameClient.game_client_.getMopUpVoucherId());

        // The "n0" format adds group separators and no decimals; for example, 12345 becomes
        // "12,345" in cultures that use commas.
        data.CleanItemCount = itemQuantity.ToString("n0");

        //是否主关卡并且已打通
        data.CanCleanOut = m_para.m_fieldData.is_primary_ == 1 && starLv == 3;
        // Both mop-up buttons need a primary field with 3 stars. The single button needs at least
        // 1 voucher and the ten-run button at least 10.
        data.CleanOut = (m_para.m_fieldData.is_primary_ == 1 && starLv == 3 && itemQuantity >=1 );
        data.CleanOutTimes = (m_para.m_fieldData.is_primary_ == 1 && starLv == 3 && itemQuantity >=10 );

        //剩余次数
        if (m_para.m_fieldData.is_primary_ != 0)
        {
            // A count of 0 is wrapped in the m_zeroColor tag and closed by "[-]", giving for
            // example m_zeroColor + "0[-] /5", while 3 of 5 gives "3 / 5". Non-primary fields
            // leave ChallengeCount unset.
            data.ChallengeCount = (count == 0 ? PrepareSysPredefine.m_zeroColor + count + "[-] /" + data.CountMax : count + " / " + data.CountMax);
        }

        m_prepareSysUI.ShowFieldInfo(true);

        // This override must come after CanCleanOut is first assigned, or it would be overwritten.
        if ( m_forbidenCleanList.Contains(m_para.m_enterType))
        {
            data.CanCleanOut = false;
        }

        m_prepareSysUI.PrepareInfo(data, EldaRaCore.GetIntance().GetDataMgr().CheckSetDouble((byte)fieldData.field_type_, fieldData.scene_data_id_));
    }

    #region 商店词条相关
    //处理商品刷新命令
    private void HandleShopItemsRefreshedCmd(byte shopType)
    {

    }
    #endregion

    /// <summary>
    /// Only the left button leads on, through the lobby-shop check, to BackToLobby.
    /// </summary>
    private void MopUpDialogClose(DialogEventType type)
    {
        if (type == DialogEventType.LeftBtn)
        {
            NewSysOpenDialog.GetInstance().CheckLobbyShopDialog(BackToLobby);
        }
    }

    void BackToLobby(bool toLobby)
    {
        if (toLobby)
        {
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.ChangeSys;

            gameEvent.Para = new LobbySysPara(false);
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
    }

    /// <summary>
    ///     取得剩余次数，规避服务器错误数据
    /// </summary>
    /// <param name="countId">如果为0则表示主线关卡，主线关卡无限挑战</param>
    /// <param name="todayCount">今日剩余挑战次数</param>
    private int GetShowCountByTodayCount(int countId, int todayCount)
    {
        // Count id 0 returns 10 whatever the server reports. Otherwise the count is clamped to
        // 0..10; for example, 15 gives 10 and 3 gives 3.
        int showCleanCount = 10;

        if (countId != 0)
        {
            showCleanCount = Mathf.Clamp(todayCount, 0, 10);
        }

        return showCleanCount;
    }

    /// <summary>
    /// The result dialog receives the interface CleanOut as its repeat action, so a repeat from the
    /// dialog runs the full check chain again. The UI refreshes even when the reward is null.
    /// </summary>
    private void MopUpReward(GameClient.MopUpReward fieldRewardList)
    {
        if (fieldRewardList != null)
        {
            GameClient.SFightFieldData fieldData = m_para.m_fieldData;
            MopupResultDialog.GetInstance().Show(fieldRewardList, EldaRaCore.GetIntance().GetDataMgr().CheckSetDouble((byte)fieldData.field_type_, fieldData.scene_data_id_), true, m_para.m_getItemId, m_para.m_getItemCount, MopUpDialogClose, ((IPrepareSysInterface)this).CleanOut, m_sceneData.scene_type_ == (int)GameClient.ESceneType.SCENE_TYPE_PVE);
        }

        RefreshUI();
    }

    /// <summary>
    /// Enemies split into one headline entry and a list of the rest. A boss replaces firstInfo, so
    /// with several bosses only the last one is kept and earlier ones appear nowhere. Without a
    /// boss, the first non-boss is moved out of the list to take its place.
    /// </summary>
    private List<FormationInfo> GetFieldInfo(out FormationInfo firstInfo)
    {
        List<FormationInfo> list = new List<FormationInfo>();

        //关卡对应的self敌人数据
        List<GameClient.SFightFieldArmysData> armysDatas = GameClient.game_client_.getSFightFieldArmysDatas(m_para.m_fieldData.scene_data_id_, m_para.m_fieldData.scene_node_id_);

        firstInfo = null;
        for (int i = 0; i < armysDatas.Count; i++)
        {
            FormationInfo info = new FormationInfo();

            GameClient.SCardData cardData = GameClient.game_client_.getCardData(armysDatas[i].army_id_);
            //设置头像
            if (cardData != null)
            {
                info.m_cardData = PubMethod.GetNormalCardHeadData(cardData, armysDatas[i].card_star_level_, (byte)armysDatas[i].card_official_rank_, (int)GameClient.game_client_.getAIExData(armysDatas[i].army_id_).level_, false);
                // The level text gets a unit suffix appended, so Level holds display text rather
                // than a bare number from here on.
                info.m_cardData.Level = (info.m_cardData.Level) + "级";

                info.m_boss = (armysDatas[i].boss_flag_ == 1);
                info.m_cardData.Icon = armysDatas[i].army_icon_;
                info.m_enemyMessage = cardData.cardDesc_;

                info.m_elementSpriteName = ((GameClient.ECardArrtibuteType)armysDatas[i].attribute_id_).ToString();
                //次要
                if (!info.m_boss)
                {
                    list.Add(info);
                }
                else
                {
                    firstInfo = info;
                }
            }
            else
            {
                // Armies with no card data are logged and skipped, so they appear in neither the
                // list nor firstInfo.
                EldaRaCore.LogError("Debug : 找不到卡牌数据，副本详情界面，卡牌id为:" + armysDatas[i].army_id_);
            }
        }


        if (firstInfo == null && list.Count > 0)
        {
            firstInfo = list[0];
            list.RemoveAt(0);
        }

        return list;
    }

    private List<DropTipsInfoData> GetRewardDataList()
    {
        List<DropTipsInfoData> dropDataList = new List<DropTipsInfoData>();

        //Reward配置里掉落信息
        List<GameClient.PlayerReward> playerRewardList;
        GameClient.game_client_.getFightFieldDropItems(m_para.m_fieldData.field_id_, out playerRewardList);
        for (int i = 0; i < playerRewardList.Count; i++)
        {
            GameClient.ERewardType dropType = (GameClient.ERewardType)playerRewardList[i].reward_type_;
            // Card and medal rewards get an empty prefab string; every other reward type uses
            // "Plan1". Entries for which GetDropInfoData returns null are dropped.
            string prefabStr = (dropType == GameClient.ERewardType.RW_TYPE_CARD || dropType == GameClient.ERewardType.RW_TYPE_MEDAL) ? string.Empty : "Plan1";

            DropTipsInfoData info = PubMethod.GetDropInfoData(playerRewardList[i].reward_id_, dropType, prefabStr);
            if (info != null)
            {
                dropDataList.Add(info);
            }
        }
        return dropDataList;
    }

    /// <summary>
    /// Releasing the UI and nulling the field lets the next EnterSys build a fresh wrapper.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        if (m_prepareSysUI != null)
        {
            m_prepareSysUI.Uninitiate();
            m_prepareSysUI = null;
        }
    }

    /// <summary>
    /// Clears the pooled asset bundle for the screen's second prefab path constant.
    /// </summary>
    private void DeleABPool()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(PrepareSysPredefine.m_preWarSystem1);
    }

    /// <summary>
    /// Fills the challenge-count dialog with the undiscounted buy cost and the number of resets
    /// already used today.
    /// </summary>
    public void ShowChallegeCountDialog(bool isShow)
    {
        ChallegeCountInfoData challegeCountInfoData = new ChallegeCountInfoData();

        challegeCountInfoData.m_isShow = isShow;

        byte itemIdx = (byte)(ELimitedCountConsumeIndex.MERIDIAN + 1);
        challegeCountInfoData.m_goldNumber = GameClient.game_client_.getPlayerBuyCurrencyCost(2, 0, m_para.m_fieldData.field_id_, ref itemIdx);

        challegeCountInfoData.m_countNumber = GameClient.game_client_.getDailyResetTimes(m_para.m_fieldData.field_id_);

        m_prepareSysUI.ShowChallegeCountDialog(challegeCountInfoData);
    }

    /// <summary>
    /// For a confirmed alert, param[0] is the confirm flag and param[1] names the action. A reset
    /// checks the discounted price against money before sending the command. A stamina purchase
    /// checks money and then the VIP purchase cap; its failures return true and skip the base
    /// handler, while success falls through to it.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            List<object> param = (List<object>)evt.Para;
            bool isEnter = (bool)param[0];

            if (isEnter == true)
            {
                if (param[1].ToString() == "resetDailyCounter")
                {
                    byte itemIdx = (byte)(ELimitedCountConsumeIndex.MERIDIAN + 1);
                    int buyCost = GameClient.game_client_.getPlayerBuyCurrencyCost(2, 0, m_para.m_fieldData.field_id_, ref itemIdx);
                    buyCost = (int)(buyCost * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.ReSetFieldTimesDiscount));

                    if (buyCost > GameClient.game_client_.player_.money_)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                    }
                    else
                    {
                        EldaRaCore.HandleGMCmd("resetDailyCounter " + m_para.m_fieldData.field_id_);
                    }

                }
                else if (param[1].ToString() == "buyPlayerPoint")
                {
                    long curMoney = (long)EldaRaCore.GetIntance().player_.money_;
                    byte itemIdx = (byte)(ELimitedCountConsumeIndex.MERIDIAN + 1);
                    long cost = GameClient.game_client_.getPlayerBuyCurrencyCost((int)ELimitedCounterType.BUY_PLAYER_POINT, 0, 0, ref itemIdx);
                    if (curMoney < cost)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                        return true;
                    }

                    int maxTime = GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, 1);
                    int buyCount = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime((int)ELimitedCounterType.BUY_PLAYER_POINT);
                    if (buyCount >= maxTime)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty, "取 消", "前 往");
                        return true;
                    }

                    EldaRaCore.HandleGMCmd("buyPlayerPoint");
                }
            }
        }

        return base.HandleMessageImpl(evt);
    }

    /// <summary>
    /// Other event types are left to the base class.
    /// </summary>
    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            // For this event type the payload is the list that HandleMessageImpl reads.
            return evt.Para is List<object>;
        }

        return base.IsHasHandlerImpl(evt);
    }

    /// <summary>
    /// When the max-level-experience warning is enabled and the player's experience has reached the
    /// next level's requirement, the mop-up waits for a two-button dialog. Only the right button
    /// proceeds. The setting is stored as the inverse of the dialog toggle, so ticking the toggle
    /// turns the warning off. A null player skips the check.
    /// </summary>
    private void CleanOut(int count)
    {
        //先判断经验是否已满
        if (PreserveSetting.GetInstance().BNeedMaxLvExp)
        {
            GameClient.SUserPlayer player = GameClient.game_client_.player_;
            if (player == null)
            {
                CleanOut_1(count);
                return;
            }

            GameClient.SPlayerExpData expData = EldaRaCore.GetIntance().getPlayerExpData(player.player_level_);

            if (expData != null && player.player_exp_ >= expData.next_exp_)//已满
            {
                PublicDialogSys.GetInstance().ShowTextDialog("亲爱的玩家您当前经验已满，将无法获得经验，是否继续？", (type, o) =>
                {
                    if (type == DialogEventType.RightBtn)
                    {
                        CleanOut_1(count);
                    }

                    PreserveSetting.GetInstance().BNeedMaxLvExp = !PublicDialogSys.GetInstance().GetTextToggleValue();

                }, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");

                return;
            }
            else
            {
                CleanOut_1(count);
            }
        }
        else
        {
            CleanOut_1(count);
        }        
    }

    /// <summary>
    /// A single mop-up skips the VIP check. A multi-run mop-up is sent only when the VIP function
    /// value is exactly 1. Both send the node id and the run count.
    /// </summary>
    private void CleanOut_1(int count)
    {
        if (m_isOne)
        {
            EldaRaCore.HandleGMCmd("mopUpNode " + m_para.m_fieldData.scene_node_id_ + " " + count);
        }
        else
        {
            //判断vip是否可以开
            bool vipOpen = (GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, 3) == 1);
            if (vipOpen)
            {
                EldaRaCore.HandleGMCmd("mopUpNode " + m_para.m_fieldData.scene_node_id_ + " " + count);
            }
            else
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLackOpen, string.Empty, "取 消", "前 往");
            }
        }
    }

    /// <summary>
    /// Raises the common UI event that opens the stamina purchase flow.
    /// </summary>
    private void ShowNoPointDialog()
    {
        CommonSys.m_instance.OnUIEvent(CommonUI.CommonUIEventType.AddPlayerPoint);
    }
}
