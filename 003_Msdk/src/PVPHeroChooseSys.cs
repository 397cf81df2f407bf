/*
 * Runs the client side of a PVP hero draft and then hands off to battle. EnterSys resets flags,
 * and ChooseInit picks the schedule: alternating 2-then-4 / 4-then-2, or a single together pick of
 * 6. ChooseInit then plays the VS dialog and coin before StartChoose starts a one-second timer.
 * Server messages routed through m_msgHandlerDic drive the turns: the pick end time starts the
 * countdown, the opponent's pick list hands the turn back, and the ready message switches to a
 * five-second fight countdown. Picks and readiness go out as command strings through
 * EldaRaCore.HandleGMCmd, and m_isWait blocks hero, slot, remove and Next clicks during the
 * opponent's turn.
 */
using System;
using System.Collections.Generic;
using Network;
using ProtoBuf;
using static GameClient;
using GameData;
using Module.Log;
using ClientServiceSystem;
using System.Linq;
using UnityEngine;

public class PVPHeroChooseSys : FormationSysBase
{
	/// <summary>
	/// Holds whichever repeat timer is live: the pick countdown from PlayWithPlayer or
	/// PlayWithPlayerTP, which AllReady replaces with the ready countdown; ExitSys kills it.
	/// </summary>
	private int m_timerId;
	private PVPHeroChooseSysPara m_sysPara;
	                                  
	const int m_playerRoundTime = 30;
    const int m_playerTPRoundTime = 60;
	private int m_roundTime;
	private byte m_formationId;
	/// <summary>
	/// Pick counts per step for the side that picks first. ChooseInit overwrites both arrays on
	/// every entry, so these initial values only matter before it runs.
	/// </summary>
	private int[] m_firstPick = new int[2]
	{
		2,
		4,
	};
	private int[] m_lastPick = new int[2]
	{
		4,
		2,
	};
	/// <summary>
	/// Index into the active pick array. -1 means the second picker has not had a turn yet, and
	/// handleShowPvpPickList raises it by one each time the opponent's picks arrive.
	/// </summary>
	private int m_step;
	private bool m_isWait;
    /// <summary>
    /// Set once an expired countdown has auto-sent picks, so the one-second timer does not send
    /// again on the next tick; cleared when a positive remaining time is seen.
    /// </summary>
    private bool m_hold;
    bool m_formationSaved;
	bool m_isReady;
	private int m_readyTime = 5;
    private string m_cmdStr;
	bool m_hasSendAttackUser;
	/// <summary>
	/// While true, the countdown label stays blank and the Next button is ignored. Only
	/// handlePickEndTime with a positive end time clears it.
	/// </summary>
	private bool m_stopTicktack = true;
	bool m_mineGiveUp;
    /// <summary>
    /// Server pick deadline, converted by GameClient.getDateTime and compared with
    /// GameClient.server_time on each tick.
    /// </summary>
    private long m_pickEndTime = -1;
    private bool m_togetherPick;

	public PVPHeroChooseSys() : base(ESubSys.PVPHeroChooseSys)
	{
	}

