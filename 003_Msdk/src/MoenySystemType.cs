/// <summary>
/// The currencies a price is paid in: the slot machine presets the cost's flag with the diamond,
/// which the core overwrites (0 failed, 1 done).
/// </summary>
public enum MoenySystemType
{
    MST_DIAMOND,
}
