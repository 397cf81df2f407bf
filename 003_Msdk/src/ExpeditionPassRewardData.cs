using System.Collections.Generic;

/// <summary>
/// 孤胆营通关奖励数据
/// </summary>
public class ExpeditionPassRewardData
{
    /// <summary>
    /// 通关奖励物品列表
    /// </summary>
    public List<ItemNormalData> rewardDatas;
    /// <summary>
    /// 进度
    /// </summary>
    public string progress;
    /// <summary>
    /// 是否能获取
    /// </summary>
    public bool canGet;
}
