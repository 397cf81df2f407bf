/// <summary>
/// Callbacks for the pet protection dialog: back, take off, and change.
/// </summary>
public interface IPetProtectionDialogCallback
{
	void OnBack();

	void OnTakeOff();

	void OnChange();
}
