/// <summary>
/// Six byte operations, None 0 through Cancel 5.
/// </summary>
public enum EFormationOprType :byte
{
    None,
    Hero,
    Slot,
    Out,
    Lock,
    Cancel
}
