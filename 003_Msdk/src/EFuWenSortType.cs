/// <summary>
/// Byte-backed rune sort modes; MaxType marks 255.
/// </summary>
public enum EFuWenSortType : byte
{
    Normal,
    GetTime,
    QualityHightToLow,
    QualityLowToHight,
    MaxType = 255,
    // The names the filter panel and the data manager read these values under.
    Default = Normal,
    NewGet = GetTime,
    QuilityUp = QualityHightToLow,
    QuilityDown = QualityLowToHight,
}
