/// <summary>
/// Three values from an explicit zero: NotGet, Addition, then Evolution as 2.
/// </summary>
public enum BtnAdditionType
{
    NotGet = 0,
    Addition,
    Evolution
}
