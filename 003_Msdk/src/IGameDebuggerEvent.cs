/// <summary>
/// Collects a debug panel's commands: special commands, setting lead and VIP level, granting cards,
/// equipment, items and costs, guide jumps and special battles, plus name lookups. Every parameter
/// is a string, so implementers must parse numbers themselves and handle empty or malformed text.
/// </summary>
public interface IGameDebuggerEvent
{
	void OnButtonSpecialCmd(string cmd);

	void OnButtonLead(string level, string vipLevel);

	void OnButtonCard(string cardId, string cardStar, string cardRank, string cardLevel);

	void OnEndEditCardId(string cardId);

	void OnEndEditCardName(string cardName);

	void OnButtonGetEquipment(string cardId);

	void OnButtonItem(string itemId, string itemCount);

	void OnEndEditItemId(string itemId);

	void OnEndEditItemName(string itemName);

	void OnButtonCost(string costType, string costCount);

	void OnEndEditCostType(string costType);

	void OnButtonLazy(string buttonName);

	void OnGuideIndex(string index);

	void OnSpecialBattle(string sceneDataId, string fieldDataId, string diffcult);

	void OnAddPlayer();

	void OnCardName();

	void OnCostName();
}
