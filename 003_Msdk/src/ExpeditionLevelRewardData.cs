using System.Collections.Generic;

/// <summary>
/// 孤胆营关卡奖励数据
/// </summary>
public class ExpeditionLevelRewardData
{
    /// <summary>
    /// 关卡数
    /// </summary>
    public int levelCount;
    /// <summary>
    /// 奖励物品列表
    /// </summary>
    public List<ItemNormalData> itemNormalDataList;
}
