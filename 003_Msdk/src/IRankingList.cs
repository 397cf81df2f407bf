/*
 * Ranking list callbacks: switch by EBillBoardType, exit, or click a player's row data.
 */
using static GameClient;

public interface IRankingList
{
	void OnClickToggle(EBillBoardType type);

	void Exit();

	void ClickPlayer(RankingListItemData itemData);
}
