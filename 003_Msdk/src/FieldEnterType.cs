using ProtoObject;

/// <summary>
/// Byte-backed entry kinds; MaxValue is 255.
/// </summary>
public enum FieldEnterType : byte
{
    Scene,//普通副本
    JJC,// 竞技场(士兵比武)
    JJC_Defend,
    Mine,// 抢矿(矿山塞琳)
    Mine_Defend,
    Expedition,// 爬塔(巴拉赫阵)
    RewardArmy,// 悬赏委托(出征)
    PeakedRing_Defend,
    PeakedRing,// 封神争霸(皇城)
    MysteryValley,// 大秦遗迹(沉魂谷)
    PVP_Ai,// PVP系统
    PVP_Player,
    HeroField,//武将切磋(混战) 
    ActivityScene,//活动猎场
    FamilyRobber,//家族猎场(打劫)
    TeamPvE,//组队PvE
    FamilyGodBless,//家族祭神(祭神)
    PK,//PK系统
    BarbarianbreakoutTeam, //蛮族组队入侵
    // Entries the battle screens name that no member above stands for: values of their own.
    CampBattle,
    ActivityCrystalField,
    // The other names the battle screens write for the members above.
    Normal = Scene,
    EXPEDITION = Expedition,
    MINING = Mine,
    BARBARIAN_BREAKOUT = BarbarianbreakoutTeam,
    PLAYER_Dual = PK,
    FET_CALLBACK_ON_EXIT_FIELD = HeroField,
    FinalBoss = ActivityScene,
    BEGIN_TEAMMATCH_BATTLE = TeamPvE,
    SEED = BarbarianbreakoutTeam,           // the barbarian invasion's own fight
    FIELD_HONOR_DUEL = FamilyGodBless,      // the family god blessing's fight
    ENTER_FIELD_NONE = Scene,               // the item path dialog's plain field, PrepareSysPara's default
    EFET_MineFight = Mine,                  // the mine's attack on another player
    EFET_Other = Mine_Defend,               // the line-up that holds a mine
    EntetType_ArenaChallege = JJC,          // the arena's challenge
    EntetType_ArenaDefence = JJC_Defend,    // the arena's defence line-up
    MaxValue = 255
}
