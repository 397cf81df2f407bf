/// <summary>
/// Three values: last is 0, next is 1, normal is 2.
/// </summary>
public enum EPageUpDown
{
    last,
    next,
    normal
}
