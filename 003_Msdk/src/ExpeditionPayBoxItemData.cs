/// <summary>
/// 孤胆营付费宝箱UI数据
/// </summary>
public class ExpeditionPayBoxItemData
{
    /// <summary>
    /// 节点ID
    /// </summary>
    public int nodeId;
    /// <summary>
    /// 宝箱ID
    /// </summary>
    public int boxId;
    /// <summary>
    /// 开启花费
    /// </summary>
    public int costMoney;
    /// <summary>
    /// 最大次数
    /// </summary>
    public int maxTimes;
    /// <summary>
    /// 使用次数
    /// </summary>
    public int usedTimes;
}
