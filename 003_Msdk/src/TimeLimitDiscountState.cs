#region Data
/// <summary>
/// Close is 0, so the default state is closed.
/// </summary>
public enum TimeLimitDiscountState
{
    Close = 0,//限时商店关闭状态
    Open,//限时商店开启状态
}
#endregion
