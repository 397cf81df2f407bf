/// <summary>
/// Player screen callbacks: back, switch PlayerSubState, add coin or money, show toggles or ticket,
/// refresh sub-system tips.
/// </summary>
public interface IPlayerSysCallback
{
	void Back();

	void ChangeSubSys(PlayerSubState state);

	void OnClickAddCoin();

	void OnClickAddMoney();

	void ShowToggles(bool show);

	void ShowTicket(bool show);

	void RefreshSubSysTips();
}
