/// <summary>
/// Numbered 0 to 8, so Equip here is 4, not BagSysType's 1.
/// </summary>
public enum BagSysEventType
{
    Back,
    LeftBtnOne,
    LeftBtnTwo,

    AllItem,
    Equip,
    Props,
    CardDebris,
    Debris,
    BagItem
}
