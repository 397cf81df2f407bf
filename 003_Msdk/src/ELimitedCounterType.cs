/// <summary>
/// What a purchase buys, as getPlayerBuyCurrencyCost and getPlayerBuyCurrencyTime number it: 0
/// coins (BuyCoinDialogSys), 1 player points, 2 a field's attempts (PrepareSys).
/// </summary>
public enum ELimitedCounterType
{
    BUY_PLAYER_POINT = 1,
}
