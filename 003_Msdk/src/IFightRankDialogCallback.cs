/// <summary>
/// Callbacks for the fight rank dialog: switch tab by EFightRankDialogType, show details, or close.
/// </summary>
public interface IFightRankDialogCallback
{
	void ChangeTab(EFightRankDialogType type);

	void OnDetail();

	void OnClose();
}
