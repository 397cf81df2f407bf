/// <summary>
/// Whether leaving the field is forbidden during a guide.
/// </summary>
public enum GuideInFieldState
{
    None,
    Forbiden,
    ForbidenToLobby
}
