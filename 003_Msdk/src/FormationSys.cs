/*
 * Runs the PVE formation screen: entering it sets tips, a countdown, the skip-hero state and guide
 * hooks, and starting a battle checks the lineup and then moves on according to the entry type.
 * Each UI setting goes to the live FormationSysUI when it exists; otherwise it is written into a
 * static field on FormationSysUI. EnterSys stores the FormationSysPara that StartBattleImpl,
 * Forward, forward and HandleCreateFieldCmd all read, so these need EnterSys to have run first. A
 * "HandleCreateFieldCmd" server message builds a FieldSysPara and sends a ChangeSys event. Guide
 * steps go from OnSpecialGuide to ResetFinish through the pending m_guideStep, and every click
 * override advances the guide.
 */
using static GameClient;
using GameStruct;
using ProtoTable;
using ResInganc;
using ScrollUIEntitiesDetail;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Formation subsystem registered under ESubSys.FORMATION, with shared behaviour in
/// FormationSysBase.
/// </summary>
public class FormationSys : FormationSysBase
{
    public static readonly Color m_selectedColor = new Color(255f, 252f, 199f);
    public static readonly Color m_unSelectedColor = new Color(178f, 150f, 105f);

    /// <summary>
    /// Set only in EnterSys, and only when the parameter is a FormationSysPara; later methods use
    /// it without a null check.
    /// </summary>
    private FormationSysPara m_para;
    /// <summary>
    /// The target special id and pending step saved by OnSpecialGuide; ResetFinish reads the step
    /// and then clears it.
    /// </summary>
    private int m_moveToSpecialId;
    private GuideStep m_guideStep;
    /// <summary>
    /// MysteryValley limits filled by GetLimitData in EnterSys and checked in StartBattleImpl. They
    /// are reset only when a scene id was requested, so otherwise they keep values from an earlier
    /// entry.
    /// </summary>
    private int m_forceType;
    private int m_limitNum;
    private string m_content;

