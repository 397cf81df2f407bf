/// <summary>
/// What "commerceAct_singleoperate" asks of the consume-return activity: 1 claims an item's reward,
/// as the consume gifts' claim sends it (ActivityMixSysManager.ClickGetReward). GetReard is the
/// caller's spelling.
/// </summary>
public enum ECostReturnOp
{
    GetReard = 1,
}
