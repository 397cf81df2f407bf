/// <summary>
/// Explicit byte ids; gaps such as 15, 17, 23, 27, 28, 37, 39 and 58 are unused, so values must
/// stay fixed.
/// </summary>
public enum ESubSys : byte
{
    CommonSys = 0,
    LOGIN = 1,
    LOBBY = 2,
    FightFieldMapSys = 3,
    FIELD = 4,
    BAG = 5,
    Arena = 6,
    PREPARE = 7,
    FORMATION = 8,
    CARDSBAG = 9,
    CARDINFO = 10,
    CREATE_ROLE = 11,
    STAR = 12,
    DailyTask = 13,
    Carnival = 14,
    /// <summary>
    /// Shop skips 15, so it is 16.
    /// </summary>
    Shop = 16,
    ChatSys = 18,
    LotteryCardSys = 19,
    Friend = 20,
    ActivityScene = 21,
    Expedition = 22,
    MineSys = 24,//矿山系统
    Divine = 25,//占星系统
    RiskActivity = 26,//冒险活动
    RanklingList = 29, //封神榜
    MysteryValley = 30, //大秦遗迹
    FriendScene = 31, //好友场景
    Rune = 32,//符文
    DailyReward = 33, //文武百官奖励
    PlayerSystem = 34, //PVP封神争霸(皇城)player系统
    PVPSystem = 35, //PVP录像系统
    PVPHeroChooseSys = 36,//PVP选人系统
    Welfare = 38, //福利界面
    ChargeSys = 40, //充值系统
    Schedule = 41, //行程
    Email = 42, //邮件
    PreLoginSys = 43, //pre
    HeroFieldSys = 44, //混战piaca
    FamilyFeteSys = 45, //家族祭祀系统
    LotteryBoxSys = 46, //寻宝
    RobberHeroChooseSys = 47,//镖车选人界面
    Slots = 48,//赌博
    PracticedSys = 49,//历练系统
    TeamMatchPveSys = 50, //组队系统
    General = 51,//武将系统
    SwearingPkSys = 52, //发誓
    LuckyCat = 53,//招财猫
    Indiana = 54,//一元云购
    Groupon = 55,//团购系统
    RedPacketRebate = 56, //抽红包
    CardPreviewSys = 57,//预览系统
    Farm = 59, //农场
    TravelChina = 60,//云游之旅
    Pet = 61,//小宠物系统
    SettingSys = 62,//全局设置
    Barbarianbreakout = 63,//蛮族突围
    Sortition = 64,//上奏系统
    BackflowShop = 65,//回流商店
    SummonFriends = 66, //召唤好友
    BindFriend = 67, //绑定好友
    Conquer = 68 ,//讨伐System

