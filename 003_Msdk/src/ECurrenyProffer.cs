/// <summary>
/// What a purchase buys, in getPlayerBuyCurrencyCost's numbering: the mine's food. No file numbers
/// it; it follows the slot machine's reset (EPlayerBuyType).
/// </summary>
public enum ECurrenyProffer
{
    ECPC_Mineral = EPlayerBuyType.EPlayerBuyType_SlotReset + 1,
}
