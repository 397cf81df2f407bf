/// <summary>
/// Exit is pinned to 8; the entries after it follow as 9 and up.
/// </summary>
public enum FamilyFuncType
{
    Chamber,
    Warehouse,
    WorkShop,
    Beastiary,
    Shop,
    ClothesShop,
    Soldier,
    Exit = 8,
    GetSalary,
    FeteSys,
    GodBless,
    GodRobber,
    Slots,
    Welfare,
    WenDou,
    Donate,
    South,
    Max,

    // Names FamilySysInfoConfig maps to systems this game does not have: values of their own.
    Martial, Laboratory, WarChange, Indulge, Chamberlain, DungeonExchange, DungeonAdmin, Tactics,
    GuildExp, Rank, Battlefield, AllyOrdain, LeagueOrdain,
}
