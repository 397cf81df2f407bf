/// <summary>
/// The tabs of the conquest screen's list.
/// </summary>
public enum RankTabType
{
    CurrentEmbattle,
    ApplyPage,
    Apply,
}
