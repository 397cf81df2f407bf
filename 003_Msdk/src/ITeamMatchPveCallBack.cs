/// <summary>
/// Team PvE callbacks: item clicks with the remaining count, and skip.
/// </summary>
public interface ITeamMatchPveCallBack
{
	void OnItemClick(int itemId, int remainCount);

	void OnSkipClick();
}
