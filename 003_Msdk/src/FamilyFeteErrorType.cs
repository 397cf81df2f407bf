/// <summary>
/// Byte errors numbered 0 to 4, with None apart at 255.
/// </summary>
public enum FamilyFeteErrorType:byte
{
    NoRank,
    NoOpenCount,
    NoFamilyMoney,
    NoFeteCount,
    NoContr,
    None = 255
}
