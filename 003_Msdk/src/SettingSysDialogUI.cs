/**
 * 系统设置界面
 **/
using UnityEngine;
using System;
using System.Collections.Generic;
using Module.Log;

public class SettingSysDialogUI
{
    #region 控件的名字
    /// <summary>
    /// These four names are public, and none of them is a key in m_btnNameToTypeDic, so this class
    /// does not route clicks on these buttons through OnBtnClick.
    /// </summary>
    public const string m_btnPush = "Btn_Push";
    public const string m_btnStudy = "Btn_Study";
    public const string m_btnDuiHuan = "Btn_DuiHuan";
    public const string m_btnGVideo = "Btn_GVideo";
    private const string m_settingInfoName = "SettingInfo";
    private const string m_playerInfoName = "PlayerInfo";
    private const string m_exchangeName = "ExchangeInfo";
    /// <summary>
    /// The two tab names are used both to find the tab objects and as keys in m_btnNameToTypeDic,
    /// so a tab click raises TgSysSetting or TgPlayerInfo.
    /// </summary>
    private const string m_tgSetting = "tg_Setting";
    private const string m_tgPlayerInfo = "tg_PlayerInfo";
    private const string m_pushSetting = "PushSetting";
    private const string m_duelSetting = "DuelSetting";
    //---玩家名字头像
    //头像
    private const string m_leadHeadSpriteName = "Texture_LeadIcon";
    private const string m_leadHeadSpriteName2 = "Texture_LeadIcon2";
    //做等级名
    private const string m_leadLevelName = "Label_LeadLevel";

    //vip
    private const string m_vipGoName = "Vip";
    /// <summary>
    /// This is a prefix: the constructor appends 0, 1 and 2 to it and looks the sprites up under
    /// the Vip object, giving "Sprite_Vip0" to "Sprite_Vip2".
    /// </summary>
    private const string m_vipPreName = "Sprite_Vip";

    //----基本信息
    //左上角玩家名字
    private const string m_leadNameLabel = "Label_LeadName";
    //玩家经验
    private const string m_leadExpLabel = "Label_LeadExp";
    //经验进度条
    private const string m_leadExpSilderName = "ExpSlider";
    //首领最大等级
    private const string m_leadMaxLevelName = "Label_LeadMaxLevel";
    //改名字对话框
    private const string m_changeNameDialogName = "ChangeNameDialog";
    //关闭按钮
    private const string m_btnClose = "Btn_Close";
    //改名的按钮
    private const string m_btnChangeName = "Btn_ChangeName";
    //回到登陆界面
    private const string m_btnToLogin = "Btn_BackToLogin";
    //设定玩家的头像按钮
    private const string m_btnChangeHeadIcon = "Btn_ChangeHeadIcon";
    //设定称号的按钮
    private const string m_btnTitleManaget = "Btn_TitleManager";
    //玩家的模型旋转
    private const string m_playerRotation = "Texture_Role";

    //显示
    private const string m_btnFlaunt = "Btn_Flaunt";

    /// <summary>
    /// Logout is not in m_btnNameToTypeDic; the constructor wires it separately to a handler that
    /// raises SettingDialogEventType.LogOut.
    /// </summary>
    private const string m_btnLogoutStr = "Btn_Logout";
    private const string m_FlauntPanel = "FlauntPanel";
	private const string m_familyName = "Label_ArmyGroupName";
    private const string m_playPointRecoverStr = "Label_PlayPointCd";

    /// <summary>
    /// Label_Content and Btn_OK are looked up under this panel rather than under the whole dialog,
    /// so those names only need to be unique inside it.
    /// </summary>
    private const string m_bulletinBoardStr = "Panel_BulletinBoard";
    #endregion

    private GameObject tg_PlayerInfo;
    private GameObject tg_Setting;

    private GameObject obj_PlayerInfo;//玩家信息界面物体
    private GameObject obj_Setting;//游戏设置界面物体
    private GameObject obj_Exchange;//兑换界面物体
    private GameObject obj_pushSetting;
    private GameObject obj_duelSetting;
    /// <summary>
    /// Each sub-controller is built in the constructor from its own child GameObject, after that
    /// child has been looked up.
    /// </summary>
    private DuelSettingUI m_duelUI;
    private PushSettingUI pushSettingUI;
    //按钮所在的对象
    private GameObject Buttom_Btns;
    /// <summary>
    /// This is the root of the whole dialog. HideUI destroys it and sets it to null, and SetData
    /// checks for null so it does nothing after teardown.
    /// </summary>
    private GameObject m_dialogGO;
    private UITexture m_leadIcon;
    private UITexture m_leadIcon2;
    //玩家自己的Vip的父亲
    private GameObject m_playerVipGo;
    //两个vip精灵  自己的vip
    private UISprite[] m_playerVip;
    //玩家的等级
    private UILabel m_leadLevel;
    //领主的名字   玩家的名字
    private UILabel m_leadName;
    //领主的经验
    private UILabel m_leadExp;
    //经验进度条
    private UISlider m_leadExpSlider;
    //玩家最大等级
    private UILabel m_leadMaxLevel;
    //系统设置组件
    private SysSettingDialog m_sysSettingDialog;

