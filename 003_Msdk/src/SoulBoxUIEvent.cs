/// <summary>
/// Revert is 0; the two draw counts map to separate members.
/// </summary>
public enum SoulBoxUIEvent
{ 
    Revert = 0,
    LotteryOne,
    LotteryFive,
    ShowReward,
}
