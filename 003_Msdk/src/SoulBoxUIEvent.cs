/// <summary>
/// Revert is 0; the two draw counts map to separate members.
/// </summary>
public enum SoulBoxUIEvent
{ 
    Revert = 0,
    LotteryOne,
    LotteryFive,
    ShowReward,
    // The reward panel's names for the two draws (the soul box's many-draw is its five).
    SoulBoxUIEvent_LotteryOne = LotteryOne,
    SoulBoxUIEvent_LotteryTen = LotteryFive,
}
