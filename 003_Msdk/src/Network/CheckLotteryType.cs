namespace Network
{
    /// <summary>
    /// The draws whose daily count the core limits (getCheckLotteryLimitMax/CurCnt): the snatch
    /// (IndianaSys) is the one the tree names.
    /// </summary>
    public enum CheckLotteryType
    {
        CLT_SNATCH_ITEM,
    }
}
