/*
 * Runs one battle on the client, from loading the field through the end-of-battle panels to the
 * change back to another subsystem. Entering starts a chain of asynchronous loads: the target
 * level, then every resource the battle needs, then the additive scene level. A field-ready
 * message then schedules the start, which UpdateSys fires after two timed delays. During the
 * fight, server messages arrive by name through the table built in RegisterHandler; a *Msg method
 * unpacks each one and passes it to a handler that updates the character, scene, effect and UI
 * managers and the skill, cooldown and target state held in fields. A results message schedules
 * BattleEnd, whose win or lose panels chain into reward, level-up and system-open dialogs, and
 * closing the field loads the next level and picks the subsystem to change to from the scene type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoBuf;
using Proto;

/// <summary>
/// Acts as the battle scene, battle UI, dialog and mouse-input callback target, so the managers it
/// creates report back through the explicit interface methods below.
/// </summary>
public class FieldSys : SubSysBase, IBattleSceneCallBack, IBattleUICallBack, IDialogCallBack, IMouseInputCallBack
{
    /// <summary>
    /// Shared singleton fetched in EnterSys; DestroyFieldResource clears its entities but keeps the
    /// reference.
    /// </summary>
    private BattleCharactorMgr m_battleCharactorMgr;

    private FieldSysPara m_fieldSysPara;

    private TGCameraMgr m_cameraMgr;

    private BattleUIMgr m_battleUIMgr;

    private AfterBattleUIMgr m_afterBattleUIMgr;

    /// <summary>
    /// Value the loading bar reaches when all preloaded resources are in; partial progress is this
    /// value times the share already loaded.
    /// </summary>
    private const float PRELOAD_PROGRESS = 1.0f;

    List<string> m_unreleasedResources = new List<string>();     //记录本次战斗所有预读取资源中尚未被释放的

    /// <summary>
    /// Added to m_stateTime when the pre-start deadline fires, giving the moment the start command
    /// is sent.
    /// </summary>
    private const double PRESTART_DELAY = 1.5;

    /// <summary>
    /// Added to m_stateTime in HandleFieldOKCmd to set the pre-start deadline.
    /// </summary>
    private const double START_DELAY = 1;

    /// <summary>
    /// Wait between the results message and BattleEnd for fields without a boss and for the newbie
    /// field.
    /// </summary>
    private const double END_DELAY = 0.5;

    /// <summary>
    /// Longer wait before BattleEnd, used when at least one boss was created, outside the newbie
    /// field.
    /// </summary>
    private const double BOSS_END_DELAY = 5;

    /// <summary>
    /// Length of the exit loading bar: UpdateSys divides elapsed time by it, so half of it elapsed
    /// shows 0.5.
    /// </summary>
    private const double EXIT_LOADINT_TIME_LENGTH = 1;

    /// <summary>
    /// Number of fight speed steps; it sizes m_speedMap and bounds m_fightSpeedIdx.
    /// </summary>
    public const int SPEED_COUNT = 3;

    /// <summary>
    /// Time the exit loading started, or -1 while not exiting; any positive value makes UpdateSys
    /// drive the loading bar.
    /// </summary>
    double m_exitLoadingStartTime = -1;

    /// <summary>
    /// Subsystem to change to after the battle; chosen in OnLobbyLevelLoaded and sent by
    /// CheckExitField, which does nothing while it is null.
    /// </summary>
    ChangeSysPara m_exitPara = null;

    private DialogUIMgr m_dialogPanel;

    private DialogMgr m_dialogMgr;

    private EffectMgr m_effectMgr;

    private BattleSceneMgr m_battleSecenMgr;

    private string m_levelName;

    /// <summary>
    /// Units reported dead during the current attack; ShowAttackEndCmd replays them to the UI and
    /// clears the list, and a revive removes the unit.
    /// </summary>
    private List<int> m_dyingHeroID;

    /// <summary>
    /// Id of the last dialog started with type 0; FiniseDialog and the click-speak callbacks answer
    /// the server with it.
    /// </summary>
    private int m_dialogID;

    /// <summary>
    /// Deadline at which UpdateSys closes the current dialog, or -1 for none.
    /// </summary>
    private double m_dialogFinishTime;

    /// <summary>
    /// Deadline at which UpdateSys ends the playing opera; values of zero or below never fire.
    /// </summary>
    private double m_operaFinishTime;

    /// <summary>
    /// Skills of each unit by unit id, filled by HandleUnitSkillInitCmd and read when that unit's
    /// turn to choose a skill begins.
    /// </summary>
    private Dictionary<int, SSkillData[]> m_cardSkills;

    /// <summary>
    /// Unit id to (skill id to rounds of cooldown left). A unit's inner map exists from
    /// AddClientUnitCmd until RemoveClientUnitCmd; HandleCoolDownCmd writes into it and each round
    /// begin counts it down.
    /// </summary>
    private Dictionary<int, Dictionary<int, int>> m_coolDownMap;

    /// <summary>
    /// Skill currently chosen for m_waitingForAttackHero; cleared when the attack ends.
    /// </summary>
    private SSkillData m_curSkill;

    private MouseMgr m_mouseMgr;

    /// <summary>
    /// Hero under the last mouse press, or null; set by OnMouseDown and read by the press handlers.
    /// </summary>
    private BattleHero m_skillTarget;

    /// <summary>
    /// Unit id of m_skillTarget: -1 when nothing was hit, 0 when the hero had no entity.
    /// ShowAttackCmd also uses it to put the clicked target first.
    /// </summary>
    private int m_skillTargetID;

    /// <summary>
    /// Unit whose skill choice is open; its id is the attacker in every SkillAttack sent from here.
    /// </summary>
    private int m_waitingForAttackHero;

    /// <summary>
    /// Valid targets of the chosen skill as returned by the core; a short press only attacks a hero
    /// found in this list.
    /// </summary>
    private List<SSkillTarget> m_targets;

    private CounsellorSkillMgr m_counsellorSkillMgr;

    /// <summary>
    /// Index into m_speedMap; -1 until SetInitPreserveSetting or ProcessPreserveSetting loads it.
    /// </summary>
    private int m_fightSpeedIdx;

    /// <summary>
    /// Time scale for each speed step, filled in the constructor.
    /// </summary>
    private float[] m_speedMap;

    /// <summary>
    /// Fresnel colour of each hero by hero id, recorded when a skill choice begins; the power value
    /// is kept alongside in m_targetFloatBefore.
    /// </summary>
    private Dictionary<int, Color> m_targetColorBefore;

    private Dictionary<int, float> m_targetFloatBefore;

    private GameAudioMgr m_audioListener;

    private bool m_toLobby;

    private float m_progress;

    /// <summary>
    /// While true, UpdateSys skips all per-frame work, so no timer or manager advances.
    /// </summary>
    private bool m_pausing;

    /// <summary>
    /// Positive while resources are being preloaded; OnResourcesPreloaded ignores completions
    /// unless it is positive, and LoadSceneAdditionalLevel sets it back to -1.
    /// </summary>
    private double m_preloadStartTime;

    /// <summary>
    /// Deadline for the pre-start step, or -1 when none is pending.
    /// </summary>
    private double m_preStartBattleTime;

    /// <summary>
    /// Deadline for sending the start command, or -1.
    /// </summary>
    private double m_startBattleTime;

    /// <summary>
    /// Deadline for BattleEnd after results arrive, or -1.
    /// </summary>
    private double m_endBattleTime;

    /// <summary>
    /// Score from the results message; any value above zero counts as a win.
    /// </summary>
    private byte m_fieldScore;

    private float m_critRate;

    /// <summary>
    /// Number of boss units created this battle; when above zero the end delay is longer outside
    /// the newbie field.
    /// </summary>
    private int m_bossCount;

    /// <summary>
    /// Rewards from the results message; the reward and dialog methods after the battle read it.
    /// </summary>
    private FieldReward m_rewards;

    /// <summary>
    /// Ranking change built by handleChallegeHistoryRankCmd and shown by CheckRankResult.
    /// </summary>
    private RankResultInfo m_rankResult;

    private Queue<AddUnitCmd> m_addUnitCmdQueue;

    /// <summary>
    /// Leader level-up data from ShowPlayerLevelUp; while set it turns on the level-up dialog, and
    /// CheckShowOpen consumes it.
    /// </summary>
    private LeadLevelUpDialogData m_dialogData;

    /// <summary>
    /// Scene and node from the strike-guide message, consumed by CheckShowOpen.
    /// </summary>
    private CheckFieldOpenInfo m_checkFieldOpenInfo;

    private int m_preLaodUpdateCount;

    /// <summary>
    /// Second opera to play when the current opera ends, or empty.
    /// </summary>
    private string m_haveTwoOpera;

    /// <summary>
    /// Dialog text to show when the current opera ends, or empty.
    /// </summary>
    private string m_textTwoDialog;

    /// <summary>
    /// Name of a scene object that ResetScene resets once before clearing the name.
    /// </summary>
    private string m_resetSceneName;

    /// <summary>
    /// Scene types that use the hero win panel and the no-leader lose panel.
    /// </summary>
    private List<ESceneType> m_specialRewardList;

    /// <summary>
    /// Scene types whose lose panel is shown without its action.
    /// </summary>
    private List<ESceneType> m_loseSpecialShow;

    /// <summary>
    /// Ids of units added on the local team; HandleUnitDeadCmd checks deaths against it.
    /// </summary>
    private List<int> m_myHeros;

    private bool m_myHerosHasDead;

    /// <summary>
    /// True when the field was not yet passed on entry; ShowWin uses it for first clears of normal
    /// and activity fields.
    /// </summary>
    private bool m_isFirstAttack;

    /// <summary>
    /// True while a guide dialog waits for the player's tap; a short press then also completes the
    /// guide.
    /// </summary>
    private bool m_haveGuide;

    /// <summary>
    /// Round limit from the scene data, 0 until a limit is read; when positive the round label
    /// reads like "3/20".
    /// </summary>
    private int m_maxRound;

    /// <summary>
    /// Whether the player has the turn-order panel expanded; SetLeftPanel toggles it.
    /// </summary>
    private bool m_openLeftPanel;

    /// <summary>
    /// Whether the turn-order panel is shown at all; turned on at each round begin except in the
    /// newbie field.
    /// </summary>
    private bool m_showLeftPanel;

    /// <summary>
    /// True after the round's actions are locked in, until the next prepare-skill message.
    /// </summary>
    private bool m_finishSkillSelect;

    public FieldSys()
        : base(ESubSys.FIELD)
    {
        m_cardSkills = new Dictionary<int, SSkillData[]>();
        m_dyingHeroID = new List<int>();
        m_dialogMgr = null;
        // Sets both the dialog and the opera deadline to -1, so UpdateSys fires neither before a
        // dialog starts.
        ClearDialog();
        m_mouseMgr = null;
        m_skillTarget = null;
        // -1 marks that no speed has been loaded yet.
        m_fightSpeedIdx = -1;
        m_targets = new List<SSkillTarget>();
        m_counsellorSkillMgr = new CounsellorSkillMgr();
        m_coolDownMap = new Dictionary<int, Dictionary<int, int>>();
        // Step 0 is 1.2x, step 1 is 1.5x and step 2 is 2x; SetFightSpeed sends the chosen value
        // both as the accelerate command and as Time.timeScale.
        m_speedMap = new float[SPEED_COUNT];
        m_speedMap[0] = 1.2f;
        m_speedMap[1] = 1.5f;
        m_speedMap[2] = 2f;
        m_bossCount = 0;
        m_targetColorBefore = new Dictionary<int, Color>();
        m_targetFloatBefore = new Dictionary<int, float>();
        m_runeInstList = new List<RuneInst>();
        m_addUnitCmdQueue = new Queue<AddUnitCmd>();
        m_toLobby = false;
        m_specialRewardList = new List<ESceneType>() { ESceneType.ESCENE_EUDEMONKING, ESceneType.ESCENA_BARBARIAN, ESceneType.ESCENA_ACTIVITY };
        m_loseSpecialShow = new List<ESceneType> { ESceneType.ESCENE_ARENANPC, ESceneType.ESCENE_BLACK };
        m_myHeros = new List<int>();
        m_myHerosHasDead = false;
        // The turn-order panel starts expanded.
        m_openLeftPanel = true;
    }

    #region IDialogCallBack
    /// <summary>
    /// Called when a text dialog ends: answers the server, gives the battle panel back, lets the
    /// dialog manager finish and cancels the dialog deadline so UpdateSys does not close it a
    /// second time.
    /// </summary>
    void IDialogCallBack.OnDialogFinish()
    {
        FiniseDialog();
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.EnableBattlePanel(true);
        }
        if (m_dialogMgr != null)
        {
            m_dialogMgr.FinishDialog();
        }
        m_dialogFinishTime = -1;
    }
    #endregion IDialogCallBack

    #region IMouseInputCallBack
    void IMouseInputCallBack.OnMouseDown()
    {
        // Each press first forgets the previous target and part, so a miss leaves m_skillTarget
        // null and m_skillTargetID at -1.
        m_skillTarget = null;
        m_skillTargetID = -1;
        m_partID = -1;
        // GetClickHero may set m_partID when a body part, not the hero's root object, was hit.
        BattleHero hero = GetClickHero();
        if (hero != null)
        {
            m_skillTarget = hero;
            // 0 is kept when the hero has no entity, and the error is logged.
            m_skillTargetID = 0;
            if (m_skillTarget.GetHeroEntity() != null)
            {
                m_skillTargetID = m_skillTarget.GetHeroEntity().m_heroID;
            }
            else
            {
                EldaRaCore.LogError("Debug : 点击目标数据获取错误.");
            }
        }
    }


    void IMouseInputCallBack.OnMouseUp()
    {
    }


    void IMouseInputCallBack.OnMouseDownMove(Vector3 downPos, Vector3 curPos)
    {
    }


    void IMouseInputCallBack.OnMouseRoll(float mouseRoll)
    {
    }


    /// <summary>
    /// Shows the buff panel for the pressed hero; nothing happens when the press hit no hero or the
    /// core has no buff data for it. Own-team leader cards show the player's name in place of the
    /// hero name.
    /// </summary>
    void IMouseInputCallBack.OnLongPress(Vector3 pos)
    {
        if (m_skillTarget != null)
        {
            SkillBuffData buffs = EldaRaCore.GetIntance().getUnitBuffData(m_skillTarget.GetHeroEntity().m_heroID);
            if (buffs != null)
            {
                BattleHeroEntity battleHeroEntity = m_skillTarget.GetHeroEntity();
                if (battleHeroEntity != null)
                {
                    BuffStateData[] states = EldaRaCore.GetIntance().getUnitBuffStateData(battleHeroEntity.m_heroID);
                    m_battleUIMgr.ShowPressArrow(pos);
                    string playerName = battleHeroEntity.m_heroName;
                    if (game_client_.isLeaderCard(battleHeroEntity.m_heroResourceID) && battleHeroEntity.m_teamIdx == TEAM_IDX.MY_TEAM)
                    {
                        playerName = EldaRaCore.GetIntance().player_.playerName_;
                    }
                    m_battleUIMgr.RefreshBuffPanel(buffs, states, battleHeroEntity.m_teamIdx == TEAM_IDX.MY_TEAM, playerName, battleHeroEntity.m_element.ToString());
                }
            }
        }
    }


    void IMouseInputCallBack.OnShortPress()
    {
        // A quick tap confirms an attack only when a skill is chosen and the tapped hero is one of
        // m_targets.
        if (m_skillTarget != null && m_curSkill != null)
        {
            if (m_targets.Exists(t => { return t.target_id_ == m_skillTarget.GetHeroEntity().m_heroID; }))
            {
                // The target marker plays only for a whole-body hit; a part hit (m_partID other
                // than -1) goes straight to the attack.
                if (m_partID == -1)
                {
                    m_battleCharactorMgr.PlayAttackTargetEffect(m_skillTarget.GetHeroEntity().GetPosition());
                }
                int skillID = m_curSkill.skill_id_;
                if (m_skillTarget != null)
                {
                    // Sends the choosing unit, the skill, the tapped unit and the hit part (-1 for
                    // the whole body).
                    EldaRaCore.SkillAttack(m_waitingForAttackHero, skillID, m_skillTargetID, m_partID);
                }
                else if (m_targets.Count == 0)
                {
                    EldaRaCore.SkillAttack(m_waitingForAttackHero, skillID, 0, 0);
                }
            }
            // When a guide dialog was waiting, the tap also closes it through OnDialogFinished
            // with no hero, so no second attack is sent.
            if (m_haveGuide)
            {
                ((IBattleUICallBack)this).OnDialogFinished(null);
            }
        }
    }
    #endregion IMouseInputCallBack

    #region IBattleSceneCallBack
    void IBattleSceneCallBack.OnAnimationFinished()
    {
    }
    #endregion IBattleSceneCallBack

    #region IBattleUICallBack
    void IBattleUICallBack.OnHeroClickSkill(int skillID)
    {
        SetSelectSkill(skillID);
    }


    void IBattleUICallBack.OnFinishScene()
    {
        FinishField();
    }


    /// <summary>
    /// Leaving is allowed only when the guide state permits it. In the black scene the player must
    /// confirm a two-button dialog first, and only its right button sends the close command.
    /// </summary>
    void IBattleUICallBack.OnQuitScene()
    {
        if (GuideSys.GetInstance().FieldGuideType == GuideInFieldState.CanPass)
        {
            if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_BLACK)
            {
                string tips = PVPHeroChooseSys.BlackTimeTips();
                PublicDialogSys.GetInstance().ShowTextDialog(tips, (type, obj) =>
                {
                    if (type == DialogEventType.RightBtn)
                    {
                        EldaRaCore.HandleGMCmd("closeField");
                    }
                }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
            }
            else
            {
                EldaRaCore.HandleGMCmd("closeField");
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("新手引导中,暂时无法使用此功能");
        }
    }


    /// <summary>
    /// Turning auto off warns that manual control starts next round; the request counts as a player
    /// action, so an unopened auto system shows its warning.
    /// </summary>
    void IBattleUICallBack.OnAutoFight(bool isAuto)
    {
        if (!isAuto)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("下回合切换手动操作。");
        }
        SetAudoFight(isAuto, true);
    }


    void IBattleUICallBack.OnCounsellorSkill(int skillIdx)
    {
        List<SSkillData> mySkills = m_counsellorSkillMgr.GetMyCounsellorSkills();
        // skillIdx is checked against the list length and for a null entry before the team skill
        // command is sent.
        if (mySkills != null && skillIdx < mySkills.Count && mySkills[skillIdx] != null)
        {
            EldaRaCore.HandleGMCmd("castTeamSkill " + mySkills[skillIdx].skill_id_);
        }
    }

    /// <summary>
    /// Steps the speed up by one and wraps after the last step; SetFightSpeed applies the locks.
    /// </summary>
    void IBattleUICallBack.OnSetSpeed()
    {
        SetFightSpeed(true, true);
    }


    void IBattleUICallBack.OnFightAgain()
    {
        FinishField();
    }


    /// <summary>
    /// Toggles the stored sound setting and applies the new value to audio, UI and storage.
    /// </summary>
    void IBattleUICallBack.OnSound()
    {
        bool cur = PreserveSetting.GetInstance().GameAudioOpen;
        SetAudio(!cur);
    }


    void IBattleUICallBack.OnMusic()
    {
        bool cur = PreserveSetting.GetInstance().GameMusicOpen;
        SetMusic(!cur);
    }


    void IBattleUICallBack.OnPause(bool pause)
    {
        // Pausing is honoured only in scene types below ESCENE_TEAMPVP other than the arena,
        // arena-NPC, elite-NPC and mine types; in the others only the settings panel opens.
        if (m_fieldSysPara.m_sceneType < ESceneType.ESCENE_TEAMPVP &&
            m_fieldSysPara.m_sceneType != ESceneType.ESCENE_ARENA &&
            m_fieldSysPara.m_sceneType != ESceneType.ESCENE_ARENANPC &&
            m_fieldSysPara.m_sceneType != ESceneType.ESCENE_ARENA_ELITENPC &&
            m_fieldSysPara.m_sceneType != ESceneType.ESCENE_MINE)
        {
            // Milliseconds since GameClient.date_1970_, the same clock TLogBattleClientTime uses,
            // given to the client's stop and resume calls.
            long pauseTime = (long)(System.DateTime.Now - GameClient.date_1970_).TotalMilliseconds;
            if (pause)
            {
                // Speed 0 stops the battle logic and time scale 0 freezes the frame; resuming goes
                // through SetFightSpeed, which restores both from m_fightSpeedIdx.
                EldaRaCore.HandleGMCmd("accelerate " + 0.0f);
                Time.timeScale = 0.0f;
                game_client_.beginStopGame(pauseTime);
            }
            else
            {
                SetFightSpeed(false, false);
                game_client_.endStopGame(pauseTime);
            }
            // Also stops UpdateSys from advancing anything until the battle resumes.
            m_pausing = pause;
        }
        m_battleUIMgr.EnableSetting(pause);
    }


    void IBattleUICallBack.OnDestoryFirstBattle()
    {
        m_battleUIMgr.DestroyFirstBattle();
    }
    /// <summary>
    /// Ends a guide step: the dialog is answered and, if the guide pointed at a hero, the current
    /// skill (0 when none is chosen) is cast on it with part 0.
    /// </summary>
    void IBattleUICallBack.OnDialogFinished(BattleHero targetHero)
    {
        m_haveGuide = false;
        FiniseDialog();
        int skillID = 0;
        if (m_curSkill != null)
        {
            skillID = m_curSkill.skill_id_;
        }
        if (targetHero != null)
        {
            EldaRaCore.SkillAttack(m_waitingForAttackHero, skillID, targetHero.GetHeroEntity().m_heroID, 0);
        }
    }
    /// <summary>
    /// Skipping ends the opera with mode 2, which also restores speed and answers the dialog; in
    /// the newbie field the field is closed at once.
    /// </summary>
    void IBattleUICallBack.SkipOpClick()
    {
        OpEnd(2);
        if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NEWBIE)
        {
            EldaRaCore.HandleGMCmd("closeField");
        }
    }
    void IBattleUICallBack.ShowStatistics()
    {
        // Falls back to an empty map when the client has no damage statistics.
        Dictionary<int, GameClientDamageInfo> damage_show_info_ = new Dictionary<int, GameClientDamageInfo>();
        if (game_client_.damage_show_infos_ != null && game_client_.damage_show_infos_.client_units_damages_ != null)
        {
            damage_show_info_ = game_client_.damage_show_infos_.client_units_damages_;
        }
        StatisticsDialogMgr.GetInstance().Show(damage_show_info_);
    }
    void IBattleUICallBack.ShowUpgrade()
    {
        UpgradeSelfDialog.GetInstance().Show(((IBattleUICallBack)this).OnUpgradeBtnEvent);
    }
    /// <summary>
    /// Card upgrades always change to the card system; equipment and rune go there only when that
    /// system is open, otherwise para stays null. A chosen destination is saved as the special exit
    /// that OnLobbyLevelLoaded prefers. The field is closed in every case.
    /// </summary>
    void IBattleUICallBack.OnUpgradeBtnEvent(UpgradeSelfBtnType btnType)
    {
        ChangeSysPara para = null;
        ELimitSystemType limitSys = ELimitSystemType.NONE;
        if (btnType == UpgradeSelfBtnType.Card) 
        {
            para = new ChangeSysPara(true, ESubSys.CARD);
        }
        else if (btnType == UpgradeSelfBtnType.Equipment)
        {
            limitSys = ELimitSystemType.EQUIP;
        }
        else if (btnType == UpgradeSelfBtnType.Rune)
        {
            limitSys = ELimitSystemType.RUNE;
        }
        if (limitSys != ELimitSystemType.NONE)
        {
           bool isOpen = PubMethod.CheckSysOpen(limitSys,true);
           if (isOpen)
           {
               para = PubMethod.GetChangeSysPara(limitSys);
           }
        }
        if (para != null && m_fieldSysPara != null)
        {
            m_fieldSysPara.m_specialExitSysPara = para;
            EldaRaCore.LeaveCheckSys(ELimitSystemType.NONE);
        }
        FinishField();
    }

    /// <summary>
    /// Toggles the expanded state and rebuilds the panel; after selection is finished the speed
    /// scroll view stays off.
    /// </summary>
    void IBattleUICallBack.SetLeftPanel()
    {
        m_openLeftPanel = !m_openLeftPanel;
        ResetLeftBox(false, true);
        if (m_finishSkillSelect)
        {
            m_battleUIMgr.EnableSpeedScrollView(false);
        }
    }

    bool IBattleUICallBack.GetShowLeftPanel()
    {
        return m_showLeftPanel;
    }

    /// <summary>
    /// Skipping is handled the same way as quitting, guide check and black-scene confirmation
    /// included.
    /// </summary>
    void IBattleUICallBack.OnSkipBattle()
    {
        ((IBattleUICallBack)this).OnQuitScene();
    }
    #endregion IBattleUICallBack

    #region SysBaseFunction
    /// <summary>
    /// Maps each server message name to its *Msg unpacker; adding a message needs an entry here and
    /// an unpacker in the dispatch region below.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
            {
                {"HandleEnterFieldCmd", HandleEnterFieldCmdMsg},
                {"HandleCameraCmd", HandleCameraCmdMsg},
                {"HandleRoundBeginCmd", HandleRoundBeginCmdMsg},
                {"ShowAttackCmd", ShowAttackCmdMsg},
                {"ShowSkipAttackCmd", ShowSkipAttackMsg},
                {"RemoveClientUnitCmd", RemoveClientUnitCmdMsg},
                {"HandleUnitPropChangeCmd", HandleUnitPropChangeCmdMsg},
                {"HandleUnitDeadCmd", HandleUnitDeadCmdMsg},
                {"HandleUnitReviveCmd",   HandleUnitReviveCmdMsg},
                {"HandleAutoFightCmd", HandleAutoFightCmdMsg},
                {"ShowAttackEndCmd", ShowAttackEndCmdMsg},
                {"HandleAddStateCmd", HandleAddStateCmdMsg},
                {"HandleRemoveStateCmd", HandleRemoveStateCmdMsg},
                {"HandleFightPointCmd", HandleFightPointCmdMsg},
                {"HandleFieldOKCmd", HandleFieldOKCmdMsg},
                {"HandlePlayerLevelUpCmd", ShowPlayerLevelUp},
                {"HandleFieldResultsCmd", HandleFieldResultsCmdMsg},
                {"HandleUnitSkillInitCmd", HandleUnitSkillInitCmdMsg},
                {"HandleUnitSkillBeginCmd", HandleUnitSkillBeginCmdMsg},
                {"HandleUnitBeginCmd", HandleUnitBeginCmdMsg},
                {"HandleDialog", HandleDialogMsg},
                {"HandleTeamSkillInitCmd", HandleTeamSkillInitCmdMsg},
                {"HandleCoolDownCmd", HandleCoolDownCmdMsg},
                {"HandleCastOKCmd", HandleCastOKCmdMsg},
                {"HandleCastTeamSkillCmd", HandleCastTeamSkillCmdMsg},
                {"HandleTeamSkillEndCmd", HandleTeamSkillEndCmdMsg},
                {"ShowStateDamageCmd", ShowStateDamageCmdMsg},
                {"HandleFieldCloseCmd", HandleFieldCloseCmdMsg},
                {"ShowAttackBackCmd", ShowAttackBackCmdMsg},
                {"ShowAttackerEndCmd", ShowAttackerEndCmdMsg},
                {"AddClientUnitCmd", AddClientUnitCmdMsg},
                {"HandleUnitDisplayStateCmd", HandleUnitDisplayStateCmdMsg},
                {"ShowExtraDamageCmd", ShowExtraDamageCmdMsg},
                {"HandleUnitAttackEndCmd", HandleUnitAttackEndCmdMsg},
                {"HandleBackgroundCmd", HandleBackgroundCmdMsg},
                {"setUnitPropCmd", setUnitPropCmdMsg},
                {"handleEndPVPTimerCmd", HandleEndPVPTimerCmdMsg},
                {"handleFightCooldown", handleFightCooldownMsg},
                {"handleStrikeGuide", HandleStrikeGuideMsg},
                {"handleStateRoundChangeCmd", HandleStateRoundChangeCmdMsg},
                {"handlePrepareSkillOKCmd", HandlePrepareSkillOKCmdMsg},
                {"handleRoundActionOKCmd", HandleRoundActionOKCmdMsg},
                {"handleUseRuneBox", ShowRuneDialogMsg},
                {"handleShowPvpFightRewardScore", HandleShowPvpFightRewardScoreMsg},
                {"handleChallegeHistoryRankCmd", handleChallegeHistoryRankCmdMsg},
                {"HandleSkipLoginCmd", HandleSkipLoginCmdMsg},
                {"HandlePvpSerialResultCmd", HandlePvpSerialResultCmdMsg},
                {"handleFinishSelectSkill", handleFinishSelectSkillMsg},
                {"handleAddRoundUnitCmd", ResetLeftBoxMsg},
                {"HandleRefreshRoundUnitCmd", MoveSpeedUnitMsg},
            };
    }

    /// <summary>
    /// Only a FieldSysPara starts a battle: it resets every per-battle field and begins the level
    /// load that leads to OnFieldLevelLoaded. Other parameters only get the resets made before that
    /// type test.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        m_dialogData = null;
        m_textTwoDialog = string.Empty;
        m_haveTwoOpera = string.Empty;
        m_resetSceneName = string.Empty;
        m_critRate = 0;
        m_haveGuide = false;
        if (m_runeInstList != null)
        {
            m_runeInstList.Clear();
        }
        m_battleCharactorMgr = BattleCharactorMgr.GetInstance();
        m_isFirstAttack = false;
        if (changeSysPara != null && changeSysPara is FieldSysPara)
        {

            m_skillTargetID = -1;
            m_exitPara = null;
            m_exitLoadingStartTime = -1;
            m_fieldSysPara = changeSysPara as FieldSysPara;
            m_dyingHeroID.Clear();
            FieldResCacheMgr.getInstance().Init(m_fieldSysPara.m_formationId);
            SFightFieldData data = EldaRaCore.GetStaticFieldData(m_fieldSysPara.m_fieldID);
            // Without static field data the level name and round limit keep their previous values.
            if (data != null)
            {
                m_levelName = data.resPath_;
                SSceneData sceData = game_client_.getSceneData(data.scene_data_id_);
                if (sceData != null)
                {
                    m_maxRound = sceData.round_max_;
                }
            }
            m_oprea = null;
            // Computed before the battle, so a win that passes the field for the first time is
            // still treated as a first clear.
            m_isFirstAttack=!game_client_.fightFieldPassed(m_fieldSysPara.m_fieldID);
            m_cardSkills.Clear();
            m_counsellorSkillMgr.ClearSkills();
            m_coolDownMap.Clear();
            m_targets.Clear();
            m_targetColorBefore.Clear();
            m_targetFloatBefore.Clear();
            BattleResourceCollect.Clear();
            m_unreleasedResources.Clear();
            m_myHeros.Clear();
            m_myHerosHasDead = false;
            // Starts the bar just above empty.
            m_progress = 0.01f;
            m_pausing = false;
            m_preStartBattleTime = -1;
            m_startBattleTime = -1;
            m_endBattleTime = -1;
            m_bossCount = 0;
            m_toLobby = false;
            m_showLeftPanel = false;
            LoadingUIMgr.GetInstance().ShowLoading(true, true);
            // OnFieldLevelLoaded continues once the target level is ready.
            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(OnFieldLevelLoaded);
            // Logs the start time; HandleFieldCloseCmd logs the end.
            TLogBattleClientTime(true);
        }
    }
    /// <summary>
    /// Sends a client time record: type 1 at battle start, 2 at close, with milliseconds since
    /// GameClient.date_1970_.
    /// </summary>
    private void TLogBattleClientTime(bool isStart)
    {
        int log_type_ = isStart ? 1 : 2;
        long pauseTime = (long)(System.DateTime.Now - GameClient.date_1970_).TotalMilliseconds;
        EldaRaCore.HandleGMCmd("clientDatetime " + log_type_ + " " + pauseTime);
    }

    /// <summary>
    /// Builds the preload lists: unit ids for each side and opera entries. The core fills fixed
    /// 32-slot arrays and only positive ids are taken, so empty slots are skipped. Self-side PVP
    /// ids join only when not already present, opponent ids from both arrays are appended, and
    /// model ids from the field's Lua model entry are added when missing. Every opera path in that
    /// entry becomes an AT_Opera preload entry. Without m_fieldSysPara the arrays stay zero and the
    /// lists stay empty.
    /// </summary>
    private void GetUnitIDList(ref List<int> self, ref List<int> other, ref List<ResTypeInfo> preLoadOp)
    {
        int[] selfSide = new int[32];
        int[] otherSide = new int[32];
        int[] selfPVPSide = new int[32];
        int[] otherPVPSide = new int[32];
        LuaModelMap modelIDMap = null;
        if (m_fieldSysPara != null)
        {
            EldaRaCore.GetIntance().getPrepareUnits(m_fieldSysPara.m_fieldID, selfSide, otherSide);
            EldaRaCore.GetIntance().getPvpPrepareUnits(m_fieldSysPara.m_fieldID, selfPVPSide, otherPVPSide);
            modelIDMap = TGLocalDataManager.GetLocalDataMap<LuaModelMap>();
        }
        for (int i = 0; i < selfSide.Length; i++)
        {
            if (selfSide[i] > 0)
            {
                self.Add(selfSide[i]);
            }
        }
        for (int i = 0; i < selfPVPSide.Length; i++)
        {
            if (selfPVPSide[i] > 0 && !self.Contains(selfPVPSide[i]))
            {
                self.Add(selfPVPSide[i]);
            }
        }
        for (int i = 0; i < otherSide.Length; i++)
        {
            if (otherSide[i] > 0)
            {
                other.Add(otherSide[i]);
            }
        }
        for (int i = 0; i < otherPVPSide.Length; i++)
        {
            if (otherPVPSide[i] > 0)
            {
                other.Add(otherPVPSide[i]);
            }
        }
        if (modelIDMap != null)
        {
            LuaModelData luaModelData = null;
            if (m_fieldSysPara != null)
            {
                luaModelData = modelIDMap.getDataById(m_fieldSysPara.m_fieldID);
            }
            if (luaModelData != null)
            {
                for (int i = 0; i < luaModelData.lua_modelList.Count; i++)
                {
                    if (!other.Contains(luaModelData.lua_modelList[i]))
                    {
                        other.Add(luaModelData.lua_modelList[i]);
                    }
                }
                for (int i = 0; i < luaModelData.opList.Count; i++)
                {
                    ResTypeInfo fesLogPreload = new ResTypeInfo();
                    fesLogPreload.Path = luaModelData.opList[i];
                    fesLogPreload.Type = AssetType.AT_Opera;
                    preLoadOp.Add(fesLogPreload);
                }
            }
        }
    }
    /// <summary>
    /// Collects what the field needs into BattleResourceCollect, then starts loading all of it.
    /// </summary>
    private void PreloadResources()
    {
        List<int> selfList = new List<int>();
        List<int> otherList = new List<int>();
        List<ResTypeInfo> preLoadOP = new List<ResTypeInfo>();
        GetUnitIDList(ref selfList, ref otherList, ref preLoadOP);
        BattleResourceCollect.InitResList(m_fieldSysPara.m_fieldID, selfList, otherList, preLoadOP, m_fieldSysPara.m_sceneType);
        DoPreLoad();
    }
    int m_preloadRequestCount = 0;
    int m_preloadLoadedCount = 0;
    /// <summary>
    /// Starts an asynchronous load for every collected resource. m_preloadRequestCount counts
    /// the requests and m_preloadLoadedCount counts the completions. The lambda captures resInfo
    /// from the loop body, so each callback reports its own path.
    /// </summary>
    void DoPreLoad()
    {
        EldaRaCore.Log("LoadBuff");
        m_preloadRequestCount = 0; m_preloadLoadedCount = 0;
        foreach (var s in BattleResourceCollect.m_preloadResources)
        {
            m_preloadRequestCount++;
            ResTypeInfo resInfo = s.Value;
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(resInfo.Path, resInfo.Type,
                (_asset, _params) =>
                {
                    m_preloadLoadedCount++;
                    EldaRaCore.Log("loadProgress:" + resInfo.Path + " " + resInfo.Type);
                    OnResourcesPreloaded(resInfo.Path);
                }, new object[0]);
        }
    }

    /// <summary>
    /// Counts finished loads and moves the loading bar. Only paths in the preload set are counted,
    /// and only while m_preloadStartTime is positive. For example, 10 of 40 done sets the bar to
    /// 0.25; when the count equals the set size the bar is full, the cache is filled and the
    /// additive scene load begins.
    /// </summary>
    private void OnResourcesPreloaded(string resourceName)
    {
        if (m_preloadStartTime > 0)
        {
            if (BattleResourceCollect.m_preloadResources.ContainsKey(resourceName))
            {
                m_unreleasedResources.Add(resourceName);
            }

            //战斗加载完成
            if (m_unreleasedResources.Count == BattleResourceCollect.m_preloadResources.Count)
            {
                m_progress = PRELOAD_PROGRESS;
                LoadingUIMgr.GetInstance().SetLoadingProgress(m_progress);
                FieldResCacheMgr.getInstance().AddCache();
                LoadSceneAdditionalLevel();
            }
            else if (BattleResourceCollect.m_preloadResources.Count > 0)
            {
                m_progress = PRELOAD_PROGRESS * (float)m_unreleasedResources.Count / (float)BattleResourceCollect.m_preloadResources.Count;
                LoadingUIMgr.GetInstance().SetLoadingProgress(m_progress);
            }
        }
    }

    /// <summary>
    /// Closing the preload window first turns any late completion into a no-op; then the field's
    /// own scene is loaded on top of the current level.
    /// </summary>
    void LoadSceneAdditionalLevel()
    {
        m_preloadStartTime = -1;
        EldaRaCore.GetIntance().GetLevelMgr().LoadAdditiveLevelAsync(m_levelName, OnFieldLoaded);
    }
    /// <summary>
    /// Tears down the battle, ends any opera without restoring UI, and clears all per-battle state
    /// and reward data so the next entry starts empty.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();
        DestroyFieldResource();
        OpEnd(0);
        m_cardSkills.Clear();
        m_counsellorSkillMgr.ClearSkills();
        m_coolDownMap.Clear();
        m_targets.Clear();
        m_targetColorBefore.Clear();
        m_targetFloatBefore.Clear();
        BattleResourceCollect.Clear();
        m_unreleasedResources.Clear();
        m_addUnitCmdQueue.Clear();
        m_myHeros.Clear();
        m_myHerosHasDead = false;
        m_checkFieldOpenInfo = null;
        m_endBattleTime = -1;
        m_rewards = null;
        m_serialRewards = null;
        m_shutRewards = null;
        m_rankResult = null;
        FieldResCacheMgr.getInstance().ClearCardInstance();
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
    }

    public override void OnApplicationPause(bool pauseStatus)
    {
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.OnApplicationPause(pauseStatus);
        }
    }

    /// <summary>
    /// Per-frame driver. The deadlines are set from m_stateTime and compared with time, and each is
    /// set to -1 once handled so it fires once. Order: pre-start, start, end, manager updates,
    /// dialog and opera deadlines, camera, scene, dialog, mouse, then the exit loading bar.
    /// </summary>
    public override void UpdateSys(double time)
    {
        if (!m_pausing)
        {
            base.UpdateSys(time);
            if (m_preStartBattleTime > 0 && time > m_preStartBattleTime)
            {

                // The pre-start step shows the start animation and schedules the start command
                // PRESTART_DELAY later.
                m_startBattleTime = m_stateTime + PRESTART_DELAY;
                m_preStartBattleTime = -1;
                LoadingUIMgr.GetInstance().ShowLoading(false, true);
                if (m_battleUIMgr != null)
                {
                    m_battleUIMgr.PlayStartAnimation();
                }
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnByPathEvent("FieldSys/ui_battle"));
            }
            if (m_startBattleTime > 0 && time > m_startBattleTime)
            {
                // Sends the start command, hands the battle panel to the player and applies the
                // saved auto, speed, sound and music settings.
                EldaRaCore.HandleGMCmd("start");
                m_startBattleTime = -1;
                if (m_battleUIMgr != null)
                {
                    m_battleUIMgr.EnableBattlePanel(true);
                }
                ProcessPreserveSetting();
                GuideSys.GetInstance().CheckGuide(m_subSysType, null, false);
            }
            if (m_endBattleTime > 0 && time > m_endBattleTime)
            {
                // BattleEnd resets m_endBattleTime, so it runs once per results message.
                BattleEnd();
            }
            if (m_battleCharactorMgr != null)
            {
                m_battleCharactorMgr.UpdateCharactorMgr(time);
            }
            if (m_effectMgr != null)
            {
                m_effectMgr.UpdateEffectMgr(time);
            }
            if (m_battleUIMgr != null)
            {
                m_battleUIMgr.Update(time);
            }
            if (m_afterBattleUIMgr != null)
            {
                m_afterBattleUIMgr.Update(time);
            }
            StatisticsDialogMgr.GetInstance().Update(time);
            // A timed dialog end stops the camera animation, ends the team skill, answers the
            // dialog and shows the whole UI again.
            if (m_dialogFinishTime > 0 && time > m_dialogFinishTime)
            {
                ClearDialog();
                if (m_cameraMgr != null)
                {
                    m_cameraMgr.StopAnimation();
                }
                if (m_battleCharactorMgr != null)
                {
                    m_battleCharactorMgr.TeamSkillEnd();
                }
                FiniseDialog();
                if (m_battleUIMgr != null)
                {
                    m_battleUIMgr.ShowAllUI(true);
                }
            }
            // When an opera ends, a queued second opera is played; failing that, a queued text
            // dialog is shown and the opera ends with mode 1; otherwise the opera ends with mode
            // 2. OpEnd(0) clears the deadlines before PlayOp sets a new one, and each queued value
            // is cleared after use.
            if (m_operaFinishTime > 0 && time > m_operaFinishTime)
            {
                if (!String.IsNullOrEmpty(m_haveTwoOpera))
                {
                    OpEnd(0);
                    PlayOp(m_haveTwoOpera);
                    m_haveTwoOpera = string.Empty;
                }
                else if (!String.IsNullOrEmpty(m_textTwoDialog))
                {
                    PlayText(m_textTwoDialog);
                    OpEnd(1);
                    m_textTwoDialog = String.Empty;
                }
                else
                {
                    OpEnd(2);
                }
            }
            if (m_cameraMgr != null)
            {
                m_cameraMgr.UpdateCamera(time);
            }
            if (m_battleSecenMgr != null)
            {
                m_battleSecenMgr.UpdateEntity(time);
            }
            if (m_dialogMgr != null)
            {
                m_dialogMgr.UpdateDialog(time);
            }
            if (m_mouseMgr != null)
            {
                m_mouseMgr.Update(time);
            }
            if (m_exitLoadingStartTime > 0)
            {
                // Half of EXIT_LOADINT_TIME_LENGTH after the exit loading started, this passes
                // 0.5.
                LoadingUIMgr.GetInstance().SetLoadingProgress((float)((time - m_exitLoadingStartTime) / EXIT_LOADINT_TIME_LENGTH));
            }
        }
    }
    #endregion SysBaseFunction

    #region LoadCallBack
    /// <summary>
    /// Shows the first card or fragment reward in the card dialog and returns true, so the caller
    /// waits for the dialog's close callback, which runs the destiny show and CheckLevelUp. A whole
    /// card is shown with count 0, a fragment with its reward count. Returns false when there is no
    /// such reward.
    /// </summary>
    private bool CheckHeroCard()
    {
        bool isShowCard = false;
        if (m_rewards != null)
        {
            for (int i = 0; i < m_rewards.other_reward_.Count; i++)
            {
                if (m_rewards.other_reward_[i].reward_type_ == (int)ERewardType.ERT_CARD || m_rewards.other_reward_[i].reward_type_ == (int)ERewardType.ERT_FRAGMENT)
                {
                    int count = m_rewards.other_reward_[i].reward_type_ == (int)ERewardType.ERT_CARD ? 0 : (int)m_rewards.other_reward_[i].reward_count_;
                    GameCard card = game_client_.card_bag_.getGameCard(m_rewards.other_reward_[i].reward_id_);
                    CardShowDialog.GetInstance().Show(card, () =>
                    {
                        DestinyActiveShowMgr.GetInstance().Show(null, -1, -1);
                        CheckLevelUp();
                    }, count, true);
                    isShowCard = true;
                    break;
                }
            }
        }
        return isShowCard;
    }

    /// <summary>
    /// With pending leader level-up data the win music is lowered and the level-up dialog opens,
    /// and its close leads to CheckShowOpen. Otherwise the system-open checks run now and every
    /// collected rune reward is shown, then the rune list is emptied.
    /// </summary>
    void CheckLevelUp()
    {
        if (m_dialogData != null)
        {
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioSetVolumeEvent(AudioType.FightWin, 0.5f));
            ShowLeaderLevelUpDialog();
        }
        else
        {
            CheckShowOpen();
            if (m_runeInstList.Count > 0)
            {
                for (int i = 0; i < m_runeInstList.Count; i++)
                {
                    if (m_runeInstList[i] != null)
                    {
                        PublicDialogSys.GetInstance().ShowRewardRuneDialog(m_runeInstList[i]);
                    }
                }
                m_runeInstList.Clear();
            }
        }
    }
    #endregion LoadCallBack
    /// <summary>
    /// Hides the statistics dialog and, when an exit target is set, marks the fight exited for
    /// RobberCoutdate, sends its command and raises the system change event.
    /// </summary>
    void CheckExitField()
    {
        StatisticsDialogMgr.GetInstance().Hide(true);
        if (m_exitPara != null)
        {
            RobberCoutdate.GetInstance().m_exitfighted = true;
            RobberCoutdate.GetInstance().SendRobberCoutdateCMd();
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.ChangeSys;
            gameEvent.Para = m_exitPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
    }
    /// <summary>
    /// Picks the exit target from the scene type after the lobby level has loaded; the arena-south
    /// and conquer cases need their flags set and clear them. A lobby request or a guide state that
    /// forbids other exits replaces the choice with the lobby and loads the lobby level first;
    /// otherwise a special exit saved by the upgrade buttons wins. The opera is released last.
    /// </summary>
    private void OnLobbyLevelLoaded(int levelIdx)
    {
        m_cardSkills.Clear();
        m_counsellorSkillMgr.ClearSkills();
        m_coolDownMap.Clear();
        m_targets.Clear();
        m_targetColorBefore = new Dictionary<int, Color>();
        m_targetFloatBefore.Clear();
        if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NEWBIE)
        {
            m_exitPara = new ChangeSysPara(ESubSys.LOGIN);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENA)
        {
            m_exitPara = new ChangeSysPara(false, ESubSys.ARENAENTET);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENA_BARBARIAN)
        {

            m_exitPara = new ActivitySceneSysPara(false, ActivitySceneType.BOSS);

        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENA_ACTIVITY)
        {

            m_exitPara = new ActivitySceneSysPara(false, ActivitySceneType.ACTIVITY);

        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ACTIBATTLE)//军团战场
        {
            m_exitPara = new ChangeSysPara(false, ESubSys.ACTIBATTLE);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_MINE)
        {
            m_exitPara = new MineChangeSysPara(ESubSys.MineSys);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_EUDEMONKING)
        {
            m_exitPara = new ChangeSysPara(false, ESubSys.EUDEMONKING);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENA_RUNE || m_fieldSysPara.m_sceneType == ESceneType.ESCENA_RUNE_ELITE)   //神符试炼
        {
            m_exitPara = new ChangeSysPara(false, ESubSys.RUNE_TEST);

        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_BLACK)
        {
            m_exitPara = new PVPNew.PVPSysPara(false, (byte)PVPNew.PVPSys.m_pvpOpenInfo.type, PVPNew.EPVPEnterState.Normal);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENANPC)
        {
            m_exitPara = new ChangeSysPara(false, ESubSys.ARENANPC);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENASOUTH && BarbarianbreakoutSys.isSouthReplay)             //跳转回南荒残卷。
        {
            m_exitPara = new ChangeSysPara(ESubSys.ARENASOUTH);
            BarbarianbreakoutSys.isSouthReplay = false;
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_CONQUER && ConquerSys.bConquerField)             //跳转征战副本。
        {
            ConquerSys.bConquerField = false;
            m_exitPara = new ChangeSysPara(false, ESubSys.CONQUER);
        }
        else
        {
            m_exitPara = new SceneSysPara(false);
        }

        if (m_toLobby || GuideSys.GetInstance().FieldGuideType == GuideInFieldState.ForbidenToLobby)
        {
            m_exitPara = new LobbySysPara(false, -1);
            m_toLobby = false;
            // CheckExitField runs only after the lobby level is loaded.
            LobbySceneMgr.LoadLobbyLevel((idx) => { CheckExitField(); }, false, LevelIdx.LOBBY);
        }
        else
        {
            if (m_fieldSysPara.m_specialExitSysPara != null)
            {
                m_exitPara = m_fieldSysPara.m_specialExitSysPara;
            }
            CheckExitField();
        }
        if (m_oprea != null)
        {
            m_oprea.ReleaseResources();
            m_oprea = null;
        }
    }

    /// <summary>
    /// First load step done: creates the camera, dialog, battle UI and after-battle UI managers,
    /// wires them together and starts the resource preload. The dialog panel needs the battle UI
    /// camera and the dialog manager's finish callback, so those are created before it.
    /// </summary>
    private void OnFieldLevelLoaded(int levelIdx)
    {
        EldaRaCore.Log("LevelOver");
        m_audioListener = EldaRaCore.GetIntance().GetAudioMgr();
        m_cameraMgr = new TGCameraMgr();
        m_dialogMgr = new DialogMgr();
        m_battleUIMgr = new BattleUIMgr(this, m_cameraMgr.GetCamera());
        m_afterBattleUIMgr = new AfterBattleUIMgr(this);
        m_dialogPanel = new DialogUIMgr(m_battleUIMgr.GetUICamera(), m_dialogMgr.OnCurDialogFinished);
        m_counsellorSkillMgr.Initiate();
        m_battleUIMgr.SetDialogUI(m_dialogPanel);
        m_dialogMgr.SetDialogUI(m_dialogPanel, this);
        m_battleCharactorMgr.SetCameraMgr(m_cameraMgr);
        if (m_fieldSysPara != null)
        {
            m_battleUIMgr.ShowLeftBottomBtns(m_fieldSysPara.m_sceneType != ESceneType.ESCENE_NEWBIE);
        }
        m_progress = 0.01f;
        LoadingUIMgr.GetInstance().SetLoadingProgress(m_progress);
        m_battleUIMgr.EnableBattlePanel(false);
        // Opens the window in which OnResourcesPreloaded counts completions; it is set before
        // PreloadResources starts any load.
        m_preloadStartTime = m_stateTime;
        EldaRaCore.GetIntance().GetResourceMgr().ClearAllBundle();
        PreloadResources();
        m_battleUIMgr.ShowLeftPanel(m_showLeftPanel);
        // Hidden first, then shown only in the conquer scene.
        m_battleUIMgr.ShowSkipBattleBtn(false);
        if (m_fieldSysPara != null)
        {

            m_battleUIMgr.ShowSkipBattleBtn(m_fieldSysPara.m_sceneType == ESceneType.ESCENE_CONQUER);
        }
    }

    /// <summary>
    /// Last load step: finds the scene's root and position-point objects by name, builds the scene
    /// manager and hands it to the character manager before the core's doDelayUnitMsg runs.
    /// Background music follows the scene type name, with FightBG when no audio type matches
    /// (MaxCount). The speed button is hidden in the newbie field and in types from ESCENE_TEAMPVP
    /// up.
    /// </summary>
    private void OnFieldLoaded(string levelName)
    {
        EldaRaCore.GetIntance().GetResourceMgr().ClearAllBundle();
        GameObject parentobj = GameObject.Find("Scene01");
        GameObject allPositionPoint = GameObject.Find("AllPositionPoint");
        GameObject oddPositionPoint = GameObject.Find("OddPositionPoint");
        GameObject bossPositionPoint = GameObject.Find("BossPositionPoint");
        m_battleSecenMgr = new BattleSceneMgr(parentobj, allPositionPoint, oddPositionPoint, bossPositionPoint, this);
        if (m_battleCharactorMgr != null)
        {
            m_battleCharactorMgr.SetSceneMgr(m_battleSecenMgr);
        }
        EldaRaCore.GetIntance().doDelayUnitMsg();
        if (m_fieldSysPara == null)
        {
            return;
        }
        AudioType audioType = AudioTypeConvert.GetAudioTyep(m_fieldSysPara.m_sceneType.ToString());
        if (audioType == AudioType.MaxCount)
        {
            audioType = AudioType.FightBG;
        }
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(audioType));
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.ShowBattleSpeed(true);
            if (m_fieldSysPara != null)
            {
                if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NEWBIE || m_fieldSysPara.m_sceneType >= ESceneType.ESCENE_TEAMPVP)
                {
                    m_battleUIMgr.ShowBattleSpeed(false);
                }
            }
        }
    }
    #region ServerMsgHandler

    /// <summary>
    /// Server says the field is ready: sets up effects with the preloaded prefab and audio lists,
    /// resets spawn points, creates mouse input and schedules the pre-start START_DELAY later. The
    /// newbie field plays its opening opera first, queues the "~" text that PlayText accepts
    /// without a dialog entry, and pushes the pre-start back by the opera's length.
    /// </summary>
    private void HandleFieldOKCmd()
    {
        EldaRaCore.Log("HandleFieldOKCmd:  " + Time.time);
        Debug.Log("HandleFieldOKCmd:  " + Time.time);
        m_effectMgr = EldaRaCore.GetIntance().GetEffectMgr();
        m_effectMgr.Initiate(m_battleSecenMgr, m_cameraMgr, m_battleCharactorMgr, m_battleUIMgr, BattleResourceCollect.m_prefabEffects, BattleResourceCollect.m_audioEffects);
        ResetPlayerPos();
        m_battleCharactorMgr.SetUISys(m_battleUIMgr);
        m_mouseMgr = new MouseMgr(this);
        m_battleCharactorMgr.SetSceneMgr(m_battleSecenMgr);
        m_preStartBattleTime = m_stateTime + START_DELAY;
        if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NEWBIE)
        {
            string OpName = "NewBie_Scene01";
            SetInitPreserveSetting();
            PlayOp(OpName);
            m_textTwoDialog = "~";
            LoadingUIMgr.GetInstance().ShowLoading(false, true);
            TGOperaInfoMap m_opreaInfoMap = TGLocalDataManager.GetLocalDataMap<TGOperaInfoMap>();
            m_preStartBattleTime += m_opreaInfoMap.m_prefabOperaInfo[OpName].m_animationLength;
            m_battleUIMgr.EnableBattlePanel(true);
            HandleSkipLoginCmd();
        }
    }



    private void ResetPlayerPos()
    {
        m_battleCharactorMgr.ResetSpawnPositions();
    }

    /// <summary>
    /// Newbie defaults: manual fight, the first speed step, and sound and music on.
    /// </summary>
    private void SetInitPreserveSetting()
    {
        SetAudoFight(false, false);
        m_fightSpeedIdx = 0;
        SetFightSpeed(false, false);
        SetAudio(true);
        SetMusic(true);
    }

    /// <summary>
    /// Applies the saved settings at battle start. Saved auto fight is turned off and stored off
    /// when the player's level is below the GV_autoFightLevel global. Arena and elite-NPC fields
    /// force auto on and lock the button; conquer and arena-south only lock it; other fields use
    /// the saved choice.
    /// </summary>
    private void ProcessPreserveSetting()
    {
        var auto = PreserveSetting.GetInstance().GetAutoFight();
        var level = (int)game_client_.getGlobalVar("GV_autoFightLevel");
        if (level > game_client_.player_.player_level_ && auto)
        {
            auto = false;
            PreserveSetting.GetInstance().SetAutoFight(auto);
        }
        m_battleUIMgr.ShowAutoLock(false);
        if (m_fieldSysPara != null)
        {
            if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENA || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENA_ELITENPC)
            {
                EldaRaCore.HandleGMCmd("autoFight 1");
                m_battleUIMgr.ShowAutoLock(true);
            }
            else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_CONQUER || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENASOUTH)
            {
                m_battleUIMgr.ShowAutoLock(true);
            }
            else
            {
                SetAudoFight(auto);
            }
        }
        else
        {
            SetAudoFight(auto);
        }
        m_fightSpeedIdx = PreserveSetting.GetInstance().GetFightSpeedIdx();
        SetFightSpeed(false, false);
        bool audioOn = PreserveSetting.GetInstance().GameAudioOpen;
        SetAudio(audioOn);
        bool musicOn = PreserveSetting.GetInstance().GameMusicOpen;
        SetMusic(musicOn);
    }

    /// <summary>
    /// Moves or reapplies the speed step. With add the index rises by one and wraps to 0 after the
    /// last step. Steps 1 and 2 need the 2x and 3x systems open; if not, the index drops to 0, with
    /// a warning only for player actions. Fields that lock acceleration always use step 2 and do
    /// not save it. Example: index 1 plus add gives 2; with the 3x system closed it falls to 0 and
    /// 1.2 is sent.
    /// </summary>
    private void SetFightSpeed(bool add, bool playerOpr = false)
    {
        if (add)
        {
            m_fightSpeedIdx++;
        }
        if (m_fightSpeedIdx >= m_speedMap.Length)
        {
            m_fightSpeedIdx = 0;
        }
        if (m_fightSpeedIdx > 0)
        {
            ELimitSystemType type = ELimitSystemType.NONE;
            if (m_fightSpeedIdx == 1)
            {
                type = ELimitSystemType.FIGHT_SPEED_X2;
            }
            else if (m_fightSpeedIdx == 2)
            {
                type = ELimitSystemType.FIGHT_SPEED_X3;
            }
            SLimitSystemData unOpenData = NewSysOpenDialog.GetInstance().CheckOpen(type);
            if (unOpenData != null)
            {
                if (playerOpr)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(PubMethod.GetUnOpenWarningString(unOpenData));
                }
                m_fightSpeedIdx = 0;
            }
        }
        if (m_fieldSysPara != null && GameClient.isFieldNeedLockAccelerate((int)m_fieldSysPara.m_sceneType))
        {
            m_fightSpeedIdx = 2;
        }
        else
        {
            m_fightSpeedIdx = Mathf.Clamp(m_fightSpeedIdx, 0, m_speedMap.Length);
            PreserveSetting.GetInstance().SetFightSpeedIdx(m_fightSpeedIdx);
        }
        // The same value goes to the battle logic and to Time.timeScale; the UI shows steps
        // counted from 1.
        EldaRaCore.HandleGMCmd("accelerate " + m_speedMap[m_fightSpeedIdx]);
        SetTimeScale(m_speedMap[m_fightSpeedIdx]);
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.SetFightSpeed(m_fightSpeedIdx + 1);
        }
    }

    private void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

    /// <summary>
    /// Turning auto on while the auto system is not open is refused, with a warning only for player
    /// actions; turning it off is always stored and sent.
    /// </summary>
    private void SetAudoFight(bool autoFight, bool playerOpr = false)
    {
        SLimitSystemData unOpenData = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.FIGHT_AUTO);
        if (unOpenData != null && autoFight)
        {
            if (playerOpr)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(PubMethod.GetUnOpenWarningString(unOpenData));
            }
        }
        else
        {
            PreserveSetting.GetInstance().SetAutoFight(autoFight);
            EldaRaCore.HandleGMCmd("autoFight " + (autoFight ? 1 : 0));
        }
    }

    /// <summary>
    /// Needs m_audioListener and m_battleUIMgr, which OnFieldLevelLoaded sets.
    /// </summary>
    private void SetAudio(bool on)
    {
        m_audioListener.EnableAudio(on);
        m_battleUIMgr.EnableSound(on);
        PreserveSetting.GetInstance().GameAudioOpen = on;
    }

    private void SetMusic(bool on)
    {
        m_audioListener.EnableMusic(on);
        m_battleUIMgr.EnableMusic(on);
        PreserveSetting.GetInstance().GameMusicOpen = on;
    }

    /// <summary>
    /// Cancels any pending end and asks the core to close; a return of -1 closes locally right
    /// away, otherwise nothing more happens here and HandleFieldCloseCmdMsg also leads to the
    /// close.
    /// </summary>
    private void FinishField()
    {
        m_endBattleTime = -1;
        if (EldaRaCore.GetIntance().requestCloseField() == -1)
        {
            HandleFieldCloseCmd();
        }
    }

    private void SetCurAttackingHero(BattleHeroEntity hero)
    {
        m_battleCharactorMgr.SetCurAttackHero(hero);
    }

    /// <summary>
    /// Logs the end time, stops coroutines and destroys the battle. In full-server mode the client
    /// returns to login; otherwise the exit loading bar starts and the level load continues in
    /// OnLobbyLevelLoaded.
    /// </summary>
    void HandleFieldCloseCmd()
    {
        TLogBattleClientTime(false);
        EldaRaCore.GetIntance().StopAllCoroutine();
        DestroyFieldResource();
        if (game_client_.client_mode_ == EClientMode.EFULL_SERVER)
        {
            PubMethod.ToLoginCall(LoginType.ShowSceneToLogin);
            EldaRaCore.GetIntance().relogin_mode = EClientMode.ENONE;
        }
        else//is not  full server
        {
            LoadingUIMgr.GetInstance().ShowLoading(true, true);
            m_exitLoadingStartTime = m_stateTime;
            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(OnLobbyLevelLoaded);
        }
    }

    /// <summary>
    /// Uninitiates each manager that exists and nulls it, so a later call, as ExitSys makes after
    /// HandleFieldCloseCmd, skips those already released.
    /// </summary>
    private void DestroyFieldResource()
    {
        if (m_effectMgr != null)
        {
            m_effectMgr.Uninitiate();
            m_effectMgr = null;
        }
        if (m_cameraMgr != null)
        {
            m_cameraMgr.UninitiateCamera();
            m_cameraMgr = null;
        }
        m_battleCharactorMgr.UninitiateEntities();
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.Uninitiate();
            m_battleUIMgr = null;
        }
        if (m_dialogPanel != null)
        {
            m_dialogPanel.Uninitiate();
            m_dialogPanel = null;
        }
        if (m_dialogMgr != null)
        {
            m_dialogMgr.Uninititate();
            m_dialogMgr = null;
        }
        if (m_afterBattleUIMgr != null)
        {
            m_afterBattleUIMgr.Uninitiate();
            m_afterBattleUIMgr = null;
        }
        m_mouseMgr = null;
        BattleResourceCollect.Clear();
        if (m_battleSecenMgr != null)
        {
            m_battleSecenMgr.UnInitiate();
            m_battleSecenMgr = null;
        }
    }

    /// <summary>
    /// Round start: shows the turn-order panel outside the newbie field and counts each cooldown
    /// down by one round, clamped to 0..99, so 2 becomes 1 and 0 stays 0. The loop reads a copy, so
    /// it can write into m_coolDownMap without changing the dictionary it walks. The round label
    /// gets the round limit when one is known, and the remaining time is shown from round 1 with a
    /// positive wait.
    /// </summary>
    private void HandleRoundBeginCmd(int roundCount, int wait_sec)
    {
        m_showLeftPanel = m_fieldSysPara.m_sceneType != ESceneType.ESCENE_NEWBIE;
        Dictionary<int, Dictionary<int, int>> preMap = new Dictionary<int, Dictionary<int, int>>();
        foreach (var pair in m_coolDownMap)
        {
            var skillMap = new Dictionary<int, int>();
            foreach (var skillPair in pair.Value)
            {
                skillMap.Add(skillPair.Key, skillPair.Value);
            }
            preMap.Add(pair.Key, skillMap);
        }
        foreach (var pair in preMap)
        {

            foreach (var skillPair in pair.Value)
            {
                m_coolDownMap[pair.Key][skillPair.Key] = Mathf.Clamp(skillPair.Value - 1, 0, 99);
            }
        }
        m_counsellorSkillMgr.HandleRoundBeginCmd(roundCount);
        string roundCountStr = roundCount.ToString();
        if (m_maxRound > 0)
        {
            roundCountStr = roundCount + "/" + m_maxRound;
        }
        m_battleUIMgr.HandleRoundBeginCmd(roundCountStr, game_client_.getFightPointRoundMax());
        m_battleUIMgr.HandleCoolDownCmd(m_coolDownMap);
        if (roundCount >= 1 && wait_sec > 0)
        {
            m_battleUIMgr.SetRemainAttackTime(wait_sec);
        }
        List<int> ids = m_battleCharactorMgr.GetMyTeamHeroIdList();
        m_battleUIMgr.ShowWaiting(ids, false);
        CheckAttackSpeed();
        ResetLeftBox(true);
    }

    /// <summary>
    /// Sends the speed order of the local team, and in scene types up to ESCENE_TEAMPVP also of
    /// every hero id not on the local team.
    /// </summary>
    private void CheckAttackSpeed()
    {

        List<int> heroIdList = m_battleCharactorMgr.GetHeroIDList();
        List<int> myTeam = m_battleCharactorMgr.GetMyTeamHeroIdList();
        m_battleUIMgr.SetHeroSpeed(GetSortSpeedList(myTeam));
        if (m_fieldSysPara.m_sceneType <= ESceneType.ESCENE_TEAMPVP)
        {
            List<int> oppositeTeam = new List<int>();
            for (int i = 0; i < heroIdList.Count; i++)
            {
                if (!myTeam.Contains(heroIdList[i]))
                {
                    oppositeTeam.Add(heroIdList[i]);
                }
            }
            m_battleUIMgr.SetHeroSpeed(GetSortSpeedList(oppositeTeam));
        }
    }

    /// <summary>
    /// Lists living heroes with their speed, fastest first, equal speeds by lower id. Example:
    /// (3,100), (1,100), (2,120) sorts to 2, 1, 3.
    /// </summary>
    private List<KeyValuePair<int, double>> GetSortSpeedList(List<int> heroList)
    {
        List<KeyValuePair<int, double>> kvpList = new List<KeyValuePair<int, double>>();
        double value = 0;
        for (int i = 0; i < heroList.Count; i++)
        {
            BattleHero hero = m_battleCharactorMgr.GetHero(heroList[i]);
            if (hero != null)
            {
                if (!hero.GetIsDead())
                {
                    int heroId = heroList[i];
                    // The speed is read from the game client by the property enum's name. If the
                    // read fails, value keeps the speed read before it.
                    game_client_.getUnitProp(heroId, BattleHeroPropertyType.speed_.ToString(), ref value);
                    kvpList.Add(new KeyValuePair<int, double>(heroId, value));
                }
            }
        }
        kvpList.Sort((v0, v1) =>
        {
            if (v0.Value > v1.Value)
            {
                return -1;
            }
            else if (v0.Value < v1.Value)
            {
                return 1;
            }
            else
            {
                if (v0.Key < v1.Key)
                {
                    return -1;
                }
                else if (v0.Key > v1.Key)
                {
                    return 1;
                }
            }
            return 0;
        });
        return kvpList;
    }

    void HandleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round)
    {
        m_battleUIMgr.HandleStateRoundChangeCmd(target_id, state_sid, state_id, left_round);
    }

    void HandleEnterFieldCmd(int player_id, string player_name) { }

    void HandleCameraCmd(byte cameraID)
    {
        m_cameraMgr.HandleCameraCmd(cameraID);
    }


    /// <summary>
    /// The unit's inner map must exist, which AddClientUnitCmd makes; an unknown unit id throws
    /// KeyNotFoundException.
    /// </summary>
    void HandleCoolDownCmd(int unitID, SSkillData skillData, int leftRound)
    {
        m_coolDownMap[unitID][skillData.skill_id_] = leftRound;
        m_battleUIMgr.HandleCoolDownCmd(m_coolDownMap);
    }
    /// <summary>
    /// A confirmed cast hides the skill icons and clears the target marks.
    /// </summary>
    void HandleCastOKCmd(int unitID, SSkillData skillData)
    {
        m_battleUIMgr.ShowSkillIcons(false);
        ClearTarget();
    }
    void HandleUnitPropChangeCmd(int heroID, string propName, double proVal)
    {
        BattleCharactorMgr.GetInstance().HeroPropChange(heroID, propName, proVal);
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.HandleUnitPropChangeCmd(heroID, propName, proVal);
        }
    }
    void HandleCastTeamSkillCmd(SSkillData skillData, int durationRound)
    {
        m_counsellorSkillMgr.SetCounsellorSkill(skillData, durationRound);
    }
    void HandleTeamSkillEndCmd(SSkillData skillData)
    {
        m_counsellorSkillMgr.EndCounsellorSkill(skillData);
    }
    void ShowStateDamageCmd(int unitID, int damage, string damage_str)
    {
        m_battleUIMgr.ShowStateDamageCmd(unitID, damage, damage_str);
    }

    /// <summary>
    /// Plays one attack. States are grouped by unit and damages by target, and every hit target
    /// gets its hit part set. For each damage stage the first target seen leads, except that in the
    /// self stage the player's clicked target leads when it was hit. The character manager gets the
    /// stage leaders and groups, then each target shows its damage and, when the attacker exists,
    /// the effect manager plays the hit. With no damages only the UI shows the skill.
    /// </summary>
    public void ShowAttackCmd(int attackHeroID, SSkillData skillData, List<DamageShowData> damages, List<SStateOperation> states)
    {
        Dictionary<int, List<SStateOperation>> stateMap = new Dictionary<int, List<SStateOperation>>();
        if (states.Count > 0)
        {
            for (int i = 0; i < states.Count; i++)
            {
                SStateOperation state = states[i];
                if (!stateMap.ContainsKey(state.unit_id_))
                {
                    stateMap.Add(state.unit_id_, new List<SStateOperation>());
                }
                stateMap[state.unit_id_].Add(state);
            }
        }
        if (damages.Count > 0)
        {
            BattleHero attackHero = m_battleCharactorMgr.GetHero(attackHeroID);
            if (attackHero != null)
            {
                SetCurAttackingHero(attackHero.GetHeroEntity());
            }
            Dictionary<int, List<DamageShowData>> damdic = new Dictionary<int, List<DamageShowData>>();
            Dictionary<int, int> attackOrder = new Dictionary<int, int>();
            List<int> targetIds = new List<int>();
            for (int i = 0; i < damages.Count; i++)
            {
                DamageShowData dmg = damages[i];
                if (dmg.damage_info_ != null)
                {
                    if (damdic.ContainsKey(dmg.damage_info_.target_id_))
                    {
                        damdic[dmg.damage_info_.target_id_].Add(dmg);
                    }
                    else
                    {
                        List<DamageShowData> newdmg = new List<DamageShowData>();
                        newdmg.Add(dmg);
                        damdic.Add(dmg.damage_info_.target_id_, newdmg);
                    }
                    BattleHero target = m_battleCharactorMgr.GetHero(dmg.damage_info_.target_id_);
                    if (target != null)
                    {
                        target.GetHeroEntity().SetHitPart(dmg.damage_info_.target_part_);
                    }
                    if (!attackOrder.ContainsKey(dmg.stage_id_))
                    {
                        attackOrder.Add(dmg.stage_id_, dmg.damage_info_.target_id_);
                    }
                    if (dmg.stage_id_ == (int)EDamageStage.EDS_SELF)
                    {
                        targetIds.Add(dmg.damage_info_.target_id_);
                    }
                }
            }
            // Example: self-stage hits on 5 then 7 with 7 clicked make 7 lead that stage.
            if (targetIds.Contains(m_skillTargetID))
            {
                if (attackOrder.ContainsKey((int)EDamageStage.EDS_SELF))
                {
                    attackOrder[(int)EDamageStage.EDS_SELF] = m_skillTargetID;
                }
            }
            List<int> targets = new List<int>();
            foreach (var pair in attackOrder)
            {
                targets.Add(pair.Value);
            }
            m_battleCharactorMgr.ShowAttackCmd(attackHeroID, targets, damdic, skillData, stateMap, m_stateTime);
            BattleHero attacker = m_battleCharactorMgr.GetHero(attackHeroID);
            // Beat-back skills are flagged on the UI for the attacker.
            if (attacker != null && skillData.isBeatBack_ == 1)
            {
                m_battleUIMgr.SetBeatBackSkill(attackHeroID);
            }
            foreach (KeyValuePair<int, List<DamageShowData>> kvp in damdic)
            {
                int unitId = kvp.Key;
                BattleHero target = m_battleCharactorMgr.GetHero(unitId);
                if (target != null)
                {
                    target.ShowDamageCmd(attackHeroID, skillData, damdic[unitId]);
                    if (attackHero != null)
                    {
                        m_effectMgr.DamageHappend(attackHero.GetHeroEntity(), target.GetHeroEntity(), null, skillData, damdic[unitId], m_stateTime);
                    }
                }
                else
                {
                    EldaRaCore.LogError("Debug : 找不到武将 " + unitId);
                }
            }
            m_battleSecenMgr.ShowAttack();
        }
        else
        {
            EldaRaCore.LogError("Debug  :ShowAttackCmd damages.Length is Zero");
        }
        m_battleUIMgr.ShowAttack(attackHeroID, skillData);
    }

    public void ShowSkipAttack(int attackHeroID, SSkillData skillData)
    {
        m_battleUIMgr.ShowAttack(attackHeroID, skillData);
    }

    private void ShowAttackBackCmd(int HeroID, SSkillData skillData) { }

    /// <summary>
    /// The UI and characters are told now and the unit is held in m_dyingHeroID until the attack
    /// ends. The first death of a local unit sets m_myHerosHasDead for the rest of the battle.
    /// </summary>
    void HandleUnitDeadCmd(int heroId)
    {
        m_battleUIMgr.HandleUnitDeadCmd(heroId);
        m_battleCharactorMgr.HandleUnitDeadCmd(heroId);
        m_dyingHeroID.Add(heroId);
        if (!m_myHerosHasDead)//记录是否有我方英雄死亡
        {
            if (m_myHeros.Contains(heroId))
            {
                m_myHerosHasDead = true;
            }
        }
    }

    void HandleUnitReviveCmd(int heroId)
    {
        m_battleCharactorMgr.HandleUnitReviveCmd(heroId);
        m_battleUIMgr.HandleUnitReviveCmd(heroId);
        m_dyingHeroID.Remove(heroId);
    }

    /// <summary>
    /// Creates the unit on the local team when its team id matches the data manager's local team.
    /// Every property from angry_ up to MAXCOUNT is read from the client and pushed through
    /// HandleUnitPropChangeCmd, walking the enum values in that range in order. Bosses raise
    /// m_bossCount, and spawn points are reset after each new unit.
    /// </summary>
    void CreateHero(AddUnitCmd addUnitCmd, bool specialIn)
    {
        int heroID = addUnitCmd.m_heroID;
        SCardData cardData = addUnitCmd.m_cardData;
        byte teamID = addUnitCmd.m_teamID;
        byte seatID = addUnitCmd.m_seatID;
        EForceType force = addUnitCmd.m_force;
        TEAM_IDX teamIdx = teamID == EldaRaCore.GetIntance().GetDataMgr().m_localTeamID ? TEAM_IDX.MY_TEAM : TEAM_IDX.OTHER_TEAM;
        m_battleCharactorMgr.CreateHero(heroID, cardData, teamIdx, seatID, force, m_fieldSysPara.m_sceneType, specialIn, addUnitCmd.m_element);
        Debug.Log("CreateHero:  " + Time.time + "  teamID:  " + teamID + "  heroID:  " + heroID + "  m_localTeamID:  " + EldaRaCore.GetIntance().GetDataMgr().m_localTeamID);
        int gameHeroId = heroID;
        for (BattleHeroPropertyType type = BattleHeroPropertyType.angry_; type < BattleHeroPropertyType.MAXCOUNT; type++)
        {
            double heroPropVal = 0;
            game_client_.getUnitProp(gameHeroId, type.ToString(), ref heroPropVal);
             HandleUnitPropChangeCmd(gameHeroId, type.ToString(), heroPropVal);
        }
        BattleHero hero = m_battleCharactorMgr.GetHero(heroID);
        if (hero != null && m_battleUIMgr != null)
        {
            m_battleUIMgr.AddHero(heroID, hero);
        }
        if (hero != null && hero.GetHeroEntity().m_isBoss)
        {
            ++m_bossCount;
        }
        ResetPlayerPos();
        m_battleCharactorMgr.SetSceneMgr(m_battleSecenMgr);
    }

    /// <summary>
    /// Registers a new unit: queues its command, opens its cooldown map and creates it, entering
    /// specially when add_type is above zero. A unit id already in m_coolDownMap makes Add throw
    /// ArgumentException. Local-team units are recorded for the death check.
    /// </summary>
    void AddClientUnitCmd(int heroID, SCardData cardData, byte teamID, byte seatID, EForceType force, byte attribute, byte add_type)
    {
        AddUnitCmd addUnitCmd = new AddUnitCmd(heroID, cardData, teamID, seatID, force, (ECardArrtibuteType)attribute);
        m_addUnitCmdQueue.Enqueue(addUnitCmd);
        Dictionary<int, int> skillDic = new Dictionary<int, int>();
        m_coolDownMap.Add(heroID, skillDic);
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.HandleCoolDownCmd(m_coolDownMap);
        }
        CreateHero(addUnitCmd, add_type > 0);
        //加入列表记录本场战斗我方有几个英雄死亡
        if (teamID == EldaRaCore.GetIntance().GetDataMgr().m_localTeamID)
        {
            m_myHeros.Add(heroID);
        }
    }
    /// <summary>
    /// Drops the unit's cooldowns and skills and refreshes the UI; the key checks let unknown ids
    /// pass without error.
    /// </summary>
    void RemoveClientUnitCmd(int heroID, byte removeType)
    {
        m_battleCharactorMgr.RemoveClientUnitCmd(heroID, removeType);
        if (m_coolDownMap.ContainsKey(heroID))
        {
            m_coolDownMap.Remove(heroID);
        }
        if (m_cardSkills.ContainsKey(heroID))
        {
            m_cardSkills.Remove(heroID);
        }
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.RemoveClientUnitCmd(heroID);
            m_battleUIMgr.HandleCoolDownCmd(m_coolDownMap);
        }
    }

    /// <summary>
    /// The server's auto-fight state also becomes the saved preference.
    /// </summary>
    void HandleAutoFightCmd(bool autoFightFlag)
    {
        m_battleSecenMgr.HandleAutoFightCmd(autoFightFlag);
        m_battleUIMgr.HandleAutoFightCmd(autoFightFlag);
        PreserveSetting.GetInstance().SetAutoFight(autoFightFlag);
    }

    private void HandleUnitAttackEndCmd(int srcID)
    {
        m_battleUIMgr.HandleUnitAttackEndCmd(srcID);
    }

    /// <summary>
    /// Background 0 shows the battle camera and UI; any other id hides both.
    /// </summary>
    private void HandleBackgroundCmd(int background_id)
    {
        if (m_cameraMgr != null)
        {
            m_cameraMgr.EnableCamera(background_id == 0);
        }
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.ShowAllUI(background_id == 0);
        }
    }

    private void setUnitPropCmd(int unit_id, string prop_name, double prop_val)
    {
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.setUnitPropCmd(unit_id, prop_name, prop_val);
        }
    }

    /// <summary>
    /// Picks the kill count of the local side: corp1 when local_corp_id_ is 1, corp0 otherwise. It
    /// then replays the deaths gathered during the attack to the UI, empties that list and clears
    /// the attacker and the chosen skill.
    /// </summary>
    void ShowAttackEndCmd(int srcID, int targetID, int corp0_kill, int corp1_kill, SSkillData skillData)
    {
        int count = corp0_kill;
        if (game_client_.local_corp_id_ == 1)
        {
            count = corp1_kill;
        }
        m_battleUIMgr.ShowKillCountBox(count);
        m_battleCharactorMgr.ShowAttackEndCmd(srcID, targetID, skillData);
        m_battleUIMgr.ShowAttackEndCmd(srcID, targetID, skillData);
        for (int i = 0; i < m_dyingHeroID.Count; i++)
        {
            m_battleUIMgr.HandleUnitDeadCmd(m_dyingHeroID[i]);
        }
        m_dyingHeroID.Clear();
        SetCurAttackingHero(null);
        m_curSkill = null;
    }

    void HandleAddStateCmd(int srcID, int targetID, SkillState state)
    {
        m_battleCharactorMgr.HandleAddStateCmd(srcID, targetID, state);
        m_battleUIMgr.HandleAddStateCmd(targetID, state);
    }
    void HandleRemoveStateCmd(int targetID, int stateSId, int stateId)
    {
        m_battleCharactorMgr.HandleRemoveStateCmd(targetID, stateSId);
        m_battleUIMgr.HandleRemoveStateCmd(targetID, stateId);
    }

    /// <summary>
    /// Points are shown on the local side when corp_id matches the local team id.
    /// </summary>
    void HandleFightPointCmd(int corp_id, int fight_point, int add_point, int unit_id)
    {
        bool myTeam = corp_id == EldaRaCore.GetIntance().GetDataMgr().m_localTeamID;
        m_battleUIMgr.HandleFightPointCmd(myTeam, fight_point, add_point, unit_id);
    }

    /// <summary>
    /// Each living hero celebrates a win when its side matches the outcome: with localWin false the
    /// other team cheers and the local team does not.
    /// </summary>
    void SetCelebrate(bool localWin)
    {
        Dictionary<int, BattleHero> dic = m_battleCharactorMgr.GetHeros();
        if (dic == null)
        {
            dic = new Dictionary<int, BattleHero>();
        }
        foreach (KeyValuePair<int, BattleHero> kvp in dic)
        {
            bool celeWin = (kvp.Value.GetHeroEntity().m_teamIdx == TEAM_IDX.MY_TEAM) == localWin;
            if (!kvp.Value.GetIsDead())
            {
                kvp.Value.Celebrate(celeWin);
            }
        }
    }

    /// <summary>
    /// Stores the result and schedules BattleEnd: BOSS_END_DELAY after a boss battle, END_DELAY
    /// otherwise, and always END_DELAY in the newbie field. A score above zero is a win. A pause is
    /// ended and speed restored so the end timer can run, the settings panel closes and the field
    /// warning dialog is destroyed.
    /// </summary>
    void HandleFieldResultsCmd(byte fieldScore, FieldReward rewards, float criRate)
    {
        GuideSys.GetInstance().ExcuteNextGuide();
        Debug.Log("HandleFieldResultsCmd" + Time.time);
        if (m_bossCount > 0)
        {
            m_endBattleTime = m_stateTime + BOSS_END_DELAY;
            if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NEWBIE)
            {
                m_endBattleTime = m_stateTime + END_DELAY;
            }
        }
        else
        {
            m_endBattleTime = m_stateTime + END_DELAY;
        }
        m_critRate = criRate;
        m_fieldScore = fieldScore;
        m_rewards = rewards;
        SetCelebrate(m_fieldScore > 0);
        m_battleUIMgr.EnableBattlePanel(false);
        if (m_pausing)
        {
            long pauseTime = (long)(System.DateTime.Now - GameClient.date_1970_).TotalMilliseconds;
            game_client_.endStopGame(pauseTime);

            SetFightSpeed(false, false);
            m_pausing = false;
        }
        m_battleUIMgr.EnableSetting(false);
        FieldWarnningDialogMgr.GetInstance().Destroy();
    }

    /// <summary>
    /// Called by system-open dialogs. Only the allowed guide states may leave: now set stores the
    /// lobby request and closes the field, now clear only clears the request. In other guide states
    /// a request to go now shows a message.
    /// </summary>
    void ToLobbyCallBack(bool now)
    {
        if (m_cameraMgr != null)
        {
            m_cameraMgr.EnableCamera(true);
        }
        if (GuideSys.GetInstance().FieldGuideType == GuideInFieldState.CanPass || GuideSys.GetInstance().FieldGuideType == GuideInFieldState.ForbidenToLobby)
        {
            m_toLobby = now;
            if (now)
            {
                FinishField();
            }
        }
        else
        {
            if (now)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("新手引导中,无法跳转。");
            }
        }
    }

    /// <summary>
    /// Runs once the end delay passes: clears the max-level flag or hides the text dialog, hides
    /// chat, puts time back to 1x and moves the camera to view 2. The win or lose panel opens only
    /// when the after-battle UI exists. Background music drops to 0.1 volume and the win or lose
    /// music plays; a loss goes straight into FinishBattleEndShow, while the win panels call it
    /// when closed.
    /// </summary>
    private void BattleEnd()
    {
        if (EldaRaCore.GetIntance().needMaxLvExp)
        {
            EldaRaCore.GetIntance().needMaxLvExp = false;
        }
        else
        {
            PublicDialogSys.GetInstance().HideTextDialog();
        }
        ChatDialogMgr.GetInstance().Show(false);
        SetTimeScale(1f);
        m_endBattleTime = -1;
        if (m_cameraMgr != null)
        {
            m_cameraMgr.HandleCameraCmd(2);
        }
        if (m_afterBattleUIMgr != null)
        {
            if (m_fieldScore > 0)
            {
                ShowWin();
            }
            else
            {
                ShowLose();
            }
        }
        AudioType bgType = EldaRaCore.GetIntance().GetAudioMgr().CurMusic;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioSetVolumeEvent(bgType, 0.1f));
        if (m_fieldScore > 0)
        {
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.FightWin));
        }
        else
        {
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.FightLose));
            FinishBattleEndShow();
        }
    }

    /// <summary>
    /// Splits the card experience rewards into the leader entry and the other heroes, keeping
    /// heroes only when their card data is found. Leader level-up is true when the level rose or a
    /// level-up message arrived. Without a leader entry the leader panel is filled from the current
    /// leader card and the reward's experience gain.
    /// </summary>
    void GetLeaderAndHeroInfo(out List<AfterHaveHeadData> heroList, out AfterHeroBaseData leaderData, out bool leadLevelUp)
    {
        heroList = new List<AfterHaveHeadData>();
        leaderData = null;
        if (m_rewards != null)
        {
            for (int i = 0; i < m_rewards.card_exp_.Count; i++)
            {
                if (game_client_.isLeaderCard(m_rewards.card_exp_[i].card_sid_))
                {
                    leaderData = GetAfterHeroBaseData(m_rewards.card_exp_[i], ((SFieldReward)m_rewards).player_inc_exp_, true);
                }
                else
                {
                    AfterHaveHeadData afterHero = new AfterHaveHeadData();
                    afterHero.BaseData = GetAfterHeroBaseData(m_rewards.card_exp_[i], ((SFieldReward)m_rewards).card_inc_exp_, false);
                    int cardSId = m_rewards.card_exp_[i].card_sid_;
                    SCardData cardData = game_client_.getCardData(cardSId);
                    if (cardData != null)
                    {
                        afterHero.CardData = PubMethod.GetNormalCardHeadData(cardData, (int)m_rewards.card_exp_[i].star_level_, m_rewards.card_exp_[i].official_rank_, (int)m_rewards.card_exp_[i].new_level_, false);
                        heroList.Add(afterHero);
                    }
                    else
                    {
                        EldaRaCore.LogError("Debug  : 找不到卡牌 id " + cardSId);
                    }
                }
            }
        }
        leadLevelUp = false;
        if (leaderData != null)
        {
            leadLevelUp = leaderData.LevelAfter > leaderData.LevelBefore;
        }
        if (!leadLevelUp && m_dialogData != null)
        {
            leadLevelUp = true;
        }
        if (leaderData == null)
        {
            leaderData = new AfterHeroBaseData();
            SCardData leaderCard = game_client_.getCardData(EldaRaCore.GetIntance().getPlayerCardSid());
            GameCard playerCard = game_client_.card_bag_.getGameCard(EldaRaCore.GetIntance().getPlayerCardSid());
            if (leaderCard != null && playerCard != null)
            {
                float playerBeforeExpMax = EldaRaCore.GetIntance().getPlayerExpData((int)playerCard.game_card_.card_level_).next_exp_;
                float playerAfterExpMax = EldaRaCore.GetIntance().getPlayerExpData((int)playerCard.game_card_.card_level_).next_exp_;
                if (m_rewards != null)
                {
                    leaderData.ExpInc = ((SFieldReward)m_rewards).player_inc_exp_;
                }
                if (playerBeforeExpMax >= 0 && playerAfterExpMax >= 0)
                {
                    leaderData.ExpBefore = playerCard.game_card_.card_exp_ / playerBeforeExpMax;
                    leaderData.ExpAfter = playerCard.game_card_.card_exp_ / playerAfterExpMax;
                    leaderData.LevelBefore = playerCard.game_card_.card_level_;
                    leaderData.LevelAfter = playerCard.game_card_.card_level_;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the win panel by scene type; the reward panels get FinishBattleEndShow as their
    /// close callback, and the hero panel's callback opens the reward box with it.
    /// </summary>
    void ShowWin()
    {
        EPlayerProfession pro = (EPlayerProfession)game_client_.player_.player_pro_id_;
        bool leaderCon = pro == EPlayerProfession.MAIN_WAR || pro == EPlayerProfession.MAIN_MAGIC;
        List<AfterHaveHeadData> heroList;
        AfterHeroBaseData leaderData;
        bool leaderLevelUp;
        GetLeaderAndHeroInfo(out heroList, out leaderData, out leaderLevelUp);
        // Hero panel: the reward box opens after the panel closes, with the battle camera off.
        if (m_specialRewardList.Contains(m_fieldSysPara.m_sceneType))
        {
            string pName = string.Empty;
            if (game_client_.player_ != null)
            {
                pName = game_client_.player_.playerName_;
            }
            Material playerFullTex = PubMethod.GetPlayerFullTexture((EPlayerProfession)game_client_.player_.player_pro_id_);
            int count;
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count);
            m_afterBattleUIMgr.ShowHeroBattleWinPanel(m_fieldScore, heroList, leaderData, pName, playerFullTex,
                () =>
                {
                    m_cameraMgr.EnableCamera(false);
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewardList, false, FinishBattleEndShow);
                    RewardBoxDialogUIMgr.GetInstance().ShowStar(m_fieldScore);
                });
        }

        #region normalFiled
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ROBBER)
        {
            Material playerFullTex = PubMethod.GetPlayerFullTexture(pro);
            int count;
            // The crit rate is shown only above 1; 1.5 stays 1.5 and 1.0 shows as 0.
            float criRate = m_critRate;
            if (m_critRate <= 1)
            {
                criRate = 0;
            }
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_ROGUE_POINT, out count);
            m_afterBattleUIMgr.ShowRewardBattleWinPanel(0, rewardList, leaderLevelUp,(int)RewardTipsType.CATCH_OTHER,
                playerFullTex, leaderCon, criRate,false, FinishBattleEndShow, m_fieldSysPara.m_sceneType);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_MULTPVP
            ||m_fieldSysPara.m_sceneType==ESceneType.ESCENE_NEWBIE
            || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_TEAMPVP
            || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_CONQUER
            || m_fieldSysPara.m_sceneType == ESceneType.ESCENA_ACTIVITY
            ||m_fieldSysPara.m_sceneType==ESceneType.ESCENE_EUDEMONKING
            ||m_fieldSysPara.m_sceneType==ESceneType.ESCENE_MINE
            ||m_fieldSysPara.m_sceneType==ESceneType.ESCENE_ACTIBATTLE)
        {
            Material playerFullTex = PubMethod.GetPlayerFullTexture(pro);
            int count;
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count);
            m_afterBattleUIMgr.ShowRewardBattleWinPanel(0, rewardList, leaderLevelUp,(int)RewardTipsType.NO_TASK,
                playerFullTex, leaderCon, 0, false, FinishBattleEndShow, m_fieldSysPara.m_sceneType);
        }

        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_MULTPVP
                 || m_fieldSysPara.m_sceneType == ESceneType.ESCENA_BARBARIAN
                 || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NORMALFIELD
                 || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ACTIVITY
                 ||m_fieldSysPara.m_sceneType==ESceneType.ESCENE_EUDEMONKING
                 ||m_fieldSysPara.m_sceneType==ESceneType.ESCENE_MINE
                 ||m_fieldSysPara.m_sceneType==ESceneType.ESCENE_ACTIBATTLE)
        {
            // First clears of normal and activity fields use the reward panel in place of the star
            // panel.
            if ((m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ACTIVITY ||
                 m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NORMALFIELD) && m_isFirstAttack)
            {
                    Material playerFullTex1 = PubMethod.GetPlayerFullTexture(pro);
                    int count1;
                    List<ItemNormalData> rewardList1 = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count1);
                    m_afterBattleUIMgr.ShowRewardBattleWinPanel(0, rewardList1, leaderLevelUp, (int)RewardTipsType.NO_TASK,
                        playerFullTex1, leaderCon, 0, false, FinishBattleEndShow, m_fieldSysPara.m_sceneType);
            }
            else
            {
            Material playerFullTex = PubMethod.GetPlayerFullTexture(pro);
            int count;
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count);
            NormalBattleWinData winData = new NormalBattleWinData();
            winData.Reward.reward_type_ = (byte)ERewardType.ERT_PVP_HONOR;
            winData.FieldScore = m_fieldScore;
            winData.HeroDataList = heroList;
            winData.LeadLevelUp = leaderLevelUp;
            winData.MainHeroBaseData = leaderData;
            string pName = string.Empty;
            int headIcon = 0;
            if (game_client_.player_ != null)
            {
                pName = game_client_.player_.playerName_;
                headIcon = game_client_.player_.headIcon_id_;
            }
            winData.PlayerName = string.Empty;
            winData.HeadIcon = PubMethod.GetPlayerIconMaterialById(0);
            winData.Reward.reward_count_ = count;
            winData.RewardDataList = rewardList;
            SFightFieldData fData = game_client_.getFieldData(m_fieldSysPara.m_fieldID);
            // Stars are shown unless the scene type is one of the four below or the field is a
            // plain elite or normal field that is neither primary nor a boss field.
            winData.ShowStar = true;
            if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_MULTPVP||m_fieldSysPara.m_sceneType == ESceneType.ESCENA_ACTIVITY || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_EUDEMONKING
                || m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ACTIBATTLE)
            {
                winData.ShowStar =false;
            }
            else if (fData != null)
            {
                if (fData.field_type_ == (int)ENormalFieldType.ENORMAL_ELITE ||
                    fData.field_type_ == (int)ENormalFieldType.ENORMAL_NORMAL)
                {
                    if (fData.is_primary_ == 0 && fData.boss_flag_ == 0)
                    {
                        winData.ShowStar = false;
                    }
                }
            }
            bool showHeroLegendDialog = m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ACTIVITY;
            
            m_afterBattleUIMgr.ShowNormalFieldWin(winData, FinishBattleEndShow, showHeroLegendDialog);
            }
        }
        #endregion normalField
        #region other
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENA)//电击场也存两个次数
        {
            Material playerFullTex = PubMethod.GetPlayerFullTexture(pro);
            int count;
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count);
            m_afterBattleUIMgr.ShowRewardBattleWinPanel(m_fieldScore, rewardList, leaderLevelUp,(int)RewardTipsType.CHALLENGE,
                playerFullTex, leaderCon, 0, false, FinishBattleEndShow, m_fieldSysPara.m_sceneType);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENANPC)
        {
            Material playerFullTex = PubMethod.GetPlayerFullTexture(pro);
            int count;
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count);
            m_afterBattleUIMgr.ShowRewardBattleWinPanel(m_fieldScore, rewardList, leaderLevelUp,(int)RewardTipsType.CATCH_OTHER,
                playerFullTex, leaderCon, 0, false, FinishBattleEndShow, m_fieldSysPara.m_sceneType);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_BOSSCOME)
        {
            Material playerFullTex = PubMethod.GetPlayerFullTexture((EPlayerProfession)game_client_.player_.player_pro_id_);
            int count;
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count);
            m_afterBattleUIMgr.ShowRewardBattleWinPanel(0, rewardList, leaderLevelUp,(int)RewardTipsType.HARM,
                playerFullTex, leaderCon, 0, false, FinishBattleEndShow, m_fieldSysPara.m_sceneType);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENASOUTH)  //南荒残卷的战后结算处理。
        {
            Material playerFullTex = PubMethod.GetPlayerFullTexture((EPlayerProfession)game_client_.player_.player_pro_id_);
            int count;
            List<ItemNormalData> rewardList = GetAndOprFieldRewards(ERewardType.ERT_PVP_HONOR, out count);
            m_afterBattleUIMgr.ShowRewardBattleWinPanel(m_fieldScore, rewardList, leaderLevelUp,(int)RewardTipsType.CATCH_OTHER,
                playerFullTex, leaderCon, 0, false, FinishBattleEndShow, m_fieldSysPara.m_sceneType);
        }
        #endregion other
    }

    /// <summary>
    /// Needs both rewards and rank data, so it shows nothing until both messages have arrived.
    /// Without a current challenge player the rival side shows the player's own head info.
    /// </summary>
    void CheckRankResult()
    {
        if (m_rewards != null && m_rankResult != null)
        {
            int level = 1;
            string name = string.Empty;
            int headIcon = 1;
            if (game_client_.player_ != null)
            {
                level = game_client_.player_.player_level_;
                name = game_client_.player_.playerName_;
                headIcon = game_client_.player_.headIcon_id_;
            }
            BattleResultHeadInfo bheMe = GetResultHeadInfo(PubMethod.GetPlayerTextureIconById(headIcon), level, name, ArenaRankSys.GetArenaBattleValue());
            BattleResultHeadInfo bheRival = bheMe;
            if (ArenaRankSys.m_curChallengePlayer != null)
            {
                int rivalLevel = ArenaRankSys.m_curChallengePlayer.player_level_;
                bheRival = GetResultHeadInfo(PubMethod.GetPlayerTextureIconById(ArenaRankSys.m_curChallengePlayer.head_icon_id_), rivalLevel, ArenaRankSys.m_curChallengePlayer.playerName_, ArenaRankSys.m_curChallengePlayer.fability_);
            }
            m_afterBattleUIMgr.ShowRankWinLose(bheMe, bheRival, m_fieldScore > 0, m_rankResult);
        }
    }

    BattleResultHeadInfo GetResultHeadInfo(string headIcon, int level, string playerName, int battleValue)
    {
        return new BattleResultHeadInfo()
        {
            HeadIcon = headIcon,
            BattleValue = battleValue,
            Level = level,
            PlayerName = playerName,
        };
    }

    /// <summary>
    /// Chooses the lose panel by scene type; the arena shows its rank result instead. Scene types
    /// in m_loseSpecialShow hide the panel action. Upgrade and equipment buttons depend on whether
    /// those systems are open.
    /// </summary>
    void ShowLose()
    {
        bool showAction = !m_loseSpecialShow.Contains(m_fieldSysPara.m_sceneType);
        if (m_specialRewardList.Contains(m_fieldSysPara.m_sceneType))
        {
            m_afterBattleUIMgr.ShowNoLeaderLosePanel(showAction);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ROBBER)
        {
            m_afterBattleUIMgr.ShowPlayerBattleLosePanel(true, PubMethod.GetPlayerFullTexture((EPlayerProfession)game_client_.player_.player_pro_id_), showAction);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_MULTPVP ||
                 m_fieldSysPara.m_sceneType == ESceneType.ESCENE_TEAMPVP||
                 m_fieldSysPara.m_sceneType == ESceneType.ESCENE_CONQUER||
                 m_fieldSysPara.m_sceneType == ESceneType.ESCENA_BARBARIAN||
                 m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ACTIVITY||
                 m_fieldSysPara.m_sceneType==ESceneType.ESCENE_EUDEMONKING||
                 m_fieldSysPara.m_sceneType==ESceneType.ESCENE_MINE||
                 m_fieldSysPara.m_sceneType==ESceneType.ESCENE_ACTIBATTLE)
        {
            m_afterBattleUIMgr.ShowPlayerBattleLosePanel(false, PubMethod.GetPlayerFullTexture((EPlayerProfession)game_client_.player_.player_pro_id_), showAction);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENA)
        {
            CheckRankResult();
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_ARENANPC)
        {
            m_afterBattleUIMgr.ShowNormalFieldLose(PubMethod.CheckSysOpen(ELimitSystemType.HERO_CARD_UPGRADE, true), PubMethod.CheckSysOpen(ELimitSystemType.EQUIP, true),false);
        }
        else if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_BOSSCOME)
        {
            m_afterBattleUIMgr.ShowNormalFieldLose(PubMethod.CheckSysOpen(ELimitSystemType.HERO_CARD_UPGRADE, true), PubMethod.CheckSysOpen(ELimitSystemType.EQUIP, true),true);
        }
        else
        {
            m_afterBattleUIMgr.ShowNormalFieldLose(PubMethod.CheckSysOpen(ELimitSystemType.HERO_CARD_UPGRADE, true), PubMethod.CheckSysOpen(ELimitSystemType.EQUIP, true),false);
        }
    }

    /// <summary>
    /// Merges the field's other rewards, takes the count of the rewardMoneyType entry out as
    /// rewardCount (the last one wins) and lists every other reward with an empty name. Extra
    /// rewards follow with their own label and the colour (255, 233, 87). m_rewards must be set.
    /// </summary>
    List<ItemNormalData> GetAndOprFieldRewards(ERewardType rewardMoneyType, out int rewardCount)
    {
        List<ItemNormalData> dataList = new List<ItemNormalData>();
        rewardCount = 0;
        List<PlayerReward> rewardList = new List<PlayerReward>();
        PubMethod.MergePlayerReward(m_rewards.other_reward_, rewardList);
        for (int i = 0; i < rewardList.Count; i++)
        {
            PlayerReward pwin = rewardList[i];
            ERewardType type = (ERewardType)pwin.reward_type_;
            if (type == rewardMoneyType)
            {
                rewardCount = (int)pwin.reward_count_;
            }
            else
            {
                ItemNormalData data = GetRewardItem(pwin);
                if (data != null)
                {
                    data.ItemName = string.Empty;
                    dataList.Add(data);
                }
            }
        }
        for (int i = 0; i < m_rewards.ex_other_rewards_.Count; i++)
        {
            PlayerReward preward = m_rewards.ex_other_rewards_[i];
            ItemNormalData data = GetRewardItem(preward);
            if (data != null)
            {
                data.ItemName = "特殊奖励";
                data.QualityColor = new Color32((byte)255, (byte)233, (byte)87, (byte)255);
                dataList.Add(data);
            }
        }
        return dataList;
    }

    /// <summary>
    /// Item rewards are shown only when the item id has item data; every other reward type is
    /// converted directly.
    /// </summary>
    ItemNormalData GetRewardItem(PlayerReward reward)
    {
        ItemNormalData data = null;
        ERewardType type = (ERewardType)reward.reward_type_;
        if (type == ERewardType.ERT_ITEM)
        {
            ItemData itemData = EldaRaCore.GetIntance().getItemData((ushort)reward.reward_id_);
            if (itemData != null)
            {
                data = PubMethod.GetItemNormalData(reward, false, "Plan1");
            }
        }
        else
        {
            data = PubMethod.GetItemNormalData(reward, false, "Plan1");
        }
        return data;
    }

    /// <summary>
    /// After the end panels: a field that promised a specific item shows the item dialog when that
    /// item is among the rewards, then CheckLevelUp; otherwise the card and level-up chain starts.
    /// Streak rewards open next, and shutdown rewards follow in the streak dialog's close callback,
    /// or alone when there is no streak.
    /// </summary>
    public void FinishBattleEndShow()
    {
        bool hasSpecialItem = false;
        if (m_fieldSysPara.m_getItemId > 0)
        {
            for (int i = 0; i < m_rewards.other_reward_.Count; i++)
            {
                if (m_rewards.other_reward_[i].reward_type_ == (int)ERewardType.ERT_ITEM && m_rewards.other_reward_[i].reward_id_ == m_fieldSysPara.m_getItemId)
                {
                    hasSpecialItem = true;
                    break;
                }
            }
        }
        if (hasSpecialItem)
        {
            GetSpecialItemDialog.GetInstance().Show(GetSpecialItemDialog.GetDialogData(m_fieldSysPara.m_getItemId, m_fieldSysPara.m_getItemCount), CheckLevelUp);
        }
        else
        {
            if (!CheckShowShareDialog())
            {
                AfterShowShareDialog();
            }
        }
        if (m_serialRewards != null || m_shutRewards != null)
        {
            if (m_serialRewards != null && m_serialRewards.Count > 0)
            {
                RewardBoxDialogUIMgr.GetInstance().SetTitle(ERewardBoxDialogTitleType.SerialWin);
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(m_serialRewards, false, () =>
                {
                    if (m_shutRewards != null && m_shutRewards.Count > 0)
                    {
                        RewardBoxDialogUIMgr.GetInstance().SetTitle(ERewardBoxDialogTitleType.ShutDownSerial);
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(m_shutRewards, false, null, "Plan1", false, false);
                    }
                }, "Plan1", false, false);
            }
            else if (m_shutRewards != null && m_shutRewards.Count > 0)
            {
                RewardBoxDialogUIMgr.GetInstance().SetTitle(ERewardBoxDialogTitleType.ShutDownSerial);
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(m_shutRewards, false, null, "Plan1", false, false);
            }
        }
    }

    /// <summary>
    /// Runs CheckLevelUp now unless a card dialog will run it on close.
    /// </summary>
    private void AfterShowShareDialog()
    {
        if (!CheckHeroCard())
        {
            CheckLevelUp();
        }
    }

    private bool CheckShowShareDialog()
    {
        bool hasNext = false;
        return hasNext;
    }

    /// <summary>
    /// Turns one experience reward into panel data. Each experience bar is the experience divided
    /// by the next-level requirement, taken from the player table for the leader and the card table
    /// otherwise. Example: old_exp_ 50 with next_exp_ 200 gives ExpBefore 0.25.
    /// </summary>
    AfterHeroBaseData GetAfterHeroBaseData(SCardExpReward reward, float incExp, bool isLeader)
    {
        AfterHeroBaseData baseData = new AfterHeroBaseData();
        if (reward != null)
        {
            float beforeExpMax = 0;
            float afterExpMax = 0;
            if (isLeader)
            {
                SPlayerExpData preData = game_client_.getPlayerExpData((int)reward.old_level_);
                SPlayerExpData curData = game_client_.getPlayerExpData((int)reward.new_level_);
                if (preData != null)
                {
                    beforeExpMax = preData.next_exp_;
                }
                if (curData != null)
                {
                    afterExpMax = curData.next_exp_;
                }
            }
            else
            {
                SCardExpData preData = game_client_.getCardExpData((int)reward.old_level_);
                SCardExpData curData = game_client_.getCardExpData((int)reward.new_level_);
                if (preData != null)
                {
                    beforeExpMax = preData.next_exp_;
                }
                if (curData != null)
                {
                    afterExpMax = curData.next_exp_;
                }
            }
            baseData.ExpInc = incExp;
            if (beforeExpMax >= 0 && afterExpMax >= 0)
            {
                baseData.ExpBefore = reward.old_exp_ / beforeExpMax;
                baseData.ExpAfter = reward.new_exp_ / afterExpMax;
                baseData.LevelBefore = reward.old_level_;
                baseData.LevelAfter = reward.new_level_;
            }
        }
        return baseData;
    }

    #region DialogData
    void ShowLeaderLevelUpDialog()
    {
        // Closing the dialog calls LevelUpCloseCall, which runs CheckShowOpen.
        LeadLevelUpDialog.GetInstance().ShowLeadLevelUpDialog(m_dialogData, LevelUpCloseCall);
    }

    /// <summary>
    /// Shows a new-system dialog for the stored strike-guide point and for the level range,
    /// consuming both. The camera comes back on only when neither these nor the lobby shop check
    /// opened a dialog; those dialogs report through ToLobbyCallBack.
    /// </summary>
    void CheckShowOpen()
    {
        bool openFieldDialog = false;
        bool openLevelDialog = false;
        if (m_checkFieldOpenInfo != null)
        {
            openFieldDialog = NewSysOpenDialog.GetInstance().CheckFieldNeedShow(m_checkFieldOpenInfo, ToLobbyCallBack);
            m_checkFieldOpenInfo = null;
        }
        if (m_dialogData != null)
        {
            openLevelDialog = NewSysOpenDialog.GetInstance().CheckLevelNeedShow(m_dialogData.PreLeadLevel, m_dialogData.CurLeadLevel, ToLobbyCallBack);
            m_dialogData = null;
        }
        if (!openFieldDialog && !openLevelDialog && !NewSysOpenDialog.GetInstance().CheckLobbyShopDialog(ToLobbyCallBack))
        {
            if (m_cameraMgr != null)
            {
                m_cameraMgr.EnableCamera(true);
            }
        }
    }

    void LevelUpCloseCall()
    {
        CheckShowOpen();
    }

    /// <summary>
    /// Level-up parameters arrive as previous level, current level and power gained. Current power
    /// is the player's present points plus the gain; the previous values come from the table for
    /// the old level.
    /// </summary>
    void ShowPlayerLevelUp(FromServerData serverData)
    {
        int preLevel = (int)serverData.m_paraList[0];
        int curLevel = (int)serverData.m_paraList[1];
        int curPower = (int)serverData.m_paraList[2];
        m_dialogData = new LeadLevelUpDialogData();
        m_dialogData.CurHeroMaxLevel = game_client_.getPlayerExpData(curLevel).card_level_max_;
        m_dialogData.CurLeadLevel = curLevel;
        m_dialogData.CurPower = (int)game_client_.player_.play_point_ + curPower;
        m_dialogData.CurHpMax = game_client_.getPlayerExpData(curLevel).play_point_max_;
        m_dialogData.PreHeroMaxLevel = game_client_.getPlayerExpData(preLevel).card_level_max_;
        m_dialogData.PreLeadLevel = preLevel;
        m_dialogData.PrePower = (int)game_client_.player_.play_point_;
        m_dialogData.PreHpMax = game_client_.getPlayerExpData(preLevel).play_point_max_;
    }
    #endregion DialogData
    #endregion ServerMsgHandler

    /// <summary>
    /// In the newbie field a boss gets no skills. The skills are stored for the turn prompt and
    /// every skill's cooldown restarts at 0, but only for units that already have a cooldown map.
    /// </summary>
    void HandleUnitSkillInitCmd(int cardID, SSkillData[] skills)
    {
        BattleHero hero = m_battleCharactorMgr.GetHero(cardID);
        if (m_fieldSysPara.m_sceneType == ESceneType.ESCENE_NEWBIE && hero != null && hero.GetHeroEntity().m_isBoss)
        {
            skills = new SSkillData[0];
        }
        m_battleCharactorMgr.HandleUnitSkillInitCmd(cardID, skills);
        m_cardSkills[cardID] = skills;
        if (m_coolDownMap.ContainsKey(cardID))
        {
            m_coolDownMap[cardID].Clear();
        }
        foreach (SSkillData skill in skills)
        {
            if (skill != null && m_coolDownMap.ContainsKey(cardID))
            {
                m_coolDownMap[cardID][skill.skill_id_] = 0;
            }
        }
        if (m_battleUIMgr != null)
        {
            m_battleUIMgr.HandleCoolDownCmd(m_coolDownMap);
        }
    }

    /// <summary>
    /// Opens a skill choice for cardID. The default skill comes from the core, or else the first
    /// skill; with no skills the choice stops after logging. Every skill gets its availability, and
    /// the selection ends on the last castable skill in the array, or the default when none can be
    /// cast. Example: A castable, B not, C castable selects C. Fresnel values of all heroes are
    /// recorded, and targets are fetched for m_curSkill as the selection left it.
    /// </summary>
    void HandleUnitSkillBeginCmd(int cardID, float pvp_time)
    {
        m_waitingForAttackHero = cardID;
        if (m_cardSkills.ContainsKey(cardID))
        {
            SSkillData[] skills = m_cardSkills[cardID];
            m_curSkill = EldaRaCore.GetIntance().getDefaultSkill(cardID);
            m_battleUIMgr.ShowSkillIcons(true);
            if (m_curSkill == null)
            {
                if (skills.Length > 0)
                {
                    m_curSkill = skills[0];
                }
                else
                {
                    EldaRaCore.LogError("Debug : m_curSkill 为null并且得不到替代数据 cardID " + cardID);
                    return;
                }
            }
            m_battleUIMgr.SetSkils(skills, m_curSkill);
            for (int i = 0; i < skills.Length; i++)
            {
                int error = game_client_.canCastSkill(cardID, skills[i].skill_id_);
                m_battleUIMgr.SkillAvailable(skills[i], error);
            }
            int skillID = m_curSkill.skill_id_;
            for (int i = 0; i < skills.Length; i++)
            {
                int error = game_client_.canCastSkill(cardID, skills[i].skill_id_);
                if (error == 0)
                {
                    skillID = skills[i].skill_id_;
                }
            }
            SetSelectSkill(skillID);
            Dictionary<int, BattleHero> dic = m_battleCharactorMgr.GetHeros();
            if (dic != null)
            {

                foreach (KeyValuePair<int, BattleHero> kvp in dic)
                {
                    m_targetColorBefore[kvp.Value.GetHeroEntity().m_heroID] = kvp.Value.GetColor("_FresnelColor");
                    m_targetFloatBefore[kvp.Value.GetHeroEntity().m_heroID] = kvp.Value.GetFloat("_FresnelPower");
                }
            }
            ResetSkillTarget(cardID, m_curSkill.skill_id_);
        }
        m_battleUIMgr.SetCurSkillHeroID(cardID);
        m_battleUIMgr.HandleCoolDownCmd(m_coolDownMap);

        BattleHero waitingSkillHero = m_battleCharactorMgr.GetHero(cardID);
        if (waitingSkillHero != null)
        {
            m_battleSecenMgr.SkillBegin(waitingSkillHero.GetHeroEntity());
        }
        else
        {
            EldaRaCore.LogError("Debug : 当前没有武将 -cardId: " + cardID);
        }
    }


    void HandleEndPVPTimerCmd()
    {
        m_battleUIMgr.ShowSkillIcons(false);
    }

    void handleFightCooldown(byte fight_cooldown)
    {
        FinishField();
    }
    /// <summary>
    /// A new unit's turn forgets the tapped hero and rebuilds the turn-order panel.
    /// </summary>
    void HandleUnitBeginCmd(int cardID)
    {
        m_skillTarget = null;
        ResetLeftBox(false, true);
    }

    /// <summary>
    /// Stores the point for CheckShowOpen and, when the local config maps the scene, node and
    /// server open days to an auto guide, sets it. A mismatch with the player's recorded trunk
    /// position is logged.
    /// </summary>
    void HandleStrikeGuide(int guideId, int sceneId, int nodeId)
    {
        m_checkFieldOpenInfo = new CheckFieldOpenInfo();
        m_checkFieldOpenInfo.SceneId = sceneId;
        m_checkFieldOpenInfo.NodeId = nodeId;
        AutoGuideOpenConfig autoGuideOpenConfig = TGLocalDataManager.GetLocalDataMap<AutoGuideOpenConfig>();
        if (autoGuideOpenConfig != null)
        {
            int openDay = ClientImport.getServerOpenDays(game_client_.local_client_id_);
            int autoId = autoGuideOpenConfig.GetAutoGuideId(m_checkFieldOpenInfo.SceneId, m_checkFieldOpenInfo.NodeId, openDay);
            if (autoId != -1)
            {
                GuideSys.GetInstance().SetAutoGuideId(autoId);
            }
        }
        if (game_client_.player_ != null && (game_client_.player_.trank_scene_id_ != sceneId || game_client_.player_.trunk_node_id_ != nodeId))
        {
            EldaRaCore.LogError(game_client_.player_.trank_scene_id_ + "   " + game_client_.player_.trunk_node_id_ + "   " + sceneId + "   " + nodeId);
        }
    }
    private void ClearTarget()
    {
        m_targets.Clear();
        m_battleUIMgr.ClearTarget();
    }
    /// <summary>
    /// Replaces m_targets with the core's targets for the hero and skill, shows them, and points
    /// the guide at the first target when it is a known hero.
    /// </summary>
    private void ResetSkillTarget(int skillHeroID, int skillID)
    {
        m_targets.Clear();
        m_skillTarget = null;
        EldaRaCore.GetIntance().getSkillTargets(skillHeroID, skillID, ref m_targets);
        m_battleUIMgr.SetSkillTarget(skillHeroID, skillID, m_targets);
        if (m_targets.Count > 0 && m_targets[0] != null)
        {
            BattleHero hero = m_battleCharactorMgr.GetHero(m_targets[0].target_id_);
            if (hero != null)
            {
                m_battleUIMgr.SetGuideTarget(hero);
            }
        }
    }

    /// <summary>
    /// Type 0 starts the dialog in dialog_type_ and remembers its id; type 1 only shows the first
    /// line of the hero speech on positiveID. Opera dialogs queue a second opera and reset a named
    /// scene object; two-part dialogs queue the text shown when the opera ends. Danger, restraint
    /// and environment dialogs answer the server at once or on close; the add-warning dialog does
    /// not.
    /// </summary>
    void HandleDialog(SDialogData dialog, int positiveID, int passiveID, byte type)
    {
        m_haveGuide = false;
        EDialogType dialogType = (EDialogType)dialog.dialog_type_;
        TGOperaInfoMap m_opreaInfoMap = TGLocalDataManager.GetLocalDataMap<TGOperaInfoMap>();
        if (type == 0)
        {
            m_dialogID = dialog.dialog_sid_;
            switch (dialogType)
            {
                case EDialogType.EDT_SELECT:
                    break;
                case EDialogType.EDT_TEXT:
                    {
                        PlayText(dialog.contextStr_);
                    }
                    break;
                case EDialogType.EDT_GUIDE:
                    {
                        m_haveGuide = true;
                        m_battleUIMgr.Guide(dialog.contextStr_);
                        m_battleUIMgr.ShowBuffPanel(false);
                        m_battleUIMgr.HideAllSkillTips();
                    }
                    break;
                case EDialogType.EDT_OPERA:
                    {
                        if (m_opreaInfoMap.m_prefabOperaInfo.ContainsKey(dialog.contextStr_))
                        {
                            m_haveTwoOpera = dialog.contestStr2_;
                            PlayOp(dialog.contextStr_);
                            m_resetSceneName = dialog.contextStr3_;
                            ResetScene();
                            SetTimeScale(1.0f);
                        }
                        else
                        {
                            EldaRaCore.LogError("Debug  :OpreaInfo 表中不存在 dialog.contextStr_:  " + dialog.contextStr_);
                        }
                    }
                    break;
                case EDialogType.EDT_TWO:
                    {
                        if (m_opreaInfoMap.m_prefabOperaInfo.ContainsKey(dialog.contextStr_))
                        {
                            m_textTwoDialog = dialog.contestStr2_;
                            PlayOp(dialog.contextStr_);
                        }
                        else
                        {
                            EldaRaCore.LogError("Debug  :dialog.contextStr_:  " + dialog.contextStr_);
                        }
                    }
                    break;
                case EDialogType.EDT_ANIMATION:
                    {
                        m_battleSecenMgr.PlayAnimation(dialog.contextStr_);
                    }
                    break;
                case EDialogType.EDT_HEROSPEAKE:
                    {
                        List<HeroSpeakData> datalist = TGLocalDataManager.GetLocalDataMap<HeroSpeakMap>().GetHeroSpeakData(dialog.contextStr_);
                        if (datalist != null && datalist.Count > 0)
                        {
                            // With no passive unit, every line's seat is looked up on the local
                            // team and each living hero there speaks; otherwise the first line is
                            // set on positiveID.
                            if (passiveID == 0)
                            {
                                for (int i = 0; i < datalist.Count; i++)
                                {
                                    int heroid = EldaRaCore.GetIntance().getGameUnitBySlotId((byte)TEAM_IDX.MY_TEAM, (byte)datalist[i].Seat).unit_id_;
                                    BattleHero hero = m_battleCharactorMgr.GetHero(heroid);
                                    if (hero != null && !hero.GetIsDead())
                                    {
                                        m_battleUIMgr.SetHeroSpeak(heroid, datalist[i].Contents, datalist[i].Time, null);
                                        m_battleUIMgr.ShowHeroSpeak(heroid);
                                    }
                                }
                            }
                            else
                            {
                                m_battleUIMgr.SetHeroSpeak(positiveID, datalist[0].Contents, datalist[0].Time, null);
                            }
                        }
                    }
                    break;
                case EDialogType.EDT_OPERA_CLICK_SPEAK:
                    {
                        List<HeroSpeakData> datalist = TGLocalDataManager.GetLocalDataMap<HeroSpeakMap>().GetHeroSpeakData(dialog.contextStr_);
                        if (datalist != null && datalist.Count > 0)
                        {
                            for (int i = 0; i < datalist.Count; i++)
                            {
                                int heroid = EldaRaCore.GetIntance().getGameUnitBySlotId((byte)TEAM_IDX.MY_TEAM, (byte)datalist[i].Seat).unit_id_;
                                // Each speech answers the current dialog when its callback runs.
                                m_battleUIMgr.SetHeroSpeak(heroid, datalist[i].Contents, datalist[i].Time, () =>
                                {
                                    EldaRaCore.HandleGMCmd("dialogResponse " + m_dialogID + " " + 0);
                                });
                                m_battleUIMgr.ShowHeroSpeak(heroid);
                            }
                        }
                    }
                    break;
                case EDialogType.EDT_RESTRAINT:
                    {
                        RestraintDialogMgr.GetInstance().ShowRestraintDialog(FiniseDialog);
                    }
                    break;
                case EDialogType.EDT_FIELD_DANGER:
                    {
                        FieldWarnningDialogMgr.GetInstance().Show(dialog.contextStr_, FiniseDialog);
                    }
                    break;
                case EDialogType.EDT_FIELD_ADDWARN:
                    {
                        FieldWarnningDialogMgr.GetInstance().Show(dialog.contextStr_, null);
                    }
                    break;
                case EDialogType.EDT_ADDENV:
                    {
                        m_battleSecenMgr.AddEnvironment(dialog.contextStr_);

                        FiniseDialog();
                    }
                    break;
                default:
                    {
                        EldaRaCore.LogError("Debug  : unknown dialog type");
                    }
                    break;
            }
        }
        else if (type == 1)
        {
            List<HeroSpeakData> datalist = TGLocalDataManager.GetLocalDataMap<HeroSpeakMap>().GetHeroSpeakData(dialog.contextStr_);
            if (datalist != null && datalist.Count > 0)
            {
                m_battleUIMgr.SetHeroSpeak(positiveID, datalist[0].Contents, datalist[0].Time, null);
                m_battleUIMgr.ShowHeroSpeak(positiveID);
            }
        }
    }
    /// <summary>
    /// Shows a text dialog. When the dialog table is loaded, unknown keys are refused except "~",
    /// which the newbie field queues.
    /// </summary>
    private void PlayText(string contextStr)
    {
        DialogMap map = TGLocalDataManager.GetLocalDataMap<DialogMap>();
        if (map != null && !map.m_dialogs.ContainsKey(contextStr) && contextStr!="~")
        {
            EldaRaCore.LogError("Debug  : PlayText dialog contextStr_" + contextStr);
            return;
        }
        m_battleUIMgr.EnableBattlePanel(false);
        string tempDialog = contextStr;
        m_dialogMgr.SetDialog(tempDialog);
    }
    FieldOperaMgr m_oprea = null;

    /// <summary>
    /// Plays a cutscene from the opera table. Its length sets the end deadline; a length of zero or
    /// less leaves the deadline at or below zero, so UpdateSys never ends it and only SkipOpClick
    /// or another OpEnd call does. Outside the newbie field the skip button appears only when the
    /// field already has stars. Camera, main panel, hero sliders and warning dialogs are off while
    /// it plays.
    /// </summary>
    private void PlayOp(string contextStr)
    {
        TGOperaInfoMap opreaInfoMap = TGLocalDataManager.GetLocalDataMap<TGOperaInfoMap>();
        if (!opreaInfoMap.m_prefabOperaInfo.ContainsKey(contextStr))
        {
            EldaRaCore.LogError("Debug  : PlayOp dialog contextStr_" + contextStr);
            return;
        }
        float animationLength = opreaInfoMap.m_prefabOperaInfo[contextStr].m_animationLength;
        m_operaFinishTime = animationLength;

        if (animationLength > 0)
        {
            m_operaFinishTime = m_stateTime + opreaInfoMap.m_prefabOperaInfo[contextStr].m_animationLength;
        }

        m_oprea = new FieldOperaMgr("OperaPrefab/" + contextStr, UncleConfig.LoadOperaPath + contextStr, opreaInfoMap.m_prefabOperaInfo[contextStr]);
        m_battleUIMgr.SetMainPanelActive(false);
        //新手引导关卡不显示跳过剧情按钮
        if (m_fieldSysPara != null && m_fieldSysPara.m_sceneType != ESceneType.ESCENE_NEWBIE)
        {
            byte star = 0;
            byte eliteStar = 0;
            EldaRaCore.GetUserFieldInfo(m_fieldSysPara.m_fieldID, ref star, ref eliteStar);
            m_battleUIMgr.ShowSkipOp(star > 0, "点击跳过动画");
        }
        m_battleUIMgr.SetHeroSliderPoolActive(false);
        m_cameraMgr.EnableCamera(false);
        FieldWarnningDialogMgr.GetInstance().Enable(false);
    }

    /// <summary>
    /// Ends the opera. Mode 0 only destroys an active opera. Modes 1 and 2 also bring back the
    /// camera, main panel and hero sliders and hide the skip button outside the newbie field; mode
    /// 2 then restores fight speed, answers the dialog and re-enables warning dialogs. Every mode
    /// clears the dialog and opera deadlines.
    /// </summary>
    private void OpEnd(byte real)
    {
        if (real == 1 || real == 2)
        {
            if (m_oprea != null && m_oprea.GetActive())
            {
                m_oprea.Destroy();
                if (m_cameraMgr != null)
                {
                    m_cameraMgr.EnableCamera(true);
                }
                if (m_battleUIMgr != null)
                {
                    m_battleUIMgr.SetMainPanelActive(true);
                    if (m_fieldSysPara.m_sceneType != ESceneType.ESCENE_NEWBIE)
                    {
                        m_battleUIMgr.ShowSkipOp(false, string.Empty);
                    }
                    m_battleUIMgr.SetHeroSliderPoolActive(true);
                }
            }
            m_oprea = null;
            if (real == 2)
            {
                SetFightSpeed(false, false);
                FiniseDialog();
                FieldWarnningDialogMgr.GetInstance().Enable(true);
            }
        }
        else
        {
            if (m_oprea != null && m_oprea.GetActive())
            {
                m_oprea.Destroy();
                m_oprea = null;
            }
        }
        ClearDialog();
    }
    /// <summary>
    /// Answers the current dialog id to the server and returns all heroes to their spawn points.
    /// </summary>
    void FiniseDialog()
    {
        EldaRaCore.Log("!!!!!!!!!!!dialogResponse " + m_dialogID);
        EldaRaCore.HandleGMCmd("dialogResponse " + m_dialogID + " " + 0);
        m_battleCharactorMgr.AllHerosSetAtSpawnPosition();
    }

    void ClearDialog()
    {
        m_dialogFinishTime = -1;
        m_operaFinishTime = -1;
    }
    /// <summary>
    /// Resets the named child of SceneParent once, then forgets the name.
    /// </summary>
    private void ResetScene()
    {
        if (!string.IsNullOrEmpty(m_resetSceneName))
        {
            GameObject obj = GameObject.Find("SceneParent");
            GameObject resetGo = TGCommonFunc.GetGameObjectByName(obj, m_resetSceneName);
            if (resetGo != null)
            {
                m_battleSecenMgr.ResetSceneGO(resetGo);
            }
            m_resetSceneName = string.Empty;
        }
    }

    void ShowAttackerEndCmd(int heroID, SSkillData skillData)
    {
        m_battleCharactorMgr.ShowAttackerEndCmd(heroID, skillData);
    }

    void HandleTeamSkillInitCmd(SSkillData[] skills)
    {
        skills = null;
        m_counsellorSkillMgr.SetMyCounsellorSkills(skills);
    }

    void HandleUnitDisplayStateCmd(int unitID, int stateID, string bodyMaterial)
    {
        m_battleCharactorMgr.HandleUnitDisplayStateCmd(unitID, stateID, bodyMaterial);
    }

    void ShowExtraDamageCmd(int attacker, SDamageInfo damage)
    {
        m_battleUIMgr.ShowExtraDamageCmd(attacker, damage);
    }

    /// <summary>
    /// Next unit to choose: marks only it as waiting, rebuilds the turn panel and puts the select
    /// box on its row. When the next unit is not in the panel and is not the player's unit, the box
    /// goes to the current unit's row.
    /// </summary>
    void HandlePrepareSkillOKCmd(int cur_unit_id, int next_unit_id)
    {
        m_battleUIMgr.ShowWaiting(m_battleCharactorMgr.GetMyTeamHeroIdList(), false);
        if (m_battleCharactorMgr.GetHeros() != null
            && m_battleCharactorMgr.GetHeros().ContainsKey(next_unit_id))
        {
            m_battleUIMgr.ShowWaiting(next_unit_id, true);
        }
        m_finishSkillSelect = false;
        ResetLeftBox(false, false);
        int nowIndex = m_battleUIMgr.GetNowUnitIndex(next_unit_id);
        bool isPlayerSelect = next_unit_id == m_battleUIMgr.GetCurUnitId();
        if (nowIndex == -1 && !isPlayerSelect)
        {
            nowIndex = m_battleUIMgr.GetNowUnitIndex(cur_unit_id);
        }
        m_battleUIMgr.ShowSelectBox(nowIndex, isPlayerSelect);
    }

    /// <summary>
    /// All actions for the round are in: clears the timer, targets and waiting marks, hides speed
    /// info and select boxes, and sets m_finishSkillSelect.
    /// </summary>
    void HandleRoundActionOKCmd()
    {
        m_battleUIMgr.ShowWaiting(m_battleCharactorMgr.GetMyTeamHeroIdList(), false);
        m_battleUIMgr.SetRemainAttackTime(0);
        ClearTarget();
        m_battleUIMgr.ShowWaitForOpposite(false);
        m_battleUIMgr.HideHeroSpeed();
        m_battleUIMgr.EnableSpeedScrollView(false);
        m_finishSkillSelect = true;
        m_battleUIMgr.HideAllSelectBox();
    }

    List<RuneInst> m_runeInstList = new List<RuneInst>();

    /// <summary>
    /// Collects rune rewards; CheckLevelUp shows them and clears the list.
    /// </summary>
    void ShowRuneDialog(int runeId)
    {
        RuneInst rune = game_client_.rune_bag_.GetRuneInst(runeId);
        m_runeInstList.Add(rune);
    }

    void HandleShowPvpFightRewardScore(int score)
    {

    }

    List<PlayerReward> m_serialRewards;
    List<PlayerReward> m_shutRewards;
    /// <summary>
    /// The stored streak and shutdown rewards are shown by FinishBattleEndShow.
    /// </summary>
    void HandlePvpSerialResultCmd(List<PlayerReward> serial_rewards, List<PlayerReward> shut_rewards)
    {
        Debug.Log("receive HandlePvpSerialResultCmd");
        m_serialRewards = serial_rewards;
        m_shutRewards = shut_rewards;
    }

    void handleFinishSelectSkill()
    {
        m_battleUIMgr.ShowWaitForOpposite(true);
        m_battleUIMgr.ShowSkillIcons(false);
    }

    void HandleSkipLoginCmd()
    {
        m_battleUIMgr.ShowSkipOp(true, "点击跳过剧情");
    }

    /// <summary>
    /// Shows the rank reward dialog when money was paid and builds the result: RankChangeNo is old
    /// rank minus new, so moving from 10 to 7 gives 3. The result panel is checked here only when
    /// no end delay is pending; an arena loss checks it again in ShowLose.
    /// </summary>
    public void handleChallegeHistoryRankCmd(int old_grade, int new_grade, int old_sort, int new_sort, int old_sort_max, int reward_money)
    {
        if (reward_money > 0)
        {
            RankNoUpDialog.GetInstance().Show(reward_money, new_sort, old_sort_max);
        }
        m_rankResult = new RankResultInfo();
        m_rankResult.RankPoint = new_grade;
        m_rankResult.ChangePoint = new_grade - old_grade;
        m_rankResult.RankNo = new_sort;
        m_rankResult.RankChangeNo = old_sort - new_sort;
        if (m_endBattleTime < 0)
        {
            CheckRankResult();
        }
    }

    /// <summary>
    /// Part id of the last hit body part, or -1 for a whole-body hit or no hit; reset by
    /// OnMouseDown.
    /// </summary>
    int m_partID = -1;
    /// <summary>
    /// Ray-casts from the battle camera unless the pointer is over UI. The hit object matches a
    /// hero by its root object, or by one of its parts, in which case the part id is stored. The
    /// search stops at the first match.
    /// </summary>
    BattleHero GetClickHero()
    {
        BattleHero battleHero = null;
        if (UICamera.hoveredObject == null && m_cameraMgr != null)
        {
            GameObject hit = TGCommonFunc.CameraRayCollideWithObject(m_cameraMgr.GetCamera());
            if (hit != null && m_battleCharactorMgr != null)
            {
                Dictionary<int, BattleHero> dic = m_battleCharactorMgr.GetHeros();
                if (dic == null)
                {
                    dic = new Dictionary<int, BattleHero>();
                }
                foreach (KeyValuePair<int, BattleHero> kvp in dic)
                {
                    BattleHero hero = kvp.Value;
                    if (hero != null)
                    {
                        if (hero.GetGameObject() == hit)
                        {
                            battleHero = hero;
                            break;
                        }

                        Dictionary<int, GameObject> dicPart = hero.GetParts();
                        if (dicPart != null)
                        {
                            foreach (var parts in dicPart)
                            {
                                if (hit == parts.Value)
                                {
                                    battleHero = hero;
                                    m_partID = parts.Key;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            EldaRaCore.LogError("Debug : hero parts ==null ");
                        }

                        if (m_partID != -1)
                        {
                            break;
                        }
                    }
                }
            }
        }
        return battleHero;
    }

    /// <summary>
    /// Only a castable skill is taken. The unit must have an entry in m_cardSkills, and when the id
    /// appears more than once the last match is used. Choosing it updates the UI and the target
    /// list.
    /// </summary>
    void SetSelectSkill(int skillID)
    {
        if (game_client_.canCastSkill(m_waitingForAttackHero, skillID) == 0)
        {
            SSkillData[] skills = m_cardSkills[m_waitingForAttackHero];
            SSkillData oldSkill = null;
            for (int i = 0; i < skills.Length; i++)
            {
                if (skills[i].skill_id_ == skillID)
                {
                    oldSkill = skills[i];
                }
            }
            if (oldSkill != null)
            {
                m_curSkill = oldSkill;
                m_battleUIMgr.SkillSelected(oldSkill);
                ResetSkillTarget(m_waitingForAttackHero, skillID);
            }
        }
    }

    /// <summary>
    /// Rebuilds the turn-order panel from the client's round list. The first unit with panel data
    /// becomes the moving unit; the rest are listed only while the panel is expanded. Units skipped
    /// as dead have no data. Example: A skipped as dead, then B, then C gives B as moving and C in
    /// the list.
    /// </summary>
    void ResetLeftBox(bool showOpen, bool setwidth = true)
    {
        m_battleUIMgr.ShowLeftPanel(m_showLeftPanel);
        m_battleUIMgr.OpenLeft(m_openLeftPanel, !m_finishSkillSelect);
        List<LeftBoxUIData> dataList = new List<LeftBoxUIData>();
        LeftBoxUIData moveUnitData = null;
        List<GameClientUnit> unitList = game_client_.round_units_;
        if (unitList.Count > 0)
        {
            for (int i = 0; i < unitList.Count; i++)
            {
                LeftBoxUIData data = GetLeftBoxData(unitList[i]);
                if (moveUnitData == null)
                {
                    moveUnitData = data;
                }
                else if (data != null && m_openLeftPanel)
                {
                    dataList.Add(data);
                }
            }
        }
        m_battleUIMgr.SetLeftBoxData(dataList, moveUnitData, showOpen, setwidth);
    }
    /// <summary>
    /// With the panel collapsed it is simply rebuilt. Otherwise the unit's new index in the round
    /// list (-1 when it died or is absent) is compared with its index on screen; a change animates
    /// the box and rebuilds when done.
    /// </summary>
    void MoveSpeedUnit(int mov_unit, byte mov_up)
    {
        if (!m_openLeftPanel)
        {
            ResetLeftBox(false, true);
            return;
        }
        List<GameClientUnit> unitList = game_client_.round_units_;
        LeftBoxUIData moveUnitData = null;
        int moveIndex = -1;
        for (int i = 0; i < unitList.Count; i++)
        {
            if (unitList[i].unit_id_ == mov_unit && mov_up != (byte)EPvpMoveType.EPMT_DEAD)
            {
                moveIndex = i;
                moveUnitData = GetLeftBoxData(unitList[i]);
                break;
            }
        }
        int nowIndex = -1;
        nowIndex = m_battleUIMgr.GetNowUnitIndex(mov_unit);
        if (nowIndex != moveIndex)
        {
            m_battleUIMgr.MoveSpeedBox(nowIndex, moveIndex, moveUnitData, () =>
            {
                ResetLeftBox(false, true);
            }
            );
        }
        else
        {
            ResetLeftBox(false, true);
        }
    }

    /// <summary>
    /// Returns null for units skipped as dead. Other units get their head art (greyed when
    /// dead_flag_ is set), team side and a state icon for the three skip types that have one.
    /// </summary>
    LeftBoxUIData GetLeftBoxData(GameClientUnit clientUnit)
    {
        LeftBoxUIData data = null;
        int type = game_client_.isSkipUnitRound(clientUnit.unit_id_);
        if (type != (int)EPvpSkipType.EPST_DEAD)
        {
            data = new LeftBoxUIData();
            data.Id = clientUnit.unit_id_;
            data.HeadAtlas = PubMethod.GetAtlasByAtlasName(clientUnit.card_data_.atlasName_, !(clientUnit.dead_flag_ == 0), false);
            data.MyTeam = clientUnit.corps_id_ == EldaRaCore.GetIntance().GetDataMgr().m_localTeamID;
            data.HeadIcon = clientUnit.card_data_.cardIcon_;
            data.StateIcon = string.Empty;
            if (type == (int)EPvpSkipType.EPST_DYSMNORRHEA)
            {
                data.StateIcon = "character_1";
            }
            else if (type == (int)EPvpSkipType.EPST_DEMENTED)
            {
                data.StateIcon = "character_2";
            }
            else if (type == (int)EPvpSkipType.EPST_SLUGGISH_MOVE)
            {
                data.StateIcon = "character_0";
            }
        }
        return data;
    }

    #region ServerMsgDispatch
    /// <summary>
    /// Each *Msg method unpacks m_paraList by position with direct casts; a value of a different
    /// boxed type throws InvalidCastException, so the order and types must match what the sender
    /// puts in the list.
    /// </summary>
    void HandleEnterFieldCmdMsg(FromServerData serverData)
    {
        HandleEnterFieldCmd((int)serverData.m_paraList[0], (string)serverData.m_paraList[1]);
    }

    void HandleCameraCmdMsg(FromServerData serverData)
    {
        HandleCameraCmd((byte)serverData.m_paraList[0]);
    }

    void HandleRoundBeginCmdMsg(FromServerData serverData)
    {
        HandleRoundBeginCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);
    }

    void ShowAttackCmdMsg(FromServerData serverData)
    {
        ShowAttackCmd((int)serverData.m_paraList[0], (SSkillData)serverData.m_paraList[1],
            (List<DamageShowData>)serverData.m_paraList[2], (List<SStateOperation>)serverData.m_paraList[3]);
    }

    void ShowSkipAttackMsg(FromServerData serverData)
    {
        ShowSkipAttack((int)serverData.m_paraList[0], (SSkillData)serverData.m_paraList[1]);
    }

    void RemoveClientUnitCmdMsg(FromServerData serverData)
    {
        RemoveClientUnitCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]);
    }

    void HandleUnitPropChangeCmdMsg(FromServerData serverData)
    {
        HandleUnitPropChangeCmd((int)serverData.m_paraList[0], (string)serverData.m_paraList[1], (double)serverData.m_paraList[2]);
    }

    void HandleUnitDeadCmdMsg(FromServerData serverData)
    {
        HandleUnitDeadCmd((int)serverData.m_paraList[0]);
    }

    void HandleUnitReviveCmdMsg(FromServerData serverData)
    {
        HandleUnitReviveCmd((int)serverData.m_paraList[0]);
    }

    void HandleAutoFightCmdMsg(FromServerData serverData)
    {
        HandleAutoFightCmd((bool)serverData.m_paraList[0]);
    }

    void ShowAttackEndCmdMsg(FromServerData serverData)
    {
        ShowAttackEndCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2],
            (int)serverData.m_paraList[3], (SSkillData)serverData.m_paraList[4]);
    }

    void HandleAddStateCmdMsg(FromServerData serverData)
    {
        HandleAddStateCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (SkillState)serverData.m_paraList[2]);
    }

    void HandleRemoveStateCmdMsg(FromServerData serverData)
    {
        HandleRemoveStateCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2]);
    }

    void HandleFightPointCmdMsg(FromServerData serverData)
    {
        HandleFightPointCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2], (int)serverData.m_paraList[3]);
    }

    void HandleFieldOKCmdMsg(FromServerData serverData)
    {
        HandleFieldOKCmd();
    }

    void HandleFieldResultsCmdMsg(FromServerData serverData)
    {
        HandleFieldResultsCmd((byte)serverData.m_paraList[0], (FieldReward)serverData.m_paraList[1], (float)serverData.m_paraList[2]);
    }

    void HandleUnitSkillInitCmdMsg(FromServerData serverData)
    {
        HandleUnitSkillInitCmd((int)serverData.m_paraList[0], (SSkillData[])serverData.m_paraList[1]);
    }

    void HandleUnitSkillBeginCmdMsg(FromServerData serverData)
    {
        HandleUnitSkillBeginCmd((int)serverData.m_paraList[0], (float)serverData.m_paraList[1]);
    }

    void HandleUnitBeginCmdMsg(FromServerData serverData)
    {
        HandleUnitBeginCmd((int)serverData.m_paraList[0]);
    }

    void HandleDialogMsg(FromServerData serverData)
    {
        HandleDialog((SDialogData)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2], (byte)serverData.m_paraList[3]);
    }

    void HandleTeamSkillInitCmdMsg(FromServerData serverData)
    {
        HandleTeamSkillInitCmd((SSkillData[])serverData.m_paraList[0]);
    }

    void HandleCoolDownCmdMsg(FromServerData serverData)
    {
        HandleCoolDownCmd((int)serverData.m_paraList[0], (SSkillData)serverData.m_paraList[1], (int)serverData.m_paraList[2]);
    }

    void HandleCastOKCmdMsg(FromServerData serverData)
    {
        HandleCastOKCmd((int)serverData.m_paraList[0], (SSkillData)serverData.m_paraList[1]);
    }

    void HandleCastTeamSkillCmdMsg(FromServerData serverData)
    {
        HandleCastTeamSkillCmd((SSkillData)serverData.m_paraList[0], (int)serverData.m_paraList[1]);
    }

    void HandleTeamSkillEndCmdMsg(FromServerData serverData)
    {
        HandleTeamSkillEndCmd((SSkillData)serverData.m_paraList[0]);
    }

    void ShowStateDamageCmdMsg(FromServerData serverData)
    {
        ShowStateDamageCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (string)serverData.m_paraList[2]);
    }

    void HandleFieldCloseCmdMsg(FromServerData serverData)
    {
        HandleFieldCloseCmd();
    }

    void ShowAttackBackCmdMsg(FromServerData serverData)
    {
        ShowAttackBackCmd((int)serverData.m_paraList[0], (SSkillData)serverData.m_paraList[1]);
    }

    void ShowAttackerEndCmdMsg(FromServerData serverData)
    {
        ShowAttackerEndCmd((int)serverData.m_paraList[0], (SSkillData)serverData.m_paraList[1]);
    }

    void AddClientUnitCmdMsg(FromServerData serverData)
    {
        // The force value is unboxed as int first and then converted, because unboxing needs the
        // exact stored type.
        AddClientUnitCmd((int)serverData.m_paraList[0], (SCardData)serverData.m_paraList[1], (byte)serverData.m_paraList[2],
            (byte)serverData.m_paraList[3], (EForceType)(int)serverData.m_paraList[4], (byte)serverData.m_paraList[5], (byte)serverData.m_paraList[6]);
    }

    void HandleUnitDisplayStateCmdMsg(FromServerData serverData)
    {
        HandleUnitDisplayStateCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (string)serverData.m_paraList[2]);
    }

    void ShowExtraDamageCmdMsg(FromServerData serverData)
    {
        ShowExtraDamageCmd((int)serverData.m_paraList[0], (SDamageInfo)serverData.m_paraList[1]);
    }

    void HandleUnitAttackEndCmdMsg(FromServerData serverData)
    {
        HandleUnitAttackEndCmd((int)serverData.m_paraList[0]);
    }

    void HandleBackgroundCmdMsg(FromServerData serverData)
    {
        HandleBackgroundCmd((int)serverData.m_paraList[0]);
    }

    void setUnitPropCmdMsg(FromServerData serverData)
    {
        setUnitPropCmd((int)serverData.m_paraList[0], (string)serverData.m_paraList[1], (double)serverData.m_paraList[2]);
    }

    void HandleEndPVPTimerCmdMsg(FromServerData serverData)
    {
        HandleEndPVPTimerCmd();
    }

    void handleFightCooldownMsg(FromServerData serverData)
    {
        handleFightCooldown((byte)serverData.m_paraList[0]);
    }

    void HandleStrikeGuideMsg(FromServerData serverData)
    {
        HandleStrikeGuide((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2]);
    }

    void HandleStateRoundChangeCmdMsg(FromServerData serverData)
    {
        HandleStateRoundChangeCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2], (int)serverData.m_paraList[3]);
    }

    void HandlePrepareSkillOKCmdMsg(FromServerData serverData)
    {
        HandlePrepareSkillOKCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);
    }

    void HandleRoundActionOKCmdMsg(FromServerData serverData)
    {
        HandleRoundActionOKCmd();
    }

    void ShowRuneDialogMsg(FromServerData serverData)
    {
        // The rune ids arrive as one List<int>; each is added to the rune reward list.
        foreach (int runeId in (List<int>)serverData.m_paraList[0])
        {
            ShowRuneDialog(runeId);
        }
    }

    void HandleShowPvpFightRewardScoreMsg(FromServerData serverData)
    {
        HandleShowPvpFightRewardScore((int)serverData.m_paraList[0]);
    }

    void handleChallegeHistoryRankCmdMsg(FromServerData serverData)
    {
        handleChallegeHistoryRankCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2],
            (int)serverData.m_paraList[3], (int)serverData.m_paraList[4], (int)serverData.m_paraList[5]);
    }

    void HandleSkipLoginCmdMsg(FromServerData serverData)
    {
        HandleSkipLoginCmd();
    }

    void HandlePvpSerialResultCmdMsg(FromServerData serverData)
    {
        HandlePvpSerialResultCmd((List<PlayerReward>)serverData.m_paraList[0], (List<PlayerReward>)serverData.m_paraList[1]);
    }

    void handleFinishSelectSkillMsg(FromServerData serverData)
    {
        handleFinishSelectSkill();
    }

    void ResetLeftBoxMsg(FromServerData serverData)
    {
        ResetLeftBox(false, true);
    }

    void MoveSpeedUnitMsg(FromServerData serverData)
    {
        MoveSpeedUnit((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]);
    }
    #endregion ServerMsgDispatch
}
