/// <summary>
/// Callbacks to pick a pet by index, show sleeping, or go back.
/// </summary>
public interface IPetSelectDialogCallback
{
	void OnBack();

	void OnSelect(int index);

	void OnShowSleeping();
}
