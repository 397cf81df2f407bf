/// <summary>
/// Five bag filters, 0 to 4, offset by three from BagSysEventType.
/// </summary>
public enum BagSysType
{
    All,
    Equip,
    Props,
    CardDebris,
    Debris
}
