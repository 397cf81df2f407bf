/// <summary>
/// Members run 1 to 5, so a default zero names none; MaxValue is 255.
/// </summary>
public enum CardInfoSysFuncType : byte
{
    PropCase = 1,
    SkillCase = 2,
    StarCase = 3,
    DestinyCase = 4,
    EquipCase = 5,

    MaxValue = 255,
}
