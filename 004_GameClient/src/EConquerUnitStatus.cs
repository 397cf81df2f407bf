/// <summary>
/// Default is zero, the value of a fresh unit before any result.
/// </summary>
public enum EConquerUnitStatus : byte
{
    EConquerUnitStatus_Default,
    EConquerUnitStatus_Victory,
    EConquerUnitStatus_Defeat
}
