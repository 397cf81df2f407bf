/*
 * Drives the settings screen as a subsystem: EnterSys loads the dialog prefab asynchronously, and
 * its callback builds SettingSysDialogUI and a rotating avatar preview of the local player. Button
 * presses from the UI come back through OnBtnClick, which flips PreserveSetting flags, opens
 * sub-panels or sends text commands through EldaRaCore.HandleGMCmd. Server replies such as a
 * random name, rename result, head icon change and push switch states arrive through HandleMessage
 * or the registered handler table and update the UI. ExitSys tears everything down through
 * HideDialog, which destroys the preview camera and drops the UI object, so later UI calls must
 * check m_dialogUI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using Games.GlobalDefine;
using DataTable;
using ClientServiceGM.Proto;
using AccountModel;

/// <summary>
/// 设置界面系统参数
/// </summary>
public class SettingSysPara : ChangeSysPara 
{
    // 是否开启命名页面
    public readonly bool OpenChangeNameDlg = false;

	/// <summary>
	/// Always registers for ESubSys.SettingSys; the only extra data is whether the rename dialog
	/// opens as soon as the screen has been built.
	/// </summary>
	public SettingSysPara(bool openChangeNameDlg = false) :
        base(true, ESubSys.SettingSys)
    {
        OpenChangeNameDlg = openChangeNameDlg;
	}
}

/// <summary>
/// 设置界面界面
/// </summary>
public class SettingSysDialog : SubSysBase, IEventHandler
{
    /// <summary>
    /// Asset bundle path loaded in EnterSys; the loaded object is instantiated under the UI camera
    /// in LoadAssetBundleCallBack.
    /// </summary>
    private const string m_settingDialogPath = "SettingDialog/SettingDialog";

    private GameObject m_dialogGO;
    private SettingSysDialogUI m_dialogUI;
    private GameObject m_camera;
    /// <summary>
    /// Set only inside the CharacterAnimPlayer load callback, so it stays null until the avatar is
    /// ready; UpdateSys ticks it only when non-null, and HideDialog clears it together with the
    /// camera.
    /// </summary>
    private CharacterAnimPlayer m_player = null;
    private List<AnimationClip> m_clipList = null;
    private int playerId;

    //定时器
    int m_timerId = -1;

    /// <summary>
    /// Only ever reset to empty, when logout is confirmed.
    /// </summary>
    string qqName = string.Empty;

    //推送相关
    List<int> m_pushStatus = new List<int>();

    public SettingSysDialog() :
        base(ESubSys.SettingSys)
    {

    }

    /// <summary>
    /// The clip list is created before the bundle request because ShowSettingSysDialog, reached
    /// from the load callback, clears and refills it. The change parameter is passed through as the
    /// callback's first extra argument.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        m_clipList = new List<AnimationClip>();
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_settingDialogPath, LoadAssetBundleCallBack, changeSysPara);

    }

    /// <summary>
    /// _params[0] is the ChangeSysPara given to EnterSys; it must be a SettingSysPara or null,
    /// because the explicit cast throws for any other ChangeSysPara type. Null means the rename
    /// dialog is not opened.
    /// </summary>
    private void LoadAssetBundleCallBack(UnityEngine.Object obj, params object[] _params)
    {
        GameObject go = EldaRaCore.GetIntance().GetUICameraGO();
        m_dialogGO = GameObject.Instantiate(obj as GameObject) as GameObject;
        m_dialogGO.name = obj.name;
        PubMethod.DefineChildPosition(m_dialogGO, go);
        m_dialogUI = new SettingSysDialogUI(m_dialogGO, OnBtnClick);

        SettingSysPara _param = (SettingSysPara)_params[0];
        ShowSettingSysDialog(_param == null ? false : _param.OpenChangeNameDlg);

    }

    /// <summary>
    /// Base exit runs first, then the screen's own objects are released, then every public dialog
    /// of the system type is hidden so none stays over the next screen.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        HideDialog();

        PublicDialogSys.GetInstance().HideAllSysTypeDialog();
    }

    /// <summary>
    /// Maps server command names to handlers; the head-icon reply's first parameter must be a boxed
    /// int, and the push reply passes its first parameter on as an enumerable of ints.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handleChangeHeadIcon", (serverData) => {
                HandleRefreshInfo((int)serverData.m_paraList[0]);
            }},
            {"handleXGRequestSwitchRsp", (serverData) => {
                AckPushInfo(serverData.m_paraList[0]);
            }},
            {"handleXGModifySwitchRsp", (serverData) => {
                AckSwitchStatu();
            }}
        };
    }

    /// <summary>
    /// time2 is reset to 1.0 at each call, so any positive deltaTime pushes it above 1.0 and the
    /// stamina text is refreshed on every such update.
    /// </summary>
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        if (m_player != null)
        {
            m_player.Update();
        }

        float time2 = 1.0f;
        time2 += Time.deltaTime;
        if (time2 > 1.0f)
        {
            RefreshPowerInfoUI();
            time2 = 0;
        }
    }

    /// <summary>
    /// Compares current stamina with the maximum for the player's level. When the exp table has no
    /// row, the maximum stays 0, so any count counts as full. Otherwise the countdown runs to the
    /// time when all stamina is restored.
    /// </summary>
    void RefreshPowerInfoUI()
    {
        int currCount = (int)EldaRaCore.GetIntance().player_.play_point_;

        GameClient.SPlayerExpData playerExpData = EldaRaCore.GetIntance().
            getPlayerExpData(EldaRaCore.GetIntance().player_.player_level_);

        int maxCount = 0;
        if (null != playerExpData)
        {
            maxCount = playerExpData.play_point_max_;
        }

        string cd = string.Empty;
        DateTime time = GameClient.getLocalDateTime();
        if (currCount < maxCount)
        {
            DateTime nextTime = EldaRaCore.GetIntance().getNextPointTime();
            TimeSpan span = nextTime - time;

            DateTime allTime = EldaRaCore.GetIntance().getAllPointTime();
            span = allTime - time;
            // TimeSpan.Hours is only the hour part, so days are not shown: a span of 1 day 2 h 5 m
            // 9 s prints as 02:05:09.
            cd += "恢复全部体力:  " + span.Hours.ToString("00") + ":" +
                span.Minutes.ToString("00") + ":" +
                span.Seconds.ToString("00");
        }
        else
        {
            cd += "体力已回满";
        }

        if (null != m_dialogUI)
        {
            m_dialogUI.ShowPlayPointCD(cd);
        }
    }

    /// <summary>
    /// 显示设置界面
    /// </summary>
    public void ShowSettingSysDialog(bool openChangeNameDlg)
    {
        GameClient.SUserPlayer playerInfo = GameClient.game_client_.player_;
        GameClient.SPlayerExpData expInfo = EldaRaCore.GetIntance().getPlayerExpData(playerInfo.player_level_);
        GameClient.EPlayerProfession career = (GameClient.EPlayerProfession)GameClient.game_client_.player_.player_pro_id_;
        string res = PubMethod.GetPlayerResByProfession(career);
        string effectPrefabDir = "Texture_Role";
        m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera");
        m_clipList.Clear();
        AnimationClip clip = PubMethod.GetSystemCommonAnimClip(res, "_Panel_Idle");
        m_clipList.Add(clip);
        new CharacterAnimPlayer(res,
                                m_clipList,
                                PubMethod.GetLocalPlayerFashionData(),
                                PubMethod.GetLocalPlayerWingId(),
                                EldaRaCore.GetIntance().player_.show_appearace_,
                                (int)EldaRaCore.GetIntance().player_.player_pro_id_,
                                effectPrefabDir,
                                true,
                                "TemplateController",
                                (_obj, _list) =>
        {
            object[] p = _list;
            if (p.Length > 0)
            {
                m_player = p[0] as CharacterAnimPlayer;
                m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
                // m_clipList holds exactly the one idle clip added above, so index 0 is that clip.
                m_player.Play(m_clipList[0]);

                m_player.GetAvatar().transform.localPosition = new Vector3(0, 0.25f, 2.5f);

                SettingSysDialogUI.SettingDialogData dialogData =
                        new SettingSysDialogUI.SettingDialogData();

                if (expInfo != null)
                {
                    // The text shows full level when exp reaches next_exp, e.g. exp 200 with
                    // next_exp 200; exp 50 with next_exp 200 gives "50/200".
                    dialogData.ExpSliderValue = playerInfo.player_exp_ / expInfo.next_exp_;
                    if ((int)playerInfo.player_exp_ >= (int)expInfo.next_exp_)
                    {
                        dialogData.LeadExp = "已满级";
                    }
                    else
                    {
                        dialogData.LeadExp = ((int)playerInfo.player_exp_).ToString() + "/" + ((int)expInfo.next_exp_).ToString();
                    }
                    dialogData.LeadMaxLevel = expInfo.card_level_max_.ToString();
                }
                else
                {
                    EldaRaCore.LogError("EldaRaCore.GetIntance().getPlayerExpData() is null");
                }

                dialogData.LeadLevel = playerInfo.player_level_.ToString();
                dialogData.VipLevel = playerInfo.player_vip_level_;
                dialogData.LeadName = playerInfo.playerName_;
                dialogData.fight = playerInfo.challege_fight_ability_;
                // Star count, star icon and head sprite are filled only when the player has a game
                // card; otherwise they keep their defaults.
                GameCard playerCard = GameClient.game_client_.getPlayerGameCard();
                if (playerCard != null)
                {
                    PubMethod.GetShowStarInfo(
                        playerCard.game_card_.card_star_level_, out dialogData.starCount, out dialogData.starIcon
                        );

                    dialogData.SpriteName = PubMethod.GetPlayerTextureIconById
                        (PubMethod.CheckHeadIconId(GameClient.game_client_.player_.headIcon_id_));
                }
                if (m_dialogUI != null)
                {
                    m_dialogUI.SetData(dialogData);
                }

                // Opened after SetData so the rename dialog sits over a populated screen; this
                // path always passes true for the rename-card flag.
                if (openChangeNameDlg)
                {
                    ShowChangeNameDialog(true);
                }
            }
        }
        );
    }

    /// <summary>
    /// Closes only the rename and head-icon sub-dialogs; the main dialog stays. Safe to call before
    /// the bundle has loaded, because of the null check.
    /// </summary>
    public void HideUI()
    {
        if (m_dialogUI == null)
        {
            return;
        }
        m_dialogUI.CloseChangNameDialog();
        m_dialogUI.CloseChangeHeadIconDialog();
    }

    public void ChangeTitleName(string name)
    {
        m_dialogUI.ShowTitleLabel(name);
    }
    /// <summary>
    /// 隐藏设置界面
    /// </summary>
    public void HideDialog()
    {
        HideUI();

        if (m_camera != null)
        {
            MonoBehaviour.Destroy(m_camera.gameObject);
            m_camera = null;
            m_player = null;
        }

        if (null != m_dialogUI)
        {
            m_dialogUI.HideUI();
            m_dialogUI = null;
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }

        SecretarySysDialog.GetInstance().OnDestroy();
    }


    #region OnButtonClick

    /// <summary>
    /// Each toggle below reads the stored flag and writes its inverse; music and sound also apply
    /// the new value to the audio manager at once, while chat and effect flags are only stored.
    /// </summary>
    private void SetMusic()
    {
        bool isOpen = PreserveSetting.GetInstance().GameMusicOpen;
        PreserveSetting.GetInstance().GameMusicOpen = !isOpen;
        EldaRaCore.GetIntance().GetAudioMgr().EnableMusic(PreserveSetting.GetInstance().GameMusicOpen);
    }

    private void SetSound()
    {
        bool isOpen = PreserveSetting.GetInstance().GameAudioOpen;
        PreserveSetting.GetInstance().GameAudioOpen = !isOpen;
        EldaRaCore.GetIntance().GetAudioMgr().EnableAudio(PreserveSetting.GetInstance().GameAudioOpen);
    }

    private void SetWorld()
    {
        bool isOpen = PreserveSetting.GetInstance().WorldChatOpen;
        PreserveSetting.GetInstance().WorldChatOpen = !isOpen;

    }

    private void SetArmyGroup()
    {
        bool isOpen = PreserveSetting.GetInstance().ArmyGroupChatOpen;
        PreserveSetting.GetInstance().ArmyGroupChatOpen = !isOpen;
    }

    private void SetFriend()
    {
        bool isOpen = PreserveSetting.GetInstance().FriendChatOpen;
        PreserveSetting.GetInstance().FriendChatOpen = !isOpen;
    }

    private void SetQueue()
    {
        bool isOpen = PreserveSetting.GetInstance().QueueChatOpen;
        PreserveSetting.GetInstance().QueueChatOpen = !isOpen;
    }

    private void SetParticleQulity()
    {
        bool isOpen = PreserveSetting.GetInstance().OpenParticleEffect;
        PreserveSetting.GetInstance().OpenParticleEffect = !isOpen;
    }

    private void SetCameraEffect()
    {
        bool isOpen = PreserveSetting.GetInstance().OpenCameraEffect;
        PreserveSetting.GetInstance().OpenCameraEffect = !isOpen;
    }

    /// <summary>
    /// Cycles through 0, 1, 2: for example, 2 + 1 = 3 is above 2, so it wraps to 0.
    /// </summary>
    private void SetRoleEffectLevel()
    {
        int level = PreserveSetting.GetInstance().RoleEffectLevel + 1;
        if (level > 2)
        {
            level = 0;
        }
        PreserveSetting.GetInstance().RoleEffectLevel = level;
    }

    private void SetOutLine()
    {
        bool isOpen = PreserveSetting.GetInstance().OpenOutLine;
        PreserveSetting.GetInstance().OpenOutLine = !isOpen;
    }

    private void ShowFlaunt()
    {
        FlauntPanel panel = new FlauntPanel(m_dialogUI.FlauntPanel);
        panel.Show(PubMethod.GetBattleFightValue());

    }

    private void ShowTitleManagerSys()
    {
        TitleManagerSys.GetInstance().Show();
    }
    /// <summary>
    /// Converts the server's icon id to a sprite name; ignored when the UI has already been hidden.
    /// </summary>
    private void RefrashHeadIcon(int id)
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.RefrashHeadIcon(PubMethod.GetPlayerTextureIconById(id));
        }
    }
    /// <summary>
    /// Dispatches UI events. Each settings toggle is followed by ShowSysSetting so the panel reads
    /// the changed values back from PreserveSetting. Unlisted event types show a coming-soon flash
    /// message, while Survey does nothing.
    /// </summary>
    private void OnBtnClick(SettingDialogEventType eventType, object para)
    {
        switch (eventType)
        {
            case SettingDialogEventType.Close:
                {
                    // Leaving goes through a system change to the lobby, which calls ExitSys on
                    // this screen.
                    PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.LobbySys));
                }
                break;
            case SettingDialogEventType.ChangeName:
                {
                    ChangeNameEvt((bool)para);
                }
                break;
            case SettingDialogEventType.RandomName:
                {
                    RandomNameEvt();
                }
                break;
            case SettingDialogEventType.ForChangeName:
                {
                    // The rename dialog shows the rename-card mode only when a card can be used.
                    ShowChangeNameDialog(PubMethod.CanRenameWithRenameCard());
                }
                break;
            case SettingDialogEventType.ToLogin:
                {
                    // Sub-dialogs are closed before the relogin starts.
                    HideUI();
                    PubMethod.ToLoginCall(LoginType.ReLogin);
                }
                break;
            case SettingDialogEventType.SetMusic:
                {
                    SetMusic();
                    ShowSysSetting();
                }
                break;
            case SettingDialogEventType.SetSound:
                {
                    SetSound();
                    ShowSysSetting();
                }
                break;
            case SettingDialogEventType.CloseDialog:
                {
                    HideUI();
                }
                break;
            case SettingDialogEventType.ForChangeHeadIcon:
                {
                    ShowChangeHeadIconDialog();
                }
                break;
            case SettingDialogEventType.ChangeHeadIcon:
                {
                    ChangeHeadIcon(para);
                }
                break;

            case SettingDialogEventType.TitleManaget:
                {
                    ShowTitleManagerSys();
                }
                break;
            case SettingDialogEventType.Flaunt:
                {
                    ShowFlaunt();
                }
                break;
            case SettingDialogEventType.World:
                {
                    SetWorld();
                    ShowSysSetting();
                }
                break;
            case SettingDialogEventType.ArmyGroup:
                {
                    SetArmyGroup();
                    ShowSysSetting();
                }
                break;
            case SettingDialogEventType.FriendShip:
                {
                    SetFriend();
                    ShowSysSetting();
                }
                break;
            case SettingDialogEventType.Queue:
                {
                    SetQueue();
                    ShowSysSetting();
                }
                break;
            case SettingDialogEventType.Notice:
                {
                    DisplayNotic();
                }
                break;
            case SettingDialogEventType.Assistant:
                {
                    SecretarySysDialog.GetInstance().Show();
                }
                break;
            case SettingDialogEventType.TgPlayerInfo:
                {
                    ShowPlayerInfo();
                }
                break;
            case SettingDialogEventType.TgSysSetting:
                {
                    ShowSysSetting();
                }
                break;

            case SettingDialogEventType.BtnPush:
                {
                    ReqPushInfo();
                }
                break;

            case SettingDialogEventType.BtnDuel:
                {
                    ShowDuelInfo();
                }
                break;

            case SettingDialogEventType.GiftExchange:
                {
                    ShowExchangeInfo();
                }
                break;

            case SettingDialogEventType.ParticleQulity:
                {
                    SetParticleQulity();
                    ShowSysSetting();
                }
                break;

            case SettingDialogEventType.CameraEffect:
                {
                    SetCameraEffect();
                    ShowSysSetting();
                }
                break;
            case SettingDialogEventType.RoleEffect:
                {
                    SetRoleEffectLevel();
                    ShowSysSetting();
                }
                break;

            case SettingDialogEventType.SetOutLine:
                {
                    SetOutLine();
                    ShowSysSetting();
                }
                break;

            case SettingDialogEventType.LogOut:
                {
                    string str = "你确定要退出登录吗？";
                    str = "你确定要退出登入吗？";
                    // The right button confirms: a loading screen at full progress covers the
                    // relogin. Any other button just hides the text dialog.
                    PublicDialogSys.GetInstance().ShowTextDialog
                        (str,
                        (type, obj) =>
                        {
                            if (type == DialogEventType.RightBtn)
                            {
                                LoadingUIMgr.GetInstance().ShowLoading(true, true);
                                LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);

                                // 重登录
                                PubMethod.ToLoginCall(LoginType.ReLogin);
                                qqName = string.Empty;
                            }
                            else
                            {
                                PublicDialogSys.GetInstance().HideTextDialog();
                            }
                        },
                        TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
                }
                break;

            case SettingDialogEventType.Survey:
                {
                }
                break;

            default:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("敬请期待......");
                }
                break;
        }
    }

    /// <summary>
    /// Asks the server for a random name using the sex stored for the player's profession; the
    /// answer comes back as "HandleRandomName" and is shown by HandleRandomNameStatus. A profession
    /// missing from m_playerInfoDic makes the lookup throw.
    /// </summary>
    private void RandomNameEvt()
    {
        GameClient.EPlayerProfession career_ = (GameClient.EPlayerProfession)GameClient.game_client_.player_.player_pro_id_;
        EldaRaCore.HandleGMCmd("randomName " + (byte)PubMethod.m_playerInfoDic[(int)career_].RoleSex);
    }

    /// <summary>
    /// Checks run in order: special characters, length of 1 to 12 units, the client word filter,
    /// and then affordability. Rename is allowed with a usable rename card or with money at least
    /// GV_PlayerReName_Cost.
    /// </summary>
    private void ChangeNameEvt(bool ishaveRenameCard)
    {
        string m_majorName = m_dialogUI.GetNowShowName();
        string str = PubMethod.CheckNameSpecialChar(m_majorName);
        if (!string.IsNullOrEmpty(str))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(str);
            return;
        }

        int len = 0;
        if (m_majorName != null)
        {
            // Length follows GetStringUtf8Len, so multi-byte characters count as 2: six such
            // characters reach the limit of 12, and a seventh is rejected.
            len = GetStringUtf8Len(m_majorName);
        }
        if (len == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("名字不能为空");
            return;
        }
        else if (len > 12)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("名字长度超过上限");
            return;
        }

        if (m_majorName != null)
        {
            if (Checkname(m_majorName))
            {
                //当前使用改名卡 或者 货币足够
                bool enableRename = PubMethod.CanRenameWithRenameCard();
                if (!enableRename &&
                    GameClient.game_client_.player_.money_ >= ClientImport.getGlobalVar("GV_PlayerReName_Cost"))
                {
                    enableRename = true;
                }

                if (enableRename)
                {
                    // The flag comes from the UI event, not from enableRename: with it the command
                    // is sent at once, otherwise the player first confirms the cost.
                    if (ishaveRenameCard)
                    {
                        EldaRaCore.HandleGMCmd("updatePlayerName " + m_majorName);
                    }
                    else
                    {
                        int cost = (int)ClientImport.getGlobalVar("GV_PlayerReName_Cost");
                        CostMoneyDialog.GetInstance().Refresh(CostMoneyType.Rename, cost,
                            () =>
                            {
                                // Money is checked again when the player confirms, since it may
                                // have changed while the cost dialog was open.
                                if (EldaRaCore.GetIntance().player_.money_ >= (int)cost)
                                {
                                    EldaRaCore.HandleGMCmd("updatePlayerName " + m_majorName);
                                }
                            });
                    }
                }
                else
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("包含非法字符,请重新输入");
            }
        }
    }

    /// <summary>
    /// Any nonzero filter result rejects the name. name is a local copy, so the caller's string is
    /// unchanged whatever the filter does with it.
    /// </summary>
    bool Checkname(string name)
    {
        if (GameClient.game_client_.stringFilter(ref name) != 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Fills the rename dialog with the current name, the card flag and the player's money; needs
    /// m_dialogUI to be set.
    /// </summary>
    public void ShowChangeNameDialog(bool useRenameCard = false)
    {
        ChangeNameDialog.ChangeNameDialogData dialogData = new ChangeNameDialog.ChangeNameDialogData();
        dialogData.name = GameClient.game_client_.player_.playerName_;
        dialogData.useRenameCard = useRenameCard;
        dialogData.money = GameClient.game_client_.player_.money_;
        m_dialogUI.ShowChangeNameDialog(dialogData);
    }

    /// <summary>
    /// para must be a boxed int icon id. The sub-dialogs close right away, and the new icon is
    /// shown when the server answers with "handleChangeHeadIcon".
    /// </summary>
    private void ChangeHeadIcon(object para)
    {
        int headIconId = (int)para;
        EldaRaCore.HandleGMCmd("changeHeadIcon " + headIconId);

        HideUI();
    }

    /// <summary>
    /// A null or empty bulletin shows a no-notice flash message instead of an empty board.
    /// </summary>
    private void DisplayNotic()
    {
        string content = GameClient.game_client_.getBulletinBoard();
        if (!string.IsNullOrEmpty(content))
        {
            ShowNotice(content);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("暂无公告信息");
        }
    }

    /// <summary>
    /// The icon for the player's profession id, when present in the table, is put first in the list
    /// ahead of the usable icons; nothing opens when the table map is missing.
    /// </summary>
    private void ShowChangeHeadIconDialog()
    {
        HeadIconDataMap map = TGLocalDataManager.GetLocalDataMap<HeadIconDataMap>();
        if (map != null)
        {
            List<HeadIconData> Items = map.GetUsableDatas();
            GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
            if (player != null)
            {
                HeadIconData data = map.GetDataById(player.player_pro_id_);
                if (data != null)
                {
                    Items.Insert(0, data);
                }
            }
            m_dialogUI.ShowChangeHeadIconDialog(Items);
        }
    }

    /// <summary>
    /// Snapshot of every stored setting pushed to the panel; RoleEffectLevel is passed as its 0 to
    /// 2 level, not as a flag.
    /// </summary>
    private void ShowSysSetting()
    {
        SysSettingDialog.SysSettingDialogData data = new SysSettingDialog.SysSettingDialogData();
        data.musicOn = PreserveSetting.GetInstance().GameMusicOpen;
        data.soundOn = PreserveSetting.GetInstance().GameAudioOpen;

        data.worldChatOn = PreserveSetting.GetInstance().WorldChatOpen;
        data.armyGroupChatOn = PreserveSetting.GetInstance().ArmyGroupChatOpen;
        data.friendChatOn = PreserveSetting.GetInstance().FriendChatOpen;
        data.queuechatOn = PreserveSetting.GetInstance().QueueChatOpen;
        data.particleOn = PreserveSetting.GetInstance().OpenParticleEffect;
        data.cameraEffectOn = PreserveSetting.GetInstance().OpenCameraEffect;
        data.roleEffectOn = PreserveSetting.GetInstance().RoleEffectLevel;
        data.outlineOn = PreserveSetting.GetInstance().OpenOutLine;

        m_dialogUI.ShowSysSettingDialog(data);
    }

    private void ShowPlayerInfo()
    {
        m_dialogUI.ShowPlayerInfoDialog();
    }
    
    private void ShowDuelInfo()
    {
        m_dialogUI.ShowDuelInfo();
    }

    private void ShowExchangeInfo()
    {
        m_dialogUI.ShowExchangeInfo();
    }

    private void ShowNotice(string content)
    {
        m_dialogUI.ShowBulletinBoard(content);
        
    }
    #endregion OnButtonClick


    /// <summary>
    /// Counts 2 for each character whose Encoding.Default form takes more than one byte and 1
    /// otherwise; for example, two ASCII letters and one such character give 1 + 1 + 2 = 4.
    /// </summary>
    int GetStringUtf8Len(string str)
    {
        int n = 0;
        for (int i = 0; i < str.Length; i++)
        {
            // Encoding each character alone means a surrogate half is encoded separately from its
            // pair.
            byte[] data = System.Text.Encoding.Default.GetBytes(str.Substring(i, 1));
            if (data.Length > 1)
            {
                n += 2;
            }
            else
            {
                n++;
            }
        }
        return n;
    }
    #region 消息处理
    /// <summary>
    /// 处理消息
    /// </summary>
    /// <param name="evt">消息</param>
    /// <returns></returns>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.MSDKEvent)
        {
            MSDKPara para = (MSDKPara)evt.Para;
            if (para.EventType == MSDKEvent.RelationRet)
            {
                return true;
            }
        }
        else if (evt.EvtType == EventMainType.FromServer)
        {
            // The FromServer payload is read as FromServerData; m_paraList types must match the
            // casts used for each command.
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData.m_cmd == "HandleRandomName")
            {
                HandleRandomNameStatus((string)serverData.m_paraList[0]);
                return true;
            }
            else if (serverData.m_cmd == "handleResetApplyPvpSetting")
            {
                HandleResetApplyPvpSettingStatus();
                return true;
            }

            if (serverData.m_cmd == "handlePlayerRenameRsp")
            {
                HandlePlayRenameRspStatus((string)serverData.m_paraList[0], (int)serverData.m_paraList[1]);
            }
            else if (serverData.m_cmd == "handleChangeHeadIcon")
            {
                HandleRefreshInfo((int)serverData.m_paraList[0]);
            }
            else if (serverData.m_cmd == "handleXGRequestSwitchRsp")
            {
                AckPushInfo(serverData.m_paraList[0]);
            }
            else if (serverData.m_cmd == "handleXGModifySwitchRsp")
            {
                AckSwitchStatu();
            }
        }
        return false;
    }

    void HandleRandomNameStatus(string name)
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.RandomNameShou(name);
        }
    }

    void HandleResetApplyPvpSettingStatus()
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.RefreshStudyUI();
        }
    }

    /// <summary>
    /// ret 0 means success: the dialog is updated and the lobby's own player entry, if any, gets
    /// the new name and head UI refresh. ret 1 means the name is taken; any other code shows
    /// nothing.
    /// </summary>
    void HandlePlayRenameRspStatus(string newName, int ret)
    {
        if (ret == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("改名成功");
            this.SetNewUserName(newName);

            LobbyPlayerInfo MyPlayerInfo = CommonBuildingsMgr.getInstance().getMyPlayerInfo();
            if (null != MyPlayerInfo)
            {
                MyPlayerInfo.m_playerName = newName;
                CommonBuildingsMgr.getInstance().RefreshMyHeadUI(MyPlayerInfo);
            }

        }
        else if (ret == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("用户名已存在");
        }
    }


    void HandleRefreshInfo(int headIconId)
    {
        RefrashHeadIcon(headIconId);
    }

    /// <summary>
    /// Closes the rename dialog before showing the new name; does nothing once the UI is gone.
    /// </summary>
    public void SetNewUserName(string newName)
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.CloseChangNameDialog();
            m_dialogUI.ChangeNameShow(newName);
        }
    }
    /// <summary>
    /// 预处理消息
    /// </summary>
    /// <param name="evt">消息</param>
    /// <returns></returns>
    public bool IsHasHandler(GameEvent evt)
    {
        return true;
    }

    //向服务器请求推送信息
    void ReqPushInfo()
    {
        // The reply arrives as "handleXGRequestSwitchRsp" and is routed to AckPushInfo.
        EldaRaCore.HandleGMCmd("XGRequestSwitch ");
    }

    //服务器返回信息
    void AckPushInfo(object status)
    {
        m_pushStatus.Clear();
        System.Collections.IEnumerable list = status as System.Collections.IEnumerable;
        foreach (object o in list)
        {
            m_pushStatus.Add((int)o);
        }
        m_dialogUI.ShowPushInfo(m_pushStatus);
    }

    /// <summary>
    /// Reply to a switch change: only the single switch status on the panel is refreshed, and
    /// m_pushStatus is left as it is.
    /// </summary>
    void AckSwitchStatu()
    {
        m_dialogUI.RefreshSingleStatu();
    }
    #endregion
}
