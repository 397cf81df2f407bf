/// <summary>
/// The special shops that stand in the lobby as NPCs (the mystic shop and the honour shop) and
/// come and go on the core's timers.
/// </summary>
public class SpecialShopDataManager
{
    /// <summary>
    /// The special shops by their shop type, as getShopTimeCd takes them.
    /// </summary>
    public enum SpecialShopMenuTable : byte
    {
        MYSTERY = GameClient.EShopType.SHOP_TYPE_MYSTERY,
        HONOR = GameClient.EShopType.SHOP_TYPE_HONOR,
    }
}
