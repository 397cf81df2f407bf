/// <summary>
/// Numbering starts at 1, so 0 matches no panel.
/// </summary>
public enum ShowRewardPanelType
{ 
    LotteryLeft  = 1,
    LotteryRight = 2,
    LotteryBoxTop = 3,
    LotteryBoxBottom = 4,
    LotterySoul = 5,
    TimeGod = 6,
    FirstRechargeReward = LotteryBoxTop,   // the first chest's page; LotteryBoxSys adds the chest's index
}
