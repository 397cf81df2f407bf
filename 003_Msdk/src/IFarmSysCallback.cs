/// <summary>
/// Collects the farm screen's callbacks: buying seeds with a press-and-release add button, choosing
/// seed type, time and seed, steal and fertilize records, rewards, land and crop actions, scene and
/// camera changes, friend visits with wishing, fertilizing and stealing, buffs and plant dialogs;
/// OnClickFriend's scene falls back to FarmSceneType.Land when the caller leaves it out, a default
/// taken from the interface type at the call site.
/// </summary>
public interface IFarmSysCallback
{
	void OnBack();

	void OnShowBuySeedDialog();

	void OnPressAddBuyCount(int add);

	void OnReleaseAddBuyCount();

	void OnBuySeed();

	void OnSeleceSeedType(int index);

	void OnSelectTime(int index);

	void OnSelectSeed(int index);

	void OnShowStealRecord();

	void OnShowFertilizeRecord();

	void OnGetAllReward();

	void OnClickLand(int index);

	void OnCropAction();

	void OnShowScene(FarmSceneType type);

	void OnPlayCameraTween();

	void OnGoHome();

	void OnClickFriend(int index, FarmSceneType type = FarmSceneType.Land);

	void OnWishAllFriend();

	void OnFertilizeAllFriend();

	void OnFertilizeOneFriend();

	void OnStealOneFriend();

	void ShowTips();

	void ShowChat();

	void OnShowSpeedupTipsDialog();

	void OnShowBuffDialog();

	void OnCloseBuffDialog();

	void OnOpenPersonalBuff();

	void OnClosePlantDialog();

	void OnDeletePlant();
}
