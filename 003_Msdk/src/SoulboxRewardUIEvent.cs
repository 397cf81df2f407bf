/// <summary>
/// Reward screen events: Again is 0 and Close is 1.
/// </summary>
public enum SoulboxRewardUIEvent
{ 
    Again = 0,
    Close,
}
