/// <summary>
/// Rune operations.
/// </summary>
public enum EFuwenFuncType
{
    Synthesis,
    Decompose,
    Strengthen,
    Recast,
    Synthsis = Synthesis, // the workshop panel's name for it
}
