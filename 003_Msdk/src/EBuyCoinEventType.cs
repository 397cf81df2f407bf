/// <summary>
/// Events raised by the buy-coin dialog.
/// </summary>
public enum EBuyCoinEventType
{
    ViewBuyCoinVipInfo,
    BuyCoin,
    BuyCoinMul,
    Close,
    SkipAnimation
}
