/// <summary>
/// Team message kinds start at one, so zero names none.
/// </summary>
internal enum EGC_TEAM_MSG
{
    EGCTeamMsg_MembersUpdate = 1,
    EGCTeamMsg_TeamInfoUpdate = 2
}
