/*
 * Drives the stage-ladder screen. It flattens the story stages of two scene types into one indexed
 * list, works out the current step and the selection from each stage's level state, and keeps a 3D
 * scene manager and several UI panels in step with that list. Panels call back through the
 * IHeroLegendSysCallback members, which send text commands through EldaRaCore.HandleGMCmd. Server
 * replies return through the handlers registered in RegisterHandler; these reload the list and
 * redraw whichever panels are active. EnterSys must run first, because it builds the list, the
 * main UI and the scene; ExitSys destroys them and nulls the list.
 */
using UnityEngine;
using static GameClient;
using Proto;
using System.Collections.Generic;
using System;
using Hero_Soul;

public class HeroLegendSys : SubSysBase, IHeroLegendSysCallback
{
    /// <summary>
    /// Scene and panel references, all destroyed and nulled in ExitSys. m_sysUi and m_sceneMgr are
    /// built in EnterSys, while each box and reward panel is created the first time it is shown.
    /// </summary>
    private HeroLegendSceneMgr m_sceneMgr = null;
    private HeroLegendSysUI m_sysUi = null;
    private HeroLegendAllBoxUI m_allBoxUi = null;
    private HeroLegendSingleBoxUI m_singleBoxUi = null;
    private HeroLegendLevelRewardUI m_levelRewardUi = null;
    private HeroLegendBoxRewardUI m_boxRewardUi = null;

    //武将列传全部数据
    private List<SGeneralStoryData> m_storyDataList = null;
    //当前进行到第几关
    private int m_curStep = 0;
    //当前选中关
    private int m_selectedIndex = 0;
    //扫荡开始关
    private int m_mopUpStartStep = -1;
    //扫荡接受通知， 如果客户端走完扫荡流程，防止服务器后续发送开启宝箱指令且奖励发送的慢，导致客户端再直接弹奖励提示界面，导致数据不一致问题
    private bool m_ignoreOpenChestCmd = false;
    /// <summary>
    /// Index of the next enemy whose cleared state EnableEnemyPlayer checks; -1 means unset. Only
    /// the constructor sets -1 and ExitSys does not reset it, so the value survives leaving and
    /// re-entering on the same instance. m_lastMaxPass below is the passed-layer count captured at
    /// the end of EnterSys, the baseline for MaxPassUp and OnMopUp.
    /// </summary>
    private int m_curChekcKilledIndex = -1;
    //是否有新的关卡开启
    private int m_lastMaxPass = 0;
    /// <summary>
    /// Registers under ESubSys.HeroFieldSys; the same id is passed to the guide check once the
    /// scene level has loaded.
    /// </summary>
    public HeroLegendSys()
        : base(ESubSys.HeroFieldSys)
    {
        m_curChekcKilledIndex = -1;
    }

