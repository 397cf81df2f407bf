/*
 * Builds and drives a task schedule dialog made of NGUI widgets, all found by child object name
 * under one root placed beneath the UI camera object. Every user action becomes a call to the
 * caller's Action<ScheduleDialogEventType, object>, with a payload of null, a task id, a row's
 * data or a gift object's name. Task rows are pooled in m_scheduleBoxList, grown on demand and
 * hidden when surplus. The detail popup and the rewards preview are created lazily on first use,
 * while the activity point panel is built in the constructor. Each reward claim first checks
 * whether the player's exp has already reached the level's next_exp_, and while PreserveSetting's
 * BNeedMaxLvExp is set it asks for confirmation before sending the event.
 */
using System;
using System.Collections.Generic;
using table;
using UnityEngine;

public class ScheduleDialogUI
{
	/// <summary>
	/// Resource path of the dialog prefab, matching the literal that the first constructor
	/// instantiates under the UI camera object.
	/// </summary>
	private const string m_scheduleSysName = "ScheduleDialog/ScheduleDialog";

	/// <summary>
	/// Path of the per-row prefab; ShowScheduleBox makes one instance for each row beyond the
	/// current pool size.
	/// </summary>
	private const string m_scheduleBoxName = "ScheduleDialog/ScheduleBox";

	private const string m_haveTaskBoxPanelName = "Panel_TaskGroups";

	private const string m_actPointPanelName = "Panel_ActPoint";

	private const string m_taskRewardsPanelName = "RewardsPanel";

	private const string m_taskListName = "Panel_TaskList";

	private const string m_btnBackName = "Button_Back";

	private const string m_toggleDailyName = "Toggle_DailyTask";

	private const string m_toggleTimeLimitName = "Toggle_TimeLimit";

	private const string m_toggleSoonName = "Toggle_Soon";

	private const string m_taskDetailPanelName = "TaskDetaliPanel";

	private const string m_taskHintName = "Sprite_TaskHint";

	private const string m_timeLimitHintName = "Sprite_TimeLimitHint";

	private const string m_btnGetAllName = "Btn_GetAll";

	private GameObject m_root;

	private GameObject m_haveTaskBoxGO;

	private GameObject m_taskListPanel;

	private UIScrollView m_drag;

	private UIGrid m_grid;

	private GameObject m_taskHintGO;

	private GameObject m_timeLimitHintGO;

	/// <summary>
	/// Row pool in which entry i shows row i of the latest list. It only grows, surplus entries are
	/// hidden instead of removed, and Destroy empties it.
	/// </summary>
	private List<ScheduleDialogUI.SchedulekBoxUI> m_scheduleBoxList;

	/// <summary>
	/// Null until the first ShowTaskDetail call, and set back to null by Destroy.
	/// </summary>
	private ScheduleDialogUI.TaskDetailPanelUI m_taskDetailPanel;

	private UIToggle m_dailyTaskToggle;

	private UIToggle m_timeLimitToggle;

	private UIToggle m_soonToggle;

	/// <summary>
	/// Child object name to event type. The constructors use the keys to find and wire the buttons,
	/// and OnBtnClick uses the clicked object's name to look up the event, so each button's
	/// GameObject name must equal its key.
	/// </summary>
	private Dictionary<string, ScheduleDialogEventType> m_btnToTypDic;

	/// <summary>
	/// Sink for every event the dialog and its sub panels raise. It is passed on to ActPointPanel
	/// and TaskRewardsPanel, and the detail panel reaches it through OnDetailClick.
	/// </summary>
	private Action<ScheduleDialogEventType, object> m_uiEventCall;

	private GameObject Btn_GetAll;

	/// <summary>
	/// Row count above which the rows' drag scripts are enabled. With 7 rows EnableDrag(true) runs
	/// on every shown box; with 6 or fewer the list cannot be dragged.
	/// </summary>
	private int HOLDCOUNT = 6;

	private ScheduleDialogUI.ActPointPanel m_actPointPanel;

	private ScheduleDialogUI.TaskRewardsPanel m_taskRewardsPanel;

	/// <summary>
	/// Set by ShowScheduleBox: true when the latest list has at least one row that is CanGetReward
	/// with exp &gt; 0. OnBtnClick runs the full-exp check for Get All only while it is true.
	/// </summary>
	private bool bo;

	/// <summary>
	/// These setters push a tab's selected state into its UIToggle and cannot be read back.
	/// </summary>
	public bool DailyTaskToggleValue
	{
		set
		{
			this.m_dailyTaskToggle.value = value;
		}
	}

	public bool TimeLimitToggleValue
	{
		set
		{
			this.m_timeLimitToggle.value = value;
		}
	}

	public bool SoonToggleValue
	{
		set
		{
			this.m_soonToggle.value = value;
		}
	}

	/// <summary>
	/// The lookups below all search under m_root, so m_root must be assigned first. Btn_GetAll must
	/// be found before EnbleGetAll hides it.
	/// </summary>
	public ScheduleDialogUI(Action<ScheduleDialogEventType, object> uiEventCall)
	{
		GameObject uICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		this.m_root = PubMethod.GetInstanceGObyPath("ScheduleDialog/ScheduleDialog", uICameraGO);
		this.m_uiEventCall = uiEventCall;
		this.m_taskHintGO = TGCommonFunc.GetGameObjectByName(this.m_root, "Sprite_TaskHint");
		this.m_timeLimitHintGO = TGCommonFunc.GetGameObjectByName(this.m_root, "Sprite_TimeLimitHint");
		this.m_taskListPanel = TGCommonFunc.GetGameObjectByName(this.m_root, "Panel_TaskList");
		// Scroll view and grid sit on the same task list object; new rows are parented there so
		// the grid lays them out.
		this.m_drag = this.m_taskListPanel.GetComponent<UIScrollView>();
		this.m_grid = this.m_taskListPanel.GetComponent<UIGrid>();
		this.m_haveTaskBoxGO = TGCommonFunc.GetGameObjectByName(this.m_root, "Panel_TaskGroups");
		this.m_scheduleBoxList = new List<ScheduleDialogUI.SchedulekBoxUI>();
		this.m_dailyTaskToggle = TGCommonFunc.GetComponentByName<UIToggle>(this.m_root, "Toggle_DailyTask");
		this.m_timeLimitToggle = TGCommonFunc.GetComponentByName<UIToggle>(this.m_root, "Toggle_TimeLimit");
		this.m_soonToggle = TGCommonFunc.GetComponentByName<UIToggle>(this.m_root, "Toggle_Soon");
		this.Btn_GetAll = TGCommonFunc.GetGameObjectByName(this.m_root, "Btn_GetAll");
		// Get All starts hidden; only an external EnbleGetAll(true) shows it.
		this.EnbleGetAll(false);
		this.bo = false;
        this.m_btnToTypDic = new Dictionary<string, ScheduleDialogEventType>
        {
            {
                "Button_Back",
                ScheduleDialogEventType.Back
            },
            {
                "Toggle_DailyTask",
                ScheduleDialogEventType.DailyTaskToggle
            },
            {
                "Toggle_TimeLimit",
                ScheduleDialogEventType.TimeLimitToggle
            },
            {
                "Toggle_Soon",
                ScheduleDialogEventType.SoonToggle
            },
            {
                "Btn_GetAll",
                ScheduleDialogEventType.GetAll
            }
        };
        // Wires each mapped name to OnBtnClick. Back plays the BtnClick sound and every tab or Get
        // All plays TabChange.
        foreach (string btnName in this.m_btnToTypDic.Keys)
		{
			GameObject btnGO = TGCommonFunc.GetGameObjectByName(this.m_root, btnName);
			AudioType audioType = AudioType.BtnClick;
			if (!btnName.Equals("Button_Back"))
			{
				audioType = AudioType.TabChange;
			}
			TGCommonFunc.AddBtnMsg(btnGO, new UIMsgDelegate(this.OnBtnClick), UIButtonMsg.Trigger.OnClick, audioType);
		}
		// The activity panel's own constructor hides it until ShowActPointPanel supplies data.
		this.m_actPointPanel = new ScheduleDialogUI.ActPointPanel(TGCommonFunc.GetGameObjectByName(this.m_root, "Panel_ActPoint"), this.m_uiEventCall);
	}

