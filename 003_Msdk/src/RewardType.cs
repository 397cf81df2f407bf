/// <summary>
/// MaxValue is 3, one past Card, and works as a count.
/// </summary>
public enum RewardType
{
    Money = 0,
    Item,
    Card,
    MaxValue,
    // The schedule's tips for a reward that is neither an item nor a card.
    Other,
    // The names the soul box reads a draw's result kind under.
    PT_ITEM = Item,
    PT_CARD = Card,
    /// <summary>
    /// The names CommonTipsManager gives a tip's kind: equipment shows as an item, a pet as a card
    /// (no count owned, no sale price).
    /// </summary>
    REWARD_ITEM = Item,
    REWARD_EQUIP = Item,
    REWARD_PET = Card,
}
