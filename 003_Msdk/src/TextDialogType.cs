/// <summary>
/// Dialog layouts numbered 0–7, from OneBtn to MoneyShow.
/// </summary>
public enum TextDialogType
{
    OneBtn = 0,
    TwoBtn,
    ShopRefresh,
    BuyPlayPoint,
    BuyFishVitality,
    BuyFishRod,
    ShopRefreshWithRedText,
    MoneyShow,
}
