/// <summary>
/// Personal message kinds; only the line-up reply, with value zero.
/// </summary>
internal enum EGC_PERSONAL_MSG
{
    EGCPersonalMsg_LineupRsp
}
