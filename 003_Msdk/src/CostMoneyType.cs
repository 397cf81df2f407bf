/// <summary>
/// Six cost kinds numbered 0 to 5, Coloring first and Rename last.
/// </summary>
public enum CostMoneyType
{
    Coloring, 
    Baptize,
    Refine,
    CleanOut,
    RankUp,
    Rename
}
