/// <summary>
/// The consume slots of a purchase's cost (getPlayerBuyCurrencyCost's ref type): the prepare
/// screen asks for the one after MERIDIAN, the diamonds.
/// </summary>
public enum ELimitedCountConsumeIndex : byte
{
    MERIDIAN = 0,
}
