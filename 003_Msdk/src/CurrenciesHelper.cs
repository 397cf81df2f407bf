/// <summary>
/// The kinds of currency the player buys with ingots, as getPlayerBuyCurrencyCost takes them (the
/// card screen also opens the purchase window of that id). The card screen names only the skill
/// points; the callers of getPlayerBuyCurrencyCost show coin 0, field challenges 2 and arena
/// challenges 4, so the skill points take the next free number.
/// </summary>
public static class CurrenciesHelper
{
    public const int SCALE_TYPE_SKILL_POINT = 5;
}