	/// <summary>
	/// Same setup as the path based constructor, but clones an already loaded prefab. When obj is
	/// null it returns before any field is set.
	/// </summary>
	public ScheduleDialogUI(UnityEngine.Object obj, Action<ScheduleDialogEventType, object> uiEventCall)
	{
		if (obj == null)
		{
			return;
		}
		GameObject uICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		this.m_root = (UnityEngine.Object.Instantiate(obj) as GameObject);
		// Places the clone relative to the UI camera object before any child lookup runs.
		PubMethod.DefineChildPosition(this.m_root, uICameraGO);
		this.m_uiEventCall = uiEventCall;
		this.m_taskHintGO = TGCommonFunc.GetGameObjectByName(this.m_root, "Sprite_TaskHint");
		this.m_timeLimitHintGO = TGCommonFunc.GetGameObjectByName(this.m_root, "Sprite_TimeLimitHint");
		this.m_taskListPanel = TGCommonFunc.GetGameObjectByName(this.m_root, "Panel_TaskList");
		this.m_drag = this.m_taskListPanel.GetComponent<UIScrollView>();
		this.m_grid = this.m_taskListPanel.GetComponent<UIGrid>();
		this.m_haveTaskBoxGO = TGCommonFunc.GetGameObjectByName(this.m_root, "Panel_TaskGroups");
		this.m_scheduleBoxList = new List<ScheduleDialogUI.SchedulekBoxUI>();
		this.m_dailyTaskToggle = TGCommonFunc.GetComponentByName<UIToggle>(this.m_root, "Toggle_DailyTask");
		this.m_timeLimitToggle = TGCommonFunc.GetComponentByName<UIToggle>(this.m_root, "Toggle_TimeLimit");
		this.m_soonToggle = TGCommonFunc.GetComponentByName<UIToggle>(this.m_root, "Toggle_Soon");
		this.Btn_GetAll = TGCommonFunc.GetGameObjectByName(this.m_root, "Btn_GetAll");
		this.EnbleGetAll(false);
		this.bo = false;
        this.m_btnToTypDic = new Dictionary<string, ScheduleDialogEventType>
        {
            {
                "Button_Back",
                ScheduleDialogEventType.Back
            },
            {
                "Toggle_DailyTask",
                ScheduleDialogEventType.DailyTaskToggle
            },
            {
                "Toggle_TimeLimit",
                ScheduleDialogEventType.TimeLimitToggle
            },
            {
                "Toggle_Soon",
                ScheduleDialogEventType.SoonToggle
            },
            {
                "Btn_GetAll",
                ScheduleDialogEventType.GetAll
            }
        };
        foreach (string btnName in this.m_btnToTypDic.Keys)
		{
			GameObject btnGO = TGCommonFunc.GetGameObjectByName(this.m_root, btnName);
			AudioType audioType = AudioType.BtnClick;
			if (!btnName.Equals("Button_Back"))
			{
				audioType = AudioType.TabChange;
			}
			TGCommonFunc.AddBtnMsg(btnGO, new UIMsgDelegate(this.OnBtnClick), UIButtonMsg.Trigger.OnClick, audioType);
		}
		this.m_actPointPanel = new ScheduleDialogUI.ActPointPanel(TGCommonFunc.GetGameObjectByName(this.m_root, "Panel_ActPoint"), this.m_uiEventCall);
	}

	/// <summary>
	/// Does nothing when the button was not found or already has the requested active state.
	/// </summary>
	public void EnbleGetAll(bool enable)
	{
		if (!(this.Btn_GetAll == null) && this.Btn_GetAll.activeSelf != enable)
		{
			this.Btn_GetAll.SetActive(enable);
		}
	}

	/// <summary>
	/// SetData fills the slider and gifts and then makes the panel visible.
	/// </summary>
	public void ShowActPointPanel(ScheduleDialogUI.ActPointPanelData data)
	{
		this.m_actPointPanel.SetData(data);
	}

