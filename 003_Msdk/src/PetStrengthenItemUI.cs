using UnityEngine;

/// <summary>
/// 宠物强化需求UI
/// </summary>
public class PetStrengthenItemUI : PetCommonItemUIBase
{
    /// <summary>
    /// 标签 拥有数目
    /// </summary>
    UILabel Label_Count;
    /// <summary>
    /// 标签 名字
    /// </summary>
    UILabel Label_Name;

    public PetStrengthenItemUI(GameObject go)
        : base(go)
    {
        Label_Count = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Count");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
    }

    public override void Destroy()
    {
        Label_Count = null;
        Label_Name = null;
        base.Destroy();
    }

    /// <summary>
    /// The base class draws the shared item visuals first; this adds the count and name.
    /// </summary>
    public void SetData(PetStrengthenItemData data)
    {
        base.SetData(data);
        // Shows the count from the last refresh, which may be 0 when the item is greyed out.
        Label_Count.text = data.count.ToString();
        Label_Name.text = data.name;
    }
}
/// <summary>
/// 宠物强化UI数据
/// </summary>
public class PetStrengthenItemData : PetCommonItemUIBaseData
{
    /// <summary>
    /// 拥有数目
    /// </summary>
    public int count;
    /// <summary>
    /// 名字
    /// </summary>
    public string name;
}
