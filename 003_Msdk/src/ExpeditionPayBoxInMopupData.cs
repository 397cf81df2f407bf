using System.Collections.Generic;

/// <summary>
/// 孤胆营重置后的付费宝箱UI数据
/// </summary>
public class ExpeditionPayBoxInMopupData
{
    /// <summary>
    /// 关卡数
    /// </summary>
    public int levelCount;
    /// <summary>
    /// 宝箱数据列表
    /// </summary>
    public List<ExpeditionPayBoxItemData> boxItemDatas;
}
