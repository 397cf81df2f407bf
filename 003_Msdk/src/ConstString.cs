/// <summary>
/// The names of the core's global values that the mine reads (getGlobalVar).
/// </summary>
public static class ConstString
{
    public const string GV_MineFoodMax = "GV_MineFoodMax";
    public const string GV_MineFoodIncElapsed = "GV_MineFoodIncElapsed";
    public const string GV_MineFoodBuyNum = "GV_MineFoodBuyNum";
}
