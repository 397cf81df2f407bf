/// <summary>
/// MaxValue is 3, one past Card, and works as a count.
/// </summary>
public enum RewardType
{
    Money = 0,
    Item,
    Card,
    MaxValue,
}
