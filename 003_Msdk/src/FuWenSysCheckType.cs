/// <summary>
/// Byte-backed rune actions needing a check; MaxValue is 255.
/// </summary>
public enum FuWenSysCheckType:byte
{
    /// <summary>
    /// 出售
    /// </summary>
    Sale,

    /// <summary>
    /// 熔炼
    /// </summary>
    Resolve,

    /// <summary>
    /// 装备
    /// </summary>
    Equip,

    /// <summary>
    /// 替换装备
    /// </summary>
    Replace,
    
    /// <summary>
    /// 卸下
    /// </summary>
    UnEquip,

    MaxValue = 255,
}
