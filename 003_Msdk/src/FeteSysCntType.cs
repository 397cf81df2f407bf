/// <summary>
/// Log is 1 and Talk follows as 2.
/// </summary>
public enum FeteSysCntType:byte
{
    /// <summary>
    /// 记录
    /// </summary>
    Log = 1,
    /// <summary>
    /// 聊天
    /// </summary>
    Talk,//聊天
    TypeMax=255
}
