/// <summary>
/// The buttons of the menu on a family member.
/// </summary>
public enum FamilyMemberBtnType
{
    AddFriend,
    Appoint,
    Chat,
    DismissGuy,
    FamilyRetire,
    Team,
    KickOut,
    Dismiss,
    CheckTeam,
}
