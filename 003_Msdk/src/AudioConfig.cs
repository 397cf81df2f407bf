/// <summary>
/// Two byte-backed enums for sound. AudioSwitch lists seven operations numbered 0 to 6, and its
/// MaxCount counts them. AudioType numbers its sounds in bands: 0 to 12 from LoginBG, 30 to 35 from
/// BtnClick and 50 to 82 from FightWin, with MaxCount standing apart at 255. Most of its members
/// are aliases set equal to one of those base values, so many names reduce to a few sounds.
/// </summary>
public enum AudioSwitch : byte
{
	On,
	Off,
	Pause,
	SetVolume,
	ClearSound,
	OnByPath,
	OffByPath,
	/// <summary>
	/// Implicitly 7, the count of the operations above, so it only stays a count while new
	/// operations go before it.
	/// </summary>
	MaxCount,
}

public enum AudioType : byte
{
	LoginBG,
	LobbyBG,
	FightBG,
    CreateRoleBG,
    RewardArmyBG,
    MineBG,
    FightBG_Hard,
    FightBG_Boss,
    PVPSystemBG,
    PeakedRingBG,
    ExpeditionBG,
    WDBG,
    BarbarianbreakOutBG,

	/// <summary>
	/// Restarts numbering at 30, leaving 13 to 29 unnamed; TabChange follows as 31, BtnClickFailed
	/// as 32 and UIPress as 33.
	/// </summary>
	BtnClick = 30,
	TabChange,
	BtnClickFailed,
	UIPress,
    /// <summary>
    /// Set to 35 explicitly, so 34 has no name.
    /// </summary>
    UIDragFinish = 35,

	/// <summary>
	/// Restarts at 50; implicit numbering then reaches 65 at Strengthen_Fail, so LotteryCard_Op's
	/// explicit 66 continues without a gap.
	/// </summary>
	FightWin = 50,
	FightLose,
	LevelUp,

	DressUpDefault,
	SkillUp,
	
	Wing_Default,
	
	Horse_Default,
	
	SkillWait,

	CardShow,

	CostDefault,

	CostMoney,

	GetReward,
    GoForFight,
    JobDone,
	
	Strengthen_Succ,
	
	Strengthen_Fail,

    LotteryCard_Op = 66,

    /// <summary>
    /// Jumps to 69, leaving 67 and 68 unnamed; the run then climbs to Sound_Shake at 82.
    /// </summary>
    LotteryCard_End = 69,

    LotteryCard_Fall,

    Card_LevelUp,
	
	Card_RankUp,
	
	Card_StarUp,
	
	Card_GetExp,
	
	Player_StarUp,
	
	Player_Star,
	
