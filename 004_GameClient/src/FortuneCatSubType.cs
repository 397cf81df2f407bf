/// <summary>
/// Fortune cat request kinds: simple info, detail info, buy request.
/// </summary>
public enum FortuneCatSubType
{
    SimpleInfo,
    DetailInfo,
    RequestBuy
}
