/// <summary>
/// Null is 0, then PlanColor is 1 and FreeColor is 2.
/// </summary>
public enum ColoringType
{
    Null,
    PlanColor,
    FreeColor
}
