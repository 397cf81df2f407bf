using ProtoTable;

/// <summary>
/// Sparse explicit values; None implicitly follows FamilyDonate as 16.
/// </summary>
public enum ESysTypeDialog
{
    MoneyToCoin = 1,
    PowerPoint = 7,
    Coloring =9,
    PointLottery = 11,
    Family = 12,
    TeamPveEnterDialog=13,
    WelfareEnterDialog=14,
    FamilyDonate = 15,
    None,

    // The names PublicDialogSys writes for them.
    BuyCoin = MoneyToCoin, BuyPower = PowerPoint, TeamMatchPvE = TeamPveEnterDialog, Famliy = Family,
    GuildWareHouse = FamilyDonate, WelfareReward = WelfareEnterDialog,
    // Another player's line-up as the hero tips read it: army 0, the one LookLineupDialog shows.
    OtherPlayerInfo = 0,
}
