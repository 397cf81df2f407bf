/// <summary>
/// Two purchase modes: OneTime is 0 and MulTime is 1.
/// </summary>
public enum EBuyModeType
{
    OneTime,
    MulTime
}
