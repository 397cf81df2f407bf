/// <summary>
/// Callbacks from a formation view: start battle, go back, pick heroes by card id and slots by byte
/// id, cancel, move up or down, skip, and choose a Barbarian team.
/// </summary>
public interface IFormationBaseInterface
{
	void StartBattle();

	void BackToLastSys();

	void SelectCardType(string name);

	void ClickHero(int cardId);

	void ClickSlot(byte slotId);

	void ClickOut(byte slotId);

	void ClickCancel();

	void OnSkipOpClick();

	void OnUpDownClick(bool up);

	void OnBarbarianTeamClick(int teamId);
}
