/*
 * Runs the quest screen. On entry it builds the panel and redraws it from
 * GameClient.game_client_.quests_, keeping only the selected tab's quest types (trunk and branch
 * tasks, or honor achievements), then sorting them and styling each by its claim state. Server
 * messages, guide steps and button events all end in RefreshUI, which defers the rebuild to a
 * short timer that runs GetTaskDataList, SortTask and the panel update. Claims go out as
 * finishQuest or autoUpdateQuest commands, and the resulting finish message shows a reward popup
 * unless m_isGetAll marks a Get All in progress. A guide step can point the next rebuild at one
 * task, which ResetFinish then highlights.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoTable;
using static GameClient;

public class DailyTaskSys : SubSysBase
{
    private const string m_dailySysName = "DailyTaskSys/DailyTaskSys";
    private const string m_taskBoxPrefabName = "DailyTaskSys/DailyTaskBox";
    private const int m_maxActPoint = 100;

    private DailyTaskSysUI m_dailyTaskUI;
    private GameObject m_dailyTaskGO;

    private DailyTaskSysType m_curTaskType;
    /// <summary>
    /// -1 means no detail panel is open; otherwise every rebuild that lists this task also
    /// refreshes its detail panel.
    /// </summary>
    private int m_curShowDetailTaskId;

    /// <summary>
    /// Keyed by EDailyBoxState cast to int. GetTaskDataList and RefreshDetailTask index it
    /// directly, so every state they assign needs an entry here.
    /// </summary>
    private Dictionary<int, StateNeedInfo> m_stateInfoDic;

    /// <summary>
    /// Task id requested by a guide step, or -1. The next RealRefreshUI consumes it and resets it
    /// to -1.
    /// </summary>
    private int m_moveToSpecialId;
    /// <summary>
    /// Pending guide step. ResetFinish uses it once and then clears it.
    /// </summary>
    private GuideStep m_guideStep;

    /// <summary>
    /// Set by GetAll and cleared by a single claim; while true, ShowGetReward shows nothing.
    /// </summary>
    private bool m_isGetAll;

    public DailyTaskSys():base(ESubSys.DailyTask)
    {
        m_stateInfoDic = new Dictionary<int, StateNeedInfo>();
        // All four states use a white title. CanGetReward and ChangeSys leave OtherName empty, and
        // ChangeSys alone uses the sprites without the _1/_light suffix.
        m_stateInfoDic.Add((int)DailyTaskSysUI.EDailyBoxState.CanGetReward, new StateNeedInfo() { BackgroundSpriteName = "setting14_1", TopBackgroundSpriteName = "EditTheGradient_light", StateSpriteName = "GetReward", OtherName = string.Empty, TitleColor = new Color(1f, 1f, 1f) });
        m_stateInfoDic.Add((int)DailyTaskSysUI.EDailyBoxState.TimeNotSuit, new StateNeedInfo() { BackgroundSpriteName = "setting14_1", TopBackgroundSpriteName = "EditTheGradient_light", StateSpriteName = "UnFinish", OtherName = "DailyTask_TimeNotSuit", TitleColor = new Color(1f, 1f, 1f) });
        m_stateInfoDic.Add((int)DailyTaskSysUI.EDailyBoxState.ChangeSys, new StateNeedInfo() { BackgroundSpriteName = "setting14", TopBackgroundSpriteName = "EditTheGradient", StateSpriteName = "UnFinish", OtherName = string.Empty, TitleColor = new Color(1f, 1f, 1f) });
        m_stateInfoDic.Add((int)DailyTaskSysUI.EDailyBoxState.Other, new StateNeedInfo(){BackgroundSpriteName = "setting14_1", TopBackgroundSpriteName = "EditTheGradient_light", StateSpriteName = "UnFinish", OtherName = "TaskUnGet", TitleColor = new Color(1f, 1f, 1f) });
    }

    /// <summary>
    /// Static, so it can be asked without an instance. It returns true only if the quest system is
    /// open and some quest in state 2 has a quest_type_ other than 1, stopping at the first match.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        bool ret = false;
        bool openSys = PubMethod.CheckSysOpen(ELimitSystemType.E_SYS_QUEST, true);
        if (openSys)
        {
            Dictionary<int, PlayerQuest> questMap = GameClient.game_client_.quests_;
            foreach (var item in questMap)
            {
                // State 2 is the claimable state; GetTaskDataList maps it to CanGetReward.
                if (item.Value.quest_state_ == 2)
                {
                    if (item.Value.quest_data_.quest_type_ != 1)
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }
        return ret;
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Most quest messages only schedule a redraw. HandleFinishQuestCmd casts m_paraList[0] to
        // PlayerQuest and handleUseGiftBox casts it to List<PlayerReward>, without checks.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleAddQuestCmd", serverData => {RefreshUI();}},
            {"HandleQuestCountCmd", serverData => {RefreshUI();}},
            {"HandleRemoveQuestCmd", serverData => {RefreshUI();}},
            {"HandleAchievementCmd", serverData => {HandleAchievementCmd();}},
            {"HandleBranchCmd", serverData => {HandleBranchCmd();}},
            {"HandleFinishQuestCmd", serverData => {ShowGetReward((PlayerQuest)serverData.m_paraList[0]);}},
            {"HandleQuestStateCmd", serverData => {RefreshUI();}},
            {"HandlePlayerLevelUpCmd", ShowPlayerLevelUp},
            {"handleUseGiftBox", serverData => {handleUseGiftBox((List<PlayerReward>)serverData.m_paraList[0]);}},
        };
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        // Only an entry that targets DailyTask builds the screen; any other entry just runs the
        // base logic.
        if (changeSysPara != null && changeSysPara.m_targetSys == ESubSys.DailyTask)
        {
            // Resets the per-visit state so the detail panel, guide target and tab from an earlier
            // visit do not carry over. The tab starts as TrunkAndBranch.
            m_curShowDetailTaskId = -1;
            m_moveToSpecialId = -1;
            m_guideStep = null;
            m_curTaskType = DailyTaskSysType.TrunkAndBranch;

            GameObject cameraSys = EldaRaCore.GetIntance().GetUICameraGO();
            m_dailyTaskGO = PubMethod.GetInstanceGObyPath(m_dailySysName, cameraSys);
			GameObject taskBox = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_taskBoxPrefabName);
            // The UI must exist before RefreshUI, because RealRefreshUI does nothing while
            // m_dailyTaskUI is null. All panel events come back through OnBtnClick.
            m_dailyTaskUI = new DailyTaskSysUI(m_dailyTaskGO, taskBox, OnBtnClick);
            RefreshUI();
            // Runs last because OnSpecialGuide calls RefreshUI and stores the step that
            // ResetFinish later needs.
            GuideSys.GetInstance().CheckGuide(m_subSysType, OnSpecialGuide, false);
        }
    }

    void OnSpecialGuide(GuideStep step)
    {
        bool wrongGuide = true;
        // A positive SpecialId is taken as a task id for the next rebuild; zero or less reports
        // WrongGuide.
        if(step.SpecialId > 0)
        {
            int taskId = step.SpecialId;
            m_moveToSpecialId = taskId;
            m_guideStep = step;
            RefreshUI();

            wrongGuide = false;
        }
        if(wrongGuide)
            GuideSys.GetInstance().WrongGuide();
    }

    void ShowGetReward(PlayerQuest quest)
    {
        // During Get All it returns before the popup, the redraw and the sound.
        if(m_isGetAll)
            return;

        List<ItemNormalData> rewardInfoList = null;
        int taskActPoint;
        // Only the reward list is used; the act point output is ignored.
        GetRewardList(EldaRaCore.GetIntance().getRewards(quest.quest_data_.quest_sid_), out rewardInfoList, out taskActPoint);
        RewardItemTapDialog.GetInstance().SetRewardItems(rewardInfoList);
        RefreshUI();

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.JobDone));
    }

    /// <summary>
    /// Achievement and branch messages, unlike the other quest messages, also advance the guide
    /// after scheduling the redraw.
    /// </summary>
    void HandleAchievementCmd()
    {
        RefreshUI();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void HandleBranchCmd()
    {
        RefreshUI();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Maps the current tab to its quest types: Honor for Achievement, Branch or Trunk for
    /// TrunkAndBranch. Any other type gives false.
    /// </summary>
    bool IsNeedType(int type)
    {
        bool ret = false;
        if(m_curTaskType == DailyTaskSysType.Achievement)
        {
            ret = type == (int)DailyTaskSysUI.EDailyBoxType.Honor;
        }
        else if(m_curTaskType == DailyTaskSysType.TrunkAndBranch)
        {
            ret = type == (int)DailyTaskSysUI.EDailyBoxType.Branch || type == (int)DailyTaskSysUI.EDailyBoxType.Trunk;
        }
        return ret;
    }

    private float lastRefreshTime;

	/// <summary>
	/// Waits one frame and rebuilds only if Time.time has moved past the last rebuild made here, so
	/// two runs in the same frame rebuild once.
	/// </summary>
	System.Collections.IEnumerator WaitRefresh()
	{
		yield return 0;
		float curRefreshTime = Time.time;
		if(curRefreshTime - lastRefreshTime > 0)
		{
			RealRefreshUI();
			lastRefreshTime = curRefreshTime;
		}
	}

    int m_refreshTimerId;
    /// <summary>
    /// Does nothing before EnterSys has built the UI or after ExitSys has cleared it.
    /// </summary>
    void RealRefreshUI()
    {
        if (m_dailyTaskUI != null)
        {
            bool haveFinishTask;
            bool haveFinishAchievement;
            List<DailyTaskSysUI.DailyTaskBoxData> dailyTaskDataList = GetTaskDataList(out haveFinishTask, out haveFinishAchievement);
            SortTask(ref dailyTaskDataList);

            int specialTaskIndex = -1;
            // The guide target is searched in the sorted list, so the index matches the shown
            // order. For example, task 1005 at sorted position 3 gives 3, and an absent task gives
            // -1. The target is reset either way.
            if (m_moveToSpecialId >= 0)
            {
                for (int i = 0; i < dailyTaskDataList.Count; ++i)
                {
                    if (dailyTaskDataList[i].TaskId == m_moveToSpecialId)
                    {
                        specialTaskIndex = i;
                        break;
                    }
                }

                m_moveToSpecialId = -1;
            }

            // ResetFinish is handed over so the panel can call back with the box index to which
            // the guide attaches.
            m_dailyTaskUI.ShowHaveTaskBox(dailyTaskDataList, haveFinishTask, haveFinishAchievement, specialTaskIndex, ResetFinish);
            SetCheckState();
            // Get All is enabled only if CheckCanGet finds a claimable quest in the current tab.
            m_dailyTaskUI.EnbleGetAll(CheckCanGet());
        }
    }

    /// <summary>
    /// True as soon as one quest of the current tab's types is in state 2.
    /// </summary>
    bool CheckCanGet()
    {
        bool ret = false;
        Dictionary<int, PlayerQuest> questMap = GameClient.game_client_.quests_;
        foreach (var item in questMap)
        {
            if (IsNeedType(item.Value.quest_data_.quest_type_))
            {
                if (item.Value.quest_state_ == 2)
                {
                    ret = true;
                    break;
                }
            }
        }
        return ret;
    }

    void RefreshUI()
    {
        // Each call cancels the pending refresh timer before scheduling a new one 0.01 s out, so
        // calls closer together than that end in one RealRefreshUI.
        TimerHelper.KillTimer(m_refreshTimerId);
        m_refreshTimerId = TimerHelper.SetTimer(RealRefreshUI, 0.01f);
    }

    List<DailyTaskSysUI.DailyTaskBoxData> GetTaskDataList(out bool haveFinishTask, out bool haveFinishAchievement)
    {
        Dictionary<int, PlayerQuest> questMap = GameClient.game_client_.quests_;
        List<DailyTaskSysUI.DailyTaskBoxData> dailyTaskDataList = new List<DailyTaskSysUI.DailyTaskBoxData>();
        // The two flags are set before the tab filter, so they cover both tabs whichever one is
        // selected.
        haveFinishTask = false;
        haveFinishAchievement = false;
        foreach (var item in questMap)
        {
            PlayerQuest quest = item.Value;
            if (quest.quest_state_ == 2)
            {
                if (quest.quest_data_.quest_type_ == (int)DailyTaskSysUI.EDailyBoxType.Honor)
                    haveFinishAchievement = true;
                else if (quest.quest_data_.quest_type_ == (int)DailyTaskSysUI.EDailyBoxType.Branch || quest.quest_data_.quest_type_ == (int)DailyTaskSysUI.EDailyBoxType.Trunk)
                    haveFinishTask = true;
            }
            if (!IsNeedType(quest.quest_data_.quest_type_))
                continue;
            DailyTaskSysUI.DailyTaskBoxData data = new DailyTaskSysUI.DailyTaskBoxData();
            data.TaskId = item.Key;
            data.SortIndex = quest.quest_data_.sort_index_;
            data.IsMain = quest.quest_data_.quest_type_ == (int)DailyTaskSysUI.EDailyBoxType.Trunk;
            // State 2 becomes CanGetReward. State 1 depends on go_type_: above 0 gives ChangeSys,
            // -1 gives TimeNotSuit, and 0 or below -1 gives Other. Any other state is logged and
            // left out of the list.
            if (quest.quest_state_ == 2)
                data.TaskState = DailyTaskSysUI.EDailyBoxState.CanGetReward;
            else if (quest.quest_state_ == 1) //解锁跳转
            {
                if (quest.quest_data_.go_type_ > 0)
                    data.TaskState = DailyTaskSysUI.EDailyBoxState.ChangeSys;
                else if (quest.quest_data_.go_type_ == -1)
                {
                    data.TaskState = DailyTaskSysUI.EDailyBoxState.TimeNotSuit;
                }
                else
                    data.TaskState = DailyTaskSysUI.EDailyBoxState.Other;
            }
            else
            {
                EldaRaCore.LogError("Debug  :task state in list is error,taskId: " + item.Key);
                continue;
            }

            StateNeedInfo stateInfo = m_stateInfoDic[(int)data.TaskState];
            data.TaskAtlas = PubMethod.GetAtlasByAtlasName(quest.quest_data_.atlasName_);
            data.TaskIcon = quest.quest_data_.icon_.ToString();
            data.BackGroundSpriteName = stateInfo.BackgroundSpriteName;
            data.TopBackgroundSpriteName = stateInfo.TopBackgroundSpriteName;
            data.OtherName = stateInfo.OtherName;
            data.TaskStateSpriteName = stateInfo.StateSpriteName;

            string count = string.Empty;

            // Uses the first counter, in dictionary order, with a nonzero max, and clamps the
            // count to that max. For example, count 7 with max 5 shows "(5/5)"; with no such
            // counter the text stays empty.
            foreach (var countItem in quest.counters_)
            {
                if (countItem.Value.count_max_ != 0)
                {
                    count = "(" + (countItem.Value.count_ > countItem.Value.count_max_ ? countItem.Value.count_max_ : countItem.Value.count_) + "/" + countItem.Value.count_max_ + ")";
                    break;
                }
            }

            data.TaskCount = count;
            data.TaskContent = quest.quest_data_.questDesc_;
            data.TitleContent = GetTitleContent(quest.quest_data_.questTitle_, stateInfo.TitleColor);

            // ActPoint receives -1, the only value GetRewardList writes there.
            GetRewardList(EldaRaCore.GetIntance().getRewards(quest.quest_data_.quest_sid_), out data.RewardList, out data.ActPoint);

            dailyTaskDataList.Add(data);

            // Keeps an open detail panel in step with the rebuilt list data.
            if (m_curShowDetailTaskId != -1 && m_curShowDetailTaskId == data.TaskId)
            {
                RefreshDetailTask(data);
            }
        }

        return dailyTaskDataList;
    }

    void SortTask(ref List<DailyTaskSysUI.DailyTaskBoxData> dailyTaskDataList)
    {
        // Order is trunk (IsMain) first, then CanGetReward, then ChangeSys, then SortIndex from
        // high to low. A branch task that can be claimed still sorts after every trunk task.
        dailyTaskDataList.Sort((DailyTaskSysUI.DailyTaskBoxData data0, DailyTaskSysUI.DailyTaskBoxData data1) =>
            {
                if (data0.IsMain != data1.IsMain)
                {
                    if (data0.IsMain)
                        return -1;
                    else if (data1.IsMain)
                        return 1;
                }
                // TimeNotSuit against Other hits neither check and falls through to SortIndex.
                if (data0.TaskState != data1.TaskState)
                {
                    if (data0.TaskState == DailyTaskSysUI.EDailyBoxState.CanGetReward)
                        return -1;
                    else if (data1.TaskState == DailyTaskSysUI.EDailyBoxState.CanGetReward)
                        return 1;

                    if (data0.TaskState == DailyTaskSysUI.EDailyBoxState.ChangeSys)
                        return -1;
                    else if (data1.TaskState == DailyTaskSysUI.EDailyBoxState.ChangeSys)
                        return 1;
                }

                // The negated comparison sorts descending: SortIndex 7 comes before 3.
                return -data0.SortIndex.CompareTo(data1.SortIndex);
            });
    }

    /// <summary>
    /// Called by the panel with the target box index. It runs only while a guide step is pending.
    /// </summary>
    void ResetFinish(int index)
    {
        GuideBtnDataMap guideData = TGLocalDataManager.GetLocalDataMap<GuideBtnDataMap>();
        if(m_guideStep != null)
        {
            string objPath = string.Empty;
        // Takes the object path from the step's first guide id in GuideBtnDataMap. If the list is
        // empty or the id is unknown, the path stays empty and is passed on as is.
        if (m_guideStep.GuideIdList.Count > 0 && guideData.m_guideBtnInfos.ContainsKey(m_guideStep.GuideIdList[0]))
				objPath = guideData.m_guideBtnInfos[m_guideStep.GuideIdList[0]].GuideObjPath;

            BoxCollider2D selectCollider = m_dailyTaskUI.GetSpecialBoxCollider(index, objPath);
            if (selectCollider != null)
                GuideSys.GetInstance().ShowGuideDialog(selectCollider, m_guideStep.Index);
            else
                GuideSys.GetInstance().WrongGuide();

            // Cleared so the highlight is shown only once per guide step.
            m_guideStep = null;
        }
    }

    /// <summary>
    /// Inserts an NGUI color tag after the last "[-]", or at the start if there is none. For
    /// example, "Hello" becomes "[hex]Hello", and "[ff0000]A[-]B" gets the tag at index 12, just
    /// before "B".
    /// </summary>
    string GetTitleContent(string titleContent, UnityEngine.Color color)
    {
        string ret = titleContent;
        int index = ret.LastIndexOf("[-]");
        if (index >= 0)
            index += 3;
        else
            index = 0;
        // If "[-]" ends the string, or the title is empty, nothing is inserted.
        if (ret.Length > index)
            ret = ret.Insert(index, "[" + PubMethod.GetHexColorString(color) + "]");
        return ret;
    }

    /// <summary>
    /// rewardList must not be null, since its Count is read. Each reward is converted with the
    /// "Plan1" setting, and taskActPoint always comes out as -1.
    /// </summary>
    void GetRewardList(List<PlayerReward> rewardList, out List<ItemNormalData> rewardInfoList, out int taskActPoint)
    {
        rewardInfoList = new List<ItemNormalData>();
        taskActPoint = -1;
        ItemNormalData itemInfo;
        for (int i = 0; i < rewardList.Count; ++i)
        {
            itemInfo = PubMethod.GetItemNormalData(rewardList[i],false,"Plan1");
            rewardInfoList.Add(itemInfo);
        }
    }

    void SetCheckState()
    {
        // Keeps the two tab toggles in step with m_curTaskType, exactly one of them on.
        if (m_curTaskType == DailyTaskSysType.Achievement)
        {
            m_dailyTaskUI.AchievementToggleValue = true;
            m_dailyTaskUI.DailyTaskToggleValue = false;
        }
        else if (m_curTaskType == DailyTaskSysType.TrunkAndBranch)
        {
            m_dailyTaskUI.DailyTaskToggleValue = true;
            m_dailyTaskUI.AchievementToggleValue = false;
        }
    }

    void RefreshDetailTask(DailyTaskSysUI.DailyTaskBoxData boxData)
    {
        DailyTaskSysUI.TaskDetailData taskLastData = new DailyTaskSysUI.TaskDetailData();
        // Indexes quests_ directly, so TaskId must be present. OnBtnClick checks this first, and
        // GetTaskDataList passes only ids taken from the map.
        PlayerQuest playerQuest = GameClient.game_client_.quests_[boxData.TaskId];
        taskLastData.TaskId = boxData.TaskId;
        taskLastData.TaskState = boxData.TaskState;
        StateNeedInfo stateInfo = m_stateInfoDic[(int)boxData.TaskState];
        taskLastData.TitleContent = GetTitleContent(playerQuest.quest_data_.questTitle_, stateInfo.TitleColor);

        int temp = -1;
        GetRewardList(EldaRaCore.GetIntance().getRewards(playerQuest.quest_data_.quest_sid_), out taskLastData.RewardList, out temp);
        string count = string.Empty;
        QuestCounter questCount;
        foreach (var item in playerQuest.counters_)
        {
            questCount = item.Value;
            if (questCount.count_max_ != 0)
            {
                count = string.Format("({0}/{1})", questCount.count_ > questCount.count_max_ ? questCount.count_max_ : questCount.count_, questCount.count_max_);
                break;
            }
        }
        // Here the clamped counter is appended to the description, whereas the box list keeps it
        // in TaskCount.
        taskLastData.TaskContent = playerQuest.quest_data_.questDesc_ + count;
        m_dailyTaskUI.ShowTaskDetail(taskLastData);
    }
#region Exit
    public override void ExitSys()
    {
        // Restores the top UI and destroys the reward popup, then the panel wrapper before its
        // GameObject, nulling both so a later RealRefreshUI does nothing.
        base.ExitSys();
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(CommonEventData.CreateShowTopUIEvent(true));        
        RewardItemTapDialog.GetInstance().Destroy();
        if (m_dailyTaskUI != null)
        {
            m_dailyTaskUI.Destroy();
            m_dailyTaskUI = null;
        }
        if (m_dailyTaskGO != null)
        {
            MonoBehaviour.Destroy(m_dailyTaskGO);
            m_dailyTaskGO = null;
        }
    }
#endregion

    #region LeadLevelUpDialog
    void ShowPlayerLevelUp(FromServerData serverData)
    {
        // m_paraList holds the previous level, the new level and the power gain, in that order.
        int preLeadLevel = (int)serverData.m_paraList[0];
        int curLeadLevel = (int)serverData.m_paraList[1];
        int powerUpValue = (int)serverData.m_paraList[2];

        LeadLevelUpDialogData dialogData = new LeadLevelUpDialogData();
        dialogData.CurHeroMaxLevel = GameClient.game_client_.getPlayerExpData(curLeadLevel).card_level_max_;
        dialogData.CurLeadLevel = curLeadLevel;
        // Current power is play_point_ plus the gain; previous power is play_point_ alone. For
        // example, 40 with a gain of 10 gives Pre 40 and Cur 50.
        dialogData.CurPower = (int)GameClient.game_client_.player_.play_point_ + powerUpValue;
        dialogData.CurHpMax = GameClient.game_client_.getPlayerExpData(curLeadLevel).play_point_max_;
        dialogData.PreHeroMaxLevel = GameClient.game_client_.getPlayerExpData(preLeadLevel).card_level_max_;
        dialogData.PreLeadLevel = preLeadLevel;
        dialogData.PrePower = (int)GameClient.game_client_.player_.play_point_;
        dialogData.PreHpMax = GameClient.game_client_.getPlayerExpData(preLeadLevel).play_point_max_;

        LeadLevelUpDialog.GetInstance().ShowLeadLevelUpDialog(dialogData, () =>
        {
            // When the level-up dialog calls back, this checks for newly opened systems between
            // the two levels and may call OnToLobby.
            NewSysOpenDialog.GetInstance().CheckLevelNeedShow(dialogData.PreLeadLevel, dialogData.CurLeadLevel,OnToLobby);
        });
    }

    void handleUseGiftBox(List<PlayerReward> items)
    {
        // A null list shows nothing and plays no sound.
        if (items != null)
		{
	        RewardBoxDialogUIMgr.GetInstance().ShowDialog(items, false, null,"Plan1", false);

			EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.JobDone));
		}
    }

        
    void OnToLobby(bool now)
    {
        // Leaves for the lobby only when the callback passes true.
        if(now)
        {
            PubMethod.ToLobby();
        }
    }
    #endregion

    #region OnDailyTaskBtnHandler
    void OnBtnClick(DailyTaskSysUI.DailyTaskSysEventType eventType, object para)
    {
        if (eventType == DailyTaskSysUI.DailyTaskSysEventType.BackToLobby)
        {
            PubMethod.NormalBackToLastSysCall();
        }
        else if (eventType == DailyTaskSysUI.DailyTaskSysEventType.AchievementClick)
        {
            m_curTaskType = DailyTaskSysType.Achievement;
            RefreshUI();
            // Of the two tab buttons, only the Achievement tab advances the guide.
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (eventType == DailyTaskSysUI.DailyTaskSysEventType.DailyTaskClick)
        {
            m_curTaskType = DailyTaskSysType.TrunkAndBranch;
            RefreshUI();
        }
        else if (eventType == DailyTaskSysUI.DailyTaskSysEventType.GetRewardClick)
        {
            // Cleared so that the finish message this claim triggers shows the reward popup.
            m_isGetAll = false;
            int taskId = (int)para;
            m_dailyTaskUI.HideTaskDetail();
            // The claim is only sent here; the list updates when the server's quest messages
            // arrive through RegisterHandler.
            EldaRaCore.HandleGMCmd("finishQuest " + taskId);
        }
        else if (eventType == DailyTaskSysUI.DailyTaskSysEventType.GoFinishTaskClick)
        {
            int taskId = (int)para;
            PubMethod.OprTaskGoSys(taskId);
        }
        else if (eventType == DailyTaskSysUI.DailyTaskSysEventType.TaskDetail)
        {
            DailyTaskSysUI.DailyTaskBoxData data = (DailyTaskSysUI.DailyTaskBoxData)para;
            if (GameClient.game_client_.quests_.ContainsKey(data.TaskId))
            {
                m_curShowDetailTaskId = data.TaskId;
                RefreshDetailTask(data);
            }
            // The guide advances even if the task is no longer in quests_.
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (eventType == DailyTaskSysUI.DailyTaskSysEventType.CloseDetail)
        {
            m_curShowDetailTaskId = -1;
            m_dailyTaskUI.HideTaskDetail();
        }
        else if (eventType == DailyTaskSysUI.DailyTaskSysEventType.GetAll)
        {
            m_isGetAll = true;
            // Sends 2 for the TrunkAndBranch tab and 3 for Achievement.
            int type = m_curTaskType == DailyTaskSysType.TrunkAndBranch ? 2 : 3;
            EldaRaCore.HandleGMCmd(string.Format("autoUpdateQuest {0}", type));
        }
    }
    #endregion

    private enum DailyTaskSysType
    {
        //主线 支线
        TrunkAndBranch = 0,
        //成就
        Achievement = 1,
    }

    /// <summary>
    /// Visuals for one box state: background sprites, state sprite, an extra label key (empty for
    /// some states) and the title color.
    /// </summary>
    private class StateNeedInfo
    {
        public string BackgroundSpriteName;
        public string TopBackgroundSpriteName;
        public string StateSpriteName;
        public string OtherName;
        public Color TitleColor;
    }
}
