/// <summary>
/// SuitInclude is explicitly 0.
/// </summary>
public enum FuwenFiltrateType : byte
{
    /// <summary>
    /// 全部
    /// </summary>
    SuitInclude = 0,
    /// <summary>
    /// 排序
    /// </summary>
    Sort,

    MaxValue = 255
}
