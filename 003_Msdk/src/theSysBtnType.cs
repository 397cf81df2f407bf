/// <summary>
/// Values are implicit from Close = 0.
/// </summary>
public enum theSysBtnType
{
    Close = 0,
    Refresh,
    Select,
    GetReward,
    SureSelect,
}
