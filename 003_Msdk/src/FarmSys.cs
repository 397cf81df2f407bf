/*
 * Runs the farm screen. EnterSys loads the home-farm scene, builds the UI and camera helpers, and
 * snapshots from the client data store the player's own plots, friends' plots, the seed catalogue,
 * the steal and fertilize logs, and buffs. It then starts the timers. Player input arrives through
 * the explicit IFarmSysCallback methods. These read shared selection state (visited friend, plot
 * position, land action, seed type and time index) and either redraw the UI or send text commands
 * through EldaRaCore.HandleGMCmd. Replies come back through handlers registered by name, which
 * rebuild plot lists and redraw the current scene. The UI and scene fields are only assigned
 * inside the load callback, so every other member assumes loading has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The callback interface is implemented explicitly, so its handlers are reachable only through the
/// IFarmSysCallback reference handed to FarmSysUI and FarmSysScene.
/// </summary>
public class FarmSys : SubSysBase, IFarmSysCallback
{
    /// <summary>
    /// Lower bound for the seed purchase count; holding the minus button at 1 keeps the count at 1.
    /// </summary>
    private const int m_minBuyCount = 1;

    /// <summary>
    /// Upper bound for the seed purchase count; holding the plus button at 99 keeps the count at
    /// 99.
    /// </summary>
    private const int m_maxBuyCount = 99;

    // 农场系统Go
    private GameObject m_farmSysGo = null;

    // 界面上的UI组件
    private FarmSysUI m_farmSysUi = null;

    // 场景上的组件
    private FarmSysScene m_farmSysScene = null;

    // 当前状态是否是访问好友农场
    private bool m_inFriendFarm = false;

    // 购买种子的数量
    private int m_buySeedCount;

    // 倒计时ID
    private int m_countdownId = 0;

    // 长按增加购买数量ID
    private int m_addCountId = 0;

    // 种子倒计时恢复ID
    private int m_resumeId = 0;

    // 增益Buff倒计时结束ID
    private int m_buffTimeId = 0;

    // 上一次恢复种子的剩余时间
    private int m_lastResumeTime;

    // 当前土地的操作类型
    private FarmLandData.LandActionType m_curLandAction;

    // 作物生长阶段的操作类型
    private FarmLandData.CropGrowActionType m_growAction;

    // 高级种子单价
    private int m_seedPrice;

    // 普通种子恢复时间
    private int m_seedResumeTime;

    // 一键施肥vip等级
    private int m_vipLevel;

    // 最大普通种子持有量
    private int m_maxSeedCount;

    // 当前访问的玩家Id
    private long m_curFriendId;

    // 好友数据
    private List<FarmPlayerData> m_friendDatas = null;

    // 自己的数据
    private FarmPlayerData m_myData = null;

    // 剩余生长时间
    private List<FarmRemainTimeData> m_remainTime = null;

    // 获得的Buff数据
    private Dictionary<int, FarmBuffData> m_myBuffData = null;

    // 当前操作的土地索引
    private int m_curLandIndex = 0;

    // 当前选择的种子类型
    private int m_curSeedId = 0;

    // 当前选择的种子时间
    private int m_curSeedTimeIndex = 0;

    // 最后选择的种子数据
    private FarmSeedData m_curSelectSeed = null;

    // 种子数据
    private Dictionary<int, List<FarmSeedData>> m_seedDatas = null;

    // 种子时间
    private Dictionary<int, List<int>> m_seedTime = null;

    // 窃取记录
    private List<string> m_stealRecords = null;

    // 施肥记录
    private List<string> m_fertilizeRecords = null;

    // 是否显示种植界面
    private bool m_showPlantDialog = false;

    // 是否显示增益Tips界面
    private bool m_showBuffDialog = false;

    // 是否收获双倍(招财摇钱树)
    private bool m_isDouble = false;

    // 当前显示的Buff类型
    private int m_curBuffType = 1;

    // 构造函数，设置系统类型
    public FarmSys()
        : base(ESubSys.Farm)
    {

    }

    #region 回调函数

    // 回调处理
    void IFarmSysCallback.OnBack()
    {
        // In the Default scene, Back leaves the farm for the lobby. In any other scene it only
        // returns the camera to the overview.
        if (m_farmSysScene.CurScene == FarmSceneType.Default)
        {
            // The bar is set straight to full because the lobby load callback below does no staged
            // progress.
            LoadingUIMgr.GetInstance().ShowLoading(true);
            LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
            // Once the lobby has loaded, the shared scene data is cleared and control returns to
            // whichever system opened the farm.
            LobbySceneMgr.LoadLobbyLevel(index =>
            {
                EldaRaCore.GetIntance().GetDataMgr().m_sceneData = null;
                PubMethod.NormalBackToLastSysCall();
            });
        }
        else
        {
            // Stops the per-plot countdown started by RefreshLandUi before the camera resets, then
            // redraws for whatever scene is current.
            TimerHelper.KillTimer(m_countdownId);
            m_farmSysScene.ResetCamera();
            RefreshCurSceneUi();
        }
    }

    // 显示购买种子界面
    void IFarmSysCallback.OnShowBuySeedDialog()
    {
        // The count restarts at 1 on every opening, so the shown total is simply the unit price;
        // for example, a price of 20 shows 1 and 20.
        m_buySeedCount = 1;
        m_farmSysUi.RefreshBuySeedDialog(m_buySeedCount, m_buySeedCount * m_seedPrice);
    }

    // 按下增加购买数量按钮
    void IFarmSysCallback.OnPressAddBuyCount(int add)
    {
        // While the button is held, this repeats every 0.1 s, adding `add` and clamping to 1..99.
        // Holding +1 for about one second from 1 reaches roughly 11, which shows 220 at a price of
        // 20. The id is kept so OnReleaseAddBuyCount can stop it.
        m_addCountId = TimerHelper.SetRepeatTimer(() =>
        {
            m_buySeedCount = Mathf.Clamp(m_buySeedCount + add, m_minBuyCount, m_maxBuyCount);
            m_farmSysUi.RefreshBuySeedDialog(m_buySeedCount, m_buySeedCount * m_seedPrice);
        }, 0.1f);
    }

    // 放开按钮
    void IFarmSysCallback.OnReleaseAddBuyCount()
    {
        // Ends the hold-to-repeat timer; the last clamped count stays in m_buySeedCount for
        // OnBuySeed.
        TimerHelper.KillTimer(m_addCountId);
    }

    // 购买种子
    void IFarmSysCallback.OnBuySeed()
    {
        // The diamond check happens on the client with the same count × price product shown in the
        // dialog. The command itself carries only the count.
        int needMoney = m_buySeedCount * m_seedPrice;
        if (EldaRaCore.GetIntance().player_.money_ >= needMoney)
        {
            // The dialog is closed only on this branch, so a shortfall leaves it open behind the
            // resource window.
            EldaRaCore.HandleGMCmd(string.Format("buyAdvanceSeed {0}", m_buySeedCount.ToString()));
            m_farmSysUi.ShowBuySeedDialog(false);
        }
        else
        {
            // A shortfall opens the diamond-lack jump-or-tip window instead of sending anything.
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
        }
    }
    // 选择种子
    void IFarmSysCallback.OnSeleceSeedType(int index)
    {
        // Changing the type keeps the current time index. If that index is beyond the new type's
        // time list, GetFarmSeedDatas returns null and the seed list is not redrawn.
        m_curSeedId = index;
        RefreshSelectSeedDialog();

        List<int> times;
        // Relabels the time toggles with this type's distinct growth durations, in table order.
        if (m_seedTime.TryGetValue(m_curSeedId, out times))
        {
            m_farmSysUi.SetTimeToggleText(times);
        }
    }

    // 选择时间
    void IFarmSysCallback.OnSelectTime(int index)
    {
        // The seed list is looked up again from the new type/time pair; see GetFarmSeedDatas for
        // the key.
        m_curSeedTimeIndex = index;
        RefreshSelectSeedDialog();
    }

    // 选择种子
    void IFarmSysCallback.OnSelectSeed(int index)
    {
        // The index is a position in the list for the current type and time, not a seed id.
        List<FarmSeedData> datas = GetFarmSeedDatas();
        if (datas != null && datas.Count > index && index >= 0)
        {
            // The seed is remembered before the checks below, so m_curSelectSeed holds the last
            // tapped entry even when the info dialog does not open.
            m_curSelectSeed = datas[index];

            // The info dialog opens only when the seed is unlocked, open, and the player's level
            // is at or above the seed's level.
            if (!m_curSelectSeed.Lock && 
                m_curSelectSeed.Open && 
                EldaRaCore.GetIntance().player_.player_level_ >= m_curSelectSeed.Level)
            {
                // The base product is passed with a buff bonus of 0, and the current land action
                // is passed so the dialog knows it is in planting mode.
                m_farmSysUi.RefreshSeedInfoDialog(m_curSelectSeed, m_curSelectSeed.Product, 0, m_curLandAction);
            }
        }
    }

    // 显示窃取记录
    void IFarmSysCallback.OnShowStealRecord()
    {
        // Both record buttons share one dialog and differ only in the list and title passed.
        m_farmSysUi.RefreshRecordDialog(m_stealRecords, FarmSysPredefine.StealRecordTitle);
    }

    // 显示施肥记录
    void IFarmSysCallback.OnShowFertilizeRecord()
    {
        // The list was built once in InitFertilizeRecord, so it reflects the log as it was at
        // entry.
        m_farmSysUi.RefreshRecordDialog(m_fertilizeRecords, FarmSysPredefine.FertilizeRecordTitle);
    }

    // 点击土地
    void IFarmSysCallback.OnClickLand(int index)
    {
        // The plots of whichever farm is being viewed: the player's own, or the visited friend's.
        List<FarmLandData> datas = GetCurLandDatas();
        if (datas != null)
        {
            FarmLandData curData = null;
            // The match is on plot id, not position. m_curLandIndex stores the list position,
            // because CropAction and m_remainTime index by position. For example, with ids
            // [1,2,3], clicking id 3 gives position 2.
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].Info.m_ucID == index)
                {
                    curData = datas[i];
                    m_curLandIndex = i;
                    break;
                }
            }

            // 数据存在
            if (curData != null)
            {
                // FarmLandData decides the action from the crop state and the viewer. The action
                // is stored so that a later OnCropAction knows what to do.
                m_curLandAction = curData.GetLandActionType();
                int cur_ucId = (int)curData.Info.m_ucID;
                if (m_curLandAction == FarmLandData.LandActionType.Fertilize)
                {
                    // Fertilize and steal run immediately on a friend's plot, sending the visited
                    // friend id and the plot id with no confirmation.
                    EldaRaCore.HandleGMCmd(string.Format("farmMuckPlant {0} {1}", m_curFriendId, cur_ucId));
                }
                else if (m_curLandAction == FarmLandData.LandActionType.Steal)
                {
                    EldaRaCore.HandleGMCmd(string.Format("farmStealPlant {0} {1}", m_curFriendId, cur_ucId));
                }
                else if (m_curLandAction == FarmLandData.LandActionType.Seed)
                {
                    // Opens the seed picker and restores the last chosen type and time toggles, so
                    // repeated planting keeps the previous selection.
                    RefreshSelectSeedDialog();

                    m_farmSysUi.SetSeedToggle(m_curSeedId);

                    List<int> times;
                    if (m_seedTime.TryGetValue(m_curSeedId, out times))
                    {
                        m_farmSysUi.SetTimeToggleText(times);
                    }

                    m_farmSysUi.SetTimeToggle(m_curSeedTimeIndex);
                }
                else if (m_curLandAction == FarmLandData.LandActionType.Reward)
                {
                    // A ripe plot shows its product plus the buff bonus. Confirming goes through
                    // OnCropAction to CropAction, which sends reapFarm.
                    m_farmSysUi.RefreshSeedInfoDialog(curData.SeedData, curData.GetProduct(), curData.GetBuffAddProduct(), m_curLandAction);
                }
                else if (m_curLandAction == FarmLandData.LandActionType.Grow)
                {
                    // The flag tells the plot countdown timer to mirror this plot's remaining time
                    // into the open plant dialog.
                    m_showPlantDialog = true;
                    m_farmSysUi.RefreshPlantDialog(curData);
                    // m_remainTime is filled only by RefreshLandUi, one entry per plot position,
                    // so the index is bounds-checked. Max(0) keeps an expired entry, whose Second
                    // has gone to -1, at zero.
                    if (m_remainTime != null && m_curLandIndex >= 0 && m_remainTime.Count > m_curLandIndex)
                    {
                        FarmRemainTimeData remainTime = m_remainTime[m_curLandIndex];
                        string time = PubMethod.GetRemainTimeFromSeconds(Mathf.Max(0, remainTime.Second));
                        m_farmSysUi.SetPlantDialogRemainTime(time);
                    }
                }
            }
            else
            {
                // No loaded data for the clicked id means the plot is not open yet. Condition1
                // equal to 1 picks the level message; any other value picks the privilege-level
                // message. Both show m_nCondition2.
                GameClient.SFarmConfig land = GameClient.getFarmConfigData(index);
                if (land != null)
                {
                    if(land.m_nCondition1 == 1)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("主角达到{0}级开启",land.m_nCondition2));
                    }
                    else
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("特权等级达到{0}级开启", land.m_nCondition2));
                    }
                   
                }
               
            }
        }
    }

    // 作物操作执行
    void IFarmSysCallback.OnCropAction()
    {
        // Whether this plants, harvests, deletes or speeds up comes from the action state left by
        // the last plot click or dialog.
        CropAction();
    }

    // 显示某场景
    void IFarmSysCallback.OnShowScene(FarmSceneType type)
    {
        // The type argument is not used; RefreshCurSceneUi reads the scene's own CurScene.
        RefreshCurSceneUi();
    }

    // 相机转动开始
    void IFarmSysCallback.OnPlayCameraTween()
    {
        // The farm panel is hidden while the camera moves. RefreshCurSceneUi shows it again for
        // the Default and Land scenes.
        m_farmSysUi.ShowFarmPanel(false);
    }

    // 回到自己的农场
    void IFarmSysCallback.OnGoHome()
    {
        // The friend flag and id are cleared first, so GetCurPlayerData returns m_myData for the
        // redraw and the name that follow.
        m_inFriendFarm = false;
        m_curFriendId = 0;
        m_farmSysUi.ShowGoHomeBtn(m_inFriendFarm);
        m_farmSysScene.ResetCamera();
        RefreshCurSceneUi();
        SetPlayerName();
        // -1 clears the friend highlight in the list.
        m_farmSysUi.SetSelectFriend(-1);
        WishTreeSys.getinstance().OnClickGoHome();
    }

    // 点击好友
    void IFarmSysCallback.OnClickFriend(int index,FarmSceneType type)
    {
        // The flag is set first so that GetCurPlayerData, used during the redraw below, looks up
        // m_curFriendId.
        m_inFriendFarm = true;
        if (m_friendDatas != null && m_friendDatas.Count > index && index >= 0)
        {
            // Only a different friend triggers a data request. The redraw below uses the cached
            // plots at once, and HandleRefreshFarmCmd redraws again when the reply for this friend
            // arrives.
            long nextFriendId = m_friendDatas[index].Id;
            if (m_curFriendId != nextFriendId)
            {
                m_farmSysUi.ShowGoHomeBtn(m_inFriendFarm);
                m_curFriendId = nextFriendId;
                // 发送请求
                EldaRaCore.HandleGMCmd(string.Format("refreshFarmInfo {0}", m_curFriendId.ToString()));
                
                {
                    SetPlayerName();
                    WishTreeSys.getinstance().RefreshMyHint(m_curFriendId);
                    m_farmSysUi.SetSelectFriend(index);
                    m_farmSysScene.SetCameraPos(type);
                    RefreshCurSceneUi();
                }
            }
            else
            {
                // For the same friend, only the camera moves, and only when a different scene was
                // chosen.
                if (type != m_farmSysScene.CurScene)
                {
                    m_farmSysScene.SetCameraPos(type);
                    RefreshCurSceneUi();
                }
            }
        }
    }

    void IFarmSysCallback.OnWishAllFriend()
    {
        // The wish-all action proceeds only when GetWishTreeStatue returns null or empty; any
        // other text blocks it.
        string res = WishTreeSys.getinstance().GetWishTreeStatue();
        if (string.IsNullOrEmpty(res))
        {
            WishTreeSys.getinstance().OnClickWishAll();
        }
    }

    // 一键施肥好友
    void IFarmSysCallback.OnFertilizeAllFriend()
    {
        // The VIP threshold is GV_FarmAllMuckVipLv, cached in EnterSys.
        if (EldaRaCore.GetIntance().player_.player_vip_level_ >= m_vipLevel)
        {
            if (m_friendDatas != null)
            {
                bool state = false;
                // At least one fertilizable friend is required before the bulk command is sent.
                // With none, a flash message is shown; with a null list, nothing happens.
                for (int i = 0; i < m_friendDatas.Count; i++)
                {
                    if (m_friendDatas[i].GetFertilizeState())
                    {
                        state = true;
                        break;
                    }
                }

                if (state)
                {
                    EldaRaCore.HandleGMCmd("autoOperateFarm 4");
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("没有可施肥的好友喔~");
                }
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("必须特权达到" + m_vipLevel.ToString() + "级才能一键施肥!" );
        }
    }

    // 一键施肥好友
    void IFarmSysCallback.OnFertilizeOneFriend()
    {
        if (m_friendDatas != null)
        {
            // Looks up the visited friend by m_curFriendId and sends the bulk command for that
            // friend only when it is fertilizable.
            FarmPlayerData data = m_friendDatas.Find(d => { return d.Id == m_curFriendId; });
            if (data.GetFertilizeState())
            {
                EldaRaCore.HandleGMCmd(string.Format("autoOperateFarm 2 {0}", m_curFriendId.ToString()));
            }
        }
    }

    // 一键偷菜好友
    void IFarmSysCallback.OnStealOneFriend()
    {
        if (m_friendDatas != null)
        {
            // Same lookup as for fertilizing, here gated on the friend's steal state.
            FarmPlayerData data = m_friendDatas.Find(d => { return d.Id == m_curFriendId; });
            if (data.GetStealState())
            {
                EldaRaCore.HandleGMCmd(string.Format("autoOperateFarm 3 {0}", m_curFriendId.ToString()));
            }
        }
    }

    // 一键收获我的
    void IFarmSysCallback.OnGetAllReward()
    {
        // Scans the player's own plots and sends the bulk harvest only if some plot is in the
        // Reward action. Otherwise it flashes a no-ripe-crops message.
        if (m_myData != null)
        {
            bool state = false;
            for (int i = 0; i < m_myData.LandDatas.Count; i++)
            {
                if (m_myData.LandDatas[i].GetLandActionType() == FarmLandData.LandActionType.Reward)
                {
                    state = true;
                    break;
                }
            }

            if (state)
            {
                EldaRaCore.HandleGMCmd("autoOperateFarm 1");
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("没有成熟的作物，不能收获哦！");
            }
        }
    }

    // 显示Tips
    void IFarmSysCallback.ShowTips()
    {
        // Two lookups must both succeed: scene number to an instruction key, then key to text in
        // the NPC instruction table. If either misses, no dialog opens.
        string key;
        if (FarmSysPredefine.SceneTips.TryGetValue((int)m_farmSysScene.CurScene, out key))
        {
            Dictionary<string, string> instructMap = TGLocalDataManager.GetLocalDataMap<NPCWordInstruction>().m_npcInstructionDic;
            string tips;
            if (instructMap != null && instructMap.TryGetValue(key, out tips))
            {
                m_farmSysUi.RefreshTipsDialog(tips);
            }
        }
    }

    // 显示聊天界面
    void IFarmSysCallback.ShowChat()
    {
        // Opens chat in the full mode without the mini view.
        ChatDialogMgr.GetInstance().SwitchModel(EChatDialogModel.PlusWithoutMini);
    }

    // 显示加速TIPS界面
    void IFarmSysCallback.OnShowSpeedupTipsDialog()
    {
        // Uses the plot picked by the last OnClickLand, and sets m_growAction so the following
        // OnCropAction performs a speed-up at this plot's cost.
        List<FarmLandData> datas = GetCurLandDatas();
        if (m_curLandIndex >= 0 && datas != null && datas.Count > m_curLandIndex)
        {
            FarmLandData data = datas[m_curLandIndex];
            if (data != null)
            {
                m_growAction = FarmLandData.CropGrowActionType.Speedup;
                int cost = data.SpeedupCost;
                m_farmSysUi.RefreshSpeedupDialog(cost);
            }
        }
    }

    // 显示buff购买界面
    void IFarmSysCallback.OnShowBuffDialog()
    {
        // Reads the table row for m_curBuffType; a missing row means no dialog opens.
        GameClient.SFarmBuffer buffer = GameClient.getFarmBufferTable(m_curBuffType);
        if (buffer != null)
        {
            // While this flag is set, BuffTimeCountdown also writes its ticking time into the
            // dialog.
            m_showBuffDialog = true;
            m_farmSysUi.RefreshBuffInfoDialog(GetOpenBuffRemainTimes(), buffer.m_nCost, 
                PubMethod.GetItemNormalDataList(buffer.getReward(), false), buffer.m_pBufferDes);
            // The time shown is computed once when the dialog opens; later ticks come from the
            // buff timer.
            int remainTime = GetBuffRemainTime();
            m_farmSysUi.SetBuffDialogTime(PubMethod.GetRemainTimeFromSeconds(remainTime));
        }
    }

    // 关闭buff界面
    void IFarmSysCallback.OnCloseBuffDialog()
    {
        // Stops BuffTimeCountdown writing into the closed dialog.
        m_showBuffDialog = false;
    }

    // 开启个人buff
    void IFarmSysCallback.OnOpenPersonalBuff()
    {
        GameClient.SFarmBuffer buffer = GameClient.getFarmBufferTable(m_curBuffType);
        if (buffer != null)
        {
            // Purchases are capped by GV_FarmMaxBuffer against the Times counted in
            // InitMyBuffData. For example, a cap of 3 with Times 3 is refused.
            int timeMax = (int)EldaRaCore.GetIntance().getGlobalVar("GV_FarmMaxBuffer");
            FarmBuffData buffData;
            if(m_myBuffData.TryGetValue(m_curBuffType, out buffData) && buffData.Times >= timeMax)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("购买次数已达上限");
                return;
            }

            // Money is truncated to int before comparing with the buff cost.
            int curMoney = (int)EldaRaCore.GetIntance().player_.money_;
            int cost = buffer.m_nCost;
            if(cost > curMoney)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
            }
            else
            {
                // Only the buff type is sent; cost and cap are checked here on the client.
                EldaRaCore.HandleGMCmd(string.Format("buyFarmBuff {0}", m_curBuffType.ToString()));
            }
        }
    }

    // 关闭种植对话框
    void IFarmSysCallback.OnClosePlantDialog()
    {
        // Clearing the flag stops the plot countdown from writing into the closed dialog.
        m_showPlantDialog = false;
        m_farmSysUi.ShowPlantDialog(false);
    }

    // 铲除农作物                    
    void IFarmSysCallback.OnDeletePlant()
    {
        // CropAction then takes the Grow branch and asks for confirmation before the plot is
        // cleared.
        m_growAction = FarmLandData.CropGrowActionType.Delete;
        CropAction();
    }

    //! 检查小红点
    public static bool CheckRedTips()
    {
        // Static so it can be called without the farm being open. A non-empty warning string means
        // the farm system is not available, so no red dot is shown.
        string sysOpenConditionNameRet = PubMethod.CheckSysOpenWithWarningString(GameClient.ELimitSystemType.ELMT_SysFarm, true, true);
        if (!string.IsNullOrEmpty(sysOpenConditionNameRet))
        {
            return false;
        }

        // Each own plot is wrapped in a temporary FarmLandData only to read its state. Any Finish
        // plot lights the dot.
        List<GameClient.FarmDataInfo> info_list = EldaRaCore.GetIntance().getFarmInfo((int)EldaRaCore.GetIntance().getPlayerDBId());
        // check self farm plant
        for (int i = 0; i < info_list.Count; ++i)
        {
            FarmLandData info = new FarmLandData(info_list[i], 0, false);
            if (info.GetState() == FarmLandData.CropState.Finish)
            {
                return true;
            }
        }

        // check fish pond
        bool fishpond_red_tips_state = FishingSys.GetInstance().ChekShowHint();
        // The fishing pond's own hint check can also light the dot.
        if (fishpond_red_tips_state)
        {
            return true;
        }

        // The wish tree adds a dot only when its status text is empty, home info exists, the
        // player's wish time is 0, and the home state is not already wished.
        if (string.Empty == WishTreeSys.getinstance().GetWishTreeStatue() &&
            null != GameClient.game_client_.m_homeWishTreeInfo &&
            GameClient.game_client_.m_homeWishTreeInfo.player_wish_time == 0 &&
            GameClient.game_client_.m_homeWishTreeInfo.home_wish_stat != (int)EWishTreeStat.EWTS_Had_Wish)
        {
            return true;
        }

        return false;
    }

    #endregion
    
    // 注册ServerMsgPacker名字和处理函数之间的对应关系
    protected override void RegisterHandler()
    {
        // A new dictionary is assigned after the base call, so this map is the one left in
        // m_msgHandlerDic. Each key is a packer name, and each entry passes m_paraList to its
        // handler.
        base.RegisterHandler();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
        {
            {
                "HandleRefreshFarmCmd", data =>
                {
                    HandleRefreshFarmCmd(data.m_paraList);
                }
            },
            {
                "HandleRefreshSeedInfoCmd", data =>
                {
                    HandleRefreshSeedInfoCmd(data.m_paraList);
                }
            },
            {
                "handleUseGiftBox", data =>
                {
                    handleUseGiftBox(data.m_paraList);
                }
            },
            {
                "handleDoWishingTree",  data =>
                {
                    // The first parameter is the return code, unboxed and cast to int.
                    handleWishingStateCmd((int)(data.m_paraList[0]));
                }
            },     
            {
                "HandleAddFriendInfoCmd",  data =>
                {
                    HandleAddFriendInfoCmd();
                }
            },            
        };
    }

    // 进入系统
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // Price, seed regrowth interval and VIP threshold are read once per entry and cached for
        // the callbacks.
        m_seedPrice = (int)EldaRaCore.GetIntance().getGlobalVar("GV_FarmAdavancePrice");
        m_seedResumeTime = (int)EldaRaCore.GetIntance().getGlobalVar("GV_PlayerSeedGrowUpHz");
        m_vipLevel = (int)EldaRaCore.GetIntance().getGlobalVar("GV_FarmAllMuckVipLv");
        // The seed cap comes from the current level's experience row. If the row is missing,
        // m_maxSeedCount keeps its earlier value.
        GameClient.SPlayerExpData exp = EldaRaCore.GetIntance().getPlayerExpData(EldaRaCore.GetIntance().player_.player_level_);
        if (exp != null)
        {
            m_maxSeedCount = exp.seed_max_num_;
        }

        // The loading screen stays at 50% while the scene loads asynchronously; all UI setup waits
        // for the callback.
        LoadingUIMgr.GetInstance().ShowLoading(true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(0.5f);
        EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync("Scene_HomeFarm", (string sceneName) =>
        {
            LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
            LoadingUIMgr.GetInstance().ShowLoading(false);

            // Selection is reset on each entry. -1 means no plot is chosen, so CropAction and the
            // speed-up dialog do nothing until a plot is clicked.
            m_curSeedId = 0;
            m_curSeedTimeIndex = 0;
            m_curLandIndex = -1;

            m_showPlantDialog = false;
            m_showBuffDialog = false;
            m_isDouble = false;

            GameObject uiGo = EldaRaCore.GetIntance().GetUICameraGO();
            // The UI prefab is instantiated under the UI camera, and FarmSysUI gets this object as
            // its callback.
            m_farmSysGo = PubMethod.GetInstanceGObyPath("FarmSys/FarmSys", uiGo);
            m_farmSysUi = new FarmSysUI(m_farmSysGo, this);
            
            GameObject cameraGo = GameObject.Find("Main Camera");
            if (cameraGo != null)
            {
                // The scene helper is added as a component on the main camera on each entry.
                m_farmSysScene = cameraGo.AddComponent<FarmSysScene>();
            }

            if (uiGo != null)
            {
                // The scene helper is given the UI's land items and the UI camera.
                m_farmSysScene.Init(m_farmSysUi.GetLandItems(), uiGo.GetComponent<Camera>(), this);
            }

            // 初始化数据
            InitData();

            // 初始化好友列表
            m_farmSysUi.RefreshFriendList(m_friendDatas, true);

            // 设置主角的名字
            SetPlayerName();

            // 普通种子恢复
            m_lastResumeTime = m_seedResumeTime - (int)(Time.realtimeSinceStartup % m_seedResumeTime);
            // The interval was just aligned to the session clock. With 300 s and
            // realtimeSinceStartup 1234.5, 1234.5 % 300 gives 34.5, truncated to 34, leaving 266 s
            // before the next seed.
            StartCountDown();

            //请求自己的农场信息
            if (null != m_myData)
            {
                // Requests fresh own-farm data. The reply reaches HandleRefreshFarmCmd, which
                // rebuilds the plots and buffs.
                EldaRaCore.HandleGMCmd(string.Format("refreshFarmInfo {0}", m_myData.Id.ToString()));
            }

            //请求鱼塘信息
            EldaRaCore.HandleGMCmd("getFishPondVitalityPresentInfo");

            // Wish-tree callbacks and the friends' wish flags are set up only when the status text
            // is empty.
            string res = WishTreeSys.getinstance().GetWishTreeStatue();
            if (string.IsNullOrEmpty(res))
            {
                // Gives WishTreeSys the effect, log, hint and seed-count hooks it calls back into.
                WishTreeSys.getinstance().GetTreeFxuAction(ShowWishTreeFxu, ShowWishingFxu, ShowWishLog, WishingTreeCallBack,RefreshSeedCount);
                //请求所有好友的许愿标志
                EldaRaCore.HandleGMCmd("requestFriendWishStat");
            }

            // Paired with LeaveCheckSys at the end of ExitSys.
            EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.ELMT_SysFarm);
        });
    }

    // 退出系统
    public override void ExitSys()
    {
        // The UI object is destroyed and the references are nulled. UpdateSys and the wish-tree
        // hooks test these fields for null.
        base.ExitSys();
        GameObject.Destroy(m_farmSysGo);
        m_farmSysUi.OnDestroy();
        m_farmSysUi = null;
        m_farmSysScene = null;

        // Each cached collection is cleared and nulled, so the next EnterSys rebuilds everything
        // from the data store.
        if (m_friendDatas != null)
        {
            m_friendDatas.Clear();
            m_friendDatas = null;
        }

        m_myData = null;

        if (m_remainTime != null)
        {
            m_remainTime.Clear();
            m_remainTime = null;
        }

        if (m_seedDatas != null)
        {
            m_seedDatas.Clear();
            m_seedDatas = null;
        }

        if (m_seedTime != null)
        {
            m_seedTime.Clear();
            m_seedTime = null;
        }

        if (m_stealRecords != null)
        {
            m_stealRecords.Clear();
            m_stealRecords = null;
        }

        if (m_fertilizeRecords != null)
        {
            m_fertilizeRecords.Clear();
            m_fertilizeRecords = null;
        }

        if (m_myBuffData != null)
        {
            m_myBuffData.Clear();
            m_myBuffData = null;
        }

        // Visit state is reset, so the next entry starts on the player's own farm.
        m_inFriendFarm = false;
        m_curFriendId = 0;

        // Stops the plot countdown, seed regrowth and buff timers; their callbacks use the UI that
        // was just released.
        TimerHelper.KillTimer(m_countdownId);
        TimerHelper.KillTimer(m_resumeId);
        TimerHelper.KillTimer(m_buffTimeId);

        LoadingUIMgr.GetInstance().ShowLoading(false);

        WishTreeSys.getinstance().Exit();

        FishingSys.GetInstance().OnDestroy();

        EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELMT_SysFarm);
    }

    // 更新系统
    public override void UpdateSys(double time)
    {
        // The fishing system is updated every frame. The UI update is guarded because m_farmSysUi
        // is null until loading finishes and after exit.
        FishingSys.GetInstance().OnUpdate();
        if (m_farmSysUi != null)
        {
            m_farmSysUi.OnUpdate();
        }
    }


    #region 私有函数

    // 初始化数据
    private void InitData()
    {
        // Own data comes first because InitFriendData builds friend plots with the player's id.
        // InitMyBuffData needs m_farmSysUi to exist.
        InitMyFarmData();
        InitFriendData();
        InitSeedData();
        InitStealRecord();
        InitFertilizeRecord();
        InitMyBuffData();
    }

    // 初始化自己的农场数据
    private void InitMyFarmData()
    {
		// m_myData is always created, but LandDatas is filled only when the player and their farm
		// info are both present.
		GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
		m_myData = new FarmPlayerData ();
		if (player != null) {
			// The database id is cast to int and also used as the key for getFarmInfo.
			m_myData.Id = (int)EldaRaCore.GetIntance ().getPlayerDBId ();
			m_myData.Pro = player.player_pro_id_;
			m_myData.Level = player.player_level_;
			m_myData.Name = player.playerName_;

			List<GameClient.FarmDataInfo> datas = EldaRaCore.GetIntance ().getFarmInfo ((int)m_myData.Id);
			if (datas != null) {
				m_myData.LandDatas = new List<FarmLandData> ();
				for (int i = 0; i < datas.Count; i++) {
					// Own plots use the two-argument constructor with 0; friend plots below pass
					// the player's id and true.
					FarmLandData land = new FarmLandData (datas [i], 0);
					m_myData.LandDatas.Add (land);
				}

				// Sorted by plot id, so each plot's list position matches the order used by the UI
				// and m_remainTime.
				m_myData.LandDatas.Sort ((l, r) => {
					return l.Info.m_ucID.CompareTo (r.Info.m_ucID);
				});
			}
		}

    }

    // 初始化好友数据
    private void InitFriendData()
    {
        // Falls back to 0 when own data is missing.
        int my_id = 0;
        if (m_myData != null)
        {
            my_id = (int)m_myData.Id;
        }

        int limitLevel = 0;
        // Friends below the level in this limit-system row are left out. If there is no row, the
        // level is 0 and every friend is kept.
        GameClient.SLimitSystemData limitSystem = GameClient.game_client_.getLimitSystemData(88);
        if (limitSystem != null)
        {
            limitLevel = limitSystem.limit_level_;
        }

        // The list is rebuilt from scratch, which HandleAddFriendInfoCmd relies on to pick up new
        // friends.
        m_friendDatas = new List<FarmPlayerData>();
        List<GameClient.SPlayerFriendInfo> friends = EldaRaCore.GetIntance().friend_sys_.friends_;
        for (int i = 0; i < friends.Count; i++)
        {
            if (friends[i].level_ >= limitLevel)
            {
                FarmPlayerData friend = new FarmPlayerData();
                friend.Id = friends[i].friend_db_id_;
                friend.Pro = friends[i].prof_;
                friend.Level = friends[i].level_;
                friend.Vip = friends[i].vip_level_;
                friend.Name = friends[i].name_;

                // 农场信息
                List<GameClient.FarmDataInfo> datas = EldaRaCore.GetIntance().getFarmInfo((int)friends[i].friend_db_id_);
                // Friends always get a non-null LandDatas, which is empty when no farm info is
                // cached.
                friend.LandDatas = new List<FarmLandData>();
                if (datas != null)
                {
                    for (int j = 0; j < datas.Count; j++)
                    {
                        // Built with the player's id and true, so each plot can work out whether
                        // this viewer may steal or fertilize.
                        FarmLandData land = new FarmLandData(datas[j], my_id, true);
                        friend.LandDatas.Add(land);
                    }

                    friend.LandDatas.Sort((l, r) =>
                    {
                        return l.Info.m_ucID.CompareTo(r.Info.m_ucID);
                    });
                }
                m_friendDatas.Add(friend);
            }
        }
    }

    // 初始化种子数据(排序)
    private void InitSeedData()
    {
        // 种子数据
        int nSize = GameClient.getFarmPlantsSize();
        m_seedDatas = new Dictionary<int, List<FarmSeedData>>();
        m_seedTime = new Dictionary<int, List<int>>();
        for (int i = 0; i < nSize; ++i)
        {
            GameClient.FarmData data = GameClient.getFarmPlantsData(i + 1);
            if (data != null)
            {
                FarmSeedData classData = new FarmSeedData(data);
                // The key packs duration and type: TotalTime 8 with SeedType 1 gives 81. Keys stay
                // distinct only while SeedType is 0 to 9.
                int key = classData.TotalTime * 10 + classData.SeedType;
                if (!m_seedDatas.ContainsKey(key))
                {
                    m_seedDatas.Add(key, new List<FarmSeedData>());
                }

                m_seedDatas[key].Add(classData);

                // Maps each seed type to its distinct durations in first-seen order; the time
                // toggles and GetFarmSeedDatas index this list.
                if (!m_seedTime.ContainsKey(classData.SeedType))
                {
                    m_seedTime.Add(classData.SeedType, new List<int>());
                }

                if (!m_seedTime[classData.SeedType].Contains(classData.TotalTime))
                {
                    m_seedTime[classData.SeedType].Add(classData.TotalTime);
                }
            }
        }
    }

    // 初始化窃取记录
    private void InitStealRecord()
    {
        // Log entries whose plant id has no table row are dropped.
        List<GameClient.StealMuckData> datas = EldaRaCore.GetIntance().getStealLog();
        m_stealRecords = new List<string>();
        for (int i = 0; i < datas.Count; i++)
        {
            GameClient.FarmData plantData = GameClient.getFarmPlantsData((int)datas[i].plant_id);
            if (plantData != null)
            {
                FarmSeedData seedData = new FarmSeedData(plantData);
                // The entry time is seconds added to date_1970_, formatted to the minute.
                DateTime dt = GameClient.date_1970_ + TimeSpan.FromSeconds(datas[i].time_);
                string time = dt.ToString("yyyy-MM-dd HH:mm");
                // The amount shown is product × steal percent ÷ 100, at least 1. For example, 30
                // and 10 give 3.
                int product = Mathf.Max(1, (int)(seedData.Product * plantData.m_nStealPer / 100));                
                string cont = string.Format(FarmSysPredefine.StealRecords, datas[i].player_name, product.ToString(), seedData.Item.ItemName);
                string record = time + " " + cont;
                m_stealRecords.Add(record);
            }
        }
    }

    // 初始化施肥记录
    private void InitFertilizeRecord()
    {
        // Every fertilize log entry becomes one line with its time and player name.
        List<GameClient.StealMuckData> datas = EldaRaCore.GetIntance().getMuckLog();
        m_fertilizeRecords = new List<string>();
        for (int i = 0; i < datas.Count; i++)
        {
            DateTime dt = GameClient.date_1970_ + TimeSpan.FromSeconds(datas[i].time_);
            string time = dt.ToString("yyyy-MM-dd HH:mm");
            string cont = string.Format(FarmSysPredefine.FertilizeRecords, datas[i].player_name);
            string record = time + " " + cont;
            m_fertilizeRecords.Add(record);
        }
    }

    // 初始化自己的buff数据
    private void InitMyBuffData()
    {
        // Rebuilds the buffs from the shared list. Times counts this player's entries per buff id,
        // and the effect comes from the buff table.
        List<GameClient.SBuffData> dbBuff = EldaRaCore.GetIntance().getFarmBuff();
        if (m_myBuffData == null)
        {
            m_myBuffData = new Dictionary<int, FarmBuffData>();
        }
        m_myBuffData.Clear();
        if(dbBuff != null)
        {
            int myId = (int)EldaRaCore.GetIntance().getPlayerDBId();
            for (int i = 0, cnt = dbBuff.Count; i < cnt; i++)
            {
                if (dbBuff[i].m_PlayerID == myId)
                {
                    int id = dbBuff[i].m_nBufferID;
                    if (!m_myBuffData.ContainsKey(id))
                    {
                        FarmBuffData data = new FarmBuffData();
                        data.BuffId = id;
                        data.Times = 1;
                        GameClient.SFarmBuffer buffer = GameClient.getFarmBufferTable(id);
                        if (buffer != null)
                        {
                            data.Effect = buffer.m_nEffect;
                        }
                        m_myBuffData.Add(id, data);
                    }
                    else
                    {
                        // A repeated buff id adds one purchase rather than a second entry.
                        m_myBuffData[id].Times++;
                    }

                    // A non-zero begin time overwrites the stored one, so the last non-zero entry
                    // in list order wins.
                    if (dbBuff[i].m_nBeginTime != 0)
                    {
                        m_myBuffData[id].BeginTime = dbBuff[i].m_nBeginTime;
                    }
                }
            }
        }

        // Keeps the remaining-purchases label in step with the counts just rebuilt.
        m_farmSysUi.RefreshBuffRemainTimes(GetOpenBuffRemainTimes());
    }

    // 获取当前界面开启的Buff剩余开启次数
    private int GetOpenBuffRemainTimes()
    {
        // Remaining purchases are the cap minus Times, floored at 0. A cap of 3 with Times 1 gives
        // 2.
        int total = (int)EldaRaCore.GetIntance().getGlobalVar("GV_FarmMaxBuffer");
        int buyTimes = 0;
        FarmBuffData data;
        if (m_myBuffData.TryGetValue(m_curBuffType, out data))
        {
            buyTimes = data.Times;
        }
        return Mathf.Max(0, total - buyTimes);
    }

    // 普通种子恢复倒计时
    private void StartCountDown()
    {
        // The old timer is killed first, so at most one regrowth timer runs. This is called on
        // entry and after each seed refresh.
        TimerHelper.KillTimer(m_resumeId);
        if (EldaRaCore.GetIntance().player_.noraml_farm_seed_ < m_maxSeedCount)
        {
            m_farmSysUi.ShowSeedResumeTime(true);
            // Each second the remaining time is shown, then decremented. When it drops below 0,
            // the local normal-seed count rises by one. From 2 this shows 2, 1, 0 and adds a seed
            // on the fourth tick.
            m_resumeId = TimerHelper.SetRepeatTimer(() =>
            {
                m_farmSysUi.RefreshResumeTime(PubMethod.GetRemainTimeFromSeconds(m_lastResumeTime));
                m_lastResumeTime--;
                if (m_lastResumeTime < 0)
                {
                    EldaRaCore.GetIntance().player_.noraml_farm_seed_++;
                    // Reaching the cap hides the label and stops the timer; otherwise a full
                    // interval starts again.
                    if (EldaRaCore.GetIntance().player_.noraml_farm_seed_ >= m_maxSeedCount)
                    {
                        m_farmSysUi.ShowSeedResumeTime(false);
                        TimerHelper.KillTimer(m_resumeId);
                    }
                    else
                    {
                        m_lastResumeTime = m_seedResumeTime;
                    }
                    RefreshSeedCount();
                }
            }, 1f);
        }
        else
        {
            m_farmSysUi.ShowSeedResumeTime(false);
        }
    }

    // 获得当前状态下的玩家数据
    private FarmPlayerData GetCurPlayerData()
    {
        // While visiting, the friend is found by m_curFriendId; otherwise the player's own data is
        // used.
        FarmPlayerData data = null;
        if (m_inFriendFarm)
        {
            data = m_friendDatas.Find(d => { return d.Id == m_curFriendId; });
        }
        else
        {
            data = m_myData;
        }
        return data;
    }


    // 获得当前状态下的土地数据
    private List<FarmLandData> GetCurLandDatas()
    {
        FarmPlayerData data = GetCurPlayerData();
        if (data != null)
        {
            return data.LandDatas;
        }

        return null;
    }

    // 刷新当前场景界面
    private void RefreshCurSceneUi()
    {
        // Each scene branch toggles the farm panel, player name, wish-tree panel and fishing
        // system.
        if (m_farmSysScene.CurScene == FarmSceneType.Default)
        {
            RefreshDefaultUi();

            FishingSys.GetInstance().OnDestroy();
            m_farmSysUi.playerNameShow(true);
            WishTreeSys.getinstance().ShowPanel(false);

            // The fishing hint is suppressed while visiting, because the pond only opens on the
            // player's own farm.
            if (m_inFriendFarm)
                m_farmSysUi.EnterTypeCloseHint(FarmSceneType.Fishing, false); 
            else
                m_farmSysUi.EnterTypeCloseHint(FarmSceneType.Fishing, FishingSys.GetInstance().ChekShowHint());

        }
        else if (m_farmSysScene.CurScene == FarmSceneType.Land)
        {
            FishingSys.GetInstance().OnDestroy();
            RefreshLandUi();
            m_farmSysUi.playerNameShow(false);
            WishTreeSys.getinstance().ShowPanel(false);
        }
        else if (m_farmSysScene.CurScene == FarmSceneType.Fishing)
        {
            // Only the player's own pond can be entered; a friend's pond shows a message instead.
            m_farmSysUi.ShowFarmPanel(false);
            if (!m_inFriendFarm)
            {
                FishingSys.GetInstance().Enter();
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("这是别人家的鱼塘！！！");
            }

            m_farmSysUi.EnterTypeCloseHint(FarmSceneType.Fishing, false);
            m_farmSysUi.playerNameShow(false);
            WishTreeSys.getinstance().ShowPanel(false);
        }
        else if (m_farmSysScene.CurScene == FarmSceneType.WishTree)
        {
            // A non-empty wish-tree status returns early, which also skips the tips-button update
            // at the end.
            string res = WishTreeSys.getinstance().GetWishTreeStatue();
            if (!string.IsNullOrEmpty(res))
            {
                return;
            }
            m_farmSysUi.ShowFarmPanel(false);
            WishTreeSys.getinstance().ShowPanel(true);
            // 0 selects the player's own tree; otherwise the visited friend's id is passed.
            int playerid = m_inFriendFarm ? (int)m_curFriendId : 0;
            WishTreeSys.getinstance().Enter(playerid);
            m_farmSysUi.playerNameShow(false);

            FishingSys.GetInstance().OnDestroy();
            if (m_inFriendFarm)
                m_farmSysUi.EnterTypeCloseHint(FarmSceneType.Fishing, false);
            else
                m_farmSysUi.EnterTypeCloseHint(FarmSceneType.Fishing, FishingSys.GetInstance().ChekShowHint());
        }
        // The tips button appears in every scene except Default.
        m_farmSysUi.ShowTipsBtn(m_farmSysScene.CurScene != FarmSceneType.Default);
    }

    // 摇钱树回调
    private void WishingTreeCallBack(int type, bool show)
    {
        // Type 0 only sets the hint flag. Other types also pick the hint sprite by type.
        if (type == 0)
        {//退出
            m_farmSysUi.EnterTypeCloseHint(FarmSceneType.WishTree, show);
        }
        else
        {
            m_farmSysUi.EnterTypeCloseHint(FarmSceneType.WishTree, show);
            m_farmSysUi.RefreshWishingHintSprite(type);
        }
    }

    // 刷新默认界面
    private void RefreshDefaultUi()
    {
        // The overview hides the land controls and shows crop states without countdowns.
        m_farmSysScene.ResetCamera();
        m_farmSysUi.ShowFarmPanel(true);
        m_farmSysUi.ShowFarmPanelSeedCount(false);
        m_farmSysUi.ShowFarmPanelMyBtn(false);
        m_farmSysUi.ShowFarmPanelFriendBtn(false);
        m_farmSysUi.ShowBuffBtn(false);
        m_farmSysUi.ShowGoHomeBtn(m_inFriendFarm);

        List<FarmLandData> datas = GetCurLandDatas();
        if (datas != null)
        {
            m_farmSysUi.SetCropState(datas);
            m_farmSysUi.ShowRemainTime(false);
        }

        // The crop models are refreshed even when datas is null.
        m_farmSysScene.RefreshCropModel(datas);
    }

    // 刷新土地界面
    private void RefreshLandUi()
    {
        m_farmSysUi.ShowFarmPanel(true);
        m_farmSysUi.ShowFarmPanelSeedCount(!m_inFriendFarm);
        m_farmSysUi.ShowFarmPanelMyBtn(!m_inFriendFarm);
        m_farmSysUi.ShowFarmPanelFriendBtn(m_inFriendFarm);
        
        // m_remainTime is rebuilt with one entry per plot, in the same order as LandDatas, so
        // timer, plot and dialog indices line up.
        if (m_remainTime == null)
        {
            m_remainTime = new List<FarmRemainTimeData>();
        }
        else
        {
            m_remainTime.Clear();
        }

        FarmPlayerData playerData = GetCurPlayerData();
        if (playerData != null)
        {
            m_farmSysScene.RefreshCropModel(playerData.LandDatas);

            m_farmSysUi.SetCropState(playerData.LandDatas);
            m_farmSysUi.SetStealEnable(playerData.GetStealState());
            m_farmSysUi.SetFertilizeEnable(playerData.GetFertilizeState());

            bool countdownState = false;
            for (int i = 0; i < playerData.LandDatas.Count; i++)
            {
                FarmRemainTimeData time = new FarmRemainTimeData();
                FarmLandData.CropState state = playerData.LandDatas[i].GetState();
                if (state == FarmLandData.CropState.Grow)
                {
                    countdownState = true;
                    time.CountDown = true;
                    // Seconds left are EndTime minus now, plus 1. For example, EndTime 1000 at 940
                    // gives 61.
                    time.Second = (int)(playerData.LandDatas[i].EndTime - GameClient.getDateSec()) + 1;
                    time.NextModelTime = playerData.LandDatas[i].GetNextModelTime();
                    time.Data = playerData.LandDatas[i];
                }
                else
                {
                    time.CountDown = false;
                }

                // 缓存倒计时数据
                m_remainTime.Add(time);

                // 设置倒计时显示
                m_farmSysUi.ShowCropRemainTime(i, time.CountDown);
            }

            // 计时器启动
            if (countdownState)
            {
                // The old countdown is killed so only one runs. The lambda keeps the playerData
                // captured here.
                TimerHelper.KillTimer(m_countdownId);
                m_countdownId = TimerHelper.SetRepeatTimer(() =>
                {
                    // stopTimer stays true only if no plot was still counting this tick.
                    bool stopTimer = true;
                    for (int i = 0; i < m_remainTime.Count; i++)
                    {
                        FarmRemainTimeData time = m_remainTime[i];
                        if (time.CountDown)
                        {
                            // When a plot's counter goes below 0, the plot becomes ripe: its
                            // state, model, and the steal and fertilize buttons are refreshed
                            // once.
                            time.Second--;
                            if (time.Second < 0)
                            {
                                time.CountDown = false;
                                m_farmSysUi.ShowCropRemainTime(i, false);
                                m_farmSysUi.SetCropState(i, time.Data);
                                m_farmSysScene.RefreshCropModel(time.Data);
                                m_farmSysUi.SetStealEnable(playerData.GetStealState());
                                m_farmSysUi.SetFertilizeEnable(playerData.GetFertilizeState());
                            }
                            else
                            {
                                // NextModelTime counts down to -1; from then on the crop model is
                                // refreshed on each tick.
                                if (time.NextModelTime >= 0)
                                {
                                    time.NextModelTime--;
                                }
                                else
                                {
                                    m_farmSysScene.RefreshCropModel(time.Data);
                                }

                                stopTimer = false;
                                string remainTime = PubMethod.GetRemainTimeFromSeconds(time.Second);
                                m_farmSysUi.RefreshCropRemainTime(i, remainTime);

                                // Mirrors the time into the plant dialog when it is open for this
                                // plot position.
                                if (m_showPlantDialog && i == m_curLandIndex)
                                {
                                    m_farmSysUi.SetPlantDialogRemainTime(remainTime);
                                }
                            }
                        }
                    }

                    if (stopTimer)
                    {
                        TimerHelper.KillTimer(m_countdownId);
                    }
                }, 1f);
            }
        }

        // Seed counts are refreshed here, but the speed-up and buff buttons and the buff countdown
        // apply only on the player's own farm.
        RefreshSeedCount();
        m_farmSysUi.ShowGrowSpeedup(!m_inFriendFarm);
        m_farmSysUi.ShowBuffBtn(!m_inFriendFarm);

        // buff处理
        if(!m_inFriendFarm)
        {
            BuffTimeCountdown();
        }
    }

    // 获得buff倒计时
    private int GetBuffRemainTime()
    {
        // Seconds left are BeginTime + Times × m_nTime × 60 − now + 1. With 10000, 2 and 30 at
        // 12000, this gives 1601. The result is floored at 0.
        int remainTime = 0;
        FarmBuffData data;
        if (m_myBuffData != null && m_myBuffData.TryGetValue(m_curBuffType, out data))
        {
            GameClient.SFarmBuffer buffer = GameClient.getFarmBufferTable(data.BuffId);
            if (buffer != null)
            {
                remainTime = (int)(data.BeginTime + data.Times * buffer.m_nTime * 60 - GameClient.getDateSec()) + 1;
            }
        }
        return Mathf.Max(remainTime, 0);
    }

    // buff倒计时
    private void BuffTimeCountdown()
    {
        // buff处理
        int time = GetBuffRemainTime();
        // `time` is captured by the lambda and counted down inside it.
        if (time > 0)
        {
            m_farmSysUi.ShowBuffRemainTime(true);
            TimerHelper.KillTimer(m_buffTimeId);
            m_buffTimeId = TimerHelper.SetRepeatTimer(() =>
            {
                // 显示时间
                string strTime = PubMethod.GetRemainTimeFromSeconds(time);
                m_farmSysUi.SetBuffRemainTime(strTime);
                if (m_showBuffDialog)
                {
                    m_farmSysUi.SetBuffDialogTime(strTime);
                }

                // The value is shown and then decremented. After 0 has been shown, the timer stops
                // and the buff entry is removed, which also drops the Times that
                // GetOpenBuffRemainTimes reads.
                time--;
                if (time < 0)
                {
                    // 终止倒计时
                    TimerHelper.KillTimer(m_buffTimeId);
                    m_farmSysUi.ShowBuffRemainTime(false);
                    m_myBuffData.Remove(m_curBuffType);
                }
            }, 1f);
        }
        else
        {
            // An expired or absent buff is removed right away, and an open dialog shows zero.
            m_farmSysUi.ShowBuffRemainTime(false);
            m_myBuffData.Remove(m_curBuffType);
            if (m_showBuffDialog)
            {
                m_farmSysUi.SetBuffDialogTime("00:00:00");
            }
        }
    }

    // 设置玩家名
    private void SetPlayerName()
    {
        // The name is taken from the viewed player, so the visit flags must be set before this is
        // called.
        FarmPlayerData data = GetCurPlayerData();
        if (data != null)
        {
            m_farmSysUi.SetPlayerName(data.Name);
        }
    }

    // 刷新选择对话框
    private void RefreshSelectSeedDialog()
    {
        // A null result from GetFarmSeedDatas leaves the dialog as it was.
        List<FarmSeedData> datas = GetFarmSeedDatas();
        if (datas != null)
        {
            m_farmSysUi.RefreshSelectSeedDialog(datas);
        }
    }

    // 获得土地上All种子数据
    private List<FarmSeedData> GetFarmSeedDatas()
    {
        // Rebuilds the InitSeedData key from type and chosen duration. Type 1 with times [4,8] and
        // index 1 gives 8 × 10 + 1 = 81. It returns null for an unknown type, an out-of-range
        // index, or a missing key.
        List<int> times;
        List<FarmSeedData> datas = null;
        if (m_seedTime.TryGetValue(m_curSeedId, out times) &&
            times.Count > m_curSeedTimeIndex && m_curSeedTimeIndex >= 0)
        {
            int time = times[m_curSeedTimeIndex];
            int key = time * 10 + m_curSeedId;
            m_seedDatas.TryGetValue(key, out datas);
        }
        return datas;
    }

    // 刷新种子数量
    private void RefreshSeedCount()
    {
        // Shows normal and advanced seed counts from the player record, which StartCountDown also
        // updates locally.
        GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            m_farmSysUi.SetSeedCount((int)player.noraml_farm_seed_, (int)player.advance_farm_seed_);
        }
    }

    // 显示许愿树特效
    private void ShowWishTreeFxu()
    {
        // Guarded because m_farmSysScene is null before loading finishes and after ExitSys.
        if (m_farmSysScene != null)
        {
            m_farmSysScene.ShowWishTreeFxu();
        }
    }

    // 显示许愿角色特效
    private void ShowWishingFxu(bool active)
    {
        if (m_farmSysScene != null)
        {
            m_farmSysScene.ShowWishingFxu(active);
        }
    }

    // 显示许愿日志
    private void ShowWishLog(List<string> logs)
    {
        // Empty logs do not open the record dialog.
        if (m_farmSysUi != null)
        {
            if (logs.Count > 0)
            {
                m_farmSysUi.RefreshRecordDialog(logs, FarmSysPredefine.WishingRecordTitle);
            }
        }
    }
    #endregion


    #region 消息处理
    // 处理刷新农场信息命令
    private void HandleRefreshFarmCmd(List<object> para)
    {
        // para[0] is the player id. A negative id only raises the double flag, which
        // handleUseGiftBox uses and clears.
        int playerId = (int)(para[0]);

        // 双倍
        if (playerId < 0)
        {
            m_isDouble = true;
            return;
        }

        bool needRefreshCurScene = false;
        // A null result skips the rebuild but still requests wish-tree info below.
        List<GameClient.FarmDataInfo> infos = EldaRaCore.GetIntance().getFarmInfo(playerId);
        if (infos != null)
        {
            // 自己
            if (playerId == EldaRaCore.GetIntance().getPlayerDBId())
            {
                // 数据存在
                if (m_myData != null)
                {
                    // Own plots are rebuilt in the order the reply gives them.
                    m_myData.LandDatas.Clear();
                    for (int i = 0, cnt = infos.Count; i < cnt; i++)
                    {
						FarmLandData data = new FarmLandData(infos[i], 0);
                        m_myData.LandDatas.Add(data);
                    }

                    // A redraw is needed only when not visiting. Buffs are rebuilt because the
                    // reply may carry new buff entries.
                    needRefreshCurScene = !m_inFriendFarm;
                    // 获得buff处理
                    InitMyBuffData();
                }
            }
            // 好友
            else
            {
                // The matching friend's plots are rebuilt with the player's id, and their buttons
                // and list entry are updated whether or not that friend is being viewed.
                for (int i = 0; i < m_friendDatas.Count; i++)
                {
                    if (m_friendDatas[i].Id == playerId)
                    {
                        m_friendDatas[i].LandDatas.Clear();
                        for (int j = 0, cnt = infos.Count; j < cnt; j++)
                        {
                            FarmLandData data = new FarmLandData(infos[j], (int)m_myData.Id, true);
                            m_friendDatas[i].LandDatas.Add(data);
                        }


                        m_farmSysUi.SetStealEnable(m_friendDatas[i].GetStealState());
                        m_farmSysUi.SetFertilizeEnable(m_friendDatas[i].GetFertilizeState());
                        m_farmSysUi.RefreshFriendInfo(m_friendDatas[i], i);

                        break;
                    }
                }

                // A redraw is needed only when the reply is for the friend being visited.
                needRefreshCurScene = m_inFriendFarm && m_curFriendId == playerId;
            }
        }

        if (needRefreshCurScene)
        {
            // Only the Default and Land scenes show plots, so the fishing and wish-tree scenes are
            // not redrawn.
            if (m_farmSysScene.CurScene == FarmSceneType.Default || 
                m_farmSysScene.CurScene == FarmSceneType.Land)
            {
                RefreshCurSceneUi();
            }           
        }

        {
            // Every refresh also requests wish-tree info, for the visited friend or 0 for the
            // player's own tree.
            WishTreeSys.getinstance().m_isGetData = true;

            long ret_id = m_inFriendFarm ? m_curFriendId : 0;
            EldaRaCore.HandleGMCmd("getWishingTreeInfo " + ret_id);
        }
    }

    // 处理刷新种种子信息命令
    private void HandleRefreshSeedInfoCmd(List<object> para)
    {
        // A seed change refreshes the counts and restarts regrowth, which stops it if the cap is
        // reached.
        RefreshSeedCount();
        StartCountDown();
    }

    // 处理领取奖励
    private void handleUseGiftBox(List<object> para)
    {
        // para[0] is the reward list. The double flag is passed to the reward box and then cleared
        // even if there are no rewards.
        List<GameClient.PlayerReward> rewardList = (List<GameClient.PlayerReward>)para[0];
        if (rewardList != null && rewardList.Count > 0)
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewardList, false, null, "Plan1", m_isDouble);
        }
        m_isDouble = false;
    }

    // 处理摇钱树状态
    private void handleWishingStateCmd(int ret)
    {
        // Only a success code refreshes the friend list red dots and the current tree hint.
        if (ret == (int)ERetCode.RET_SUCCESS)
        {
            m_farmSysUi.RefreshFriendList(m_friendDatas);//刷新好友的摇钱树红点
            if (!m_inFriendFarm)
            {
                WishTreeSys.getinstance().RefreshMyHint(0);
            }
            else
            {
                if (null == GameClient.game_client_.m_homeWishPlayerStateDic)
                {
                    return;
                }

                bool bCanWish = false;
                if (GameClient.game_client_.m_homeWishPlayerStateDic.ContainsKey(m_curFriendId))
                {
                    // The visited friend can be wished on only when their state is UnFinish; a
                    // missing entry counts as no.
                    bCanWish = (GameClient.game_client_.m_homeWishPlayerStateDic[m_curFriendId] == (int)EWishStat.EFWS_UnFinish);
                }

                if (bCanWish)
                {
                    WishingTreeCallBack(1, true);
                }
                else
                {
                    WishingTreeCallBack(0, false);
                }
            }
        }
    }

    //!接收添加好友信息命令
    private void HandleAddFriendInfoCmd()
    {
        //!更新好友信息
        InitFriendData();

        //!刷新好友列表
        m_farmSysUi.RefreshFriendList(m_friendDatas);
    }

    #endregion

    // 作物操作
    private void CropAction()
    {
        // Acts on the plot at m_curLandIndex, using the land action and grow action stored by the
        // last click or dialog.
        List<FarmLandData> datas = GetCurLandDatas();
        if (m_curLandIndex >= 0 && datas != null && datas.Count > m_curLandIndex)
        {
            FarmLandData data = datas[m_curLandIndex];
            if (data != null)
            {
                int id = (int)data.Info.m_ucID;
                if (m_curLandAction == FarmLandData.LandActionType.Seed)
                {
                    if (m_curSelectSeed != null)
                    {
                        // Seed type 0 spends normal seeds and type 1 spends advanced seeds, each
                        // compared with its own stock; any other type does nothing.
                        if (m_curSelectSeed.SeedType == 0)
                        {
                            if (m_curSelectSeed.Cost <= EldaRaCore.GetIntance().player_.noraml_farm_seed_)
                            {
                                EldaRaCore.HandleGMCmd(string.Format("plantFarm {0} {1}", id.ToString(), m_curSelectSeed.SeedId.ToString()));
                                m_farmSysUi.ShowSeedInfoDialog(false);
                                m_farmSysUi.ShowSelectSeedDialog(false);
                                PubMethod.PlaySound(AudioType.FixPlant);
                            }
                            else
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog("普通种子数量不足，请主公等待种子恢复。");
                            }
                        }
                        else if (m_curSelectSeed.SeedType == 1)
                        {
                            if (m_curSelectSeed.Cost <= EldaRaCore.GetIntance().player_.advance_farm_seed_)
                            {
                                EldaRaCore.HandleGMCmd(string.Format("plantFarm {0} {1}", id.ToString(), m_curSelectSeed.SeedId.ToString()));
                                m_farmSysUi.ShowSeedInfoDialog(false);
                                m_farmSysUi.ShowSelectSeedDialog(false);
                                PubMethod.PlaySound(AudioType.FixPlant);
                            }
                            else
                            {
                                // When advanced seeds run short, confirming opens the buy dialog
                                // at a count of 1 and closes the seed dialogs.
                                PublicDialogSys.GetInstance().ShowTextDialog("高级种子数量不足，是否前往购买？", (type, o) =>
                                {
                                    if (type == DialogEventType.RightBtn)
                                    {
                                        m_buySeedCount = 1;
                                        m_farmSysUi.RefreshBuySeedDialog(m_buySeedCount, m_buySeedCount * m_seedPrice);
                                        m_farmSysUi.ShowSeedInfoDialog(false);
                                        m_farmSysUi.ShowSelectSeedDialog(false);
                                    }
                                }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
                            }
                        }
                    }
                }
                else if (m_curLandAction == FarmLandData.LandActionType.Reward)
                {
                    // Harvesting sends the plot id and closes the info dialog; the updated plots
                    // arrive with the next farm refresh.
                    EldaRaCore.HandleGMCmd(string.Format("reapFarm {0}", id.ToString()));
                    m_farmSysUi.ShowSeedInfoDialog(false);
                }
                else if (m_curLandAction == FarmLandData.LandActionType.Grow)
                {
                    if (m_growAction == FarmLandData.CropGrowActionType.Delete)
                    {
                        // Deleting asks for confirmation and then sends the same reapFarm command
                        // as harvesting.
                        PublicDialogSys.GetInstance().ShowTextDialog("铲除后当前作物的所有产出都将消失，是否铲除当前作物？", (type, o) =>
                        {
                            if (type == DialogEventType.RightBtn)
                            {
                                EldaRaCore.HandleGMCmd(string.Format("reapFarm {0}", id.ToString()));
                                m_farmSysUi.ShowPlantDialog(false);
                            }
                        }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
                    }
                    else if (m_growAction == FarmLandData.CropGrowActionType.Speedup)
                    {
                        // The speed-up cost is checked against money on the client; on a shortfall
                        // the diamond-lack window opens and nothing is sent.
                        int cost = data.SpeedupCost;
                        int curMoney = (int)EldaRaCore.GetIntance().player_.money_;
                        if (curMoney >= cost)
                        {
                            m_farmSysUi.ShowSpeedupDialog(false);
                            m_farmSysUi.ShowPlantDialog(false);
                            EldaRaCore.HandleGMCmd(string.Format("plantspeekup {0}", id.ToString()));
                        }
                        else
                        {
                            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
                        }
                    }
                }
            }
        }
    }
}
