/// <summary>
/// A barbarian-breakout city's state (its cityInfo).
/// </summary>
public enum CityStateEnum
{
    CS_CUR,
    CS_NEXT,
    CS_LOCK,
    CS_DONE,
}
