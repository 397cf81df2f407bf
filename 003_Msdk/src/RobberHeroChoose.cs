/*
 * Drives the formation screen shown before a family robber fight, reusing the PVP formation base.
 * EnterSys marks the scene type, sends the scene request, records the entry time and fills the
 * enemy panel from the robber's field armies. A one-second timer counts 20 seconds down from entry
 * and returns to the lobby with a timeout command at zero. Starting battle sends the start-fight
 * command, asking for confirmation when the lineup is not full. The server's create-field reply
 * then switches to the field system with the field and team ids.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class RobberHeroChoose : FormationSysBase
{
    private int m_timerId;
    private long m_timeMark;
    /// <summary>
    /// Dialog callback shared by all instances and created on first use, so its behaviour is fixed
    /// by the first StartBattleImpl call.
    /// </summary>
    private static Action<DialogEventType, object> aod;


    public RobberHeroChoose() : base(ESubSys.RobberHeroChooseSys)
    {

    }


    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
            {
                {
                    "HandleCreateFieldCmd", (ServerData) =>
                    {
                        // Reply parameters arrive by position: the field data id first, then the
                        // local team id as a byte.
                        HandleCreateFieldCmd((int)ServerData.m_paraList[0], (byte)ServerData.m_paraList[1]);
                    }
                }
            };
    }
    protected override void RegisterInfo(ChangeSysPara changeSysPara)
    {
        RobberPara para = (RobberPara)changeSysPara;
        m_uiType = EFormationUiType.PVP;
        m_armyForm = ArmyShowPosType.UPPER_LINEUP;
        m_enterType = para.m_enterType;
    }
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        EldaRaCore.GetIntance().GetDataMgr().m_currSceneType = ESceneType.FamilyRobberScene;

        FamilyRobberSys.SendMessage(RobberConstPath.Pact_RetFight);

        // Truncated to whole seconds, so the countdown can start up to one second short.
        m_timeMark = (long)Time.unscaledTime;

        RobberPara para = (RobberPara)changeSysPara;

        ChooseInit();
        SetSysDatas(para);
        // The panel is first cleared in ChooseInit and only then filled with this robber's armies.
        SetEnemyHeroPanel(para.robberinfo);
    }

    public override void ExitSys()
    {
        base.ExitSys();
        TimerHelper.KillTimer(m_timerId);
        
        // Sent directly rather than through FamilyRobberSys.SendMessage, so it skips the
        // activity-open check applied there.
        EldaRaCore.HandleGMCmd(RobberConstPath.Pact_Enter);
    }
    void SetSysDatas(RobberPara para)
    {
    }

    void SetEnemyHeroPanel(SFamily_RobberInfo enemyHeroInfo)
    {
        List<FormationHeroInfoData> tmp_datas = new List<FormationHeroInfoData>();

        if (enemyHeroInfo != null)
        {
            SFightFieldData tmp_field = game_client_.getFieldData(enemyHeroInfo.node_id);
            List<SFightFieldArmysData> tmp_list = null;
            if (tmp_field != null)
            {
                // When there is no field data or no army list, the enemy panel stays empty.
                tmp_list = game_client_.getSFightFieldArmysDatas(tmp_field.scene_data_id_, tmp_field.scene_node_id_);
            }
            if (tmp_list != null)
            {
                for (int i = 0; i < tmp_list.Count; i++)
                {
                    FormationHeroInfoData t_heroInfo = new FormationHeroInfoData();
                    SCardData tmp_card_data = game_client_.getCardData(tmp_list[i].army_id_);
                    // Each enemy card's level comes from its AI extra data, keyed by army id.
                    t_heroInfo.m_cardData = PubMethod.GetNormalCardHeadData(tmp_card_data, (int)tmp_list[i].card_star_level_, tmp_list[i].card_official_rank_, (int)game_client_.getAIExData(tmp_list[i].army_id_).level_);
                    t_heroInfo.cardLevel = game_client_.getAIExData(tmp_list[i].army_id_).level_;
                    tmp_datas.Add(t_heroInfo);
                }
            }
        }
        m_pvpHeroChooseSysUI.SetEnemyHeroInfo(tmp_datas);
        m_pvpHeroChooseSysUI.ShowQuesttionPanel(false);
    }
    void ChooseInit()
    {
        SetEnemyHeroPanel(null);
        m_pvpHeroChooseSysUI.Enable( true);
        m_pvpHeroChooseSysUI.setLeftTime(string.Empty);
        m_timerId = TimerHelper.SetRepeatTimer(RepearTimer, 1f);
        m_pvpHeroChooseSysUI.SetNextBtnState(ENextBtnState.Normal);
        m_pvpHeroChooseSysUI.ShowTogetherCoin();
        // Example: m_guid_count 5 and m_player_count 2 display "3/5".
        int surplus = RobberCoutdate.GetInstance().m_guid_count - RobberCoutdate.GetInstance().m_player_count;
        string tmpStr = string.Format("剩余次数：{0}/{1}", surplus, RobberCoutdate.GetInstance().m_guid_count);

        m_pvpHeroChooseSysUI.SetRemainCount(tmpStr);


    }

    void RepearTimer()
    {
        string tmpLeftTime = string.Empty;
        // Example: entered at second 100 and now at 107.6, this gives 20 - 7.6 = 12.4, shown as
        // 12.
        int leftTime = (int)(20 - (Time.unscaledTime - m_timeMark));

        // The timeout path does not kill this timer. The label below is still updated, with the
        // zero or negative value.
        if (leftTime <= 0)
        {
            FamilyRobberSys.SendMessage(RobberConstPath.Pact_OverTime);
            PublicDialogSys.GetInstance().ShowFlashDialog("准备时间过长，强盗已经趁你不备溜掉了……");

            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = new ChangeSysPara(true, ESubSys.LOBBY);
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        }

        if (m_pvpHeroChooseSysUI != null)
        {
            tmpLeftTime = string.Format("强盗将于[ffe957]{0}[-]秒后逃跑！尽快进入战斗吧！", leftTime);

            m_pvpHeroChooseSysUI.setLeftTime(tmpLeftTime);
        }
    }

    void RollBackEvt()
    {
        // Clears the FamilyRobberSys flag that was set to true when this screen was entered.
        FamilyRobberSys.getinstance().m_isOnlyEnter = false;

        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = new ChangeSysPara(true, ESubSys.LOBBY);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    void HandleCreateFieldCmd(int fieldDataID, byte TeamID)
    {
        SFightFieldData tmp_fieldData = game_client_.getFieldData(fieldDataID);

        if (tmp_fieldData != null)
        {
            FieldSysPara para = new FieldSysPara(true);
            para.m_fieldID = fieldDataID;
            para.m_teamID = TeamID;
            // The scene type is taken from the field record's type value.
            para.m_sceneType = (ESceneType)tmp_fieldData.field_type_;
            para.m_getItemId = EInconType.eIconType_Invaild;

            EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
            EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = TeamID;
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = para;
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
        m_formationLogic.EquipCardToCardFormation(true);
        int fightNum = game_client_.card_formation_.sid_cards_.Count;
        // Zero selected heroes blocks the start. A partial lineup asks for confirmation only when
        // more heroes could still be picked; otherwise the fight starts at once.
        if (fightNum == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择上阵武将！");
        }
        else if (fightNum < m_formationLogic.GetSelectLimit() && m_formationLogic.HasCanPickHero())
        {
            if (aod == null)
            {
                aod = (type, o) =>
                {
                    if (type == DialogEventType.LeftBtn)
                    {
                        // After sending the start command, confirming swaps the current music for
                        // the fight track.
                        FamilyRobberSys.SendMessage(RobberConstPath.Pact_StartFight);
                        AudioType  audioType = EldaRaCore.GetIntance().GetAudioMgr().CurMusic;
                        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOffEvent(new []{audioType}));
                        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.GoForFight));
                    }
                    else
                    {
                        PublicDialogSys.GetInstance().HideTextDialog();
                    }
                };
            }

            PublicDialogSys.GetInstance().ShowTextDialog("主公，上阵人数未满，是否继续？", aod, _btnName: "确定");
        }
        else
        {
            FamilyRobberSys.SendMessage(RobberConstPath.Pact_StartFight);
        }
        // Runs for every outcome, including the empty-lineup refusal.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public override void BackToLastSysImpl()
    {
        base.BackToLastSysImpl();
        // Backing out reports a timeout to the server before returning to the lobby.
        FamilyRobberSys.SendMessage(RobberConstPath.Pact_OverTime);
        RollBackEvt();

        
    }
}
