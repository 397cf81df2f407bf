/*
 * Runs the main lobby screen. EnterSys builds or reuses the lobby UI and the NPC talk dialog, sets
 * up a group of activity managers, asks the server for data, and sets every lobby button, red dot
 * and "new" mark. UpdateSys then polls several pieces of timed state: the delayed red-tip check,
 * the queue of newly opened systems, the clicked-player timeout, the level-change loading bar and
 * the bulletin texture count. Clicks from the lobby UI arrive through the explicit
 * LobbySysCallBack methods. Scene clicks and server pushes arrive through HandleMessageImpl. Both
 * usually end in PubMethod.ChangeSysCheckOpen, which changes system or returns a warning to flash.
 * ExitSys destroys the UI objects, so the next EnterSys rebuilds them.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using static TGEnum;
using UnityEngine;

/// <summary>
/// Implements both callback interfaces explicitly, so their handlers can only be reached through an
/// interface reference. The UI objects get one because EnterSys and ShowBulletinTexture pass `this`
/// to them. Calls from inside the class cast `this` to LobbySysCallBack for the same reason.
/// </summary>
public class LobbySys : SubSysBase, IBulletinBoardUICallback, LobbySysCallBack
{
    /// <summary>
    /// Resource paths for the lobby UI root and the task box prefab. Both are loaded in EnterSys
    /// only when m_lobbySysUi is null.
    /// </summary>
    public const string m_lobbySystem = "LobbySys/LobbySystem";
    public const string m_LobbyTaskBox = "LobbySys/LobbyTaskBox";
    private const int KeepShowClickPlayer = 120;
    /// <summary>
    /// One second. UpdateSys divides the elapsed loading time by 1.0, so the level-change progress
    /// bar reaches 1 one second after ChangeLevel starts it.
    /// </summary>
    private const double EXIT_LOADINT_TIME_LENGTH = 1d;
    private const string SERVERNOTICENAME = "serverNotice.txt";
    /// <summary>
    /// Created lazily in EnterSys and set to null in ExitSys. Handlers that can run while the lobby
    /// is not entered check it for null, and HandleMessageImpl ignores every event while it is
    /// null.
    /// </summary>
    public LobbySysUI m_lobbySysUi;
    /// <summary>
    /// NPC conversation dialog shared by the generic, special-NPC and family dialogs. EnterSys
    /// creates it once with HideDialogUI as its close callback and hides it at once; ExitSys
    /// destroys it.
    /// </summary>
    private NewSysOpenTalkDialog m_talkDialog;
    /// <summary>
    /// Name of the scene object last clicked. OprClickOpenSys opens it only after m_movehitObjName
    /// reports the same name, which means the player has reached it; the value is then cleared.
    /// </summary>
    private string m_clickHitObj;
    /// <summary>
    /// Name of the scene object the local player has reached, set from HitLocalPlayerEvent. It is
    /// also set to the clicked name straight away when CheckNeedOpenAndMove returns true.
    /// </summary>
    private string m_movehitObjName;
    /// <summary>
    /// NPC name requested by code rather than by a click (task, guide, family chamber or shop). It
    /// takes precedence in OprClickOpenSys and is cleared when it is consumed or when the player
    /// moves manually after the guide has finished.
    /// </summary>
    private string m_specifiedTargetName;
    /// <summary>
    /// System chosen from a button or NPC dialog. It is kept across the optional exit camera fade
    /// so ExitCameraFadeEnd knows which system to open.
    /// </summary>
    private ELimitSystemType m_limitType;
    /// <summary>
    /// Copied from lobby GuideEvents; true once the guide has finished. It decides whether
    /// EasyTouch is re-enabled after dialogs close and whether manual movement cancels pending
    /// targets.
    /// </summary>
    private bool m_isLobbyGuideFinish;
    private RewardRollDialogUI m_rewardRollDialogUI;
    /// <summary>
    /// Set when leaving the lobby with a camera fade. The next EnterSys in the LOBBY level plays
    /// the reverse fade and clears the flag.
    /// </summary>
    private bool m_playCameraFade;
    /// <summary>
    /// Target subsystems that get a fade-out before switching. It starts empty in the constructor;
    /// PlayerCameraFadeExit fades only when the target system is in this list.
    /// </summary>
    private List<ESubSys> m_playeCameraFadeSysList;
    /// <summary>
    /// Whether the side menu is expanded. The toggle red dot is shown only while this is false, and
    /// a new-system animation forces it to true first.
    /// </summary>
    private bool m_menuOpen;
    private bool m_openTask;
    private int m_selectTaskId;
    /// <summary>
    /// Task id the task list should scroll to for a guide step. ShowTask consumes it and resets it
    /// to -1. The field starts at 0, so the first ShowTask also looks for TaskId 0 before resetting
    /// it.
    /// </summary>
    private int m_moveToSpecialId;
    /// <summary>
    /// Guide step waiting for the task list to finish refreshing. ResetFinish points the guide at
    /// the matching task entry and then clears this field.
    /// </summary>
    private GuideStep m_guideStep;
    /// <summary>
    /// Systems that became open since the last check; SetBtnShow fills it. ShowNewOpen removes one
    /// entry at a time from the front and plays its opening animation, while the button stays
    /// hidden until then.
    /// </summary>
    private List<SLimitSystemData> m_openInfoList;
    /// <summary>
    /// Maps NPC collider names to a custom button-list builder and click handler. ShowDialogUI uses
    /// them in place of the generic OnBtnGroupsEvents flow.
    /// </summary>
    private Dictionary<string, SpecialDialogFunc> m_specialNpcDic;
    /// <summary>
    /// True while the entry camera fade plays. UpdateSys does not start queued new-system
    /// animations until EnterCameraFadeEnd clears it.
    /// </summary>
    private bool m_waitCameraFade;
    /// <summary>
    /// Player last reported by a MultiplayerEvent with opreateType 0. The avatar appears in the UI,
    /// and UpdateSys hides it 120 seconds after m_showClickPlayerStartTime.
    /// </summary>
    private LobbyPlayerInfo m_curClickPlayer;
    private float m_showClickPlayerStartTime;
    /// <summary>
    /// Start time of the level-change loading bar. Values above 0 make UpdateSys push progress to
    /// LoadingUIMgr; EnterSys and ChangeLevel reset it to -1 first.
    /// </summary>
    private double m_exitLoadingStartTime;
    /// <summary>
    /// Bulletin images in the order their loads completed. RealShowBulletinTexture starts at index
    /// 0, and OnNextBulletin walks forward until the end hides the bulletin.
    /// </summary>
    private List<Texture2D> m_bulletinTextures;
    private int m_textureIndex;
    private float m_nextTime;
    /// <summary>
    /// Seconds accumulated from Time.deltaTime. Once it reaches 60, UpdateSys resets it and
    /// re-evaluates the time-bound buttons, so those buttons refresh about once a minute.
    /// </summary>
    private float timer2;
    /// <summary>
    /// Set on a forward entry. CheckRedTip and CheckNewTip return early while it is true, and
    /// UpdateSys clears it and runs both one second after entry.
    /// </summary>
    private bool m_waitingCheckRedTips;
    /// <summary>
    /// Key in receive_pvp_list_ of the PK invite with the longest remaining time, or -1 when there
    /// is none. The key is also passed to getDateTime as that invite's expiry.
    /// </summary>
    private long m_curPkIndex;
    private bool isCallBack;
    /// <summary>
    /// System the lobby was entered from, copied from the ChangeSysPara in EnterSys.
    /// </summary>
    private ESubSys m_lastSys;
    /// <summary>
    /// Text notice board shown before the bulletin images. Closing it, or failing to create its
    /// object, continues with RealShowBulletinTexture.
    /// </summary>
    private BulletinBoardUI m_bulletinBoardUI;
    /// <summary>
    /// Set through SetHasReceiveResetRealNameFlag. RefreshBtnAutonymShow reads it to decide whether
    /// to show the real-name button while real_name_flag_ is 0.
    /// </summary>
    private bool m_hasReceiveResetRealNameFlag;
    /// <summary>
    /// Task id passed in through LobbySysPara, or -1. When it is positive, EnterSys picks the scene
    /// level the task needs and then runs the task; it also suppresses the shop move-NPC jump.
    /// </summary>
    private int m_enterTaskId = -1;
    /// <summary>
    /// Systems already open for the NPC dialog currently shown. Button index i of the generic
    /// dialog maps to entry i, and any index past the end is the explain button.
    /// </summary>
    private List<SLimitSystemData> m_npcOpenInfoList = new List<SLimitSystemData>();
    /// <summary>
    /// Absolute time, on the m_stateTime clock, at which UpdateSys calls ShowNewOpen; -1 means
    /// nothing is scheduled. A positive value also stops ShowNewOpen from starting an animation
    /// directly.
    /// </summary>
    private float m_newSysOpenDelayTime = -1f;
    private bool m_showPrayOpenDialog = true;
    /// <summary>
    /// True until the team info request is sent once; EnterSys sends it and clears the flag. A
    /// HandleNetworkDrop server command sets it again, so the request repeats on the next entry.
    /// </summary>
    private bool SendTeamInfoMsg = true;
    /// <summary>
    /// Bulletin loads still outstanding. It is -1 when idle, set to the bulletin count when loading
    /// starts, and decremented by each load callback. ShowBulletinTexture acts once when it reaches
    /// 0 and then sets it back to -1.
    /// </summary>
    private int m_loadTextureCount = -1;
    /// <summary>
    /// Makes EnterSys send getFishPondConfigInfo only on the first entry for this object.
    /// </summary>
    private bool onceFishingData = true;
    /// <summary>
    /// Notice text for the bulletin board. When it is empty, ShowBulletinTexture goes straight to
    /// the image bulletins.
    /// </summary>
    private string m_serverNotice = string.Empty;
    /// <summary>
    /// Visibility of the left-side lobby buttons, toggled by LeftBtnsShowOrHide. It outlives
    /// ExitSys, so EnterSys re-hides the buttons on a rebuilt UI.
    /// </summary>
    private bool IsbtnsShow = true;

    /// <summary>
    /// Registers as the LOBBY subsystem with the menu and task panel expanded. It also builds the
    /// table of four special NPCs whose dialogs replace the generic system-button dialog.
    /// </summary>
    public LobbySys()
        : base(ESubSys.LOBBY)
    {
        m_playeCameraFadeSysList = new List<ESubSys>();
        m_openTask = true;
        m_menuOpen = true;
        LobbySys obj = this;
        Dictionary<string, SpecialDialogFunc> dic = new Dictionary<string, SpecialDialogFunc>();
        // Each entry pairs a button-list builder, run before the dialog opens, with the click
        // handler it matches. The builder's button order has to match the indices the handler
        // tests.
        dic.Add("Npc_XiaHouDun", new SpecialDialogFunc
        {
            EventHandleFunc = ExpeditionHandleMsg,
            BtnListFunc = SetExpeditionAddBtn
        });
        dic.Add("Npc_HuLaoZhengBa", new SpecialDialogFunc
        {
            EventHandleFunc = PVPHandleMsg,
            BtnListFunc = SetPvPDialogAddBtn
        });
        dic.Add("Npc_DaQiao", new SpecialDialogFunc
        {
            EventHandleFunc = FamilyHandleMsg,
            BtnListFunc = SetFamilyDialogAddBtn
        });
        dic.Add("Npc_LvBu", new SpecialDialogFunc
        {
            EventHandleFunc = ArenaHandleMsg,
            BtnListFunc = SetArenaDialogAddBtn
        });
        obj.m_specialNpcDic = dic;
        m_bulletinTextures = new List<Texture2D>();
    }

    /// <summary>
    /// Routes a click on a system collider or lobby button. The name maps to one or more system
    /// entries. A single dialog-type system opens its dialog or flashes its lock warning. A single
    /// "Button_" system fades out and switches. Anything else opens an NPC dialog. In all of these,
    /// CheckOpen returning null is treated as open.
    /// </summary>
    void LobbySysCallBack.ChangeSystem(string objName)
    {
        if (m_lobbySysUi != null)
        {
            // Collapses the popup button box first so it does not stay over whatever opens next.
            m_lobbySysUi.ShowPopupBtnBox(false);
        }
        // A null or empty list means the name belongs to no system, and the click does nothing.
        List<SLimitSystemData> openInfoList = NewSysOpenDialog.GetSysOpenInfoByColliderName(objName);
        if (openInfoList != null && openInfoList.Count > 0)
        {
            SLimitSystemData sLimitSystemData = openInfoList[0];
            ELimitSystemType systemType = (ELimitSystemType)sLimitSystemData.guid_;
            // Dialog-type systems open a system-type dialog and not a subsystem. With more than
            // one entry the click falls through to the NPC dialog path.
            if (PubMethod.IsDialogType(systemType) && openInfoList.Count == 1)
            {
                SLimitSystemData sLimitSystemData2 = NewSysOpenDialog.GetInstance().CheckOpen(systemType);
                if (sLimitSystemData2 == null)
                {
                    ShowSysTypeDialog(PubMethod.GetDialogType(systemType));
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(PubMethod.GetUnOpenWarningString(sLimitSystemData2));
                }
            }
            else if (objName.Contains("Button_") && openInfoList.Count == 1)
            {
                // A non-null result means the system is still locked; its warning text comes from
                // the returned data.
                SLimitSystemData sLimitSystemData3 = NewSysOpenDialog.GetInstance().CheckOpen(systemType);
                if (sLimitSystemData3 != null)
                {
                    string unOpenWarningString = PubMethod.GetUnOpenWarningString(sLimitSystemData3);
                    PublicDialogSys.GetInstance().ShowFlashDialog(unOpenWarningString);
                }
                else
                {
                    // Saved before the fade because ExitCameraFadeEnd reads it later to call
                    // ChangeSysOpr. EasyTouch is turned off first so the player cannot move during
                    // the transition.
                    m_limitType = systemType;
                    ShowEasyTouch(false);
                    PlayerCameraFadeExit();
                }
            }
            else
            {
                // Several systems share this collider, or the name is an NPC, so the talk dialog
                // lists the open systems as buttons.
                ShowDialogUI(openInfoList, objName);
            }
        }
    }

    void LobbySysCallBack.OnActivityClick(GameObject go)
    {
        ChangeSysOpr(ELimitSystemType.EMBEDDED_ACTIVITY_WELFARE);
    }

    void LobbySysCallBack.OnHeadClick()
    {
        ChangeSysWithPara(new SettingSysPara(false));
    }

    void LobbySysCallBack.OnRewardClick(GameObject go)
    {
        // Sends the competitive-activity info request before showing the welfare window, so the
        // reply can fill it.
        EldaRaCore.HandleGMCmd("getCompetitiveActivityInfo");
        WelfareSysManager.getInstance().show();
    }

    void LobbySysCallBack.OnUpgradeClick(GameObject go)
    {
        SecretarySysDialog.GetInstance().Show();
    }

    void LobbySysCallBack.OnBeautyClick(GameObject go)
    {
        LobbyBeautyMgr.GetInstance().ShowLobbyBeautyDialog();
        // The beauty button is hidden as soon as its dialog opens. EnterSys and the
        // RefreshLobbyBeautyActive message can show it again.
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Beauty, false);
    }

    void LobbySysCallBack.OnMailClick(GameObject go)
    {
        m_lobbySysUi.ShowPopupBtnBox(false);
        ChangeSysOpr(ELimitSystemType.MAIL);
    }

    void LobbySysCallBack.OnBtnShop(GameObject go)
    {
        m_lobbySysUi.ShowPopupBtnBox(false);
        // Reads the shop tab chosen elsewhere, then resets it so the next click falls back to the
        // default tab. The tab is mapped to a limit type; NONE means no shop system matches that
        // tab, and only an error is logged.
        EShopType lobbyButtonShowType = NewSysOpenDialog.GetInstance().GetLobbyButtonShowType();
        NewSysOpenDialog.GetInstance().ResetLobbyBtnShopType();
        ELimitSystemType eLimitSystemType = PubMethod.GetELimitSystemType(new ChangeSysPara(true, ESubSys.SHOP, (int)lobbyButtonShowType));
        if (eLimitSystemType != ELimitSystemType.NONE)
        {
            ChangeSysOpr(eLimitSystemType);
        }
        else
        {
            EldaRaCore.LogError("找不到商店的LimitType shopType:" + lobbyButtonShowType);
        }
    }

    void LobbySysCallBack.OnChargeClick(GameObject go)
    {
        // ChangeSysCheckOpen returns text only when the switch cannot happen; that text is
        // flashed. An empty result means the switch was started.
        string empty = PubMethod.ChangeSysCheckOpen(ELimitSystemType.CHARGE, null, null);
        if (!string.IsNullOrEmpty(empty))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(empty);
        }
    }

    void LobbySysCallBack.OnTaskBoxClick(int Id)
    {
        int id = -1;
        // Ids not present in quests_ are ignored, so a stale task box does nothing.
        Dictionary<int, PlayerQuest> quests_ = game_client_.quests_;
        if (quests_.ContainsKey(Id))
        {
            id = Id;
        }
        if (id != -1)
        {
            HaveTaskEvent(id);
        }
    }

    void LobbySysCallBack.OnOpenMenuClick()
    {
        // The red-tip checks run again because the toggle red dot depends on m_menuOpen: it is
        // hidden while the menu is open.
        m_menuOpen = !m_menuOpen;
        m_lobbySysUi.ShowMenuBtn(m_menuOpen, false);
        CheckRedTip();
        CheckNewTip();
    }

    void LobbySysCallBack.ChangeTaskPanelState()
    {
        // Flips the task panel; the false argument passed to SetTaskState here and on the menu
        // toggle differs from the true EnterSys passes.
        m_openTask = !m_openTask;
        m_lobbySysUi.SetTaskState(m_openTask, false);
    }

    void LobbySysCallBack.OnBtnLotteryClick(GameObject go)
    {
        ChangeSysOpr(ELimitSystemType.EMBEDDED_LOTTERY);
    }

    void LobbySysCallBack.OnBtnBattleClick(GameObject go)
    {
        SceneSysPara para = new SceneSysPara(true);
        ChangeSysWithPara(para);
    }

    void LobbySysCallBack.OnHeroField(GameObject go)
    {
        ChangeSysWithPara(new ChangeSysPara(ESubSys.HERO_FIELD));
    }

    void LobbySysCallBack.OnBtnFamilyClick(GameObject go)
    {
        // Flashes the text returned when the server has closed the family system; an empty result
        // means the system is available.
        string str = PubMethod.IsServerCloseSys(ELimitSystemType.FAMILY, false);
        if (!string.IsNullOrEmpty(str))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(str);
        }
        else
        {
            m_lobbySysUi.ShowPopupBtnBox(false);
            // A family_id_ of 0 counts as not being in a family, so the family list opens. Members
            // go to the chamber's info page.
            if (game_client_.family_player_ != null && game_client_.family_player_.family_id_ != 0L)
            {
                Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0.0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
            }
            else
            {
                FamilyListSys.GetInstance().SetActive(true, 1);
            }
            // Advances the guide in case this click was a guided step.
            GuideSys.GetInstance().ExcuteNextGuide();
        }
    }

    void LobbySysCallBack.OnNearByClick(GameObject go)
    {
        // Nearby and clicked-player lists depend on the current level: FAMILY gives FamilyPlayer
        // and anything else LobbyPlayer.
        TGEnum.PlayerSceneEnum playerSceneShowType = GetPlayerSceneShowType();
        RoleClickManager.getInstance().showRoleListUI(playerSceneShowType);
    }

    void LobbySysCallBack.OnClickPlayer(GameObject go)
    {
        // Opens the function menu for the player saved from the last MultiplayerEvent. With no
        // saved player, the stale avatar is hidden.
        if (m_curClickPlayer != null)
        {
            bool isFriend = PubMethod.IsFriend(m_curClickPlayer.m_playerName);
            List<PlayerFunctionEnum> list = new List<PlayerFunctionEnum>();
            if (isFriend)
            {
                list.Add(PlayerFunctionEnum.ADDFriend);
            }
            TGEnum.PlayerSceneEnum playerSceneShowType = GetPlayerSceneShowType();
            RoleClickManager.getInstance().showFunctionUI(m_curClickPlayer, playerSceneShowType, Vector3.zero, list, false);
        }
        else
        {
            m_lobbySysUi.HideClickPlayer();
        }
    }

    void LobbySysCallBack.OnClickCarnival(GameObject go)
    {
        CarnivalSysManager.getInstance().Enter();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void LobbySysCallBack.OnClickFestiCarnival(GameObject go)
    {
        FestiCarnivalSysManager.getInstance().Enter();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void LobbySysCallBack.OnClickRegressPack(GameObject go)
    {
        RegressPackSysManager.getInstance().Enter();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void LobbySysCallBack.OnClickSortition(GameObject go)
    {
        SortitionSys.GetIns().InitPartyLeftTime(true);
    }

    void LobbySysCallBack.OnBackToLobby(GameObject go)
    {
        // Switches between the lobby and family levels; after the load, OnChangeLevelFinish
        // re-initialises the scene.
        ChangeLevel(OnChangeLevelFinish);
    }

    void LobbySysCallBack.OnBroadFinish()
    {
    }

    /// <summary>
    /// Moves to the next loaded bulletin image. Running past the last one closes the bulletin; for
    /// example, with 2 images, index 2 hides it.
    /// </summary>
    void LobbySysCallBack.OnNextBulletin()
    {
        m_textureIndex++;
        if (m_textureIndex >= m_bulletinTextures.Count)
        {
            m_lobbySysUi.ShowBulletin(false);
            return;
        }
        m_lobbySysUi.SetBulletinTexture(m_bulletinTextures[m_textureIndex]);
    }

    void LobbySysCallBack.OnShowSetting()
    {
        ChangeSysWithPara(new SettingSysPara(false));
    }

    void LobbySysCallBack.OnFirstCharge()
    {
        FirstChargeSysManager.getInstance().show();
    }

    void LobbySysCallBack.OnOnlineTime()
    {
        OnLineTimeSysManager.getInstance().show();
    }

    void LobbySysCallBack.OnPveEnterBtn(GameObject go)
    {
        SpecialEnterSysDialog.GetInstance().Show("pve", OnToLobbySpecifiedNpc);
    }

    void LobbySysCallBack.OnPvpEnterBtn(GameObject go)
    {
        SpecialEnterSysDialog.GetInstance().Show("pvp", OnToLobbySpecifiedNpc);
    }

    void LobbySysCallBack.OnTimeGod()
    {
        // Only an exactly empty result counts as open here; any other text is flashed.
        var web = PubMethod.IsServerCloseSys(ELimitSystemType.TIME_BOUND, false);
        if (web == string.Empty)
        {
            TimeGodSys.GetInstance().Enter();
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(web);
        }
    }

    void LobbySysCallBack.OnRealTimePvp(GameObject go)
    {
        // Walks the player to the NPC that hosts the current real-time PvP system. Nothing happens
        // when the system has no info entry.
        SLimitSystemData sysInfo = NewSysOpenDialog.GetInstance().GetSysInfo(PVPNew.PVPSys.m_pvpOpenInfo.limitType);
        if (sysInfo != null)
        {
            OnToLobbySpecifiedNpc(sysInfo.npc_name_);
        }
    }

    void LobbySysCallBack.OnTeamPve(GameObject go)
    {
        SLimitSystemData sysInfo = NewSysOpenDialog.GetInstance().GetSysInfo(ELimitSystemType.MATCH_PVE);
        if (sysInfo != null)
        {
            OnToLobbySpecifiedNpc(sysInfo.npc_name_);
        }
    }

    void LobbySysCallBack.OnVipPrivilegeClick(GameObject go)
    {
        // Sets the flag before switching so the charge system can tell the request came from the
        // VIP privilege button; the switch opens tab 1.
        TChargeSysMgr.GetInstance().bVipPrivilegeClick = true;
        ChangeSysWithPara(new ChangeSysPara(true, ESubSys.CHARGE, 1));
    }

    void LobbySysCallBack.OnLuckyCat(GameObject go)
    {
        EldaRaCore.HandleGMCmd("requestFortuneCat 1 0");
    }

    void LobbySysCallBack.OnIndiana(GameObject go)
    {
        EldaRaCore.HandleGMCmd("requestSnatchInfo 1");
    }

    void LobbySysCallBack.OnRedPacketRebate(GameObject go)
    {
        RedPacketRebateSysManager.getInstance().show();
    }

    void LobbySysCallBack.OnGroupon(GameObject go)
    {
        EldaRaCore.HandleGMCmd("getGroupPurchaseInfo");
    }

    void LobbySysCallBack.OnBtnPK(GameObject go)
    {
        // Requires a selected invite that is still in receive_pvp_list_; otherwise a flash error
        // is shown.
        if (m_curPkIndex > 0L && game_client_.receive_pvp_list_ != null && game_client_.receive_pvp_list_.ContainsKey(m_curPkIndex))
        {
            Locate_PlayerInfo_Pack locate_PlayerInfo_Pack = game_client_.receive_pvp_list_[m_curPkIndex];
            // The invite key is converted to a DateTime and compared with server_time. For
            // example, an expiry 45 seconds after server_time gives leftTime 45 for the dialog
            // countdown.
            DateTime dateTime = getDateTime((double)m_curPkIndex);
            int leftTime = (int)(dateTime - server_time).TotalSeconds;
            NormalPlayerHeadData normalPlayerHeadData = new NormalPlayerHeadData();
            normalPlayerHeadData.BattleValue = locate_PlayerInfo_Pack.com_fight_ability_.ToString();
            normalPlayerHeadData.FamilyName = locate_PlayerInfo_Pack.family_name_;
            normalPlayerHeadData.HeadIcon = PubMethod.GetPlayerIconMaterialById(locate_PlayerInfo_Pack.headIcon_id_, false);
            normalPlayerHeadData.Level = locate_PlayerInfo_Pack.lev_.ToString();
            normalPlayerHeadData.PlayerName = locate_PlayerInfo_Pack.name_;
            normalPlayerHeadData.VipLevel = locate_PlayerInfo_Pack.vip_;
            InvitePKDialog.GetInstance().Show(normalPlayerHeadData, leftTime, OnPKDialogBtnClick);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("切磋数据错误。");
        }
    }

    void LobbySysCallBack.OnZeroBtn(GameObject go)
    {
        ZeroRewardDialog.GetInstance().Show(false);
    }

    void LobbySysCallBack.OnFarmBtn(GameObject go)
    {
        m_lobbySysUi.ShowPopupBtnBox(false);
        ChangeSysWithPara(new ChangeSysPara(ESubSys.FARM));
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void LobbySysCallBack.OnExitFamily(GameObject go)
    {
        // Exits the family chamber toward the other level: LOBBY when currently in FAMILY,
        // otherwise FAMILY.
        LevelIdx levelIdx = (LobbySceneMgr.m_curIdx == LevelIdx.FAMILY) ? LevelIdx.LOBBY : LevelIdx.FAMILY;
        Family.FamilySysChamber.FamilySysChamber.Getinstance().ExitToLobby(levelIdx);
    }

    void LobbySysCallBack.OnSocialClick(GameObject go)
    {
        m_lobbySysUi.ShowPopupBtnBox(true);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void LobbySysCallBack.OnTencentJoyClub(GameObject go)
    {
    }

    void LobbySysCallBack.OnQQVip(GameObject go)
    {
        QQVipGiftSys.GetInstance().EnterSys();
    }

    void LobbySysCallBack.OnFmailyGuideToNpc()
    {
        // Takes the NPC name left by the family chamber and clears the static value, so the same
        // name cannot start a second walk later.
        m_specifiedTargetName = Family.FamilySysChamber.FamilySysChamber.m_npcName;
        m_clickHitObj = Family.FamilySysChamber.FamilySysChamber.m_npcName;
        Family.FamilySysChamber.FamilySysChamber.m_npcName = string.Empty;
        GuideToSpecified();
    }

    void LobbySysCallBack.OnCommunityClick(GameObject go)
    {
        m_lobbySysUi.ShowCommunityPopupBtnBox(true);
    }

    void LobbySysCallBack.OnWebsite(GameObject go)
    {
    }

    void LobbySysCallBack.OnGameCenter(GameObject go)
    {
    }

    void LobbySysCallBack.OnTribe(GameObject go)
    {
    }

    void LobbySysCallBack.OnFamilyActiveElement(GameObject go)
    {
        string wxGroupId = PubMethod.GetWxGroupId();
        PubMethod.SendMsgToWxGroup(wxGroupId);
    }

    void LobbySysCallBack.OnLotteryBoxClick(GameObject go)
    {
        ChangeSysOpr(ELimitSystemType.JEWELRY_BOX);
    }

    void LobbySysCallBack.OnFriendBtnClick(GameObject go)
    {
        ChangeSysOpr(ELimitSystemType.FRIEND);
    }

    void LobbySysCallBack.OnGetPlayerPoint(GameObject go)
    {
        // Opens the embedded welfare activity on tab 1 of ACTIVE, or flashes the returned warning.
        string text = PubMethod.ChangeSysCheckOpen(ELimitSystemType.EMBEDDED_ACTIVITY_WELFARE, new ChangeSysPara(true, ESubSys.ACTIVE, 1), null);
        if (!string.IsNullOrEmpty(text))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(text);
        }
    }

    void LobbySysCallBack.OnBtnWXCenterClick(GameObject go)
    {
        m_lobbySysUi.CreatWXcenterPrivilrgrPanel();
    }

    void LobbySysCallBack.OnSelectRewardGiveClick(GameObject go)
    {
        SelectRewardGaveYouSys.GetInstance().Enter();
    }

    void LobbySysCallBack.OnBtnAutonymClick(GameObject go)
    {
        RealNameAuthenticationDialog.getInstance().Show();
    }

    void LobbySysCallBack.LeftBtnsShowOrHide(GameObject go)
    {
        // Flips and stores the visibility so a later EnterSys can restore it on a new UI.
        IsbtnsShow = !IsbtnsShow;
        m_lobbySysUi.BtnsShowOrHide(IsbtnsShow, false);
    }

    void LobbySysCallBack.OnWelcomeBack(GameObject go)
    {
        BackFlowBulletinDialogMgr.GetInstance().Show();
    }

    void LobbySysCallBack.OnBindAccount(GameObject go)
    {
        Msdk.WGPlatform.Instance.BindGuestUser();
    }

    void IBulletinBoardUICallback.CloseBulletinBoard()
    {
        // Destroys the notice board and then shows the image bulletins, so notice text always
        // comes before the images.
        if (m_bulletinBoardUI != null)
        {
            m_bulletinBoardUI.Destroy();
            m_bulletinBoardUI = null;
        }
        RealShowBulletinTexture();
    }

    /// <summary>
    /// Subscribes to the event types HandleMessageImpl branches on. An event type missing here is
    /// not delivered, even if a branch exists for it.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]{EventMainType.SystemMessageEvent,EventMainType.ClickFuncModelEvent,EventMainType.HitLocalPlayerEvent,EventMainType.LobbyRefreshRedTip,EventMainType.LobbyRefreshNewMark,EventMainType.LobbyRefreshPlayerInfo,EventMainType.FromServer,EventMainType.LobbyRefreshOpenInfo,EventMainType.GuideEvent,EventMainType.EasyTouch,EventMainType.UserOprMoveEvent,EventMainType.LobbyDialogGoEvent,EventMainType.MultiplayerEvent,EventMainType.RoleFunctionEvent,EventMainType.CommonAlertWinEvent,EventMainType.LobbyNPCGuide,EventMainType.MSDKEvent,EventMainType.RefreshSortitionEnter});
    }

    /// <summary>
    /// Prepares the lobby each time it is entered. It resets per-entry state, reads the task id
    /// from the parameter, initialises the scene in the right level, builds or reuses the UI and
    /// refreshes every button. It then plays the entry fade or the new-system queue, and finally
    /// handles pending family, robber and server requests. The order matters in several places: the
    /// scene index must be set before LobbySceneMgr.Init, and the UI must exist before any button
    /// call.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        PublicDialogSys.GetInstance().HideTextDialog();
        base.EnterSys(time, changeSysPara);
        // Clears leftover registrations from a fight and leaves the previous scene before the
        // lobby scene is set up.
        PubMethod.DeleteResourcePathRegister_FightingDotClear();
        EldaRaCore.LeaveScene();
        m_loadTextureCount = -1;
        // Each accessor is called only for its side effect; the returned instances are discarded.
        ActivityMixSysManager.getInstance();
        PlayPointRewardManager.Instance();
        SpurtRewardManager.Instance();
        ChargeRewardManager.Instance();
        CostReturnManager.Instance();
        VipDayManager.Instance();
        ActivityMonthcardSysManager.getInstance();
        RedPacketRebateSysManager.getInstance();
        ResourceExchangeSysManager.getInstance();
        TimeLimitDiscountMgr.Instance();
        GrouponSysMrg.getInstance().GetInfo();
        ChestSysMgr.getInstance();
        ShareGiftMgr.getInstance();
        LuckyCatSys.GetInstance();
        LuckyDayDialog instance = LuckyDayDialog.Instance;
        IndianaSys.GetInstance();
        SwearingPkSys.GetInstance();
        CollectionItemActivitySys.GetInstance();
        TravelInChinaSys.GetInstance();
        FishingSys.GetInstance();
        DoubleRevenueSys.GetInstance();
        ChaosFightSys.getInstance();
        JewelBoxMgr.GetInstance();
        // Sends the conquer sync only when the system is open, which here means CheckOpen returns
        // null, and the client already has conquer data.
        if (NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.CONQUER_ISLAND) == null && game_client_.conquer_system_ != null)
        {
            ConquerSystem.sendSyncInfoMessage(game_client_.conquer_system_.sys_token_, game_client_.conquer_system_.getStage());
        }
        if (onceFishingData)
        {
            EldaRaCore.HandleGMCmd("getFishPondConfigInfo");
            onceFishingData = false;
        }
        // Per-entry timers and flags are reset, so nothing from the previous visit fires after
        // re-entry.
        m_newSysOpenDelayTime = -1f;
        m_showClickPlayerStartTime = -1f;
        m_isLobbyGuideFinish = true;
        m_enterTaskId = -1;
        // A missing parameter becomes a LobbySysPara with task id -1. The task id is copied and
        // then set to -1 in the parameter, so the same parameter object does not rerun the task.
        if (changeSysPara == null)
        {
            changeSysPara = new LobbySysPara(true, -1);
        }
        if (changeSysPara is LobbySysPara)
        {
            m_enterTaskId = ((LobbySysPara)changeSysPara).m_taskId;
            ((LobbySysPara)changeSysPara).m_taskId = -1;
        }
        // When the scene objects do not exist yet, the level the task needs is chosen before Init
        // loads it. TypeMax means the task needs no specific level.
        if (m_enterTaskId > 0)
        {
            LevelIdx enterTaskNeedIdx = GetEnterTaskNeedIdx();
            if (enterTaskNeedIdx != LevelIdx.TypeMax && !LobbySceneMgr.GetInstance().CheckLobbySceneGoExist())
            {
                LobbySceneMgr.m_curIdx = enterTaskNeedIdx;
                LobbySceneMgr.GetInstance().ReSetLocalPos();
            }
        }
        LobbySceneMgr.GetInstance().Init(time);
        // Gives the scene manager the callback that shows the exit-family button.
        LobbySceneMgr.GetInstance().GetExitFamilyAction(ShowExitFamilyBtn);

        GameObject cameraObj = EldaRaCore.GetIntance().GetUICameraGO();
        // The UI is built only once per enter/exit cycle, because ExitSys sets it to null.
        if (m_lobbySysUi == null)
        {
            GameObject lobbyGO = PubMethod.GetInstanceGObyPath(m_lobbySystem, cameraObj);
            GameObject taskBoxPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_LobbyTaskBox);
            m_lobbySysUi = new LobbySysUI(this, lobbyGO, taskBoxPrefab);
        }
        m_lobbySysUi.Show(true);
        // The UI may be newly built, so a hidden state stored in IsbtnsShow is applied again.
        if (!IsbtnsShow)
        {
            m_lobbySysUi.BtnsShowOrHide(false, true);
        }
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(CommonEventData.CreateShowTopUIEvent(true));
        // Created on the first entry with HideDialogUI as its close callback and hidden right
        // away, so it starts closed.
        if (m_talkDialog == null)
        {
            m_talkDialog = new NewSysOpenTalkDialog(HideDialogUI);
            m_talkDialog.HideDialog();
        }
        EldaRaCore.LeaveCheckSys(ELimitSystemType.SYSTEM_MIN);
        // Requests family player info when none is cached. Members whose active set is missing
        // also trigger the pray-data request.
        if (game_client_.family_player_ == null)
        {
            EldaRaCore.HandleGMCmd(string.Format("familyPlayerInfoRequest {0}", 0));
        }
        if (game_client_.family_player_ != null && game_client_.family_player_.family_id_ != 0L && game_client_.family_player_activeset_ == null)
        {
            EldaRaCore.HandleGMCmd("familyEnterPray");
            FamilyFeteSysPredefine.isGetData = true;
        }
        m_lobbySysUi.SetPlayerInfo(PubMethod.GetLocalPlayerHead());
        m_clickHitObj = string.Empty;
        m_movehitObjName = string.Empty;
        // These checks run before m_waitingCheckRedTips is set below, so they apply at once; on a
        // forward entry UpdateSys repeats them after one second.
        CheckRedTip();
        CheckNewTip();
        m_lastSys = changeSysPara.m_lastSys;
        if (changeSysPara.m_bForward)
        {
            m_waitingCheckRedTips = true;
        }
        // Runs the task handed in by the caller after the task list and buttons exist.
        if (m_enterTaskId > 0)
        {
            HaveTaskEvent(m_enterTaskId);
        }
        PVPNew.PVPSys.InitPvpOpenInfo();
        SortitionSys.GetIns().InitPartyLeftTime(false);
        // ShowMenuBtn returns the animation length, so the first new-system animation waits for
        // the menu. For example, state time 10 plus 0.4 gives 10.4.
        if (m_menuOpen)
        {
            m_newSysOpenDelayTime = (float)m_stateTime + m_lobbySysUi.ShowMenuBtn(m_menuOpen, true);
        }
        if (SendTeamInfoMsg)
        {
            TeamSysMgr.GetInstance().SendTeamInfoMsg();
            SendTeamInfoMsg = false;
        }
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.OpenActivity, CarnivalSysManager.getInstance().systemOpen());
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.OpenFestiActivity, FestiCarnivalSysManager.getInstance().systemOpen());
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.BtnRegressPack, RegressPackSysManager.getInstance().systemOpen());
        DailyDiscountSysManager.getInstance();
        OnLineTimeSysManager.getInstance().GetOnlineTimeActive(m_lobbySysUi.onlineRemainTimeActive, m_lobbySysUi.ShowOnlineRemainTime);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.OnLineReward, OnLineTimeSysManager.getInstance().m_sysStatus);
        FightRankDialogMgr.GetInstance();
        bool show = !FightRankDialogMgr.GetInstance().isOver;
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.FightRank, show);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.FamilyRobber, false);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.FamilyGodBless, false);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.FamilyActiveElement, false);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Beauty, LobbyBeautyMgr.GetInstance().IsActive());
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Sortition, SortitionSys.GetIns().IsOpenSortition());
        // The PK button is hidden first; CheckShowPkBtn below shows it again only when an invite
        // is still valid.
        m_lobbySysUi.HidePKBtn();
        CheckFirstChargeShow();
        SetPlayerBasicInfo();
        ShowTask();
        SetBtnShow();
        CheckMailShow();
        CheckShowPkBtn();
        // The entry fade and the new-system queue run only in the LOBBY level. With a pending
        // fade, EasyTouch stays off and ShowNewOpen waits for EnterCameraFadeEnd.
        if (LobbySceneMgr.m_curIdx == LevelIdx.LOBBY)
        {
            m_waitCameraFade = false;
            if (m_playCameraFade)
            {
                m_waitCameraFade = true;
                m_playCameraFade = false;
                ShowEasyTouch(false);
                m_lobbySysUi.PlayCameraFade(1f, 0f, 1f, EnterCameraFadeEnd);
            }
            else
            {
                ShowNewOpen();
            }
        }
        // Stops any loading-bar progress left over from a level change before this entry.
        m_exitLoadingStartTime = -1f;

        #region 军团处理
        // Checks family invites and gets the family red-dot state. The same call passes
        // GuideToSpecified as a callback, so the chamber can start a walk later.
        Family.FamilySysChamber.FamilySysChamber.Getinstance().CheckFamilyInvite();
        Family.FamilySysChamber.FamilySysChamber.Getinstance().GetCallBtnActive(ShowFamilyBtnRedPoint, GuideToSpecified);
        // A family NPC name left by the chamber is followed only on backward navigation. The
        // static name is cleared so it is used once.
        if (!changeSysPara.m_bForward && !string.IsNullOrEmpty(Family.FamilySysChamber.FamilySysChamber.m_npcName))
        {
            m_specifiedTargetName = Family.FamilySysChamber.FamilySysChamber.m_npcName;
            m_clickHitObj = Family.FamilySysChamber.FamilySysChamber.m_npcName;
            Family.FamilySysChamber.FamilySysChamber.m_npcName = string.Empty;
            GuideToSpecified();
        }
        #endregion

        ForeshowMgr.GetInstance().Show();

        m_lobbySysUi.ShowBulletin(false);
        ChatDialogMgr.GetInstance().RefreshMyId();
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.TimeGod, TimeGodSys.GetInstance().m_isOpen);
        DestinyActiveShowMgr.GetInstance();
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.LuckyCat, LuckyCatSys.GetInstance().isShow);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Groupon, GrouponSysMrg.getInstance().isShow);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.DropItemRanking, CollectionItemActivitySys.GetInstance().isShow);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Indiana, IndianaSys.GetInstance().isShow);
        if (RedPacketRebateSysManager.getInstance().stage == 1 || RedPacketRebateSysManager.getInstance().stage == 2)
        {
            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.RedPacketRebate, true);
        }
        else
        {
            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.RedPacketRebate, false);
        }
        // The shop move-NPC request is ignored when a task already chose where to go, so the two
        // walks do not compete.
        if (m_enterTaskId <= 0)
        {
            string moveNpc = ShopOpenDialog.GetInstance().GetMoveNpc();
            if (!string.IsNullOrEmpty(moveNpc))
            {
                OnToLobbySpecifiedNpc(moveNpc, LevelIdx.LOBBY);
            }
        }
        CheckTimeBoundBtn();
        CheckZeroBtn();
        FamilyExpelHandleMgr.GetInstance();
        EldaRaCore.GetIntance().GetDataMgr().isOpenForAddtimes = true;
        EldaRaCore.GetIntance().GetDataMgr().isOpenForRefreshStore = true;
        // Runs the one-time server requests for this login session.
        CheckFirstEnterLobby();
        if (game_client_.war_soul_bag_ == null)
        {
            EldaRaCore.HandleGMCmd("getAllWarSoulState");
        }
        EldaRaCore.GetIntance().GetSubSys<PracticedSys>().RequestDataFromServer();

        //进入大厅判断好友申请 直接进入到军团界面
        if (Family.FamilySysChamber.FamilySysChamber.Getinstance().m_isFrend)
        {
            Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
            Family.FamilySysChamber.FamilySysChamber.Getinstance().m_isFrend = false;
        }
        //军团守护进入情况处理
        if (LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
        {
            if (!FamilyRobberSys.getinstance().m_isOnlyEnter)
            {
                FamilyRobberSys.getinstance().Enter(true);
            }
        }
        // With no robber countdown guid, the countdown is requested again and its fight and enter
        // flags are reset.
        if (RobberCoutdate.GetInstance().m_guid_count == 0)
        {
            RobberCoutdate.GetInstance().SendRobberCoutdateCMd0();
            RobberCoutdate.GetInstance().m_exitfighted = false;
            RobberCoutdate.GetInstance().m_RobberEnter = false;
        }
        ShowExitFamilyBtn();
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.SelectRewardGive, SelectRewardGaveYouSys.GetInstance().m_sysStatue);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.SelectRewardGive, SelectRewardGaveYouSys.GetInstance().m_sysRedStatue);
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.WelcomeBack, BackFlowBulletinDialogMgr.GetInstance().ShowBtn());
        // The friend subsystem may be missing, in which case its request is skipped.
        NewFriendSystem subSys = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.FRIEND);
        if (subSys != null)
        {
            subSys.ReqMsg();
        }
        // Marks the current scene as the lobby, with no scene data id.
        EldaRaCore.GetIntance().GetDataMgr().m_currSceneType = ESceneType.BACK_LOBBY;
        EldaRaCore.GetIntance().GetDataMgr().m_currSceneDataId = -1;
        // The wishing tree info is requested only when that system passes the open check and no
        // info is cached.
        var checkWarning = PubMethod.CheckSysOpenWithWarningString(ELimitSystemType.WISHING_TREE, true, true);
        if (string.IsNullOrEmpty(checkWarning))
        {
            if (game_client_.m_homeWishTreeInfo == null)
                EldaRaCore.HandleGMCmd("getWishingTreeInfo 0");
        }
        RefreshBtnAutonymShow();
    }

    /// <summary>
    /// Finds the running LobbySys through the subsystem lookup and stores the flag on it. It does
    /// nothing when the lobby subsystem is missing, and it does not refresh the button itself.
    /// </summary>
    public static void SetHasReceiveResetRealNameFlag(bool receive)
    {
        LobbySys subSys = EldaRaCore.GetIntance().GetSubSys<LobbySys>();
        if (subSys != null)
        {
            subSys.m_hasReceiveResetRealNameFlag = receive;
        }
    }

    /// <summary>
    /// The button shows when real_name_flag_ is 1, or when it is 0 and a reset flag has been
    /// received. Other flag values hide it, as does a missing player.
    /// </summary>
    private void RefreshBtnAutonymShow()
    {
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.BtnAutonym, player != null && ((m_hasReceiveResetRealNameFlag && player.real_name_flag_ == 0) || player.real_name_flag_ == 1));
    }

    public void RefreshFriendRedPoint()
    {
        // The friend check runs even without a UI; only the red dot update needs m_lobbySysUi.
        bool show = PubMethod.CheckRetTips(ELimitSystemType.FRIEND);
        if (m_lobbySysUi != null)
        {
            m_lobbySysUi.SetRedTipActived(LobbyBtnType.FriendTip, show);
        }
    }

    /// <summary>
    /// isEnterLobby lives in the shared data manager. These requests therefore go out on the first
    /// lobby entry only, not on every EnterSys.
    /// </summary>
    private void CheckFirstEnterLobby()
    {
        if (!EldaRaCore.GetIntance().GetDataMgr().isEnterLobby)
        {
            EldaRaCore.GetIntance().GetDataMgr().isEnterLobby = true;
            EldaRaCore.HandleGMCmd("dungeon_query");
            EldaRaCore.HandleGMCmd("reqestAddTimes");
            EldaRaCore.HandleGMCmd("reqestShopRefresh");
            EldaRaCore.HandleGMCmd("shakeStateOnActive");
            EldaRaCore.HandleGMCmd("getTreasureSysInfo");
            ActivityMixSysManager.getInstance().SendGetStatusCmd();
            LuckyDayDialog.Instance.SendRequestLuckStatusCmd();
            EldaRaCore.HandleGMCmd("loginAlready");
            EldaRaCore.HandleGMCmd("getDoubleDropActivityInfo");
        }
    }

    private void CheckZeroBtn()
    {
        // A flag value of exactly 1 shows the zero button; any other value hides it.
        int idipZeroProfitFlag = ClientImport.getIDIPZeroProfitFlag(game_client_.local_client_id_);
        this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.ZeroBtn, idipZeroProfitFlag == 1);
    }

    /// <summary>
    /// Re-evaluates buttons whose visibility depends on time or level. EnterSys calls it, UpdateSys
    /// calls it every 60 seconds and OnFamilyActivity calls it when the player has no family.
    /// </summary>
    private void CheckTimeBoundBtn()
    {
        if (this.m_lobbySysUi == null)
        {
            return;
        }
        // The real-time PvP button is updated only when PvP open info exists; otherwise it keeps
        // its current state.
        if (PVPNew.PVPSys.m_pvpOpenInfo != null)
        {
            this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.RealTimePvp, PubMethod.CheckSysOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType, true));
        }
        this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.TeamPvE, PubMethod.CheckSysOpen(ELimitSystemType.MATCH_PVE, true));
        // The family bless button needs family membership, a bless-open value of 1 and the LOBBY
        // level.
        if (game_client_.family_player_ != null && game_client_.family_player_.family_id_ != 0L)
        {
            int familyActiveOpen = game_client_.GetFamilyActiveOpen(2);
            int blessOpen = game_client_.GetFamilyActiveOpen((int)FamilyActivityType.BLESS);
            int familyActiveOpen3 = game_client_.GetFamilyActiveOpen(0);
            this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.FamilyGodBless, blessOpen == 1 && LobbySceneMgr.m_curIdx == LevelIdx.LOBBY);
        }

        // The VIP privilege button is hidden once the player meets either the level limit or the
        // VIP limit from the global variables. Below both limits, the IsIosReview flag decides.
        if (game_client_.player_ != null && (game_client_.player_.player_level_ >= (int)ClientImport.getGlobalVar("GV_VipPrivileteBtnLvLimit") || game_client_.player_.player_vip_level_ >= (int)ClientImport.getGlobalVar("GV_VipPrivileteBtnVipLimit")))
        {
            this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.BtnVipPrivelege, false);
        }
        else
        {
            this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.BtnVipPrivelege, !EldaRaCore.GetIntance().IsIosReview);
        }

        // The player-point button shows while some schedule points can still be collected.
        this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.GetPlayerPoint, ScheduleDialog.HasPlayerPointCanGet());
    }

    private void CheckSortitionBtn()
    {
        // Re-evaluates the sortition button when a RefreshSortitionEnter event arrives.
        this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Sortition, SortitionSys.GetIns().IsOpenSortition());
    }

    private void CheckFirstChargeShow()
    {
        // First-charge states 0 and 3 hide the button; any other state shows it.
        bool show = game_client_.player_.first_charge_state_ != 3 && game_client_.player_.first_charge_state_ != 0;
        this.m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.FirstCharge, show);
    }

    /// <summary>
    /// Refreshes the header and the scrolling tips for the player's level. Without the tips config
    /// the list is empty. Nothing happens without a player or a UI.
    /// </summary>
    private void SetPlayerBasicInfo()
    {
        if (game_client_.player_ != null && m_lobbySysUi != null)
        {
            m_lobbySysUi.SetPlayerInfo(PubMethod.GetLocalPlayerHead());
            LobbyTipsConfigMap localDataMap = TGLocalDataManager.GetLocalDataMap<LobbyTipsConfigMap>();
            List<string> tipsList = new List<string>();
            if (localDataMap != null)
            {
                tipsList = localDataMap.GetTipsList(game_client_.player_.player_level_);
            }

            m_lobbySysUi.SetTipsStrList(tipsList);
        }
    }

    /// <summary>
    /// Polled every frame by UpdateSys, and acts only when all bulletin loads have reported back
    /// (count 0). It then sets the count to -1 so it runs once, and shows the notice board first or
    /// the images directly.
    /// </summary>
    private void ShowBulletinTexture()
    {
        if (m_loadTextureCount == 0)
        {
            m_loadTextureCount = -1;
            if (!string.IsNullOrEmpty(m_serverNotice))
            {
                if (m_bulletinBoardUI == null)
                {
                    // The board is created asynchronously. A null object falls back to the images,
                    // so the images still appear when the board fails.
                    BulletinBoardUI.CreateBulletinBoardUIGo(delegate (GameObject go)
                    {
                        if (go != null)
                        {
                            m_bulletinBoardUI = new BulletinBoardUI(go, this);
                            m_bulletinBoardUI.SetTitle("公告");
                            m_bulletinBoardUI.SetContent(m_serverNotice);
                        }
                        else
                        {
                            RealShowBulletinTexture();
                        }
                    });
                }
            }
            else
            {
                RealShowBulletinTexture();
            }
        }
    }

    private void RealShowBulletinTexture()
    {
        // Always restarts at the first image; with no loaded images, nothing is shown.
        m_textureIndex = 0;
        if (m_bulletinTextures.Count > m_textureIndex)
        {
            m_lobbySysUi.ShowBulletin(true);
            m_lobbySysUi.SetBulletinTexture(m_bulletinTextures[m_textureIndex]);
        }
    }

    /// <summary>
    /// Starts async loads of the image bulletins that suit the player's level, VIP level and server
    /// time. Nothing in this file calls it.
    /// </summary>
    private void ShowBulletin()
    {
        BulletinDataMap localDataMap = TGLocalDataManager.GetLocalDataMap<BulletinDataMap>();
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (localDataMap != null && player != null)
        {
            List<BulletinData> bulletinData = localDataMap.GetBulletinData(player.player_level_, player.player_vip_level_, server_time);
            if (bulletinData == null)
            {
                return;
            }
            // The count is set before any load starts. Each callback decrements it even when its
            // texture is null, so the count still reaches 0 after a failed load. An empty list
            // gives 0 at once, and the next frame shows nothing.
            m_loadTextureCount = bulletinData.Count;
            m_bulletinTextures.Clear();
            for (int i = 0; i < bulletinData.Count; i++)
            {
                // Textures are appended in completion order, which need not match bulletinData
                // order.
                EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate(bulletinData[i].fileName, string.Empty, AssetType.AT_Texture, delegate (UnityEngine.Object texture)
                {
                    if (texture != null)
                    {
                        m_bulletinTextures.Add(texture as Texture2D);
                    }
                    m_loadTextureCount--;
                }, true);
            }
        }
    }

    private void ShowFamilyBtnRedPoint(bool active)
    {
        if (m_lobbySysUi != null)
        {
            m_lobbySysUi.SetRedTipActived(LobbyBtnType.Family, active);
        }
    }

    /// <summary>
    /// 触发军团战守护时显示返回家园按钮
    /// </summary>
    private void ShowExitFamilyBtn()
    {
        // The UI decides from its own state whether the button actually appears; this only
        // forwards the call while a UI exists.
        if (m_lobbySysUi != null)
        {
            m_lobbySysUi.ShowExitFamilyBtn();
        }
    }

    /// <summary>
    /// Hides every gated button and then shows the ones already open, except the newly opened
    /// systems kept in m_openInfoList. Those stay hidden until ShowNewOpen plays their animation.
    /// </summary>
    private void SetBtnShow()
    {
        m_openInfoList = NewSysOpenDialog.GetInstance().GetRemoveOpenInfo();
        this.m_lobbySysUi.HideAllCheckOpenBtn(game_client_.getAllLimitSystemData());
        // A copy is used so removing the new entries does not change the client's own list.
        List<SLimitSystemData> list = new List<SLimitSystemData>(game_client_.getAllLimitSystemData());
        if (this.m_openInfoList != null)
        {
            for (int i = 0; i < m_openInfoList.Count; i++)
            {
                int index = -1;
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].guid_ == m_openInfoList[i].guid_)
                    {
                        index = j;
                        break;
                    }
                }
                list.RemoveAt(index);
            }
        }
        m_lobbySysUi.SetLobbyAlreadyOpenBtnActive(list);
    }

    /// <summary>
    /// Shows the PK button for the valid invite with the most time left. For example, invites with
    /// 30 and 80 seconds left select the 80-second one. Expired invites are skipped, and
    /// m_curPkIndex stays -1 when none remain.
    /// </summary>
    private void CheckShowPkBtn()
    {
        m_lobbySysUi.HidePKBtn();
        int remainTime = 0;
        m_curPkIndex = -1L;
        if (game_client_.receive_pvp_list_ != null)
        {
            foreach (KeyValuePair<long, Locate_PlayerInfo_Pack> invite in game_client_.receive_pvp_list_)
            {
                DateTime dateTime = getDateTime(invite.Key);
                if (dateTime > server_time)
                {
                    int inviteRemainTime = (int)((dateTime - server_time).TotalSeconds);
                    if (remainTime < inviteRemainTime)
                    {
                        m_curPkIndex = invite.Key;
                        remainTime = inviteRemainTime;
                    }
                }
            }
        }
        if (remainTime > 0)
        {
            m_lobbySysUi.ShowPKBtn(remainTime);
        }
    }

    /// <summary>
    /// Plays the next queued new-system animation. A collapsed menu is expanded first and the
    /// animation is deferred until the menu finishes. With an empty queue, NewOpenFinish runs at
    /// once, which leads to the guide check.
    /// </summary>
    private void ShowNewOpen()
    {
        if (m_openInfoList != null && m_openInfoList.Count > 0)
        {
            if (!m_menuOpen)
            {
                m_menuOpen = true;
                m_newSysOpenDelayTime = (float)m_stateTime + m_lobbySysUi.ShowMenuBtn(m_menuOpen, true);
            }
            // Only when no delay is scheduled. The positive delay set just above defers the
            // animation to UpdateSys.
            if (m_newSysOpenDelayTime <= 0f)
            {
                SLimitSystemData data = m_openInfoList[0];
                m_openInfoList.RemoveAt(0);
                m_lobbySysUi.PlayOpen(data, NewOpenFinish);
            }
        }
        else
        {
            NewOpenFinish();
        }
    }

    /// <summary>
    /// Runs after each animation. Remaining entries are scheduled 0.1 seconds later; an empty queue
    /// clears the timer and starts the lobby guide check.
    /// </summary>
    private void NewOpenFinish()
    {
        if (m_openInfoList != null && m_openInfoList.Count > 0)
        {
            m_newSysOpenDelayTime = (float)m_stateTime + 0.1f;
        }
        else
        {
            EldaRaCore.Log("开始检查大厅是否有引导");
            m_newSysOpenDelayTime = -1f;
            CheckGuide();
        }
        m_lobbySysUi.ShowNewOpen(false);
    }

    /// <summary>
    /// Rebuilds the task panel. When a guide asked for a task, that task's list index is passed on
    /// (-1 when it is absent), and ResetFinish receives it after the refresh.
    /// </summary>
    private void ShowTask()
    {
        List<LobbyTaskDetailData> showTaskList = GetShowTaskList();
        if (showTaskList != null)
        {
            int index = -1;
            if (m_moveToSpecialId >= 0)
            {
                for (int i = 0; i < showTaskList.Count; i++)
                {
                    if (showTaskList[i].TaskId == m_moveToSpecialId)
                    {
                        index = i;
                        break;
                    }
                }
                m_moveToSpecialId = -1;
            }
            m_lobbySysUi.RefreshLobbyTaskList(showTaskList, index, ResetFinish);
            m_lobbySysUi.SetTaskState(m_openTask, true);
        }
    }

    private void CheckGuide()
    {
        // OnSpecialGuide runs only for guide steps that need a task entry found.
        GuideSys.GetInstance().CheckGuide(m_subSysType, OnSpecialGuide, false);
    }

    /// <summary>
    /// Steps with a positive SpecialId are kept, and the task list is refreshed so ResetFinish can
    /// find the entry. Any other step is reported with WrongGuide.
    /// </summary>
    private void OnSpecialGuide(GuideStep step)
    {
        bool wrongGuide = true;
        if (step.SpecialId > 0)
        {
            int specialId = step.SpecialId;
            m_moveToSpecialId = specialId;
            m_guideStep = step;
            ShowTask();
            wrongGuide = false;
        }
        if (wrongGuide)
        {
            GuideSys.GetInstance().WrongGuide();
        }
    }

    /// <summary>
    /// Runs after the task list refresh. It looks up the button path of the step's first guide id
    /// and asks the UI for that collider at the given index. It then shows the guide there, or
    /// reports WrongGuide when no collider is found. The step is cleared either way.
    /// </summary>
    private void ResetFinish(int index)
    {
        if (m_guideStep != null)
        {
            GuideBtnDataMap localDataMap = TGLocalDataManager.GetLocalDataMap<GuideBtnDataMap>();
            string objPath = string.Empty;
            // With no guide ids, or an id missing from the config, objPath stays empty and the UI
            // lookup uses the index alone.
            if (m_guideStep.GuideIdList.Count > 0 && localDataMap.m_guideBtnInfos.ContainsKey(m_guideStep.GuideIdList[0]))
            {
                objPath = localDataMap.m_guideBtnInfos[m_guideStep.GuideIdList[0]].GuideObjPath;
            }
            BoxCollider2D specialBoxCollider = m_lobbySysUi.GetSpecialBoxCollider(index, objPath);
            if (specialBoxCollider != null)
            {
                GuideSys.GetInstance().ShowGuideDialog(specialBoxCollider, m_guideStep.Index);
            }
            else
            {
                GuideSys.GetInstance().WrongGuide();
            }
            m_guideStep = null;
        }
    }

    /// <summary>
    /// Per-frame driver. It updates the UI and timed checks, ticks the lobby scene and many
    /// activity managers, then runs the delayed new-system animation, the clicked-player timeout,
    /// the loading bar and the bulletin poll.
    /// </summary>
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        if (m_lobbySysUi != null)
        {
            m_lobbySysUi.Update(time);
            // The red-tip checks deferred by a forward entry run once, one second after
            // m_enterTime.
            if (m_waitingCheckRedTips && time - m_enterTime > 1.0)
            {
                m_waitingCheckRedTips = false;
                CheckRedTip();
                CheckNewTip();
            }
            // Uses Unity frame time, not the time argument, so this interval does not depend on
            // m_stateTime.
            timer2 += Time.deltaTime;
            if (timer2 >= 60)
            {
                timer2 = 0;
                CheckTimeBoundBtn();
            }
        }
        LobbySceneMgr.GetInstance().Update(time);
        CarnivalSysManager.getInstance().UpdateSys(time);
        FestiCarnivalSysManager.getInstance().UpdateSys(time);
        RegressPackSysManager.getInstance().UpdateSys(time);
        CollectionItemActivitySys.GetInstance().UpdateSys(time);
        EnhancePromotionMgr.Instance().UpdateSys(time);
        DoubleRevenueSys.GetInstance().UpdateSys(time);
        ActivityMixSysManager.getInstance().Update();
        PlayPointRewardManager.Instance().TimeUpdate();
        SpurtRewardManager.Instance().TimeUpdate();
        ChargeRewardManager.Instance().TimeUpdate();
        CostReturnManager.Instance().TimeUpdate();
        VipDayManager.Instance().TimeUpdate();
        SmallPaySysMgr.GetInstance().UpdateSys(time);
        TeamSysMgr.GetInstance().UpdateSys(time);
        FightRankDialogMgr.GetInstance().UpdateSys(time);

        AddChallengCountManager.getInstance().UpdateSys(time);
        VarietyStoreMgr.getInstance().UpdateSys(time);
        SoldesbyParisSysUI.GetInstance().UpdateTime();
        LazyUpMgr.GetInstance().UpdateSys(time);

        TimeLimitDiscountMgr.Instance().UpdateSys(time);

        ChaosFightSys.getInstance().update();

        // Fires the scheduled animation once its time has passed, but not during the entry camera
        // fade. The timer is cleared first so ShowNewOpen can schedule the next one.
        if (!m_waitCameraFade && m_newSysOpenDelayTime > 0f && m_newSysOpenDelayTime <= time)
        {
            m_newSysOpenDelayTime = -1f;
            ShowNewOpen();
        }
        // Hides the clicked-player avatar 120 seconds after it was shown; the -1 reset stops this
        // from firing again.
        if (m_showClickPlayerStartTime > 0f && time > m_showClickPlayerStartTime + 120f)
        {
            m_showClickPlayerStartTime = -1f;
            if (m_lobbySysUi != null)
            {
                m_lobbySysUi.HideClickPlayer();
            }
        }
        // Progress is elapsed seconds divided by 1.0. For example, 0.4 seconds after the start
        // gives 0.4; values past 1 are passed on as they are.
        if (m_exitLoadingStartTime > 0.0)
        {
            LoadingUIMgr.GetInstance().SetLoadingProgress((float)((time - m_exitLoadingStartTime) / 1.0));
        }
        ShowBulletinTexture();
    }

    public override void LateUpdateSys(double time)
    {
        base.LateUpdateSys(time);
        // The scene manager also needs the late-update pass after camera and character movement.
        LobbySceneMgr.GetInstance().LateUpdate(time);
    }

    /// <summary>
    /// Tears down everything EnterSys built. It destroys the UI and the talk dialog, clears the
    /// bulletin images and the delayed red-tip flag, and releases the activity managers' resources.
    /// The FAMILY level also exits the robber system. Fields such as m_menuOpen and IsbtnsShow are
    /// kept for the next entry.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();
        LobbySceneMgr.GetInstance().DestroySceneFake();
        LobbySceneMgr.GetInstance().HideSceneInfoAll();
        if (m_lobbySysUi != null)
        {
            m_lobbySysUi.DestroySystem();
            m_lobbySysUi = null;
        }
        if (m_talkDialog != null)
        {
            m_talkDialog.Destroy();
            m_talkDialog = null;
        }
        PublicDialogSys.GetInstance().HideAllSysTypeDialog();
        LazyUpMgr.GetInstance().DestoryRes();
        ForeshowMgr.GetInstance().DestoryRes();
        m_waitingCheckRedTips = false;
        m_bulletinTextures.Clear();
        RedPacketRebateSysManager.getInstance().hide();
        CollectionItemActivitySys.GetInstance().DestroySelf();
        GrouponSysMrg.getInstance().Destory();
        CarnivalSysManager.getInstance().Exit();
        FestiCarnivalSysManager.getInstance().Exit();
        LobbyBeautyMgr.GetInstance().DestroyRes();
        SecretarySysDialog.GetInstance().OnDestroy();
        TeamSysMgr.GetInstance().Destroy();

        if (LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
        {
            FamilyRobberSys.getinstance().ExitSys();
        }

        BackFlowBulletinDialogMgr.GetInstance().DesRes();

        if (m_bulletinBoardUI != null)
        {
            m_bulletinBoardUI.Destroy();
            m_bulletinBoardUI = null;
        }
    }

    /// <summary>
    /// Refreshes every lobby red dot. Card, bag, player info, task and social dots are also
    /// combined into `show` for the menu toggle, and social is friend, mail or farm. It is skipped
    /// while the delayed check is pending or no UI exists.
    /// </summary>
    public void CheckRedTip()
    {
        if (m_waitingCheckRedTips || m_lobbySysUi == null)
        {
            return;
        }
        bool show = false;
        bool redTip = false;
        redTip = PubMethod.CheckRetTips(ELimitSystemType.CARD);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.CardTip, redTip);
        show = (redTip || show);
        redTip = PubMethod.CheckRetTips(ELimitSystemType.BACK_PACK);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.BagTip, redTip);
        show = (redTip || show);
        redTip = PubMethod.CheckRetTips(ELimitSystemType.PLAYER_INFO);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.PlayerSysTip, redTip);
        show = (redTip || show);

        redTip = PubMethod.CheckRetTips(ELimitSystemType.TASK);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.TaskTip, redTip);
        show = (redTip || show);

        redTip = WelfareSysManager.getInstance().haveRedPoint();
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.RewardTip, redTip);

        redTip = RedPacketRebateSysManager.getInstance().haveRedPoint();
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.RedPacketRebate, redTip);

        redTip = PubMethod.CheckRetTips(ELimitSystemType.EMBEDDED_ACTIVITY_WELFARE);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.ActivityTip, redTip);

        m_lobbySysUi.SetRedTipActived(LobbyBtnType.OpenActivity, CarnivalSysManager.getInstance().canGetReward());
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.OpenFestiActivity, FestiCarnivalSysManager.getInstance().canGetReward());
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.BtnRegressPack, RegressPackSysManager.getInstance().canGetReward());

        redTip = PubMethod.CheckRetTips(ELimitSystemType.EMBEDDED_LOTTERY);
        // Unused normal or senior lottery coins turn the lottery dot on even when the system check
        // reports nothing.
        int inspectCoin = game_client_.player_.inspect_coin_;
        int inspectSeniorCoin = game_client_.player_.inspect_seniorcoin_;
        if (inspectCoin > 0 || inspectSeniorCoin > 0)
        {
            redTip = true;
        }
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.Lottery, redTip);

        bool socialRedTip = false;

        redTip = PubMethod.CheckRetTips(ELimitSystemType.FRIEND);
        socialRedTip = redTip;
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.FriendTip, redTip);

        socialRedTip = (socialRedTip || EMailDialogSys.CheckMailShow());

        redTip = PubMethod.CheckRetTips(ELimitSystemType.FARM);
        socialRedTip = (redTip || socialRedTip);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.Farm, redTip);

        m_lobbySysUi.SetRedTipActived(LobbyBtnType.BtnSocial, socialRedTip);
        show = (show || socialRedTip);

        // Only the dots gathered above affect the toggle, which appears only while the menu is
        // collapsed.
        ShowToggleRedTips(show);

        redTip = PubMethod.CheckRetTips(ELimitSystemType.SHOP);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.BtnShop, redTip);

        m_lobbySysUi.SetRedTipActived(LobbyBtnType.FirstCharge, FirstChargeSysManager.getInstance().CheckShowRedTips());
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.BtnPvE, SpecialEnterSysDialog.GetInstance().CheckShowRedTips("pve"));
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.BtnPvP, SpecialEnterSysDialog.GetInstance().CheckShowRedTips("pvp"));

        redTip = PubMethod.CheckRetTips(ELimitSystemType.CHARGE);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.BtnVipPrivelege, redTip);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.Upgrade, false);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.FightRank, FightRankDialogMgr.GetInstance().CheckShowRedTips());

        redTip = PubMethod.CheckRetTips(ELimitSystemType.FORGE);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.Rune, redTip);

        ShowFamilyBtnRedPoint(Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed);

        redTip = PubMethod.CheckRetTips(ELimitSystemType.JEWELRY_BOX);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.LotteryBox, redTip);

        redTip = PubMethod.CheckRetTips(ELimitSystemType.PET_SYSTEM);
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.Pet, redTip);

        m_lobbySysUi.SetRedTipActived(LobbyBtnType.WelcomeBack, BackFlowBulletinDialogMgr.GetInstance().ShowRedTips());
    }

    /// <summary>
    /// Refreshes the "new" corner marks on activity buttons. It is skipped while the delayed check
    /// after a forward entry is pending.
    /// </summary>
    public void CheckNewTip()
    {
        if (m_waitingCheckRedTips)
        {
            return;
        }
        bool newTip = false;
        newTip = WelfareSysManager.getInstance().haveNew();
        m_lobbySysUi.SetNewTipActived(LobbyBtnType.RewardTip, newTip);
        newTip = showNew(ActivityType.RED_PACKET_REBATE);
        m_lobbySysUi.SetNewTipActived(LobbyBtnType.RedPacketRebate, newTip);
        newTip = showNew(ActivityType.GROUP_PURCHASE);
        m_lobbySysUi.SetNewTipActived(LobbyBtnType.Groupon, newTip);
        newTip = showNew(ActivityType.SNATCH);
        m_lobbySysUi.SetNewTipActived(LobbyBtnType.Indiana, newTip);
        newTip = showNew(ActivityType.FORTUNE_CAT);
        m_lobbySysUi.SetNewTipActived(LobbyBtnType.LuckyCat, newTip);
        newTip = showNew(ActivityType.DROP_RANK);
        m_lobbySysUi.SetNewTipActived(LobbyBtnType.DropItemRanking, newTip);
    }

    /// <summary>
    /// An activity counts as new when its index entry has a non-empty corner mark and the player
    /// has not yet dismissed the mark in PreserveSetting. A missing entry counts as not new.
    /// </summary>
    private bool showNew(ActivityType type)
    {
        SActivityIndexItem indexItem = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(type);
        if (indexItem != null && indexItem.corner_mark_ != null && indexItem.corner_mark_ != string.Empty && !PreserveSetting.GetInstance().GetActivityNewMark(type))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Leaves the lobby for the system in m_limitType. The current rune sets are recorded once,
    /// guarded by a static flag. The switch then fades out first when the target subsystem is in
    /// m_playeCameraFadeSysList and happens at once otherwise.
    /// </summary>
    private void PlayerCameraFadeExit()
    {
        if (!FuWenSys.m_setNewRunes)
        {
            FuWenSys.SetCurHaveRunes();
            FuWenSys.SetCurEquipRunes();
            FuWenSys.m_setNewRunes = true;
        }
        ChangeSysPara changeSysPara = PubMethod.GetChangeSysPara(m_limitType);
        if (changeSysPara != null && m_playeCameraFadeSysList.Contains(changeSysPara.m_targetSys))
        {
            m_lobbySysUi.ShowFadeCollider(true);
            m_playCameraFade = true;
            m_lobbySysUi.PlayCameraFade(0f, 1f, 1f, ExitCameraFadeEnd);
        }
        else
        {
            ExitCameraFadeEnd();
        }
    }

    /// <summary>
    /// Builds the task panel list. Type 0 quests give the main task, and the last one met wins if
    /// there are several. Type 3 quests are branches, with reward-ready ones sorted first. The main
    /// task is then put at index 0. For example, branches [B1 no reward, B2 reward] plus main M
    /// give [M, B2, B1].
    /// </summary>
    private List<LobbyTaskDetailData> GetShowTaskList()
    {
        List<LobbyTaskDetailData> taskList = new List<LobbyTaskDetailData>();
        Dictionary<int, PlayerQuest> quests_ = game_client_.quests_;
        LobbyTaskDetailData mainTask = null;
        if (quests_ != null)
        {
            foreach (KeyValuePair<int, PlayerQuest> quest in quests_)
            {
                if (quest.Value.quest_data_.quest_type_ == 0)
                {
                    mainTask = GetShowTaskDetail(quest.Value);
                }
                else if (quest.Value.quest_data_.quest_type_ == 3)
                {
                    LobbyTaskDetailData branchTask = GetShowTaskDetail(quest.Value);
                    taskList.Add(branchTask);
                }
            }
        }
        // List.Sort is unstable, so branches with equal Reward may not keep dictionary order.
        taskList.Sort(delegate (LobbyTaskDetailData data0, LobbyTaskDetailData data1)
        {
            if (data0.Reward == data1.Reward)
            {
                return 0;
            }
            if (data0.Reward)
            {
                return -1;
            }
            if (data1.Reward)
            {
                return 1;
            }
            return 0;
        });
        if (mainTask != null)
        {
            taskList.Insert(0, mainTask);
        }
        return taskList;
    }

    private LobbyTaskDetailData GetShowTaskDetail(PlayerQuest quest)
    {
        LobbyTaskDetailData taskDetail = new LobbyTaskDetailData();
        taskDetail.TaskId = quest.quest_data_.quest_sid_;
        taskDetail.Title = quest.quest_data_.questTitle_;
        taskDetail.Content = quest.quest_data_.questDesc_;
        // Quest state 2 is treated as ready to hand in; HaveTaskEvent sends finishQuest for the
        // same state.
        taskDetail.Reward = quest.quest_state_ == 2;
        taskDetail.Selected = false;
        return taskDetail;
    }

    /// <summary>
    /// Handles a server-confirmed quest finish for main or branch quests only. It shows the
    /// rewards, rebuilds the task list and advances the guide. Other quest types are ignored.
    /// </summary>
    private void FinishQuest(PlayerQuest questData)
    {
        if (questData.quest_data_.quest_type_ != 0 && questData.quest_data_.quest_type_ != 3)
        {
            return;
        }
        if (m_rewardRollDialogUI == null)
        {
            GameObject cameraObj = EldaRaCore.GetIntance().GetUICameraGO();
            m_rewardRollDialogUI = new RewardRollDialogUI(cameraObj);
        }
        List<ItemNormalData> itemList = new List<ItemNormalData>();
        // Rewards are looked up by quest sid and converted with the "Plan1" item layout before the
        // reward box opens.
        List<PlayerReward> rewards = EldaRaCore.GetIntance().getRewards(questData.quest_data_.quest_sid_);
        for (int i = 0; i < rewards.Count; i++)
        {
            ItemNormalData itemData = PubMethod.GetItemNormalData(rewards[i], false, "Plan1");
            itemList.Add(itemData);
        }
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemList, false, null);
        ShowTask();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Acts on a task entry. Hand-in-ready quests send finishQuest. "no_npc" goes straight to the
    /// task's system. "open_sysdialog" opens the dialog given by go_type_. Any other non-empty
    /// value names the NPC to walk to.
    /// </summary>
    private void HaveTaskEvent(int id)
    {
        // The guide pointer is hidden before any branch runs, even for ids that turn out not to
        // exist.
        GuideSys.GetInstance().HideGuideTool(true);
        if (id > 0)
        {
            Dictionary<int, PlayerQuest> quests_ = game_client_.quests_;
            if (quests_.ContainsKey(id))
            {
                PlayerQuest quest = quests_[id];
                if (quest.quest_state_ == 2)
                {
                    EldaRaCore.HandleGMCmd("finishQuest " + id);
                }
                else if (quest.quest_data_.goOthers_ == "no_npc")
                {
                    PubMethod.OprTaskGoSys(id, true);
                }
                else if (quest.quest_data_.goOthers_ == "open_sysdialog")
                {
                    ShowSysTypeDialog(quest.quest_data_.go_type_);
                    GuideSys.GetInstance().ExcuteNextGuide();
                }
                else if (!string.IsNullOrEmpty(quest.quest_data_.goOthers_))
                {
                    // The format is "NpcName|Level". For example, "Npc_Guard|FAMILY" gives NPC
                    // Npc_Guard in the FAMILY level; a value without '|' is the NPC name in LOBBY.
                    // Enum.Parse ignores case and throws on names LevelIdx does not define.
                    string[] goParts = quest.quest_data_.goOthers_.Split(new char[] { '|' });
                    string npcName = quest.quest_data_.goOthers_;
                    LevelIdx levelIdx = LevelIdx.LOBBY;
                    if (goParts.Length >= 2)
                    {
                        npcName = goParts[0];
                        levelIdx = (LevelIdx)Enum.Parse(typeof(LevelIdx), goParts[1], true);
                    }
                    OnToLobbySpecifiedNpc(npcName, levelIdx);
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("不存在的任务:" + id);
            }
        }
    }

    /// <summary>
    /// Predicts which level the entry task will walk to, so EnterSys can load it first. TypeMax
    /// means no preference. Unlike HaveTaskEvent, it uses the level part only when family_data_
    /// shows a family id; otherwise the answer is LOBBY.
    /// </summary>
    private LevelIdx GetEnterTaskNeedIdx()
    {
        LevelIdx levelIdx = LevelIdx.TypeMax;
        if (m_enterTaskId > 0)
        {
            Dictionary<int, PlayerQuest> quests_ = game_client_.quests_;
            if (quests_.ContainsKey(m_enterTaskId))
            {
                PlayerQuest quest = quests_[m_enterTaskId];
                if (quest.quest_state_ != 2 && quest.quest_data_.goOthers_ != "no_npc" && quest.quest_data_.goOthers_ != "open_sysdialog" && !string.IsNullOrEmpty(quest.quest_data_.goOthers_))
                {
                    string[] goParts = quest.quest_data_.goOthers_.Split(new char[] { '|' });
                    levelIdx = LevelIdx.LOBBY;
                    if (goParts.Length >= 2 && game_client_.family_data_ != null && game_client_.family_data_.family_id_ != 0L)
                    {
                        levelIdx = (LevelIdx)Enum.Parse(typeof(LevelIdx), goParts[1], true);
                    }
                }
            }
        }
        return levelIdx;
    }

    private void OnChangeLevelFinish(int idx)
    {
        // Re-initialises the lobby scene with Unity time after a level load; the level index is
        // not used.
        LobbySceneMgr.GetInstance().Init(Time.time);
    }

    private void OnChangeLevelFinishToNpc(int idx)
    {
        // Used when a level change was needed to reach an NPC: the walk starts only after the new
        // level has loaded.
        OnChangeLevelFinish(idx);
        GuideToSpecified();
    }

    /// <summary>
    /// Starts reaching m_specifiedTargetName. When CheckNeedOpenAndMove returns true, the dialog
    /// opens at once through OprClickOpenSys. Otherwise the name is kept until HitLocalPlayerEvent
    /// reports it.
    /// </summary>
    private void GuideToSpecified()
    {
        if (!string.IsNullOrEmpty(m_specifiedTargetName) && LobbySceneMgr.GetInstance().CheckNeedOpenAndMove(m_specifiedTargetName))
        {
            m_clickHitObj = m_specifiedTargetName;
            m_movehitObjName = m_specifiedTargetName;
            m_specifiedTargetName = string.Empty;
            OprClickOpenSys();
        }
    }

    private void ShowSysTypeDialog(int type)
    {
        // Turns EasyTouch off and opens the system-type dialog through the open check; a returned
        // warning is flashed.
        ShowEasyTouch(false);
        string text = PubMethod.ChangeSysCheckOpen((ESysTypeDialog)type);
        if (!string.IsNullOrEmpty(text))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(text);
        }
    }

    /// <summary>
    /// Splits the system entries for an NPC into the open ones, which fill m_npcOpenInfoList and
    /// the button names, and the locked ones. The dialog key comes from the first entry. With some
    /// system open, the first open system's text is used; with none, a copy of the first text gets
    /// the lock warning. A missing dialog key leaves content null and prefabName empty.
    /// </summary>
    private void InitOpenList(List<SLimitSystemData> openInfoList, out List<string> btnNameList, out DialogContent content, out string prefabName)
    {
        m_npcOpenInfoList = new List<SLimitSystemData>();
        btnNameList = new List<string>();
        for (int i = 0; i < openInfoList.Count; i++)
        {
            if (NewSysOpenDialog.GetInstance().CheckOpen((ELimitSystemType)openInfoList[i].guid_) == null)
            {
                m_npcOpenInfoList.Add(openInfoList[i]);
                btnNameList.Add(openInfoList[i].btn_name_);
            }
        }
        DialogMap dialogMap = TGLocalDataManager.GetLocalDataMap<DialogMap>();
        content = null;
        prefabName = string.Empty;
        if (dialogMap.m_dialogs.ContainsKey(openInfoList[0].dialog_str_))
        {
            Dialog dialog = dialogMap.m_dialogs[openInfoList[0].dialog_str_];
            if (m_npcOpenInfoList.Count > 0)
            {
                content = dialogMap.GetDialogContent(m_npcOpenInfoList[0].dialog_str_, 0);
                dialog = dialogMap.m_dialogs[m_npcOpenInfoList[0].dialog_str_];
            }
            else
            {
                // The dialog content is copied before its text is replaced, so the shared config
                // entry is not changed.
                DialogContent dialogContent = dialogMap.GetDialogContent(openInfoList[0].dialog_str_, 0);
                content = new DialogContent(dialogContent);
                SLimitSystemData limitData = NewSysOpenDialog.GetInstance().CheckOpen((ELimitSystemType)openInfoList[0].guid_);
                if (limitData == null)
                {
                    limitData = openInfoList[0];
                }
                content.m_dialog = PubMethod.GetUnOpenWarningString(limitData);
            }
            // The NPC model comes from the first actor of the chosen dialog.
            prefabName = PubMethod.GetRealModelRes(dialog.m_actors[0]);
        }
    }

    /// <summary>
    /// Opens the NPC conversation for a collider name. Special NPCs adjust the buttons and use
    /// their own handler. Generic NPCs may skip the dialog entirely, fill in a default model and
    /// get an explain button. The dialog then opens with the guide tip and the button handler.
    /// </summary>
    private void ShowDialogUI(List<SLimitSystemData> openInfoList, string npcName)
    {
        ShowEasyTouch(false);
        List<string> btnNameList;
        DialogContent content;
        string prefabName;
        InitOpenList(openInfoList, out btnNameList, out content, out prefabName);
        Action<int, string> eventHandleFunc = OnBtnGroupsEvents;
        if (m_specialNpcDic != null && m_specialNpcDic.ContainsKey(npcName))
        {
            m_specialNpcDic[npcName].BtnListFunc(btnNameList);
            eventHandleFunc = m_specialNpcDic[npcName].EventHandleFunc;
        }
        else
        {
            // With no text to show, a single-system NPC jumps straight to button 0 as if it were
            // clicked. Multi-system NPCs with no content just close without a dialog.
            if (content == null || (openInfoList.Count == 1 && string.IsNullOrEmpty(content.m_dialog)))
            {
                if (openInfoList.Count == 1)
                {
                    eventHandleFunc(0, npcName);
                }
                return;
            }
            // "RankList" and an empty model name are mapped to fallback NPC models and display
            // names.
            if (prefabName == "RankList")
            {
                prefabName = "Npc_LvBu";
                content.m_name = "吕布";
            }
            if (string.IsNullOrEmpty(prefabName))
            {
                prefabName = "Npc_DaQiao";
                content.m_name = "大乔";
            }
            // The explain button goes after the system buttons, so OnBtnGroupsEvents reads any
            // index past m_npcOpenInfoList as the explain button.
            if (btnNameList.Count > 0)
            {
                string explainBtnName = NPCWordInstructionDialog.GetInstance().GetExplainBtnName(npcName);
                if (!string.IsNullOrEmpty(explainBtnName))
                {
                    btnNameList.Add(explainBtnName);
                }
            }
        }
        if (m_talkDialog != null)
        {
            // The guide tip appears only when this NPC is the one named for the current sysType,
            // at the position GetPos gives for that type.
            int sysType = EldaRaCore.GetIntance().GetDataMgr().sysType;
            string guideNpcName = GetNpcName(sysType);
            m_talkDialog.ShowDialog(content, prefabName, npcName);
            m_talkDialog.ShowTips(guideNpcName == npcName, GetPos(sysType));
            m_talkDialog.SetBtnGroupsEvents(eventHandleFunc, btnNameList);
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Looks up the guide tip position for the given sysType from the fixed table below. Types not
    /// listed give Vector3.zero.
    /// </summary>
    private Vector3 GetPos(int type)
    {
        Vector3 pos = Vector3.zero;
        switch (type)
        {
            case 21:
                pos = new Vector3(-222f, 100f, 0f);
                break;
            case 22:
                pos = new Vector3(-222f, 100f, 0f);
                break;
            case 42:
                pos = new Vector3(-222f, 275f, 0f);
                break;
            case 44:
                pos = new Vector3(-222f, 193f, 0f);
                break;
            case 45:
                pos = new Vector3(-222f, 193f, 0f);
                break;
            case 46:
                pos = new Vector3(-222f, 193f, 0f);
                break;
            case 47:
                pos = new Vector3(-222f, 190f, 0f);
                break;
            case 48:
                pos = new Vector3(-222f, 97f, 0f);
                break;
            case 59:
                pos = new Vector3(-222f, 104f, 0f);
                break;
        }
        return pos;
    }

    /// <summary>
    /// Looks up the NPC the guide tip belongs to for the given sysType. Types not listed give an
    /// empty name, which matches no NPC.
    /// </summary>
    private string GetNpcName(int sysType)
    {
        string npcName = string.Empty;
        switch (sysType)
        {
            case 21:
                npcName = "Npc_ZhaoYun";
                break;
            case 42:
                npcName = "Npc_XiaHouDun";
                break;
            case 44:
                npcName = "Npc_ZhenJi";
                break;
            case 45:
                npcName = "Npc_ZhenJi";
                break;
            case 46:
                npcName = "Npc_ZhenJi";
                break;
            case 47:
                npcName = "Npc_Guard";
                break;
            case 48:
                npcName = "Npc_Guard";
                break;
            case 59:
                npcName = "Npc_SunXiaoHu";
                break;
        }
        return npcName;
    }

    /// <summary>
    /// Builds the dialog for a family-level NPC. It checks the family level against the function's
    /// limit, picks the open or locked text, fills in the statue counters and opens the dialog.
    /// Functions that are open and have buttons get a click handler that dispatches by family
    /// function type and button index.
    /// </summary>
    private void ShowFamilyDialog(string npcName)
    {
        // "ExitToLobby" starts the level change first; the config lookup below still runs for the
        // same name.
        if (npcName == "ExitToLobby")
        {
            ChangeLevel(OnChangeLevelFinish);
        }
        FamilySysInfoConfig familyMap = TGLocalDataManager.GetLocalDataMap<FamilySysInfoConfig>();
        if (familyMap == null)
        {
            return;
        }
        DialogMap dialogMap = TGLocalDataManager.GetLocalDataMap<DialogMap>();
        FamilySysInfo familySysInfo = familyMap.GetFamilySysInfo(npcName);
        if (familySysInfo == null)
        {
            return;
        }
        if (dialogMap.m_dialogs.ContainsKey(familySysInfo.m_dialogID))
        {
            FamilyLevelUpData levelData = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>().GetFamilyLevelUpData(familySysInfo.m_familyType);
            bool isOpen = true;
            // A function is locked when the family level is below its limit. Shop is never locked
            // here; its button checks the level itself on click.
            if (levelData != null && game_client_.family_data_ != null && game_client_.family_data_.lev_ < levelData.m_limitLevel && familySysInfo.m_familyType != FamilyFuncType.Shop)
            {
                isOpen = false;
            }
            Dialog dialog = dialogMap.m_dialogs[familySysInfo.m_dialogID];
            string prefabName = PubMethod.GetRealModelRes(dialog.m_actors[0]);
            // Index 0 is the open text and 1 the locked text. A dialog with a single entry always
            // uses index 0.
            int dialogIndex = isOpen ? 0 : 1;
            dialogIndex = dialog.m_dialogs.Count > 1 ? dialogIndex : 0;
            DialogContent dialogContent = dialog.m_dialogs[dialogIndex];
            DialogContent content = new DialogContent(dialogContent);
            if (npcName == "Npc_Home_Statue")
            {
                string text = dialogContent.m_dialog;
                // For example, counts 3, 1 and 5 turn "{0}/{1}/{2}" into "3/1/5".
                text = text.Replace("{0}", FamilyGodBlessSys.GetInstance().GetBaseData().WashCount.ToString()).Replace("{1}", FamilyGodBlessSys.GetInstance().GetBaseData().FixCount.ToString()).Replace("{2}", FamilyGodBlessSys.GetInstance().GetBaseData().GlobCount.ToString());
                content.m_dialog = text;
            }
            if (m_talkDialog == null)
            {
                return;
            }
            m_talkDialog.ShowDialog(content, prefabName, npcName);
            // ClothesShop, Beastiary and WorkShop only show text, and locked functions get no
            // buttons.
            if (isOpen && familySysInfo.m_familyType != FamilyFuncType.ClothesShop && familySysInfo.m_familyType != FamilyFuncType.Beastiary && familySysInfo.m_familyType != FamilyFuncType.WorkShop)
            {
                List<string> btnNameList = new List<string>();
                for (int i = 0; i < familySysInfo.m_btnName.Length; i++)
                {
                    btnNameList.Add(familySysInfo.m_btnName[i]);
                }
                if (btnNameList.Count > 0)
                {
                    string explainBtnName = NPCWordInstructionDialog.GetInstance().GetExplainBtnName(npcName);
                    if (!string.IsNullOrEmpty(explainBtnName))
                    {
                        btnNameList.Add(explainBtnName);
                    }
                }
                m_talkDialog.SetBtnGroupsEvents(delegate (int index, string name)
                {
                    // The handler looks up the clicked button by its name. An unknown name falls
                    // straight through to closing the dialog.
                    FamilySysInfo clickInfo = familyMap.GetFamilySysInfo(name);
                    if (clickInfo != null)
                    {
                        if (clickInfo.m_funcType == ESubSys.NONESYS)
                        {
                            // Family functions with no subsystem are handled by family type and
                            // button index. Unmatched combinations, such as Soldier index 2, only
                            // close the dialog.
                            if (clickInfo.m_familyType == FamilyFuncType.Warehouse)
                            {
                                if (index == 0)
                                {
                                    FamilyWareHouseSys.GetInstance().Enter();
                                }
                                else if (index == 1)
                                {
                                    Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0.0, Family.FamilySysChamber.FalimyChamberFuncType.UpLevel);
                                }
                            }
                            else if (clickInfo.m_familyType == FamilyFuncType.GetSalary)
                            {
                                if (index == 0)
                                {
                                    Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0.0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
                                }
                                if (index == 1)
                                {
                                    FamilySalaryUI.GetInstance().openUI();
                                }
                            }
                            else if (clickInfo.m_familyType == FamilyFuncType.FeteSys)
                            {
                                if (index == 0)
                                {
                                    EldaRaCore.HandleGMCmd("familyEnterPray");
                                    FamilyFeteSysPredefine.isGetData = false;
                                }
                                else if (index == 1)
                                {
                                    NPCWordInstructionDialog.GetInstance().ShowExplain(npcName, HideExplain);
                                }
                            }
                            else if (clickInfo.m_familyType == FamilyFuncType.WenDou)
                            {
                                if (index == 0)
                                {
                                    string text = PubMethod.ChangeSysCheckOpen(ELimitSystemType.WEN_DOU, null, null);
                                    // Sends the change event only when the check returns exactly
                                    // empty text.
                                    if (string.Empty == text)
                                    {
                                        ChangeSysPara para = new ChangeSysPara(true, ESubSys.WEN_DOU);
                                        GameEvent gameEvent = new GameEvent { EvtType = EventMainType.ChangeSys, Para = para };
                                        EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
                                    }
                                }
                            }
                            else if (clickInfo.m_familyType == FamilyFuncType.GodBless)
                            {
                                if (npcName == "Npc_FamilyDes")
                                {
                                    NPCWordInstructionDialog.GetInstance().ShowExplain(npcName + index, HideExplain);
                                }
                                else
                                {
                                    FamilyGodBlessSys.GetInstance().onClickHandleBtn(index);
                                }
                            }
                            else if (clickInfo.m_familyType == FamilyFuncType.Soldier && index != 2)
                            {
                                NPCWordInstructionDialog.GetInstance().ShowExplain(npcName + index, HideExplain);
                            }
                        }
                        else if (clickInfo.m_familyType == FamilyFuncType.Shop)
                        {
                            // Button 0 checks the family level again before asking the server to
                            // open the shop. Button 1 opens the salary UI when the active player
                            // data exists.
                            if (index == 0)
                            {
                                if (game_client_.family_data_ == null || levelData == null)
                                {
                                    return;
                                }
                                if (game_client_.family_data_.lev_ >= levelData.m_limitLevel)
                                {
                                    EldaRaCore.HandleGMCmd("enterShop");
                                }
                                else
                                {
                                    PublicDialogSys.GetInstance().ShowFlashDialog("大本营" + levelData.m_limitLevel + "级开启");
                                }
                            }
                            else if (index == 1)
                            {
                                SFamilyPlayer_Active playerActive = game_client_.family_player_active_;
                                if (playerActive != null)
                                {
                                    FamilySalaryUI.GetInstance().openUI();
                                }
                            }
                        }
                        else if (clickInfo.m_familyType == FamilyFuncType.South)
                        {
                            string text = PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.SOUTH));
                            if (!string.IsNullOrEmpty(text))
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog(text);
                            }
                        }
                        else
                        {
                            // Any other family function with a subsystem is opened through a
                            // ChangeSys event.
                            GameEvent gameEvent = new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(true, clickInfo.m_funcType) };
                            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
                        }
                    }
                    // Every handled click ends by closing the talk dialog, except the Shop level
                    // check, which returns early.
                    if (m_talkDialog != null)
                    {
                        m_talkDialog.HideDialog();
                    }
                }, btnNameList);
            }
        }
    }

    /// <summary>
    /// Switches to the other level (LOBBY to FAMILY, or FAMILY to LOBBY). It clears the current
    /// scene, shows the loading screen, starts the progress timer and loads the level; levelLoaded
    /// runs when the load completes. The talk dialog is closed so it does not stay over the new
    /// level.
    /// </summary>
    private void ChangeLevel(OnLevelLoaded levelLoaded)
    {
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
        m_exitLoadingStartTime = -1.0;
        // The target is chosen before the scene is destroyed, while m_curIdx still names the level
        // being left.
        LevelIdx targetIdx = (LobbySceneMgr.m_curIdx == LevelIdx.LOBBY) ? LevelIdx.FAMILY : LevelIdx.LOBBY;
        LobbySceneMgr.GetInstance().HideSceneInfoAll();
        LobbySceneMgr.GetInstance().DestroyAll();
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        m_exitLoadingStartTime = Time.time;
        LobbySceneMgr.LoadLobbyLevel(levelLoaded, true, targetIdx);
        if (m_talkDialog != null)
        {
            m_talkDialog.HideDialog();
        }
    }

    public void SetFamilyDialogAddBtn(List<string> btnNameList)
    {
        // Family members get an extra button after the system buttons; FamilyHandleMsg treats it
        // as index 1 and changes level.
        if (game_client_.family_player_ != null && game_client_.family_player_.family_id_ != 0L)
        {
            btnNameList.Add("回到家园");
        }
    }

    /// <summary>
    /// Button 0 opens the arena or flashes its warning. Any other index is the explain button added
    /// by SetArenaDialogAddBtn.
    /// </summary>
    private void ArenaHandleMsg(int index, string npcName)
    {
        if (index == 0)
        {
            string text = PubMethod.ChangeSysCheckOpen(ELimitSystemType.ARENA, null, null);
            if (!string.IsNullOrEmpty(text))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(text);
            }
        }
        else
        {
            ArenaIntroductionDialog.GetInstance().Show();
            if (m_talkDialog != null)
            {
                m_talkDialog.HideDialog();
            }
        }
    }

    private void SetArenaDialogAddBtn(List<string> btnNameList)
    {
        // The explain button is added only while the arena passes the open check.
        if (PubMethod.CheckSysOpen(ELimitSystemType.ARENA, true))
        {
            btnNameList.Add("不懂点我");
        }
    }

    /// <summary>
    /// Button 0 opens the family list and closes the dialog. Button 1, present for family members
    /// only, changes level.
    /// </summary>
    private void FamilyHandleMsg(int index, string npcName)
    {
        if (index == 0)
        {
            FamilyListSys.GetInstance().SetActive(true, 1);
            if (m_talkDialog != null)
            {
                m_talkDialog.HideDialog();
            }
        }
        else if (index == 1)
        {
            ChangeLevel(OnChangeLevelFinish);
        }
    }

    /// <summary>
    /// Replaces the default buttons with the single system for the current PvP type, found through
    /// m_typeP2LDict, plus an explain button. With no open systems, the list stays empty.
    /// </summary>
    private void SetPvPDialogAddBtn(List<string> btnNameList)
    {
        btnNameList.Clear();
        if (m_npcOpenInfoList.Count > 0)
        {
            PVPNew.EPVPSysType pvpType = PVPNew.PVPSys.m_pvpOpenInfo.type;
            for (int i = 0; i < m_npcOpenInfoList.Count; i++)
            {
                if (pvpType != PVPNew.EPVPSysType.None && m_npcOpenInfoList[i].guid_ == (int)PVPNew.PVPSys.m_typeP2LDict[(int)pvpType])
                {
                    btnNameList.Add(m_npcOpenInfoList[i].btn_name_);
                }
            }
            if (pvpType != PVPNew.EPVPSysType.None)
            {
                btnNameList.Add("不懂点我");
            }
        }
    }

    /// <summary>
    /// With PvP type None, the system button is missing, so the index is raised by one; a click on
    /// the first button then reaches the explain branch (index 1).
    /// </summary>
    private void PVPHandleMsg(int index, string npcName)
    {
        HideDialogUI();
        if (PVPNew.PVPSys.m_pvpOpenInfo.type == PVPNew.EPVPSysType.None)
        {
            index++;
        }
        if (index == 0)
        {
            PVPNew.PVPSys.m_pvpOpenNotice = true;
            if (PVPNew.PVPSys.m_pvpOpenInfo != null)
            {
                string text = PubMethod.ChangeSysCheckOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType, null, null);
                if (!string.IsNullOrEmpty(text))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(text);
                }
            }
        }
        else if (index == 1)
        {
            // The explain key combines the NPC name, "__" and the limit type for the current PvP
            // type.
            NPCWordInstructionDialog.GetInstance().ShowExplain(npcName + "__" + PVPNew.PVPSys.m_typeP2LDict[(int)PVPNew.PVPSys.m_pvpOpenInfo.type], HideExplain);
            ShowEasyTouch(false);
        }
    }

    private void SetExpeditionAddBtn(List<string> btnNameList)
    {
        // Adds the expedition shop tab (tab 4) and an explain button; ExpeditionHandleMsg reads
        // them as indices 1 and 2.
        if (m_npcOpenInfoList.Count > 0)
        {
            btnNameList.Add(ShopSys.m_shopTypeDic[4]);
            btnNameList.Add("不懂点我");
        }
    }

    private void ExpeditionHandleMsg(int index, string npcName)
    {
        HideDialogUI();
        if (index == 0)
        {
            string text = PubMethod.ChangeSysCheckOpen(ELimitSystemType.EXPEDITION, null, null);
            if (!string.IsNullOrEmpty(text))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(text);
            }
        }
        else if (index == 1)
        {
            ChangeSysPara para = new ChangeSysPara(true, ESubSys.SHOP, 4);
            GameEvent gameEvent = new GameEvent { EvtType = EventMainType.ChangeSys, Para = para };
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
        else if (index == 2)
        {
            ExpeditionSys.ShowIntroductionDialog();
        }
    }

    private void HideExplain()
    {
        // EasyTouch is turned back on after an explain panel closes.
        ShowEasyTouch(true);
    }

    public void HideDialogUI()
    {
        // EasyTouch is turned back on only when the lobby guide has finished.
        ShowEasyTouch(m_isLobbyGuideFinish);
        m_talkDialog.HideDialog();
    }

    /// <summary>
    /// Generic NPC button handler. Indices inside m_npcOpenInfoList open that system through the
    /// exit fade, unless it has become locked since the dialog opened. Higher indices show the
    /// NPC's explanation.
    /// </summary>
    private void OnBtnGroupsEvents(int index, string npcName)
    {
        HideDialogUI();
        if (m_npcOpenInfoList.Count > index)
        {
            SLimitSystemData limitData = NewSysOpenDialog.GetInstance().CheckOpen((ELimitSystemType)m_npcOpenInfoList[index].guid_);
            if (limitData == null)
            {
                ShowEasyTouch(false);
                m_limitType = (ELimitSystemType)m_npcOpenInfoList[index].guid_;
                // Shop-type systems also send enterShop; the server's HandleEnterShopCmd reply
                // later switches to shop tab 6.
                if (m_limitType == ELimitSystemType.SHOP || m_limitType == ELimitSystemType.MYSTIC_SHOP || m_limitType == ELimitSystemType.MONEY_SHOP)
                {
                    EldaRaCore.HandleGMCmd("enterShop");
                }
                PlayerCameraFadeExit();
            }
        }
        else
        {
            NPCWordInstructionDialog.GetInstance().ShowExplain(npcName, HideExplain);
        }
        GuideSys.GetInstance().HideGuideTool(true);
    }

    private void ExitCameraFadeEnd()
    {
        // Removes the click blocker shown during the fade, then opens the system saved in
        // m_limitType.
        m_lobbySysUi.ShowFadeCollider(false);
        ChangeSysOpr(m_limitType);
    }

    private void ChangeSysOpr(ELimitSystemType limitType)
    {
        // A non-empty result means the switch did not happen; that text is flashed.
        // ChangeSysWithPara does the same for a full parameter.
        string text = PubMethod.ChangeSysCheckOpen(limitType, null, null);
        if (!string.IsNullOrEmpty(text))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(text);
        }
    }

    private void ChangeSysWithPara(ChangeSysPara para)
    {
        string text = PubMethod.ChangeSysCheckOpen(para);
        if (!string.IsNullOrEmpty(text))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(text);
        }
    }

    private void EnterCameraFadeEnd()
    {
        // EasyTouch is turned back on only when the guide has finished. The new-system queue held
        // back by m_waitCameraFade then starts.
        ShowEasyTouch(m_isLobbyGuideFinish);
        m_waitCameraFade = false;
        ShowNewOpen();
    }

    private void ShowToggleRedTips(bool show)
    {
        // The toggle red dot is shown only while the menu is collapsed; an open menu shows the
        // individual dots.
        m_lobbySysUi.SetToggleRedTips(show && !m_menuOpen);
    }

    /// <summary>
    /// Opens the target once the click and the arrival agree. A specified target opens when the
    /// reached object matches it. Otherwise a click opens when the clicked and reached names are
    /// equal. The matching field is cleared so the same target opens once. LOBBY targets go through
    /// ChangeSystem; family-level targets are dispatched by name: bless boxes, NPCs and
    /// ExitToLobby, robbers.
    /// </summary>
    private void OprClickOpenSys()
    {
        string targetName = string.Empty;
        if (!string.IsNullOrEmpty(m_specifiedTargetName) && m_movehitObjName.Equals(m_specifiedTargetName))
        {
            targetName = m_specifiedTargetName;
            m_specifiedTargetName = string.Empty;
        }
        else if (m_clickHitObj == m_movehitObjName)
        {
            targetName = m_movehitObjName;
            m_clickHitObj = string.Empty;
        }
        if (!string.IsNullOrEmpty(targetName))
        {
            // In the lobby level every target is a system collider or NPC handled by ChangeSystem.
            if (LobbySceneMgr.m_curIdx == LevelIdx.LOBBY)
            {
                ((LobbySysCallBack)this).ChangeSystem(targetName);
            }
            else if (targetName.Contains(FamilyGodBlessNpcMgr.m_boxName))
            {
                FamilyGodBlessSys.GetInstance().OnTriggerBox(targetName);
            }
            else if (targetName.Contains("Npc_") || targetName == "ExitToLobby")
            {
                // Npc_GuanFeng needs the FAMILY system to be open; otherwise any server-close
                // message is flashed and no dialog opens.
                if (targetName.Contains("Npc_GuanFeng"))
                {
                    bool isOpen = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.FAMILY) == null;
                    if (!isOpen)
                    {
                        string closeTip = PubMethod.IsServerCloseSys(ELimitSystemType.FAMILY, false);
                        if (closeTip != string.Empty)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog(closeTip);
                        }
                        return;
                    }
                }
                ShowFamilyDialog(targetName);
            }
            else if (targetName.Contains("Robber"))
            {
                FamilyRobberSys.getinstance().OnTriggerRobber(targetName);
            }
        }
    }

    private void CheckMailShow()
    {
        m_lobbySysUi.SetRedTipActived(LobbyBtnType.Mail, EMailDialogSys.CheckMailShow());
    }

    /// <summary>
    /// Handles lobby events only while the UI exists. It returns true for every branch below,
    /// including those that exit early, and false for event types not listed or when the base class
    /// already handled the event.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        bool handled = false;
        if (m_lobbySysUi != null)
        {
            handled = base.HandleMessageImpl(evt);
            if (!handled)
            {
                handled = true;
                if (evt.EvtType == EventMainType.ClickFuncModelEvent)
                {
                    string hitName = (string)evt.Para;
                    m_clickHitObj = hitName;
                    // When no walk is needed the reached name is set to the click, so
                    // OprClickOpenSys opens it now. Otherwise it waits for HitLocalPlayerEvent.
                    if (LobbySceneMgr.m_curIdx == LevelIdx.LOBBY && LobbySceneMgr.GetInstance().CheckNeedOpenAndMove(m_clickHitObj))
                    {
                        m_movehitObjName = m_clickHitObj;
                    }
                    OprClickOpenSys();
                }
                else if (evt.EvtType == EventMainType.HitLocalPlayerEvent)
                {
                    // Arrival at an object. OprClickOpenSys compares this name with the pending
                    // click or specified target.
                    m_movehitObjName = (string)evt.Para;
                    OprClickOpenSys();
                }
                else if (evt.EvtType == EventMainType.LobbyDialogGoEvent)
                {
                    HaveTaskEvent((int)evt.Para);
                }
                else if (evt.EvtType == EventMainType.UserOprMoveEvent)
                {
                    // Manual movement cancels pending targets only after the guide has finished,
                    // so a guided walk is not lost.
                    if (m_isLobbyGuideFinish)
                    {
                        m_specifiedTargetName = string.Empty;
                        m_clickHitObj = string.Empty;
                    }
                }
                else if (evt.EvtType == EventMainType.LobbyRefreshRedTip)
                {
                    CheckRedTip();
                }
                else if (evt.EvtType == EventMainType.LobbyRefreshNewMark)
                {
                    CheckNewTip();
                }
                else if (evt.EvtType == EventMainType.LobbyRefreshPlayerInfo)
                {
                    SetPlayerBasicInfo();
                }
                else if (evt.EvtType == EventMainType.RefreshSortitionEnter)
                {
                    CheckSortitionBtn();
                }
                else if (evt.EvtType == EventMainType.MSDKEvent)
                {
                    MSDKPara msdkPara = (MSDKPara)evt.Para;
                    if (msdkPara.EventType == MSDKEvent.BindUser)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("绑定成功。");
                        m_lobbySysUi.SetBindUserState();
                    }
                }
                else if (evt.EvtType == EventMainType.FromServer)
                {
                    // A null parameter is replaced with a new FromServerData, so the command
                    // comparisons below never dereference null.
                    FromServerData serverData = null;
                    if (evt.Para != null)
                    {
                        serverData = (FromServerData)evt.Para;
                    }
                    if (serverData == null)
                    {
                        serverData = new FromServerData();
                    }
                    if (serverData.m_cmd == "handleDailyUpdateProp")
                    {
                        CheckRedTip();
                    }
                    else if (serverData.m_cmd == "HandleNetworkDrop")
                    {
                        SendTeamInfoMsg = true;
                    }
                    else if (serverData.m_cmd == "HandleFinishQuestCmd")
                    {
                        // Parameter 0 carries the finished quest; the red tips are refreshed after
                        // the reward is shown.
                        FinishQuest((PlayerQuest)serverData.m_paraList[0]);
                        CheckRedTip();
                    }
                    else if (serverData.m_cmd == "HandleAddQuestCmd" || serverData.m_cmd == "HandleRemoveQuestCmd" || serverData.m_cmd == "HandleQuestStateCmd" || serverData.m_cmd == "HandleQuestCountCmd" || serverData.m_cmd == "HandleBranchCmd")
                    {
                        ShowTask();
                        CheckRedTip();
                    }
                    else if (serverData.m_cmd == "HandleNewMailCmd")
                    {
                        CheckMailShow();
                    }
                    else if (serverData.m_cmd == "HandleVipChangeCmd")
                    {
                        LobbySceneMgr.GetInstance().SetMoneyAndMysicShopShow();
                        SetPlayerBasicInfo();
                    }
                    else if (serverData.m_cmd == "HandleAddChatMessage")
                    {
                        CheckRedTip();
                    }
                    else if (serverData.m_cmd == "handleReportPvpMatch")
                    {
                        PVPNew.PVPSys.InitPvpOpenInfo();
                    }
                    else if (serverData.m_cmd == "handleFamilyObtainSalaryRsp")
                    {
                        // A result of 0 means the salary was granted. Other results show nothing
                        // except 104, which gets a specific message.
                        int result = (int)serverData.m_paraList[0];
                        if (result != 0)
                        {
                            if (result == 104)
                            {
                                PublicDialogSys.GetInstance().ShowFlashDialog("您已领取工资，请等待下次分红！");
                            }
                            return true;
                        }
                        PlayerReward reward = new PlayerReward();
                        // Reward type 1 with the count from parameter 1 is shown in the reward
                        // box, and the family red point is re-evaluated.
                        reward.reward_type_ = 1;
                        reward.reward_count_ = (int)serverData.m_paraList[1];
                        List<PlayerReward> rewardList = new List<PlayerReward>();
                        rewardList.Add(reward);
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewardList, true, null, "Plan1", false, false);
                        PubMethod.PlaySound(AudioType.GetSalary);
                        Family.FamilySysChamber.FamilySysChamber.Getinstance().CheckShowRedPoint();
                    }
                    else if (serverData.m_cmd == "handleGrouponSimpleInfo")
                    {
                        // Groupon visibility is stored on its manager too, so a later EnterSys
                        // restores it.
                        bool isShow = (int)serverData.m_paraList[0] == 1;
                        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Groupon, isShow);
                        GrouponSysMrg.getInstance().isShow = isShow;
                    }
                    else if (serverData.m_cmd == "handleFortueCateSimpleInfo")
                    {
                        bool isShow = (bool)serverData.m_paraList[2];
                        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.LuckyCat, isShow);
                        LuckyCatSys.GetInstance().isShow = isShow;
                    }
                    else if (serverData.m_cmd == "handleSnatchSimpleInfoRespone")
                    {
                        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Indiana, (bool)serverData.m_paraList[5]);
                        IndianaSys.GetInstance().isShow = (bool)serverData.m_paraList[5];
                    }
                    else if (serverData.m_cmd == "handleSnatchAwardInfoRespone")
                    {
                        SnatchAwardInfo awardInfo = (SnatchAwardInfo)serverData.m_paraList[0];
                        // The snatch system opens only while the award window is still running,
                        // meaning the end time is after the current time.
                        if (awardInfo.endTime - awardInfo.currentTime > 0L)
                        {
                            ChangeSysOpr(ELimitSystemType.INDIANA);
                        }
                    }
                    else if ("handleFortueCateDetailInfo" == serverData.m_cmd)
                    {
                        FontuneCatInfo catInfo = (FontuneCatInfo)serverData.m_paraList[0];
                        if (catInfo.endTime - catInfo.currentTime > 0L)
                        {
                            ChangeSysOpr(ELimitSystemType.LUCKY_CAT);
                        }
                    }
                    else if (serverData.m_cmd == "handleRedPacketRebate")
                    {
                        // Stages 1 and 2 show the red packet button and any other stage hides it;
                        // EnterSys uses the same rule.
                        int stage = (int)serverData.m_paraList[0];
                        if (m_lobbySysUi != null)
                        {
                            if (stage == 1 || stage == 2)
                            {
                                m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.RedPacketRebate, true);
                            }
                            else
                            {
                                m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.RedPacketRebate, false);
                            }
                            CheckRedTip();
                        }
                    }
                    else if (serverData.m_cmd == "handleDropRankActivityInfo")
                    {
                        bool isShow = (int)serverData.m_paraList[0] == 1;
                        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.DropItemRanking, isShow);
                        CollectionItemActivitySys.GetInstance().isShow = isShow;
                    }
                    else if (serverData.m_cmd == "handlePlayerFirstChargeData" || serverData.m_cmd == "handlePlayerFirstChargeAward")
                    {
                        CheckFirstChargeShow();
                        CheckRedTip();
                    }
                    else if (serverData.m_cmd == "handleFamilyActiveOrder")
                    {
                        Family.FamilySysChamber.FamilySysChamber.Getinstance().m_orderList = (List<FamilyActiveOrder>)serverData.m_paraList[0];
                    }
                    else if (serverData.m_cmd == "handleChangeHeadIcon")
                    {
                        int headIconId = (int)serverData.m_paraList[0];
                        int result = (int)serverData.m_paraList[1];
                        if (result == 1)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("更换成功");
                            m_lobbySysUi.RefreshHeadIcon(headIconId);
                        }
                    }
                    else if (serverData.m_cmd == "handleDungeonQueryRsp")
                    {
                        int ret = (int)serverData.m_paraList[0];
                        OperateDungeonQueryRsp(ret);
                    }
                    else if (serverData.m_cmd == "HandleEnterShopCmd")
                    {
                        ChangeSysPara para = new ChangeSysPara(true, ESubSys.SHOP, 6);
                        GameEvent gameEvent = new GameEvent { EvtType = EventMainType.ChangeSys, Para = para };
                        EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
                    }
                    else if (serverData.m_cmd == "handleUpdatePvpReceiveList")
                    {
                        CheckShowPkBtn();
                    }
                    else if (serverData.m_cmd == "handleFamilyActiveData")
                    {
                        // Temple slots still free light the family red point. For example, a
                        // maximum of 3 with 2 used leaves 1, which turns it on. Nothing here turns
                        // it off.
                        bool isOpen = PubMethod.CheckSysOpen(ELimitSystemType.FAMILY_ACTIVE, true);
                        if (isOpen)
                        {
                            int curSlotNum = 0;
                            int curSlotNum2 = 0;
                            game_client_.getSlotNum(ref curSlotNum, ref curSlotNum2);
                            int maxSlotNum = 0;
                            int maxSlotNum2 = 0;
                            if (game_client_.family_active_ != null)
                            {
                                int buildLev = game_client_.family_active_.GetBuildLev(SFamily_Active.Family_Build_Def.Temple);
                                game_client_.getSlotMaxNum(buildLev, ref maxSlotNum, ref maxSlotNum2);
                                maxSlotNum -= curSlotNum;
                                if (maxSlotNum > 0)
                                {
                                    ShowFamilyBtnRedPoint(true);
                                    Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed = true;
                                }
                            }
                        }
                    }
                    else if (serverData.m_cmd == "handleTimeLimitGodCardInfo")
                    {
                        STimeLimitGodCardInfo godCardInfo = (STimeLimitGodCardInfo)serverData.m_paraList[0];
                        // Any non-zero open_ value shows the time-limited god card button; the
                        // state is stored on TimeGodSys for later entries.
                        bool isOpen = godCardInfo.open_ != 0;
                        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.TimeGod, isOpen);
                        TimeGodSys.GetInstance().m_isOpen = isOpen;
                    }
                    else if (serverData.m_cmd == "HandleLoadOnlineRewardStatusCmd")
                    {
                        OnlineRewardData rewardData = (OnlineRewardData)serverData.m_paraList[0];
                        // Status 1 keeps the button only while some item has rec_status_ other
                        // than 2. When every item is 2 the button hides and closeMsg runs.
                        OnLineTimeSysManager.getInstance().m_sysStatus = rewardData.online_sys_status_ == 1;
                        if (OnLineTimeSysManager.getInstance().m_sysStatus)
                        {
                            bool hasUnreceived = false;
                            for (int i = 1; i <= rewardData.online_items_.Count; i++)
                            {
                                if (rewardData.online_items_[i].rec_status_ != 2)
                                {
                                    hasUnreceived = true;
                                }
                            }
                            OnLineTimeSysManager.getInstance().m_sysStatus = hasUnreceived;
                        }
                        m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.OnLineReward, OnLineTimeSysManager.getInstance().m_sysStatus);
                        if (!OnLineTimeSysManager.getInstance().m_sysStatus)
                        {
                            OnLineTimeSysManager.getInstance().closeMsg();
                        }
                    }
                    else if (serverData.m_cmd == "handleSelectGiveActivity")
                    {
                        // State 1 shows the button. Its red dot is on when either selection index
                        // (parameters 6 and 7) is still -1, meaning not chosen.
                        int state = (int)serverData.m_paraList[0];
                        if (state == 1)
                        {
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.SelectRewardGive, true);
                            int selectIndex = (int)serverData.m_paraList[6];
                            int selectIndex2 = (int)serverData.m_paraList[7];
                            SelectRewardGaveYouSys.GetInstance().m_sysRedStatue = selectIndex == -1 || selectIndex2 == -1;
                            m_lobbySysUi.SetRedTipActived(LobbyBtnType.SelectRewardGive, SelectRewardGaveYouSys.GetInstance().m_sysRedStatue);
                            SelectRewardGaveYouSys.GetInstance().m_sysStatue = true;
                        }
                        else
                        {
                            SelectRewardGaveYouSys.GetInstance().m_sysStatue = false;
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.SelectRewardGive, false);
                        }
                    }
                    else if (serverData.m_cmd == "HandleIDIPForbidden")
                    {
                        CheckZeroBtn();
                    }
                    else if (serverData.m_cmd == "handleAllWarSoulState")
                    {
                        bool redTip = PubMethod.CheckRetTips(ELimitSystemType.PLAYER_INFO);
                        m_lobbySysUi.SetRedTipActived(LobbyBtnType.PlayerSysTip, redTip);
                    }
                    else if (serverData.m_cmd == "handleResetRealNameFlag")
                    {
                        // Updates the real-name button and the dialog's label after a reset flag
                        // arrives.
                        RefreshBtnAutonymShow();
                        RealNameAuthenticationDialog.getInstance().SetBtnLabel();
                    }
                }
                else if (evt.EvtType == EventMainType.LobbyRefreshOpenInfo)
                {
                    // Re-checks the two shop objects in the scene after open info changes.
                    LobbySceneMgr.GetInstance().CheckTwoShopOpen();
                }
                else if (evt.EvtType == EventMainType.GuideEvent)
                {
                    // Only lobby guide events are used. Any state other than FinishGuide hides
                    // tips and the bulletin. UIGuide forces the menu and the task panel open so
                    // the guided buttons are visible. States ordered below UIGuide update the
                    // finish flag and EasyTouch.
                    GuideEventData guideData = (GuideEventData)evt.Para;
                    if (guideData != null && guideData.SysType == ESubSys.LOBBY)
                    {
                        bool inGuide = guideData.Type != EGuideState.FinishGuide;
                        if (m_lobbySysUi != null)
                        {
                            m_lobbySysUi.SetForceHideTips(inGuide);
                            if (inGuide)
                            {
                                m_lobbySysUi.ShowBulletin(false);
                            }
                        }
                        if (guideData.Type == EGuideState.UIGuide)
                        {
                            if (!m_menuOpen)
                            {
                                m_menuOpen = true;
                                m_lobbySysUi.ShowMenuBtn(m_menuOpen, true);
                            }
                            if (!m_openTask)
                            {
                                m_openTask = true;
                                m_lobbySysUi.SetTaskState(m_openTask, true);
                            }
                        }
                        if (guideData.Type < EGuideState.UIGuide)
                        {
                            m_isLobbyGuideFinish = guideData.Type == EGuideState.FinishGuide;
                            ShowEasyTouch(m_isLobbyGuideFinish);
                        }
                    }
                }
                else if (evt.EvtType == EventMainType.EasyTouch)
                {
                    ShowEasyTouch((bool)evt.Para);
                    CheckMailShow();
                }
                else if (evt.EvtType == EventMainType.MultiplayerEvent)
                {
                    // Only opreateType 0 with a player shows the avatar and starts the 120-second
                    // timeout checked in UpdateSys.
                    MultiplayerEventData multiplayerData = evt.Para as MultiplayerEventData;
                    if (multiplayerData != null && multiplayerData.playerInfo != null && multiplayerData.opreateType == 0)
                    {
                        m_curClickPlayer = multiplayerData.playerInfo;
                        m_showClickPlayerStartTime = (float)m_stateTime;
                        m_lobbySysUi.ShowClickPlayer(PubMethod.GetPlayerIconMaterialById(m_curClickPlayer.headIconId, false));
                    }
                }
                else if (evt.EvtType == EventMainType.SystemMessageEvent)
                {
                    if (evt.Para is string)
                    {
                        string message = evt.Para as string;
                        // The carnival, festival and back-flow state changes also rerun
                        // SetBtnShow, since they can change which systems count as open.
                        if (message.Equals("CarnivalStateChange"))
                        {
                            SetBtnShow();
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.OpenActivity, CarnivalSysManager.getInstance().systemOpen());
                        }
                        else if (message.Equals("FestiCarnivalStateChange"))
                        {
                            SetBtnShow();
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.OpenFestiActivity, FestiCarnivalSysManager.getInstance().systemOpen());
                        }
                        else if (message.Equals("BackFlowStateChange"))
                        {
                            SetBtnShow();
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.BtnRegressPack, RegressPackSysManager.getInstance().systemOpen());
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.WelcomeBack, BackFlowBulletinDialogMgr.GetInstance().ShowBtn());
                        }
                        else if (message.Equals("HideLazyUpIcon"))
                        {
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Upgrade, false);
                        }
                        else if (message.Equals("ShowLazyUpIcon"))
                        {
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Upgrade, true);
                        }
                        else if (message.Equals("RefreshFightRankBtnInLobby"))
                        {
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.FightRank, !FightRankDialogMgr.GetInstance().isOver);
                        }
                        else if (message.Equals("LobbySysUIRePosTop2Parent"))
                        {
                            m_lobbySysUi.RePosTop2Parent();
                        }
                        else if (message.Equals("RefreshRedTipsForFightRank"))
                        {
                            m_lobbySysUi.SetRedTipActived(LobbyBtnType.FightRank, FightRankDialogMgr.GetInstance().CheckShowRedTips());
                        }
                        else if (message.Equals("RefreshLobbyBeautyActive"))
                        {
                            m_lobbySysUi.ShowLobbyBtn(LobbyBtnType.Beauty, LobbyBeautyMgr.GetInstance().IsActive());
                        }
                        else if (message.Equals("LobbyOnPveEnterBtn"))
                        {
                            ((LobbySysCallBack)this).OnPveEnterBtn(null);
                        }
                        else if (message.Equals("RefreshRedTipForBackFlow"))
                        {
                            CheckRedTip();
                        }
                    }
                }
                else if (evt.EvtType == EventMainType.CommonAlertWinEvent)
                {
                    // The parameter list holds the dialog result at 0 and the command at 1. A list
                    // shorter than 2 gives an empty command, which matches nothing.
                    List<object> paraList = (List<object>)evt.Para;
                    string cmd = paraList.Count > 1 ? paraList[1].ToString() : string.Empty;
                    if (cmd == "familyInitPray")
                    {
                        bool isOk = (bool)paraList[0];
                        if (!isOk)
                        {
                            return true;
                        }
                        if (game_client_.family_data_ == null)
                        {
                            return true;
                        }
                        // A cancelled dialog, a missing family, a missing pray cell or too little
                        // stone stops the pray command. When stone is short, a two-button dialog
                        // offers the warehouse.
                        FamilyPrayCell prayCell = game_client_.getFamilyPrayCell(game_client_.family_data_.lev_);
                        int stone = game_client_.family_active_.stone_;
                        if (prayCell == null)
                        {
                            return true;
                        }
                        if (stone < Family.FamilySysChamber.FamilySysChamber.Getinstance().m_paryCell.open_stone_cost_)
                        {
                            PublicDialogSys.GetInstance().ShowTextDialog("虎符不足，是否前往捐献？", delegate (DialogEventType type, object o)
                            {
                                if (type == DialogEventType.RightBtn)
                                {
                                    FamilyWareHouseSys.GetInstance().Enter();
                                }
                            }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
                            return true;
                        }
                        EldaRaCore.HandleGMCmd(cmd);
                    }
                }
                else if (evt.EvtType == EventMainType.LobbyNPCGuide)
                {
                    // A null parameter gives an empty name. "Button_" names route like a button
                    // click. "Npc_" names start a walk and close the add-challenge and share-gift
                    // windows.
                    string targetName = string.Empty;
                    if (evt.Para != null)
                    {
                        targetName = evt.Para.ToString();
                    }
                    if (targetName.Contains("Button_"))
                    {
                        ((LobbySysCallBack)this).ChangeSystem(targetName);
                    }
                    else if (targetName.Contains("Npc_"))
                    {
                        m_specifiedTargetName = targetName;
                        GuideToSpecified();
                        AddChallengCountManager.getInstance().DestroySys();
                        ShareGiftMgr.getInstance().Destory();
                    }
                }
                else
                {
                    handled = false;
                }
            }
        }
        return handled;
    }

    private void OperateDungeonQueryRsp(int ret)
    {
        // Result 0 with team info switches to matched PvE; result 0 without team info only logs an
        // error. Non-zero results do nothing.
        if (ret == 0)
        {
            if (game_client_.team_info_ != null)
            {
                TeamMatchPveSys.ChangeToMatchPveSys();
            }
            else
            {
                EldaRaCore.LogError("Debug : 后台同步的teamInfo是空的");
            }
        }
    }

    private void ShowEasyTouch(bool show)
    {
        // EasyTouch visibility is owned by the lobby scene manager; this class only forwards the
        // flag.
        LobbySceneMgr.GetInstance().ShowEasyTouch(show);
    }

    private void ShowPlayerLevelUp(FromServerData serverData)
    {
        // Parameters 0 to 2 are the previous level, the new level and the power gained. Power
        // after is play_point_ plus the gain; for example, 1000 + 50 gives 1050.
        int preLevel = (int)serverData.m_paraList[0];
        int curLevel = (int)serverData.m_paraList[1];
        int addPower = (int)serverData.m_paraList[2];
        LeadLevelUpDialogData levelUpData = new LeadLevelUpDialogData();
        levelUpData.CurHeroMaxLevel = curLevel;
        levelUpData.CurLeadLevel = curLevel;
        levelUpData.CurPower = (int)game_client_.player_.play_point_ + addPower;
        levelUpData.PreHeroMaxLevel = preLevel;
        levelUpData.PreLeadLevel = preLevel;
        levelUpData.PrePower = (int)game_client_.player_.play_point_;
        SetPlayerBasicInfo();
    }

    private TGEnum.PlayerSceneEnum GetPlayerSceneShowType()
    {
        TGEnum.PlayerSceneEnum sceneType = TGEnum.PlayerSceneEnum.LobbyPlayer;
        if (LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
        {
            sceneType = TGEnum.PlayerSceneEnum.FamilyPlayer;
        }
        return sceneType;
    }

    /// <summary>
    /// Answers the selected invite as "responseApplyPvp &lt;playerId&gt; &lt;key&gt; &lt;1|0&gt;".
    /// Nothing is sent when the key is no longer in receive_pvp_list_.
    /// </summary>
    private void OnPKDialogBtnClick(bool isOk)
    {
        Locate_PlayerInfo_Pack playerInfo;
        if (game_client_.receive_pvp_list_ == null || !game_client_.receive_pvp_list_.TryGetValue(m_curPkIndex, out playerInfo))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("切磋数据错误。");
            return;
        }
        // For example, player id 42 accepting invite key 1700 builds "responseApplyPvp 42 1700 1".
        string cmd = "responseApplyPvp " + playerInfo.id_ + " " + m_curPkIndex + " ";
        if (isOk)
        {
            cmd += "1";
        }
        else
        {
            cmd += "0";
        }
        EldaRaCore.HandleGMCmd(cmd);
    }

    private void OnToLobbySpecifiedNpc(string npcName, LevelIdx idx = LevelIdx.LOBBY)
    {
        // An empty name does nothing, and the FAMILY level requires CheckFamilyEnter to pass.
        if (string.IsNullOrEmpty(npcName))
        {
            return;
        }
        if (idx == LevelIdx.FAMILY && !PubMethod.CheckFamilyEnter())
        {
            return;
        }
        m_specifiedTargetName = npcName;
        // In the other level, the walk waits for ChangeLevel to finish through
        // OnChangeLevelFinishToNpc; in the same level it starts at once.
        if (LobbySceneMgr.m_curIdx != idx)
        {
            ChangeLevel(OnChangeLevelFinishToNpc);
        }
        else
        {
            GuideToSpecified();
        }
    }

    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        // Every event is reported as handled, whatever the base class returns.
        bool hasHandler = base.IsHasHandlerImpl(evt);
        if (!hasHandler)
        {
            hasHandler = true;
        }
        return hasHandler;
    }

    public void OnFightRank(GameObject go)
    {
        FightRankDialogMgr.GetInstance().Show();
    }

    public void OnFamilyActivity(GameObject go)
    {
        // Members request pray data only while in the LOBBY level. Non-members see a message, and
        // the time-bound buttons are refreshed.
        if (game_client_.family_player_.family_id_ != 0L)
        {
            if (LobbySceneMgr.m_curIdx == LevelIdx.LOBBY)
            {
                EldaRaCore.HandleGMCmd("familyEnterPray");
                FamilyFeteSysPredefine.isGetData = false;
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("当前没有军团");
            CheckTimeBoundBtn();
        }
    }

    private void FamilyActivity(int levelIdx)
    {
        // After a level load, sets Npc_GuanFeng as both the clicked and the specified target and
        // starts walking to it.
        OnChangeLevelFinish(levelIdx);
        m_clickHitObj = "Npc_GuanFeng";
        m_specifiedTargetName = "Npc_GuanFeng";
        GuideToSpecified();
    }

    public void OnDropItemRanking(GameObject go)
    {
        CollectionItemActivitySys.GetInstance().Show();
    }

    /// <summary>
    /// Pairs the click handler (button index, NPC name) with the builder that edits the button-name
    /// list before the dialog opens.
    /// </summary>
    private class SpecialDialogFunc
    {
        public Action<int, string> EventHandleFunc;
        public Action<List<string>> BtnListFunc;
    }
}
