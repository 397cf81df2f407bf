/// <summary>
/// Byte warnings 0 to 7, with None last at 8, not zero.
/// </summary>
public enum EFieldWarnningShowType : byte
{
    BossComing,
    Confusion,
    ForbidCure,
    GodWrath,
    Upgrade,
    Seal,
    Bleed,
    Burning,
    None,
}
