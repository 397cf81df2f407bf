/// <summary>
/// A byte enum with two values: Intensify is 0 and Awake is 1.
/// </summary>
public enum CardEquipType :byte{
    Intensify,
    Awake
}
