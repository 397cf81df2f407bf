/// <summary>
/// The state of a barbarian-breakout city's battles (its childBattleTypes).
/// </summary>
public enum ChildBattleTypes
{
    NotOpen,
    Open,
    Current,
    Previous,
}
