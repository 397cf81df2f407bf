/*
 * Runs the screens of a staged competition mode. It sends requests through ConquerSystem's static
 * senders, and the server replies come back through the string-keyed handlers set up in
 * RegisterHandler, which pick the panel to draw. Stage, join state, round, formation and timer
 * data are read from GameClient.game_client_.conquer_system_ and not stored here. Flags such as
 * m_lock, m_lockConquerJoin, m_lockDiagramUI, m_lockLogUI and m_lockBetUI are set before a request
 * and read when its reply arrives. They decide whether the reply opens a panel or only refreshes
 * one already on screen. Panels are built on first use and destroyed in ExitSys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static GameClient;
using ProtoTable;
using Protocol;
using UnityEngine;

/// <summary>
/// The IConquerSys members are implemented explicitly, so panels reach them only through that
/// interface. The private OnBackBtn_* overloads further down are separate methods used by
/// handleConquerEmbattle.
/// </summary>
public class ConquerSys : SubSysBase, IConquerSys
{
    /// <summary>
    /// Static and set to true once HandleCreateFieldCmd has sent the change-system event into a
    /// battle field. Nothing in this class sets it back to false.
    /// </summary>
    public static bool bConquerField = false;
    /// <summary>
    /// Main tabbed panel. Show creates it again when the field is null or its Unity object has been
    /// destroyed, because a destroyed Unity object compares equal to null.
    /// </summary>
    ConquerSysUI m_ConquerSysUI = null;

    /// <summary>
    /// True from EnterSys until the first handleConquerSyncInfo reply. That reply then shows the
    /// apply page and hides the loading screen that EnterSys opened.
    /// </summary>
    bool m_lock = false;

    /// <summary>
    /// When true, the next successful formation reply opens an embattle panel instead of only
    /// refreshing the visible one. It is set by ShowKnockoutEmbattle,
    /// OnBackBtn_ConquerSelectEmbattle and a successful join, and cleared when a formation reply is
    /// handled.
    /// </summary>
    bool m_lockConquerJoin = false;
    bool m_lockDiagramUI = false;
    bool m_lockLogUI = false;
    bool m_lockBetUI = false;

    /// <summary>
    /// Log index taken from element 0 of the last log reply. Show passes it on to
    /// ConquerSysUI.Show.
    /// </summary>
    int m_logIndex = 0;
    /// <summary>
    /// Round the cached battle log belongs to. Show copies round_ into it each time it asks for a
    /// fresh log.
    /// </summary>
    byte m_logRound = 0;

    ConquerKnockoutEmbattleUI m_ConquerKnockoutEmbattleUI = null;
    ConquerRankingSysUI m_ConquerRankingSysUI = null;
    ConquerSelectEmbattleUI m_ConquerSelectEmbattleUI = null;
    ConquerFinalEightEmbattleUI m_ConquerFinalEightEmbattleUI = null;
    ConquerSysExchangePanelScript m_ConquerSysExchangePanelScript = null;

    /// <summary>
    /// Shop entries cached from conquer_system_.shop_infos_ by handleConquerShopInfo.
    /// handleConquerShopBuy searches it by item sid. ExitSys resets it to null, so the next
    /// exchange visit asks the server again.
    /// </summary>
    public List<ConquerShopInfo> data;

    public ConquerSys() : base(ESubSys.Conquer)
    {
    }

    /// <summary>
    /// Leaves the mode by undoing the system check that EnterSys made, leaving the scene and going
    /// back to the previous system.
    /// </summary>
    void IConquerSys.OnBackBtn()
    {
        EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELST_CoferSys);
        EldaRaCore.LeaveScene();
        PubMethod.NormalBackToLastSysCall();
    }
    /// <summary>
    /// Picks the tab to return to from the stage. In Champion it shows the current embattle tab and
    /// also asks for the formation again. In Knockout or E_Knockout it shows that tab only for
    /// joined players, otherwise the apply page. In any other stage it shows the Apply tab. The
    /// knockout embattle panel is destroyed last, so Show runs while that panel still exists.
    /// </summary>
    void IConquerSys.OnBackBtn_KnockoutEmbattle(bool self)
    {
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Champion)
        {
            ConquerSystem.sendGetFormationMessage();
            Show((int)RankTabType.CurrentEmbattle);
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Knockout || GameClient.game_client_.conquer_system_.getStage() == EConquerStage.E_Knockout)
        {
            if (GameClient.game_client_.conquer_system_.getSelfJoined())
            {
                Show((int)RankTabType.CurrentEmbattle);
            }
            else
            {
                Show((int)RankTabType.ApplyPage);
            }
        }
        else
        {
            Show((int)RankTabType.Apply);
        }

        if (m_ConquerKnockoutEmbattleUI != null)
        {
            m_ConquerKnockoutEmbattleUI.Destroy();
            m_ConquerKnockoutEmbattleUI = null;
        }

    }
    /// <summary>
    /// Same stage-to-tab choice as the knockout back button, without the formation request in
    /// Champion. The final-eight panel is destroyed afterwards.
    /// </summary>
    void IConquerSys.OnBackBtn_FinalEightEmbattle(bool self)
    {
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Champion)
        {
            Show((int)RankTabType.CurrentEmbattle);
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Knockout || GameClient.game_client_.conquer_system_.getStage() == EConquerStage.E_Knockout)
        {
            if (GameClient.game_client_.conquer_system_.getSelfJoined())
            {
                Show((int)RankTabType.CurrentEmbattle);
            }
            else
            {
                Show((int)RankTabType.ApplyPage);
            }
        }
        else
        {
            Show((int)RankTabType.Apply);
        }
        if (m_ConquerFinalEightEmbattleUI != null)
        {
            m_ConquerFinalEightEmbattleUI.Destroy();
            m_ConquerFinalEightEmbattleUI = null;
        }
    }
    /// <summary>
    /// Leaves the selection panel by asking for the formation with m_lockConquerJoin set.
    /// handleConquerGetFormation then destroys the selection panel and reopens the embattle panel
    /// for the current stage.
    /// </summary>
    void IConquerSys.OnBackBtn_ConquerSelectEmbattle()
    {
        m_lockConquerJoin = true;
        ConquerSystem.sendGetFormationMessage();
    }

    /// <summary>
    /// Sends the card sids in the current list order of the formation. The drag handlers swap
    /// entries in that list, so this order is the arrangement the player ends with.
    /// </summary>
    void IConquerSys.OnSaveEmbattleBtn()
    {
        List<int> sids = new List<int>();
        for (int i = 0; i < GameClient.game_client_.conquer_system_.getMyFormation().cards_.Count; i++)
        {
            sids.Add(GameClient.game_client_.conquer_system_.getMyFormation().cards_[i].card_sid_);
        }
        ConquerSystem.sendEmbattleMessage(sids);
    }

    /// <summary>
    /// Opens the card-selection panel only from the player's own formation view. It also needs the
    /// Champion stage, a joined player and embattle time left. The knockout panel is destroyed
    /// first, so the selection panel replaces it, always on tab 0.
    /// </summary>
    void IConquerSys.OnKEClickFashionItems(int index)
    {
        if (m_ConquerKnockoutEmbattleUI != null && m_ConquerKnockoutEmbattleUI.bo_self)
        {
            if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Champion && GameClient.game_client_.conquer_system_.getSelfJoined() && partyOverTime_Embattle > 0)
            {
                if (m_ConquerKnockoutEmbattleUI != null)
                {
                    m_ConquerKnockoutEmbattleUI.Destroy();
                    m_ConquerKnockoutEmbattleUI = null;
                }
                ShowConquerSelectEmbattleUI(0);
            }
        }
    }

    /// <summary>
    /// Swaps two cards in the player's own formation list and redraws. The change is local until
    /// OnSaveEmbattleBtn sends it.
    /// </summary>
    void IConquerSys.OnKEDragEquipFashion(int index0 , int index1)
    {
        List<SConquerCardInfo> cardinfos = GameClient.game_client_.conquer_system_.getMyFormation().cards_;
        // Guards both indices against the list size before they are used. For a 3-card list, an
        // index of 3 or more returns here.
        if (cardinfos.Count <= index0 || cardinfos.Count <= index1)
        {
            return;
        }

        // The swap is allowed only in the player's own view and only when both cards have status_
        // 0.
        if (!m_ConquerKnockoutEmbattleUI.bo_self || cardinfos[index0].status_ != 0 || cardinfos[index1].status_ != 0)
        {
            return;
        }

        // This returns only when the player has not joined and no time is left. The time check on
        // the next condition still stops any swap once the timer reaches 0.
        if(!GameClient.game_client_.conquer_system_.getSelfJoined() && partyOverTime_Embattle <= 0)
        {
            return;
        }

        // Dropping a card on its own slot does nothing. With index0 0 and index1 2, cards_[0] and
        // cards_[2] trade places before the panel is redrawn.
        if (index0 != index1 && partyOverTime_Embattle > 0 )
        {
            SConquerCardInfo info = GameClient.game_client_.conquer_system_.getMyFormation().cards_[index0];
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[index0] = GameClient.game_client_.conquer_system_.getMyFormation().cards_[index1];
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[index1] = info;

            ShowKnockoutEmbattleUI();
        }
    }

    /// <summary>
    /// Final-eight version of the drag swap, with the same guards. It redraws through the editable
    /// ShowFinalEightEmbattleUI overload.
    /// </summary>
    void IConquerSys.OnFEDragEquipFashion(int index0, int index1)
    {
        List<SConquerCardInfo> cardinfos = GameClient.game_client_.conquer_system_.getMyFormation().cards_;
        if (cardinfos.Count <= index0 || cardinfos.Count <= index1)
        {
            return;
        }
        if (!m_ConquerFinalEightEmbattleUI.bo_self || cardinfos[index0].status_ != 0 || cardinfos[index1].status_ != 0)
        {
            return;
        }

        if (!GameClient.game_client_.conquer_system_.getSelfJoined() && partyOverTime_Embattle <= 0)
        {
            return;
        }

        if (index0 != index1 && partyOverTime_Embattle > 0 && cardinfos.Count > index0 && cardinfos.Count > index1)
        {
            SConquerCardInfo info = GameClient.game_client_.conquer_system_.getMyFormation().cards_[index0];
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[index0] = cardinfos[index1];
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[index1] = info;

            ShowFinalEightEmbattleUI();
        }
    }

    void IConquerSys.GetBox(int id)
    {
        ConquerSystem.sendDrawBattleReward(id);
    }

    /// <summary>
    /// Only record ids greater than 0 open the share panel. 0 and negative ids are ignored.
    /// </summary>
    void IConquerSys.ShareUI(long record_id_)
    {
        if (record_id_ <= 0)
        {
            return;
        }
        m_ConquerSysUI.ShowShareUI(record_id_);
    }

    /// <summary>
    /// Acts only on calls where bSelect is false. A call with true returns without changing the
    /// tab.
    /// </summary>
    void IConquerSys.ChangeTab(int id, bool bSelect)
    {
        if (bSelect)
        {
            return;
        }
        Show(id);
    }

    /// <summary>
    /// Same bSelect rule as ChangeTab, applied to the tabs of the card-selection panel.
    /// </summary>
    void IConquerSys.ConquerSelectChangeTab(int id, bool bSelect)
    {
        if (bSelect)
        {
            return;
        }
        ShowConquerSelectEmbattleUI(id);
    }

    void IConquerSys.OnApplyBtn()
    {
        ConquerSystem.sendJoinMessage();
    }

    /// <summary>
    /// Does not open a panel directly. It sets m_lockConquerJoin and asks for the formation, and
    /// the reply opens the panel that fits the stage.
    /// </summary>
    void IConquerSys.ShowKnockoutEmbattle()
    {
        m_lockConquerJoin = true;
        ConquerSystem.sendGetFormationMessage();
    }

    /// <summary>
    /// m_lockBetUI makes handleConquerGetBetInfo open the bet panel even when it is not on screen.
    /// </summary>
    void IConquerSys.ShowConquerBetUI()
    {
        m_lockBetUI = true;
        Debug.Log("请求下注信息");
        ConquerSystem.sendBetInfoMessage();
    }

    void IConquerSys.BetBsck()
    {
        Show((int)RankTabType.ApplyPage);
    }

    void IConquerSys.RankBack()
    {
        Show((int)RankTabType.ApplyPage);
    }

    void IConquerSys.OnClickExchangeBtn(int id)
    {
        ConquerSystem.sendConquerShopBuy(id);
    }
    /// <summary>
    /// Reuses the cached shop list when both the panel and the data exist. Otherwise it asks the
    /// server, and handleConquerShopInfo builds and shows the panel.
    /// </summary>
    void IConquerSys.ShowExchangeUI()
    {
        if (m_ConquerSysExchangePanelScript != null && data != null)
        {
            m_ConquerSysExchangePanelScript.show(data, true);
        }
        else
        {
            ConquerSystem.sendConquerShopInfo();
        }
    }
    /// <summary>
    /// Players are matched by name against the local player. Clicking one's own entry only shows a
    /// flash message. Any other entry is turned into a LobbyPlayerInfo for the role-click menu,
    /// with an empty family name and family_fight used as the ability value.
    /// </summary>
    void IConquerSys.ClickRankingPlayer(ConquerRankingListItemData itemData)
    {
        if (itemData != null)
        {
            SUserPlayer player = EldaRaCore.GetIntance().player_;
            bool playerSelf = false;
            if (player != null)
            {
                playerSelf = player.playerName_ == itemData.m_name;
            }
            
            if(playerSelf)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("主公，你点击的是自己呦");
                return;
            }
            LobbyPlayerInfo info = new LobbyPlayerInfo();
            info.m_playerName = itemData.m_name;
            info.m_playerLv = itemData.m_level;
            info.m_vipLevel = itemData.m_vip;
            // The profession comes from the ProfId stored by GetModelData, which is the entry's
            // player_pro_id.
            info.m_playerType = (EPlayerProfession)itemData.modelData.ProfId;
            info.headIconId = itemData.m_head_icon_id;
            info.m_dbPlayerID = itemData.m_ID;
            info.faminlyName = string.Empty;
            info.m_ability = itemData.family_fight;

            RoleClickManager.getInstance().showFunctionUI(info, TGEnum.PlayerSceneEnum.RankingList);
        }
    }

    /// <summary>
    /// Replies are routed by message name. Each key must match the name the message layer
    /// dispatches, or that reply never reaches its handler.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        // m_msgHandlerDic is assigned a new dictionary after the base call, so the entries listed
        // here are the ones this system holds.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
        { 
            {"handleConquerSyncInfo", handleConquerSyncInfo},
            {"handleConquerJoin", handleConquerJoin},
            {"handleConquerGetFormation", handleConquerGetFormation},
            {"handleConquerGetConqueror", handleConquerGetConqueror},
            {"handleConquerEmbattle", handleConquerEmbattle},

            {"handleConquerBeginElim", handleConquerBeginElim},
            {"handleConquerBeginPeak", handleConquerBeginPeak},

            {"handleConquerEndElim", handleConquerEndElim},
            {"handleConquerEndPeak", handleConquerEndPeak},

            {"handleConquerBeginRound", handleConquerBeginRound},
            {"handleConquerStartBattle", handleConquerStartBattle},
            {"handleConquerSyncBattleInfo", handleConquerSyncBattleInfo},
            {"handleConquerEndRound", handleConquerEndRound},

            {"handleConquerSyncPeakInfo", handleConquerSyncPeakInfo},
            {"handleConquerDrawReward", handleConquerDrawReward},
            {"handleConquerLogInfo", handleConquerLogInfo},
            {"handleConquerGetBetInfo", handleConquerGetBetInfo},
            {"handleConquerBetIn", handleConquerBetIn},

            {"handleConquerSyncRankingList", handleConquerSyncRankingList},

            {"handleConquerShareVideo", handleConquerShareVideo},

            {"handleConquerShopInfo", handleConquerShopInfo},
            {"handleConquerShopBuy", handleConquerShopBuy},

            {"HandleCreateFieldCmd", handleCreateFieldCmdMsg}
        };
    }

    /// <summary>
    /// Exit parameter given on entry. HandleCreateFieldCmd passes it on to the battle field.
    /// </summary>
    public ChangeSysPara m_specialExitSysPara;
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // A null parameter leaves the earlier value in place, so a later entry without parameters
        // still keeps the last one given.
        if (changeSysPara != null)
        {
            m_specialExitSysPara = changeSysPara;
        }

        // Sets the flag before sending the request, so the sync reply knows it answers this entry.
        m_lock = true;
        LoadingUIMgr.GetInstance().ShowLoading(true,true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
        // Sends the stored token and stage. The reply is handled in handleConquerSyncInfo, which
        // clears m_lock and hides this loading screen.
        ConquerSystem.sendSyncInfoMessage(GameClient.game_client_.conquer_system_.sys_token_, GameClient.game_client_.conquer_system_.getStage());

        //跳转系统关联检测
        EldaRaCore.EnterCheckSys(ELimitSystemType.ELST_CoferSys);
    }

    /// <summary>
    /// Draws a tab of the main panel, but tab 0 in the E_Knockout and Knockout stages may first
    /// need server data. In that case the method sends a request, and the reply calls Show again
    /// with the matching lock flag set. That flag routes the second call to the final branch, which
    /// draws the tab and clears both flags.
    /// </summary>
    void Show(int id, List<SConquerLogInfo> logList = null)
    {
        if (m_ConquerSysUI == null || m_ConquerSysUI.gameObject == null)
            m_ConquerSysUI = new ConquerSysUI(this);

        // Leaving the ranking panel sends a ShowTopUI event carrying true and destroys the ranking
        // panel, so it never stays on screen when a tab is drawn.
        if (m_ConquerRankingSysUI != null)
        {
            CommonEventData evtData = new CommonEventData();
            evtData.m_evtType = CommonEventType.ShowTopUI;
            evtData.m_evtParaList = new List<object>();
            evtData.m_evtParaList.Add(true);
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.CommonEvent;
            evt.Para = evtData;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

            m_ConquerRankingSysUI.Destroy();
            m_ConquerRankingSysUI = null;
        }

        // Tab 0 in E_Knockout needs peak data first. The flag stops a second request, and
        // handleConquerSyncPeakInfo answers with Show(0). With the flag already true, that call
        // skips this branch and draws the tab.
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.E_Knockout && id == 0 && !m_lockDiagramUI)
        {
            m_lockDiagramUI = true;
            Debug.Log("！！！！！！！！！！！！！！请求巅峰赛12345数据！！！！！！！！！！！！！！！！！");
            ConquerSystem.sendSyncPeakInfoMessage();
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Knockout && id == 0 && !m_lockLogUI)
        {
            //进行淘汰赛战报请求
            m_lockLogUI = true;
            // The cached log is reused only when it belongs to the current round. With
            // m_logRound 4 and round_ 4, the round-4 battle is looked up. If that battle
            // has ended, the tab is drawn at once. Otherwise the log is fetched again. A cache
            // value of 0 means nothing is cached, so the log is always fetched.
            if (m_logRound != 0 && m_logRound == GameClient.game_client_.conquer_system_.round_)
            {
                // A null battle list and a list with no battle for round_ are handled the same way
                // as a cache miss: the log is asked for again.
                if (GameClient.game_client_.conquer_system_.getElimBattles() != null)
                {
                    bool bcontine = false;
                    for (int i = 0; i < GameClient.game_client_.conquer_system_.getElimBattles().Count; ++i)
                    {
                        if (GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.round_ == GameClient.game_client_.conquer_system_.round_)
                        {
                            bcontine = true;
                            if (GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.status_ == EConquerBattleStatus.END)
                            {
                                m_lockDiagramUI = false;
                                m_lockLogUI = false;
                                m_ConquerSysUI.Show(id, logList, m_logIndex, m_logRound);
                            }
                            else
                            {
                                m_logRound = GameClient.game_client_.conquer_system_.round_;
                                // Asks for 20 log entries starting at 0. handleConquerLogInfo sees
                                // m_lockLogUI and calls Show(0, list), which reaches the final
                                // branch.
                                ConquerSystem.sendConquerLogMessage(0, 20);
                            }
                            break;
                        }
                    }
                    if (!bcontine)
                    {
                        //出现意外情况
                        m_logRound = GameClient.game_client_.conquer_system_.round_;
                        ConquerSystem.sendConquerLogMessage(0, 20);
                    }
                }
                else
                {
                    //出现意外情况
                    m_logRound = GameClient.game_client_.conquer_system_.round_;
                    ConquerSystem.sendConquerLogMessage(0, 20);
                }

            }
            else
            {
                m_logRound = GameClient.game_client_.conquer_system_.round_;
                ConquerSystem.sendConquerLogMessage(0, 20);
            }
        }
        else
        {
            // Reached for other tabs, other stages, or when a lock flag shows the data has just
            // arrived. Both flags are cleared here, so the next tab-0 visit asks again.
            m_lockDiagramUI = false;
            m_lockLogUI = false;
            m_ConquerSysUI.Show(id, logList, m_logIndex, m_logRound);
        }

    }

    /// <summary>
    /// Editable view of the player's own formation. The panel is reused while its Unity object is
    /// alive.
    /// </summary>
    public void ShowKnockoutEmbattleUI()
    {
        if (m_ConquerKnockoutEmbattleUI == null || m_ConquerKnockoutEmbattleUI.gameObject == null)
            m_ConquerKnockoutEmbattleUI = new ConquerKnockoutEmbattleUI(this);
        m_ConquerKnockoutEmbattleUI.Show(true);
    }

    /// <summary>
    /// Read-only view of another player's formation, from the data in a handleConquerGetConqueror
    /// reply.
    /// </summary>
    public void ShowKnockoutEmbattleUI(ConquerorInfo conquerorInfo, ConquerFormation formation)
    {
        if (m_ConquerKnockoutEmbattleUI == null || m_ConquerKnockoutEmbattleUI.gameObject == null)
            m_ConquerKnockoutEmbattleUI = new ConquerKnockoutEmbattleUI(this);
        m_ConquerKnockoutEmbattleUI.Show(false, conquerorInfo, formation);
    }

    /// <summary>
    /// Editable final-eight view. Card replacement is turned on after Show, so the setting applies
    /// to the panel just drawn.
    /// </summary>
    public void ShowFinalEightEmbattleUI()
    {
        if (m_ConquerFinalEightEmbattleUI == null || m_ConquerFinalEightEmbattleUI.gameObject == null)
            m_ConquerFinalEightEmbattleUI = new ConquerFinalEightEmbattleUI(this);
        m_ConquerFinalEightEmbattleUI.Show(true);
        m_ConquerFinalEightEmbattleUI.EnableReplaceKnockoutEmbattleList(true);

    }

    /// <summary>
    /// Read-only final-eight view of another player, with card replacement turned off.
    /// </summary>
    public void ShowFinalEightEmbattleUI(ConquerorInfo conquerorInfo, ConquerFormation formation)
    {
        if (m_ConquerFinalEightEmbattleUI == null || m_ConquerFinalEightEmbattleUI.gameObject == null)
            m_ConquerFinalEightEmbattleUI = new ConquerFinalEightEmbattleUI(this);
        m_ConquerFinalEightEmbattleUI.Show(false, conquerorInfo, formation);
        m_ConquerFinalEightEmbattleUI.EnableReplaceKnockoutEmbattleList(false);
    }

    /// <summary>
    /// Builds the ranking panel's rows from conquer_system_.rank_info_ (the player's own row) and
    /// rank_infos_ (the list), and skips null list entries. When rank_info_ is null, the own row is
    /// a blank ConquerRankingListItemData.
    /// </summary>
    public void ShowRankingUI()
    {
        if (m_ConquerRankingSysUI == null || m_ConquerRankingSysUI.gameObject == null)
        {
            m_ConquerRankingSysUI = new ConquerRankingSysUI(this);
        }

        ConquerRankingListItemData myselfData = new ConquerRankingListItemData();
        List<ConquerRankingListItemData> rankingItems = new List<ConquerRankingListItemData>();

        SconquerRankList sconquerRanking = GameClient.game_client_.conquer_system_.rank_info_;
        List<SconquerRankList> sConquerRankings = GameClient.game_client_.conquer_system_.rank_infos_;

        if (sconquerRanking != null)
        {
            myselfData = GetRankingListItemData(sconquerRanking);
        }

        if (sConquerRankings != null && sConquerRankings.Count > 0)
        {
            for (int i = 0; i < sConquerRankings.Count; i++)
            {
                if (sConquerRankings[i] != null)
                {
                    rankingItems.Add(GetRankingListItemData(sConquerRankings[i]));
                }
            }
        }
        // The main panel is hidden while ranking is shown. Show later destroys the ranking panel
        // and draws a tab again.
        m_ConquerSysUI.gameObject.SetActive(false);
        m_ConquerRankingSysUI.Show(myselfData, rankingItems);
    }

    /// <summary>
    /// Converts one server ranking record into a list row. The head sprite comes from head_icon_id
    /// cast to a profession, and the model comes from GetModelData.
    /// </summary>
    private ConquerRankingListItemData GetRankingListItemData(SconquerRankList value)
    {
        return new ConquerRankingListItemData()
        {
            m_vip = value.player_vip_level,                         //vip等级
            m_ranking = value.sort_index,                          //排名
            m_level = value.player_level,                          //等级
            m_name = value.playerName_,                            //玩家名字
            m_head_icon_id = value.head_icon_id,                    //玩家头像
            m_headSprite = PubMethod.GetCirclePlayerIconByProfession((EPlayerProfession)value.head_icon_id),    //玩家头像
            m_ID = value.db_player_id_,                            //玩家ID
            m_score = value.billboard_prop1_,                      //每日积分
            m_score2 = value.billboard_prop2_,                      //总积分
            rankingType = value.billboard_type_,                    //排行榜小类型
            m_appfrom = value.lobbyform,				//大厅上来的形式
            m_loginfrom = value.loginform,			    //登录帐号的形式
            m_tencvipflag = value.qqvipflag,                        //腾讯vip标记
            familyDesc = value.family_notice_,                    //公告
            modelData = GetModelData(value),
        };
    }

    /// <summary>
    /// Builds the preview model from the record's profession, fashion, wing and weapon level. The
    /// idle animation path is the profession's resource name with "_Panel_Idle" added.
    /// </summary>
    private PlayerModelInfoData GetModelData(SconquerRankList info)
    {
        PlayerModelInfoData modelData = new PlayerModelInfoData();
        modelData.PlayerRes = PubMethod.GetPlayerResByProfession((EPlayerProfession)info.player_pro_id);
        modelData.AnimationPathList.Add(modelData.PlayerRes + "_Panel_Idle");
        modelData.PlayerDBId = info.db_player_id_;
        PlayerFashion playerFashionData = new PlayerFashion();
        // fashion_id_ fills both id_ and guid_ of the fashion data.
        playerFashionData.id_ = info.fashion_id_;
        playerFashionData.guid_ = info.fashion_id_;
        // These are narrowing casts in the default unchecked context, so values out of range wrap.
        // A hair_color_ of 300 becomes 44 as a byte.
        playerFashionData.hair_plant_id_ = (short)info.hair_id_;
        playerFashionData.custom_hair_color_ = (byte)info.hair_color_;
        playerFashionData.body_plant_id_ = (short)info.body_id_;
        playerFashionData.custom_body_color_ = (byte)info.body_color_;
        modelData.PlayerFashionData = playerFashionData;
        modelData.ProfId = info.player_pro_id;
        modelData.WingId = info.wing_id_;
        modelData.artifactLv = info.weapon_level_;

        return modelData;
    }

    /// <summary>
    /// Reuses the card-selection panel while it is alive and shows the given tab.
    /// </summary>
    public void ShowConquerSelectEmbattleUI(int id)
    {
        if (m_ConquerSelectEmbattleUI == null || m_ConquerSelectEmbattleUI.gameObject == null)
            m_ConquerSelectEmbattleUI = new ConquerSelectEmbattleUI(this);
        m_ConquerSelectEmbattleUI.Show(id);
    }

    /// <summary>
    /// Decides the red-dot hint from outside this system. It is only true when CheckOpen returns
    /// null for this system and the stage is Knockout, E_Knockout, or Champion with the player not
    /// joined. The Apply stage, a joined player in Champion, any other stage and a null
    /// conquer_system_ all give false.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        bool result = false;
        bool syserror = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_CoferSys) == null;
        if (GameClient.game_client_.conquer_system_ == null)
        {
            return false;
        }
        if (syserror)
        {
            if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Apply)
            {
                result = false;
                return result;
            }
            else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Champion)
            {
                if (!GameClient.game_client_.conquer_system_.getSelfJoined())
                {
                    result = true;
                    return result;
                }
            }
            else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Knockout)
            {
                result = true;
                return result; 
            }
            else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.E_Knockout)
            {
                result = true;
                return result;
            }

        }
        return result;
    }

    /// <summary>
    /// Per-frame work here is only the ranking panel's OnUpdate, and only while that panel exists.
    /// </summary>
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        if (m_ConquerRankingSysUI != null)
        {
            m_ConquerRankingSysUI.OnUpdate();
        }
    }

    /// <summary>
    /// Used after a successful embattle save. It always returns to the current embattle tab,
    /// whatever the stage, and destroys the panel.
    /// </summary>
    void OnBackBtn_FinalEightEmbattle()
    {
        Show((int)RankTabType.CurrentEmbattle);
        if (m_ConquerFinalEightEmbattleUI != null)
        {
            m_ConquerFinalEightEmbattleUI.Destroy();
            m_ConquerFinalEightEmbattleUI = null;
        }
    }

    void OnBackBtn_KnockoutEmbattle()
    {
        Show((int)RankTabType.CurrentEmbattle);

        if (m_ConquerKnockoutEmbattleUI != null)
        {
            m_ConquerKnockoutEmbattleUI.Destroy();
            m_ConquerKnockoutEmbattleUI = null;
        }
    }

    /// <summary>
    /// Returns to the current embattle tab and removes the card-selection panel after a successful
    /// save.
    /// </summary>
    void OnBackBtn_ConquerSelectEmbattle()
    {
        Show((int)RankTabType.CurrentEmbattle);
        if (m_ConquerSelectEmbattleUI != null)
        {
            m_ConquerSelectEmbattleUI.Destroy();
            m_ConquerSelectEmbattleUI = null;
        }
    }

    /// <summary>
    /// Seconds of embattle time left, never below 0. The 1970 epoch is converted to local time and
    /// subtracted from DateTime.Now, which gives Unix seconds. With remain_time_ 300, time_stamp_
    /// 1000 and a current 1100, the result is 300 - (1100 - 1000) = 200. A current value of 1400 or
    /// later gives 0.
    /// </summary>
    long partyOverTime_Embattle
    {
        get
        {
            System.TimeSpan t = System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            long time = GameClient.game_client_.conquer_system_.getEmbattleTime().remain_time_ - ((long)t.TotalSeconds - GameClient.game_client_.conquer_system_.getEmbattleTime().time_stamp_);
            return time >= 0 ? time : 0;
        }
    }

    /// <summary>
    /// Destroys every panel and sets its field to null, so the next visit builds fresh panels. The
    /// lock flags and the log cache are left as they are.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        data = null;

        if (m_ConquerSysUI != null)
        {
            m_ConquerSysUI.Destroy();
            m_ConquerSysUI = null;
        }

        if (m_ConquerKnockoutEmbattleUI != null)
        {
            m_ConquerKnockoutEmbattleUI.Destroy();
            m_ConquerKnockoutEmbattleUI = null;
        }

        if (m_ConquerSelectEmbattleUI != null)
        {
            m_ConquerSelectEmbattleUI.Destroy();
            m_ConquerSelectEmbattleUI = null;
        }

        if (m_ConquerFinalEightEmbattleUI != null)
        {
            m_ConquerFinalEightEmbattleUI.Destroy();
            m_ConquerFinalEightEmbattleUI = null;
        }

        if (m_ConquerSysExchangePanelScript != null)
        {
            m_ConquerSysExchangePanelScript.Destroy();
            m_ConquerSysExchangePanelScript = null;
        }

        if (m_ConquerRankingSysUI != null)
        {
            m_ConquerRankingSysUI.Destroy();
            m_ConquerRankingSysUI = null;
        }
    }

    //协议处理
    void ShowErrrorCode(int ret)
    {
        // Shows a translated message for an error code by passing the enum member's name to the
        // language table. When that table is missing, nothing is shown at all, including the
        // get-path dialog.
        LanguageMap languageData = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        if (languageData == null)
        {
            return;
        }

        // A not-enough error also opens the dialog for getting tickets before the message appears.
        if (ret == (int)EConquerErrorCode.ECER_NOT_ENOUGH)
        {
            PublicDialogSys.GetInstance().ShowGetPathDialog(ECostType.ECT_Ticket, null);
        }
        PublicDialogSys.GetInstance().ShowFlashDialog(languageData.Translate(((EConquerErrorCode)ret).ToString()));

    }

    /// <summary>
    /// Draws the apply page after a sync reply.
    /// </summary>
    void HandleConquerSyncInfoCmd()
    {
        Show((int)RankTabType.ApplyPage);
    }
    /// <summary>
    /// Enters a battle field from a server command. It stores the field and team ids in the data
    /// manager and sends a ChangeSys event with a FieldSysPara built from the field data. An
    /// unknown field id only logs an error and leaves bConquerField unchanged.
    /// </summary>
    void HandleCreateFieldCmd(int fieldDataID, byte teamID)
    {
        SFightFieldData pFightFieldData = GameClient.game_client_.getFieldData(fieldDataID);
        if (pFightFieldData != null)
        {
            FieldSysPara sysPara = new FieldSysPara(true);
            sysPara.m_fieldID = fieldDataID;
            sysPara.m_teamID = teamID;
            sysPara.m_sceneType = (ESceneType)pFightFieldData.field_type_;

            // The entry exit parameter goes to the battle field only when one was given.
            if (m_specialExitSysPara != null)
            {
                sysPara.m_specialExitSysPara = m_specialExitSysPara;
            }

            EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
            EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = teamID;
            
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = sysPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);


            // Set after the change-system event has been sent.
            bConquerField = true;
        }
        else
        {
            EldaRaCore.LogError("EldaRaCore.game_client_.getFieldData() is null");
        }
    }

    /// <summary>
    /// Handles the stage sync. A joined player in Champion also gets the formation again. After
    /// that, either the first sync after entry finishes loading, or the apply page is redrawn if
    /// the main panel is on screen.
    /// </summary>
    void handleConquerSyncInfo(FromServerData serverData)
    {
        if (GameClient.game_client_.conquer_system_.getSelfJoined())
        {
            if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Champion)
            {
                //同步时刷新布阵信息
                ConquerSystem.sendGetFormationMessage();
            }
        }




        // The first reply after EnterSys always draws the apply page, even when the main panel
        // does not exist yet. Show creates it in that case.
        if (m_lock)
        {
            m_lock = false;

            HandleConquerSyncInfoCmd();
            LoadingUIMgr.GetInstance().ShowLoading(false, true);
            return;
        }

        if (m_ConquerSysUI != null && m_ConquerSysUI.gameObject != null && m_ConquerSysUI.gameObject.activeInHierarchy)
        {
            HandleConquerSyncInfoCmd();
            return;
        }
    }
    /// <summary>
    /// Element 0 holds the result code. After a successful join, the formation is fetched with
    /// m_lockConquerJoin set, so the embattle panel for the stage can open straight away.
    /// </summary>
    void handleConquerJoin(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {

            m_lockConquerJoin = true;
            ConquerSystem.sendGetFormationMessage();
            PublicDialogSys.GetInstance().ShowFlashDialog("报名成功");
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }
    /// <summary>
    /// The card-selection panel is destroyed before the result is checked, so it goes away on
    /// success and on failure.
    /// </summary>
    void handleConquerGetFormation(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        if(m_ConquerSelectEmbattleUI != null)
        {
            m_ConquerSelectEmbattleUI.Destroy();
            m_ConquerSelectEmbattleUI = null;
        }

        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            // Without a live main panel the reply is dropped, and m_lockConquerJoin keeps its
            // value for the next successful reply.
            if (m_ConquerSysUI == null || null == m_ConquerSysUI.gameObject)
            {
                return;
            }
            // Join or back-button path. Champion and Knockout open the knockout panel, and
            // E_Knockout opens the final-eight panel. Each case needs a joined player and embattle
            // time left, otherwise nothing opens. The flag is cleared in every case.
            if (m_lockConquerJoin)
            {
                m_lockConquerJoin = false;
                if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Champion && GameClient.game_client_.conquer_system_.getSelfJoined() && partyOverTime_Embattle > 0)
                {
                    m_ConquerSysUI.gameObject.SetActive(false);
                    ShowKnockoutEmbattleUI();
                }
                if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.Knockout && GameClient.game_client_.conquer_system_.getSelfJoined() && partyOverTime_Embattle > 0)
                {
                    m_ConquerSysUI.gameObject.SetActive(false);
                    ShowKnockoutEmbattleUI();
                }
                if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.E_Knockout && GameClient.game_client_.conquer_system_.getSelfJoined() && partyOverTime_Embattle > 0)
                {
                    {
                        m_ConquerSysUI.gameObject.SetActive(false);
                        ShowFinalEightEmbattleUI();
                    }
                }
                return;
            }
            // Without the flag, the reply refreshes whichever panel is on screen, checked in this
            // order. The first match redraws and stops.
            if (m_ConquerKnockoutEmbattleUI != null && m_ConquerKnockoutEmbattleUI.gameObject != null && m_ConquerKnockoutEmbattleUI.gameObject.activeInHierarchy)
            {
                m_ConquerSysUI.gameObject.SetActive(false);
                ShowKnockoutEmbattleUI();
                return;
            }
            if (m_ConquerFinalEightEmbattleUI != null && m_ConquerFinalEightEmbattleUI.gameObject != null && m_ConquerFinalEightEmbattleUI.gameObject.activeInHierarchy)
            {
                m_ConquerSysUI.gameObject.SetActive(false);
                ShowFinalEightEmbattleUI();
                return;
            }
            if (m_ConquerSelectEmbattleUI != null && m_ConquerSelectEmbattleUI.gameObject != null && m_ConquerSelectEmbattleUI.gameObject.activeInHierarchy)
            {
                m_ConquerSysUI.gameObject.SetActive(false);
                ShowConquerSelectEmbattleUI(0);
                return;
            }
            if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerFightUI != null && m_ConquerSysUI.ConquerFightUI.activeInHierarchy)
            {
                m_ConquerSysUI.gameObject.SetActive(false);
                Show((int)RankTabType.CurrentEmbattle);
                return;
            }
            if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerLogUI != null && m_ConquerSysUI.ConquerLogUI.activeInHierarchy)
            {
                Show((int)RankTabType.ApplyPage);
                return;
            }
            if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerDiagramUI != null && m_ConquerSysUI.ConquerDiagramUI.activeInHierarchy)
            {
                Show((int)RankTabType.ApplyPage);
                return;
            }
        }
        else
        {
            // A failed reply clears the join flag, so a later formation reply only refreshes.
            m_lockConquerJoin = false;
            ShowErrrorCode(ret);
            return;
        }
    }
    /// <summary>
    /// Shows another player's formation. The reply holds the result code, the stage, the player
    /// info and the formation at elements 0 to 3.
    /// </summary>
    void handleConquerGetConqueror(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        // The double cast unboxes element 1, which only works when the boxed value is a byte.
        EConquerStage stage = (EConquerStage)(byte)serverData.m_paraList[1];
        ConquerorInfo conquerorInfo = (ConquerorInfo)serverData.m_paraList[2];
        ConquerFormation formation = (ConquerFormation)serverData.m_paraList[3];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            if (stage == EConquerStage.Knockout)
            {
                m_ConquerSysUI.gameObject.SetActive(false);
                ShowKnockoutEmbattleUI(conquerorInfo, formation);
            }
            // E_Knockout and Apply both use the final-eight layout. Replacement is turned off
            // again after the panel is drawn.
            if (stage == EConquerStage.E_Knockout || stage == EConquerStage.Apply)
            {
                m_ConquerSysUI.gameObject.SetActive(false);
                ShowFinalEightEmbattleUI(conquerorInfo, formation);
                if (m_ConquerFinalEightEmbattleUI != null)
                {
                    m_ConquerFinalEightEmbattleUI.EnableReplaceKnockoutEmbattleList(false);
                }
            }
            return;
        }
        else
        {
            ShowErrrorCode(ret);
            return;
        }
    }
    /// <summary>
    /// After a successful save, each embattle panel that still exists is closed through its private
    /// back method, and each of those returns to the current embattle tab.
    /// </summary>
    void handleConquerEmbattle(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("布阵成功!");
            if (m_ConquerKnockoutEmbattleUI != null)
            {
                OnBackBtn_KnockoutEmbattle();
            }
            if (m_ConquerFinalEightEmbattleUI != null)
            {
                OnBackBtn_FinalEightEmbattle();
            }
            if (m_ConquerSelectEmbattleUI != null)
            {
                OnBackBtn_ConquerSelectEmbattle();
            }
        }
        else
        {
            ShowErrrorCode(ret);
        }

    }
    static void handleConquerBeginElim(FromServerData serverData)
    {

    }
    /// <summary>
    /// A peak start only triggers a request for peak data. The reply handler then refreshes
    /// whatever panel is on screen.
    /// </summary>
    static void handleConquerBeginPeak(FromServerData serverData)
    {
        Debug.Log("！！！！！！！！！！！！！！请求巅峰赛数据！！！！！！！！！！！！！！！！！");
        ConquerSystem.sendSyncPeakInfoMessage();

    }
    static void handleConquerEndElim(FromServerData serverData)
    {

    }
    /// <summary>
    /// A peak end syncs the stage again with the stored token, and handleConquerSyncInfo redraws
    /// from that reply.
    /// </summary>
    static void handleConquerEndPeak(FromServerData serverData)
    {
        ConquerSystem.sendSyncInfoMessage(GameClient.game_client_.conquer_system_.sys_token_, GameClient.game_client_.conquer_system_.getStage());

    }
    /// <summary>
    /// New rounds and battle starts cause a peak-data request only for joined players in
    /// E_Knockout. The result code is read but not used.
    /// </summary>
    static void handleConquerBeginRound(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];

        if (GameClient.game_client_.conquer_system_.getSelfJoined() && GameClient.game_client_.conquer_system_.getStage() == EConquerStage.E_Knockout)
        {
            Debug.Log("！！！！！！！！！！！！！！请求巅峰赛数据！！！！！！！！！！！！！！！！！");
            ConquerSystem.sendSyncPeakInfoMessage();
        }
    }
    static void handleConquerStartBattle(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];

        if (GameClient.game_client_.conquer_system_.getSelfJoined() && GameClient.game_client_.conquer_system_.getStage() == EConquerStage.E_Knockout)
        {
            Debug.Log("！！！！！！！！！！！！！！请求巅峰赛数据！！！！！！！！！！！！！！！！！");
            ConquerSystem.sendSyncPeakInfoMessage();
        }
    }
    /// <summary>
    /// On success it redraws the visible part of the main panel. The fight view is hidden and
    /// reopened on the current embattle tab. The log or diagram views go to the apply page. When
    /// nothing is on screen, nothing happens.
    /// </summary>
    void handleConquerSyncBattleInfo(FromServerData serverData)
    {
        Debug.Log("！！！！！！！！！！！！！！handleConquerSyncBattleInfo");
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        Debug.Log("！！！！！！！！！！！！！！handleConquerSyncBattleInfo11111");
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            Debug.Log("！！！！！！！！！！！！！！handleConquerSyncBattleInfo22222");
            if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerFightUI != null && m_ConquerSysUI.ConquerFightUI.activeInHierarchy)
            {
                Debug.Log("！！！！！！！！！！！！！！handleConquerSyncBattleInfo3333");
                m_ConquerSysUI.gameObject.SetActive(false);
                Show((int)RankTabType.CurrentEmbattle);
                return;
            }
            if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerLogUI != null && m_ConquerSysUI.ConquerLogUI.activeInHierarchy)
            {
                Show((int)RankTabType.ApplyPage);
                return;
            }
            if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerDiagramUI != null && m_ConquerSysUI.ConquerDiagramUI.activeInHierarchy)
            {
                Show((int)RankTabType.ApplyPage);
                return;
            }
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }
    /// <summary>
    /// Same visible-view refresh as the battle sync, with no result code to check.
    /// </summary>
    void handleConquerEndRound(FromServerData serverData)
    {
        if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerFightUI != null && m_ConquerSysUI.ConquerFightUI.activeInHierarchy)
        {
            m_ConquerSysUI.gameObject.SetActive(false);
            Show((int)RankTabType.CurrentEmbattle);
            return;
        }
        if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerLogUI != null && m_ConquerSysUI.ConquerLogUI.activeInHierarchy)
        {
            Show((int)RankTabType.ApplyPage);
            return;
        }
        if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerDiagramUI != null && m_ConquerSysUI.ConquerDiagramUI.activeInHierarchy)
        {
            Show((int)RankTabType.ApplyPage);
            return;
        }
    }

    /// <summary>
    /// Element 0 holds the result code. When the request came from Show, m_lockDiagramUI is set and
    /// Show(0) draws the diagram tab. Otherwise the reply refreshes the view on screen.
    /// </summary>
    void handleConquerSyncPeakInfo(FromServerData serverData)
    {
        int ret = (int)serverData.m_paraList[0];
        Debug.Log("收到巅峰对决所有参赛信息消息!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            if (m_lockDiagramUI)
            {
                Show(0);
            }
            else
            {
                if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerFightUI != null && m_ConquerSysUI.ConquerFightUI.activeInHierarchy)
                {
                    m_ConquerSysUI.gameObject.SetActive(false);
                    Show((int)RankTabType.CurrentEmbattle);
                    return;
                }
                if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerLogUI != null && m_ConquerSysUI.ConquerLogUI.activeInHierarchy)
                {
                    Show((int)RankTabType.ApplyPage);
                    return;
                }
                if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerDiagramUI != null && m_ConquerSysUI.ConquerDiagramUI.activeInHierarchy)
                {
                    // The flag is set before Show so that this redraw does not send another peak
                    // request.
                    m_lockDiagramUI = true;
                    Show((int)RankTabType.ApplyPage);
                }

            }


        }
        else
        {
            // On failure the flag is cleared and the stage is synced again, so the next tab-0
            // visit asks for peak data again.
            m_lockDiagramUI = false;
            ConquerSystem.sendSyncInfoMessage(GameClient.game_client_.conquer_system_.sys_token_, GameClient.game_client_.conquer_system_.getStage());
        }
    }

    void handleConquerDrawReward(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {

            // Rewards are read from element 2. When the list is null the dialog is skipped, and
            // the current embattle tab is still redrawn.
            List<PlayerReward> playerRewards = (List<PlayerReward>)serverData.m_paraList[2];

            if (playerRewards != null)
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(playerRewards);

            Show((int)RankTabType.CurrentEmbattle);
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    /// <summary>
    /// Element 0 is the log index, kept for later draws, and element 1 is the entry list. The list
    /// is passed only to Show, so it is not kept between calls.
    /// </summary>
    void handleConquerLogInfo(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        m_logIndex = (int)serverData.m_paraList[0];

        List<SConquerLogInfo> list = (List<SConquerLogInfo>)serverData.m_paraList[1];
        // A request from Show draws tab 0 with this list. Show clears the flag in its final
        // branch.
        if (m_lockLogUI)
        {
            Show(0, list);
            return;
        }

        // An unrequested log reply still redraws the log tab if it is visible. The flag is set
        // first, so Show draws without asking again.
        if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerLogUI != null && m_ConquerSysUI.ConquerLogUI.activeInHierarchy)
        {
            m_lockLogUI = true;
            Show(0, list);
            return;
        }
        if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerFightUI != null && m_ConquerSysUI.ConquerFightUI.activeInHierarchy)
        {
            m_ConquerSysUI.gameObject.SetActive(false);
            Show((int)RankTabType.CurrentEmbattle);
            return;
        }
        if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerDiagramUI != null && m_ConquerSysUI.ConquerDiagramUI.activeInHierarchy)
        {
            Show((int)RankTabType.ApplyPage);
            return;
        }

    }
    /// <summary>
    /// Bet data arrives here. When ShowConquerBetUI or handleConquerBetIn asked for it, the bet
    /// panel is opened. Otherwise it is reopened only if it is already on screen.
    /// </summary>
    void handleConquerGetBetInfo(FromServerData serverData)
    {
        Debug.Log("收到下注信息");
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        Debug.Log("收到下注信息111");
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            Debug.Log("收到下注信息2222");
            if (m_lockBetUI)
            {
                Debug.Log("收到下注信息3333");
                m_lockBetUI = false;
                if (m_ConquerSysUI != null)
                {
                    Debug.Log("收到下注信息4444");
                    m_ConquerSysUI.OpenConquerBetUI();
                }
            }
            else
            {
                Debug.Log("收到下注信息5555");
                if (m_ConquerSysUI != null && m_ConquerSysUI.ConquerBetUI != null && m_ConquerSysUI.ConquerBetUI.activeInHierarchy)
                {
                    Debug.Log("收到下注信息6666");
                    m_ConquerSysUI.OpenConquerBetUI();
                }
            }

        }
        else
        {
            Debug.Log("收到下注信息7777");
            // The flag is cleared on failure as well, so a later unrequested reply does not open
            // the panel.
            m_lockBetUI = false;
            ShowErrrorCode(ret);
        }
    }
    /// <summary>
    /// Whether the bet succeeded or failed, the bet info is asked for again with the flag set, so
    /// the bet panel reopens with current data.
    /// </summary>
    void handleConquerBetIn(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];

        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("下注成功");
        }
        else
        {
            ShowErrrorCode(ret);
        }

        m_lockBetUI = true;
        ConquerSystem.sendBetInfoMessage();
    }

    /// <summary>
    /// The ranking panel opens only while the main panel is active. A reply that arrives after the
    /// player has left only updates the data kept by conquer_system_.
    /// </summary>
    void handleConquerSyncRankingList(FromServerData serverData)
    {
        Debug.Log("！！！！！！！！！！！！！！handleConquerSyncRankingList");
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            if (m_ConquerSysUI != null && m_ConquerSysUI.gameObject != null && m_ConquerSysUI.gameObject.activeInHierarchy)
            {
                ShowRankingUI();
            }
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    /// <summary>
    /// On success the share panel is closed, but only while the main panel is on screen.
    /// </summary>
    void handleConquerShareVideo(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        int ret = (int)serverData.m_paraList[0];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("分享成功！");

            if (m_ConquerSysUI != null && m_ConquerSysUI.gameObject != null && m_ConquerSysUI.gameObject.activeInHierarchy)
            {
                m_ConquerSysUI.CloseShareUI();
            }
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    /// <summary>
    /// Caches the shop list and shows the exchange panel, creating the panel with the entry count
    /// when none is alive. A null list returns before any panel is created.
    /// </summary>
    void handleConquerShopInfo(FromServerData serverData)
    {
        Debug.Log("！！！！！！！！！！！！！！handleConquerShopInfo");
        if (serverData == null)
        {
            return;
        }
        Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化11111");

        int ret = (int)serverData.m_paraList[0];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化222222");
            data = GameClient.game_client_.conquer_system_.shop_infos_;
            if (data == null)
            {
                return;
            }
            Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化33333");
            if (m_ConquerSysExchangePanelScript == null || m_ConquerSysExchangePanelScript.gameObject == null)
            {
                Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化4444");
                m_ConquerSysExchangePanelScript = new ConquerSysExchangePanelScript(data.Count, this);
            }
            if (m_ConquerSysExchangePanelScript != null)
            {
                Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化55555");
                m_ConquerSysExchangePanelScript.show(data, true);
            }

        }
        else
        {
            Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化66666");
            ShowErrrorCode(ret);
        }
    }
    /// <summary>
    /// Element 1 is the bought item's sid. On success the first cached entry with that sid shows
    /// its reward, and nothing is shown when that entry has none. On success or failure the visible
    /// exchange panel is redrawn from the cached data.
    /// </summary>
    void handleConquerShopBuy(FromServerData serverData)
    {
        Debug.Log("！！！！！！！！！！！！！！handleConquerShopBuy");
        if (serverData == null)
        {
            return;
        }
        Debug.Log("！！！！！！！！！！！！！！handleConquerShopBuy11111");

        int ret = (int)serverData.m_paraList[0];
        int item_sid = (int)serverData.m_paraList[1];
        if (ret == (int)EConquerErrorCode.ECER_OK)
        {
            if (data == null)
            {
                return;
            }
            List<PlayerReward> rewards = new List<PlayerReward>();
            // The loop stops at the first match, so duplicate sids in the shop list show only the
            // first entry's reward.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].item_sid_ == item_sid)
                {
                    if (data[i].reward_items_ != null)
                    {
                        rewards.Add(data[i].reward_items_);
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards);
                    }
                    break;
                }
            }

            Debug.Log("！！！！！！！！！！！！！！handleConquerShopBuy22222");
            if (m_ConquerSysExchangePanelScript != null && m_ConquerSysExchangePanelScript.gameObject != null && m_ConquerSysExchangePanelScript.gameObject.activeInHierarchy)
            {
                Debug.Log("！！！！！！！！！！！！！！handleConquerShopBuy333333");
                m_ConquerSysExchangePanelScript.show(data, false);
            }

        }
        else
        {
            Debug.Log("！！！！！！！！！！！！！！handleConquerShopBuy444444");
            if (m_ConquerSysExchangePanelScript != null && m_ConquerSysExchangePanelScript.gameObject != null && m_ConquerSysExchangePanelScript.gameObject.activeInHierarchy)
            {
                Debug.Log("！！！！！！！！！！！！！！handleConquerShopBuy55555");
                m_ConquerSysExchangePanelScript.show(data, false);
            }

            ShowErrrorCode(ret);
        }
    }

    /// <summary>
    /// Elements 0 and 1 are unboxed as an int field id and a byte team id, so the boxed values must
    /// be exactly those types.
    /// </summary>
    void handleCreateFieldCmdMsg(FromServerData serverData)
    {
        HandleCreateFieldCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]);
    }

}
