/// <summary>
/// What a purchase buys, in getPlayerBuyCurrencyCost's numbering: resetting the slot machine. No
/// file numbers it; it follows the highest purchase the other screens name (5, skill points).
/// </summary>
public enum EPlayerBuyType
{
    EPlayerBuyType_SlotReset = CurrenciesHelper.SCALE_TYPE_SKILL_POINT + 1,
}
