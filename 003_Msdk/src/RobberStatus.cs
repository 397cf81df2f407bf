/// <summary>
/// Null is -1, below Idle at 0; Fighting and Death follow at 1 and 2.
/// </summary>
public enum RobberStatus
{
    Null = -1,
    Idle = 0,
    Fighting,
    Death
}
