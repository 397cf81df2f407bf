/// <summary>
/// What "commerceAct_singleoperate" asks of the VIP-day activity: 1 claims an item's reward, as
/// the consume gifts' claim sends it (ActivityMixSysManager.ClickGetReward).
/// </summary>
public enum EVipDayOperateCmd
{
    Request = 1,
}
