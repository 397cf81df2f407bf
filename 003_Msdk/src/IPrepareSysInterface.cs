/// <summary>
/// Preparation screen callbacks: back, go to formation, clean out with an isOne flag, buy-count and
/// power dialogs, and reset.
/// </summary>
public interface IPrepareSysInterface
{
	void BackToLastSys();

	void ChangeToFormationSys();

	void CleanOut(bool isOne);

	void ShowBuyCountDialog(bool isShow);

	void ClosePowerDialog(bool value);

	void ResetChallegeSuccess();
}
