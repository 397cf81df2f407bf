/// <summary>
/// Byte inputs: four arrows as 0 to 3, two mouse buttons, MAX as 6.
/// </summary>
public enum GameBtn : byte
{
    ARROW_UP,
    ARROW_DOWN,
    ARROW_LEFT,
    ARROW_RIGHT,
    MOUSE0,
    MOUSE1,
    MAX
}
