/// <summary>
/// Callbacks for the hero legend screen: choosing enemies, challenging, mop-up, showing off,
/// opening boxes a number of times, stepping through box and level rewards, adding diamonds, and
/// going back.
/// </summary>
public interface IHeroLegendSysCallback
{
	void OnSysBack();

	void OnShowAllBox();

	void OnShowSigleBox(int index);

	void OnFlaunt();

	void OnSelectEnemy(int index);

	void OnMopUp();

	void OnChallenge();

	void OnOpenBox(int times, int index);

	void OnAddDiamond();

	void OnAllBoxBack();

	void OnSigleBoxBack();

	void OnBoxRewardNext();

	void OnLevelRewardNext();

	void OnBackToCurStep(bool isTop);
}
