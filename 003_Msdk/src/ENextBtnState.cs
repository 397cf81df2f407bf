/// <summary>
/// Byte button states: Normal is 0, Gray is 1, Active is 2.
/// </summary>
public enum ENextBtnState:byte
{
    Normal,
    Gray,
    Active
}
