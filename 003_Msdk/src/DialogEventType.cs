/// <summary>
/// Which dialog control raised the event.
/// </summary>
public enum DialogEventType
{
    CloseBtn,
    CenterBtn,
    LeftBtn,
    RightBtn,
    ToggleBtn,
}
