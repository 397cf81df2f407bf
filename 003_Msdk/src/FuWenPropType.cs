/// <summary>
/// Starts at 1; TypeMax is 255.
/// </summary>
public enum FuWenPropType:byte
{
    /// <summary>
    /// 词缀或者基础属性
    /// </summary>
    Prefix = 1,

    /// <summary>
    /// 套装属性
    /// </summary>
    Suit ,
    TypeMax = 255
}
