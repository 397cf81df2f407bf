/// <summary>
/// Result screen callbacks: to lobby, change, share, and the win or lose display.
/// </summary>
public interface ITeamMatchResultCallBack
{
	void OnToLobbyBtnClick();

	void OnChangeBtnClick();

	void OnShareBtnClick();

	void OnWinLoseShowClick();
}
