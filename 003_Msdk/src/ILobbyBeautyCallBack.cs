/// <summary>
/// Callbacks for selecting a beauty, shaking one a given count of times, and closing the single or
/// list view.
/// </summary>
public interface ILobbyBeautyCallBack
{
	void OnSelectBeauty(int index);

	void OnShake(int beautyId, int count);

	void OnCloseSingle();

	void OnCloseBeautyList();
}
