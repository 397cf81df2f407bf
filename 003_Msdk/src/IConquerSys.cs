/// <summary>
/// Collects the conquer system's UI callbacks: tab changes, applying, the knockout and final-eight
/// embattle screens with fashion drags by index pairs and saving, boxes by id, sharing by a long
/// id, betting, rankings and exchange.
/// </summary>
public interface IConquerSys
{
	void OnBackBtn();

	void ChangeTab(int id, bool bSelect);

	void OnApplyBtn();

	void OnBackBtn_KnockoutEmbattle(bool self);

	void OnBackBtn_FinalEightEmbattle(bool self);

	void OnSaveEmbattleBtn();

	void OnKEDragEquipFashion(int index0, int index1);

	void OnKEClickFashionItems(int index);

	void ShowKnockoutEmbattle();

	void OnBackBtn_ConquerSelectEmbattle();

	void ConquerSelectChangeTab(int id, bool bSelect);

	void OnFEDragEquipFashion(int index0, int index1);

	void GetBox(int id);

	void ShareUI(long id);

	void ShowConquerBetUI();

	void BetBsck();

	void ClickRankingPlayer(ConquerRankingListItemData itemData);

	void RankBack();

	void OnClickExchangeBtn(int id);

	void ShowExchangeUI();
}