    //改变玩家名字的对话框
    private GameObject m_changeNameDialogGo;
    //玩家设置名字的组件
    private ChangeNameDialog m_changeNameDialog;
    //进入界面需要初始化的情况
    private List<GameObject> PlayerStars;
    //界面点击的委托
    private Action<SettingDialogEventType, object> m_uiCallBack;

    private UILabel TitleNameLabel;

    /// <summary>
    /// This stays null until the first ShowChangeHeadIconDialog call creates it, so every user of
    /// it checks for null.
    /// </summary>
    private ChangeHeadIconUI m_changeHeadIconUI;

    private UISpriteLabel FightPower;
    //显示离线奖励的框框
    public GameObject FlauntPanel;
    private UILabel m_QQName;
    private UILabel m_platform;


    private UISprite CenterStartSprite1;
    private UISprite CenterStartSprite2;

    //特权面板
    private GameObject Privilege;
    //分享按钮
    private GameObject Btn_Flaunt;
    //注销按钮
    private GameObject Btn_Logout;


    private UILabel m_labFamilyName;
	private UILabel m_playpointRecover;

    private GameObject m_bulletinBoard;
    private UILabel m_bulletinBoardContent;

    private GameObject obj_EffectRole;

    //构造函数
    public SettingSysDialogUI(GameObject dialogGO, Action<SettingDialogEventType, object> uiCallBack)
    {
        // The map is built first because the loop near the end of the constructor registers one
        // click handler per key, and OnBtnClick later turns the clicked object's name back into an
        // event through this same map.
        m_btnNameToTypeDic = new Dictionary<string, SettingDialogEventType> 
        {
            {m_btnClose,SettingDialogEventType.Close},
            {m_btnChangeName,SettingDialogEventType.ForChangeName},
            {m_btnChangeHeadIcon,SettingDialogEventType.ForChangeHeadIcon},
            {m_btnTitleManaget,SettingDialogEventType.TitleManaget},
            {m_btnFlaunt,SettingDialogEventType.Flaunt},
            {m_tgSetting,SettingDialogEventType.TgSysSetting},
            {m_tgPlayerInfo,SettingDialogEventType.TgPlayerInfo},
        };

        this.PlayerStars = new List<GameObject>();
        this.m_dialogGO = dialogGO;
        this.m_uiCallBack = uiCallBack;
        this.m_leadIcon = TGCommonFunc.GetComponentByName<UITexture>(this.m_dialogGO, m_leadHeadSpriteName);
        this.m_leadIcon2 = TGCommonFunc.GetComponentByName<UITexture>(this.m_dialogGO, m_leadHeadSpriteName2);
        this.m_leadLevel = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, m_leadLevelName);
        FightPower = TGCommonFunc.GetComponentByName<UISpriteLabel>(this.m_dialogGO, "FightPower");
        this.m_playerVipGo = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_vipGoName);
        this.m_bulletinBoard = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_bulletinBoardStr);
        // The array holds three sprites. SetVipLevel writes only indexes 1 and 2, using 1 for a
        // single digit or the tens digit and 2 for the units digit.
        m_playerVip = new UISprite[3];
        //3个vip精灵
        for (int i = 0; i < 3; i++)
        {
            m_playerVip[i] = TGCommonFunc.GetComponentByName<UISprite>(m_playerVipGo, m_vipPreName + i);
        }
        this.m_leadName = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, m_leadNameLabel);
        this.m_leadExp = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, m_leadExpLabel);
        this.m_leadExpSlider = TGCommonFunc.GetComponentByName<UISlider>(this.m_dialogGO, m_leadExpSilderName);
        this.m_leadMaxLevel = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, m_leadMaxLevelName);
        this.obj_PlayerInfo = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_playerInfoName);
        this.obj_Setting = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_settingInfoName);
        // obj_Setting must already be found at this point, because SysSettingDialog is built from
        // it together with the shared callback.
        this.m_sysSettingDialog = new SysSettingDialog(this.obj_Setting, m_uiCallBack);
        this.Buttom_Btns = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, "Buttom_Btns");
        // The grid is enabled and repositioned once at construction, which lays out the bottom
        // buttons under Buttom_Btns.
        this.Buttom_Btns.GetComponent<UIGrid>().enabled = true;
        this.Buttom_Btns.GetComponent<UIGrid>().Reposition();
        this.tg_PlayerInfo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_tgPlayerInfo);
        this.tg_Setting = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_tgSetting);

        this.obj_Exchange = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_exchangeName);
        // The ExchangeInfoUI instance is not kept in a field. Only obj_Exchange is kept, and
        // ShowExchangeInfo later passes it to CDkeyDialog.Open.
        new ExchangeInfoUI(this.obj_Exchange);

        this.obj_pushSetting = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_pushSetting);
        this.pushSettingUI = new PushSettingUI(this.obj_pushSetting);

        this.obj_duelSetting = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_duelSetting);
        this.m_duelUI = new DuelSettingUI(this.obj_duelSetting);



        this.m_changeNameDialogGo = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_changeNameDialogName);
        this.m_changeNameDialog = new ChangeNameDialog(this.m_changeNameDialogGo, this.m_uiCallBack);

        TitleNameLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "TitleNameLabel");

        FlauntPanel = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_FlauntPanel);
        GameObject stars = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, "CardStars");

        Btn_Flaunt = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_btnFlaunt);
        Btn_Logout = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_btnLogoutStr);

        // The button starts hidden, but its name is still a key in m_btnNameToTypeDic, so a click
        // raises Flaunt if other code shows it.
        Btn_Flaunt.SetActive(false);

        GameObject QQHeadSprite = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_QQ");
        QQHeadSprite.SetActive(false);

        m_QQName = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "Label_QQName");
        m_platform = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "QQName");

        CenterStartSprite1 = TGCommonFunc.GetComponentByName<UISprite>(this.m_dialogGO, "StartCenter1");
        CenterStartSprite2 = TGCommonFunc.GetComponentByName<UISprite>(this.m_dialogGO, "StartCenter2");

        Privilege = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Privilege");
        m_labFamilyName = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, m_familyName);
        m_playpointRecover = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, m_playPointRecoverStr);

        m_bulletinBoardContent = TGCommonFunc.GetComponentByName<UILabel>(this.m_bulletinBoard, "Label_Content");
        var m_closeBulletinBoardBtn = TGCommonFunc.GetGameObjectByName(this.m_bulletinBoard, "Btn_OK");
        // Clicking Btn_OK on the bulletin board hides the panel through OnCloseBulletinBoard.
        // Nothing is sent to m_uiCallBack.
        TGCommonFunc.AddBtnMsg(m_closeBulletinBoardBtn, OnCloseBulletinBoard, UIButtonMsg.Trigger.OnClick, AudioType.btn_click_sound1);
        obj_EffectRole = TGCommonFunc.GetGameObjectByName(m_dialogGO, "RoleEffect");
        // The sprites are checked for null here, but SetData clears the same sprites without any
        // check.
        if (CenterStartSprite1 != null && CenterStartSprite2 != null)
        {
            CenterStartSprite1.spriteName = string.Empty;
            CenterStartSprite2.spriteName = string.Empty;
        }
        PlayerStars.Clear();
        // Child order decides the star index that SetData compares with starCount. For example,
        // five children under CardStars give PlayerStars[0] to PlayerStars[4].
        for (int i = 0; i < stars.transform.childCount; i++)
        {
            PlayerStars.Add(stars.transform.GetChild(i).gameObject);
        }

        // Every key gets the same OnBtnClick handler. The handler tells the buttons apart only by
        // GameObject name, so each scene object must be named exactly as its key.
        foreach (var item in m_btnNameToTypeDic)
        {
            GameObject gameObject = TGCommonFunc.GetGameObjectByName(m_dialogGO, item.Key);
            TGCommonFunc.AddBtnMsg(gameObject, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.btn_click_sound1);
        }

        // Logout has its own lambda and passes a null payload to the callback.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialogGO, m_btnLogoutStr), btn =>
        {
            m_uiCallBack(SettingDialogEventType.LogOut, null);
        }, UIButtonMsg.Trigger.OnClick, AudioType.btn_click_sound1);

    }

    /// <summary>
    /// The GameObject parameter matches the callback shape AddBtnMsg expects, and it is ignored
    /// here.
    /// </summary>
    void OnCloseBulletinBoard(GameObject go)
    {
        HideBulletinBoard();
    }

    /// <summary>
    /// The panel is activated before its text is set, and the content replaces any earlier text.
    /// </summary>
    public void ShowBulletinBoard(string content)
    {
        m_bulletinBoard.SetActive(true);
        m_bulletinBoardContent.text = content;
    }

    public void HideBulletinBoard()
    {
        m_bulletinBoard.SetActive(false);
    }


    /// <summary>
    /// The body is empty. The name label is written only by ChangeNameShow and SetData.
    /// </summary>
    public void SetPlayerName(string name)
    {
    }

    /// <summary>
    /// Unlike SetData, this writes to the label without a null check, so calling it after HideUI
    /// would hit a null reference.
    /// </summary>
    public void ChangeNameShow(string name)
    {
        this.m_leadName.text = name;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="dialogData"></param>
    public void SetData(SettingDialogData dialogData)
    {
        // After HideUI m_dialogGO is null, so a late refresh returns here before touching any
        // destroyed widget.
        if (this.m_dialogGO == null)
        {
            return;
        }
        if (dialogData == null)
        {
            return;
        }
        // The head icon loads asynchronously, so the picture changes later in budleCall, not
        // before this method returns.
        RefrashHeadIcon(dialogData.SpriteName);

        // This uses Unity's bool conversion for objects, which is false for a null or destroyed
        // component, so missing widgets are skipped one by one.
        if (m_leadLevel)
        {
            m_leadLevel.text = dialogData.LeadLevel;
        }
        this.SetVipLevel(dialogData.VipLevel);
        if (m_leadName)
        {
            m_leadName.text = dialogData.LeadName;
        }
        if (m_leadExp)
        {
            m_leadExp.text = dialogData.LeadExp;
        }
        if (m_leadExpSlider)
        {
            m_leadExpSlider.value = dialogData.ExpSliderValue;
        }
        if (m_leadMaxLevel)
        {
            m_leadMaxLevel.text = dialogData.LeadMaxLevel;
        }

        // If the client has no title data, the title label keeps its old text. If data exists but
        // smart_name_ is null, a fixed no-title text is shown instead.
        GameClient.SSmartNameData cs = GameClient.game_client_.getEuipSmartName();

        if (cs != null && TitleNameLabel != null)
        {
            if (cs.smart_name_ != null)
            {
                TitleNameLabel.text = cs.smart_name_;
            }
            else
            {
                TitleNameLabel.text = "无称号";
            }
        }

        // Every star gets the same icon, and only those whose index is below starCount are shown.
        // With 5 stars and starCount 3, indexes 0–2 are visible and 3–4 are hidden; a starCount of
        // 0 or less hides all of them.
        if (PlayerStars != null)
        {
            for (int i = 0; i < PlayerStars.Count; i++)
            {
                PlayerStars[i].GetComponent<UISprite>().spriteName = dialogData.starIcon;
                PlayerStars[i].gameObject.SetActive(i < dialogData.starCount);
            }
        }
        if (FightPower)
        {
            // The fight value shown comes from PubMethod.GetBattleFightValue, not from
            // dialogData.fight.
            FightPower.text = PubMethod.GetBattleFightValue().ToString();
        }


        SHowFamilyName();
        CenterStartSprite1.spriteName = string.Empty;
        CenterStartSprite2.spriteName = string.Empty;

        // A new UIPrivilegePanel is created over the same Privilege object on every SetData call.
        var UIPrivilege = new UIPrivilegePanel(Privilege);

        UIPrivilege.Show(1, 1);
    }

    //显示称号
    public void ShowTitleLabel(string name)
    {
        TitleNameLabel.text = name;
    }


    /// <summary>
    /// 设置VIP等级图标
    /// </summary>
    /// <param name="level"></param>
    void SetVipLevel(int level)
    {
        // Only levels 0–99 change the sprites. For example, 7 sets index 1 to "vip_7" and hides
        // index 2. Level 23 sets "vip_2" and "vip_3" and shows index 2. A negative level or one of
        // 100 or more leaves the previous sprites as they were.
        if (level >= 0 && level < 10)
        {
            m_playerVip[1].spriteName = "vip_" + level;
            m_playerVip[2].gameObject.SetActive(false);
        }
        else if (level >= 10 && level < 100)
        {
            m_playerVip[1].spriteName = "vip_" + level / 10;
            m_playerVip[2].spriteName = "vip_" + level % 10;
            m_playerVip[2].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void HideUI()
    {
        // The guard makes teardown run once. A second call finds m_dialogGO null and does nothing,
        // so the two OnDestroy calls and the CDkeyDialog flag reset also happen only once.
        if (this.m_dialogGO != null)
        {
            UnityEngine.GameObject.Destroy(this.m_dialogGO);
            this.m_dialogGO = null;
            this.m_leadIcon = null;
            this.m_playerVipGo = null;
            this.m_playerVip = null;
            this.m_leadLevel = null;
            this.m_leadName = null;
            this.m_leadExp = null;
            this.m_leadExpSlider = null;
            this.m_leadMaxLevel = null;
            this.obj_Setting = null;
            this.m_changeNameDialogGo = null;
            // Setting each entry to null is followed by Clear and nulling the list itself, so any
            // later SetData or HideUI must not rely on PlayerStars.
            for (int i = 0; i < PlayerStars.Count; i++)
            {
                PlayerStars[i] = null;
            }
            PlayerStars.Clear();
            PlayerStars = null;
            this.m_uiCallBack = null;
            TitleNameLabel = null;
            this.m_changeHeadIconUI = null;
            this.FightPower = null;
            this.FlauntPanel = null;
            this.m_QQName = null;
            this.m_platform = null;
            this.CenterStartSprite1 = null;
            this.CenterStartSprite2 = null;
            this.Privilege = null;
            this.Btn_Flaunt = null;
            this.tg_PlayerInfo = null;
            // The sub-dialogs are told to clean up after the root GameObject has been queued for
            // destruction with Destroy.
            this.m_changeNameDialog.OnDestroy();
            this.m_sysSettingDialog.OnDestroy();
            // This clears the m_isInit flag on the CDkeyDialog singleton that ShowExchangeInfo
            // opens with obj_Exchange.
            CDkeyDialog.GetInstance().m_isInit = false;
        }
    }

    /// <summary>
    /// 隐藏对话框
    /// </summary>
    public void HideDialog()
    {
        // This only hides the change-name dialog and, if it was ever created, the head-icon panel.
        // Nothing is destroyed.
        this.m_changeNameDialog.HideDialog();
        if (m_changeHeadIconUI != null)
        {
            m_changeHeadIconUI.Enable(false);
        }
    }

    /// <summary>
    /// 刷新图片
    /// </summary>
    /// <param name="path"></param>
    public void RefrashHeadIcon(string path)
    {
        // The path is loaded as a material, not as a texture, and the result arrives in budleCall.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(path,
            AssetType.AT_Material, budleCall);
    }

    void budleCall(UnityEngine.Object bundle, params object[] _params)
    {
        // The loaded object is cast straight to Material. Both icons get the same material after
        // their mainTexture is cleared, so the material's own texture is what shows.
        Material mt = (Material)bundle;
        m_leadIcon.mainTexture = null;
        m_leadIcon2.mainTexture = null;
        m_leadIcon2.material = mt;
        m_leadIcon.material = mt;
    }

    //显示玩家的信息
    public void ShowPlayerInfoDialog()
    {
        // The player-info pane and the settings pane are switched as opposites, so only one of
        // them is active after either Show method.
        NGUITools.SetActive(this.obj_PlayerInfo, true);
        NGUITools.SetActive(this.obj_Setting, false);
    }

    //显示系统设置的信息
    public void ShowSysSettingDialog(SysSettingDialog.SysSettingDialogData data)
    {
        //点击游戏设置界面
        NGUITools.SetActive(this.obj_PlayerInfo, false);
        NGUITools.SetActive(this.obj_Setting, true);
        // The settings pane is activated before its contents are filled from the data.
        this.m_sysSettingDialog.ShowDialog(data);
    }
    /// <summary>
    /// 显示推送信息
    /// </summary>
    /// <param name="pushStatus"></param>
    public void ShowPushInfo(List<int> pushStatus)
    {
        // The push list is refreshed before the panel becomes visible, so it never shows stale
        // states.
        this.pushSettingUI.RefreshPushInfo(pushStatus);
        NGUITools.SetActive(this.obj_pushSetting, true);
    }

    public void RefreshSingleStatu()
    {
        this.pushSettingUI.RefreshSingleStatu();
    }

    public void ShowDuelInfo()
    {
        NGUITools.SetActive(this.obj_duelSetting, true);
    }

    public void ShowExchangeInfo()
    {
        // The exchange pane is opened through the CDkeyDialog singleton, using the child object
        // found in the constructor.
        CDkeyDialog.GetInstance().Open(obj_Exchange);
    }

    public void RefreshStudyUI()
    {
        // Despite the method name, this refreshes the duel settings controller.
        this.m_duelUI.RefreshDuelSetting();
    }


    public void ShowChangeNameDialog(ChangeNameDialog.ChangeNameDialogData data)
    {
        this.m_changeNameDialog.ShowDialog(data);
    }

	public void SHowFamilyName()
	{
        // If there is no family data, or the family name is null, the label shows a fixed
        // not-in-a-family text.
        GameClient.SFamily_FamilyInfo_Pack family = GameClient.game_client_.family_data_;

        if (family != null)
        {
            string name = family.family_name_;
            if (name == null)
            {
                m_labFamilyName.text = "没有加入军团";
            }
            else
            {
                m_labFamilyName.text = name;
            }
        }
        else
        {
            m_labFamilyName.text = "没有加入军团";
        }
	}

    //显示游戏点体力的恢复时间

	public void ShowPlayPointCD(string cd)
	{
		// The label is activated on each call, so it stays visible with the latest countdown text.
		this.m_playpointRecover.gameObject.SetActive(true);
		this.m_playpointRecover.text = cd;
	}

    /// <summary>
    /// 显示随机出的名字
    /// </summary>
    /// <param name="name"></param>
    public void RandomNameShou(string name)
    {
        this.m_changeNameDialog.RandonNameShow(name);
    }

    /// <summary>
    /// 关闭改变名字的对话框
    /// </summary>
    public void CloseChangNameDialog()
    {
        this.m_changeNameDialog.HideDialog();
    }

    /// <summary>
    /// 获取界面现在展示的玩家的名字
    /// </summary>
    /// <returns></returns>
    public string GetNowShowName()
    {
        return this.m_changeNameDialog.GetNowShowName();
    }

    /// <summary>
    /// 显示要更改头像的界面
    /// </summary>
    /// <param name="datas"></param>
    public void ShowChangeHeadIconDialog(List<HeadIconData> datas)
    {
        // The panel is created only on the first call, so the datas passed later are not applied.
        // Every later call reuses the instance built from the first list.
        if(m_changeHeadIconUI==null)
        {
            this.m_changeHeadIconUI = new ChangeHeadIconUI(this.m_dialogGO, this.m_uiCallBack, datas);
        }
       
        // Enable(true) runs on every call, whether the panel was just created or already existed.
        m_changeHeadIconUI.Enable(true);
    }

    /// <summary>
    /// 关闭改变头像的界面
    /// </summary>
    public void CloseChangeHeadIconDialog()
    {
        // This does nothing if the head-icon panel was never opened.
        if (this.m_changeHeadIconUI != null)
        {
            m_changeHeadIconUI.Enable(false);
        }
    }

    #region 按钮按照类别注册点击事件
    /// <summary>
    /// 按钮按照类别注册点击事件
    /// </summary>
    private Dictionary<string, SettingDialogEventType> m_btnNameToTypeDic;

    /// <summary>
    /// 设置玩家信息的数据
    /// </summary>
    public class SettingDialogData
    {
        /// <summary>
        /// 图片
        /// </summary>
        public string SpriteName;
        /// <summary>
        /// 玩家的Vip等级
        /// </summary>
        public int VipLevel;
        /// <summary>
        /// 玩家的等级
        /// </summary>
        public string LeadLevel;
        /// <summary>
        /// 领导人的名字
        /// </summary>
        public string LeadName;
        /// <summary>
        /// 领导人的经验
        /// </summary>
        public string LeadExp;
        /// <summary>
        /// 领导人的经验Slider的值
        /// </summary>
        public float ExpSliderValue;
        /// <summary>
        /// 领导人最大等级
        /// </summary>
        public string LeadMaxLevel;
        //改星星用的Icon
        public string starIcon;
        //席位需要星星的个数
        public int starCount;
        //战斗力
        public int fight;

    }

    //按钮点击
    private void OnBtnClick(GameObject btnGO)
    {
        // The clicked object's name selects the event, and names that are not in the map are
        // ignored. The payload is always null for these buttons.
        if (m_btnNameToTypeDic.ContainsKey(btnGO.name))
        {
            m_uiCallBack(m_btnNameToTypeDic[btnGO.name], null);
        }
    }
    #endregion
}