    public FormationSys()
        : base(ESubSys.FORMATION)
    {
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // A new dictionary is assigned after the base call, so after this the field holds just
        // these two handlers, whatever the base stored there.
        this.m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleCreateFieldCmd",(FromServerData serverData)=>
                {
                    // These are unboxing casts, so the server must box a field data id as int and
                    // a team id as byte, or the cast throws.
                    HandleCreateFieldCmd((int)serverData.m_paraList[0],(byte)serverData.m_paraList[1]);
                }
            },
            {"handleDungeonRuneUseShow",RuneUseShow},
        };
    }

    protected override void RegisterInfo(ChangeSysPara changeSysPara)
    {
        // Any other parameter type is ignored, which leaves the previous UI type, formation and
        // entry type in place.
        if (changeSysPara != null && changeSysPara is FormationSysPara)
        {
            FormationSysPara formationPara = changeSysPara as FormationSysPara;
            // The UI type is always PVE here, and the formation id is cast straight to EArmyForm.
            this.m_uiType = EFormationUiType.PVE;
            this.m_armyForm = (EArmyForm)formationPara.m_formationID;
            this.m_enterType = formationPara.m_enterType;
        }
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        if (changeSysPara != null && changeSysPara is FormationSysPara)
        {
            this.m_para = changeSysPara as FormationSysPara;

            // Tips and the barbarian button are reset first, so the branches below only need to
            // overwrite them. Expedition at level 1 or below, and every other entry type, keep the
            // empty tip.
            if (m_formationSysUI != null)
            {
                this.m_formationSysUI.ShowTips(string.Empty);
                //野蛮人的按钮只有在挑战页面才会显示
                this.m_formationSysUI.BarbarianBtnType(false);
            }
            else
            {
                FormationSysUI.m_tipsStr = string.Empty;
            }

            if (this.m_para.m_enterType == FieldEnterType.MysteryValley)
            {
                // A zero request scene id skips the limit lookup, so the tip stays empty.
                if (MysteryValleySys.RequestSceneID != 0)
                {
                    this.m_forceType = 0;
                    this.m_limitNum = 0;
                    this.m_content = string.Empty;
                    this.GetLimitData(MysteryValleySys.RequestSceneID, MysteryValleySys.RequestNodeID, ref m_forceType, ref m_limitNum, ref m_content);

                    if (m_formationSysUI != null)
                    {
                        this.m_formationSysUI.ShowTips(m_content);
                    }
                    else
                    {
                        FormationSysUI.m_tipsStr = m_content;
                    }

                }
            }
            else if (this.m_para.m_enterType == FieldEnterType.Mine_Defend)
            {
                // The tip appears only when the required level is above 1; for example, a global
                // value of 5 gives a tip naming level 5.
                int minLevel = (int)GameClient.game_client_.getGlobalVar("GV_MineCardMinLevel");
                if (minLevel > 1)
                {
                    if (m_formationSysUI != null)
                    {
                        this.m_formationSysUI.ShowTips("[85d8ff]武将等级达到[-]" + minLevel + "级[85d8ff]可挖矿[-]");
                    }
                    else
                    {
                        FormationSysUI.m_tipsStr = "[85d8ff]武将等级达到[-]" + minLevel + "级[85d8ff]可挖矿[-]";
                    }
                }
                else
                {
                    if (m_formationSysUI != null)
                    {
                        this.m_formationSysUI.ShowTips(string.Empty);
                    }
                    else
                    {
                        FormationSysUI.m_tipsStr = string.Empty;
                    }
                }
            }
            else if (m_para.m_enterType == FieldEnterType.Expedition)
            {
                // Unlike the mine branch this one has no else, so it relies on the tip having been
                // cleared above.
                int Level = (int)GameClient.game_client_.getGlobalVar("GV_ExpeditionFightLevel");
                if (Level > 1)
                {
                    if (m_formationSysUI != null)
                    {
                        this.m_formationSysUI.ShowTips("[85d8ff]武将等级达到[-]" + Level + "级[85d8ff]可参加过关斩将[-]");
                    }
                    else
                    {
                        FormationSysUI.m_tipsStr = "[85d8ff]武将等级达到[-]" + Level + "级[85d8ff]可参加过关斩将[-]";
                    }
                }

            }
            else if (m_para.m_enterType == FieldEnterType.BarbarianbreakoutTeam)
            {
                //野蛮人的按钮只有在挑战页面才会显示
                if (m_formationSysUI != null)
                {
                    // Only this entry type shows the barbarian button, and that happens only when
                    // the UI already exists.
                    this.m_formationSysUI.BarbarianBtnType(true);
                }
            }

            if (m_formationSysUI != null)
            {
                // Shows the skip-hero option saved in the data manager.
                this.m_formationSysUI.SetHeroSkipCheckState(EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp());
            }
            else
            {
                FormationSysUI.tisCheck = EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp();
            }
            
            // Guide steps for this subsystem come back through OnSpecialGuide.
            GuideSys.GetInstance().CheckGuide(this.m_subSysType, this.OnSpecialGuide, false);

            // A positive waiting time starts a countdown whose end calls TimeFinish and leaves the
            // screen.
            if (this.m_para.m_waitingTime > 0)
            {
                if (m_formationSysUI != null)
                {
                    this.m_formationSysUI.ShowRemainTime(this.m_para.m_waitingTime, this.TimeFinish);
                }
                else
                {
                    FormationSysUI.m_remainTime = this.m_para.m_waitingTime;
                    FormationSysUI.m_finishCall = this.TimeFinish;
                }

            }

            if (!string.IsNullOrEmpty(this.m_para.m_warningStr))
            {
                FormationWarningDialog.GetInstance().Show(this.m_para.m_warningStr);
            }

            // Called on every entry; the dialog manager decides whether the boss intro still needs
            // showing.
            BossIntroduceDialogMgr.GetInstance().ShowOnce();

            if (m_formationSysUI != null)
            {
                // When ForceSkipOp is true for the entry type, the skip button is disabled.
                this.m_formationSysUI.EnableSkipHeroOpBtn(!EldaRaCore.GetIntance().GetDataMgr().ForceSkipOp(this.m_para.m_enterType));
            }
            else
            {
                FormationSysUI.m_enable = !EldaRaCore.GetIntance().GetDataMgr().ForceSkipOp(this.m_para.m_enterType);
            }
            
        }
    }

    /// <summary>
    /// Countdown callback: returns to the previous subsystem the same way the back button does.
    /// </summary>
    private void TimeFinish()
    {
        PubMethod.NormalBackToLastSysCall();
    }

    private void RuneUseShow(FromServerData severData)
    {
        // The local player's database id is compared with the attacker id sent by the server.
        long roudId = ClientImport.getPlayerDBId(game_client_.local_client_id_);
        long cardId = (long)severData.m_paraList[0];
        long atkerId = (long)severData.m_paraList[1];
        int damage = (int)severData.m_paraList[2];

        // Acts only when the third parameter equals 30162 and the local player is the attacker; it
        // shows a flash message and leaves the formation screen.
        if (damage == 30162 && roudId == atkerId)
        {
            string cardName = TeamMatchPveSys.GetRuneShowWarningStr(cardId, atkerId, damage);
            PublicDialogSys.GetInstance().ShowFlashDialog(cardName);
            PubMethod.NormalBackToLastSysCall();
        }
    }
    private void OnSpecialGuide(GuideStep step)
    {
        // A step with SpecialId of zero or less is reported to GuideSys as a wrong guide.
        bool allFinished = true;
        if (step.SpecialId > 0)
        {
            int specialId = step.SpecialId;


            this.m_moveToSpecialId = specialId;
            this.m_guideStep = step;
            // The button is selected and scrolled toward the special id; ResetFinish receives the
            // resulting index.
            this.SelectBtn(this.m_curBtnName, false, this.m_moveToSpecialId, this.ResetFinish);
            allFinished = false;
        }

        if (allFinished)
        {
            GuideSys.GetInstance().WrongGuide();
        }
    }

    public override void ExitSys()
    {
        // Only the base exit runs, so the guide step and MysteryValley limits are left as they
        // are.
        base.ExitSys();
    }

    private void GetLimitData(int sceneID, int nodeID, ref int forceType, ref int limitNum, ref string content)
    {
        // forceType and limitNum stay unchanged when there is no limit data, which is why EnterSys
        // zeroes them before calling.
        content = string.Empty;
        GameClient.SForceLimitData TempData = GameClient.game_client_.getSForceLimitData(sceneID, nodeID);
        if (TempData != null)
        {
            forceType = TempData.force_type_;
            limitNum = TempData.limit_num_;

            if (limitNum > 0)
            {
                // Every "%d" in the description is replaced; for example, a limit of 3 turns "%d"
                // into "3". A limit of 0 leaves content empty, so no tip is shown.
                content = TempData.des_.Replace("%d", limitNum.ToString());
            }
        }
        UnityEngine.Debug.Log("forceType :" + forceType + "limitNum :" + limitNum + "content :" + content);
    }

    private void ResetFinish(int index)
    {
        // Does nothing unless a guide step is pending, which also stops a second callback from
        // acting.
        if (this.m_guideStep != null)
        {
            GuideBtnDataMap indexTable = TGLocalDataManager.GetLocalDataMap<GuideBtnDataMap>();
            string path = string.Empty;
            // The object path comes from the first guide id in GuideBtnDataMap. If the list is
            // empty, the table is missing or the id is absent, the path stays empty.
            if (this.m_guideStep.GuideIdList.Count > 0 && indexTable != null && indexTable.m_guideBtnInfos.ContainsKey(this.m_guideStep.GuideIdList[0]))
            {
                path = indexTable.m_guideBtnInfos[this.m_guideStep.GuideIdList[0]].GuideObjPath;
            }

            // m_formationSysUI is used without a null check, so this callback needs the UI to
            // exist.
            BoxCollider2D collider = this.m_formationSysUI.GetSpecialBoxCollider(index, path);
            if (collider != null)
            {
                GuideSys.GetInstance().ShowGuideDialog(collider, this.m_guideStep.Index);
            }
            else
            {
                GuideSys.GetInstance().WrongGuide();
            }
            // The step is cleared whether or not a collider was found.
            this.m_guideStep = null;

        }
    }

    /// <summary>
    /// This routes by entry type. JJC_Defend sends only the arena change.
    /// </summary>
    private void Forward()
    {
        // Clears the registered UI dot and timing resource paths before any route is taken.
        PubMethod.DeleteResourcePathRegister_UIDotClear();
        PubMethod.DeleteResourcePathRegister_UITimingClear();
        if (this.m_para.m_enterType == FieldEnterType.JJC_Defend)
        {
            // 返回竞技场防守系统
            // send event
            ChangeSysPara changePara = new ChangeSysPara(false, ESubSys.ARENA);
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = changePara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else if(this.m_para.m_enterType==FieldEnterType.BarbarianbreakoutTeam)
        {
            // Barbarian breakout and mine defence also skip forward, so neither fight music nor
            // the command string runs for them.
            ChangeSysPara changePara = new ChangeSysPara( ESubSys.BarbarianBreakout);
            PubMethod.ChangeSysCheckOpen(changePara);
        }
        else if (this.m_para.m_enterType == FieldEnterType.Mine_Defend)
        {
            // 返回矿山跳转到挖矿战斗
            // send event
            MineChangeSysPara changePara = new MineChangeSysPara(ESubSys.MineSys);
            // Tells the mine subsystem that a battle has been confirmed.
            changePara.confirmBattle = true;
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = changePara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else if (this.m_para.m_enterType == FieldEnterType.Normal)
        {
            // 判断经验值是否已满
            if (PreserveSetting.GetInstance().BNeedMaxLvExp)
            {
                SUserPlayer player = game_client_.player_;
                if (player == null)
                {
                    // With no player object the check cannot run, so the fight goes ahead.
                    forward();
                    return;
                }

                SPlayerExpData expTable = EldaRaCore.GetIntance().getPlayerExpData(player.player_level_);
                // Experience counts as full when it reaches the level's next_exp_; for example,
                // 1000 of 1000 shows the prompt.
                if (expTable != null && player.player_exp_ >= expTable.next_exp_)
                {
                    PublicDialogSys.GetInstance().ShowTextDialog("亲爱的玩家您当前经验已满，将无法获得经验，是否继续？", (type, o) =>
                    {
                        // Only the right button continues. Both buttons store the inverse of the
                        // dialog toggle, so ticking it turns the prompt off for later Normal
                        // entries.
                        if (type == DialogEventType.RightBtn)
                            forward();
                        PreserveSetting.GetInstance().BNeedMaxLvExp = !PublicDialogSys.GetInstance().GetTextToggleValue();
                    }, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");
                }
                else
                {
                    forward();
                }
            }
            else
            {
                forward();
            }
        }
        else
        {
            // Every other entry type goes straight to the fight.
            forward();
        }
    }

    /// <summary>
    /// Switches the current music off and the fight music on, then passes the parameter's command
    /// string, if not empty, to EldaRaCore.HandleGMCmd.
    /// </summary>
    private void forward()
    {
        // 播放音效  
        AudioType type = EldaRaCore.GetIntance().GetAudioMgr().CurMusic;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOffEvent(type));
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.GoForFight));
        if (!string.IsNullOrEmpty(this.m_para.m_cmdStr))
        {
            EldaRaCore.HandleGMCmd(this.m_para.m_cmdStr);
        }
    }

    private void HandleCreateFieldCmd(int fieldDataID, byte teamID)
    {
        // An unknown field id only logs an error, and the screen stays as it is.
        GameClient.SFightFieldData fieldData = game_client_.getFieldData(fieldDataID);
        if (fieldData != null)
        {
            FieldSysPara fieldPara = new FieldSysPara(true);
            fieldPara.m_fieldID = fieldDataID;
            fieldPara.m_teamID = teamID;
            // The scene type is cast directly from the field data's field_type_.
            fieldPara.m_sceneType = (ESceneType)fieldData.field_type_;
            // The item target and special exit parameters are copied from the formation parameters
            // so the field subsystem receives them.
            fieldPara.m_getItemId = this.m_para.m_getItemId;
            fieldPara.m_getItemCount = this.m_para.m_getItemCount;
            fieldPara.m_specialExitSysPara = this.m_para.m_specialExitSysPara;
            fieldPara.m_formationId = this.m_armyForm;
            // The data manager keeps its own copy of the field id and local team id alongside the
            // event parameters.
            EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
            EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = teamID;
            // send event
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = fieldPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else
        {
            EldaRaCore.LogError("EldaRaCore.game_client_.getFieldData() is null");
        }
    }

    public override void StartBattleImpl()
    {
        base.StartBattleImpl();

        // Equipping happens before the count, so the slot count reflects the formation after
        // equipping.
        this.m_formationLogic.EquipCardToCardFormation(true);

        int CardFormationSlot = GameClient.game_client_.card_formation_.sid_cards_.Count;

        // An empty formation only shows a flash message; nothing moves forward.
        if (0 == CardFormationSlot)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择上阵武将！");
        }
        else if ((this.m_para.m_enterType != FieldEnterType.MysteryValley) && (CardFormationSlot < this.m_formationLogic.GetSelectLimit() && this.m_formationLogic.HasCanPickHero()))
        {
            // Applies to entry types other than MysteryValley when fewer heroes are placed than
            // the limit and a pickable hero remains; for example, 3 of 5 with heroes available
            // asks for confirmation. Here the left button continues, unlike the right button in
            // the full-experience prompt.
            PublicDialogSys.GetInstance().ShowTextDialog("主公，上阵人数未满，是否继续？", (type, o) =>
            {
                if (type == DialogEventType.LeftBtn)
                {

                    this.Forward();
                }
                else
                {
                    PublicDialogSys.GetInstance().HideTextDialog();
                }
            }, TextDialogType.TwoBtn, 100, true, false, false, false, "确定");
        }
        else if (this.m_para.m_enterType == FieldEnterType.MysteryValley)
        {
            // MysteryValley skips the not-full prompt and instead counts placed heroes whose force
            // type matches m_forceType.
            bool bSplite = true;
            string content = this.m_content;
            int haveForce = 0;
            foreach (int guidKey in GameClient.game_client_.card_formation_.sid_cards_.Keys)
            {
                CardSlot cardSlot = GameClient.game_client_.card_formation_.sid_cards_[guidKey];
                if (cardSlot.game_card_.card_data_.force_type_ == this.m_forceType)
                {
                    haveForce++;
                }
            }
            // The battle goes ahead when the count reaches m_limitNum; for example, a limit of 2
            // with one match shows the insufficient-condition message with the tip text. A limit
            // of 0 always passes.
            bSplite = bSplite && !(haveForce < this.m_limitNum);
            if (bSplite)
            {
                this.Forward();
            }
            else
            {
                string NoEnough = string.Format("条件不足,{0}", content);
                PublicDialogSys.GetInstance().ShowFlashDialog(NoEnough);
            }
        }
        else
        {
            this.Forward();
        }

        // Runs on every path, including the ones that stop at a message or dialog.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public override void BackToLastSysImpl()
    {
        // The base handler runs first, then the normal return to the previous subsystem.
        base.BackToLastSysImpl();
        PubMethod.NormalBackToLastSysCall();
    }

    public override void SelectCardTypeImpl(string name)
    {
        // This and the click overrides below each run the base handler and then advance the guide
        // by one step.
        base.SelectCardTypeImpl(name);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public override void ClickHeroImpl(int cardId)
    {
        base.ClickHeroImpl(cardId);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public override void ClickSlotImpl(byte slotId)
    {
        base.ClickSlotImpl(slotId);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public override void ClickOutImpl(byte slotId)
    {
        base.ClickOutImpl(slotId);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public override void ClickCancelImpl()
    {
        base.ClickCancelImpl();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public override void OnSkipOpClickImpl()
    {
        base.OnSkipOpClickImpl();
        GuideSys.GetInstance().ExcuteNextGuide();
    }
}