	protected override void RegisterHandler()
	{
		base.RegisterHandler();
        
		// Maps incoming server message names to handlers. Each lambda casts m_paraList entries by
		// position, so the argument order and types must match what arrives.
		m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
		{
            { "handleShowPvpPickList", serverData=>handleShowPvpPickList((List<SCardDisplayInfo>)serverData.m_paraList[0],(byte)serverData.m_paraList[1])},
            { "handleRivalLeave", serverData=>HandleRivalLeave((byte)serverData.m_paraList[0])},
			{ "handleEnterFormation", serverData=>HandleEnterFormation()},
			{ "handleShowFormationReady", serverData=>HandleShowFormationReady((byte)serverData.m_paraList[0],(byte)serverData.m_paraList[1])},
			{ "HandleCreateFieldCmd", serverData=>HandleCreateFieldCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1])},
            { "handlePickEndTime", serverData=> handlePickEndTime((long)serverData.m_paraList[0])},
		};
	}
    
    protected override void RegisterInfo(ChangeSysPara changeSysPara)
    {
        // Only a PVPHeroChooseSysPara is used. Its formation id becomes m_armyForm, which
        // HandleCreateFieldCmd later passes to the battle field.
        if(changeSysPara!=null)
        {
            if(changeSysPara is PVPHeroChooseSysPara)
            {
                PVPHeroChooseSysPara data=(PVPHeroChooseSysPara)changeSysPara;
                m_uiType = EFormationUiType.PVP;
                m_armyForm = (EArmyForm)data.m_formationId;
                m_enterType = data.m_enterType;
            }
        }
    }

	public override void EnterSys(double time, ChangeSysPara changeSysPara)
	{
		base.EnterSys(time, changeSysPara);
		if (changeSysPara != null && changeSysPara is PVPHeroChooseSysPara)
		{
			// Resetting here lets each entry start clean: m_formationSaved gates SendFormation and
			// m_isReady gates GoForFight. A wrong parameter type only logs and leaves the draft
			// unstarted.
			m_isWait = true;
			m_formationSaved = false;
			m_isReady = false;
			m_sysPara = (PVPHeroChooseSysPara)changeSysPara;
			ChooseInit();
		}
		else
		{
			EldaRaCore.LogError("Debug  :ChangeSysPara is not PVPHeroChooseSysPara");
		}
	}

    public override void ExitSys()
    {
        PublicDialogSys.GetInstance().HideTextDialog();
        base.ExitSys();
        TimerHelper.KillTimer(m_timerId);
    }

	// 一开始就需要显示待选武将和敌方武将
	void ChooseInit()
	{
        // A pick flag of 2 means both sides pick all six at once. Otherwise the flag decides turn
        // order below, where 1 means this side picks first.
        m_togetherPick = m_sysPara.m_pickFlag == 2;
        if (m_togetherPick)
        {
            m_firstPick = new int[1] { 6, };
            m_lastPick = new int[1] { 6, };
        }
        else
        {
            m_firstPick = new int[2] { 2, 4, };
            m_lastPick = new int[2] { 4, 2, };
        }

        if (m_pvpHeroChooseSysUI != null)
		{
			m_pvpHeroChooseSysUI.Enable(true);
            m_pvpHeroChooseSysUI.ShowQuesttionPanel(m_togetherPick);
            // In the alternating draft the enemy panel starts empty (null gives an empty list) and
            // fills as the opponent's picks arrive.
            if (!m_togetherPick)
                SetEnemyHeroPanel(null);
            m_pvpHeroChooseSysUI.setLeftTime(string.Empty);
        }
		m_hasSendAttackUser = false;
		m_mineGiveUp = false;
		// The draft starts only after the VS dialog finishes. In the alternating case it also
		// waits for the coin animation, which calls StartChoose when it ends.
		PublicDialogSys.GetInstance().OutVSDialog(new Action(() =>
		{
			if (m_pvpHeroChooseSysUI != null)
			{
                if (m_togetherPick)
                {
                    m_pvpHeroChooseSysUI.ShowTogetherCoin();
                    StartChoose();
                }
                else
                {
                    m_isFirst = m_sysPara.m_pickFlag == 1;
                    // 算上上一行才是：我是不是先选
                    m_pvpHeroChooseSysUI.FlipTheCoin(m_isFirst, StartChoose);
                }
			}
		}));
	}

	//开始选卡
	void StartChoose()
	{
		EldaRaCore.HandleGMCmd("inPvpPick");
		// AI matches send the start command but get no timer or turn state here.
		switch (m_enterType)
		{
			case FieldEnterType.PVP_Ai:
				break;
			case FieldEnterType.PVP_Player:
            case FieldEnterType.PK:
                if (m_togetherPick)
                    PlayWithPlayerTP();
                else
				    PlayWithPlayer();
				break;
			default:
				EldaRaCore.LogError("Debug  :can't solve m_enterType:"+m_enterType);
				break;
		}
	}

	// 和玩家pvp选卡
	void PlayWithPlayer()
	{
		// The timer ticks every second from now on, but shows nothing until handlePickEndTime
		// supplies a deadline.
		m_timerId = TimerHelper.SetRepeatTimer(RepeatForPlayer, 1);
		m_stopTicktack = true;
		// 是不是需要等
		m_isWait = !m_isFirst;
		// Example: the first picker starts at step 0 with a limit of 2. The second starts at -1
		// and only reaches step 0 (limit 4) after the opponent's first picks arrive.
		m_step = m_isFirst ? 0 : -1;
		m_formationLogic.GetRecordPick().Clear();
		if (!m_isWait)
		{
			m_formationLogic.SetSelectLimit(GetNeedSelectNum(m_step));
			//展示剩余武将实例
			SetBattleCard();
		}
		string tips = m_isWait ? "对手选择武将中..." : string.Empty;
		ENextBtnState state = m_isWait ? ENextBtnState.Gray : ENextBtnState.Normal;
		m_pvpHeroChooseSysUI.ShowSelectShelter(tips);
		m_pvpHeroChooseSysUI.SetNextBtnState(state);
        
	}

	/// <summary>
	/// Each tick shows the remaining seconds. Once the deadline passes on this side's turn, it
	/// fills the selection with AutoPick, sends it and refreshes the current filter button; m_hold
	/// makes this happen once per turn.
	/// </summary>
	void RepeatForPlayer()
	{
        if(m_stopTicktack)
        {
            m_pvpHeroChooseSysUI.setLeftTime(string.Empty);
            return;
        }
        var t = (GameClient.getDateTime(m_pickEndTime) - GameClient.server_time);
        // The cast truncates while the check uses the exact value, so 0.7 seconds left still
        // counts as positive and shows 0.
        int totalSeconds = (int)t.TotalSeconds;
        if(t.TotalSeconds>0)
        {
            m_pvpHeroChooseSysUI.setLeftTime(GetLeftTimeStr(totalSeconds));
            m_hold = false;
            return;
        }
        if (!m_isWait&&!m_hold)
        {
            m_hold = true;
            AutoPick();
            SendPickCmd();
            SelectBtn(m_curBtnName);
        }
	}

    // 和玩家pvp选卡
    void PlayWithPlayerTP()
    {
        // Together mode: both sides pick at once, so there is no waiting phase and step 0 asks for
        // all six cards.
        m_timerId = TimerHelper.SetRepeatTimer(RepeatForPlayer, 1);
        m_stopTicktack = true;
        m_isWait = false;
        m_step = 0;
        m_formationLogic.GetRecordPick().Clear();
        m_formationLogic.SetSelectLimit(GetNeedSelectNum(m_step));
        //展示剩余武将实例
        SetBattleCard();
        m_pvpHeroChooseSysUI.SetNextBtnState(ENextBtnState.Normal);
    }

	void AutoPick()
	{
		// Tops up the selection to the current step's count through the formation logic.
		m_formationLogic.AutoPick(GetNeedSelectNum(m_step));
	}


    void SendPickCmd()
	{
		// Locks the chosen heroes before the command is built.
		LockHero();
		var cmdStr = string.Empty;
        // stepMax is the last step index: 1 in the alternating draft and 0 in together mode, so a
        // together pick always carries the final flag.
        int stepMax = m_isFirst ? (m_firstPick.Length - 1) : (m_lastPick.Length - 1);
        // Builds "PickPvpCard <count> <ids...> <flag>", where flag 0 means more steps follow and 1
        // marks this side's last step; e.g. ids 11 and 12 on the first step give "PickPvpCard 2 11
        // 12 0".
        if (m_step < stepMax && m_step >= 0)
        {
            cmdStr = "PickPvpCard";
            cmdStr += " " + m_formationLogic.GetRecordPick().Count;
            foreach (var item in m_formationLogic.GetRecordPick())
            {
                cmdStr += " " + item;
            }
            cmdStr += " 0";
            EldaRaCore.HandleGMCmd(cmdStr);
        }
        else if (m_step == stepMax)
        {
            cmdStr = "PickPvpCard";
            cmdStr += " " + m_formationLogic.GetRecordPick().Count;
            foreach (var item in m_formationLogic.GetRecordPick())
            {
                cmdStr += " " + item;
            }
            cmdStr += " 1";
            EldaRaCore.HandleGMCmd(cmdStr);
        }
        else
        {
            // An out-of-range step sends nothing but still falls through to the waiting state
            // below.
            Debug.Log("When SendPickCmd, m_step = " + m_step + ", stepMax = " + stepMax);
        }
		m_isWait = true;
		m_pvpHeroChooseSysUI.SetNextBtnState(ENextBtnState.Gray);
        // In the alternating draft the turn passes to the opponent: selection is locked to zero
        // and the countdown stops until the next deadline arrives. Together mode leaves the
        // countdown running, and m_isWait alone keeps RepeatForPlayer from sending again.
        if (!m_togetherPick)
        {
            m_pvpHeroChooseSysUI.ShowSelectShelter("对手选择武将中...");
            m_pvpHeroChooseSysUI.ShowEnemyTips(true);
            // 选不了卡了
            m_formationLogic.SetSelectLimit(0);
            m_stopTicktack = true;
        }
	}

    string GetLeftTimeStr(int time)
	{
		// The text depends on whose turn it is; only this side's turn includes the number of
		// heroes to pick.
		string result = string.Empty;
		if (m_isWait)
		{
			result = string.Format("[85d8ff]对手将在[-][00ffff] {0} [-][85d8ff]秒内结束本轮武将的选择[-]", time);
		}
		else
		{
			result = string.Format("[85d8ff]请在[-][00ffff] {0} [-][85d8ff]秒内秒内选择[-] {1} [85d8ff]个武将[-]", time, GetNeedSelectNum(m_step));
		}
		return result;
	}

	private int GetNeedSelectNum(int step)
	{
		// Returns 0 for any step outside the array, including the second picker's initial -1. In
		// together mode m_isFirst is not set, but both arrays are {6}, so the result is the same.
		int result = 0;
		if (m_isFirst)
		{
			if (step < 0 || step >= m_firstPick.Length)
			{
				Debug.Log("step out of range" + step);
			}
			else
			{
				result = m_firstPick[step];
			}
		}
		else
		{
			if (step < 0 || step >= m_lastPick.Length)
			{
				Debug.Log("step out of range" + step);
			}
			else
			{
				result = m_lastPick[step];
			}
		}
		return result;
	}

	private bool m_isFirst;
	private byte m_attackFlag;
    void handleShowPvpPickList(List<SCardDisplayInfo> pickInfo,byte ready_flag)
	{
        // Receives the opponent's picks and hands the turn back in the alternating draft; together
        // mode ignores it. The countdown stays stopped until handlePickEndTime sends the new
        // deadline.
        if(!m_togetherPick)
        {
	        SetEnemyHeroPanel(pickInfo);
	        m_step++;
	        m_formationLogic.GetRecordPick().Clear();
	        m_isWait = false;
	        m_pvpHeroChooseSysUI.ShowSelectShelter(string.Empty);
	        m_pvpHeroChooseSysUI.SetNextBtnState(ENextBtnState.Normal);
	        m_formationLogic.SetSelectLimit(GetNeedSelectNum(m_step));
	        SetBattleCard();
	        m_stopTicktack = true;
	        // 选卡是可以卡主的 会导致停在这步 所以这儿是个hack
	        if (!m_formationLogic.HasCanPickHero())
	        {
	            SendPickCmd();
	        }
        }
	}
	
    void handlePickEndTime(long end_time)
    {
        // Non-positive end times are ignored, leaving the countdown as it was.
        if(end_time>0)
        {
            m_pickEndTime = end_time;
            m_stopTicktack = false;
        }
    }

	// 对方逃跑了
    void HandleRivalLeave(byte isWin)
	{
	    //pvp中参战和pk逻辑一致，都可以设置是逃跑获胜还是战斗获胜，但pk的场合（暂时）没有提示逃跑获胜，需要加一个pvp参战的判断
        if (m_enterType == FieldEnterType.PVP_Player && isWin == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("对手逃跑了！");
        }
		// PVP_Player opens the PVP system with the stored open type, PK returns to the previous
		// system, and other entry types stay here.
		if(m_enterType==FieldEnterType.PVP_Player)
		{

            var changeSysPara = new PVPNew.PVPSysPara(false, (byte)PVPNew.PVPSys.m_pvpOpenInfo.type, PVPNew.EPVPEnterState.Normal);
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.ChangeSys;
            gameEvent.Para = changeSysPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
		}
        else if(m_enterType==FieldEnterType.PK)
        {
            PubMethod.NormalBackToLastSysCall();
        }

	}

	void HandleEnterFormation()
	{
		// Entering the formation step submits it straight away, unless no hero is selected.
		Go();
	}

	void HandleShowFormationReady(byte rival_ready,byte attack_flag)
	{
		// The attack flag is kept for GoForFight even when the rival is not ready yet. Only a
		// rival_ready of 10 starts the countdown.
		m_attackFlag = attack_flag;
		if (rival_ready == 10)
		{
			AllReady();
		}
	}

	void HandleCreateFieldCmd(int fieldDataID,byte teamID)
	{
		SFightFieldData data = game_client_.getFieldData(fieldDataID);
		// Without field data nothing switches; only an error is logged.
		if (data != null)
		{
			FieldSysPara para = new FieldSysPara(true);
			para.m_fieldID = fieldDataID;
			para.m_teamID = teamID;
			para.m_sceneType = (ESceneType)data.field_type_;
            para.m_getItemId = -1;
			para.m_formationId = m_armyForm;
			// The field id and local team id are also stored on the data manager, alongside the
			// system parameters.
			EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
			EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = teamID;
			GameEvent gameEvent = new GameEvent();
			gameEvent.EvtType = EventMainType.ChangeSys;
			gameEvent.Para = para;
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
		}
		else
		{
			EldaRaCore.LogError("EldaRaCore.game_client_.getFieldData() is null");
		}
	}

	void Go()
	{
		if (m_formationLogic.SelectedHeroCount() == 0)
		{
			return;
		}
		SendFormation();
	}

	void ReadyTicktack()
	{
		// Counts m_roundTime down once per second and calls GoForFight on the first tick that
		// finds it at 0. With m_readyTime 5, the label shows 4 down to 0 and the fight is
		// requested on the sixth tick.
		if (m_roundTime > 0)
		{
			--m_roundTime;
			m_pvpHeroChooseSysUI.setLeftTime(string.Format("[00ffff]{0}[-][85d8ff]秒后开始战斗[-]", m_roundTime));
		}
		else if (m_isReady)
		{
			GoForFight();
		}
	}

	void GoForFight()
	{
		// Guarded so the music swap and attack command run once, since the ready timer keeps
		// ticking after the countdown ends. Only the side with attack flag 1 sends attackUser with
		// the opponent's player id.
		if (!m_hasSendAttackUser)
		{
			m_hasSendAttackUser = true;
			var cur = EldaRaCore.GetIntance().GetAudioMgr().CurMusic;
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOffEvent(cur));
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.GoForFight));
			m_cmdStr = "attackUser " + m_sysPara.m_playerId;
            if (m_attackFlag == 1)
            {
                EldaRaCore.HandleGMCmd(m_cmdStr);
            }
		}
	}

	void SendFormation()
	{
		// m_formationSaved makes this send once per entry. It equips the picked cards to the
		// formation before readyFormation goes out, then blocks further input.
		if (!m_formationSaved)
		{
			m_formationLogic.EquipCardToCardFormation(true);
			m_formationSaved = true;
            EldaRaCore.HandleGMCmd("readyFormation");
			m_pvpHeroChooseSysUI.SetNextBtnState(ENextBtnState.Gray);
			m_isWait = true;
		}
	}

	void AllReady()
	{
		// Replaces the pick timer with the ready countdown. The shelter gets a single space
		// because ShowSelectShelter hides only on null or empty text, so it stays shown with no
		// visible words.
		m_isReady = true;
		m_roundTime = m_readyTime;
		TimerHelper.KillTimer(m_timerId);
		m_pvpHeroChooseSysUI.ShowEnemyTips(false);
        m_pvpHeroChooseSysUI.ShowSelectShelter(" ");
		m_timerId = TimerHelper.SetRepeatTimer(ReadyTicktack, 1);
	}

    void SetEnemyHeroPanel(List<SCardDisplayInfo> enemyHeroInfo)
	{
		List<FormationHeroInfoData> list = new List<FormationHeroInfoData>();
		// A null list clears the enemy panel by passing an empty list.
		if (enemyHeroInfo != null)
		{
            for (int i = 0; i < enemyHeroInfo.Count; i++)
			{
				FormationHeroInfoData info = GetFormationHeroInfoData(enemyHeroInfo[i]);
				list.Add(info);
			}
		}
        m_pvpHeroChooseSysUI.SetEnemyHeroInfo(list);
	}

	FormationHeroInfoData GetFormationHeroInfoData(SCardDisplayInfo enemyHero)
	{
		FormationHeroInfoData info = new FormationHeroInfoData();
		SCardData data = game_client_.getCardData(enemyHero.card_sid_);
		// If the card id is unknown, the info is returned blank and is still added to the panel
		// list.
		if (data != null)
		{
			info.m_cardData =  PubMethod.GetNormalCardHeadData(data, (int)enemyHero.star_, enemyHero.rank_, (int)enemyHero.level_,false);
			info.cardLevel = enemyHero.level_;
			info.attriStr = ((ECardArrtibuteType) data.attribute_id_).ToString();
		}
		return info;
	}

	public static string BlackTimeTips()
	{
        // The GV_BlackTime global is divided by m_playerTPRoundTime (60) with integer division for
        // the message, so 300 gives 5 and 90 gives 1.
        var time =  (int)EldaRaCore.GetIntance().getGlobalVar("GV_BlackTime");
        string message = string.Format(
			"逃跑后{0}分钟以内将无法进行匹配，是否确认逃跑？\r\n\r\n（逃跑惩罚可通过消耗金币或钻石消除）",
            time / m_playerTPRoundTime);
		return message;
	}

	public override void StartBattleImpl()
	{
		base.StartBattleImpl();
		// The Next button does nothing while waiting for the opponent or before a deadline has
		// arrived. Otherwise any shortfall is filled by AutoPick before sending, as happens at
		// timeout.
		if (m_isWait)
		{
			// 等待中
			Debug.Log("不要点了");
			return;
		}
        if (m_stopTicktack)
        {
            Debug.Log("不要点了");
            return;
        }
		if (m_formationLogic.GetRecordPick().Count < GetNeedSelectNum(m_step))
		{
			AutoPick();
		}
		SendPickCmd();
        SelectBtn(m_curBtnName);
	}


	public override void BackToLastSysImpl()
	{
		base.BackToLastSysImpl();

        // In PVP_Player, the give-up command waits for the right button of a two-button dialog; PK
        // gives up at once without asking.
        if (m_enterType == FieldEnterType.PVP_Player)
        {
            string message = BlackTimeTips();
            PublicDialogSys.GetInstance().ShowTextDialog(message,
                (DialogEventType type, object o) =>
                {
                    if (type == DialogEventType.RightBtn)
                    {
                        EldaRaCore.HandleGMCmd("giveUpPvp");
                        m_mineGiveUp = true;
                    }
                }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
        }
        else if(m_enterType==FieldEnterType.PK)
        {
            EldaRaCore.HandleGMCmd("giveUpPvp");
        }
	}

	//选中待选的武将实例之后
	public override void ClickHeroImpl(int cardId)
	{
		// Hero, slot and remove clicks are dropped during the opponent's turn and after picks or
		// the formation are sent, since each of those sets m_isWait.
		if (m_isWait)
		{
			// 等待中
			return;
		}
		base.ClickHeroImpl(cardId);
	}

	//选中已经在阵型中的武将
	public override void ClickSlotImpl(byte slotId)
	{
		if (m_isWait)
		{
			// 等待中
			return;
		}
		base.ClickSlotImpl(slotId);
	}

	public override void ClickOutImpl(byte slotId)
	{
		if (m_isWait)
		{
			// 等待中
			return;
		}
		base.ClickOutImpl(slotId);
	}
}
