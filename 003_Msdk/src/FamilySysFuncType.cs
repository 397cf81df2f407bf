/// <summary>
/// Byte actions numbered 0 to 5, with TypeMax implicitly 6, not 255.
/// </summary>
public enum FamilySysFuncType : byte
{
    Chat,
    Appoint,
    AddFriend,
    Retire,
    DisMiss,
    CheckTeam,
    TypeMax,
}
