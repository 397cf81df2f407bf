/// <summary>
/// 孤胆营难度选择项数据
/// </summary>
public class ExpeditionLevelPickItemData
{
    /// <summary>
    /// 索引
    /// </summary>
    public int index;
    /// <summary>
    /// 星数
    /// </summary>
    public string starNum;
    /// <summary>
    /// 难度名称
    /// </summary>
    public string name;
    /// <summary>
    /// 战力
    /// </summary>
    public string fightNum;
}
