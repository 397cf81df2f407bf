/// <summary>
/// Collects the login screen's callbacks: logging in by inner test, visitor, QQ or WX, entering the
/// game or logging out, server ranges and lists picked by index, the bulletin board, cancelling the
/// queue, and a corner button.
/// </summary>
public interface ILoginSysCallback
{
	void OnLoginInnerTest();

	void OnLoginVisitor();

	void OnLoginQQ();

	void OnLoginWX();

	void OnEnterGame();

	void OnLogOut();

	void OnSelectServer();

	void ServerRangeClick(int index);

	void ServerListClick(int index);

	void RecommendServerClick(int index);

	void AllServerClick(int index);

	void BackToEnterGame();

	void CloseBulletinBoard();

	void OnClickBullet();

	void OnClickCancelQueue();

	void OnClickRightBottomCorner();
}
