/// <summary>
/// The recharge screen's pages (its ChangeSysPara's m_childSysType): 0 the diamond recharge (the
/// top-up buttons pass it), 1 the VIP privileges (the lobby's VIP button).
/// </summary>
public enum ChatChildType
{
    Diamond = 0,
}