    // Other names the callers write for the systems above.
    Login = LOGIN,
    eLobby = LOBBY, Lobby = LOBBY, LobbySys = LOBBY, SYS_LOBBY = LOBBY,
    ESS_HomeLand = LOBBY, KingDomLobbySys = LOBBY, MainCityUISys = LOBBY, SubSys_Main = LOBBY, GeneralSys = LOBBY, // the ways back: campaign map, slots, mine, draw, generals
    SYS_PREPARE = PREPARE,
    Formation = FORMATION,
    SHop = Shop, SHOP = Shop, ShopSys = Shop,
    CardInfoSys = CARDINFO,
    ESubSys_CardBagSystem = CARDSBAG,
    ESUB_ROLE_PET = Pet,
    Sys_PVP = PVPSystem,
    SUBSYS_PVP_HERO_CHOOSE = PVPHeroChooseSys,
    ET_RANKING_SYS = RanklingList,
    ESubSys_ActivityScene = ActivityScene,
    ESubSys_FamilyFete = FamilyFeteSys,
    NewFriend = Friend, NewFriendSys = Friend, NewFriendSystem = Friend, FRIEND = Friend, FriendSys = Friend,
    // The private chat with a player that the menu and the team screen open: the friend screen, which
    // reads the player from the para and opens the talk with them.
    ChatPopUI = Friend, ChatEquipList = Friend,
    PlayerSys = PlayerSystem,
    MysteryValleySys = MysteryValley,
    FarmSys = Farm, FARM = Farm,
    RiskSys = RiskActivity,
    FUWEN_SYS = Rune, RuneSys = Rune,
    ARENA = Arena, ARENARANK_SYS = Arena, ARENAENTET = Arena,
    TaskSysPara = DailyTask,
    CardSys = CARDSBAG, CARD = CARDSBAG,
    Bag = BAG, ESUBSYS_BAGSYS = BAG,
    ScheduleSys = Schedule,
    HEROLEGEND_SYS = HeroFieldSys, HERO_FIELD = HeroFieldSys,
    SlotsSys = Slots,
    GOLDMINE = MineSys, // LobbySceneMgr drops the lobby's figures on entering it: the mine takes them over and its exit uninitiates them
    BACKFLOW_SYS = PracticedSys, // ELST_BACKFLOW, the partner training (PubMethod.CheckRetTips), switches here
    GENERAL_SYS = General,
    SwearingPKSys = SwearingPkSys, SwearingPK = SwearingPkSys,
    TravelInChinaSys = TravelChina,
    Invalid = NONESYS, ESS_MAX = NONESYS, NoFunType = NONESYS,
    CHARGE = ChargeSys,
    ESS_RECHARGE = ChargeSys, ESubChargeView = ChargeSys,
    CONQUER = Conquer, ConquestSys = Conquer, // the conquest limit-system's screen (its red dot is ConquerSys's)
    BarbarianBreakout = Barbarianbreakout, ARENASOUTH = Barbarianbreakout,
    // the family's south war: its NPC, its gift and the family base's limit (gated by the south's open level)
    SOUTH = Barbarianbreakout, ESubSysFamilySouthWar = Barbarianbreakout, FamilySys = Barbarianbreakout,
    ESubSys_BindFriend = BindFriend,
    EMail = Email,
    EWelfare = Welfare,
    RecruitSys = LotteryCardSys, // the recruit limit-system's screen (PubMethod opens it, its red dot is LotteryCardSys's)

    // Names of systems this game does not have: values of their own, which no sub-system answers.
    ACTIBATTLE = 69, ACTIVE, ADDMONEY, ANQI_SYS, ARENANPC, AttriAlloc, AudtionSys,
    BoJin, BonusSys, CardEquip, ChallengeSys, ChangeCharacterSys, CHAT_BUBBLE, CHAT_VOICE,
    ChooseCardSys, CircusSys, CITYINFO, ComposeEquipSys, DivineArmUpgradeSys,
    EActivityShow, EAddActionPoint, eBattleOrganizer, EChallengeField, ECorpDataRank, ECorps,
    ECorpSerialDataRank, ECrusadeBookPack, EExpedition, EExpeditionFree, EMarriage, ESS_CONSUME,
    ESubFamily, ESubSys_TrialValley, ESubSys_WarSoulAwaken,
    ESubSys_WarSoulCall, ESubSys_WarSoulReset, ESubSysFishMachine, ESys_RedDiamond,
    EUDEMONKING, EVIPLvUpTip, EVIPSys, FaceIconSys, FaceIconUseSys, FAMILY, FeastActivitySys,
    FIGHT_TEAM_EDIT, FirstChargeSys, FLOWLIGHT_EXCHANGE, FLOWLIGHT_SHOP, FORGE, FullScreen_Merge, GiftBagSys,
    GIRT_CLICK_PRIZE, GuildBattle, Hall, HERO_INFO, HERO_STRENGTHEN, HookMapFBSys, HORGON_LIGHT,
    ITEM_LIST, LimitBuySys, LimitShop, Loading, MainCity, MallSys, MarketSys,
    MultiActivitySys, OFF_LINE_ARENA, OnLinePlayerInfo, ReturnRedeemSys, RiskHall,
    RouletteSys, RUNE_TEST, SceneSys, SignSys, ssLeague, ssMystical, ssTitle, ssTrade,
    SuitGainSys, TEACH, TeamLeaderSys, TeamPlayerSys, TELEPORTATION, three_day, TitleSys, TOWER, WeekMemberSys,
    WEN_DOU, WORLDMAP,

    /// <summary>
    /// 255 sits at the top of the byte range, apart from the real systems.
    /// </summary>
    NONESYS = 255, //无系统功能
}
