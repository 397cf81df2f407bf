/// <summary>
/// What a purchase buys, in getPlayerBuyCurrencyCost's numbering: clearing the PvP penalty. No file
/// numbers it; it follows the mine's food (ECurrenyProffer).
/// </summary>
public enum ENUM_BUY_CURRENCY_TYPE
{
    ENUM_BUY_CURRENCY_PERMANENCE = ECurrenyProffer.ECPC_Mineral + 1,
}
