/// <summary>
/// Three common event values, SysChange 0 through HideEndTopUI 2.
/// </summary>
public enum CommonEventType
{
    SysChange,
    ShowTopUI,
    HideEndTopUI
}
