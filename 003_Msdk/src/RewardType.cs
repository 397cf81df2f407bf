/// <summary>
/// MaxValue is 3, one past Card, and works as a count.
/// </summary>
public enum RewardType
{
    Money = 0,
    Item,
    Card,
    MaxValue,
    // The names the soul box reads a draw's result kind under.
    PT_ITEM = Item,
    PT_CARD = Card,
}