    /// <summary>
    /// Back button: leaves the access check that EnterSys entered for the same limit type, then
    /// returns to the previous system.
    /// </summary>
    void IHeroLegendSysCallback.OnSysBack()
    {
        EldaRaCore.LeaveCheckSys(ELimitSystemType.JSB_HISTORY);
        PubMethod.NormalBackToLastSysCall();
    }
    void IHeroLegendSysCallback.OnShowAllBox()
    {
        // Creates the all-box panel on first use, then fills it with the whole list, the diamond
        // count, the 1/5/10-open cost labels for the all-box request (index -1) and whether any
        // box can be opened now.
        if (m_allBoxUi == null)
        {
            m_allBoxUi = new HeroLegendAllBoxUI(this);
        }
        m_allBoxUi.Enable(true);
        m_allBoxUi.SetData(m_storyDataList, (int)PubMethod.GetHadMoneyByType(ECostType.ECT_YUANBAO), GetBottomBtnsCost(-1), GetAllBoxState(m_storyDataList) == HeroLegendBoxUI.BoxState.Open);
    }
    void IHeroLegendSysCallback.OnFlaunt()
    {
        // The passed-layer count is 1-based, so the last passed stage sits at index passCount - 1;
        // with nothing passed the index is -1, the lookup returns null and no share dialog
        // appears.
        int passCount = game_client_.getGeneralStoryPassedLayerCount();
        SGeneralStoryData data = GetSGeneralStoryByIndex(passCount - 1);
        if (data != null)
        {
            ShareDialogForHeroLegendData dataBase = new ShareDialogForHeroLegendData(data, passCount);
            ShareWithFormationDialog.GetInstance().Show(dataBase);
        }
    }
    void IHeroLegendSysCallback.OnShowSigleBox(int index)
    {
        SGeneralStoryData data = GetSGeneralStoryByIndex(index);
        if (data != null)
        {
            // Only a cleared stage (state 2) opens its single-box panel; for any other state a tip
            // names the stage and its 1-based number, e.g. index 4 shows as stage 5.
            if (data.level_state_ == 2)
            {
                if (m_singleBoxUi == null)
                {
                    m_singleBoxUi = new HeroLegendSingleBoxUI(this);
                }
                m_singleBoxUi.Enable(true);
                m_singleBoxUi.SetData(data, (int)PubMethod.GetHadMoneyByType(ECostType.ECT_YUANBAO), index, GetBottomBtnsCost(index), GetBoxState(data) == HeroLegendBoxUI.BoxState.Open);
                List<PlayerReward> rewardList = null;
                // rewardList starts null and is filled by reference with this field's display
                // rewards before being handed to the panel.
                game_client_.getDisplayRewards(data.field_id_, ref rewardList);
                m_singleBoxUi.SetRewardList(rewardList);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("需要通关第{1}关{0}才可开启当前宝箱",data.level_name_,index+1));
            }
        }
    }

    void IHeroLegendSysCallback.OnSelectEnemy(int index)
    {
        // Does nothing for an empty list, a negative index or a cleared stage (state 2). The
        // selection and its reward panel change only while the main UI exists, while the scene
        // highlight is set on its own.
        if (m_storyDataList.Count > 0)
        {
            if (index >= 0)
            {
                SGeneralStoryData data = GetSGeneralStoryByIndex(index);
                if (data != null)
                {
                    if (data.level_state_ != 2)
                    {
                        if (m_sysUi != null)
                        {
                            m_selectedIndex = index;
                            RefreshSelect(m_selectedIndex);
                            m_sysUi.SetSelectFx(index);
                        }
                        if (m_sceneMgr != null)
                        {
                            m_sceneMgr.SetSelectFx(index);
                        }
                    }
                }
            }
        }
    }

    void IHeroLegendSysCallback.OnMopUp()
    {
        // Mop-up is offered while m_curStep has not passed the passed-layer count captured on
        // entry; e.g. with 5 layers passed, m_curStep 5 sends the command and m_curStep 6 shows
        // the tip instead.
        if (m_curStep <= m_lastMaxPass)
        {
            EldaRaCore.HandleGMCmd("generalMopUp");
            // Set after sending so that chest-open replies arriving during the mop-up are dropped
            // by handleGeneralStoryOpenChestCmd; OnLevelRewardNext and HandleMopGenerlStoryNotify
            // clear it again.
            m_ignoreOpenChestCmd = true;
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("当前没有可扫荡的关卡");
        }
    }
    void IHeroLegendSysCallback.OnChallenge()
    {
        SGeneralStoryData data = GetSGeneralStoryByIndex(m_selectedIndex);
        if (data != null)
        {
            // Three outcomes. A locked stage (state 0) shows its unlock description. A stage whose
            // finish count has reached a non-negative play limit shows a limit tip, with a special
            // message for the last stage in the list. Anything else enters the battle. A negative
            // play_count_ never reaches the limit branch.
            if (data.level_state_ == 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(data.accept_desc_);
            }
            else if (data.play_count_ >= 0 && data.finish_count_ >= data.play_count_)
            {
                if (m_selectedIndex == m_storyDataList.Count - 1)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("恭喜主公以绝对实力碾压武将列传所有关卡，成为最强霸主！");
                      
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("当前关卡通关次数已达上限，请选择下一关卡继续挑战！");
                }
            }
            else
            {
                SSceneData sceneData = game_client_.getSceneData(data.scene_id_);
                SFightFieldData fieldData = game_client_.getFieldData(data.field_id_);
                // Both the scene and the field definitions must resolve; otherwise nothing happens
                // apart from the guide step below.
                if (sceneData != null && fieldData != null)
                {
                    EldaRaCore.EnterScene(sceneData.sceneName_);
                    // The battle starts by loading the scene and then posting a ChangeSys event
                    // that carries the prepare parameters, including the stage description and the
                    // callback-on-exit entry type.
                    PrepareSysPara para = new PrepareSysPara(true, sceneData, fieldData, data.s_desc_, -1, 1, FieldEnterType.FET_CALLBACK_ON_EXIT_FIELD);
                    GameEvent gameEvent = new GameEvent();
                    gameEvent.EvtType = EventMainType.ChangeSys;
                    gameEvent.Para = para;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
                }
            }
        }
        // Runs for every outcome, including when no stage is selected.
        GuideSys.GetInstance().ExcuteNextGuide();

    }
    //开启宝箱
    void IHeroLegendSysCallback.OnOpenBox(int times,int index)
    {
        // An index of -1 means all boxes and resolves to scene name "0" and field 0. The cost is
        // asked for the same scene, field and times and is sent along in the command.
        string name = string.Empty;
        int fieldId = 0;
        GetOpenChestCostSceneNameFieldId(index, out name, out fieldId);
        int cost = game_client_.getGeneralStoryOpenChestCost(name, fieldId, times);
        // When the player record is present and the cost exceeds the player's money, the
        // diamond-shortage window opens and no command is sent.
        if (game_client_.player_ != null)
            if (cost > game_client_.player_.money_)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                return;
            }

        EldaRaCore.HandleGMCmd(string.Format("general_story_open_chest {0} {1} {2} {3}", name, fieldId, times,cost));
    }
    void IHeroLegendSysCallback.OnAddDiamond()
    {
        // A non-empty result from the recharge open check is shown as a flash tip; with an empty
        // result nothing more is done here.
        string popStr = PubMethod.ChangeSysCheckOpen(ELimitSystemType.JSB_RECHARGE, null, null);
        if (!string.IsNullOrEmpty(popStr))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(popStr);
        }
    }
    void IHeroLegendSysCallback.OnAllBoxBack()
    {
        if (m_allBoxUi != null)
        {
            m_allBoxUi.Enable(false);
        }
    }
    void IHeroLegendSysCallback.OnSigleBoxBack()
    {
        if (m_singleBoxUi != null)
        {
            m_singleBoxUi.Enable(false);
        }
    }
    void IHeroLegendSysCallback.OnBoxRewardNext()
    {
        if (m_boxRewardUi != null)
        {
            m_boxRewardUi.Enable(false);
        }
    }
    void IHeroLegendSysCallback.OnLevelRewardNext()
    {
        if (m_levelRewardUi != null)
        {
            m_levelRewardUi.Enable(false);
        }
        //扫荡忽略开启宝箱事件置否
        m_ignoreOpenChestCmd = false;
        // After the mop-up reward panel closes, the box reward panel follows only if at least one
        // box can be opened. Its text reuses GetMopUpCount, which still sees the start step
        // recorded by HandleMopUpNodeEndCmd.
        if (GetAllBoxState(m_storyDataList) == HeroLegendBoxUI.BoxState.Open)
        {
            if (m_boxRewardUi == null)
            {
                m_boxRewardUi = new HeroLegendBoxRewardUI(this);
            }
            m_boxRewardUi.Enable(true);
            string storyStr = string.Format("[85d8ff]您一路过关斩将，闯过[ffe957] {0} [-]关，获得战利品如下：", GetMopUpCount());
            m_boxRewardUi.SetData(m_storyDataList, (int)PubMethod.GetHadMoneyByType(ECostType.ECT_YUANBAO), storyStr, 0, m_curStep - 2, GetBottomBtnsCost(-1), GetAllBoxState(m_storyDataList) == HeroLegendBoxUI.BoxState.Open);
        }
    }
    void IHeroLegendSysCallback.OnBackToCurStep(bool isTop)
    {
        if (m_sceneMgr != null)
        {
            // Moves the camera back to the last unlocked stage (index m_curStep - 1), the same
            // enemy whose visibility MoveYCall checks.
            m_sceneMgr.SetCameraPos(m_curStep - 1, false);
        }
    }
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Maps server message names to handlers and casts the m_paraList entries to the types each
        // handler expects. The assignment replaces the dictionary left by the base call, so every
        // message this system handles must be listed here.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleMopUpNodeEndCmd",(FromServerData serverData)=>
                HandleMopUpNodeEndCmd(serverData.m_paraList[0] as MopUpReward)
            },
            {"HandleMopGenerlStoryNotify",(FromServerData serverData)=>
                HandleMopGenerlStoryNotify((int)serverData.m_paraList[0])
            },
            {"handleGeneralStoryOpenChestCmd",(FromServerData serverData)=>
                handleGeneralStoryOpenChestCmd(serverData)
            },
            {"HandleMoneyChangeCmd",(FromServerData serverData)=>
                HandleMoneyChangeCmd()
            },
            {"HandleResetGeneralState",(FromServerData serverData)=>
                HandleResetGeneralState()
            },
        };
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        // RefreshSelect reads this flag when deciding whether to show the ten-times revenue
        // marker.
        EldaRaCore.GetIntance().GetDataMgr().GerneralStory = true;
        base.EnterSys(time, changeSysPara);
        // A fresh list is created on each entry because ExitSys nulls it; the step, killed index
        // and selection below all depend on it being filled first.
        m_storyDataList = new List<SGeneralStoryData>();
        RefreshStoryData();
        // E.g. states [2,2,1,0] give step 3, so the selection starts at index 2.
        m_curStep = CalculateCurStep();
        // Only the first entry seeds the killed-check index; later entries keep the value that
        // EnableEnemyPlayer has advanced.
        if (m_curChekcKilledIndex == -1)
        {
            m_curChekcKilledIndex = m_curStep - 1;
        }
        m_selectedIndex = m_curStep - 1;//当前索引
        m_mopUpStartStep = -1;
        m_ignoreOpenChestCmd = false;

        // The main UI is built before the scene loads because the scene callbacks below return
        // early while m_sysUi is null.
        m_sysUi = new HeroLegendSysUI(this, m_storyDataList.Count);
        InitSysUi();
        m_sceneMgr = new HeroLegendSceneMgr();
        // Callbacks are wired before LoadScene so that notifications raised during or after
        // loading reach this system.
        m_sceneMgr.OnMoveYCall = MoveYCall;
        m_sceneMgr.OnLevelLoadedCall = LevelLoadedCall;
        m_sceneMgr.OnGenerateEnemyPlayerOk = GenerateEnemyPlayerOk;
        m_sceneMgr.OnEnableEnemyPlayer = EnableEnemyPlayer;
        m_sceneMgr.LoadScene();
        //隐藏公用界面
        PubMethod.SetCommonSysActive(false);
        EldaRaCore.EnterCheckSys(ELimitSystemType.JSB_HISTORY);

        m_lastMaxPass = game_client_.getGeneralStoryPassedLayerCount();
    }
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        // Forwards the frame time to the scene manager while it exists.
        if (m_sceneMgr != null)
        {
            m_sceneMgr.Update(time);
        }
    }
    public override void ExitSys()
    {
        // Destroys every panel and the scene, then clears and nulls the list before the base exit
        // runs.
        if (m_boxRewardUi != null)
        {
            m_boxRewardUi.Destroy();
            m_boxRewardUi = null;
        }
        if (m_levelRewardUi != null)
        {
            m_levelRewardUi.Destroy();
            m_levelRewardUi = null;
        }
        if (m_singleBoxUi != null)
        {
            m_singleBoxUi.Destroy();
            m_singleBoxUi = null;
        }
        if (m_allBoxUi != null)
        {
            m_allBoxUi.Destroy();
            m_allBoxUi = null;
        }
        if (m_sysUi != null)
        {
            m_sysUi.Destroy();
            m_sysUi = null;
        }
        if (m_sceneMgr != null)
        {
            m_sceneMgr.Destroy();
            m_sceneMgr = null;
        }
        if (m_storyDataList != null)
        {
            m_storyDataList.Clear();
            m_storyDataList = null;
        }
        base.ExitSys();
    }
    //是否有新的关卡开启
    public bool MaxPassUp()
    {
        // True once the passed-layer count has grown beyond the value captured on entry, e.g. 7
        // now against 5 on entry.
        return game_client_.getGeneralStoryPassedLayerCount() > m_lastMaxPass;
    }

    #region [Public]推荐指数内的武将列传显示红色感叹号
    public static bool ChekShowRedTips()
    {
        // True when any stage of either scene type has a free box or can be mopped up; the EXPLOIT
        // scan runs only when the HOT scan finds nothing.
        return ChekShowRedTips(ESceneType.SCENE_HOT, data=>
        {
            return CheckBoxIsFree(data) || CheckCanMopUp(data);
        })
        ||
        ChekShowRedTips(ESceneType.SCENE_EXPLOIT, data =>
        {
            return CheckBoxIsFree(data) || CheckCanMopUp(data);
        });
    }
    public static bool ChekShowRedTips(ESceneType sceneType,Func<SGeneralStoryData,bool> checkFunc)
    {
        // Walks each story of the scene type, fetches its stages by position i, and stops at the
        // first stage the predicate accepts; a null story array or stage list counts as no match.
        bool showRedTipsFlag = false;
        SGeneralStory[] storys = game_client_.getGeneralStoryList(sceneType);
        if (storys != null)
        {
            for (int i = 0; i < storys.Length; i++)
            {
                SGeneralStoryData[] fieldList = game_client_.getGStoryFieldList(i, sceneType);
                if (fieldList != null)
                {
                    for (int j = 0; j < fieldList.Length; j++)
                    {
                        if (checkFunc.Invoke(fieldList[j]))
                        {
                            showRedTipsFlag = true;
                            break;
                        }
                    }
                }
                if (showRedTipsFlag)
                {
                    break;
                }
            }
        }
        return showRedTipsFlag;
    }
    //宝箱是否免费
    public static bool CheckBoxIsFree(SGeneralStoryData data)
    {
        // A negative chest_open_times_ is what marks an open as free here, matching the free label
        // in GetTimesStr; null data is never free.
        bool isFreeFlag = false;
        if ((data != null)
            //宝箱存在
            && (data.chest_flag_ == 1)
            //关卡已通关(开启状态)
            && (data.level_state_ == 2)
            //还有开启次数
            && (data.chest_open_times_ < 0))
        {
            isFreeFlag = true;
        }
        return isFreeFlag;
    }
    //是否可扫荡
    public static bool CheckCanMopUp(SGeneralStoryData data)
    {
        // Mop-up needs a stage in state 1 whose fight field the client already records as passed;
        // null data gives false.
        bool canMopUpFlag = false;
        if ((data != null)
            && (data.level_state_ == 1)
            && (game_client_.fightFieldPassed(data.field_id_)))
        {
            canMopUpFlag = true;
        }
        return canMopUpFlag;
    }
    #endregion
    //根据场景类型和关卡id返回武将列转数据
    public static SGeneralStoryData GetSGeneralStoryData(ESceneType sceneType, int fieldId)
    {
        // Linear search over every story of the scene type for the first stage with this field id;
        // returns null when none matches or the story list is missing.
        SGeneralStoryData data = null;
        SGeneralStory[] storys = game_client_.getGeneralStoryList(sceneType);
        if (storys != null)
        {
            for (int i = 0; i < storys.Length; i++)
            {
                SGeneralStoryData[] fieldList = game_client_.getGStoryFieldList(i, sceneType);
                if (fieldList != null)
                {
                    for (int j = 0; j < fieldList.Length; j++)
                    {
                        if (fieldList[j] != null &&
                            fieldList[j].field_id_ == fieldId)
                        {
                            data = fieldList[j];
                            break;
                        }
                    }
                }
                if (data != null)
                {
                    break;
                }
            }
        }
        return data;
    }

    //获取宝箱开启次数
    public static string GetTimesStr(SGeneralStoryData data)
    {
        // data must not be null. An uncleared stage gives the locked label, a cleared one with a
        // negative open count gives the free label, and the rest give opened/max, e.g. 2/5.
        string timesStr = string.Empty;
        if (data.level_state_ != 2)
        {
            timesStr = "[82a0b4]未开启";
        }
        else if (data.level_state_ == 2 && data.chest_open_times_ < 0)
        {
            timesStr = "[5aff7d]免费";
        }
        else
        {
            timesStr = string.Format("{0}/{1}", data.chest_open_times_, data.chest_open_max_);
        }
        return timesStr;
    }


    //宝箱状态：0 可开启 1 未开启 2 已开启
    public static HeroLegendBoxUI.BoxState GetBoxState(SGeneralStoryData data)
    {
        // Close unless a box exists. A used-up box (times at or over max) is Empty even when its
        // stage isn't cleared, and an unexhausted box becomes Open only on a cleared stage; e.g.
        // times -1 against max 3 on a cleared stage gives Open.
        HeroLegendBoxUI.BoxState state = HeroLegendBoxUI.BoxState.Close;
        if (data != null)
        {
            if (data.chest_flag_ == 1)  //宝箱存在
            {
                if (data.chest_open_times_ >= data.chest_open_max_)//开启次数达到最大
                {
                    state = HeroLegendBoxUI.BoxState.Empty;
                }
                else if (data.level_state_ == 2)//所在关卡已通关
                {
                    state = HeroLegendBoxUI.BoxState.Open;
                }
            }
        }
        return state;
    }
    //宝箱状态：0 可开启 1 未开启 2 已开启
    private HeroLegendBoxUI.BoxState GetAllBoxState(List<SGeneralStoryData> storyDatas)
    {
        // Open if any box is Open, Empty only when every box is Empty, otherwise Close; e.g.
        // [Empty, Close] gives Close and [Empty, Open] gives Open. An empty list leaves
        // allBoxEmpty true and gives Empty.
        HeroLegendBoxUI.BoxState state = HeroLegendBoxUI.BoxState.Close;
        bool allBoxEmpty = true;
        for (int i = 0; i < storyDatas.Count; i++)
        {
            HeroLegendBoxUI.BoxState nodeState = GetBoxState(storyDatas[i]);
            if (nodeState == HeroLegendBoxUI.BoxState.Open)
            {
                state = HeroLegendBoxUI.BoxState.Open;
            }
            if (nodeState != HeroLegendBoxUI.BoxState.Empty)
            {
                allBoxEmpty = false;
            }
        }
        state = allBoxEmpty ? HeroLegendBoxUI.BoxState.Empty : state;
        return state;
    }
    /// <summary>
    /// Called as the scene camera moves. It re-anchors the player's info and each enemy's info
    /// panel to their new positions, then passes the current stage enemy's visibility to the
    /// back-to-current button.
    /// </summary>
    private void MoveYCall(float addY)
    {
        if (m_sysUi != null && m_sceneMgr != null)
        {
            m_sysUi.SetMyselfInfoPos(m_sceneMgr.GetMyselfPos());
            for (int i = 0; i < m_storyDataList.Count; i++)
            {
                m_sysUi.SetEnemyInfoPos(m_sceneMgr.GetEnemyPos(i), i);
            }
            m_sysUi.ShowBackToCurStepBtn(m_sceneMgr.ChekcEnemyIsVisible(m_curStep - 1));
        }
    }
    private void LevelLoadedCall()
    {
        if (m_sysUi != null && m_sceneMgr != null)
        {
            // Enemies are generated only after the level finishes loading, using the full list and
            // the current selection, and the guide check runs afterwards.
            m_sceneMgr.GenerateEnemy(m_storyDataList, m_selectedIndex);
            //主界面加载后，检测是否有武将列传小手
            GuideSys.GetInstance().CheckGuide(ESubSys.HeroFieldSys);
        }
    }
    private void GenerateEnemyPlayerOk(int index)
    {
    }
    private void EnableEnemyPlayer(int index)
    {
        // Runs for each enemy as the scene enables it. It builds or updates that enemy's info
        // panel, positions it and sets its visibility, then applies the current-step, killed and
        // selection markers for this index.
        if (m_sysUi != null && m_sceneMgr != null)
        {
            m_sysUi.GenerateOrSetEnemyInfo(GetSGeneralStoryByIndex(index), index);
            m_sysUi.SetEnemyInfoPos(m_sceneMgr.GetEnemyPos(index), index);
            m_sysUi.SetEnemyInfoEnable(m_sceneMgr.EnemyNeedShow(index), index);
            if (index == m_curStep - 1)
            {
                m_sysUi.SetEnemyCurStep(m_curStep - 1);
            }
            // Killed markers are checked one index at a time; when the checked stage is cleared
            // the index advances. E.g. with stage 2 cleared, enabling enemy 2 marks it as killed
            // and moves the check on to 3.
            if (index == m_curChekcKilledIndex)
            {
                SGeneralStoryData data = GetSGeneralStoryByIndex(m_curChekcKilledIndex);
                bool isKillBoss = (data != null && data.level_state_ == 2);
                m_sysUi.SetEnemyCurKilledShow(m_curChekcKilledIndex, isKillBoss);
                if (isKillBoss)
                {
                    m_curChekcKilledIndex++;
                }
            }
            //加载模型时选中
            if (index == m_selectedIndex)
            {
                m_sysUi.SetSelectFx(index);
            }
        }
    }
    private void InitSysUi()
    {
        // Re-applies everything derived from the list: selection rewards, progress as m_curStep
        // out of the stage count, player info, overall box state, and the two red dots, each
        // scanning both scene types with one predicate.
        RefreshSelect(m_selectedIndex);
        m_sysUi.SetDegree(m_curStep, m_storyDataList.Count);
        m_sysUi.SetMyselfInfo(GetMyselfInfoData());
        m_sysUi.SetBoxState(GetAllBoxState(m_storyDataList));
        m_sysUi.ShowMopUpRedTips(ChekShowRedTips(ESceneType.SCENE_HOT, CheckCanMopUp)
            || ChekShowRedTips(ESceneType.SCENE_EXPLOIT,CheckCanMopUp));
        m_sysUi.ShowBoxRedTips(ChekShowRedTips(ESceneType.SCENE_HOT, CheckBoxIsFree)
            || ChekShowRedTips(ESceneType.SCENE_EXPLOIT, CheckBoxIsFree));
    }
    private void RefreshSelect(int index)
    {
        // An out-of-range index, such as -1 when no stage is unlocked, returns null and leaves the
        // reward panel unchanged.
        SGeneralStoryData data = GetSGeneralStoryByIndex(index);
        if (data != null)
        {
            List<PlayerReward> dataList = null;
            game_client_.getGeneralReward(data.field_id_, ref dataList);
            {
                int doubleRevenueSysType = DoubleRevenueSys.GetInstance().sysType;
                // The ten-times marker shows when the double-revenue system points at this
                // screen's limit type or the data-manager flag set in EnterSys is on.
                bool ShowTenTimesRevenue = false;
                //是否通关活动武将列传翻倍的VIP特权
                if (doubleRevenueSysType == (int)ELimitSystemType.JSB_HISTORY ||
                     EldaRaCore.GetIntance().GetDataMgr().GerneralStory)
                {
                    ShowTenTimesRevenue = true;
                }
                m_sysUi.SetRewardList(dataList, ShowTenTimesRevenue);
            }
            // The receive state follows whether the client records this stage's field as passed.
            m_sysUi.SetReceive(game_client_.fightFieldPassed(data.field_id_));
        }
    }

    /// <summary>
    ///   调用这个方法之前要先清掉对应类型武将列传列表
    /// </summary>
    /// <param name="sceneType"></param>
    private void AddStoryData(ESceneType sceneType)
    {
        // Appends in story order and then stage order, skipping null stories and null stages, so
        // list indexes are positions in this flattened order and not field ids.
        SGeneralStory[] storys = game_client_.getGeneralStoryList(sceneType);
		if (storys != null)
        {
            for (int i = 0; i < storys.Length; i++)
            {
                if (storys[i] != null)
                {
                    SGeneralStoryData[] fieldList = game_client_.getGStoryFieldList(i, sceneType);
                    if (fieldList != null)
                    {
                        for (int j = 0; j < fieldList.Length; j++)
                        {
                            if (fieldList[j] != null)
                            {
                                m_storyDataList.Add(fieldList[j]);
                            }
                        }
                    }
                }
            }
        }
    }
    private void RefreshStoryData()
    {
        // HOT stages always come before EXPLOIT stages; CalculateCurStep and every index-based
        // lookup rely on this order.
        m_storyDataList.Clear();
        AddStoryData(ESceneType.SCENE_HOT);
        AddStoryData(ESceneType.SCENE_EXPLOIT);
    }

    //根据数据计算当前进行到第几关
    private int CalculateCurStep()
    {
        // Counts the leading stages that are not locked (state 0) and stops at the first locked
        // one; e.g. states [2,1,0,1] give 2, since nothing after the first lock counts. An empty
        // list gives 0.
        int step = 0;
        for (int i = 0; i < m_storyDataList.Count; i++)
        {
            //未开启结束循环
            if (m_storyDataList[i].level_state_ == 0)
            {
                break;
            }
            else
            {
                step++;
            }
        }
        return step;
    }

    private SGeneralStoryData GetSGeneralStoryByIndex(int index)
    {
        SGeneralStoryData data = null;
        // Bounds-checked: a negative or too-large index, such as m_curStep - 1 when m_curStep is
        // 0, gives null instead of throwing.
        if (index >= 0 && index < m_storyDataList.Count)
        {
            data = m_storyDataList[index];
        }
        return data;
    }
    private SGeneralStoryData GetSGeneralStoryByFieldId(int fieldId, out int index)
    {
        // Returns the first stage with this field id together with its index, or null with index
        // -1.
        SGeneralStoryData data = null;
        index = -1;
        for (int i = 0; i < m_storyDataList.Count; i++)
        {
            if (m_storyDataList[i].field_id_ == fieldId)
            {
                index = i;
                data = m_storyDataList[i];
                break;
            }
        }
        return data;
    }

    private HeroLegendMyselfInfoData GetMyselfInfoData()
    {
        // Builds the player info block: the name when the player exists, the current fight value,
        // and best-record text only when at least one layer is passed.
        HeroLegendMyselfInfoData heroInfoData = new HeroLegendMyselfInfoData();
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            heroInfoData.name = player.playerName_;
        }

        heroInfoData.fightNum = PubMethod.GetBattleFightValue();
        int theBestScoreLayer = game_client_.getGeneralStoryPassedLayerCount();
        heroInfoData.theBestScore = theBestScoreLayer > 0 ? string.Format("最佳通关记录:[ffe957]第{0}关", theBestScoreLayer) : string.Empty;
        heroInfoData.showFlauntBtn = theBestScoreLayer > 0;
        heroInfoData.showFlauntBtn = false;//应策划要求暂时隐藏分享按钮
        return heroInfoData;
    }

    private List<PlayerReward> GetMopUpReward(MopUpReward fieldRewardList)
    {
        // Merges both reward sets of last_exp_reward_ and of each entry in other_reward_ into one
        // list through MergePlayerReward; a null argument gives an empty list.
        List<PlayerReward> resultList = new List<PlayerReward>();
        if (fieldRewardList != null)
        {
            if (fieldRewardList.last_exp_reward_ != null)
            {
                PubMethod.MergePlayerReward(fieldRewardList.last_exp_reward_.other_reward_, resultList);
                PubMethod.MergePlayerReward(fieldRewardList.last_exp_reward_.ex_other_rewards_, resultList);
            }
            if (fieldRewardList.other_reward_ != null)
            {
                for (int i = 0; i < fieldRewardList.other_reward_.Count; i++)
                {
                    PubMethod.MergePlayerReward(fieldRewardList.other_reward_[i].other_reward_, resultList);
                    PubMethod.MergePlayerReward(fieldRewardList.other_reward_[i].ex_other_rewards_, resultList);
                }
            }
        }
        return resultList;
    }
    //返回底部各个按钮描述
    private List<string> GetBottomBtnsCost(int index)
    {
        // Builds one label each for opening 1, 5 and 10 times, in that order. A cost of zero or
        // less gives the free label; otherwise the cost gets one color tag when affordable and
        // another when not, e.g. 30 diamonds against costs 0, 25 and 50 gives free, affordable 25
        // and unaffordable 50.
        int[] num = { 1, 5, 10 };
        List<string> costStrList = new List<string>();
        string tempStr = string.Empty;
        int hadMoney = (int)PubMethod.GetHadMoneyByType(ECostType.ECT_YUANBAO);
        int cost = 0;
        string sceneName = string.Empty;
        int fieldId = 0;
        GetOpenChestCostSceneNameFieldId(index, out sceneName, out fieldId);
        for (int i = 0; i < num.Length; i++)
        {
            cost = game_client_.getGeneralStoryOpenChestCost(sceneName, fieldId, num[i]);
            if (cost <= 0)
            {
                //可直接领取(免费)
                tempStr = "[5aff7d]免费";
            }
            else
            {
                tempStr = hadMoney >= cost ? "[ffdc5a]" : "[ff3a68]";
                tempStr += cost;
            }
            costStrList.Add(tempStr);
        }
        return costStrList;
    }
    private void GetOpenChestCostSceneNameFieldId(int index, out string sceneName, out int fieldId)
    {
        sceneName = string.Empty;
        fieldId = 0;
        // An index below 0 selects the all-box request (scene name "0", field 0). Otherwise the
        // result is the stage's field id and its scene name; an out-of-range index leaves an empty
        // name with field 0, and a missing scene leaves the name empty.
        if (index < 0)
        {
            fieldId = 0;
            sceneName = "0";
        }
        else
        {
            SGeneralStoryData data = GetSGeneralStoryByIndex(index);
            if (data != null)
            {
                fieldId = data.field_id_;
                SSceneData sceneData = game_client_.getSceneData(data.scene_id_);
                if (sceneData != null)
                {
                    sceneName = sceneData.sceneName_;
                }
            }
        }
    }
    private int GetMopUpCount()
    {
        int mopUpCount = 0;
        // Stages covered by the mop-up: the step after it minus the step recorded before it, plus
        // one when the selected (last unlocked) stage is already cleared; e.g. 3 before and 6
        // after, with stage 6 cleared, gives 4.
        mopUpCount = m_curStep - m_mopUpStartStep;
        SGeneralStoryData data = GetSGeneralStoryByIndex(m_selectedIndex);
        if (data != null)
        {
            if (data.level_state_ == 2)//选中已经开启则计入扫荡列表
            {
                mopUpCount++;
            }
        }
        return mopUpCount;
    }

    #region 消息
    /// <summary>
    /// 结束扫荡始关卡
    /// </summary>
    /// <param name="fieldRewardList">奖励列表</param>
    private void HandleMopUpNodeEndCmd(MopUpReward fieldRewardList)
    {
        // Shows the mop-up reward panel, creating it on first use, with the merged rewards, the
        // stage-count text, and a box tab when any box can now be opened.
        if (m_levelRewardUi == null)
        {
            m_levelRewardUi = new HeroLegendLevelRewardUI(this);
        }
        m_levelRewardUi.Enable(true);
        // Order matters here: the old m_curStep must be saved before the list is reloaded and the
        // step recomputed, or GetMopUpCount would measure nothing. The killed check and the
        // selection are then reset to the new last unlocked stage.
        m_mopUpStartStep = m_curStep;//记录结束时扫荡进行到第几关
        RefreshStoryData();
        m_curStep = CalculateCurStep();
        m_curChekcKilledIndex = (m_curStep - 1);
        m_selectedIndex = m_curStep - 1;
        string storyStr = string.Format("[85d8ff]您一路过关斩将，闯过[ffe957] {0} [-]关，获得战利品如下：", GetMopUpCount());
        m_levelRewardUi.SetData(GetMopUpReward(fieldRewardList), storyStr);
        m_levelRewardUi.SetHasBoxTab(GetAllBoxState(m_storyDataList) == HeroLegendBoxUI.BoxState.Open);
        // Camera, highlight and main UI are re-synced to the new selection.
        if (m_sceneMgr != null)
        {
            m_sceneMgr.SetCameraPos(m_selectedIndex,false);
            m_sceneMgr.SetSelectFx(m_selectedIndex);
        }
        if (m_sysUi != null)
        {
            InitSysUi();
            m_sysUi.SetSelectFx(m_selectedIndex);
        }
    }
    //重置武将列传状态
    private void HandleResetGeneralState()
    {
        // Server-driven reset: reloads the list, recomputes the step, killed check and selection,
        // re-syncs the camera and main UI, then hides any box or reward panel that is showing.
        RefreshStoryData();
        m_curStep = CalculateCurStep();
        m_curChekcKilledIndex = (m_curStep - 1);
        m_selectedIndex = m_curStep - 1;
        if (m_sceneMgr != null)
        {
            m_sceneMgr.SetCameraPos(m_selectedIndex, false);
            m_sceneMgr.SetSelectFx(m_selectedIndex);
        }
        if (m_sysUi != null)
        {
            InitSysUi();
            m_sysUi.SetSelectFx(m_selectedIndex);
        }
        //重置状态时关闭所有宝箱界面
        if (m_allBoxUi != null && m_allBoxUi.gameObject.activeSelf)
        {
            m_allBoxUi.Enable(false);
        }
        if (m_boxRewardUi != null && m_boxRewardUi.gameObject.activeSelf)
        {
            m_boxRewardUi.Enable(false);
        }
        if (m_singleBoxUi != null && m_singleBoxUi.gameObject.activeSelf)
        {
            m_singleBoxUi.Enable(false);
        }
        if (m_levelRewardUi != null && m_levelRewardUi.gameObject.activeSelf)
        {
            m_levelRewardUi.Enable(false);
        }
    }
    //结束后不会有回退消息
    private void HandleMopGenerlStoryNotify(int money)
    {
        // The flag is cleared before asking. It is set again only if the player confirms with at
        // least the asked-for money, when the paid mop-up command is sent; otherwise the shortage
        // window opens and the flag stays false.
        m_ignoreOpenChestCmd = false;
        CostMoneyDialog.GetInstance().Refresh(CostMoneyType.CleanOut, money, delegate()
        {
            if (EldaRaCore.GetIntance().player_.money_ >= money)
            {
                EldaRaCore.HandleGMCmd("generalMoneyMopUp");
                m_ignoreOpenChestCmd = true;
            }else
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            }
        }); 
    }
	//开启宝箱 ：
    //有错误回退
    //结束后不会有回退消息
        private void handleGeneralStoryOpenChestCmd(FromServerData fromServerPara)
    {
        //宝箱自动开启界面如果开启，忽略该指令
        if (m_ignoreOpenChestCmd)
        {
            return;
        }
        // m_paraList[0] is the result code: 0 success, 1 maximum opens reached, 2 not enough
        // diamonds, 3 data error; any other code does nothing. On success [2] is the field id and
        // [3] the reward list.
        int result = (int)fromServerPara.m_paraList[0];
        if (result == 0)
        {
            string sceneName = (string)fromServerPara.m_paraList[1];
            int fieldId = (int)fromServerPara.m_paraList[2];
            List<PlayerReward> rewards = fromServerPara.m_paraList[3] as List<PlayerReward>;
            // Rewards are shown first, then the list is reloaded so each active panel below is
            // redrawn from the new open counts.
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, false, null, "Plan1", false, false);
            RefreshStoryData();
            if (m_allBoxUi != null && m_allBoxUi.gameObject.activeSelf)
            {
                m_allBoxUi.SetStoryData(m_storyDataList);
                m_allBoxUi.SetBottomBtnsCost(GetBottomBtnsCost(-1));
                m_allBoxUi.ShowBottomBtns(GetAllBoxState(m_storyDataList) == HeroLegendBoxUI.BoxState.Open);
            }
            if (m_boxRewardUi != null && m_boxRewardUi.gameObject.activeSelf)
            {
                m_boxRewardUi.SetStoryData(m_storyDataList);
                m_boxRewardUi.SetBottomBtnsCost(GetBottomBtnsCost(-1));
                m_boxRewardUi.ShowBottomBtns(GetAllBoxState(m_storyDataList) == HeroLegendBoxUI.BoxState.Open);
            }
            if (m_singleBoxUi != null && m_singleBoxUi.gameObject.activeSelf)
            {
                // The single-box panel is re-resolved by field id rather than by its old index; a
                // field missing from the list gives null data, index -1 and a Close state.
                int newIndex = 0;
                SGeneralStoryData newData = GetSGeneralStoryByFieldId(fieldId, out newIndex);
                m_singleBoxUi.SetStoryData(newData, newIndex);
                m_singleBoxUi.SetBottomBtnsCost(GetBottomBtnsCost(newIndex));
                m_singleBoxUi.ShowBottomBtns(HeroLegendSys.GetBoxState(newData) == HeroLegendBoxUI.BoxState.Open);
            }
            if (m_sysUi != null)
            {
                // The main UI updates the overall box state, this stage's box state and red dot,
                // and the overall box red dot across both scene types.
                m_sysUi.SetBoxState(GetAllBoxState(m_storyDataList));
                int newIndex = 0;
                SGeneralStoryData newData = GetSGeneralStoryByFieldId(fieldId, out newIndex);
                m_sysUi.SetEnemyBoxState(GetBoxState(newData), newIndex);
                m_sysUi.SetEnemyShowRedTips(HeroLegendSys.CheckBoxIsFree(newData),newIndex);
                m_sysUi.ShowBoxRedTips(HeroLegendSys.ChekShowRedTips(ESceneType.SCENE_HOT, CheckBoxIsFree)
                    || HeroLegendSys.ChekShowRedTips(ESceneType.SCENE_EXPLOIT, CheckBoxIsFree));
            }
        }
        else if (result == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("达到最大次数");
        }
        else if (result == 2)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("钻石不够");
        }
        else if (result == 3)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("数据错误");
        }
    }

    private void HandleMoneyChangeCmd()
    {
        // Pushes the current diamond count to whichever box panels exist and are active; the main
        // UI is not updated here.
        if (m_allBoxUi != null && m_allBoxUi.gameObject.activeSelf)
        {
            m_allBoxUi.SetDiamond((int)PubMethod.GetHadMoneyByType(ECostType.ECT_YUANBAO));
        }
        if (m_boxRewardUi != null && m_boxRewardUi.gameObject.activeSelf)
        {
            m_boxRewardUi.SetDiamond((int)PubMethod.GetHadMoneyByType(ECostType.ECT_YUANBAO));
        }
        if (m_singleBoxUi != null && m_singleBoxUi.gameObject.activeSelf)
        {
            m_singleBoxUi.SetDiamond((int)PubMethod.GetHadMoneyByType(ECostType.ECT_YUANBAO));
        }
    }
    #endregion
}
