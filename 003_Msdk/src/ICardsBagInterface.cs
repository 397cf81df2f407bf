/// <summary>
/// Callbacks from a card bag view: filtering and selecting cards by name, activating or previewing
/// unactivated cards, and opening equipment or upgrade systems by card id.
/// </summary>
public interface ICardsBagInterface
{
	void SelectCardAttackType(string name);

	void SelectCard(string name);

	void ActivedCard(UnActivedCardData data);

	void BackToLastSys();

	void ChangeToPreview(UnActivedCardData data, string name);

	void OpenEquipSys(int cardID);

	void OpenUpgradeSys(int cardID);

	void ChangeToPreviewForActivedCard(int cardId);
}
