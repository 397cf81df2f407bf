/// <summary>
/// Five email screen events, EmailBoxClick 0 through GetAll 4.
/// </summary>
public enum EmailSysEventType
{
    EmailBoxClick,
    Close,
    PopupDialogClose,
    DialogBtnClick,
    GetAll,
}
