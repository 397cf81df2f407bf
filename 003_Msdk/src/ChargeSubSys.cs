/// <summary>
/// Two sub-screens: Charge is 0 and Vip is 1.
/// </summary>
public enum ChargeSubSys
{
    Charge,
    Vip
}
