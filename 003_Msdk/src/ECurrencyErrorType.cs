/// <summary>
/// A purchase's and the mine's answer flag: 1 done (getPlayerBuyCurrencyCost's flag: 0 failed,
/// 1 done); the mine presets the flag with ECET_Mine, which the core overwrites.
/// </summary>
public enum ECurrencyErrorType
{
    ECET_Success = 1,
    ECET_Mine,
}
