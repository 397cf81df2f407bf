/// <summary>
/// A city of the barbarian invasion (BarbarianCityData.cityInfo), as BarbarianbreakoutSysUI draws
/// it: 0 greyed, 1 open to attack, 2 with its progress lit, 3 plain.
/// </summary>
public enum CityStateEnum
{
    CS_LOCK = 0,
    CS_CUR = 1,
    CS_NEXT = 2,
    CS_DONE = 3,
}
