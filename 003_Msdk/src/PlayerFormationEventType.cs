/// <summary>
/// Values run 0 to 4 in order; appending keeps existing values stable.
/// </summary>
public enum PlayerFormationEventType
{ 
    CenterBtn = 0,
    LeftBtn,
    RightBtn,
    ShareBtn,
    CloseBtn,
    Center = CenterBtn,     // ArenaRankSys's name for the centre button
}
