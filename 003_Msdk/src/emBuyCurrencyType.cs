/// <summary>
/// What a purchase buys, in getPlayerBuyCurrencyCost/getPlayerBuyCurrencyTime's numbering (the
/// top bar's stamina purchase): player points are ELimitedCounterType's. DIAMOND presets the
/// cost's flag, which the core overwrites (0 failed, 1 done).
/// </summary>
public enum emBuyCurrencyType
{
    BUY_CURRENCY_TYPE_PLAYER_POINT = ELimitedCounterType.BUY_PLAYER_POINT,
    BUY_CURRENCY_TYPE_DIAMOND,
}