	/// <summary>
	/// Binds a list to the pooled rows. With 8 pooled boxes and 5 items, boxes 0 to 4 get data and
	/// 5 to 7 are hidden. With 10 items and 8 boxes, two new boxes named "8" and "9" are created,
	/// and all ten allow drag because 10 &gt; 6.
	/// </summary>
	public void ShowScheduleBox(List<ScheduleDialogUI.ScheduleBoxData> dailyTaskDataList, bool dailyTaskHint, bool timeLimitHint, int index, Action<int> reposFinishCall)
	{
		this.m_haveTaskBoxGO.SetActive(true);
		this.m_taskHintGO.SetActive(dailyTaskHint);
		this.m_timeLimitHintGO.SetActive(timeLimitHint);
		bool enable = dailyTaskDataList.Count > this.HOLDCOUNT;
		int i = 0;
		// bo is reset in the loop header so it reflects only the list being shown now.
		for (this.bo = false; i < dailyTaskDataList.Count; i++)
		{
			if (i >= this.m_scheduleBoxList.Count)
			{
				GameObject boxGO = PubMethod.GetInstanceGObyPath("ScheduleDialog/ScheduleBox", this.m_taskListPanel);
				// The name is the row index at creation time; OnCheckDetail finds rows by object
				// reference, not by this name.
				boxGO.name = i.ToString();
				// A click anywhere on the box opens the detail view through OnCheckDetail.
				TGCommonFunc.AddBtnMsg(boxGO, new UIMsgDelegate(this.OnCheckDetail), UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
				// The row wrapper receives the three claim and navigation handlers, which read the
				// row's current data at click time.
				ScheduleDialogUI.SchedulekBoxUI item = new ScheduleDialogUI.SchedulekBoxUI(boxGO, new Action<ScheduleDialogUI.ScheduleBoxData>(this.OnGetRewardClick), new Action<int>(this.OnGoTaskClick), new Action<ScheduleDialogUI.ScheduleBoxData>(this.OnReGetRewardClick));
				this.m_scheduleBoxList.Add(item);
			}
			this.m_scheduleBoxList[i].SetData(dailyTaskDataList[i]);
			this.m_scheduleBoxList[i].EnableDrag(enable);
			// The first row that is CanGetReward with exp > 0 sets bo; later rows skip the test.
			if (!this.bo && dailyTaskDataList[i].TaskState == EScheduleBoxState.CanGetReward && dailyTaskDataList[i].exp > 0)
			{
				this.bo = true;
			}
		}
		// j starts at the list length, so only boxes left over from a longer earlier list are
		// hidden.
		for (int j = i; j < this.m_scheduleBoxList.Count; j++)
		{
			this.m_scheduleBoxList[j].HideUI();
		}
		// With index 3, the grid's next layout pass scrolls row 3 into view and then calls
		// reposFinishCall(3). With a negative index, any earlier handler is cleared and
		// reposFinishCall runs at once, before layout.
		if (index >= 0)
		{
			// Assigning replaces the previous handler, so only the latest call's index is
			// honoured.
			this.m_grid.onReposition = delegate
			{
				this.m_drag.ShowSpecialOne(index);
				reposFinishCall(index);
			};
		}
		else
		{
			this.m_grid.onReposition = null;
			reposFinishCall(index);
		}
		// UIGrid lays out its children on its next update, which is when onReposition fires.
		this.m_grid.repositionNow = true;
		// Resets the scroll view's position for the refreshed list.
		this.m_drag.ResetPosition();
	}

	/// <summary>
	/// Same binding as ShowScheduleBox, but each new row is cloned from obj. _params must hold, in
	/// order, the row list, the daily hint flag, the time limit hint flag, the index and the
	/// Action&lt;int&gt;; unboxing the bool and int entries throws InvalidCastException if the
	/// types differ.
	/// </summary>
	private void ShowScheduleBoxCallBack(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}
		List<ScheduleDialogUI.ScheduleBoxData> list = _params[0] as List<ScheduleDialogUI.ScheduleBoxData>;
		bool showTaskHint = (bool)_params[1];
		bool showTimeLimitHint = (bool)_params[2];
		int index = (int)_params[3];
		Action<int> reposFinishCall = _params[4] as Action<int>;
		this.m_haveTaskBoxGO.SetActive(true);
		this.m_taskHintGO.SetActive(showTaskHint);
		this.m_timeLimitHintGO.SetActive(showTimeLimitHint);
		bool enable = list.Count > this.HOLDCOUNT;
		int i = 0;
		for (this.bo = false; i < list.Count; i++)
		{
			if (i >= this.m_scheduleBoxList.Count)
			{
				// Clones the supplied prefab for each row beyond the pool size and places it under
				// the task list panel.
				GameObject gameObject = UnityEngine.Object.Instantiate(obj) as GameObject;
				PubMethod.DefineChildPosition(gameObject, this.m_taskListPanel);
				gameObject.name = i.ToString();
				TGCommonFunc.AddBtnMsg(gameObject, new UIMsgDelegate(this.OnCheckDetail), UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
				ScheduleDialogUI.SchedulekBoxUI item = new ScheduleDialogUI.SchedulekBoxUI(gameObject, new Action<ScheduleDialogUI.ScheduleBoxData>(this.OnGetRewardClick), new Action<int>(this.OnGoTaskClick), new Action<ScheduleDialogUI.ScheduleBoxData>(this.OnReGetRewardClick));
				this.m_scheduleBoxList.Add(item);
			}
			this.m_scheduleBoxList[i].SetData(list[i]);
			this.m_scheduleBoxList[i].EnableDrag(enable);
			if (!this.bo && list[i].TaskState == EScheduleBoxState.CanGetReward && list[i].exp > 0)
			{
				this.bo = true;
			}
		}
		for (int j = i; j < this.m_scheduleBoxList.Count; j++)
		{
			this.m_scheduleBoxList[j].HideUI();
		}
		if (index >= 0)
		{
			this.m_grid.onReposition = delegate
			{
				this.m_drag.ShowSpecialOne(index);
				reposFinishCall(index);
			};
		}
		else
		{
			this.m_grid.onReposition = null;
			reposFinishCall(index);
		}
		this.m_grid.repositionNow = true;
		this.m_drag.ResetPosition();
	}

	/// <summary>
	/// Returns the enabled BoxCollider2D of row index, or of its child named btnName when that is
	/// not empty. For example (2, "Btn_GO") gives row 2's go button collider. The result is null
	/// when the index is out of range, the row is not active in the hierarchy, or the collider is
	/// missing or disabled.
	/// </summary>
	public BoxCollider2D GetSpecialBoxCollider(int index, string btnName)
	{
		BoxCollider2D boxCollider2D = null;
		if (index >= 0 && index < this.m_scheduleBoxList.Count && this.m_scheduleBoxList[index].BoxGO.activeInHierarchy)
		{
			GameObject gameObject = this.m_scheduleBoxList[index].BoxGO;
			if (!string.IsNullOrEmpty(btnName))
			{
				gameObject = TGCommonFunc.GetGameObjectByName(this.m_scheduleBoxList[index].BoxGO, btnName);
			}
			BoxCollider2D btnCollider = gameObject.GetComponent<BoxCollider2D>();
			if (btnCollider != null && btnCollider.enabled)
			{
				boxCollider2D = btnCollider;
			}
		}
		return boxCollider2D;
	}

	/// <summary>
	/// Builds the detail popup under m_root on first use; its events reach m_uiEventCall through
	/// OnDetailClick.
	/// </summary>
	public void ShowTaskDetail(ScheduleDialogUI.TaskDetailData detailData)
	{
		if (this.m_taskDetailPanel == null)
		{
			this.m_taskDetailPanel = new ScheduleDialogUI.TaskDetailPanelUI(this.m_root, new Action<ScheduleDialogEventType, object>(this.OnDetailClick));
		}
		this.m_taskDetailPanel.Show(detailData);
	}

	/// <summary>
	/// Callback form of ShowTaskDetail. _params[0] carries the TaskDetailData, and obj is the popup
	/// prefab, used only if the popup does not exist yet.
	/// </summary>
	private void ShowTaskDetailCallBack(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}
		ScheduleDialogUI.TaskDetailData detailData = _params[0] as ScheduleDialogUI.TaskDetailData;
		if (this.m_taskDetailPanel == null)
		{
			this.m_taskDetailPanel = new ScheduleDialogUI.TaskDetailPanelUI(obj, this.m_root, new Action<ScheduleDialogEventType, object>(this.OnDetailClick));
		}
		this.m_taskDetailPanel.Show(detailData);
	}

	/// <summary>
	/// The rewards panel hides itself in its constructor; ShowTaskRewardsPanel activates it again.
	/// </summary>
	public void PreviewActPointReward(ScheduleDialogUI.TaskRewardsPanelData data)
	{
		if (this.m_taskRewardsPanel == null)
		{
			this.m_taskRewardsPanel = new ScheduleDialogUI.TaskRewardsPanel(this.m_root, this.m_uiEventCall);
		}
		this.m_taskRewardsPanel.ShowTaskRewardsPanel(data);
	}

