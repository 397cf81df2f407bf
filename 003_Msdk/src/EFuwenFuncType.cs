/// <summary>
/// Rune operations.
/// </summary>
public enum EFuwenFuncType
{
    Synthesis,
    Decompose,
    Strengthen,
    Recast,
}
