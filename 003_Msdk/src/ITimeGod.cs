/// <summary>
/// TimeGod callbacks: exit, refresh, and button clicks by TimeGodBtnType with a name.
/// </summary>
public interface ITimeGod
{
	void Exit();

	void OnClick(TimeGodBtnType type, string Name);

	void RefreshClick();
}
