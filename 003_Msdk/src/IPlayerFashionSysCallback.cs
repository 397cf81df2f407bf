/*
 * Declares the fashion screen's callbacks: sub-system switches, rotating the player, locking
 * properties and effects, fusing fashions and stones, upgrading, equipping and removing, buying
 * and selling, trying on and reverting, tips, and dragging between slots by an index pair.
 */
using static GameClient;

public interface IPlayerFashionSysCallback
{
	void OnChangeSubSys(FashionSubSys subSys);

	void OnShowFashion();

	void OnRotatePlayer(float x);

	void OnLockProperty(int index);

	void OnLockEffect(int index);

	void OnSelectQuailtyFashion(int quality);

	void OnFuseFashion();

	void OnAddFuseFashion();

	void OnClickFashionItems(int index);

	void OnSelectFashionUpgradType(FashionUpgradeType type);

	/// <summary>
	/// Strength costs and fashion purchase costs are picked by separate calls, both with an
	/// EBuyType.
	/// </summary>
	void OnSelectStrengthCostType(EBuyType type);

	void OnSeltctBuyFashionCostType(EBuyType type);

	void OnClickUpgrade();

	void OnEquipFashion();

	void OnRemoveFashion();

	void OnBuyFashion();

	void OnSellFashion();

	void OnTryFashion();

	void OnRevertFashion();

	void OnFuseStone();

	void OnFuseStoneFragment();

	void OnSelectStone(int index);

	void OnClickTips();

	void OnDragEquipFashion(int index0, int index1);
}
