/*
 * Declares the callbacks a card detail view sends to its system, covering skills and their upgrade
 * dialog, player experience, rank and star raising, debris, equipment and pet slots, destiny cards
 * and master fragments.
 */
using static GameClient;

public interface ICardInfoSystem
{
	void OnBackToLastSys();

	void OnToggleClick();

	void OnSelectSkill(int skillID);

	void OnSkillUpgrade(string bgName);

	void OnAddPlayerExp();

	void OnRankUpBtn();

	void OnAddDebrisBtn();

	void OnUpStarBtn();

	void OnHeroesBtn(int cardID);

	void OnShowHeroesBtn(bool show);

	/// <summary>
	/// Equipment slots are picked by EEquipIndex, while the pet slots in the next method use the
	/// separate EPetSlot set.
	/// </summary>
	void OnClickEquipment(EEquipIndex index);

	void OnClickEquipmentPet(EPetSlot index);

	void OnStarPropBtn();

	void OnActiveStarBtn();

	void OnSkillUpgradeItem(int itemID);

	void OnCloseCompositeDialog();

	void OnArrowClick(bool left);

	void OnCloseSkillUpgradeDialog();

	void OnCompositeItem(int itemID);

	/// <summary>
	/// A destiny card is named by a reward type together with an id.
	/// </summary>
	void OnDestinyCard(ERewardType type, int id);

	void OnShowDestinyDetail(int destinyId);

	void OnShowMasterFragmentUI();

	void OnUseMasterFragment(int count, int masterFragmentID);
}
