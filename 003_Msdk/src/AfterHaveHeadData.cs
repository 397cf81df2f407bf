/// <summary>
/// 携带头像的栏位数据
/// </summary>
public class AfterHaveHeadData
{
    /// <summary>
    /// Both parts start as new empty objects, so neither is null.
    /// </summary>
    public AfterHeroBaseData BaseData = new AfterHeroBaseData();
    public NormalCardHeadData CardData = new NormalCardHeadData();
}
