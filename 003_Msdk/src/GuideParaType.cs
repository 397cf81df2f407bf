/// <summary>
/// Three values: None is 0, LobbyEnterBack is 1, CanPassStep is 2.
/// </summary>
public enum GuideParaType
{
    None,
    LobbyEnterBack,
    CanPassStep
}
