/*
 * Drives a task and achievement screen whose controls all report through one callback passed in at
 * construction, as an event type plus an optional payload. The constructor looks up the child
 * objects by name and wires each named button to OnBtnClick. ShowHaveTaskBox fills a pool of
 * DailyTaskBoxUI rows from a data list, growing the pool as needed and hiding spare rows. It then
 * asks the grid to reposition and may scroll to one row. Each row turns its clicks into reward, go
 * or detail events that go through the same callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DailyTaskSysUI
{
    const string m_haveTaskBoxPanelName = "Panel_TaskGroups";
    const string m_taskListName = "Panel_TaskList";
    const string m_btnBackName = "Button_Back";
    const string m_btnDailyName = "Toggle_DailyTask";
    const string m_btnAchieveName = "Toggle_Achievement";
    const string m_toggleBgName = "Sprite_Bg";
    const string m_taskDetailPanelName = "TaskDetaliPanel";
    const string m_taskHitName = "Sprite_TaskHint";
    const string m_achievementHitName = "Sprite_AchievementHint";
    const string m_btnGetAllName = "Btn_GetAll";
    GameObject m_sysGO;
    GameObject m_haveTaskBoxGO;
    GameObject m_taskListPanel;
    UIScrollView m_drag;
    UIGrid m_grid;
    GameObject m_taskBoxPrefab;
    GameObject m_taskHitGO;
    GameObject m_achievementHitGO;
    List<DailyTaskBoxUI> m_taskBoxList;
    UIToggle m_dailyTaskCheck;
    UIToggle m_achievementCheck;
    UISprite m_dailyTaskCheckBg;
    UISprite m_achievementCheckBg;
    /// <summary>
    /// Maps button object names to the event each one raises. OnBtnClick looks up the clicked
    /// object's name here, so a button whose name does not match a key raises nothing.
    /// </summary>
    Dictionary<string, DailyTaskSysEventType> m_btnToTypDic;
    Action<DailyTaskSysEventType, object> m_uiEventCall;
    GameObject Btn_GetAll;
    DailyTaskSys m_DailyTaskSys;
    /// <summary>
    /// The scroll view and the grid are both read from the task list panel. Each pooled row is also
    /// created under that panel, so the grid lays out the rows.
    /// </summary>
    public DailyTaskSysUI(GameObject sysGO, GameObject taskBoxPrefab, Action<DailyTaskSysEventType, object> uiEventCall)
    {
        m_sysGO = sysGO;
        m_taskBoxPrefab = taskBoxPrefab;
        m_uiEventCall = uiEventCall;
        m_taskHitGO = TGCommonFunc.GetGameObjectByName(m_sysGO, m_taskHitName);
        m_achievementHitGO = TGCommonFunc.GetGameObjectByName(m_sysGO, m_achievementHitName);
        m_taskListPanel = TGCommonFunc.GetGameObjectByName(m_sysGO, m_taskListName);
        m_drag = m_taskListPanel.GetComponent<UIScrollView>();
        m_grid = m_taskListPanel.GetComponent<UIGrid>();
        m_haveTaskBoxGO = TGCommonFunc.GetGameObjectByName(m_sysGO, m_haveTaskBoxPanelName);
        m_taskBoxList = new List<DailyTaskBoxUI>();
        m_dailyTaskCheck = TGCommonFunc.GetComponentByName<UIToggle>(m_sysGO, m_btnDailyName);
        m_dailyTaskCheckBg = TGCommonFunc.GetComponentByName<UISprite>(m_dailyTaskCheck.gameObject, m_toggleBgName);
        m_achievementCheck = TGCommonFunc.GetComponentByName<UIToggle>(m_sysGO, m_btnAchieveName);
        m_achievementCheckBg = TGCommonFunc.GetComponentByName<UISprite>(m_achievementCheck.gameObject, m_toggleBgName);
        HideTaskDetail();
        m_btnToTypDic = new Dictionary<string, DailyTaskSysEventType>()
        {
            {m_btnBackName,DailyTaskSysEventType.Back },
            {m_btnDailyName,DailyTaskSysEventType.DailyTaskClick },
            {m_btnAchieveName,DailyTaskSysEventType.AchievementClick },
            {m_btnGetAllName,DailyTaskSysEventType.GetAll }
        };
        Btn_GetAll = TGCommonFunc.GetGameObjectByName(m_sysGO, m_btnGetAllName);
        // The get-all button starts hidden until the owner enables it.
        EnbleGetAll(false);
        foreach (KeyValuePair<string, DailyTaskSysEventType> keyValue in m_btnToTypDic)
        {
            GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_sysGO, keyValue.Key);
            // The back button gets the plain click sound, and the tab and get-all buttons get the
            // tab-change sound.
            AudioType audio = AudioType.BtnClick;
            if (!keyValue.Key.Equals(m_btnBackName))
            {
                audio = AudioType.TabChange;
            }
            TGCommonFunc.AddBtnMsg(btnGO, OnBtnClick, UIButtonMsg.Trigger.OnClick, audio);
        }
    }
    /// <summary>
    /// Each row wrapper releases its references first, then the screen's root object is destroyed.
    /// Calling any other method afterwards would hit null fields.
    /// </summary>
    public void Destroy()
    {
        m_haveTaskBoxGO = null;
        m_taskListPanel = null;
        m_drag = null;
        m_grid = null;
        m_taskBoxPrefab = null;
        m_taskHitGO = null;
        m_achievementHitGO = null;
        m_dailyTaskCheck = null;
        m_achievementCheck = null;
        m_dailyTaskCheckBg = null;
        m_achievementCheckBg = null;
        Btn_GetAll = null;
        if (m_taskBoxList != null)
        {
            for (int i = 0; i < m_taskBoxList.Count; i++)
            {
                m_taskBoxList[i].Destroy();
            }
            m_taskBoxList.Clear();
            m_taskBoxList = null;
        }
        UnityEngine.Object.Destroy(m_sysGO);
        m_sysGO = null;
    }
    /// <summary>
    /// Calls SetActive only when the wanted state differs from the current one, so repeated calls
    /// with the same value do nothing.
    /// </summary>
    public void EnbleGetAll(bool enable)
    {
        if (Btn_GetAll != null && Btn_GetAll.activeSelf != enable)
        {
            Btn_GetAll.SetActive(enable);
        }
    }
    /// <summary>
    /// Rows are pooled and never removed. For example, with 3 rows in the pool and 5 data items,
    /// rows 0 to 2 are refilled and rows named "3" and "4" are created. A later call with 2 items
    /// refills rows 0 and 1 and hides rows 2 to 4. reposFinishCall is invoked without a null check.
    /// </summary>
    public void ShowHaveTaskBox(List<DailyTaskBoxData> boxDataList, bool haveFinishTask, bool haveFinishAchievement, int index, Action<int> reposFinishCall)
    {
        HideAll();
        m_haveTaskBoxGO.SetActive(true);
        m_taskHitGO.SetActive(haveFinishTask);
        m_achievementHitGO.SetActive(haveFinishAchievement);
        int i = 0;
        for (; i < boxDataList.Count; i++)
        {
            if (i >= m_taskBoxList.Count)
            {
                GameObject boxGo = PubMethod.GetInstanceGobyPrefab(m_taskBoxPrefab, m_taskListPanel);
                // The row's name is its pool index as a string, so the pool position can be read
                // from the object.
                boxGo.name = i.ToString();
                // A click on the row body becomes a TaskDetail event through OnCheckDetail,
                // separate from the reward and go buttons inside the row.
                TGCommonFunc.AddBtnMsg(boxGo, OnCheckDetail, UIButtonMsg.Trigger.OnClick, AudioType.OpenCell);
                DailyTaskBoxUI taskBoxUi = new DailyTaskBoxUI(boxGo, OnGetRewardClick, OnGoTaskClick);
                m_taskBoxList.Add(taskBoxUi);
            }
            m_taskBoxList[i].SetData(boxDataList[i]);
        }
        // The counter carries on from the fill loop, so only rows past the end of the data are
        // hidden.
        for (; i < m_taskBoxList.Count; i++)
        {
            m_taskBoxList[i].HideUI();
        }
        if (index >= 0)
        {
            // The scroll has to wait for onReposition, because positions are only valid after the
            // grid has repositioned. The handler clears itself so it runs only once.
            m_grid.onReposition = () =>
            {
                m_grid.onReposition = null;
                m_drag.ShowSpecialOne(index);
                reposFinishCall(index);
            };
        }
        else
        {
            // With a negative index there is no scroll target, so the callback runs at once,
            // before the reposition is even requested.
            m_grid.onReposition = null;
            reposFinishCall(index);
        }
        m_grid.repositionNow = true;
        // The scroll resets to its start position right after the reposition is requested. Any
        // jump to a given row happens later, in the onReposition handler.
        m_drag.ResetPosition();
    }
    /// <summary>
    /// Returns null unless the index is in the pool, that row is active in the hierarchy, and the
    /// chosen object has an enabled BoxCollider2D. An empty or null btnName means the row's own
    /// collider; otherwise the child found by that name is used.
    /// </summary>
    public BoxCollider2D GetSpecialBoxCollider(int index, string btnName)
    {
        BoxCollider2D res = null;
        if (index >= 0 && index < m_taskBoxList.Count && m_taskBoxList[index].BoxGO.activeInHierarchy)
        {
            GameObject tempBtn = m_taskBoxList[index].BoxGO;
            if (!string.IsNullOrEmpty(btnName))
            {
                tempBtn = TGCommonFunc.GetGameObjectByName(m_taskBoxList[index].BoxGO, btnName);
            }
            BoxCollider2D boxCollider = tempBtn.GetComponent<BoxCollider2D>();
            if (boxCollider != null && boxCollider.enabled)
            {
                res = boxCollider;
            }
        }
        return res;
    }

    public void ShowTaskDetail(TaskDetailData detailData)
    {
        
    }
    public void HideTaskDetail()
    {
        
    }
    /// <summary>
    /// Write-only. The background sprite is shown while the toggle is off and hidden while it is
    /// on.
    /// </summary>
    public bool DailyTaskToggleValue
    {
        set
        {
            m_dailyTaskCheck.value = value;
            m_dailyTaskCheckBg.gameObject.SetActive(!value);
        }
    }
    public bool AchievementToggleValue
    {
        set
        {
            m_achievementCheck.value = value;
            m_achievementCheckBg.gameObject.SetActive(!value);
        }
    }
    /// <summary>
    /// Hides only the row panel; the hint sprites and toggles keep their state.
    /// </summary>
    public void HideAll()
    {
        m_haveTaskBoxGO.SetActive(false);
    }

    void OnBtnClick(GameObject btnGO)
    {
        if (m_btnToTypDic.ContainsKey(btnGO.name))
        {
            m_uiEventCall(m_btnToTypDic[btnGO.name], null);
        }
    }
    /// <summary>
    /// Finds the pooled row that owns the clicked object by a linear search and sends its current
    /// data with TaskDetail. A click from an object not in the pool raises nothing.
    /// </summary>
    void OnCheckDetail(GameObject boxGO)
    {
        for (int i = 0; i < m_taskBoxList.Count; i++)
        {
            if (m_taskBoxList[i].BoxGO ==boxGO)
            {
                m_uiEventCall(DailyTaskSysEventType.TaskDetail, m_taskBoxList[i].BoxData);
                break;
            }
        }
    }
    /// <summary>
    /// Only the task id from the row's data is passed on, not the whole data object.
    /// </summary>
    void OnGetRewardClick(DailyTaskBoxData data)
    {
        m_uiEventCall(DailyTaskSysEventType.GetRewardClick, data.TaskId);
    }
    void OnGoTaskClick(int taskId)
    {
        m_uiEventCall(DailyTaskSysEventType.GoFinishTaskClick, taskId);
    }
    void OnDetailClick(DailyTaskSysEventType eventType, object para)
    {
        m_uiEventCall(eventType, para);
    }
    public enum DailyTaskSysEventType
    {
        Back,
        TaskDetail,
        CloseDetail,
        DailyTaskClick,
        AchievementClick,
        GetRewardClick,
        GoFinishTaskClick,
        GetAll,
        BackToLobby = Back,     // DailyTaskSys's name for the back button
    }
    /// <summary>
    /// The tabs' quest kinds, as the core numbers a quest's quest_type_ (GameClient.EQuestType).
    /// </summary>
    public enum EDailyBoxType
    {
        Trunk = GameClient.EQuestType.EQuestType_Trunk,
        Honor = GameClient.EQuestType.EQuestType_Achievement,
        Branch = GameClient.EQuestType.EQuestType_Branch,
    }
    /// <summary>
    /// In a row, CanGetReward shows the reward button and ChangeSys shows the go button. Every
    /// other state shows neither button.
    /// </summary>
    public enum EDailyBoxState
    {
        TimeNotSuit,
        CanGetReward,
        ChangeSys,
        Other
    }
    /// <summary>
    /// Display data for one row. DailyTaskBoxUI.SetData reads the title, content, count, atlas,
    /// icon, state and reward list. RewardList starts as an empty list, so a row with no rewards
    /// simply shows no reward slots.
    /// </summary>
    public class DailyTaskBoxData
    {
        public int TaskId;
        public bool IsMain;
        public string BackGroundSpriteName;
        public string TopBackgroundSpriteName;
        public UIAtlas TaskAtlas;
        public string TaskIcon;
        public string TaskStateSpriteName;
        public string OtherName;
        public string TitleContent;
        public string TaskContent;
        public string TaskCount;
        public EDailyBoxState TaskState;
        public List<ItemNormalData> RewardList = new List<ItemNormalData>();
        public int ActPoint;
        public int SortIndex;
    }
    public class TaskDetailData
    {
        public int TaskId;
        public string TitleContent;
        public string TaskContent;
        public List<ItemNormalData> RewardList = new List<ItemNormalData>();
        public EDailyBoxState TaskState;

    }
    /// <summary>
    /// Wraps one pooled row object. It keeps the last data passed to SetData so that its button
    /// callbacks report the current task.
    /// </summary>
    class DailyTaskBoxUI
    {
        const string m_getRewardBtnStr = "Btn_GetReward";
        const string m_stateBgStr = "BackGround_State";
        const string m_topStateStr = "BackGround_TopState";
        const string m_titleContentStr = "Label_TitleContent";
        const string m_taskContentStr = "Label_TaskContent";
        const string m_rewardInfoStr = "RewardInfo";
        const string m_btnGoStr = "Btn_GO";
        const string m_spriteOtherName = "Sprite_Other";
        const string m_taskFlagIconStr = "Sprite_TaskIcon";
        const string m_mainTaskStr = "Sprite_MainTask";
        const string m_taskCountStr = "Label_TaskCount";
        GameObject m_taskBoxGO;

        GameObject m_getRewardBtn;
        GameObject m_btnGo;
        UISprite m_otherSprite;
        GameObject m_mainTask;
        UISprite m_taskIcon;
        UILabel m_titleContent;
        UILabel m_taskContent;
        UILabel m_taskCount;
        /// <summary>
        /// Always exactly two reward slots, found as the children named RewardInfo0 and
        /// RewardInfo1; rewards past the second are never shown.
        /// </summary>
        List<ItemNormalUI> m_rewardBoxList;
        DailyTaskBoxData m_dailyTaskData;

        UITable m_rewardsTable;

        public DailyTaskBoxUI(GameObject taskBoxGO, Action<DailyTaskBoxData> getRewardClick, Action<int> goBtnClick)
        {
            m_taskBoxGO = taskBoxGO;
            m_getRewardBtn = TGCommonFunc.GetGameObjectByName(m_taskBoxGO, m_getRewardBtnStr);
            m_btnGo = TGCommonFunc.GetGameObjectByName(m_taskBoxGO,m_btnGoStr);
         
            m_otherSprite = TGCommonFunc.GetComponentByName<UISprite>(m_taskBoxGO,m_spriteOtherName);
            m_mainTask = TGCommonFunc.GetGameObjectByName(m_taskBoxGO, m_mainTaskStr);
            m_taskIcon= TGCommonFunc.GetComponentByName<UISprite>(m_taskBoxGO, m_taskFlagIconStr);
            m_titleContent = TGCommonFunc.GetComponentByName<UILabel>(m_taskBoxGO,m_titleContentStr);
            m_taskContent= TGCommonFunc.GetComponentByName<UILabel>(m_taskBoxGO, m_taskContentStr);
            m_taskCount= TGCommonFunc.GetComponentByName<UILabel>(m_taskBoxGO, m_taskCountStr);
            m_rewardsTable = TGCommonFunc.GetComponentByName<UITable>(m_taskBoxGO, "Table_Rewards");
            m_rewardBoxList = new List<ItemNormalUI>();
            for (int i = 0; i < 2; i++)
            {
                GameObject boxGo = TGCommonFunc.GetGameObjectByName(m_taskBoxGO,m_rewardInfoStr+i);
                ItemNormalUI rewardBox = new ItemNormalUI(boxGo);
                m_rewardBoxList.Add(rewardBox);
                // Pressing a slot shows its tooltip and releasing it hides the tooltip again.
                TGCommonFunc.AddBtnMsg(boxGo, showTips, UIButtonMsg.Trigger.OnPress, AudioType.OpenCell);
                TGCommonFunc.AddBtnMsg(boxGo, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.OpenCell);
            }
            // The handlers read m_dailyTaskData when clicked, not when wired, so after the row is
            // refilled for another task they report the new one.
            TGCommonFunc.AddBtnMsg(m_getRewardBtn, delegate (GameObject btnGO)
            {
                if (getRewardClick != null)
                {
                    getRewardClick(m_dailyTaskData);
                }
            }, UIButtonMsg.Trigger.OnClick, AudioType.OpenCell);

            TGCommonFunc.AddBtnMsg(m_btnGo, delegate (GameObject btnGO)
            {
                if (getRewardClick != null)
                {
                    goBtnClick(m_dailyTaskData.TaskId);
                }
            }, UIButtonMsg.Trigger.OnClick, AudioType.OpenCell);
        }
        /// <summary>
        /// Releases references only; the row's GameObject is left for the owner to destroy along
        /// with its parent.
        /// </summary>
        public void Destroy()
        {
            m_getRewardBtn = null;
            m_btnGo = null;
            m_otherSprite = null;
            m_mainTask = null;
            m_taskIcon = null;
            m_titleContent = null;
            m_taskContent = null;
            m_taskCount = null;
            m_rewardsTable = null;
            if (m_rewardBoxList != null)
            {
                for (int i = 0; i < m_rewardBoxList.Count; i++)
                {
                    m_rewardBoxList[i].Destory();
                }
                m_rewardBoxList.Clear();
                m_rewardBoxList = null;
            }
            m_taskBoxGO = null;
        }
        /// <summary>
        /// Matches the pressed object against the slots and shows the tooltip of the first match,
        /// placed on the UI camera.
        /// </summary>
        void showTips(GameObject btn)
        {
            for (int i = 0; i < m_rewardBoxList.Count; i++)
            {
                if (m_rewardBoxList[i].BoxGO == btn)
                {
                    CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_rewardBoxList[i].DialogData, btn, 0);
                    break;
                }
            }
        }
        void hideTips(GameObject btn)
        {
            CommonTipsManager.getInstance().hideTips();
        }
        /// <summary>
        /// Reactivates a pooled row that may have been hidden, then overwrites every field. The
        /// other-sprite and main-task marker are always hidden here, whatever the data says.
        /// </summary>
        public void SetData(DailyTaskBoxData dailyTaskData)
        {
            if (!m_taskBoxGO.activeSelf)
            {
                m_taskBoxGO.SetActive(true);
            }
            m_dailyTaskData =dailyTaskData;
            m_titleContent.text = m_dailyTaskData.TitleContent;
            m_otherSprite.gameObject.SetActive(false);
            m_getRewardBtn.SetActive(dailyTaskData.TaskState == EDailyBoxState.CanGetReward);
            m_btnGo.SetActive(dailyTaskData.TaskState == EDailyBoxState.ChangeSys);
            m_taskIcon.atlas = m_dailyTaskData.TaskAtlas;
            m_taskIcon.spriteName = m_dailyTaskData.TaskIcon;
            m_mainTask.SetActive(false);
            // The content text gets an NGUI colour tag in front; title and count are shown as
            // given.
            m_taskContent.text = "[85d8ff]"+ m_dailyTaskData.TaskContent;
            m_taskCount.text = m_dailyTaskData.TaskCount;
            // Each slot is hidden first so that a slot left over from earlier data does not stay
            // visible. A slot is shown only if the list has an item at that index and its
            // RewardType is not 12. A count of 5 is shown as "X5".
            for (int i = 0; i < m_rewardBoxList.Count; i++)
            {
                m_rewardBoxList[i].Hide();
                if (i<dailyTaskData.RewardList.Count && dailyTaskData.RewardList[i].RewardType!=12)
                {
                    m_rewardBoxList[i].Show(dailyTaskData.RewardList[i], "X" + dailyTaskData.RewardList[i].ItemCount);
                }
            }
            // The table is repositioned so the layout follows the slots just shown or hidden. It
            // is skipped when the row has no Table_Rewards child.
            if (m_rewardsTable!=null)
            {
                m_rewardsTable.Reposition();
            }
        }
        public void HideUI()
        {
            if (m_taskBoxGO.activeSelf)
            {
                m_taskBoxGO.SetActive(false);
            }
        }
        public GameObject BoxGO
        {
            get
            {
                return m_taskBoxGO;
            }
        }
        public DailyTaskBoxData BoxData
        {
            get
            {
                return m_dailyTaskData;
            }
        }
    }

    /// <summary>
    /// Reward slot view for an icon, a count label and a background sprite.
    /// </summary>
    public class RewardInfoBox
    {
        const string m_rewardIconName = "Sprite_RewardIcon";
        const string m_rewardCountName = "Label_RewardCount";
        const string m_rewardBgName = "Sprite_Bg";

        GameObject m_boxGO;
        UISprite m_rewardIcon;
        UILabel m_rewardLabel;
        GameObject m_rewardBg;
        public RewardInfoBox(GameObject boxGO)
        {
            m_boxGO = boxGO;
            m_rewardIcon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_rewardIconName);
            m_rewardLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_rewardCountName);
            m_rewardBg = TGCommonFunc.GetGameObjectByName(m_boxGO, m_rewardBgName);
        }
        /// <summary>
        /// A null reward hides the slot and stops there. Otherwise the atlas is replaced only when
        /// one is given, so the icon keeps its previous atlas when UseAtlas is null.
        /// </summary>
        public void SetData(ItemNormalData rewardInfo)
        {
            m_boxGO.SetActive(rewardInfo != null);
            if (rewardInfo == null)
            {
                return;
            }
            if (rewardInfo.UseAtlas!=null)
            {
                m_rewardIcon.atlas = rewardInfo.UseAtlas;
            }
            m_rewardIcon.spriteName = rewardInfo.ItemIcon;
            // RewardType 0 gets one colour tag for the count and every other type gets the other.
            // The background sprite is shown only for types 4 and 9.
            string color = rewardInfo.RewardType == 0 ? "[ffdc5a]" : "[e0edf3]";
            m_rewardLabel.text = color + "X" + rewardInfo.ItemCount;
            m_rewardBg.SetActive(rewardInfo.RewardType == 4 || rewardInfo.RewardType == 9);
            m_boxGO.SetActive(true);
        }
        public void HideUI()
        {
            m_boxGO.SetActive(false);
        }
    }
}
