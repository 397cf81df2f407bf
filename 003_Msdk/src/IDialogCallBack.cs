/// <summary>
/// Tells the owner of a dialog that the dialog has finished.
/// </summary>
public interface IDialogCallBack
{
	void OnDialogFinish();
}
