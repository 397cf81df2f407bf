/// <summary>
/// Seven actions, implicitly numbered from Enter at 0 to RequestScene at 6.
/// </summary>
public enum PactType { Enter, Exit, GetInfo, ActiveType, FightEnter, GetReward,RequestScene }
