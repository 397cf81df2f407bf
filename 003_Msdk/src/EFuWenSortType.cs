/// <summary>
/// Byte-backed rune sort modes; MaxType marks 255.
/// </summary>
public enum EFuWenSortType : byte
{
    Normal,
    GetTime,
    QualityHightToLow,
    QualityLowToHight,
    MaxType = 255
}
