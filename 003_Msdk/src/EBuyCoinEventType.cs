/// <summary>
/// Events raised by the buy-coin dialog.
/// </summary>
public enum EBuyCoinEventType
{
    ViewBuyCoinVipInfo,
    BuyCoin,
    BuyCoinMul,
    Close,
    SkipAnimation,
    GoToPay = ViewBuyCoinVipInfo,   // BuyCoinDialogSys's name: the VIP info button leads to the recharge
}
