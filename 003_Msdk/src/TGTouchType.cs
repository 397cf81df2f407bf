/// <summary>
/// Byte touch phases: Down, Up and Move, then Undefine at 3.
/// </summary>
public enum TGTouchType : byte
{ 
    Down = 0,
    Up,
    Move,
    Undefine,
}