	/// <summary>
	/// Callback form of PreviewActPointReward; _params[0] carries the TaskRewardsPanelData.
	/// </summary>
	private void PreviewActPointRewardCallBack(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}
		ScheduleDialogUI.TaskRewardsPanelData data = _params[0] as ScheduleDialogUI.TaskRewardsPanelData;
		if (this.m_taskRewardsPanel == null)
		{
			this.m_taskRewardsPanel = new ScheduleDialogUI.TaskRewardsPanel(obj, this.m_root, this.m_uiEventCall);
		}
		this.m_taskRewardsPanel.ShowTaskRewardsPanel(data);
	}

	public void HideTaskDetail()
	{
		this.m_taskDetailPanel.HideUI();
	}

	/// <summary>
	/// Clicks on names outside m_btnToTypDic are ignored. Only Get All, and only while bo and
	/// BNeedMaxLvExp are both true, goes through the full-exp check; every other mapped button
	/// sends its event straight away.
	/// </summary>
	private void OnBtnClick(GameObject btnGO)
	{
		if (!this.m_btnToTypDic.ContainsKey(btnGO.name))
		{
			return;
		}
		if (this.bo && PreserveSetting.GetInstance().BNeedMaxLvExp && this.m_btnToTypDic[btnGO.name] == ScheduleDialogEventType.GetAll)
		{
			GameClient.SUserPlayer player_ = GameClient.game_client_.player_;
			// Without player data the check is skipped and the event is sent.
			if (player_ == null)
			{
				this.GetRewardClick_MAXEXP(this.m_btnToTypDic[btnGO.name]);
				return;
			}
			GameClient.SPlayerExpData playerExpData = EldaRaCore.GetIntance().getPlayerExpData(player_.player_level_);
			// next_exp_ is cast through ulong to long, so both sides compare as 64-bit signed
			// values. At exp 500 with next_exp_ 500 the player counts as full and the prompt
			// appears; at 499 the event is sent directly.
			if (playerExpData != null && (long)player_.player_exp_ >= (long)((ulong)playerExpData.next_exp_))
			{
				// Only RightBtn sends the event. Whatever the choice, BNeedMaxLvExp becomes the
				// opposite of the dialog's toggle, so ticking it turns off the prompt for later
				// claims.
				PublicDialogSys.GetInstance().ShowTextDialog("亲爱的玩家您当前经验已满，将无法获得经验，是否继续？", delegate(DialogEventType type, object o)
				{
					if (type == DialogEventType.RightBtn)
					{
						this.GetRewardClick_MAXEXP(this.m_btnToTypDic[btnGO.name]);
					}
					PreserveSetting.GetInstance().BNeedMaxLvExp = !PublicDialogSys.GetInstance().GetTextToggleValue();
				}, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");
				return;
			}
			this.GetRewardClick_MAXEXP(this.m_btnToTypDic[btnGO.name]);
			return;
		}
		else
		{
			this.GetRewardClick_MAXEXP(this.m_btnToTypDic[btnGO.name]);
		}
	}

	/// <summary>
	/// Sends an event with a null payload; without a sink this is a no-op.
	/// </summary>
	private void GetRewardClick_MAXEXP(ScheduleDialogEventType cheduleDialogEventType)
	{
		if (this.m_uiEventCall != null)
		{
			this.m_uiEventCall(cheduleDialogEventType, null);
		}
	}

	/// <summary>
	/// Finds the clicked box by reference and sends TaskDetail with that row's data as payload; a
	/// box not in the pool sends nothing.
	/// </summary>
	private void OnCheckDetail(GameObject boxGO)
	{
		for (int i = 0; i < this.m_scheduleBoxList.Count; i++)
		{
			if (this.m_scheduleBoxList[i].BoxGO == boxGO)
			{
				this.m_uiEventCall(ScheduleDialogEventType.TaskDetail, this.m_scheduleBoxList[i].BoxData);
				break;
			}
		}
	}

	/// <summary>
	/// Per-row claim. The check is gated on this row's own exp &gt; 0, not on bo, and the payload
	/// is the row's TaskId.
	/// </summary>
	private void OnGetRewardClick(ScheduleDialogUI.ScheduleBoxData data)
	{
		if (PreserveSetting.GetInstance().BNeedMaxLvExp && data.exp > 0)
		{
			GameClient.SUserPlayer player_ = GameClient.game_client_.player_;
			if (player_ == null)
			{
				this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, data.TaskId);
				return;
			}
			GameClient.SPlayerExpData playerExpData = EldaRaCore.GetIntance().getPlayerExpData(player_.player_level_);
			if (playerExpData != null && (long)player_.player_exp_ >= (long)((ulong)playerExpData.next_exp_))
			{
				PublicDialogSys.GetInstance().ShowTextDialog("亲爱的玩家您当前经验已满，将无法获得经验，是否继续？", delegate(DialogEventType type, object o)
				{
					if (type == DialogEventType.RightBtn)
					{
						this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, data.TaskId);
					}
					PreserveSetting.GetInstance().BNeedMaxLvExp = !PublicDialogSys.GetInstance().GetTextToggleValue();
				}, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");
				return;
			}
			this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, data.TaskId);
			return;
		}
		else
		{
			this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, data.TaskId);
		}
	}

	/// <summary>
	/// Overload that sends the task id as the payload.
	/// </summary>
	private void GetRewardClick_MAXEXP(ScheduleDialogEventType cheduleDialogEventType, int taskId)
	{
		if (this.m_uiEventCall != null)
		{
			this.m_uiEventCall(cheduleDialogEventType, taskId);
		}
	}

	/// <summary>
	/// Re-claim and go-to events carry the task id and skip the exp confirmation.
	/// </summary>
	private void OnReGetRewardClick(ScheduleDialogUI.ScheduleBoxData data)
	{
		this.m_uiEventCall(ScheduleDialogEventType.ReGetRewardClick, data.TaskId);
	}

	private void OnGoTaskClick(int taskId)
	{
		this.m_uiEventCall(ScheduleDialogEventType.GoToClick, taskId);
	}

	/// <summary>
	/// Passes the detail popup's close, go and claim events on unchanged.
	/// </summary>
	private void OnDetailClick(ScheduleDialogEventType eventType, object para)
	{
		this.m_uiEventCall(eventType, para);
	}

	/// <summary>
	/// Only deactivates the root; pooled rows and panels stay for reuse.
	/// </summary>
	public void Hide()
	{
		if (this.m_root != null)
		{
			this.m_root.SetActive(false);
		}
	}

	/// <summary>
	/// Clears each row's atlas reference and empties the pool before destroying the root.
	/// Destroying the root also removes the rows, popup and rewards panel parented beneath it, so
	/// the lazy panel fields are nulled with it.
	/// </summary>
	public void Destroy()
	{
		for (int i = 0; i < this.m_scheduleBoxList.Count; i++)
		{
			this.m_scheduleBoxList[i].ClearResReferenced();
		}
		this.m_scheduleBoxList.Clear();
		if (this.m_root != null)
		{
			UnityEngine.Object.Destroy(this.m_root);
			this.m_root = null;
			this.m_taskDetailPanel = null;
			this.m_taskRewardsPanel = null;
		}
	}

	/// <summary>
	/// Popup for one task: icon, title, count, time, level, exp, content, activity points, a fixed
	/// set of reward slots, and go and claim buttons. It raises events through detailEvent and
	/// hides only when the owner calls HideUI.
	/// </summary>
	private class TaskDetailPanelUI
	{
		private const string m_closeBtnName = "Btn_Close";

		private const string m_closeBgName = "Btn_CloseBg";

		private const string m_taskIconName = "Sprite_TaskIcon";

		private const string m_titleLabelName = "Label_Title";

		private const string m_taskCountPreName = "Label_TaskCountPre";

		private const string m_taskCountName = "Label_TaskCount";

		private const string m_timeLabelName = "Label_Time";

		private const string m_levelLimitName = "Label_LevelLimit";

		private const string m_expLabelName = "Label_Exp";

		private const string m_taskContentName = "Label_TaskContent";

		private const string m_actPointName = "Label_ActPoint";

		private const string m_rewardInfoParentName = "RewardsGrid";

		private const string m_goBtnName = "Btn_GO";

		private const string m_getBtnName = "Btn_GetReward";

		private GameObject m_detailGO;

		private UISprite m_taskIcon;

		private UILabel m_titleLabel;

		private UILabel m_taskCountPre;

		private UILabel m_taskCount;

		private UILabel m_timeLabel;

		private UILabel m_levelLimit;

		private UILabel m_expLabel;

		private UILabel m_taskContent;

		private UILabel m_actPoint;

		private List<ItemNormalUI> rewardBoxList;

		private Action<ScheduleDialogEventType, object> m_onDetaiEvent;

		private ScheduleDialogUI.TaskDetailData m_taskDetailData;

		private Vector3 m_defaultTitlePos;

		private Vector3 m_titlePosOffset;

		private GameObject m_goBtn;

		private GameObject m_getBtn;

		public TaskDetailPanelUI(GameObject parent, Action<ScheduleDialogEventType, object> detailEvent)
		{
			this.m_detailGO = PubMethod.GetInstanceGObyPath("ScheduleDialog/ScheduleDetaliPanel", parent);
			this.m_onDetaiEvent = detailEvent;
			GameObject closeBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_Close");
			// Both the close button and the background send CloseDetail; the panel does not hide
			// itself.
			TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject btnGo)
			{
				detailEvent(ScheduleDialogEventType.CloseDetail, null);
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			GameObject closeBgBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_CloseBg");
			TGCommonFunc.AddBtnMsg(closeBgBtn, delegate(GameObject btnGo)
			{
				detailEvent(ScheduleDialogEventType.CloseDetail, null);
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			this.m_taskIcon = TGCommonFunc.GetComponentByName<UISprite>(this.m_detailGO, "Sprite_TaskIcon");
			this.m_titleLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_Title");
			this.m_taskCountPre = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_TaskCountPre");
			this.m_taskCount = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_TaskCount");
			this.m_timeLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_Time");
			this.m_levelLimit = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_LevelLimit");
			this.m_expLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_Exp");
			this.m_taskContent = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_TaskContent");
			this.m_actPoint = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_ActPoint");
			this.rewardBoxList = new List<ItemNormalUI>();
			GameObject rewardsGrid = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "RewardsGrid");
			// Reward slots come from the prefab's existing children, so their number caps how many
			// rewards Show can display. Press shows an item tip and release hides it.
			for (int i = 0; i < rewardsGrid.transform.childCount; i++)
			{
				GameObject gameObject = rewardsGrid.transform.GetChild(i).gameObject;
				TGCommonFunc.AddBtnMsg(gameObject, new UIMsgDelegate(this.ShowTips), UIButtonMsg.Trigger.OnPress, AudioType.ShowTaskDetail);
				TGCommonFunc.AddBtnMsg(gameObject, new UIMsgDelegate(this.HideTips), UIButtonMsg.Trigger.OnRelease, AudioType.ShowTaskDetail);
				ItemNormalUI item = new ItemNormalUI(gameObject);
				this.rewardBoxList.Add(item);
			}
			// The default title position is captured once so Show can switch between it and a spot
			// 20 units lower.
			this.m_defaultTitlePos = this.m_titleLabel.transform.localPosition;
			this.m_titlePosOffset = new Vector3(0f, -20f, 0f);
			this.m_goBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_GO");
			// Reads m_taskDetailData at click time, so the button targets the task from the latest
			// Show.
			TGCommonFunc.AddBtnMsg(this.m_goBtn, delegate(GameObject go)
			{
				detailEvent(ScheduleDialogEventType.GoToClick, this.m_taskDetailData.TaskId);
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			this.m_getBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_GetReward");
			// Same full-exp confirmation as the row claim, using this detail data's Exp and
			// TaskId.
			TGCommonFunc.AddBtnMsg(this.m_getBtn, delegate(GameObject go)
			{
				if (PreserveSetting.GetInstance().BNeedMaxLvExp && this.m_taskDetailData.Exp > 0)
				{
					GameClient.SUserPlayer player_ = GameClient.game_client_.player_;
					if (player_ == null)
					{
						this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
						return;
					}
					GameClient.SPlayerExpData playerExpData = EldaRaCore.GetIntance().getPlayerExpData(player_.player_level_);
					if (playerExpData != null && (long)player_.player_exp_ >= (long)((ulong)playerExpData.next_exp_))
					{
						PublicDialogSys.GetInstance().ShowTextDialog("亲爱的玩家您当前经验已满，将无法获得经验，是否继续？", delegate(DialogEventType type, object o)
						{
							if (type == DialogEventType.RightBtn)
							{
								this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
							}
							PreserveSetting.GetInstance().BNeedMaxLvExp = !PublicDialogSys.GetInstance().GetTextToggleValue();
						}, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");
						return;
					}
					this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
					return;
				}
				else
				{
					this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
				}
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
		}

		/// <summary>
		/// Variant that clones a supplied prefab instead of loading by path; a null obj returns
		/// before any field is set.
		/// </summary>
		public TaskDetailPanelUI(UnityEngine.Object obj, GameObject parent, Action<ScheduleDialogEventType, object> detailEvent)
		{
			if (obj == null)
			{
				return;
			}
			this.m_detailGO = (UnityEngine.Object.Instantiate(obj) as GameObject);
			PubMethod.DefineChildPosition(this.m_detailGO, parent);
			this.m_onDetaiEvent = detailEvent;
			GameObject closeBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_Close");
			TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject btnGo)
			{
				detailEvent(ScheduleDialogEventType.CloseDetail, null);
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			GameObject closeBgBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_CloseBg");
			TGCommonFunc.AddBtnMsg(closeBgBtn, delegate(GameObject btnGo)
			{
				detailEvent(ScheduleDialogEventType.CloseDetail, null);
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			this.m_taskIcon = TGCommonFunc.GetComponentByName<UISprite>(this.m_detailGO, "Sprite_TaskIcon");
			this.m_titleLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_Title");
			this.m_taskCountPre = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_TaskCountPre");
			this.m_taskCount = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_TaskCount");
			this.m_timeLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_Time");
			this.m_levelLimit = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_LevelLimit");
			this.m_expLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_Exp");
			this.m_taskContent = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_TaskContent");
			this.m_actPoint = TGCommonFunc.GetComponentByName<UILabel>(this.m_detailGO, "Label_ActPoint");
			this.rewardBoxList = new List<ItemNormalUI>();
			GameObject rewardsGrid = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "RewardsGrid");
			for (int i = 0; i < rewardsGrid.transform.childCount; i++)
			{
				GameObject gameObject = rewardsGrid.transform.GetChild(i).gameObject;
				TGCommonFunc.AddBtnMsg(gameObject, new UIMsgDelegate(this.ShowTips), UIButtonMsg.Trigger.OnPress, AudioType.ShowTaskDetail);
				TGCommonFunc.AddBtnMsg(gameObject, new UIMsgDelegate(this.HideTips), UIButtonMsg.Trigger.OnRelease, AudioType.ShowTaskDetail);
				ItemNormalUI item = new ItemNormalUI(gameObject);
				this.rewardBoxList.Add(item);
			}
			this.m_defaultTitlePos = this.m_titleLabel.transform.localPosition;
			this.m_titlePosOffset = new Vector3(0f, -20f, 0f);
			this.m_goBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_GO");
			TGCommonFunc.AddBtnMsg(this.m_goBtn, delegate(GameObject go)
			{
				detailEvent(ScheduleDialogEventType.GoToClick, this.m_taskDetailData.TaskId);
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			this.m_getBtn = TGCommonFunc.GetGameObjectByName(this.m_detailGO, "Btn_GetReward");
			TGCommonFunc.AddBtnMsg(this.m_getBtn, delegate(GameObject go)
			{
				if (PreserveSetting.GetInstance().BNeedMaxLvExp && this.m_taskDetailData.Exp > 0)
				{
					GameClient.SUserPlayer player_ = GameClient.game_client_.player_;
					if (player_ == null)
					{
						this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
						return;
					}
					GameClient.SPlayerExpData playerExpData = EldaRaCore.GetIntance().getPlayerExpData(player_.player_level_);
					if (playerExpData != null && (long)player_.player_exp_ >= (long)((ulong)playerExpData.next_exp_))
					{
						PublicDialogSys.GetInstance().ShowTextDialog("亲爱的玩家您当前经验已满，将无法获得经验，是否继续？", delegate(DialogEventType type, object o)
						{
							if (type == DialogEventType.RightBtn)
							{
								this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
							}
							PreserveSetting.GetInstance().BNeedMaxLvExp = !PublicDialogSys.GetInstance().GetTextToggleValue();
						}, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");
						return;
					}
					this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
					return;
				}
				else
				{
					this.GetRewardClick_MAXEXP(ScheduleDialogEventType.GetRewardClick, this.m_taskDetailData.TaskId);
				}
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
		}

		/// <summary>
		/// Sends a claim through detailEvent; without a handler nothing happens.
		/// </summary>
		private void GetRewardClick_MAXEXP(ScheduleDialogEventType cheduleDialogEventType, int taskId)
		{
			if (this.m_onDetaiEvent != null)
			{
				this.m_onDetaiEvent(cheduleDialogEventType, taskId);
			}
		}

		/// <summary>
		/// Rebinds every widget from detailData and stores it for the button handlers.
		/// </summary>
		public void Show(ScheduleDialogUI.TaskDetailData detailData)
		{
			this.m_detailGO.SetActive(true);
			this.m_taskDetailData = detailData;
			this.m_taskIcon.atlas = this.m_taskDetailData.TaskAtlas;
			this.m_taskIcon.spriteName = this.m_taskDetailData.TaskIcon;
			this.m_titleLabel.text = this.m_taskDetailData.TitleContent;
			// With no count text, the title moves 20 units down to take the count's place and both
			// count labels are hidden; otherwise the title goes back to its default spot.
			if (string.IsNullOrEmpty(this.m_taskDetailData.TaskCount))
			{
				this.m_titleLabel.transform.localPosition = this.m_defaultTitlePos + this.m_titlePosOffset;
				this.m_taskCountPre.gameObject.SetActive(false);
				this.m_taskCount.gameObject.SetActive(false);
			}
			else
			{
				this.m_titleLabel.transform.localPosition = this.m_defaultTitlePos;
				this.m_taskCountPre.gameObject.SetActive(true);
				this.m_taskCount.gameObject.SetActive(true);
				this.m_taskCount.text = this.m_taskDetailData.TaskCount;
			}
			// With a StartTime, shows "StartTime~EndTime" behind an NGUI color tag; with an empty
			// one, shows a fixed colored label instead.
			this.m_timeLabel.text = ((!string.IsNullOrEmpty(this.m_taskDetailData.StartTime)) ? ("[32ffd1]" + this.m_taskDetailData.StartTime + "~" + this.m_taskDetailData.EndTime) : "[5aff7d]全天开放[-]");
			this.m_levelLimit.text = this.m_taskDetailData.LimitLevel;
			this.m_expLabel.text = this.m_taskDetailData.Exp.ToString();
			this.m_taskContent.text = this.m_taskDetailData.TaskContent;
			this.m_actPoint.text = this.m_taskDetailData.ActPoint.ToString() + "活跃";
			// Every slot is hidden first and the first RewardList.Count slots are then shown. With
			// 4 slots and 2 rewards, slots 2 and 3 stay hidden, and rewards beyond the slot count
			// are not shown.
			for (int i = 0; i < this.rewardBoxList.Count; i++)
			{
				this.rewardBoxList[i].Hide();
				if (i < detailData.RewardList.Count)
				{
					this.rewardBoxList[i].Show(this.m_taskDetailData.RewardList[i], string.Empty);
					// The slot name becomes "RewardType|ItemId" for the shown reward.
					this.rewardBoxList[i].BoxGO.name = this.m_taskDetailData.RewardList[i].RewardType + "|" + this.m_taskDetailData.RewardList[i].ItemId;
				}
			}
			// The go button follows showGoBtn, and the claim button is shown only for
			// CanGetReward.
			this.m_goBtn.SetActive(detailData.showGoBtn);
			this.m_getBtn.SetActive(detailData.TaskState == EScheduleBoxState.CanGetReward);
		}

		public void HideUI()
		{
			this.m_detailGO.SetActive(false);
		}

		/// <summary>
		/// Finds the pressed slot by reference and opens a tip with that slot's item data.
		/// </summary>
		private void ShowTips(GameObject btn)
		{
			for (int i = 0; i < this.rewardBoxList.Count; i++)
			{
				if (this.rewardBoxList[i].BoxGO == btn)
				{
					CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), this.rewardBoxList[i].DialogData, btn, 0);
					break;
				}
			}
		}

		private void HideTips(GameObject btn)
		{
			CommonTipsManager.getInstance().hideTips();
		}
	}

	/// <summary>
	/// Wraps one row prefab: finds its widgets once, wires the claim, go and re-claim buttons, and
	/// shows the widgets matching the bound row's state.
	/// </summary>
	private class SchedulekBoxUI
	{
		private const string m_getRewardBtnStr = "Btn_GetReward";

		private const string m_titleContentStr = "Label_TitleContent";

		private const string m_btnGoStr = "Btn_GO";

		private const string m_taskFlagIconStr = "Sprite_TaskIcon";

		private const string m_taskCountStr = "Label_TaskCount";

		private const string m_actPointGoStr = "ActPoint";

		private const string m_actPointLabelStr = "Label_ActPoint";

		private const string m_completeStr = "Sprite_Complete";

		private const string m_limitStr = "Label_Limit";

		private GameObject m_taskBoxGO;

		private GameObject m_getRewardBtn;

		private GameObject m_btnGo;

		private UISprite m_taskIcon;

		private UILabel m_titleContent;

		private UILabel m_taskCount;

		private ScheduleDialogUI.ScheduleBoxData m_dailyTaskData;

		private UILabel m_actPointLabel;

		private GameObject m_completeGo;

		private UILabel m_limitLabel;

		private TweenRotation m_tween;

		private UIDragScrollView[] m_draggers;

		private GameObject Btn_ReGetReward;

		private UILabel Label_Cost;

		private GameObject m_expGo;

		private UILabel m_expLabel;

		public GameObject BoxGO
		{
			get
			{
				return this.m_taskBoxGO;
			}
		}

		public ScheduleDialogUI.ScheduleBoxData BoxData
		{
			get
			{
				return this.m_dailyTaskData;
			}
		}

		public SchedulekBoxUI(GameObject taskBoxGO, Action<ScheduleDialogUI.ScheduleBoxData> getRewardClick, Action<int> goBtnClick, Action<ScheduleDialogUI.ScheduleBoxData> reGetRewardClick)
		{
			this.m_taskBoxGO = taskBoxGO;
			this.m_getRewardBtn = TGCommonFunc.GetGameObjectByName(this.m_taskBoxGO, "Btn_GetReward");
			this.m_btnGo = TGCommonFunc.GetGameObjectByName(this.m_taskBoxGO, "Btn_GO");
			this.m_taskIcon = TGCommonFunc.GetComponentByName<UISprite>(this.m_taskBoxGO, "Sprite_TaskIcon");
			this.m_titleContent = TGCommonFunc.GetComponentByName<UILabel>(this.m_taskBoxGO, "Label_TitleContent");
			this.m_taskCount = TGCommonFunc.GetComponentByName<UILabel>(this.m_taskBoxGO, "Label_TaskCount");
			this.m_actPointLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_taskBoxGO, "Label_ActPoint");
			this.m_completeGo = TGCommonFunc.GetGameObjectByName(this.m_taskBoxGO, "Sprite_Complete");
			this.m_limitLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_taskBoxGO, "Label_Limit");
			// Holds every UIDragScrollView the helper returns for the box; EnableDrag switches
			// them all together.
			this.m_draggers = TGCommonFunc.GetComponentsByName<UIDragScrollView>(this.m_taskBoxGO);
			// Rotation tween on the child named "Sprite" inside the claim button.
			this.m_tween = TGCommonFunc.GetComponentByName<TweenRotation>(this.m_getRewardBtn, "Sprite");
			this.Btn_ReGetReward = TGCommonFunc.GetGameObjectByName(this.m_taskBoxGO, "Btn_ReGetReward");
			this.Label_Cost = TGCommonFunc.GetComponentByName<UILabel>(this.Btn_ReGetReward, "Label_Cost");
			this.m_expGo = TGCommonFunc.GetGameObjectByName(this.m_taskBoxGO, "Exp");
			this.m_expLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_expGo, "Label_Exp");
			// Each handler reads m_dailyTaskData when clicked, so a reused box reports the data
			// from its latest SetData, and a null callback makes the button do nothing.
			TGCommonFunc.AddBtnMsg(this.m_getRewardBtn, delegate(GameObject gg)
			{
				if (getRewardClick != null)
				{
					getRewardClick(this.m_dailyTaskData);
				}
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			TGCommonFunc.AddBtnMsg(this.m_btnGo, delegate(GameObject gg)
			{
				if (goBtnClick != null)
				{
					goBtnClick(this.m_dailyTaskData.TaskId);
				}
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			TGCommonFunc.AddBtnMsg(this.Btn_ReGetReward, delegate(GameObject gg)
			{
				if (reGetRewardClick != null)
				{
					reGetRewardClick(this.m_dailyTaskData);
				}
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
		}

		/// <summary>
		/// Maps state to visible widgets. CanGetReward shows the claim button and hides the count;
		/// ChangeSys shows the go button; Complete shows the done mark and hides the count; Soon or
		/// Default shows the limit label; ReGetReward shows the re-claim button with its cost.
		/// </summary>
		public void SetData(ScheduleDialogUI.ScheduleBoxData dailyTaskData)
		{
			this.m_taskBoxGO.SetActive(true);
			this.m_dailyTaskData = dailyTaskData;
			this.m_titleContent.text = this.m_dailyTaskData.TitleContent;
			this.m_getRewardBtn.SetActive(dailyTaskData.TaskState == EScheduleBoxState.CanGetReward);
			this.m_btnGo.SetActive(dailyTaskData.TaskState == EScheduleBoxState.ChangeSys);
			this.m_completeGo.SetActive(dailyTaskData.TaskState == EScheduleBoxState.Complete);
			this.m_limitLabel.gameObject.SetActive(dailyTaskData.TaskState == EScheduleBoxState.Soon || dailyTaskData.TaskState == EScheduleBoxState.Default);
			this.m_limitLabel.text = dailyTaskData.LimitContent;
			this.m_taskIcon.atlas = this.m_dailyTaskData.TaskAtlas;
			this.m_taskIcon.spriteName = this.m_dailyTaskData.TaskIcon;
			this.m_taskCount.gameObject.SetActive(dailyTaskData.TaskState != EScheduleBoxState.Complete && dailyTaskData.TaskState != EScheduleBoxState.CanGetReward);
			this.m_taskCount.text = this.m_dailyTaskData.TaskCount;
			this.m_actPointLabel.text = dailyTaskData.ActPoint.ToString();
			// Restarts the claim button's rotation tween from its start on every bind.
			this.m_tween.ResetToBeginning();
			this.Btn_ReGetReward.SetActive(dailyTaskData.TaskState == EScheduleBoxState.ReGetReward);
			this.Label_Cost.text = dailyTaskData.cost.ToString();
			// The exp block appears only when exp > 0.
			this.m_expGo.SetActive(dailyTaskData.exp > 0);
			this.m_expLabel.text = dailyTaskData.exp.ToString();
		}

		public void HideUI()
		{
			this.m_taskBoxGO.SetActive(false);
		}

		public void EnableDrag(bool enable)
		{
			for (int i = 0; i < this.m_draggers.Length; i++)
			{
				this.m_draggers[i].enabled = enable;
			}
		}

		/// <summary>
		/// Drops the atlas reference held in the bound row data.
		/// </summary>
		public void ClearResReferenced()
		{
			this.m_dailyTaskData.TaskAtlas = null;
		}
	}

	/// <summary>
	/// Activity point bar with a row of gift icons. Each gift's look comes from a GiftState, and a
	/// click sends GiftClick with the gift object's name.
	/// </summary>
	public class ActPointPanel
	{
		private GameObject m_root;

		private Action<ScheduleDialogEventType, object> m_uiEventCall;

		private UISlider m_slider;

		private UILabel m_curActPoint;

		private UISprite[] m_gifts;

		private TweenScale[] m_giftsTween;

		private GameObject[] m_giftsFx;

		private int m_giftNum;

		public ActPointPanel(GameObject root, Action<ScheduleDialogEventType, object> uiEventCall)
		{
			this.m_uiEventCall = uiEventCall;
			this.m_root = root;
			this.m_slider = TGCommonFunc.GetComponentByName<UISlider>(this.m_root, "Progress_ActPoint");
			this.m_curActPoint = TGCommonFunc.GetComponentByName<UILabel>(this.m_root, "Label_CurActPoint");
			GameObject giftsGO = TGCommonFunc.GetGameObjectByName(this.m_root, "Gifts");
			// The gift count equals the number of children under "Gifts", and the three arrays are
			// sized to match, index for index.
			this.m_giftNum = giftsGO.transform.childCount;
			this.m_gifts = new UISprite[this.m_giftNum];
			this.m_giftsTween = new TweenScale[this.m_giftNum];
			this.m_giftsFx = new GameObject[this.m_giftNum];
			for (int i = 0; i < this.m_giftNum; i++)
			{
				this.m_gifts[i] = giftsGO.transform.GetChild(i).GetComponent<UISprite>();
				this.m_giftsTween[i] = this.m_gifts[i].GetComponent<TweenScale>();
				// Each gift's highlight effect child, shown only in the Open state.
				this.m_giftsFx[i] = TGCommonFunc.GetGameObjectByName(this.m_gifts[i].gameObject, "FXU_LIGHT02");
				TGCommonFunc.AddBtnMsg(this.m_gifts[i].gameObject, new UIMsgDelegate(this.OnClickGift), UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			}
			// Hidden until SetData is called.
			this.Show(false);
		}

		public void Show(bool show)
		{
			if (this.m_root != null)
			{
				this.m_root.SetActive(show);
			}
		}

		/// <summary>
		/// The slider shows cur/max clamped to 0..1: 45 of 100 gives 0.45 and 150 of 100 gives 1. A
		/// max of 0 or less gives 0 without dividing. States past the gift count are skipped by
		/// SetGiftStates' bounds check.
		/// </summary>
		public void SetData(ScheduleDialogUI.ActPointPanelData data)
		{
			this.m_curActPoint.text = string.Empty + data.curActPoint;
			if (data.maxActPoint > 0)
			{
				this.m_slider.value = Mathf.Clamp01((float)data.curActPoint / (float)data.maxActPoint);
			}
			else
			{
				this.m_slider.value = 0f;
			}
			for (int i = 0; i < data.giftStates.Length; i++)
			{
				this.SetGiftStates(i, data.giftStates[i]);
			}
			this.Show(true);
		}

		/// <summary>
		/// An index outside 0..gift count - 1 is ignored.
		/// </summary>
		public void SetGiftStates(int index, ScheduleDialogUI.GiftState giftState)
		{
			if (index > this.m_gifts.Length - 1 || index < 0)
			{
				return;
			}
			switch (giftState)
			{
			case ScheduleDialogUI.GiftState.Close:
				// The first four characters of the sprite name are its base. Close and Open use
				// the base and Empty appends "_1", so "box1_1" becomes "box1" again when closed
				// and "box1_1" when empty.
				this.m_gifts[index].spriteName = this.m_gifts[index].spriteName.Substring(0, 4);
				this.m_giftsTween[index].enabled = false;
				this.m_giftsTween[index].gameObject.transform.localScale = Vector3.one;
				this.m_giftsFx[index].SetActive(false);
				break;
			case ScheduleDialogUI.GiftState.Open:
				this.m_gifts[index].spriteName = this.m_gifts[index].spriteName.Substring(0, 4);
				// Open plays the scale tween with the effect on; Close and Empty stop the tween
				// and reset the scale to one so the gift is not left mid-pulse.
				this.m_giftsTween[index].enabled = true;
				this.m_giftsTween[index].PlayForward();
				this.m_giftsFx[index].SetActive(true);
				break;
			case ScheduleDialogUI.GiftState.Empty:
				this.m_gifts[index].spriteName = this.m_gifts[index].spriteName.Substring(0, 4) + "_1";
				this.m_giftsTween[index].enabled = false;
				this.m_giftsTween[index].gameObject.transform.localScale = Vector3.one;
				this.m_giftsFx[index].SetActive(false);
				break;
			}
		}

		/// <summary>
		/// The payload is the gift object's name, not its index.
		/// </summary>
		public void OnClickGift(GameObject go)
		{
			this.m_uiEventCall(ScheduleDialogEventType.GiftClick, go.name);
		}
	}

	/// <summary>
	/// Preview of the rewards for an activity point tier. Its item entries are pooled under a grid,
	/// and its close button and mask both hide it.
	/// </summary>
	public class TaskRewardsPanel
	{
		private GameObject m_root;

		private UIGrid m_grid;

		private UILabel m_actPoint;

		private List<ItemNormalUI> m_rewards;

		public TaskRewardsPanel(GameObject parent, Action<ScheduleDialogEventType, object> uiEventCall)
		{
			this.m_root = PubMethod.GetInstanceGObyPath("ScheduleDialog/ScheduleRewardsPanel", parent);
			this.m_grid = TGCommonFunc.GetComponentByName<UIGrid>(this.m_root, "RewardsList");
			this.m_actPoint = TGCommonFunc.GetComponentByName<UILabel>(this.m_root, "Label_ActPoint");
			this.m_rewards = new List<ItemNormalUI>();
			GameObject closeBtn = TGCommonFunc.GetGameObjectByName(this.m_root, "Btn_Close");
			TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject g)
			{
				this.Hide();
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			GameObject blackMask = TGCommonFunc.GetGameObjectByName(this.m_root, "BlackMask");
			TGCommonFunc.AddBtnMsg(blackMask, delegate(GameObject g)
			{
				this.Hide();
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			this.Hide();
		}

		/// <summary>
		/// Variant built from a supplied prefab; a null obj returns before any field is set.
		/// </summary>
		public TaskRewardsPanel(UnityEngine.Object obj, GameObject parent, Action<ScheduleDialogEventType, object> uiEventCall)
		{
			if (obj == null)
			{
				return;
			}
			this.m_root = (UnityEngine.Object.Instantiate(obj) as GameObject);
			PubMethod.DefineChildPosition(this.m_root, parent);
			this.m_grid = TGCommonFunc.GetComponentByName<UIGrid>(this.m_root, "RewardsList");
			this.m_actPoint = TGCommonFunc.GetComponentByName<UILabel>(this.m_root, "Label_ActPoint");
			this.m_rewards = new List<ItemNormalUI>();
			GameObject closeBtn = TGCommonFunc.GetGameObjectByName(this.m_root, "Btn_Close");
			TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject g)
			{
				this.Hide();
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			GameObject blackMask = TGCommonFunc.GetGameObjectByName(this.m_root, "BlackMask");
			TGCommonFunc.AddBtnMsg(blackMask, delegate(GameObject g)
			{
				this.Hide();
			}, UIButtonMsg.Trigger.OnClick, AudioType.ShowTaskDetail);
			this.Hide();
		}

		/// <summary>
		/// Entries grow by one each time the loop reaches the pool size. With 3 pooled entries and
		/// 5 rewards, entries 3 and 4 are created; with 5 pooled and 2 rewards, entries 2 to 4 are
		/// hidden.
		/// </summary>
		public void ShowTaskRewardsPanel(ScheduleDialogUI.TaskRewardsPanelData data)
		{
			this.m_root.SetActive(true);
			this.m_actPoint.text = data.actPoint.ToString() + "活跃";
			int i;
			for (i = 0; i < data.rewards.Count; i++)
			{
				if (this.m_rewards.Count == i)
				{
					GameObject rewardGO = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", this.m_grid.gameObject);
					TGCommonFunc.AddBtnMsg(rewardGO, new UIMsgDelegate(this.ShowTips), UIButtonMsg.Trigger.OnPress, AudioType.ShowTaskDetail);
					TGCommonFunc.AddBtnMsg(rewardGO, new UIMsgDelegate(this.HideTips), UIButtonMsg.Trigger.OnRelease, AudioType.ShowTaskDetail);
					ItemNormalUI item = new ItemNormalUI(rewardGO);
					this.m_rewards.Add(item);
				}
				this.m_rewards[i].Show(data.rewards[i], string.Empty);
				this.m_rewards[i].nameShow = false;
				// The entry name becomes "RewardType|ItemId" for its reward.
				this.m_rewards[i].BoxGO.name = data.rewards[i].RewardType + "|" + data.rewards[i].ItemId;
			}
			for (; i < this.m_rewards.Count; i++)
			{
				this.m_rewards[i].Hide();
			}
			// Asks the grid to lay out the entries again on its next update.
			this.m_grid.repositionNow = true;
		}

		public void Hide()
		{
			if (this.m_root != null)
			{
				this.m_root.SetActive(false);
			}
		}

		/// <summary>
		/// Finds the pressed entry by reference and opens its item tip.
		/// </summary>
		private void ShowTips(GameObject btn)
		{
			for (int i = 0; i < this.m_rewards.Count; i++)
			{
				if (this.m_rewards[i].BoxGO == btn)
				{
					CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), this.m_rewards[i].DialogData, btn, 0);
					break;
				}
			}
		}

		private void HideTips(GameObject btn)
		{
			CommonTipsManager.getInstance().hideTips();
		}
	}

	/// <summary>
	/// Gift looks used by SetGiftStates: Close is a still base sprite, Open adds the pulse and the
	/// effect, and Empty uses the "_1" sprite.
	/// </summary>
	public enum GiftState
	{
		Close,
		Open,
		Empty
	}

	/// <summary>
	/// Input to ShowTaskRewardsPanel; actPoint is shown beside the fixed suffix, and rewards starts
	/// empty.
	/// </summary>
	public class TaskRewardsPanelData
	{
		public int actPoint;

		public List<ItemNormalData> rewards;

		public TaskRewardsPanelData()
		{
			this.rewards = new List<ItemNormalData>();
		}
	}

	/// <summary>
	/// giftStates[i] drives the i-th child under "Gifts"; SetData reads its Length, so it must be
	/// set.
	/// </summary>
	public class ActPointPanelData
	{
		public int maxActPoint;

		public int curActPoint;

		public ScheduleDialogUI.GiftState[] giftStates;
	}

	/// <summary>
	/// One row's data. TaskState picks the row's widgets, exp &gt; 0 shows the exp block and brings
	/// in the full-exp check, and cost is shown on the re-claim button.
	/// </summary>
	public class ScheduleBoxData
	{
		public int TaskId;

		public EScheduleBoxState TaskState;

		public string LimitContent;

		public string TitleContent;

		public string TaskCount;

		public UIAtlas TaskAtlas;

		public string TaskIcon;

		public string SpecialMark;

		public int ActPoint;

		public int SortIndex;

		public int cost;

		public int dailyReward;

		public int exp;
	}

	/// <summary>
	/// Detail popup input. An empty TaskCount moves the title down, an empty StartTime selects the
	/// fixed time label, and RewardList starts as an empty list.
	/// </summary>
	public class TaskDetailData
	{
		public int TaskId;

		public EScheduleBoxState TaskState;

		public UIAtlas TaskAtlas;

		public string TaskIcon;

		public string TitleContent;

		public string TaskCount;

		public string StartTime;

		public string EndTime;

		public string LimitLevel;

		public int Exp;

		public string TaskContent;

		public int ActPoint;

		public List<ItemNormalData> RewardList;

		public bool showGoBtn;

		public TaskDetailData()
		{
			this.RewardList = new List<ItemNormalData>();
		}
	}
}