	EquipComposite,
    Sound_Drum,
    Sound_RichRun,
    Sound_LuckyCat,
    Sound_FeteStart,
    Sound_Shake,
	/// <summary>
	/// 255 is the byte's top value, so every member after it has to name its value explicitly,
	/// because an implicit one would be 256 and fail to compile.
	/// </summary>
	MaxCount = 255,
	// Button sounds under the names their callers give them; None and the like play nothing.
	Click = BtnClick, ShowTaskDetail = BtnClick, Button = BtnClick, Type_BUTTON = BtnClick,
	/// <summary>
	/// Many names share 30 here, and Enum.ToString or Enum.GetName on a shared value may return any
	/// of them rather than BtnClick, so code that compares names instead of values can break.
	/// </summary>
	YES = BtnClick, Sound1 = BtnClick, UI = BtnClick, ASE_LOBBY_MENU_BUTTON_START = BtnClick,
	UI_backBtn = BtnClick, BUTTON_CLICK = BtnClick, SE_NORMAL_BUTTON = BtnClick, NoSerOpen = BtnClick,
	SureBtn = BtnClick, TG_COMMON_BUTTON = BtnClick, Click01 = BtnClick,
	AUDIO_TYPE_CLICK_EFFECT = BtnClick, AT_CommonButton = BtnClick, T_Button01_Nomal = BtnClick,
	FamilyChest = BtnClick, DEFAULT = BtnClick, BTN = BtnClick, AT_Confirm = BtnClick,
	OPEN_UI = BtnClick, Button2 = BtnClick, common_click = BtnClick, Com = BtnClick,
	Button_Normal = BtnClick, AssetClck = BtnClick, SND_Palyer_In = BtnClick, CLICK = BtnClick,
	Btn_Click = BtnClick, BUTTON_SOUND = BtnClick, normal = BtnClick, WindowOpenOrClose = BtnClick,
	UIButton = BtnClick, ETT_OTHER_OPEN = BtnClick, SystemBtn_OnClick = BtnClick,
	SFX_UI_Button_Click_Small = BtnClick, SELECT_BUTTON = BtnClick, OK = BtnClick,
	Audio_Click_Normal = BtnClick, AT_UI_BUTTON = BtnClick, AT_Click = BtnClick, AT_0 = BtnClick,
	ui_tiaojie = BtnClick, UI_MENU = BtnClick, SFX_Button = BtnClick, OpenCell = BtnClick,
	DefaultClick = BtnClick, Closedialog = BtnClick, Close1 = BtnClick, CUSTOM_3 = BtnClick,
	CLOSE_PANEL = BtnClick, BTN_COMMON = BtnClick, BTN_CLICK = BtnClick, AUDIO_EXP = BtnClick,
	AT_BUTTON_High = BtnClick, click = BtnClick, XX = BtnClick, ROLE_BTN = BtnClick,
	HomePage = BtnClick, CLICKBUTTONDOWN = BtnClick, BtnSelect_0 = BtnClick,
	btn_click_sound1 = BtnClick, TMP_General_Click = BtnClick, One = BtnClick, Normal = BtnClick,
	BtnWindowOn = BtnClick, AudioType_0 = BtnClick, AT_Normal = BtnClick, SurfaceButton = BtnClick,
	Sound_ClickSome = BtnClick, SDT_12 = BtnClick, PopupWinSwitchBtnClick = BtnClick,
	Play_Normal_Button_Cancel = BtnClick, ConfirmClick = BtnClick, Button3 = BtnClick, Back = BtnClick,
	AudioMenuBtn = BtnClick, AUDIO_TYPE_CLICK_BUTTON = BtnClick, AUDIO_TYPE_2D = BtnClick,
	ATN_COMMON_1 = BtnClick, btn = BtnClick, UI_Back = BtnClick, SFX_UI_Open_Window = BtnClick,
	SFX_1033 = BtnClick, SDT_13 = BtnClick, Menu2 = BtnClick, Huge = BtnClick, Common_Sure = BtnClick,
	CommonButtonClick = BtnClick, COMMON = BtnClick, Button_Click_1 = BtnClick,
	Button_BigTitle = BtnClick, ButtonClick = BtnClick, BtnEnsure = BtnClick,
	AUDIO_TYPE_UI_BUTTON_COMMON = BtnClick, AUDIO_ID_CONFIRM = BtnClick, AT_new_button = BtnClick,
	AT_Touch = BtnClick, AT_OPEN_WND = BtnClick, AT_COMMON_BUTTON = BtnClick,
	AC_ClickButton = BtnClick, BtnCommon = BtnClick, AudioEff_SYS_BANGDING = BtnClick, None = MaxCount,
	nothing = MaxCount, AT_Null = MaxCount, IU_Invalid = MaxCount, Max = MaxCount, tab = TabChange,
	/// <summary>
	/// These tab names, and tab on the line above, all equal TabChange, which is 31.
	/// </summary>
	Tab = TabChange, TabClick = TabChange, ChangeTab = TabChange, CHANGE_TAB = TabChange,
	TabSelect = TabChange, SelectTab = TabChange, Tog = TabChange, UI_Selected = TabChange,
	/// <summary>
	/// Failure equals BtnClickFailed, which is 32.
	/// </summary>
	Failure = BtnClickFailed,
	// Music: the names AudioTypeConvert maps sub-systems and scenes to.
	SystemMenu = LoginBG, MainBgMusic = LobbyBG, MainBgMusicForce = LobbyBG, FightBgMusic = FightBG,
	BattleBgMusic = FightBG, BattleBgMusicForce = FightBG, PvpBg = PVPSystemBG,
	PvpMatched = PVPSystemBG, XMasScoreBgMusic = PVPSystemBG, MineBgMusic = MineBG,
	BattleInstanceBgMusic = ExpeditionBG, SwearingPkBgMusic = PeakedRingBG,
	BarbarianbreakoutBgMusic = BarbarianbreakOutBG,
	// Effects under the callers' names. AT_FamilySystems + 1 is Sound_FeteStart (FamilyFeteSys).
	AT_Boss_Victory = FightWin, BattleVictory = FightWin, LecturePlayerWin = FightWin,
	LecturePlayerLose = FightLose, AT_Artifact_Gift_Upgrade = LevelUp, AC_SOULSYS_ACTIVATION = LevelUp,
	AT_Artifact_Strengthen = Strengthen_Succ, AT_StrengthUI = Strengthen_Succ, HP_K = Strengthen_Succ,
	AC_SOULSYS_SUCCESS = Strengthen_Succ, AT_StrengthUIFail = Strengthen_Fail, HP_L = Strengthen_Fail,
	AC_SOULSYS_FAILED = Strengthen_Fail, AT_Coin_Fly = GetReward, AT_Money_Fly = GetReward,
	GetSalary = GetReward, oldRegressUlock = GetReward, FamilyCreateSuccess = JobDone,
	FixPlant = JobDone, CoinIncome = CostMoney, DimaondIncome = CostMoney,
	UI_Coloring = DressUpDefault, Pet_LevelUp = Card_LevelUp, AT_new_levelup = Card_LevelUp,
	Pet_StarUp = Card_StarUp, PowerUp = Player_StarUp, Sound_LuckyCatClick = Sound_LuckyCat,
	/// <summary>
	/// AT_FamilySystems equals Sound_LuckyCat, which is 80.
	/// </summary>
	AT_FamilySystems = Sound_LuckyCat,
}
