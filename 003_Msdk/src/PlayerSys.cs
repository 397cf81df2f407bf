/*
 * Runs the player screen as a sub-system. EnterSys instantiates the PlayerSys prefab under the UI
 * camera and builds PlayerSysUI plus the star, fashion and artifact panels on it; the soul panel
 * comes from the SoulSys singleton. m_curState selects the visible tab, and ChangeSubSys switches
 * it by releasing the old tab's limit check, entering the new one and swapping panels in
 * ShowCurPanel. Server messages are routed by name through m_msgHandlerDic, mostly to
 * PlayerFashionSys. ExitSys destroys the panels and nulls the fields, so callbacks and handlers
 * depend on EnterSys having run first.
 */
using System;
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;
using DataTable;
using static GameClient;

/// <summary>
/// Acts as the IPlayerSysCallback handed to PlayerSysUI, PlayerFashionSys and ArtifactSys, so their
/// UI events reach the explicit interface methods below.
/// </summary>
public class PlayerSys : SubSysBase, IPlayerSysCallback
{
    public PlayerSys() : base(ESubSys.PlayerSystem)
    {
    }

    #region //回调相关
    void IPlayerSysCallback.Back()
    {
        // Back does not leave directly; it sends a ChangeSys event with LobbySysPara and lets the
        // event manager perform the switch to the lobby.
        GameEvent e = new GameEvent();
        e.EvtType = EventMainType.ChangeSys;
        e.Para = new LobbySysPara(true, -1);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(e);
    }

