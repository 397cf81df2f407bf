/*
 * Builds and drives a schedule screen of player quests, split into daily, time-limited and
 * not-yet-open tabs, plus an activity-point panel with three gift boxes. On entry it reads level
 * and cost settings from global variables, creates the UI and calls RefreshUI. RefreshUI
 * classifies every quest in GameClient.game_client_.quests_, builds box data for the current tab,
 * sorts it, and pushes it and the gift states to the UI. Button clicks arrive in OnBtnClick and
 * mostly send text commands through EldaRaCore.HandleGMCmd. Server replies come back through the
 * handlers registered in RegisterHandler, which show rewards and refresh the view. Static helpers
 * reuse the same classification rules to compute red-dot hints outside the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScheduleDialog : SubSysBase
{
    /// <summary>
    /// UI wrapper created on entry and destroyed on exit; RefreshUI and RefreshActPointPanel do
    /// nothing to the view while it is null.
    /// </summary>
    private ScheduleDialogUI m_scheduleDialogUI;
    /// <summary>
    /// Tab currently shown; GetTaskDataList keeps only quests whose classified type equals this
    /// value.
    /// </summary>
    private ScheduleDialogType m_curTaskType;
    /// <summary>
    /// Task id whose detail panel is open, or -1 when none is, so RefreshUI knows whether to redraw
    /// the detail panel.
    /// </summary>
    private int m_curShowDetailTaskId;
    /// <summary>
    /// Task id a guide step wants scrolled into view; RefreshUI turns it into a list index and then
    /// resets it to -1 so later refreshes do not scroll again.
    /// </summary>
    private int m_moveToSpecialId;
    /// <summary>
    /// Guide step waiting for the list to finish laying out; ResetFinish consumes it and sets it
    /// back to null.
    /// </summary>
    private GuideStep m_guideStep;
    /// <summary>
    /// Set while a claim-all request is in flight so per-quest finish replies do not each pop a
    /// reward dialog.
    /// </summary>
    private bool m_isGetAll;

    /// <summary>
    /// Quest id picked for re-claiming, kept until the confirm window answers in HandleMessageImpl.
    /// </summary>
    private int m_reGetTaskId;

    /// <summary>
    /// Box data of the current tab, whichever tab that is, after sorting.
    /// </summary>
    private List<ScheduleDialogUI.ScheduleBoxData> m_dailyTaskDataList;

    /// <summary>
    /// Player level from which the claim-all button may be enabled.
    /// </summary>
    private int m_getAllLevelLimit;

    /// <summary>
    /// Quest ids that GetScheduleDialogType always files under TimeLimit and that can be re-claimed
    /// for a cost once their daily window has passed.
    /// </summary>
    private static List<int> m_pointTaskIdList = new List<int> { 20006, 20007, 20008 };

    /// <summary>
    /// Cost charged to re-claim a reward, read from the global of the same name and shown on
    /// re-claimable boxes and in the confirm window.
    /// </summary>
    private int GV_GetPowerReward;

    public ScheduleDialog()
        : base(ESubSys.Schedule)
    {

    }

    /// <summary>
    /// Maps server message names to handlers; the finish, state and count messages all end in a
    /// redraw or a reward display.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
          { "HandleQuestCountCmd", (FromServerData serverData ) => {RefreshUI();} }
          ,{ "HandleFinishQuestCmd", (FromServerData serverData ) => {ShowGetReward ( (GameClient.PlayerQuest ) serverData.m_paraList[0]); } }
          ,{ "HandleQuestStateCmd", (FromServerData serverData ) => {RefreshUI((GameClient.PlayerQuest)serverData.m_paraList[0]);} }
          ,{ "HandlePlayerLevelUpCmd", ShowPlayerLevelUp }
          ,{ "handleActPointReward", ShowActPointReward }
          ,{ "handleUseGiftBox", (FromServerData serverData ) => {handleUseGiftBox ((List<GameClient.PlayerReward> ) serverData.m_paraList[0]);} }
        };

        // Subscribing to the common alert event lets the re-claim confirm window report back
        // through HandleMessageImpl.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.CommonAlertWinEvent });
    }

    /// <summary>
    /// Entry path that builds the UI without a loaded object; EnterCallBack repeats the same steps
    /// for a loaded object.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // Globals are read on each entry, so a changed setting takes effect the next time the
        // screen opens.
        m_getAllLevelLimit = (int)EldaRaCore.GetIntance().getGlobalVar("GV_ScheduleGetAllLevelLimit");
        GV_GetPowerReward = (int)EldaRaCore.GetIntance().getGlobalVar("GV_GetPowerReward");
        m_scheduleDialogUI = new ScheduleDialogUI(OnBtnClick);
        // No detail panel is open right after entry.
        m_curShowDetailTaskId = -1;
        // Only child types 0 to 254 are cast to a tab; anything else, such as -1, opens the daily
        // tab.
        if (changeSysPara.m_childSysType >= 0 && changeSysPara.m_childSysType < byte.MaxValue)
        {
            m_curTaskType = (ScheduleDialogType)(byte)(changeSysPara.m_childSysType);
        }
        else
        {
            m_curTaskType = ScheduleDialogType.DailyTask;
        }
        RefreshUI();

        EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.EST_Schedule);
        // The guide check may call OnSpecialGuide, which needs the UI created above.
        GuideSys.GetInstance().CheckGuide(ESubSys.Schedule, this.OnSpecialGuide);
    }

    /// <summary>
    /// Loaded-object variant of EnterSys; _params[0] must be the ChangeSysPara used to pick the
    /// starting tab.
    /// </summary>
    private void EnterCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            // Without a loaded object no UI can be built, so the screen stays empty.
            return;
        }
        ChangeSysPara changeSysPara = _params[0] as ChangeSysPara;
        m_getAllLevelLimit = (int)EldaRaCore.GetIntance().getGlobalVar("GV_ScheduleGetAllLevelLimit");
        GV_GetPowerReward = (int)EldaRaCore.GetIntance().getGlobalVar("GV_GetPowerReward");
        m_scheduleDialogUI = new ScheduleDialogUI(obj, OnBtnClick);
        m_curShowDetailTaskId = -1;
        if (changeSysPara.m_childSysType >= 0 && changeSysPara.m_childSysType < byte.MaxValue)
        {
            m_curTaskType = (ScheduleDialogType)(byte)(changeSysPara.m_childSysType);
        }
        else
        {
            m_curTaskType = ScheduleDialogType.DailyTask;
        }
        RefreshUI();

        EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.EST_Schedule);
        GuideSys.GetInstance().CheckGuide(ESubSys.Schedule, this.OnSpecialGuide);
    }

    public override void ExitSys()
    {
        // The reward tap dialog is torn down first so no popup outlives the screen.
        RewardItemTapDialog.GetInstance().Destroy();

        if (m_scheduleDialogUI != null)
        {
            m_scheduleDialogUI.Destroy();
            m_scheduleDialogUI = null;
        }

        // Leaves the limit check entered in EnterSys, before the base class finishes the exit.
        EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.EST_Schedule);
        base.ExitSys();
    }

    /// <summary>
    /// A guide step with SpecialId above zero stores the target task and the step, then refreshes
    /// so the list can scroll to that task; any other step is reported as a wrong guide.
    /// </summary>
    private void OnSpecialGuide(GuideStep step)
    {
        bool guideFail = true;
        if (step.SpecialId > 0)
        {
            int specialId = step.SpecialId;
            m_moveToSpecialId = specialId;
            m_guideStep = step;
            RefreshUI();
            guideFail = false;
        }
        if (guideFail)
        {
            GuideSys.GetInstance().WrongGuide();
        }
    }

    /// <summary>
    /// The quest argument is not read; every call rebuilds the whole tab from the full quest
    /// dictionary.
    /// </summary>
    private void RefreshUI(GameClient.PlayerQuest quest = null)
    {
        if (m_scheduleDialogUI != null)
        {
            bool dailyTaskHint;
            bool timeLimitHint;
            List<ScheduleDialogUI.ScheduleBoxData> dataList = GetTaskDataList(out dailyTaskHint, out timeLimitHint);
            // The list is kept in a field so it stays available after the UI has been given it.
            m_dailyTaskDataList = dataList;

            SortTask(ref m_dailyTaskDataList);

            RefreshActPointPanel();

            // Index stays -1 when no guide target is pending or the target is not on this tab, so
            // the UI is not asked to scroll.
            int specialIndex = -1;
            if (m_moveToSpecialId >= 0)
            {
                for (int i = 0; i < m_dailyTaskDataList.Count; i++)
                {
                    if (m_dailyTaskDataList[i].TaskId == m_moveToSpecialId)
                    {
                        specialIndex = i;
                        break;
                    }
                }
                m_moveToSpecialId = -1;
            }

            // ResetFinish is passed as the callback so the guide highlight is placed only after
            // the boxes exist.
            m_scheduleDialogUI.ShowScheduleBox(m_dailyTaskDataList, dailyTaskHint, timeLimitHint, specialIndex, ResetFinish);

            SetCheckState();

            // An open detail panel is redrawn from the new data so its state and counters match
            // the list.
            if (m_curShowDetailTaskId != -1)
            {
                foreach (var item in dataList)
                {
                    if (item.TaskId == m_curShowDetailTaskId)
                    {
                        RefreshDetailTask(item);
                    }
                }
            }

            m_scheduleDialogUI.EnbleGetAll(CheckShowGetAll());
        }
    }

    /// <summary>
    /// The claim-all button is enabled only when the player exists, has reached m_getAllLevelLimit,
    /// and at least one quest of type 1 is in state 2, the state GetScheduleBoxData shows as
    /// claimable.
    /// </summary>
    private bool CheckShowGetAll()
    {
        bool show = false;

        if (EldaRaCore.GetIntance().player_ != null)
        {
            if (EldaRaCore.GetIntance().player_.player_level_ >= m_getAllLevelLimit)
            {
                Dictionary<int, GameClient.PlayerQuest> questDict = GameClient.game_client_.quests_;
                foreach (var item in questDict.Values)
                {
                    if (item.quest_data_.quest_type_ == 1 && item.quest_state_ == 2)
                    {
                        show = true;
                        break;
                    }
                }
            }
        }


        return show;
    }

    /// <summary>
    /// Number of gift boxes on the activity-point panel; GetGiftState indexes treasure_box_ with 0
    /// up to this value minus one.
    /// </summary>
    private static int GetGiftNum()
    {
        return 3;
    }

    /// <summary>
    /// The panel maximum is the threshold of the last gift, GV_ActPointValue3 with three gifts, and
    /// each gift state comes from GetGiftState.
    /// </summary>
    private void RefreshActPointPanel()
    {
        int num = GetGiftNum();
        ScheduleDialogUI.ActPointPanelData actPointData = new ScheduleDialogUI.ActPointPanelData();
        actPointData.curActPoint = GameClient.game_client_.player_.act_point_;
        actPointData.maxActPoint = (int)GameClient.game_client_.getGlobalVar("GV_ActPointValue" + num);
        actPointData.giftStates = new ScheduleDialogUI.GiftState[num];
        for (int i = 0; i < num; i++)
        {
            actPointData.giftStates[i] = GetGiftState(i); 
        }
        m_scheduleDialogUI.ShowActPointPanel(actPointData);
    }

    /// <summary>
    /// Called by the UI after the list is laid out; if a guide step is waiting, it looks up the
    /// collider of the box at index, using the object path from the step's first guide id when that
    /// id is in GuideBtnDataMap, and an empty path otherwise.
    /// </summary>
    private void ResetFinish(int index)
    {
        if (m_guideStep != null)
        {
            string guideObjPath = string.Empty;
            if (m_guideStep.GuideIdList.Count > 0)
            {
                var localDataMap = TGLocalDataManager.GetLocalDataMap<GuideBtnDataMap>();
                if (localDataMap.m_guideBtnInfos.ContainsKey(m_guideStep.GuideIdList[0]))
                {
                    guideObjPath = localDataMap.m_guideBtnInfos[m_guideStep.GuideIdList[0]].GuideObjPath;
                }
            }
            BoxCollider2D bx2d = m_scheduleDialogUI.GetSpecialBoxCollider(index, guideObjPath);
            if (bx2d != null)
            {
                GuideSys.GetInstance().ShowGuideDialog(bx2d, m_guideStep.Index);
            }
            else
            {
                // No collider means the guide cannot point at anything, so the step is failed.
                GuideSys.GetInstance().WrongGuide();
            }
            // Clearing the step makes sure the guide dialog is shown once, not on every later
            // refresh.
            m_guideStep = null;
        }
    }

    /// <summary>
    /// Fills the detail panel from the box data and from the quest record; the quest is looked up
    /// by id, so the id must still be in quests_.
    /// </summary>
    private void RefreshDetailTask(ScheduleDialogUI.ScheduleBoxData boxData)
    {
        ScheduleDialogUI.TaskDetailData detailData = new ScheduleDialogUI.TaskDetailData();

        GameClient.PlayerQuest quest = GameClient.game_client_.quests_[boxData.TaskId];
        detailData.TaskId = boxData.TaskId;
        detailData.TaskState = boxData.TaskState;
        // Index 0 takes the part before the bar of a "first|second" atlas name, while list boxes
        // use index 1.
        detailData.TaskAtlas = PubMethod.GetAtlasByAtlasName(GetAtlasName(quest.quest_data_.atlasName_, 0));//功能开启跳转atlasName
        detailData.TaskIcon = boxData.TaskIcon;
        detailData.TitleContent = boxData.TitleContent;
        detailData.TaskCount = boxData.TaskCount;
        // A negative time, as daily tasks use, gives an empty start or end string.
        detailData.StartTime = GetTimeStrByTodaySec(quest.quest_data_.daily_reward_);
        detailData.EndTime = GetTimeStrByTodaySec(quest.quest_data_.daily_end_);
        detailData.LimitLevel = quest.quest_data_.level_limit_.ToString() + "级";
        detailData.TaskContent = EldaRaCore.GetIntance().getQuestDesc(quest.quest_data_.quest_sid_);

        detailData.RewardList = GetRewardList(EldaRaCore.GetIntance().getRewards(quest.quest_data_.quest_sid_),
            out detailData.ActPoint, out detailData.Exp);

        // The go button is hidden for claimable and not-yet-open tasks, and for tasks with no go
        // target.
        detailData.showGoBtn = !string.IsNullOrEmpty(quest.quest_data_.goOthers_) 
            && boxData.TaskState != EScheduleBoxState.CanGetReward && boxData.TaskState !=EScheduleBoxState.Soon;

        m_scheduleDialogUI.ShowTaskDetail(detailData);
    }

    /// <summary>
    /// Shows the rewards of a single finished quest and plays the job-done sound; skipped while a
    /// claim-all is running.
    /// </summary>
    private void ShowGetReward(GameClient.PlayerQuest quest)
    {
        if (m_isGetAll)
        {
            return;
        }
        List<ItemNormalData> rewardInfoDataList = GetRewardInfoDataList(EldaRaCore.GetIntance().getRewards(quest.quest_data_.quest_sid_));
        RewardItemTapDialog.GetInstance().SetRewardItems(rewardInfoDataList);

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.JobDone));
    }

    /// <summary>
    /// paraList holds the old level, the new level and the power gained, in that order; the Pre
    /// fields come from the old level and the Cur fields from the new one.
    /// </summary>
    private void ShowPlayerLevelUp(FromServerData serverData)
    {
        int LeadLevelNum = (int)serverData.m_paraList[0];
        int HeroLevelNum = (int)serverData.m_paraList[1];
        int PowerNum = (int)serverData.m_paraList[2];

        LeadLevelUpDialogData dialogData = new LeadLevelUpDialogData();
        dialogData.CurHeroMaxLevel = GameClient.game_client_.getPlayerExpData(HeroLevelNum).card_level_max_;
        dialogData.CurLeadLevel = HeroLevelNum;
        // Current power is shown as the stored play points plus the power gained in this level-up.
        dialogData.CurPower = (int)GameClient.game_client_.player_.play_point_ + PowerNum;
        dialogData.CurHpMax = GameClient.game_client_.getPlayerExpData(HeroLevelNum).play_point_max_;
        dialogData.PreHeroMaxLevel = GameClient.game_client_.getPlayerExpData(LeadLevelNum).card_level_max_;
        dialogData.PreLeadLevel = LeadLevelNum;
        dialogData.PrePower = (int)GameClient.game_client_.player_.play_point_;
        dialogData.PreHpMax = GameClient.game_client_.getPlayerExpData(LeadLevelNum).play_point_max_;

        LeadLevelUpDialog.GetInstance().ShowLeadLevelUpDialog(dialogData,

                    () =>
                    {
                        // Once the level-up dialog closes, systems opened between the two levels
                        // are checked, and OnToLobby may send the player to the lobby.
                        NewSysOpenDialog.GetInstance().CheckLevelNeedShow(dialogData.PreLeadLevel, dialogData.CurLeadLevel, OnToLobby);
                    }
        );
    }

    void OnToLobby(bool now)
    {
        if (now)
        {
            PubMethod.ToLobby(true);
        }
    }

    /// <summary>
    /// Shows activity-point gift rewards, then redraws the panel so the claimed gift no longer
    /// shows as open.
    /// </summary>
    private void ShowActPointReward(FromServerData serverData)
    {
        List<ItemNormalData> rewardInfoDataList = GetRewardInfoDataList((List<GameClient.PlayerReward>)serverData.m_paraList[0]);
        RewardItemTapDialog.GetInstance().SetRewardItems(rewardInfoDataList);

        RefreshActPointPanel();

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.GetReward));
    }

    /// <summary>
    /// A null item list skips the dialog and sound, but the screen is still refreshed.
    /// </summary>
    private void handleUseGiftBox(List<GameClient.PlayerReward> items)
    {
        if (items != null)
		{
 			RewardBoxDialogUIMgr.GetInstance().ShowDialog(items);
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.JobDone));
		}
        RefreshUI();
    }

    /// <summary>
    /// Walks all quests once; the two hints cover every quest of their tab, while the returned list
    /// holds only quests of the current tab.
    /// </summary>
    private List<ScheduleDialogUI.ScheduleBoxData> GetTaskDataList(out bool dailyTaskHint, out bool timeLimitHint)
    {
        Dictionary<int, GameClient.PlayerQuest> questDict = GameClient.game_client_.quests_;

        List<ScheduleDialogUI.ScheduleBoxData> scheduleDataList = new List<ScheduleDialogUI.ScheduleBoxData>();

        dailyTaskHint = false;
        timeLimitHint = false;
        foreach (GameClient.PlayerQuest item in questDict.Values)
        {
            ScheduleDialogType type = GetScheduleDialogType(item);

            if (!dailyTaskHint && type == ScheduleDialogType.DailyTask && NeedShowTips(type, item))
            {
                dailyTaskHint = true;
            }

            if (!timeLimitHint && type == ScheduleDialogType.TimeLimit && NeedShowTips(type, item))
            {
                timeLimitHint = true;
            }

            if (GetScheduleDialogType(item) == m_curTaskType)
            {
                ScheduleDialogUI.ScheduleBoxData boxData = GetScheduleBoxData(item);
                // Quests in an unknown state come back null and are left out of the list.
                if (boxData != null)
                {
                    scheduleDataList.Add(boxData);
                }
            }
        }

        return scheduleDataList;
    }

    /// <summary>
    /// For a name with a bar, index 0 or 1 picks that part of the split, so "a|b" with index 1
    /// gives "b"; names without a bar, and any other index, return the name unchanged.
    /// </summary>
    private string GetAtlasName(string name, int index)
    {
        string atlasName = name;
        if (name.Contains("|"))
        {
            if (index >= 0 && index < 2)
            {
                atlasName = name.Split('|')[index];
            }
        }
        return atlasName;
    }

    /// <summary>
    /// Maps quest state to a box state: 0 not yet open with a level note, 1 in progress, 2
    /// claimable, 3 complete; any other state logs a warning and returns null.
    /// </summary>
    private ScheduleDialogUI.ScheduleBoxData GetScheduleBoxData(GameClient.PlayerQuest playerQuest)
    {
        ScheduleDialogUI.ScheduleBoxData boxData = new ScheduleDialogUI.ScheduleBoxData();

        boxData.TaskId = playerQuest.quest_data_.quest_sid_;
        boxData.SortIndex = playerQuest.quest_data_.sort_index_;
        boxData.dailyReward = playerQuest.quest_data_.daily_reward_;
        boxData.SpecialMark = string.Empty;
        boxData.TaskState = EScheduleBoxState.Default;
        boxData.LimitContent = string.Empty;

        switch (playerQuest.quest_state_)
        {
            case 0:
                boxData.TaskState = EScheduleBoxState.Soon;
                boxData.LimitContent = playerQuest.quest_data_.level_limit_ + "级开启";
                break;
            case 1:
                // On the time-limit tab, an in-progress quest whose start second is still ahead
                // keeps the Default state and shows the start hour; at 36000 seconds it shows 10.
                if (m_curTaskType == ScheduleDialogType.TimeLimit)
                {
                    DateTime now = GameClient.getLocalDateTime();
                    if (now.TimeOfDay.TotalSeconds < playerQuest.quest_data_.daily_reward_)
                    {
                        boxData.LimitContent = playerQuest.quest_data_.daily_reward_ / 3600 + "点开启";
                        break;
                    }
                }
                // In-progress quests with a go target are shown as ones that jump to another
                // system.
                if (!string.IsNullOrEmpty(playerQuest.quest_data_.goOthers_))
                {
                    boxData.TaskState = EScheduleBoxState.ChangeSys;
                }
                break;
            case 2:
                boxData.TaskState = EScheduleBoxState.CanGetReward;
                break;
            case 3:
                boxData.TaskState = EScheduleBoxState.Complete;
                break;
            default:
                EldaRaCore.LogWarning("Debug  :task state in list is error,taskId: " + playerQuest.quest_data_.quest_sid_);
                return null;
        }


        // Re-claimable point tasks override the state set above and show the re-claim cost;
        // otherwise, before the start second, they show the start hour.
        if (m_pointTaskIdList.Contains(playerQuest.quest_data_.quest_sid_))
        {
            DateTime now = GameClient.getLocalDateTime();
            if (QuestCanReGetReward(playerQuest))
            {
                boxData.TaskState = EScheduleBoxState.ReGetReward;
                boxData.cost = GV_GetPowerReward;
            }
            else if (now.TimeOfDay.TotalSeconds < playerQuest.quest_data_.daily_reward_)
            {
                boxData.LimitContent = playerQuest.quest_data_.daily_reward_ / 3600 + "点开启";
            }
        }


        boxData.TaskAtlas = PubMethod.GetAtlasByAtlasName(GetAtlasName(playerQuest.quest_data_.atlasName_, 1));
        boxData.TaskIcon = playerQuest.quest_data_.icon_.ToString();

        string taskCount = string.Empty;

        // Uses the first counter in dictionary order that has a nonzero maximum; the count is
        // capped at the maximum, so 7 of 5 shows "(5/5)".
        Dictionary<int, GameClient.QuestCounter>.ValueCollection countersItc = playerQuest.counters_.Values;

        foreach (GameClient.QuestCounter counters in countersItc)
        {
            if (counters.count_max_ != 0)
            {
                taskCount = "(" + (counters.count_ > counters.count_max_ ? counters.count_max_ : counters.count_) + "/" + counters.count_max_ + ")";
                break;
            }
        }

        boxData.TaskCount = taskCount;
        boxData.TitleContent = playerQuest.quest_data_.questTitle_;

        int taskActPoint;
        int taskExp;
        // Only the activity point and experience outputs are kept here; the item list is dropped.
        GetRewardList(EldaRaCore.GetIntance().getRewards(playerQuest.quest_data_.quest_sid_),
            out taskActPoint, out taskExp);
        boxData.ActPoint = taskActPoint;
        boxData.exp = taskExp;

        return boxData;
    }

    /// <summary>
    /// Sorts by box state enum order, then by start second ascending, then by SortIndex descending,
    /// so with equal states a quest starting at 3600 comes before one at 7200, and at equal start
    /// seconds index 9 comes before index 2.
    /// </summary>
    private void SortTask(ref List<ScheduleDialogUI.ScheduleBoxData> scheduleDataList)
    {
        scheduleDataList.Sort(delegate(ScheduleDialogUI.ScheduleBoxData data0, ScheduleDialogUI.ScheduleBoxData data1)
        {
            if (data0.TaskState != data1.TaskState)
            {
                return data0.TaskState.CompareTo(data1.TaskState);
            }
            else
            {
                if (data0.dailyReward != data1.dailyReward)//时间有限
                {
                    return data0.dailyReward.CompareTo(data1.dailyReward);
                }
                else
                {
                    return -data0.SortIndex.CompareTo(data1.SortIndex);
                }
            }
        });
    }

    /// <summary>
    /// Only quests of type 1 get a tab; point tasks are always TimeLimit; otherwise an open quest
    /// with start second -1 is DailyTask, an open quest with a start second of 0 or more is
    /// TimeLimit, and state 0 is Soon, while every other combination stays None.
    /// </summary>
    private static ScheduleDialogType GetScheduleDialogType(GameClient.PlayerQuest playerQuest)
    {
        ScheduleDialogType type = ScheduleDialogType.None;

        if (playerQuest.quest_data_.quest_type_ == 1)
        {
            if (m_pointTaskIdList.Contains(playerQuest.quest_data_.quest_sid_))//精力恢复
            {
                type = ScheduleDialogType.TimeLimit;
            }
            else if (playerQuest.quest_state_ != 0 && playerQuest.quest_data_.daily_reward_ == -1)//已开启
            {
                type = ScheduleDialogType.DailyTask;
            }
            else if (playerQuest.quest_state_ != 0 && playerQuest.quest_data_.daily_reward_ >= 0)
            {
                type = ScheduleDialogType.TimeLimit;
            }
            else if (playerQuest.quest_state_ == 0)//未开启（归属于即将到来）
            {
                type = ScheduleDialogType.Soon;
            }
        }
        return type;
    }

    /// <summary>
    /// Turns on the toggle that matches the current tab; the None tab sets none.
    /// </summary>
    private void SetCheckState()
    {
        if (m_curTaskType == ScheduleDialogType.DailyTask)
        {
            m_scheduleDialogUI.DailyTaskToggleValue = true;
        }
        else if (m_curTaskType == ScheduleDialogType.TimeLimit)
        {
            m_scheduleDialogUI.TimeLimitToggleValue = true;
        }
        else if (m_curTaskType == ScheduleDialogType.Soon)
        {
            m_scheduleDialogUI.SoonToggleValue = true;
        }
    }

    /// <summary>
    /// Converts rewards for display, leaving out activity-point rewards, which the panel counts
    /// separately.
    /// </summary>
    private List<ItemNormalData> GetRewardInfoDataList(List<GameClient.PlayerReward> rewardList)
    {
        List<ItemNormalData> dataList = new List<ItemNormalData>();


        foreach (GameClient.PlayerReward playReward in rewardList)
        {
            if (playReward.reward_type_ == (int)GameClient.ERewardType.ERT_ActivityPoint)//活跃次数
            {
                continue;
            }

            ItemNormalData normalData = PubMethod.GetItemNormalData(playReward);

            dataList.Add(normalData);
        }

        return dataList;
    }

    /// <summary>
    /// Splits rewards into the item list and two outputs; when several activity-point or experience
    /// entries exist, the last one read wins, and both are 0 when absent.
    /// </summary>
    private List<ItemNormalData> GetRewardList(List<GameClient.PlayerReward> rewardList, out int taskActPoint, out int taskExp)
    {
        List<ItemNormalData> dataList = new List<ItemNormalData>();
        taskActPoint = 0;
        taskExp = 0;
        foreach (GameClient.PlayerReward playReward in rewardList)
        {
            if (playReward.reward_type_ == (int)GameClient.ERewardType.ERT_ActivityPoint)//活跃次数
            {
                taskActPoint = (int)playReward.reward_count_;
            }
            else if (playReward.reward_type_ == (int)GameClient.ERewardType.ERT_PlayerExp)//领导经验
            {
                taskExp = (int)playReward.reward_count_;
            }
            else
            {
                dataList.Add(PubMethod.GetItemNormalData(playReward));
            }
        }

        return dataList;
    }

    /// <summary>
    /// Red dot for the screen: true when the system is open and any quest needs a tip under
    /// NeedShowTips, or, checked even when the system is closed, when any gift box is ready to
    /// open.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        bool show = false;
        if (PubMethod.CheckSysOpen(GameClient.ELimitSystemType.EST_Schedule))
        {
            Dictionary<int, GameClient.PlayerQuest> questDict = GameClient.game_client_.quests_;
            foreach (GameClient.PlayerQuest item in questDict.Values)
            {
                if (NeedShowTips(GetScheduleDialogType(item), item))
                {
                    show = true;
                    break;
                }
            }
        }
        if (!show)
        {
            int giftNum = GetGiftNum();
            for (int i = 0; i < giftNum; i++)
            {
                if (GetGiftState(i) == ScheduleDialogUI.GiftState.Open)
                {
                    show = true;
                    break;
                }
            }
        }
        return show;
    }

    /// <summary>
    /// True when the system is open and any point task is in state 2, the claimable state.
    /// </summary>
    public static bool HasPlayerPointCanGet()
    {
        bool show = false;
        if (PubMethod.CheckSysOpen(GameClient.ELimitSystemType.EST_Schedule))
        {
            Dictionary<int, GameClient.PlayerQuest> questDict = GameClient.game_client_.quests_;
            foreach (var item in questDict)
            {
                if (m_pointTaskIdList.Contains(item.Value.quest_data_.quest_sid_))
                {
                    if (item.Value.quest_state_ == 2)
                    {
                        show = true;
                        break;
                    }
                }
            }
        }
        return show;
    }

    /// <summary>
    /// A point task can be re-claimed when it is neither claimable nor complete and the local time
    /// of day is past its end second.
    /// </summary>
    private static bool QuestCanReGetReward(GameClient.PlayerQuest playerQuest)
    {
        bool canGet = false;

        if (playerQuest.quest_state_ != 2 && playerQuest.quest_state_ != 3 && m_pointTaskIdList.Contains(playerQuest.quest_data_.quest_sid_))
        {
            DateTime now = GameClient.getLocalDateTime();
            if (now.TimeOfDay.TotalSeconds > playerQuest.quest_data_.daily_end_)
            {
                canGet = true;
            }
        }
        return canGet;
    }

    /// <summary>
    /// True when the system is open and any daily-tab quest is still in state 1.
    /// </summary>
    public static bool HasUnfinishedQuest()
    {
        bool has = false;

        if (PubMethod.CheckSysOpen(GameClient.ELimitSystemType.EST_Schedule))
        {
            Dictionary<int, GameClient.PlayerQuest> questDict = GameClient.game_client_.quests_;

            foreach (var playerQuest in questDict.Values)
            {
                ScheduleDialogType type = GetScheduleDialogType(playerQuest);

                if (type == ScheduleDialogType.DailyTask && playerQuest.quest_state_ == 1)
                {
                    has = true;
                    break;
                }
            }
        }

        return has;
    }

    /// <summary>
    /// Daily tasks need a tip only when claimable; time-limited tasks also need one when not
    /// complete and their go target leads to a system that is open.
    /// </summary>
    private static bool NeedShowTips(ScheduleDialogType type, GameClient.PlayerQuest playerQuest)
    {
        bool show = false;
        switch (type)
        {
            case ScheduleDialogType.DailyTask:
                show = playerQuest.quest_state_ == 2;
                break;
            case ScheduleDialogType.TimeLimit:
                show = playerQuest.quest_state_ == 2;
                // The "open_sysdialog" target and targets whose second bar-separated field is
                // FAMILY never raise a tip unless the quest is claimable.
                if (!show && playerQuest.quest_state_ != 3
                    && !string.IsNullOrEmpty(playerQuest.quest_data_.goOthers_)
                    && !playerQuest.quest_data_.goOthers_.Equals("open_sysdialog"))
                {
                    string[] goParam = playerQuest.quest_data_.goOthers_.Split('|');
                    if (goParam.Length >= 2 && goParam[1].Equals("FAMILY"))
                    {
                        break;
                    }
                    ESubSys subSys = (ESubSys)playerQuest.quest_data_.go_type_;

                    // PVP targets use the PVP system's own limit type instead of one derived from
                    // a ChangeSysPara.
                    if (subSys == ESubSys.PVPSystem)
                    {
                        //如果至少开启讨伐
                        show = PubMethod.CheckSysOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType);
                    }
                    else
                    {
                        int subSubSys = 0;
                        // A goParam1_ that does not parse leaves the child system at 0.
                        int.TryParse(playerQuest.quest_data_.goParam1_, out subSubSys);
                        ChangeSysPara changeSysPara = new ChangeSysPara(true, subSys, subSubSys);
                        show = PubMethod.CheckSysOpen(PubMethod.GetELimitSystemType(changeSysPara));
                    }
                }
                break;
            default:
                break;
        }
        return show;
    }

    /// <summary>
    /// Reads only the last character of the node name as a 1-based gift number, so a name ending in
    /// "2" maps to index 1.
    /// </summary>
    private ScheduleDialogUI.GiftState GetGiftState(string giftName)
    {
        int index = int.Parse(giftName.Substring(giftName.Length - 1)) - 1;
        return GetGiftState(index);
    }

    /// <summary>
    /// A box value of 1 means already taken; a box value of 0 with act_point_ at or above the
    /// threshold of gift index+1 means ready; anything else stays closed. With 60 points and a
    /// threshold of 50, index 0 is Open.
    /// </summary>
    private static ScheduleDialogUI.GiftState GetGiftState(int index)
    {
        ScheduleDialogUI.GiftState state = ScheduleDialogUI.GiftState.Close;
        if (GameClient.game_client_.player_.treasure_box_[index] == 1)
        {
            state = ScheduleDialogUI.GiftState.Empty;
        }

        if (GameClient.game_client_.player_.treasure_box_[index] == 0 && GameClient.game_client_.player_.act_point_ >= (int)GameClient.game_client_.getGlobalVar("GV_ActPointValue" + (index + 1)))
        {
            state = ScheduleDialogUI.GiftState.Open;
        }
        return state;
    }
    /// <summary>
    /// Builds tooltip data for a reward: items and cards fill icon, quality and description from
    /// their records when found, and other reward types take only a description.
    /// </summary>
    public SignRewardTipsData GetRewardTipsData(int reward_type_, int reward_id_, Vector3 pos)
    {
        SignRewardTipsData data = new SignRewardTipsData();
        data.m_type = reward_type_ == (int)GameClient.ERewardType.ERT_Card ? RewardType.Card : reward_type_ == (int)GameClient.ERewardType.ERT_Item ? RewardType.Item : RewardType.Other;
        data.m_position = pos;
        data.m_positionOffset = new Vector3(0, 0, 0);
        if (data.m_type == RewardType.Item)
        {
            GameClient.ItemData itemData = GameClient.game_client_.getItemData((UInt16)reward_id_);
            if (itemData != null)
            {
                data.ItemNormalData.UseAtlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
                data.ItemNormalData.ItemIcon = itemData.itemIcon_;
                data.ItemNormalData.QualityBgName = PubMethod.GetQualityBGName(itemData.sitem_data_.quality_level_, 0, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
                data.ItemNormalData.DebrisIcon = PubMethod.DebrisIcon(itemData.sitem_data_.item_type_);
                data.ItemNormalData.BgSprite = PubMethod.GetDebrisBg(itemData.sitem_data_.item_type_);
                data.ItemNormalData.ItemName = itemData.itemName_;
                data.ItemNormalData.QualityColor = PubMethod.GetQualityColor(itemData.sitem_data_.quality_level_);
                data.m_haveCount = "(拥有" + GameClient.game_client_.item_bag_.getItemCount((UInt16)reward_id_).ToString() + "件)";
                // A need level of 0 is shown as level 1.
                data.m_needLevel = itemData.sitem_data_.need_level_ == 0 ? "1" : itemData.sitem_data_.need_level_.ToString();
                data.m_rewardInfo = PubMethod.GetEquipEffectStringUseForDialog(itemData.item_effects_, itemData.itemOtherDesc_);
                data.m_money = itemData.sitem_data_.sell_coin_;
            }
        }
        else if (data.m_type == RewardType.Card)
        {
            GameCard card = GameClient.game_client_.card_bag_.getGameCard(reward_id_);
            if (card != null)
            {
                data.ItemNormalData.UseAtlas = PubMethod.GetAtlasByAtlasName(card.card_data_.atlasName_);
                data.ItemNormalData.ItemIcon = card.card_data_.cardIcon_;
                data.ItemNormalData.QualityBgName = PubMethod.GetQualityBGName((byte)GameClient.EQualityLevel.EQualityLevel_White);
                data.ItemNormalData.ItemName = card.cardName_;
                data.ItemNormalData.QualityColor = PubMethod.GetQualityColor(card.game_card_.card_official_rank_);
                data.m_haveCount = "(拥有" + GameClient.game_client_.item_bag_.getItemCount((UInt16)reward_id_).ToString() + "件)";
                data.m_rewardInfo = card.card_data_.cardDesc_;
            }
        }
        else
        {
            SpecialItemInfo info = PubMethod.GetSpecialItemInfo((GameClient.ERewardType)reward_type_);
            if (info != null)
            {
                data.m_rewardInfo = info.Des;
            }
        }
        return data;
    }

    /// <summary>
    /// Formats seconds since midnight as hours, minutes and seconds with two digits each, so 3725
    /// gives "01:02:05"; negative input gives an empty string.
    /// </summary>
    private string GetTimeStrByTodaySec(int sec)
    {
        string ret = string.Empty;

        if (sec >= 0)
        {
            ret = (sec / 3600).ToString("D2");
            ret += ":";
            ret += (sec % 3600 / 60).ToString("D2");
            ret += ":";
            ret += (sec % 3600 % 60).ToString("D2");
        }

        return ret;
    }

    /// <summary>
    /// Redraws only when the tab actually changes, so clicking the active toggle again does
    /// nothing.
    /// </summary>
    private void SwitchType(ScheduleDialogType type)
    {
        if(m_curTaskType != type)
        {
            m_curTaskType = type;
            RefreshUI();
        }
    }

    /// <summary>
    /// Dispatches every UI event; para carries a task id, box data or gift node name, depending on
    /// the event type.
    /// </summary>
    private void OnBtnClick(ScheduleDialogEventType eventType, object para)
    {
        if (eventType == ScheduleDialogEventType.Close)
        {
            PubMethod.NormalBackToLastSysCall();
        }
        else if (eventType == ScheduleDialogEventType.DailyTaskToggle)
        {
            SwitchType(ScheduleDialogType.DailyTask);
        }
        else if (eventType == ScheduleDialogEventType.TimeLimitToggle)
        {
            SwitchType(ScheduleDialogType.TimeLimit);
        }
        else if (eventType == ScheduleDialogEventType.SoonToggle)
        {
            SwitchType(ScheduleDialogType.Soon);
        }
        else if (eventType == ScheduleDialogEventType.GetRewardClick)
        {
            // Clearing the flag lets the finish reply for this single quest show its reward
            // dialog.
            m_isGetAll = false;
            int taskId = (int)para;
            EldaRaCore.HandleGMCmd("finishQuest " + taskId);
        }
        else if (eventType == ScheduleDialogEventType.GoToClick)
        {
            int taskId=(int)para;
            PubMethod.OprTaskGoSys(taskId, true);
        }
        else if (eventType == ScheduleDialogEventType.TaskDetail)
        {
            ScheduleDialogUI.ScheduleBoxData boxData = (ScheduleDialogUI.ScheduleBoxData)para;
            if (GameClient.game_client_.quests_.ContainsKey(boxData.TaskId))
            {
                m_curShowDetailTaskId = boxData.TaskId;
                RefreshDetailTask(boxData);
            }
        }
        else if (eventType == ScheduleDialogEventType.CloseDetail)
        {
            m_curShowDetailTaskId = -1;

            m_scheduleDialogUI.HideTaskDetail();
        }
        else if (eventType == ScheduleDialogEventType.GiftClick)
        {
            string giftNode = (string)para;
            // Gift node names end in a four-digit id, and the gift number is that id minus 1000; a
            // name ending in 1002 gives id 1002 and threshold GV_ActPointValue2, and its last
            // digit 2 gives state index 1.
            switch (GetGiftState(giftNode))
            {
                // A closed gift previews its rewards and the activity points still missing before
                // it opens.
                case ScheduleDialogUI.GiftState.Close:
                    List<GameClient.PlayerReward> itemList = null;
                    int id = 0;
                    int.TryParse(giftNode.Substring(giftNode.Length - 4), out id);
                    int type = 0;
                    GameClient.game_client_.getActivityReward(id, 1, out itemList, ref type);
                    ScheduleDialogUI.TaskRewardsPanelData actPointData = new ScheduleDialogUI.TaskRewardsPanelData();
                    actPointData.actPoint = (int)GameClient.game_client_.getGlobalVar("GV_ActPointValue" + (id-1000)) - GameClient.game_client_.player_.act_point_;
                    actPointData.rewards = PubMethod.GetItemNormalDataList(itemList);
                    m_scheduleDialogUI.PreviewActPointReward(actPointData);
                    break;
                // An open gift is claimed on the server; the reply arrives in ShowActPointReward.
                case ScheduleDialogUI.GiftState.Open:
                    int giftId = 0;
                    int.TryParse(giftNode.Substring(giftNode.Length - 4), out giftId);
                    EldaRaCore.HandleGMCmd("getActPointReward " + giftId);
                    break;
                case ScheduleDialogUI.GiftState.Empty:
                    PublicDialogSys.GetInstance().ShowFlashDialog("已经拿走了喂");
                    break;
                default:
                    break;
            }
        }
        else if (eventType == ScheduleDialogEventType.GetAll)
        {
            // The flag makes ShowGetReward skip per-quest dialogs while the server finishes every
            // quest it can.
            m_isGetAll = true;
            EldaRaCore.HandleGMCmd("autoUpdateQuest 1");
        }
        else if (eventType == ScheduleDialogEventType.ReGetRewardClick)
        {
            string icon = string.Empty;
            UIAtlas atlas = null;
            string colstr = string.Empty;
            PubMethod.GetIconNameAndAtlas(GameClient.ECostType.CT_PlayerPoint, 0, out icon, out atlas, out colstr);
            ResourcesLackSys.GetInstance().ShowFunctionWindow(
               (int)EAlertWinType.EAWT_ScheduleDialog_ReGetReward, new List<string> { GV_GetPowerReward.ToString(), "补领体力" },
              new List<string> { icon }, "补领体力", "ScheduleDialog_ReGetReward", "取 消", "确 定");
            m_reGetTaskId = (int)para;
        }
    }

    /// <summary>
    /// For the re-claim confirm window, paraList[0] is the OK flag and paraList[1] the tag; on OK,
    /// the request is sent only if the player can pay the cost.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            List<object> paraList = (List<object>)evt.Para;
            bool isOK = (bool)paraList[0];
            if (isOK)
            {
                if (paraList[1].ToString() == "ScheduleDialog_ReGetReward")
                {
                    if (PubMethod.CheckCanCost(GameClient.ECostType.CT_PlayerPoint, GV_GetPowerReward))
                    {
                        m_isGetAll = false;
                        EldaRaCore.HandleGMCmd("getPowerReward " + m_reGetTaskId);
                    }
                }
            }
        }
        return base.HandleMessageImpl(evt);
    }

    /// <summary>
    /// Claims the common alert event so the event manager routes it to HandleMessageImpl.
    /// </summary>
    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            return true;
        }
        return base.IsHasHandlerImpl(evt);
    }
}
