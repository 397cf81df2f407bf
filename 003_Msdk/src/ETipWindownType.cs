/// <summary>
/// Kinds of shortage tip; None is 0.
/// </summary>
public enum ETipWindownType
{
    None, //无
    DiamondLack, //钻石不足
    GoldMoneyLack, //金币不足
    VipLack, //vip等级不足，例：vip4，去充值
    PointLack, //精力点不足，点入，商店-》礼包-》精力
    LevelStarLack, //星级不足
    JingPoLack, //精魄不足
    SkillPointLack, //技能点不足
    VipLackOpen,
    NullType = None,   // ResourcesLackSys's name for showing nothing
    NeedPrivilege = VipLack,   // the daily discount's name: the VIP (privilege) level is too low
}