    void IPlayerSysCallback.ChangeSubSys(PlayerSubState state)
    {
        ELimitSystemType type;
        // A click on the tab already shown, or on a state missing from SubSysDic, changes nothing;
        // the guide step below still advances.
        if (m_curState != state && PlayerPredefine.SubSysDic.TryGetValue((int)state, out type))
        {
            // An empty result means the server allows the system. Any text is the reason it is
            // closed and is flashed instead of switching.
            var notOpenText = PubMethod.IsServerCloseSys(type, false);
            if (string.IsNullOrEmpty(notOpenText))
            {
                ELimitSystemType lastType;
                // The previous tab's check is left before the new one is entered, which keeps
                // EnterCheckSys and LeaveCheckSys paired per tab.
                if (PlayerPredefine.SubSysDic.TryGetValue((int)m_curState, out lastType))
                {
                    EldaRaCore.LeaveCheckSys(lastType);
                }
                EldaRaCore.EnterCheckSys(type);
                // m_curState must be set before ShowCurPanel, which reads it to pick the panel.
                m_curState = state;
                ShowCurPanel();
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(notOpenText);
            }
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IPlayerSysCallback.OnClickAddCoin()
    {
        PublicDialogSys.GetInstance().ShowSysTypeDialog((int)ESysTypeDialog.BuyCoin, null);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IPlayerSysCallback.OnClickAddMoney()
    {
        // Only a non-empty result is acted on here: the text is shown as a flash dialog.
        string notOpenText = PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_RECHARGE_LIMIT, null, null);
        if (!string.IsNullOrEmpty(notOpenText))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(notOpenText);
        }
    }

    void IPlayerSysCallback.ShowToggles(bool show)
    {
        // The toggles and the back button are shown or hidden together.
        m_playerSysUi.ShowToggles(show);
        m_playerSysUi.ShowBackBtn(show);
    }

    void IPlayerSysCallback.ShowTicket(bool show)
    {
        m_playerSysUi.ShowTicketBar(show);
    }

    void IPlayerSysCallback.RefreshSubSysTips()
    {
        ShowSubSysTips();
    }

    #endregion

    #region initizlize
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Maps server message names to handlers that unpack m_paraList. Several wing messages
        // reuse the fashion handlers. HandleBuyFashionCmd casts m_paraList[0] to List<int> and
        // HandleSynthEquip casts it to int, so a payload of another type throws
        // InvalidCastException.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandlePlayerStarUpCmd",(data)=>{ HandlePlayerStarUpCmd(data.m_paraList);} },
            {"HandleEquipFashionCmd",(data)=>{ HandleEquipFashionCmd(data.m_paraList);} },
            {"HandleEquipWingsCmd",(data)=>{ HandleEquipWingsCmd(data.m_paraList);} },
            {"HandleRemoveEquipWingsCmd",(data)=>{ HandleRemoveEquipWingsCmd(data.m_paraList);} },
            {"HandleSetShowAppearaceCmd",(data)=>{HandleSetShowAppearaceCmd();} },
            {"HandleFuseFashionCmd",(data)=> {HandleFuseFashionCmd(data.m_paraList);}},
            {"HandleFuseWingsCmd",(data)=> {HandleFuseWingsCmd(data.m_paraList);} },
            {"HandleSellFashionCmd",(data)=>{HandleSellFashionCmd(data.m_paraList);} },
            {"HandleSellWingsCmd",(data)=>{HandleSellFashionCmd(data.m_paraList);} },
            {"HandleBuyFashionCmd",(data)=>{HandleBuyFashionCmd((List<int>)data.m_paraList[0]);} },
            {"HandleBuyWingsArrayCmd",(data)=>{HandleBuyFashionCmd((List<int>)data.m_paraList[0]);} },
            {"HandleBaptizeRefineFashionCmd",(data)=>{HandleBaptizeRefineFashionCmd(data.m_paraList);} },
            {"HandleBaptizeRefineWingsCmd",(data)=>{HandleBaptizeRefineFashionCmd(data.m_paraList);} },
            {"HandleSynthEquip",(data)=>{RefreshSynthItem((int)data.m_paraList[0]);} },
            {"HandleFuseAppearaceStoneCmd",(data)=>{ HandleFuseAppearaceStoneCmd(data.m_paraList);} },
            {"HandleLockListCmd",(data)=>{ HandleLockListCmd(data.m_paraList);} },
            {"HandleDeleteFashionCmd",(data)=>{ HandleDeleteFashionCmd(data.m_paraList);} },
            {"HandleFuseWingsArrayCmd",(data)=>{ HandleFuseWingsArrayCmd(data.m_paraList);} },
            {"HandleFuseFashionArrayCmd",(data)=>{ HandleFuseFashionArrayCmd(data.m_paraList);} },
            {"HandleUnequipFashionCmd",(data)=>{ HandleUnequipFashionCmd(data.m_paraList);} },
            {"HandleMoneyChangeCmd",(serverData)=>{HandleMoneyChangeCmd();} },
            {"HandleCoinChangeCmd",(serverData)=>{HandleCoinChangeCmd();} },
            {"HandleDragEquipApperanceCmd",(serverData)=>{HandleDragEquipApperanceCmd(serverData.m_paraList);} },
        };
    }
    #endregion

    #region overide method
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        // The prefab root is shared by the UI and by every panel built next, and ExitSys destroys
        // it.
        m_playerSysGo = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerSys", EldaRaCore.GetIntance().GetUICameraGO());
        m_playerSysUi = new PlayerSysUI(m_playerSysGo, this);
        m_playerFashionSys = new PlayerFashionSys(m_playerSysGo,this);
        m_playerStarSys = new PlayerStarSys(m_playerSysGo);
        m_artifacySys = new ArtifactSys(m_playerSysGo, this);
        // Only a forward change with parameters picks the starting tab from m_childSysType;
        // otherwise the previous m_curState is kept.
        if (changeSysPara != null && changeSysPara.m_bForward)
        {
            m_curState = (PlayerSubState)changeSysPara.m_childSysType;
        }
        // Runs before EnterCheckSys and ShowCurPanel because it may replace m_curState with the
        // first open tab when the requested one is closed.
        ShowSubSysToggles();
        ELimitSystemType type;
        if (PlayerPredefine.SubSysDic.TryGetValue((int)m_curState, out type))
        {
            EldaRaCore.EnterCheckSys(type);
        }
        ShowCurPanel();
        ShowSubSysTips();
        RefreshMoney();
        m_playerSysUi.SetToggleValue(m_curState);
        //检测引导并执行
        GuideSys.GetInstance().CheckGuide(ESubSys.PlayerSystem, null, false);
        // Marks the current scene type as the player system in the data manager.
        EldaRaCore.GetIntance().GetDataMgr().m_currSceneType = ESceneType.SCENE_TYPE_PLAYER_SYSTEM;
    }

    public override void ExitSys()
    {
        base.ExitSys();
        // Panels are destroyed before the shared root object they were built on. The limit check
        // for the last shown tab is then released, matching the EnterCheckSys from EnterSys or
        // ChangeSubSys.
        if (m_playerStarSys != null)
        {
            m_playerStarSys.Destroy();
            m_playerStarSys = null;
        }
        if (m_playerFashionSys != null)
        {
            m_playerFashionSys.Destroy();
            m_playerFashionSys = null;
        }
        if (m_artifacySys != null)
        {
            m_artifacySys.OnDestroy();
            m_artifacySys = null;
        }
        SoulSys.GetInstance().DestroySys();
        GameObject.Destroy(m_playerSysGo);
        m_playerSysGo = null;
        m_playerSysUi = null;
        ELimitSystemType type;
        if (PlayerPredefine.SubSysDic.TryGetValue((int)m_curState, out type))
        {
            EldaRaCore.LeaveCheckSys(type);
        }
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        // The null checks cover updates arriving after ExitSys has cleared the panels.
        if (m_playerStarSys != null)
        {
            m_playerStarSys.Update(time);
        }
        if (m_playerFashionSys != null)
        {
            m_playerFashionSys.Update(time);
        }
        if (m_artifacySys != null)
        {
            m_artifacySys.OnUpdate(time);
        }
    }
    #endregion

    #region normal function method

    private void ShowSubSysToggles()
    {
        List<PlayerSubState> subSysList = new List<PlayerSubState>();
        Dictionary<int, ELimitSystemType> dic = PlayerPredefine.SubSysDic;
        // Collects the tabs whose limit is open, in SubSysDic enumeration order.
        foreach (var type in dic.Keys)
        {
            if (PubMethod.CheckSysOpen(dic[type]))
            {
                subSysList.Add((PlayerSubState)type);
            }
        }
        m_playerSysUi.ShowSubSysToggles(subSysList);
        // If the current tab is closed, the first open one is chosen; with no open tab, m_curState
        // stays as it was.
        if (subSysList.Count > 0 && !subSysList.Contains(m_curState))
        {
            m_curState = subSysList[0];
        }
    }

    private void ShowSubSysTips()
    {
        List<PlayerSubState> subStates = new List<PlayerSubState>();
        // Gathers every tab that should show a red dot. Each check is independent, so several dots
        // can be lit at once.
        if (PlayerPredefine.PlayerStarTips())
        {
            subStates.Add(PlayerSubState.Star);
        }
        if (PlayerPredefine.FashionTips(PlayerFashionType.Clothes))
        {
            subStates.Add(PlayerSubState.Clothes);
        }
        if (PlayerPredefine.FashionTips(PlayerFashionType.Wing))
        {
            subStates.Add(PlayerSubState.Wing);
        }

        Dictionary<int, bool> dicTips1 = new Dictionary<int, bool>();
        Dictionary<int, bool> dicTips2 = new Dictionary<int, bool>();
        bool GodCanUp = false;
        // Only GodCanUp is used here; the two dictionaries filled by GetRedPointState stay local.
        SoulDataHelp.GetRedPointState(ref dicTips1, ref dicTips2, ref GodCanUp);
        if (GodCanUp)
        {
            subStates.Add(PlayerSubState.Soul);
        }

        if (ArtifactSys.CheckHint())
        {
            subStates.Add(PlayerSubState.Artifact);
        }

        m_playerSysUi.ShowSubSysTips(subStates);
    }

    private void ShowCurPanel()
    {
        // Each branch enters the chosen panel and clears the others. The artifact branch hides the
        // others through Exit and PanelActive(false) instead of destroying them.
        if (m_curState == PlayerSubState.Clothes || m_curState == PlayerSubState.Wing)
        {
            m_playerFashionSys.Enter(m_curState);
            m_playerStarSys.Destroy();
            SoulSys.GetInstance().DestroySys();
            m_artifacySys.OnDestroy();
        }
        else if (m_curState == PlayerSubState.Soul)
        {
            // The soul panel receives a callback that recomputes the tab red dots whenever it
            // fires.
            SoulSys.GetInstance().EnterSys(m_playerSysGo, () =>
            {
                ShowSubSysTips();
            });
            m_playerFashionSys.Destroy();
            m_playerStarSys.Destroy();
            m_artifacySys.OnDestroy();
        }
        else if (m_curState == PlayerSubState.Star)
        {
            m_playerStarSys.Enter();
            m_playerFashionSys.Destroy();
            SoulSys.GetInstance().DestroySys();
            m_artifacySys.OnDestroy();
        }
        else if (m_curState == PlayerSubState.Artifact)
        {
            m_artifacySys.Enter();
            m_playerFashionSys.Exit();
            m_playerStarSys.Exit();
            SoulSys.GetInstance().PanelActive(false);
        }
        // The background is hidden only on the star tab.
        m_playerSysUi.ShowBgSprite(m_curState != PlayerSubState.Star);
    }

    private void RefreshMoney()
    {
        // Without a player, all three amounts show 0.
        double coin = 0;
        double money = 0;
        double ticket = 0;
        SUserPlayer user_player = EldaRaCore.GetIntance().player_;
        if (user_player != null)
        {
            coin = user_player.coin_;
            money = user_player.money_;
            ticket = user_player.appearace_ticket_num_;
        }
        m_playerSysUi.RefreshMoney(coin, money, ticket);
    }

    protected override bool HandleMessageImpl(GameEvent evt)
    {
        // The money labels are refreshed after every message the base class reports as handled.
        bool result = base.HandleMessageImpl(evt);
        if (result)
        {
            RefreshMoney();
        }
        return result;
    }

    private void HandlePlayerStarUpCmd(List<object> para)
    {
        // Tips are recomputed before the star panel handles the level-up.
        ShowSubSysTips();
        m_playerStarSys.HandlePlayerStarUpCmd(para);
    }

    private void HandleEquipFashionCmd(List<object> para)
    {
        m_playerFashionSys.HandleEquipFashionCmd(para);
    }

    private void HandleEquipWingsCmd(List<object> para)
    {
        m_playerFashionSys.HandleEquipFashionCmd(para);
    }

    private void HandleRemoveEquipWingsCmd(List<object> para)
    {
        // Removing wings goes through the same unequip path as fashions.
        m_playerFashionSys.HandleUnequipFashionCmd(para);
    }

    private void HandleSetShowAppearaceCmd()
    {
        m_playerFashionSys.HandleSetShowAppearaceCmd();
    }

    private void HandleFuseFashionCmd(List<object> para)
    {
        m_playerFashionSys.HandleFuseFashionCmd(para);
    }

    private void HandleFuseWingsCmd(List<object> para)
    {
        m_playerFashionSys.HandleFuseFashionCmd(para);
    }

    private void HandleSellFashionCmd(List<object> para)
    {
        m_playerFashionSys.HandleSellFashionCmd(para);
    }

    private void HandleBuyFashionCmd(List<int> id)
    {
        m_playerFashionSys.HandleBuyFashionCmd(id);
    }

    /// <summary>
    /// 洗练
    /// </summary>
    /// <param name="para"></param>
    private void HandleBaptizeRefineFashionCmd(List<object> para)
    {
        m_playerFashionSys.HandleBaptizeRefineFashionCmd(para);
    }

    private void RefreshSynthItem(int id)
    {
        m_playerFashionSys.RefreshSynthItem(id);
    }
    /// <summary>
    /// 时装外形星钻融合
    /// </summary>
    /// <param name="para"></param>
    private void HandleFuseAppearaceStoneCmd(List<object> para)
    {
        m_playerFashionSys.HandleFuseAppearaceStoneCmd(para);
    }

    private void HandleLockListCmd(List<object> para)
    {
    }

    private void HandleDeleteFashionCmd(List<object> para)
    {
        m_playerFashionSys.HandleDeleteFashionCmd(para);
    }
    private void HandleMoneyChangeCmd()
    {
    }
    private void HandleCoinChangeCmd()
    {
    }
    /// <summary>
    /// 处理翅膀进行批量融合
    /// </summary>
    /// <param name="para"></param>
    private void HandleFuseWingsArrayCmd(List<object> para)
    {
        // Batch wing fusion goes through the fashion batch handler, like the other wing messages.
        m_playerFashionSys.HandleFuseFashionArrayCmd(para);
    }

    private void HandleFuseFashionArrayCmd(List<object> para)
    {
        m_playerFashionSys.HandleFuseFashionArrayCmd(para);
    }

    private void HandleUnequipFashionCmd(List<object> para)
    {
        m_playerFashionSys.HandleUnequipFashionCmd(para);
    }

    private void HandleDragEquipApperanceCmd(List<object> para)
    {
        m_playerFashionSys.HandleDragEquipApperanceCmd(para);
    }

    #endregion

    private PlayerSysUI m_playerSysUi;
    /// <summary>
    /// Holds default(PlayerSubState) until EnterSys or a tab change sets it. ExitSys does not reset
    /// it, so it carries over when this instance is entered again.
    /// </summary>
    private PlayerSubState m_curState;

    private GameObject m_playerSysGo;

    private PlayerFashionSys m_playerFashionSys;
    private PlayerStarSys m_playerStarSys;
    //神器
    private ArtifactSys m_artifacySys;
}
