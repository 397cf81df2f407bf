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
    CloseDialog = CloseBtn, // the name CommonSys and MopupResultDialog read the close under
    DET_OK = CloseBtn,      // LotteryBoxSys's name for its reward panel's close
}
