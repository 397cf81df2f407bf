/// <summary>
/// Callbacks for the player star screen: star and background clicks, properties, activating one or
/// all, and countdown start and end.
/// </summary>
public interface IPlayerStarSysCallBack
{
	void OnClickStar(int index);

	void OnClickBg();

	void OnClickProperty();

	void OnClickActivate();

	void OnClickActivateAll();

	void EndCountDown();

	void StarCountDown();
}
