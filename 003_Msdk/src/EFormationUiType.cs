/// <summary>
/// Two layouts: PVE is 0 and PVP is 1.
/// </summary>
public enum EFormationUiType
{
    PVE,
    PVP
}
