/// <summary>
/// Tells the owner the pet show dialog has closed.
/// </summary>
public interface IPetShowDialogCallback
{
	void OnClose();
}
