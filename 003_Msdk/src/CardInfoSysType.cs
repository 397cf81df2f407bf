/// <summary>
/// Four byte values 0 to 3, not aligned with CardInfoSysFuncType's numbering.
/// </summary>
public enum CardInfoSysType : byte
{
    Prop,
    Skill,
    Destiny,
    Equip,
    MaxType = 255,
}
