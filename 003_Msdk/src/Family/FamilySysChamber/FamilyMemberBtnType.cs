namespace Family.FamilySysChamber
{
    /// <summary>
    /// The actions of the member panel (FamilyChamberFuncBtns), keyed to their handlers in
    /// FamilySysChamber.EnterSys. OnSelectMember lists them by number: 0 chat, 1 appoint, 2 add
    /// friend, 3 hand the lead over, 4 kick out, 5 the line-up, shown for everyone. The panel names
    /// the kick by its object, "Button_KickOut" (Dismiss), and the hand-over "Button_DisMiss"
    /// (KickOut).
    /// </summary>
    public enum FamilyMemberBtnType
    {
        Chat = 0,
        Appoint = 1,
        AddFriend = 2,
        FamilyRetire = 3,
        DismissGuy = 4,
        Team = 5,

        // The panel's names for the same buttons.
        KickOut = FamilyRetire,
        Dismiss = DismissGuy,
        CheckTeam = Team,
    }
}
