/// <summary>
/// Post kinds with an explicit None 0 and BestPrice 1; the rest count on implicitly to 5.
/// </summary>
public enum ERegressPostType
{
    ERegressPostType_None = 0,
    ERegressPostType_BestPrice = 1,           // 天天返利
    ERegressPostType_DoubleDrop,              // 双倍奖励
    ERegressPostType_GoldQuest,               // 黄金任务
    ERegressPostType_HalfPrice,              // 半价礼包
    ERegressPostType_LvBuDiaoChan,             // 吕布貂蝉
}
