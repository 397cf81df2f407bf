/*
 * Declares the mine screen's callbacks: entering areas by EMineAreaType, refreshing players,
 * formations, buying points, robbing or revenging players by long ids, rewards, and closing
 * panels.
 */
using static GameClient;

public interface IMineSystem
{
	void OnInfoBtn();

	void OnMineRecordBtn();

	void OnCloseRobList();

	void OnRequestEnterMineBtn(EMineAreaType type);

	void OnRequestFreshPlayers();

	void ChangeFormationBtn();

	void OnMineItemBtn();

	void OnBuyPointBtn();

	void OnRobPlayer(long playerID, bool _enterFromRevange);

	void OnRevangePlayer(long playerID, long revangeID);

	void OnGetReward();

	void OnBackBtn();

	void AfterGetReward();

	void OnCloseMinerInfoUi();
}
