/// <summary>
/// Starts at 1; Count follows as 2.
/// </summary>
public enum FarmBuffType
{
    PersonBuff = 1,//田地buff
    Count,//牧场buff
}
