/// <summary>
/// Whether leaving the field is forbidden during a guide.
/// </summary>
public enum GuideInFieldState
{
    None,
    Forbiden,
    ForbidenToLobby,
    CanPass = None, // FieldSys's name for no guide holding the player in the field
}
