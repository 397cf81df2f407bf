/// <summary>
/// How a newly opened system is shown: shown then back to lobby, shown only, or none.
/// </summary>
public enum NewSysOpenShowType
{
	ShowAndToLobby,
	Show,
	None
}
