/*
 * Runs the step-by-step tutorial. A single shared instance reads guide steps and button data from
 * local config tables. When a screen reports itself through CheckGuide, it picks the current step
 * and runs the entries of that step's GuideIdList one at a time. Each step's GuideType decides
 * what an entry becomes: a dialog line for DialogMgr, a highlighted collider found by scene path,
 * or a call to the screen's m_specialGuideCall. Progress returns through OnDialogFinish,
 * AnsycFinish, ShowGuideDialog and ExcuteNextGuide, which advance m_stepIndex and move to the
 * step's NextIndex when its list is used up. Progress is written to the server as GM command
 * strings, and failures end the guide through WrongGuide and SetSkip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using static GameClient;

// 引导系统
public class GuideSys : IDialogCallBack
{
	// Memners
	private static GuideSys m_guideInstance;

	/// <summary>
	/// Screen most recently passed to CheckGuide. Steps whose SysType differs from it are neither
	/// run nor recorded unless they are NONESYS or CanPassStep.
	/// </summary>
	private ESubSys m_curSysType = ESubSys.NONESYS; //当前系统
	/// <summary>
	/// Callback from the current screen for UIRelated and Field3DUIGuide steps; when it is null
	/// those steps end through WrongGuide.
	/// </summary>
	public Action<GuideStep> m_specialGuideCall = null;
	/// <summary>
	/// Callback displaced by ChangeSpecialCall, kept so ChangeFinish can put it back.
	/// </summary>
	private Action<GuideStep> m_catchGuide = null;
	private DialogUIMgr m_dialogUI = null; // 对话界面
	private DialogMgr m_dialogMgr = null; // 对话管理
	private GuideStep m_curStep = null; // 当前引导类别 
	private EldaRaGuideDialog m_guideUI = null; // 引导界面 
	/// <summary>
	/// Parent component disabled while a button is highlighted; ForbidenFinish enables it again
	/// before the next entry or check.
	/// </summary>
	private UnityEngine.Behaviour m_forbidenBehaviour = null; // 禁止的behavior
	private GuideConfigData m_guideConfigMap = null; // 引导配置数据
	private GuideBtnDataMap m_guideBtnDataMap = null; // 按钮数据
	/// <summary>
	/// Last step whose entries were all run; its NextIndex is what GetNextGuideStep and
	/// ErrorGuideSkip follow.
	/// </summary>
	private GuideStep m_preFinishStep = null;
	/// <summary>
	/// Step parked while the queued LobbyEnterBack steps run; ExcuteGuide restores it once
	/// m_backStepList is empty.
	/// </summary>
	private GuideStep m_catcheStep = null;
	/// <summary>
	/// Step indices parsed from a LobbyEnterBack step's Para, taken from the front one per
	/// ExcuteGuide call.
	/// </summary>
	private List<int> m_backStepList = null;
	/// <summary>
	/// True until the first lobby CheckGuide after start or ReLogInit, which is the only time the
	/// server's guide index is used to resume.
	/// </summary>
	private bool m_getIndexFromServer = true;
	/// <summary>
	/// Position in m_curStep.GuideIdList of the next entry to run; int.MaxValue marks a CanPassStep
	/// for another screen as used up.
	/// </summary>
	private int m_stepIndex = 0;
	/// <summary>
	/// Set by SetSkip; while true ExcuteGuide returns at once and CheckGuide only looks for newly
	/// opened systems.
	/// </summary>
	private bool m_skip = false;
	/// <summary>
	/// Set when CheckGuide was told to wait; AnsycFinish then runs the step.
	/// </summary>
	bool m_waitingAnsyc = false;
	/// <summary>
	/// Handle of the pending delayed-highlight timer; -1 after HideGuideDialog.
	/// </summary>
	int m_timerIndex = 0;
	/// <summary>
	/// Tells field code whether the running step restricts leaving the field or returning to the
	/// lobby.
	/// </summary>
	GuideInFieldState m_fieldGuideType = GuideInFieldState.None;
	/// <summary>
	/// True while an opening animation started by CheckSpecialGuide is playing; CheckGuide then
	/// leaves ExcuteGuide to AnsycFinish.
	/// </summary>
	private bool m_waitSpecail = false;

	/// <summary>
	/// Auto-triggered guide step id: -1 when none, positive while pending, and 0 once CheckGuide
	/// has started it, so it is neither picked again nor retried by ReCheckGuide.
	/// </summary>
	private int CurAutoGuideId = -1;

	/// <summary>
	/// Config tables are loaded right away; the guide UI and dialog objects are created only when a
	/// step first needs them.
	/// </summary>
	public GuideSys()
	{
		m_forbidenBehaviour = null;
		m_curStep = null;
		m_preFinishStep = null;
		m_backStepList = new List<int>();
		m_getIndexFromServer = true;
		m_stepIndex = 0;
		m_skip = false;
		m_guideUI = null;
		InitGuideData();
	}

	// 获取GuideSys单例
	public static GuideSys GetInstance()
	{
		// Created on the first request; every later call returns the same instance.
		if (m_guideInstance == null)
		{
			m_guideInstance = new GuideSys();
		}

		return m_guideInstance;
	}

	//断线重连重设
	public void ReLogInit()
	{
		// Puts progress back to the state of a fresh instance for a reconnect, so the next lobby
		// CheckGuide reads the server index again. Open guide UI, any dialog and the
		// delayed-highlight timer are closed, but the UI objects themselves are kept.
		m_forbidenBehaviour = null;
		m_curStep = null;
		m_preFinishStep = null;
		m_backStepList = new List<int>();
		m_getIndexFromServer = true;
		m_stepIndex = 0;
		m_skip = false;
		HideGuideDialog();
		if (m_dialogMgr != null)
		{
			m_dialogMgr.FinishDialog();
		}
		TimerHelper.KillTimer(m_timerIndex);
	}

	// 初始化引导数据
	private void InitGuideData()
	{
		// Each table is fetched only while still null, so the call in CheckGuide retries a load
		// that failed earlier.
		if (m_guideConfigMap == null)
		{
			m_guideConfigMap = TGLocalDataManager.GetLocalDataMap<GuideConfigData>();
		}

		if (m_guideBtnDataMap == null)
		{
			m_guideBtnDataMap = TGLocalDataManager.GetLocalDataMap<GuideBtnDataMap>();
		}
	}

	// 初始化引导界面
	private void InitGuideUI()
	{
		if (m_guideUI == null)
		{
			// SetSkip is handed to the guide UI as its skip callback, and the dialog starts
			// hidden.
			m_guideUI = new EldaRaGuideDialog(SetSkip);
			m_guideUI.HideGuideDialog();            
		}
	}

	/// <summary>
	/// Null until some step first needs the guide UI.
	/// </summary>
	public EldaRaGuideDialog GuideUI
	{
		get
		{
			return m_guideUI;
		}
	}

	//初始化对话界面和对话管理
	private void InitGuideDialog()
	{
		if (m_dialogMgr == null)
		{
			m_dialogMgr = new DialogMgr();
		}

		if (m_dialogUI == null)
		{
			// The dialog UI uses the component named "Camera" under the UI camera parent and
			// reports finished lines to DialogMgr, which is given this object as its
			// IDialogCallBack.
			GameObject cameraParent = EldaRaCore.GetIntance().GetUiCameraParent();
			UICamera ret = TGCommonFunc.GetComponentByName<UICamera>(cameraParent, "Camera");
			m_dialogUI = new DialogUIMgr(ret, m_dialogMgr.OnCurDialogFinished);
			m_dialogMgr.SetDialogUI(m_dialogUI,this);
		}
	}

	/// <summary>
	/// Number of entries of the current step already started.
	/// </summary>
	public int CurGuideIndex
	{
		get
		{
			return m_stepIndex;
		}
	}

	// 销毁引导
	private void UnInitiateDialog()
	{
		// Both objects are released and set to null, so InitGuideDialog would build them again.
		if (m_dialogUI != null)
		{
			m_dialogUI.Uninitiate();
			m_dialogUI = null;
		}

		if (m_dialogMgr != null)
		{
			m_dialogMgr.Uninititate();
			m_dialogMgr = null;
		}
	}

	/// <summary>
	/// 检查引导
	/// </summary>
	/// <param name="sysType">当前界面</param>
	/// <param name="specialGuideCall">触发特殊引导,只需要关系位置时用，非特殊控制类引导不需要填</param>
	/// <param name="waitingAnsyc">创建碰撞检测之后是否等待触发，true时，需要手动各处调用AnsycFinish</param>
	public void CheckGuide(ESubSys sysType, Action<GuideStep> specialGuideCall = null, bool waitingAnsyc = false)
	{
		// Called by each screen on entry. It resets per-screen state and chooses m_curStep: the
		// server index on the first lobby visit, otherwise the successor of the previous step,
		// otherwise an auto guide. It drops a step meant for another screen, then runs it now or
		// leaves it for AnsycFinish.
		InitGuideData();

		m_waitSpecail = false;
		// Debug
		if (m_guideConfigMap == null || m_guideBtnDataMap == null)
		{
			EldaRaCore.LogError("Debug : 数据为null m_guideConfigMap ==" + (m_guideConfigMap == null) + " m_guideBtnDataMap == " + (m_guideBtnDataMap == null));
			return;
		}

		m_specialGuideCall = specialGuideCall;
		m_fieldGuideType = GuideInFieldState.None;
		// 更新当前系统
		m_curSysType = sysType;

		// 显示引导工具
		ForbidenFinish();
		// Whatever the previous screen showed is cleared first, so every early return leaves no
		// guide on screen.
		HideGuideDialog();
		// 检测是否需要引导
		if (m_skip || EldaRaCore.GetIntance().getPlayerGuideIndex() < 0 && CurAutoGuideId < 0)
		{
			// && binds tighter than ||, so m_skip alone gets here, as does a negative server index
			// with no auto guide. Either way the regular chain is done and only a newly opened
			// system can start a guide.
			m_getIndexFromServer = false;
            if (!CheckSpecialGuide(sysType))
            {
                return;
            }           
		}
		// 结束对话
		if (m_dialogMgr != null)
		{
			m_dialogMgr.FinishDialog();
		}

		// 没有引导过
		if (m_getIndexFromServer && sysType == ESubSys.LOBBY)
		{
			// Cleared at once, so later lobby visits follow m_preFinishStep instead of the server.
			m_getIndexFromServer = false;
			int guideIndex = EldaRaCore.GetIntance().getPlayerGuideIndex();

			// Index 0 or 1 starts from the first configured step. Any other known index is the
			// last finished step, whose successor is resumed; e.g. a saved 12 with NextIndex 13
			// makes step 13 current.
			if (guideIndex == 1 ||
				guideIndex == 0)
			{
				m_preFinishStep = null;
				m_curStep = m_guideConfigMap.GetGuideStep(m_guideConfigMap.m_firstKey);
			}
			else if (m_guideConfigMap.m_guideConfigMap.ContainsKey(guideIndex))
			{
				m_preFinishStep = m_guideConfigMap.GetGuideStep(guideIndex);
				// 下一个引导
				if (m_preFinishStep != null && m_preFinishStep.NextIndex >= 0)
				{
					m_curStep = m_guideConfigMap.GetGuideStep(m_preFinishStep.NextIndex);

					if (m_curStep != null &&
						m_curStep.ParaType == GuideParaType.LobbyEnterBack)
					{
						// A LobbyEnterBack step lists steps that ExcuteGuide replays before coming
						// back to it.
						m_backStepList = m_guideConfigMap.GetIntList(m_curStep.Para);
					}
					else if(m_curStep != null &&
						m_curStep.ParaType == GuideParaType.CanPassStep &&
						m_curStep.SysType != m_curSysType)
					{
						// A CanPassStep for another screen is hopped over when the step after it
						// is a LobbyEnterBack step that is also for another screen.
						GuideStep tempStep = m_guideConfigMap.GetGuideStep(m_curStep.NextIndex);
						if (tempStep != null &&
						tempStep.SysType != m_curSysType &&
						tempStep.ParaType == GuideParaType.LobbyEnterBack)
						{
							m_curStep = tempStep;
							m_backStepList = m_guideConfigMap.GetIntList(tempStep.Para);
						}
					}
				}
			}
			else
			{
				// 特殊引导新手指引写之前存储 (2)
                if (!CheckSpecialGuide(sysType))
                {
                    // Unknown server index and no newly opened system: nothing to run on this
                    // visit.
                    return;
                }
			}
		}
		else
		{
			// 关掉当前引导
			if (m_curStep != null)
			{
				// Leaving with a step still current: it is recorded whatever its screen and
				// treated as finished, so GetNextGuideStep continues from it.
				SaveCurGuideIndex(true);
				m_preFinishStep = m_curStep;
			}
			m_curStep = GetNextGuideStep();
		}

		if (m_curStep == null)
		{
            // No chained step. A newly opened system may set CurAutoGuideId, and a positive id
            // found in the table becomes the step and is recorded at once.
            CheckSpecialGuide(sysType);

            if (CurAutoGuideId > 0 && m_guideConfigMap.m_guideConfigMap.ContainsKey(CurAutoGuideId))
            {
                m_curStep = m_guideConfigMap.GetGuideStep(CurAutoGuideId);
                SaveCurGuideIndex(true);
            }
            else
            {
                // An id missing from the table is logged and reset to -1 so it is not tried again.
                if (CurAutoGuideId > 0)
                {
                    EldaRaCore.LogWarning("Debug : 没有找到这个触发引导 " + CurAutoGuideId);
                    CurAutoGuideId = -1;
                }

                // ErrorGuideSkip may still end a pending centre-collider step meant for another
                // screen before hiding the UI.
                ErrorGuideSkip(m_curSysType);
                return;
            }			
		}

		if (m_curStep == null)
		{
			ErrorGuideSkip(m_curSysType);
			return;
		}

		// 如果CanPassStep 没有跳转 不需要退指引
		if (m_curSysType != m_curStep.SysType 
			&& m_curStep.SysType != ESubSys.NONESYS 
			&& m_backStepList.Count == 0
			&& m_curStep.ParaType != GuideParaType.CanPassStep)
		{
			// A step for another screen is dropped unless replay steps are queued or it is a
			// CanPassStep, which ExcuteGuide then marks as used up.
			m_curStep = null;
			ErrorGuideSkip(m_curSysType);
			return;
		}
		
		if (m_curStep.GuideType == EGuideType.FieldOutForbidden)
		{
			m_fieldGuideType = GuideInFieldState.Forbiden;
		}
		else if (m_curStep.GuideType == EGuideType.FieldOverBackLobby)
		{
			m_fieldGuideType = GuideInFieldState.ForbidenToLobby;
		}
		// Every chosen step starts from its first entry.
		m_stepIndex = 0;
		if (CurAutoGuideId > 0)
		{
			CurAutoGuideId = 0;
		}
		SendGuideEvent(EGuideState.StartGuide);
		// When waiting, the UI only shows the centre collider until AnsycFinish. Otherwise the
		// step runs now unless an opening animation is still playing.
		m_waitingAnsyc = waitingAnsyc;
		if (!m_waitingAnsyc)
		{
			if (!m_waitSpecail)
			{
				ExcuteGuide();
			}
		}
		else
		{
			InitGuideUI();
			ShowGuideCenterCollider(true);
		}
	}

    // 检查特殊引导
    private bool CheckSpecialGuide(ESubSys sysType)
    {
        // Works only in the lobby with no auto guide pending. It finds the first limited auto
        // guide whose system is now open and whose tips flag shows it has not happened, then marks
        // it and makes it CurAutoGuideId. If an opening animation plays, m_waitSpecail stays true
        // and the animation's callback resumes through AnsycFinish.
        bool retvalue = false;
        // 特殊处理第一次位置开放
        if (sysType == ESubSys.LOBBY && CurAutoGuideId <= 0)
        {
            AutoGuideInfo specialInfo = null;
            AutoGuideOpenConfig autoGuideOpenConfig = TGLocalDataManager.GetLocalDataMap<AutoGuideOpenConfig>();
            if (autoGuideOpenConfig != null)
            {
                List<AutoGuideInfo> autoGuideList = autoGuideOpenConfig.GetAllHaveLimitList();
                for (int i = 0; i < autoGuideList.Count; i++)
                {
                    bool bOpen = PubMethod.CheckSysOpen(autoGuideList[i].LimitType, true);
                    if (bOpen && IsHappen(autoGuideList[i].GuideId) == false)
                    {
                        m_waitSpecail = true;
                        retvalue = true;
                        specialInfo = autoGuideList[i];
                        CurAutoGuideId = autoGuideList[i].GuideId;
                        // Marked at once, so the same guide is not picked on a later lobby visit
                        // even if it never finishes.
                        SetHappen(CurAutoGuideId);
                        break;
                    }
                }

                if (specialInfo != null)
                {
                    if (specialInfo.Level > 0)
                    {
                        //等级的判断

                        bool havePlayStartAnim = NewSysOpenDialog.GetInstance().CheckLevelNeedShow(
                            specialInfo.Level - 1,
                            specialInfo.Level,
                            (result) => { AnsycFinish(); });// 获得等级之后，会调用方法AnsycFinish，继续走特殊引导
                        // The level check covers the rise from Level-1 to Level; e.g. Level 10
                        // checks 9 to 10. No animation means there is nothing to wait for.
                        if (havePlayStartAnim == false)
                        {
                            m_waitSpecail = false;
                        }
                    }
                    else
                    {
                        //关卡系统的判断
                        CheckFieldOpenInfo openStatement = new CheckFieldOpenInfo();
                        // A Level of 0 or below ties the opening to a scene node instead of a
                        // player level.
                        openStatement.SceneId = specialInfo.SceneId;
                        openStatement.NodeId = specialInfo.NodeId;
                        bool havePlayStartAnim = NewSysOpenDialog.GetInstance().CheckFieldNeedShow(openStatement, (result) => { AnsycFinish(); });
                        if (havePlayStartAnim == false)
                        {
                            m_waitSpecail = false;
                        }
                    }
                }
            }
        }
        return retvalue;
    }

    private bool IsHappen(int guideId)
    {
        // The client reports whether the flag has not happened yet, so the result is inverted.
        bool notHappen = GameClient.game_client_.getTipsFlagNotHappened("autoguide_" + guideId);
        return !notHappen;
    }

    private void SetHappen(int guideId)
    {
        // Sets the same flag name that IsHappen reads, through a GM command string.
        EldaRaCore.HandleGMCmd("setFirstTipsFlag autoguide_" + guideId);
    }

	public void AnsycFinish()
	{
		// Runs a deferred step once; both wait flags are cleared afterwards, so extra calls do
		// nothing.
		if (m_waitingAnsyc || m_waitSpecail)
		{
			ExcuteGuide();
            m_waitSpecail = false;
			m_waitingAnsyc = false;
		}
	}

	private void SendGuideEvent(EGuideState type)
	{
		GameEvent evt = new GameEvent();
		evt.EvtType = EventMainType.GuideEvent ;
		GuideEventData para = new GuideEventData();
		para.SysType = m_curSysType;
		para.Type = type;
		evt.Para = para;
		// The event is sent only when some handler is registered for it.
		if (EldaRaCore.GetIntance().GetEventMgr().IsHasHandler(evt))
		{
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
		}
	}

	/// <summary>
	/// 设置触发引导ID
	/// 辅助引导系统，没有触发位置的设置流程
	/// </summary>
	/// <param name="guideId"></param>
	public void SetAutoGuideId(int guideId)
	{
		// Starts a guide without CheckSpecialGuide. A limit-gated guide is marked as happened;
		// with no current step, any step not on the field map forbids returning to the lobby.
		// SaveAutoGuide may record the id, and the next CheckGuide picks it up.
		CurAutoGuideId = guideId;
		AutoGuideOpenConfig autoGuideOpenConfig = TGLocalDataManager.GetLocalDataMap<AutoGuideOpenConfig>();
		if (autoGuideOpenConfig != null)
		{
			AutoGuideInfo autoInfo = autoGuideOpenConfig.GetAutoGuideInfoById(CurAutoGuideId);

			if (autoInfo != null && autoInfo.LimitType != ELimitSystemType.ELST_NONE)
			{
				if (IsHappen(CurAutoGuideId) == false)
				{
					SetHappen(CurAutoGuideId);
				}
			}
		}

		if (m_curStep == null && CurAutoGuideId >= 0)
		{
			m_fieldGuideType = GuideInFieldState.None;
			if (m_guideConfigMap != null)
			{
				GuideStep step = m_guideConfigMap.GetGuideStep(CurAutoGuideId);
				if (step != null &&
					step.SysType != ESubSys.FightFieldMapSys)
				{
					m_fieldGuideType = GuideInFieldState.ForbidenToLobby;
				}
			}
			else
			{
				EldaRaCore.LogError("Debug : m_guideConfigMap 对应表没有读出来");
			}
		}
		SaveAutoGuide();
	}

	public void ReCheckGuide()
	{
		// Only a pending auto guide outside the field retries. It does so when the regular chain
		// has ended: either no current step and no successor, or a used-up current step with a
		// negative NextIndex.
		bool bRetry = false;
		// 只有副本中的才重新检查
		if (CurAutoGuideId > 0 && m_curSysType != ESubSys.FIELD)
		{
			bRetry = (m_curStep == null && (m_preFinishStep == null || m_preFinishStep.NextIndex <= 0))
				||(m_curStep != null && m_stepIndex >= m_curStep.GuideIdList.Count && m_curStep.NextIndex < 0);
		}

		if (bRetry)
		{
			CheckGuide(m_curSysType, m_specialGuideCall, false);
		}
	}

	//获取引导按钮属性
	public GuideBtnInfoData GetGuideBtnInfo(string guideBtnId)
	{
		GuideBtnInfoData info = null;
		// Reads the table again instead of the cached map; an unknown id gives null.
		GuideBtnDataMap map = TGLocalDataManager.GetLocalDataMap<GuideBtnDataMap>();
		if (map.m_guideBtnInfos.ContainsKey(guideBtnId))
		{
			info = map.m_guideBtnInfos[guideBtnId];
		}

		return info;
	}

	// 显示引导到哪儿
	// 引导节点
	// 引导ID
	public void ShowGuideDialog(UnityEngine.BoxCollider2D btn, int guideId)
	{
		// 是相同的ID
		if (btn != null && m_curStep != null && guideId == m_curStep.Index && m_curStep.GuideIdList.Count > m_stepIndex)
		{
			// Lets a screen supply the collider itself. It is accepted only for the current step's
			// index while entries remain, and one entry is consumed; anything else ends the guide
			// through WrongGuide.
			string guideBtnId = m_curStep.GuideIdList[m_stepIndex];
			m_stepIndex++;
			ExcuteGuideBtn(guideBtnId, btn);
		}
		else
		{
			WrongGuide();
		}
	}

	// 显示引导到哪儿
	// 引导节点
	// 引导ID
	public void ShowGuideDialog(UnityEngine.BoxCollider2D btn, GuideBtnInfoData btnInfo)
	{
		// If ForbidenParentComponent names a type, the matching parent component is disabled so it
		// ignores input until ForbidenFinish.
		if (btn == null || btnInfo == null)
		{
			WrongGuide();
		}
		else
		{
			InitGuideUI();
			m_guideUI.ShowGuideDialog(btn, btnInfo);
			
			if (string.IsNullOrEmpty(btnInfo.ForbidenParentComponent) == false)
			{
				m_forbidenBehaviour = btn.GetComponentInParent(System.Type.GetType(btnInfo.ForbidenParentComponent)) as UnityEngine.Behaviour;
				if (m_forbidenBehaviour != null)
				{
					m_forbidenBehaviour.enabled = false;
				}
			}
		}
	}

	public void ShowGuideDialog(UnityEngine.BoxCollider btn, Camera camera, GuideBtnInfoData btnInfo)
	{
		if (btn == null || btnInfo == null || camera == null)
		{
			WrongGuide();
		}
		else
		{
			// This 3D overload consumes a step entry itself, unlike the 2D overload.
			m_stepIndex++;
			InitGuideUI();
			// The collider's world position goes through the scene camera to screen space and then
			// back into the UI camera's world space. Its size is scaled by lossyScale, e.g. 2x1
			// under a scale of 0.5 gives 1x0.5.
			Vector3 btnPos = camera.WorldToScreenPoint(btn.transform.position);
			btnPos = EldaRaCore.GetIntance().GetUICameraGO().camera.ScreenToWorldPoint(btnPos);
			Vector3 newPos = new Vector3(btnPos.x, btnPos.y);
			Vector2 size = new Vector2(btn.size.x * btn.transform.lossyScale.x, btn.size.y * btn.transform.lossyScale.y);
			m_guideUI.ShowGuideDialog((Vector2)size, (Vector2)btn.center, Vector3.zero, newPos, btnInfo);

			if (string.IsNullOrEmpty(btnInfo.ForbidenParentComponent) == false)
			{
				m_forbidenBehaviour = btn.GetComponentInParent(System.Type.GetType(btnInfo.ForbidenParentComponent)) as UnityEngine.Behaviour;
				if (m_forbidenBehaviour != null)
				{
					m_forbidenBehaviour.enabled = false;
				}
			}
		}
	}

	public void ChangeSpecialCall(Action<GuideStep> specialCall)
	{
		// Only one level of swap is kept: a second call before ChangeFinish saves the first
		// replacement, not the original.
		m_catchGuide = m_specialGuideCall;
		m_specialGuideCall = specialCall;
	}

	public void ChangeFinish()
	{
		if (m_catchGuide != null)
		{
			m_specialGuideCall = m_catchGuide;
			m_catchGuide = null;
		}
	}

	// 禁止点击
	private void ForbidenFinish()
	{
		// Gives input back to the component disabled for the last highlight, then forgets it.
		if (m_forbidenBehaviour != null)
		{
			m_forbidenBehaviour.enabled = true;
		}
		m_forbidenBehaviour = null;
	}

	// 显示中心
	public void ShowGuideCenterCollider(bool show)
	{
		if (m_guideUI != null)
		{
			m_guideUI.ShowCenterCollider(show);
        }
	}

	private void ShowGuideDialog(bool show)
	{
		if (m_guideUI != null)
		{
			m_guideUI.ShowDialog(show);
        }
	}

	// 显示Skip
	public void ShowGuideSkip(bool show)
	{
		if (m_guideUI != null)
		{
			m_guideUI.SetSkip(show);
		}
	}

	// 隐藏手指箭头的指引工具
	public void HideGuideTool(bool isGray = true)
	{
		// Hiding the tools from outside also records the current step, but only when it belongs to
		// this screen or to NONESYS.
		HideGuideTools(isGray);
		SaveCurGuideIndex(false);
	}

	// 隐藏引导所有的工具
	private void HideGuideTools(bool isGray)
	{
		if (m_guideUI != null)
		{
			m_guideUI.HideAllGuideTool(isGray);
		}
	}

	public GuideInFieldState FieldGuideType
	{
		get
		{
			return m_fieldGuideType;
		}
	}

	// 由于中断，出现的引导错误
	private void ErrorGuideSkip(ESubSys curSysType)
	{
		// Runs when a check found nothing to run. If the previous step's successor is for another
		// screen and its first entry is a centre-collider button, that successor becomes current
		// and is ended through WrongGuide. do/while(false) lets break skip straight to the final
		// hide.
		do 
		{
			if (m_preFinishStep != null)
			{
				if (m_preFinishStep.NextIndex <= 0)
				{
					// 不能这样
					break;
				}
				GuideStep tempStep = m_guideConfigMap.GetGuideStep(m_preFinishStep.NextIndex);
				if (tempStep != null &&
					curSysType != tempStep.SysType)
				{
					string guideBtnId = tempStep.GuideIdList[0];
					if (m_guideBtnDataMap.m_guideBtnInfos.ContainsKey(guideBtnId) &&
						m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].ShowType == GuideToolsShowType.ShowCenterCollider)
					{
						m_curStep = tempStep;
						WrongGuide();
					}
				}
			}
		} while (false);
		HideGuideDialog();
    }

    // 隐藏引导
    public void HideGuideDialog()
	{
		if (m_guideUI != null)
		{
			m_guideUI.HideGuideDialog();
		}
		// Cancelling the timer here stops a delayed highlight from appearing after the guide is
		// hidden.
		TimerHelper.KillTimer(m_timerIndex);
		m_timerIndex = -1;
	}

	// 更新引导系统
	public void UpdateGuideSys(double time)
	{
		// Per-frame tick for the dialog manager; does nothing before the first dialog step creates
		// it.
		if (m_dialogMgr != null)
		{
			m_dialogMgr.UpdateDialog(time);
		}
	}

	// 执行引导
	private void ExcuteGuide()
	{
		// First settles which step is current (a CanPassStep elsewhere, a queued replay, or the
		// parked step), then runs the entry at m_stepIndex according to GuideType. Every branch
		// except UIRelated advances m_stepIndex, and UIRelated leaves progress to the screen's
		// callback.
		if (m_skip == true)
		{
			return;
		}		

		// 检验系统引导者是否可以跳转，是否是回退的类型
		if (m_curStep != null 
			&& m_curSysType != m_curStep.SysType 
			&& m_curStep.SysType != ESubSys.NONESYS
			&& m_curStep.ParaType == GuideParaType.CanPassStep)
		{
			// With the index past any list, the check below fails and ExcuteNextGuide moves past
			// this step.
			m_stepIndex = int.MaxValue;
		}
		else if (m_backStepList != null && m_backStepList.Count > 0)
		{
			if (m_catcheStep == null)
			{
				// The first replay parks the interrupted step; later replays leave it in place.
				m_catcheStep = m_curStep;
			}
			m_curStep = m_guideConfigMap.GetGuideStep(m_backStepList[0]);
			m_backStepList.RemoveAt(0);
		}
		else if (m_catcheStep != null)
		{
			// Replay queue empty: go back to the parked step.
			m_curStep = m_catcheStep;
			m_catcheStep = null;
		}

		// 执行引导
		if (m_curStep != null && m_curStep.GuideIdList != null && m_curStep.GuideIdList.Count > m_stepIndex)
		{
			//设置当前引导步骤
			EldaRaCore.HandleGMCmd("setGuideIndex " + m_curStep.Index);

			// 对话引导
			// 按顺序一个一个执行
			if (m_curStep.GuideType == EGuideType.DialogGuide)
			{
				InitGuideDialog();
				if (m_guideUI != null)
				{
					m_guideUI.HideGuideDialog();
				}
				// The entry is a dialog id, and the chain continues when OnDialogFinish is called.
				m_dialogMgr.SetDialog(m_curStep.GuideIdList[m_stepIndex]);
				m_stepIndex++;
			}
			// 探出工具引导
			else if (m_curStep.GuideType == EGuideType.BtnGuide)
			{
				SendGuideEvent(EGuideState.UIGuide);
				InitGuideUI();
				ExcuteGuideBtn(m_curStep.GuideIdList[m_stepIndex]);
				// The skip button is offered on every screen except the field.
				ShowGuideSkip(m_curSysType != ESubSys.FIELD);
				m_stepIndex++;
			}
			else if (m_curStep.GuideType == EGuideType.DialogAndBtnGuide)
			{
				SendGuideEvent(EGuideState.UIDialogGuide);
				InitGuideDialog();
				InitGuideUI();
				// One id serves as both the button-config key and the dialog id.
				string guideBtnId = m_curStep.GuideIdList[m_stepIndex];
				ExcuteGuideBtn(guideBtnId);
				ShowGuideSkip(m_curSysType != ESubSys.FIELD);
				m_stepIndex++;
				m_dialogMgr.SetDialog(guideBtnId);
			}
			// UI相关引导 accost
			else if (m_curStep.GuideType == EGuideType.UIRelated)
			{
				SendGuideEvent(EGuideState.UIGuide);
				InitGuideUI();
				ShowGuideDialog(true);
				ShowGuideCenterCollider(true);
				// The screen receives the whole step and must find the target itself, for example
				// through the ShowGuideDialog overload that takes the step index.
				if (m_specialGuideCall != null)
				{
					m_specialGuideCall(m_curStep);
				}
				else
				{
					WrongGuide();
				}
			}
			// 副本3D界面引导
			else if (m_curStep.GuideType == EGuideType.Field3DUIGuide)
			{
				SendGuideEvent(EGuideState.UIGuide);
				InitGuideUI();
				ShowGuideDialog(true);
				ShowGuideCenterCollider(true);
				// Here the entry is consumed before the button is shown, and the screen callback
				// runs as well.
				string guideBtnId = m_curStep.GuideIdList[m_stepIndex];
				m_stepIndex++;
				ExcuteGuideBtn(guideBtnId);
				ShowGuideSkip(m_curSysType != ESubSys.FIELD);
				if (m_specialGuideCall != null)
				{
					m_specialGuideCall(m_curStep);
				}
				else
				{
					WrongGuide();
				}
			}
			// 特殊引导
			// 引导获得武将
			else if (m_curStep.GuideType == EGuideType.ShowHeroDialog)
			{
				// SpecialId is used as a card uid from the card bag, and the next entry starts
				// when the card dialog's close callback runs.
				int iCardUid = m_curStep.SpecialId;

				GameCard herCard = GameClient.game_client_.card_bag_.getGameCard(iCardUid);
				m_stepIndex++;
				CardShowDialog.GetInstance().Show(herCard, () =>
				{
					DestinyActiveShowMgr.GetInstance().ClearData();
					ExcuteNextGuide();
				}, 0, true);
			}
			// 引导 前往副本界面
			else if (m_curStep.GuideType == EGuideType.EnterFieldDialog)
			{
				m_stepIndex++;
				// Off the field map, a text prompt leads there; already on it, the entry completes
				// at once.
				if (m_curSysType != ESubSys.FightFieldMapSys)
				{
					InitGuideUI();
					m_guideUI.ShowTextDialog("前往副本", OnFieldTextEvent);
				}
				else
				{
					ExcuteNextGuide();
				}
			}
			// 引导 前往大厅界面
			else if (m_curStep.GuideType == EGuideType.EnterLobbyDialog)
			{
				m_stepIndex++;
				// In the lobby or the field no prompt is shown and the entry completes at once.
				if (m_curSysType != ESubSys.LOBBY && m_curSysType != ESubSys.FIELD)
				{
					InitGuideUI();
					m_guideUI.ShowTextDialog("前往大厅", OnLobbyTextEvent);
				}
				else
				{
					ExcuteNextGuide();
				}
			}
		}
		else
		{
			// No entries left, or a CanPassStep marked used up: hand over to ExcuteNextGuide.
			ExcuteNextGuide();
		}
	}

	private void OnFieldTextEvent()
	{
		// Switches to the field through the open check and continues the chain straight away.
		PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_FIELD, null);// 转换系统检查开放是否可打开		
		ExcuteNextGuide();
	}

	private void OnLobbyTextEvent()
	{
		// Closes other dialogs and requests the lobby. It does not continue the chain itself; the
		// lobby's own CheckGuide does that.
		PublicDialogSys.GetInstance().HideAllSysTypeDialog(); //清除所有外部窗口
		GameEvent evt = new GameEvent();
		ESubSys sub = ESubSys.LOBBY;
		evt.EvtType = EventMainType.ChangeSys;
		ChangeSysPara para = new ChangeSysPara(sub);
		evt.Para = para;
		EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
	}

	// 保存当前的更新
	private void SaveCurGuideIndex(bool passSysType = false)
	{
		// The step is recorded only when its Record flag is set and it belongs to this screen or
		// to NONESYS, or passSysType forces it.
		if (m_curStep != null)
		{
			// 直接执行引导（引导机制已经产生了） 或是 可以跳转的引导（对话引导显示）或是DialogAndBtn
			if (m_curSysType == m_curStep.SysType
				|| passSysType || m_curStep.SysType == ESubSys.NONESYS)
			{
				if (m_curStep.Record)
				{
					Debug.Log(m_curStep.NextIndex);
					EldaRaCore.HandleGMCmd("updatePlayerGuideIndex " + m_curStep.Index);
				}
			}
		}
	}
	//保存自动引导id
	private void SaveAutoGuide()
	{
		// The auto guide id is recorded only when no regular step follows, so it does not
		// overwrite progress within a chain.
		if (CurAutoGuideId > 0)
		{
			GuideStep step = m_guideConfigMap.GetGuideStep(CurAutoGuideId);
			if (m_curStep == null || m_curStep.NextIndex < 0)
			{
				if (step != null && step.Record)
				{
					EldaRaCore.HandleGMCmd("updatePlayerGuideIndex " + CurAutoGuideId);
				}
			}
		}
	}

	// 执行下一个引导
	public void ExcuteNextGuide()
	{
		// Clears the finished entry and records the step. It then runs the next entry, moves to
		// the successor with m_stepIndex reset to 0, or ends the guide. A step for another screen
		// that is neither NONESYS nor CanPassStep ends here.
		TimerHelper.KillTimer(m_timerIndex);
		// 显示引导工具
		ForbidenFinish();
		HideGuideTool();
		if (m_curStep != null)
		{
			// 直接执行引导（引导机制已经产生了） 或是 可以跳转的引导（对话引导显示）或是DialogAndBtn
			if (m_curSysType == m_curStep.SysType 
				|| m_curStep.ParaType == GuideParaType.CanPassStep
			    || m_curStep.SysType == ESubSys.NONESYS)
			{
				SaveCurGuideIndex();

				if (m_curStep.GuideIdList.Count <= m_stepIndex)
				{
					// 结束当前指引
					m_preFinishStep = m_curStep;
					// A negative NextIndex ends the chain.
					if (m_preFinishStep.NextIndex < 0)
					{
						m_curStep = null;
						SendGuideEvent(EGuideState.FinishGuide);
						HideGuideDialog();
						return;
					}
					m_curStep = GetNextGuideStep();
					// 是否可以继续
					if (m_curStep == null)
					{
						// The successor is for another screen. m_preFinishStep still points to it,
						// so that screen's CheckGuide finds it through GetNextGuideStep.
						HideGuideDialog();
						return;
					}
					m_stepIndex = 0;
					ExcuteGuide();
				}
				else
				{
					ExcuteGuide();
				}
			}
			else
			{
				HideGuideDialog();
				SendGuideEvent(EGuideState.FinishGuide);
			}
		}
		else
		{
			HideGuideDialog();
		}
	}

	private void ExcuteGuideBtn(string guideBtnId, BoxCollider2D target = null)
	{
		// Shows the dialog and centre collider, then the button highlight. Delays above 0.05
		// seconds hide the tools and highlight from a timer. Otherwise it highlights at once
		// unless ShowType is centre-collider only, which needs nothing more, and an unknown id
		// leaves only the centre collider.
		ShowGuideDialog(true);
		ShowGuideCenterCollider(true);
		if (m_guideBtnDataMap.m_guideBtnInfos.ContainsKey(guideBtnId))
		{
			if (m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].DelayTime > 0.05f)
			{
				float delayTime = m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].DelayTime;

				HideGuideTools(false);
				// Only one delayed highlight may be pending, so the earlier timer is cancelled.
				TimerHelper.KillTimer(m_timerIndex);
				m_timerIndex = TimerHelper.SetTimer(
					delegate
					{
						if (m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].ShowType == GuideToolsShowType.ShowCenterCollider)
						{
							ShowGuideDialog(true);
							ShowGuideCenterCollider(true);
							return;
						}

						if (target == null && m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].ShowType != GuideToolsShowType.ShowCenterCollider)
						{
							// The target is found when the timer fires, so objects created during
							// the delay can be found.
							target = GetTarget(guideBtnId);
						}

						if (target == null)
						{
							WrongGuide();
						}
						else
						{
							ShowGuideDialog(target, m_guideBtnDataMap.m_guideBtnInfos[guideBtnId]);
						}
					}
					, delayTime);
			}
			else if (m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].ShowType != GuideToolsShowType.ShowCenterCollider)
			{
				if (target == null && m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].ShowType != GuideToolsShowType.ShowCenterCollider)
				{
					target = GetTarget(guideBtnId);
				}

				if (target == null)
				{
					WrongGuide();
				}
				else
				{
					ShowGuideDialog(target, m_guideBtnDataMap.m_guideBtnInfos[guideBtnId]);
				}
			}
		}
	}

	// 引导出现错误

	public void WrongGuide()
	{
		// Ends the guide after a failure. Only a current step with a positive index is handled:
		// its index goes negated through SetSkip, and m_skip is cleared again so later screens can
		// still check guides.
		int curIndex = -1;
		if (m_curStep != null)
		{
			curIndex = m_curStep.Index;
		}

		if (curIndex > 0)
		{
			EldaRaCore.LogError("Debug: 引导错误" + curIndex);
			m_preFinishStep = null;
			m_curStep = null;
			m_catcheStep = null;
			SetSkip(true, curIndex);
			m_skip = false;
			HideGuideDialog();
			SendGuideEvent(EGuideState.FinishGuide);
		}
	}

	// 获得目标
	private BoxCollider2D GetTarget(string guideBtnId)
	{
		// Finds the object by scene path, then the optional child (which must be active), then an
		// enabled BoxCollider2D named like the object. Any miss hides the centre collider, logs,
		// and returns null, which callers turn into WrongGuide.
		string gameObjName = m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].GuideObjPath;
		string childName = m_guideBtnDataMap.m_guideBtnInfos[guideBtnId].FindChildName;
		GameObject obj = GameObject.Find(gameObjName);
		if (obj == null)
		{
			ShowGuideCenterCollider(false);
			EldaRaCore.LogError("Debug : 找不到按钮 ：" + gameObjName);
			return null;
		}

		if (string.IsNullOrEmpty(childName) == false)
		{		
			obj = TGCommonFunc.GetGameObjectByName(obj,childName);
			if (obj == null || obj.activeSelf == false)
			{
				ShowGuideCenterCollider(false);
				EldaRaCore.LogError("Debug : 找不到按钮 ：" + gameObjName + "   childName" + childName);
				return null;
			}
		}
		
		BoxCollider2D btn = TGCommonFunc.GetComponentByName<BoxCollider2D>(obj, obj.name);
		if (btn == null || btn.enabled == false)
		{
			ShowGuideCenterCollider(false);
			EldaRaCore.LogError("Debug : 碰撞有问题 ：" + (obj.name) + "   "+ (btn == null ? "NoCollider" : "Collider unenable"));
			return null;
		}

		return btn;
	}

	// 获得下一步指引
	private GuideStep GetNextGuideStep()
	{
		// Returns the previous step's successor only when it can run on this screen (same SysType,
		// NONESYS or CanPassStep); otherwise null.
		if (m_preFinishStep != null)
		{
			if (m_preFinishStep.NextIndex >= 0)
			{
				GuideStep step = m_guideConfigMap.GetGuideStep(m_preFinishStep.NextIndex);
				if (step != null)
				{
					if (step.SysType == m_curSysType 
					    || step.SysType == ESubSys.NONESYS
					    || step.ParaType == GuideParaType.CanPassStep)
					{
						return step;
					}
				}
			}
			else
			{
				// A negative NextIndex means the chain is over: the finish event is sent and that
				// value is written as the server index.
				SendGuideEvent(EGuideState.FinishGuide);
				EldaRaCore.HandleGMCmd("updatePlayerGuideIndex " + m_preFinishStep.NextIndex);
			}
		}

		return null;
	}

	#region IDialogCallBack Member

	//当前对话结束
	public void OnDialogFinish()
	{
		// Ends the dialog and moves to the next entry.
		if (m_dialogMgr != null)
		{
			m_dialogMgr.FinishDialog();
		}
		ExcuteNextGuide();
	}

	#endregion

	/// <summary>
	/// Used as the UI's skip callback; -1 marks a player skip rather than an error.
	/// </summary>
	public void SetSkip(bool skip)
	{
		SetSkip(skip, -1);
	}

	public void SetSkip(bool skip, int wrongIndex)
	{
		// With skip true, the guide ends and the server index is written: -1 for a player skip, or
		// the negated step index for an error, e.g. a failure at step 25 stores -25. Nothing is
		// written while the server index is already negative.
		m_skip = skip;
		if (skip)
		{
			SendGuideEvent(EGuideState.FinishGuide);
			// Skip
			//第一个引导的时候servr的index == -1
			if (EldaRaCore.GetIntance().getPlayerGuideIndex() >= 0)
			{
				int skipIndex = wrongIndex;
				// 如果有错误的时候
				if (wrongIndex > 0)
				{
					skipIndex = -wrongIndex;
				}
				EldaRaCore.HandleGMCmd("updatePlayerGuideIndex " + skipIndex);
			}

			m_curStep = null;
			m_preFinishStep = null;
		} 


		// Runs for both values, so passing false clears the flag and still resets the UI.
		if (m_guideUI != null)
		{
			m_guideUI.SkipOpr();
		}
	}
}
