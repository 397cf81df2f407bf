/*
 * Declares the lobby's callbacks: opening the menu, switching system by object name, and a click
 * handler for most lobby buttons, most of them taking the clicked GameObject. A handful take no
 * arguments or an id instead, such as OnHeadClick, OnTaskBoxClick, OnTimeGod and the bulletin and
 * first-charge notices.
 */
using Engine.Utility;
using UnityEngine;

public interface LobbySysCallBack
{
	void OnOpenMenuClick();

	/// <summary>
	/// The target system is chosen from a string, not from a LobbyBtnType value.
	/// </summary>
	void ChangeSystem(string objName);

	void OnActivityClick(GameObject go);

	void OnHeadClick();

	void OnRewardClick(GameObject go);

	void OnUpgradeClick(GameObject go);

	void OnBeautyClick(GameObject go);

	void OnMailClick(GameObject go);

	void OnChargeClick(GameObject go);

	void OnBtnLotteryClick(GameObject go);

	void OnBtnFamilyClick(GameObject go);

	void OnBtnBattleClick(GameObject go);

	/// <summary>
	/// Takes a task box id instead of a GameObject.
	/// </summary>
	void OnTaskBoxClick(int Id);

	/// <summary>
	/// Takes no arguments; it switches the task panel's state rather than handling a specific
	/// button object.
	/// </summary>
	void ChangeTaskPanelState();

	void OnNearByClick(GameObject go);

	void OnClickPlayer(GameObject go);

	void OnClickCarnival(GameObject go);

	void OnClickFestiCarnival(GameObject go);

	void OnClickRegressPack(GameObject go);

	void OnClickSortition(GameObject go);

	void OnBackToLobby(GameObject go);

	void OnHeroField(GameObject go);

	void OnPveEnterBtn(GameObject go);

	void OnPvpEnterBtn(GameObject go);

	/// <summary>
	/// OnBroadFinish and OnNextBulletin take no sender, unlike the GameObject click handlers around
	/// them.
	/// </summary>
	void OnBroadFinish();

	void OnNextBulletin();

	void OnFirstCharge();

	void OnOnlineTime();

	void OnShowSetting();

	void OnFightRank(GameObject go);

	void OnWelcomeBack(GameObject go);

	/// <summary>
	/// OnTimeGod takes no GameObject, unlike OnRealTimePvp and OnTeamPve that follow it.
	/// </summary>
	void OnTimeGod();

	void OnRealTimePvp(GameObject go);

	void OnTeamPve(GameObject go);

	void OnFamilyActivity(GameObject go);

	void OnVipPrivilegeClick(GameObject go);

	void OnBtnShop(GameObject go);

	void OnBtnPK(GameObject go);

	void OnFarmBtn(GameObject go);

	void OnLuckyCat(GameObject go);

	void OnIndiana(GameObject go);

	void OnGroupon(GameObject go);

	void OnRedPacketRebate(GameObject go);

	void OnDropItemRanking(GameObject go);

	void OnZeroBtn(GameObject go);

	void OnTencentJoyClub(GameObject go);

	void OnQQVip(GameObject go);

	void OnExitFamily(GameObject go);

	void OnSocialClick(GameObject go);

	/// <summary>
	/// OnFmailyGuideToNpc takes no arguments, unlike the GameObject handlers on either side of it.
	/// </summary>
	void OnFmailyGuideToNpc();

	void OnCommunityClick(GameObject go);

	void OnWebsite(GameObject go);

	void OnGameCenter(GameObject go);

	void OnTribe(GameObject go);

	void OnFamilyActiveElement(GameObject go);

	void OnLotteryBoxClick(GameObject go);

	void OnFriendBtnClick(GameObject go);

	void OnGetPlayerPoint(GameObject go);

	void OnBtnWXCenterClick(GameObject go);

	void OnBtnAutonymClick(GameObject go);

	void OnSelectRewardGiveClick(GameObject go);

	/// <summary>
	/// Takes the clicked GameObject like the button handlers; the one call covers both showing and
	/// hiding the left buttons.
	/// </summary>
	void LeftBtnsShowOrHide(GameObject go);

	void OnBindAccount(GameObject go);
}
