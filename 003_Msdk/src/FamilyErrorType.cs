/// <summary>
/// Explicit sparse error codes, which must keep their numbers to match the code values they stand
/// for.
/// </summary>
public enum FamilyErrorType
{
    BuildLevMax = 21, //已达最高级
    DonateStorageFull = 31, //捐赠已满
    PrayerDefault = 50,//未祈福
    PrayPraying = 51,//正在祈福中
    PrayerPraying = 52,//已经有人在祈福，请双方领取！
    ParyerAwardFail = 53,//您的祈福石不足,请先补充祈福石才可以领取!
    PrayerPrayOk = 54,//祈福结束
    PrayNull = 55, //祈福次数已用完，本月重置
    /// <summary>
    /// Codes from 100 up concern missing entities and lacking resources.
    /// </summary>
    PlayerNull = 100, //角色不存在
    FamilyNull = 101, //您的家族尚未创建，加入或创建一个家族吧
    LackCoin = 104, //铜钱不足
    LackDiamond = 105, //钻石不足
    LackStone = 106,//祈福石不足
    LowAuthority = 107,//权限不足
    LackTimes = 108, //升级次数不足
    LackConbrib = 109 //贡献不足
}
