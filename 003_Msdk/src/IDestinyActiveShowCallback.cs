/// <summary>
/// Lets the destiny activation display tell its owner it has closed.
/// </summary>
public interface IDestinyActiveShowCallback
{
	void OnClose();
}
