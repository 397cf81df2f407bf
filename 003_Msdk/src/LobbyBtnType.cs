/*
 * Enumerates the lobby's two side panels and its buttons. LobbyBtnType values are implicit,
 * running from BattleTip at 0 to BindAccount at 57, so inserting a member in the middle shifts the
 * number of every later one.
 */
using Engine;
using Engine.Graphic;
using Engine.Utility;
using static GameClient;
using UnityEngine;

public enum LobbyPanelType
{
	task,
	team
}

/// <summary>
/// Many entries have a matching click method on LobbySysCallBack, such as Farm and OnFarmBtn or
/// Indiana and OnIndiana.
/// </summary>
public enum LobbyBtnType
{
	BattleTip,
	BagTip,
	CardTip,
	TaskTip,
	FriendTip,
	ActivityTip,
	RewardTip,
	Rune,
	PlayerSysTip,
	Upgrade,
	Mail,
	OpenToggle,
	OpenActivity,
	OpenFestiActivity,
	Lottery,
	Family,
	NearBy,
	ClickPlayer,
	BackToLobby,
	OnLineReward,
	FirstCharge,
	BtnPvP,
	BtnPvE,
	FightRank,
	RealTimePvp,
	TeamPvE,
	TimeGod,
	FamilyRobber,
	FamilyGodBless,
	BtnVipPrivelege,
	BtnShop,
	LuckyCat,
	Indiana,
	Groupon,
	RedPacketRebate,
	DropItemRanking,
	ZeroBtn,
	Beauty,
	Farm,
	BtnPK,
	TencentJoyClubBtn,
	QQVip,
	BtnSocial,
	Community,
	Website,
	GameCenter,
	Tribe,
	Pet,
	FamilyActiveElement,
	LotteryBox,
	GetPlayerPoint,
	BtnWXCenter,
	SelectRewardGive,
	Sortition,
	BtnAutonym,
	WelcomeBack,
	BtnRegressPack,
	BindAccount
}
