/*
 * Builds and drives the lobby's on-screen controls on an already-instantiated lobby root. The
 * constructor finds buttons by object name and registers each one once, in a type-keyed map and a
 * name-keyed map, along with its red and new markers. It also records several rows of numbered
 * slots whose first children are buttons. ShowLobbyBtn shows or hides a button and then re-packs
 * that button's row so the visible buttons fill the first slots in order. PlayOpen flies an icon
 * toward the target slot and shifts the neighbouring buttons; OpenBtnFinish then re-packs every
 * row and fires the stored callback once. Update rotates battle tips on a timer, clicks are
 * forwarded to the LobbySysCallBack, and the remaining members wrap the task-box pool, the PK
 * countdown coroutine, the menu animations and the fades.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LobbySysUI
{
	private const string m_newSysOpen1Path = "ParticleUIPrefab/FXU_NewSysOpen01";

	private const string m_newSysOpen2Path = "ParticleUIPrefab/FXU_NewSysOpen02";

	private GameObject m_lobbySysGO;

	private NormalPlayerHeadUI m_playerHead;

	/// <summary>
	/// Red marker objects keyed by (int)LobbyBtnType. InitSameBtn adds an entry only when the
	/// button has a Sprite_RedTip child, and it starts that marker hidden.
	/// </summary>
	private Dictionary<int, GameObject> m_uiRedTips;

	private LobbySysCallBack m_callBack;

	/// <summary>
	/// New markers keyed by (int)LobbyBtnType. They are added only when a Sprite_New child exists,
	/// and unlike the red markers they keep whatever active state the prefab gives them.
	/// </summary>
	private Dictionary<int, GameObject> m_uiNewTips;

	/// <summary>
	/// Buttons keyed by scene object name. Open-system data resolves into this map through
	/// npc_name_, or through m_npcAndBtnList when that name is not found.
	/// </summary>
	private Dictionary<string, GameObject> m_btnDic;

	/// <summary>
	/// Colliders of the buttons registered with toggleBtn true. ShowMenuBtn enables or disables
	/// them all together, so those buttons take clicks only while the right-hand menu is shown.
	/// </summary>
	private List<BoxCollider2D> m_toggleBtnsCollider;

	/// <summary>
	/// Overlay for the unlock animation. It is hidden at construction and switched on by
	/// PlayCenterTo through ShowNewOpen.
	/// </summary>
	private GameObject m_newSysOpen;

	/// <summary>
	/// Flying icon used by the unlock animation. The finish of its TweenPosition is what calls
	/// OpenBtnFinish.
	/// </summary>
	private UISprite m_funcSpr;

	public GameObject m_black;

	private CameraFader m_cameraFader;

	private Animation m_animation;

	/// <summary>
	/// Pool of task boxes. RefreshLobbyTaskList grows it and never shrinks it; boxes beyond the
	/// current data count are hidden, not destroyed.
	/// </summary>
	private List<LobbyTaskDetailBox> m_detailBoxList;

	private GameObject m_taskBoxPrefab;

	private LobbyTaskPanel m_taskPanel;

	private UILabel m_onlineRewerdRemainTime;

	private GameObject m_battleBtn;

	private GameObject m_DropItemRanking;

	private GameObject m_battleTips;

	private UISprite m_battleTipsBg;

	private UILabel m_battleTipsLabel;

	/// <summary>
	/// While true, Update returns at once, so the tip stops rotating and keeps its current state.
	/// </summary>
	private bool m_forceHideBattleTips;

	private GameObject m_clickPlayerBtn;

	private UITexture m_playerHeadSprite;

	/// <summary>
	/// Each row has a slot list and a button list, both filled by InitScrollBtnList with matching
	/// indices. SortNeedRePosBtn later moves buttons between slots, so a button's current parent
	/// need not be the slot at its own index.
	/// </summary>
	private List<Transform> m_verticalGoList;

	private List<Transform> m_horizontalGoList;

	private List<Transform> m_verticalBtnGoList;

	private List<Transform> m_horizontalBtnGoList;

	private List<Transform> m_leftTopGoList;

	private List<Transform> m_leftTopBtnGoList;

	private List<Transform> m_leftBom1GoList;

	private List<Transform> m_leftBom1BtnGoList;

	private List<Transform> m_leftBom2GoList;

	private List<Transform> m_leftBom2BtnGoList;

	private List<Transform> m_topBtnGoList;

	private List<Transform> m_topGoList;

	/// <summary>
	/// Container of the second top row. RePosTop2Parent moves it back to a fixed local position
	/// after each re-pack of that row.
	/// </summary>
	private Transform m_top2GoParent;

	private List<Transform> m_top2BtnGoList;

	private List<Transform> m_top2GoList;

	private List<Transform> m_bottom1BtnGoList;

	private List<Transform> m_bottom1GoList;

	private GameObject Btn_BtnsHideShow;

	private GameObject btnShowGo;

	private GameObject btnHideGo;

	private Animation BtnsShowAnimatoin;

	/// <summary>
	/// Buttons keyed by (int)LobbyBtnType. ShowLobbyBtn ignores any type missing from this map.
	/// </summary>
	private Dictionary<int, GameObject> m_lobbyBtnDic;

	private GameObject m_newSysOpenGo01;

	private GameObject m_newSysOpenGo02;

	private ParticleSystem m_newSysOpenParticle01;

	private ParticleSystem m_newSysOpenParticle02;

	/// <summary>
	/// Set by PlayOpen and cleared right after OpenBtnFinish invokes it, so each unlock animation
	/// calls it at most once.
	/// </summary>
	private Action m_finishCall;

	private GameObject m_fadeCollider;

	public UILabel LuckyCatTimeLabel;

	/// <summary>
	/// Time of the last tip change. A negative value means no tip has been shown yet, and Update
	/// seeds it on its first pass.
	/// </summary>
	private double m_showStartTime = -1.0;

	/// <summary>
	/// Records whether the right panel's animation had stopped at the end of the previous Update.
	/// While it is false, Update keeps moving the tip onto the battle button.
	/// </summary>
	private bool m_animationFinish;

	/// <summary>
	/// Maps certain guid_ values of open-system data to button names. PlayOpen checks this map
	/// before npc_name_; the show and hide loops check it only when npc_name_ is not a known
	/// button.
	/// </summary>
	private Dictionary<int, string> m_npcAndBtnList;

	/// <summary>
	/// Name of the button whose unlock animation is running. OpenBtnFinish reads it to activate
	/// that button.
	/// </summary>
	private string m_oprBtnName = string.Empty;

	private GameObject m_bulletinPanel;

	private UITexture m_bulletinTexture;

	private UIWidget m_btnPk;

	private UILabel m_pkRemainTime;

	private GameObject m_exitFamilyBtn;

	private UIWidget m_toggleWidget;

	/// <summary>
	/// Candidate tip texts. When the list is empty, Update does nothing.
	/// </summary>
	private List<string> TipsList = new List<string>();

	private UISprite StartCenterIcon1;

	private UISprite StartCenterIcon2;

	/// <summary>
	/// Created at most once by SetHolidayScreenFxu and destroyed by DestroySystem.
	/// </summary>
	private GameObject m_holidayScreenGo;

	/// <summary>
	/// Every lookup is by object name under lobbyGO, so the prefab's object names are what this
	/// constructor depends on. Missing objects surface as nulls or exceptions further down.
	/// </summary>
	public LobbySysUI(LobbySysCallBack callBack, GameObject lobbyGO, GameObject taskBoxPrefab)
	{
		m_lobbySysGO = lobbyGO;
		m_taskBoxPrefab = taskBoxPrefab;
		m_callBack = callBack;
		m_npcAndBtnList = new Dictionary<int, string>
		{
			{
				39,
				"Button_Lottery"
			},
			{
				7,
				"Button_Family"
			},
			{
				63,
				"Button_LotteryBox"
			}
		};
		// Button registration fills the dictionaries that later lines index. The row lists must
		// also exist before the first ShowLobbyBtn call, because that method re-packs a row.
		InitBtnAndRedTip();
		// The vertical and horizontal rows have fixed slot counts of 4 and 7. The other rows take
		// their count from a named container's child count, but their slots are still searched for
		// under the whole lobby root using prefix plus index.
		InitScrollBtnList(4, "AnimationOprV_", m_lobbySysGO, out m_verticalGoList, out m_verticalBtnGoList);
		InitScrollBtnList(7, "AnimationOprH_", m_lobbySysGO, out m_horizontalGoList, out m_horizontalBtnGoList);
		Transform topPanel = TGCommonFunc.GetComponentByName<Transform>(m_lobbySysGO, "Panel_Top");
		InitScrollBtnList(topPanel.childCount, "TopPos1_", m_lobbySysGO, out m_topGoList, out m_topBtnGoList);
		m_top2GoParent = TGCommonFunc.GetComponentByName<Transform>(m_lobbySysGO, "ButtonBox_Top2");
		InitScrollBtnList(m_top2GoParent.childCount, "TopPos2_", m_lobbySysGO, out m_top2GoList, out m_top2BtnGoList);
		Transform bottomBox1 = TGCommonFunc.GetComponentByName<Transform>(m_lobbySysGO, "ButtonBox_Bottom1");
		InitScrollBtnList(bottomBox1.childCount, "BottomPos_", m_lobbySysGO, out m_bottom1GoList, out m_bottom1BtnGoList);
		Transform leftButtons1 = TGCommonFunc.GetComponentByName<Transform>(m_lobbySysGO, "Buttons_Left1");
		InitScrollBtnList(leftButtons1.childCount, "ButtonsLeft1_", m_lobbySysGO, out m_leftTopGoList, out m_leftTopBtnGoList);
		InitScrollBtnList(3, "_ButtonsLeft2_", m_lobbySysGO, out m_leftBom1GoList, out m_leftBom1BtnGoList);
		InitScrollBtnList(3, "_ButtonsLeft3_", m_lobbySysGO, out m_leftBom2GoList, out m_leftBom2BtnGoList);
		ShowPopupBtnBox(false);
		GameObject headInfoGO = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Panel_HeroHeadInfo");
		GameObject headIconGO = TGCommonFunc.GetGameObjectByName(headInfoGO, "Sprite_HeadIcon");
		m_playerHead = new NormalPlayerHeadUI(headInfoGO);
		StartCenterIcon1 = TGCommonFunc.GetComponentByName<UISprite>(m_lobbySysGO, "StartCenter1");
		StartCenterIcon2 = TGCommonFunc.GetComponentByName<UISprite>(m_lobbySysGO, "StartCenter2");
		// Clicking the portrait in the head-info panel opens the settings through the callback.
		TGCommonFunc.AddBtnMsg(headIconGO, delegate
		{
			m_callBack.OnShowSetting();
		});
		m_newSysOpen = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "NewSysOpen");
		m_funcSpr = TGCommonFunc.GetComponentByName<UISprite>(m_newSysOpen, "Sprite_Func");
		m_black = TGCommonFunc.GetGameObjectByName(m_newSysOpen, "Sprite_Black1");
		// The unlock overlay stays hidden until PlayCenterTo shows it.
		m_newSysOpen.SetActive(false);
		m_cameraFader = TGCommonFunc.GetComponentByName<CameraFader>(m_lobbySysGO, "CameraFader1");
		m_fadeCollider = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Bg_BoxCollider");
		m_fadeCollider.SetActive(false);
		m_animation = TGCommonFunc.GetComponentByName<Animation>(m_lobbySysGO, "Panel_Right");
		m_detailBoxList = new List<LobbyTaskDetailBox>();
		// The task panel reports its own state-toggle click through OnTaskStateClick, which
		// forwards it to the callback.
		m_taskPanel = new LobbyTaskPanel(TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "LobbyTaskPanel"), OnTaskStateClick);
		UILobbyTeamPanel.GetInstance().InitData(m_lobbySysGO);
		// OnLineReward must already be registered by InitBtnAndRedTip, or this indexer throws.
		m_onlineRewerdRemainTime = TGCommonFunc.GetComponentByName<UILabel>(m_lobbyBtnDic[(int)LobbyBtnType.OnLineReward], "Label_RemainTime");
		GameObject pkBtnGO = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Btn_PK");
		m_pkRemainTime = TGCommonFunc.GetComponentByName<UILabel>(pkBtnGO, "Label_RemainTime");
		m_btnPk = pkBtnGO.GetComponent<UIWidget>();
		m_clickPlayerBtn = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Btn_ClickPlayer");
		m_battleBtn = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Button_Battle");
		m_battleTips = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "FightWarning");
		m_battleTipsBg = TGCommonFunc.GetComponentByName<UISprite>(m_lobbySysGO, "Sprite_FightWarning");
		m_battleTipsLabel = TGCommonFunc.GetComponentByName<UILabel>(m_lobbySysGO, "Label_FightWarning");
		Btn_BtnsHideShow = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Btn_Show");
		// Btn_Show is optional. Its two sprites and its click handler are wired only when it
		// exists, and BtnsShowOrHide checks both sprites before using them.
		if (Btn_BtnsHideShow != null)
		{
			btnHideGo = TGCommonFunc.GetGameObjectByName(Btn_BtnsHideShow, "Sprite_Close");
			btnShowGo = TGCommonFunc.GetGameObjectByName(Btn_BtnsHideShow, "Sprite_Open");
		}
		BtnsShowAnimatoin = TGCommonFunc.GetComponentByName<Animation>(m_lobbySysGO, "BtnAnimatoin");
		if (Btn_BtnsHideShow != null)
		{
			TGCommonFunc.AddBtnMsg(Btn_BtnsHideShow, callBack.LeftBtnsShowOrHide);
		}
		m_battleTips.SetActive(false);
		// HideClickPlayer goes through ShowLobbyBtn, which re-packs the bottom-left row, so it has
		// to run after the row lists were built above.
		HideClickPlayer();
		m_playerHeadSprite = TGCommonFunc.GetComponentByName<UITexture>(m_clickPlayerBtn, "Sprite_HeadIcon");
		m_bulletinPanel = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "BulletinPanel");
		m_bulletinTexture = TGCommonFunc.GetComponentByName<UITexture>(m_bulletinPanel, "Texture_Bulletin");
		GameObject bulletinBtnGO = TGCommonFunc.GetGameObjectByName(m_bulletinPanel, "Btn_Bulletin");
		if (Btn_BtnsHideShow != null)
		{
			Btn_BtnsHideShow.SetActive(false);
		}
		// These buttons start hidden. Each call also re-packs the row that its type belongs to,
		// and a type never registered by InitSameBtn returns without doing anything.
		ShowLobbyBtn(LobbyBtnType.Tribe, false);
		ShowLobbyBtn(LobbyBtnType.Website, false);
		ShowLobbyBtn(LobbyBtnType.GameCenter, false);
		ShowLobbyBtn(LobbyBtnType.BtnAutonym, false);
		ShowLobbyBtn(LobbyBtnType.TencentJoyClubBtn, false);
		ShowLobbyBtn(LobbyBtnType.Community, false);
		ShowLobbyBtn(LobbyBtnType.BtnWXCenter, false);
		ShowLobbyBtn(LobbyBtnType.QQVip, false);
		TGCommonFunc.AddBtnMsg(bulletinBtnGO, delegate
		{
			m_callBack.OnNextBulletin();
		});
		m_exitFamilyBtn = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Btn_ExitFamily");
		TGCommonFunc.AddBtnMsg(m_exitFamilyBtn, delegate
		{
			m_callBack.OnExitFamily(m_exitFamilyBtn);
		});
		LuckyCatTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_lobbySysGO, "LuckyCatLabel");
		LuckyCatTimeLabel.text = string.Empty;
		m_toggleWidget = TGCommonFunc.GetComponentByName<UIWidget>(m_lobbySysGO, "Button_Open");
		// Depth 10 is the value ShowMenuBtn sets when the menu is hidden, so the widget starts in
		// the closed layering.
		m_toggleWidget.depth = 10;
		// Both calls need the button dictionaries and the UI camera object, so they run last.
		SetBindUserState();
		SetHolidayScreenFxu();
	}

	/// <summary>
	/// Does nothing when no festival resource is configured for the screen key. Otherwise it
	/// instantiates the screen effect under the UI camera once and attaches the named particle
	/// prefab to it.
	/// </summary>
	private void SetHolidayScreenFxu()
	{
		string festivalResByKey = PubMethod.GetFestivalResByKey("SCREEN");
		if (festivalResByKey == string.Empty)
		{
			return;
		}
		if (m_holidayScreenGo == null)
		{
			// Created only on the first call; later calls find the object already present and skip
			// the whole set-up.
			m_holidayScreenGo = PubMethod.GetInstanceGObyPath("LobbySys/HolidayScreenFxu", EldaRaCore.GetIntance().GetUICameraGO());
			UISprite holidaySprite = m_holidayScreenGo.GetComponent<UISprite>();
			if (holidaySprite != null)
			{
				// The particle prefab's path is built from the festival key. If that object or its
				// ParticleRenderQSetter is missing, the method returns and leaves the screen
				// sprite in place without particles.
				GameObject particleGO = PubMethod.GetInstanceGObyPath(string.Format("ParticleUIPrefab/{0}", festivalResByKey), holidaySprite.gameObject);
				if (particleGO == null)
				{
					return;
				}
				ParticleRenderQSetter renderQSetter = particleGO.GetComponent<ParticleRenderQSetter>();
				if (renderQSetter == null)
				{
					return;
				}
				renderQSetter.m_useSprite = holidaySprite;
				// Resetting the local scale and position makes the particle sit at the sprite's
				// origin at unit scale.
				particleGO.transform.localScale = Vector3.one;
				particleGO.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Swaps the open and close sprites and plays the matching clip. With fast set, normalizedTime
	/// 1 jumps the clip to its last frame; otherwise it plays from the start.
	/// </summary>
	public void BtnsShowOrHide(bool IsbtnsShow, bool fast = false)
	{
		string animName = (IsbtnsShow ? "FXU_LobbyNewButton_Open" : "FXU_LobbyNewButton_Close");
		if (btnShowGo)
		{
			btnShowGo.SetActive(IsbtnsShow);
		}
		if (btnHideGo)
		{
			btnHideGo.SetActive(!IsbtnsShow);
		}
		BtnsShowAnimatoin[animName].normalizedTime = (fast ? 1 : 0);
		BtnsShowAnimatoin.Play(animName);
	}

	/// <summary>
	/// Creates every button map, then registers each known button with its click handler. The
	/// registration order matters only in that a second registration of the same type or name would
	/// throw at Dictionary.Add.
	/// </summary>
	private void InitBtnAndRedTip()
	{
		m_uiRedTips = new Dictionary<int, GameObject>();
		m_uiNewTips = new Dictionary<int, GameObject>();
		GameObject headIconGO = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, "Sprite_HeadIcon");
		TGCommonFunc.AddBtnMsg(headIconGO, OnHeadBtn);
		m_toggleBtnsCollider = new List<BoxCollider2D>();
		m_btnDic = new Dictionary<string, GameObject>();
		m_lobbyBtnDic = new Dictionary<int, GameObject>();
		// The calls that pass true at the end mark toggle buttons, whose colliders ShowMenuBtn
		// switches on and off as a group.
		InitSameBtn(LobbyBtnType.ClickPlayer, m_callBack.OnClickPlayer, "Btn_ClickPlayer", false);
		InitSameBtn(LobbyBtnType.ActivityTip, m_callBack.OnActivityClick, "Button_Activity");
		InitSameBtn(LobbyBtnType.OpenFestiActivity, m_callBack.OnClickFestiCarnival, "Button_FestiCarnival");
		InitSameBtn(LobbyBtnType.Sortition, m_callBack.OnClickSortition, "Button_Sortition");
		InitSameBtn(LobbyBtnType.RewardTip, m_callBack.OnRewardClick, "Button_Reward");
		InitSameBtn(LobbyBtnType.Lottery, m_callBack.OnBtnLotteryClick, "Button_Lottery");
		InitSameBtn(LobbyBtnType.BtnVipPrivelege, m_callBack.OnVipPrivilegeClick, "Button_vipPrivelege");
		InitSameBtn(LobbyBtnType.OpenActivity, m_callBack.OnClickCarnival, "Button_OpenActivity");
		InitSameBtn(LobbyBtnType.FirstCharge, OnFirstChargeClick, "Button_FirstCharge");
		InitSameBtn(LobbyBtnType.BtnShop, m_callBack.OnBtnShop, "Button_Shop");
		InitSameBtn(LobbyBtnType.LotteryBox, m_callBack.OnLotteryBoxClick, "Button_LotteryBox");
		InitSameBtn(LobbyBtnType.FightRank, m_callBack.OnFightRank, "Button_FightRank");
		InitSameBtn(LobbyBtnType.WelcomeBack, m_callBack.OnWelcomeBack, "Button_WelcomeBack");
		InitSameBtn(LobbyBtnType.TimeGod, delegate
		{
			m_callBack.OnTimeGod();
		}, "Button_TimeGod");
		InitSameBtn(LobbyBtnType.SelectRewardGive, m_callBack.OnSelectRewardGiveClick, "SelectRewardGive");
		InitSameBtn(LobbyBtnType.LuckyCat, m_callBack.OnLuckyCat, "Button_LuckyCat");
		InitSameBtn(LobbyBtnType.Indiana, m_callBack.OnIndiana, "Button_Indiana");
		InitSameBtn(LobbyBtnType.Groupon, m_callBack.OnGroupon, "Button_Groupon");
		InitSameBtn(LobbyBtnType.RedPacketRebate, m_callBack.OnRedPacketRebate, "Button_RedPacketRebate");
		InitSameBtn(LobbyBtnType.DropItemRanking, OnDropItemRankingClick, "Button_DropItemRanking");
		InitSameBtn(LobbyBtnType.OnLineReward, OnOnlineTimeClick, "Button_OnlineReward");
		InitSameBtn(LobbyBtnType.BtnRegressPack, m_callBack.OnClickRegressPack, "Button_RegressionPack");
		// Before forwarding the click, this handler hides the button's first child every time it
		// is pressed.
		InitSameBtn(LobbyBtnType.TencentJoyClubBtn, delegate(GameObject go)
		{
			m_lobbyBtnDic[(int)LobbyBtnType.TencentJoyClubBtn].transform.GetChild(0).gameObject.SetActive(false);
			m_callBack.OnTencentJoyClub(go);
		}, "Btn_TencentJoyClub");
		InitSameBtn(LobbyBtnType.QQVip, m_callBack.OnQQVip, "Btn_QQVip");
		InitSameBtn(LobbyBtnType.NearBy, m_callBack.OnNearByClick, "Button_NearBy");
		InitSameBtn(LobbyBtnType.Upgrade, m_callBack.OnUpgradeClick, "Button_Upgrade");
		InitSameBtn(LobbyBtnType.BindAccount, m_callBack.OnBindAccount, "Btn_BindAccount");
		InitSameBtn(LobbyBtnType.Mail, m_callBack.OnMailClick, "Button_Mail");
		InitSameBtn(LobbyBtnType.BtnAutonym, m_callBack.OnBtnAutonymClick, "Button_Autonym");
		InitSameBtn(LobbyBtnType.FriendTip, m_callBack.OnFriendBtnClick, "Button_Friend");
		InitSameBtn(LobbyBtnType.Farm, m_callBack.OnFarmBtn, "Button_Farm");
		InitSameBtn(LobbyBtnType.BtnWXCenter, m_callBack.OnBtnWXCenterClick, "Button_WXCenter");
		InitSameBtn(LobbyBtnType.Website, m_callBack.OnWebsite, "Button_Website");
		InitSameBtn(LobbyBtnType.GameCenter, m_callBack.OnGameCenter, "Button_GameCenter");
		InitSameBtn(LobbyBtnType.Tribe, m_callBack.OnTribe, "Button_Tribe");
		InitSameBtn(LobbyBtnType.BtnPK, m_callBack.OnBtnPK, "Btn_PK");
		InitSameBtn(LobbyBtnType.RealTimePvp, m_callBack.OnRealTimePvp, "Button_RealTimePvp");
		InitSameBtn(LobbyBtnType.TeamPvE, m_callBack.OnTeamPve, "Button_TeamPve");
		InitSameBtn(LobbyBtnType.FamilyGodBless, m_callBack.OnExitFamily, "Button_FamilyGodBless");
		InitSameBtn(LobbyBtnType.FamilyRobber, m_callBack.OnFamilyActivity, "Button_FamilyRobber");
		InitSameBtn(LobbyBtnType.FamilyActiveElement, m_callBack.OnFamilyActiveElement, "Button_FamilyActiveElement");
		InitSameBtn(LobbyBtnType.GetPlayerPoint, m_callBack.OnGetPlayerPoint, "Button_GetPlayerPoint");
		InitSameBtn(LobbyBtnType.OpenToggle, OnOpenMenuClick, "Button_Open");
		InitSameBtn(LobbyBtnType.BattleTip, m_callBack.OnBtnBattleClick, "Button_Battle", true);
		InitSameBtn(LobbyBtnType.BagTip, OnMenuBtnClick, "Button_Bag", true);
		InitSameBtn(LobbyBtnType.Family, m_callBack.OnBtnFamilyClick, "Button_Family", true);
		InitSameBtn(LobbyBtnType.CardTip, OnMenuBtnClick, "Button_Card", true);
		InitSameBtn(LobbyBtnType.TaskTip, OnMenuBtnClick, "Button_Task", true);
		InitSameBtn(LobbyBtnType.BtnPvE, m_callBack.OnPveEnterBtn, "Button_PvE", true);
		InitSameBtn(LobbyBtnType.BtnPvP, m_callBack.OnPvpEnterBtn, "Button_PvP", true);
		InitSameBtn(LobbyBtnType.Rune, OnMenuBtnClick, "Button_Rune", true);
		InitSameBtn(LobbyBtnType.PlayerSysTip, OnMenuBtnClick, "Button_Player", true);
		InitSameBtn(LobbyBtnType.Pet, OnMenuBtnClick, "Button_Pet", true);
		InitSameBtn(LobbyBtnType.ZeroBtn, m_callBack.OnZeroBtn, "Button_ZeroReward");
		InitSameBtn(LobbyBtnType.Beauty, m_callBack.OnBeautyClick, "Button_Beauty");
		// The icon material loads asynchronously. The callback clears mainTexture so the loaded
		// material's own texture is drawn, and it skips the swap if the loaded object is null or
		// is not a Material.
		if (m_lobbyBtnDic.ContainsKey((int)LobbyBtnType.FightRank))
		{
			GameObject gameObject = m_lobbyBtnDic[(int)LobbyBtnType.FightRank];
			UITexture Background = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Background");
			EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("icon_zhanlipaihang.mat", "LobbySysIcon/icon_zhanlipaihang", AssetType.AT_Material, delegate(UnityEngine.Object texture)
			{
				if (Background != null && texture != null)
				{
					Background.mainTexture = null;
					Background.material = texture as Material;
				}
			});
		}
	}

	/// <summary>
	/// Only the exact string "1" in the local user's state shows the binding button. A null user,
	/// or any other value, hides it.
	/// </summary>
	public void SetBindUserState()
	{
		Msdk.ZalmeviaUser localUserInfo = Msdk.WGPlatform.Instance.GetLocalUserInfo();
		if (localUserInfo != null && localUserInfo.state == "1")
		{
			ShowLobbyBtn(LobbyBtnType.BindAccount, true);
		}
		else
		{
			ShowLobbyBtn(LobbyBtnType.BindAccount, false);
		}
	}

	/// <summary>
	/// Collects the slots named prefix plus index for indices 0 to count-1, and the first child of
	/// each slot. For example, count 3 with "TopPos1_" looks for TopPos1_0, TopPos1_1 and
	/// TopPos1_2. A slot that is not found is skipped, which shortens both lists so that later
	/// indices shift down.
	/// </summary>
	private void InitScrollBtnList(int count, string namePre, GameObject parent, out List<Transform> parentList, out List<Transform> childList)
	{
		parentList = new List<Transform>();
		childList = new List<Transform>();
		for (int i = 0; i < count; i++)
		{
			GameObject slotGO = TGCommonFunc.GetGameObjectByName(parent, namePre + i);
			if (slotGO != null)
			{
				Transform child = slotGO.transform.GetChild(0);
				if (child != null)
				{
					parentList.Add(slotGO.transform);
					childList.Add(slotGO.transform.GetChild(0));
				}
			}
		}
	}

	/// <summary>
	/// Wires one button and records it in both maps. If the button is not found, it logs an error
	/// and returns null, and nothing is registered for that type.
	/// </summary>
	private GameObject InitSameBtn(LobbyBtnType type, UIMsgDelegate msgDelegate, string btnName, bool toggleBtn = false)
	{
		GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_lobbySysGO, btnName);
		if (btnGO == null)
		{
			Debug.LogError("btn == null ,       btnName =" + btnName);
			return null;
		}
		TGCommonFunc.AddBtnMsg(btnGO, msgDelegate);
		GameObject redTipGO = TGCommonFunc.GetGameObjectByName(btnGO, "Sprite_RedTip");
		if (redTipGO != null)
		{
			redTipGO.SetActive(false);
			m_uiRedTips.Add((int)type, redTipGO);
		}
		GameObject newTipGO = TGCommonFunc.GetGameObjectByName(btnGO, "Sprite_New");
		if (newTipGO != null)
		{
			m_uiNewTips.Add((int)type, newTipGO);
		}
		m_btnDic.Add(btnName, btnGO);
		m_lobbyBtnDic.Add((int)type, btnGO);
		BoxCollider2D btnCollider = btnGO.GetComponent<BoxCollider2D>();
		if (toggleBtn && btnCollider != null)
		{
			m_toggleBtnsCollider.Add(btnCollider);
		}
		return btnGO;
	}

	/// <summary>
	/// Replaces the whole tip list. An empty list hides the tip immediately, and Update then stops
	/// changing it.
	/// </summary>
	public void SetTipsStrList(List<string> tipsList)
	{
		TipsList = tipsList;
		if (TipsList.Count == 0)
		{
			m_battleTips.SetActive(false);
		}
	}

	public void SetForceHideTips(bool forceHide)
	{
		m_forceHideBattleTips = forceHide;
	}

	/// <summary>
	/// Rotates the battle tip. For example, on the first call with time 10, m_showStartTime becomes
	/// 7; 10 - 7 = 3 is not greater than 3, so nothing shows. On the next call with time 10.02, the
	/// difference is 3.02, so a random tip shows and the timer restarts at 10.02. After that, the
	/// tip changes each time more than 3 seconds have passed.
	/// </summary>
	public void Update(double time)
	{
		if (TipsList.Count <= 0 || m_forceHideBattleTips)
		{
			return;
		}
		if (m_showStartTime < 0.0)
		{
			m_showStartTime = time - 3.0;
		}
		if (time - m_showStartTime > 3.0)
		{
			m_showStartTime = time;
			int index = UnityEngine.Random.Range(0, TipsList.Count);
			m_battleTipsLabel.text = TipsList[index];
			// Turning the tip off and then on fires OnDisable and OnEnable on its components,
			// which restarts anything that plays on enable even when the same text is picked
			// again.
			m_battleTips.SetActive(false);
			m_battleTips.SetActive(true);
			// The background is sized 10 units taller than the label, so it fits text of any line
			// count.
			m_battleTipsBg.height = m_battleTipsLabel.height + 10;
		}
		// The tip follows the battle button every frame while the right panel animates, and once
		// more on the first frame after the animation stops.
		if (!m_animationFinish)
		{
			SetWarningPosition();
		}
		m_animationFinish = true;
		if (m_animation != null && m_animation.isPlaying)
		{
			m_animationFinish = false;
		}
	}

	private void SetWarningPosition()
	{
		m_battleTips.transform.position = m_battleBtn.transform.position;
	}

	public void ShowBulletin(bool show)
	{
		m_bulletinPanel.SetActive(show);
	}

	public void SetBulletinTexture(Texture2D texture)
	{
		m_bulletinTexture.mainTexture = texture;
	}

	/// <summary>
	/// Returns early for unregistered types. SetActive is called only when the state actually
	/// changes.
	/// </summary>
	public void ShowLobbyBtn(LobbyBtnType type, bool show)
	{
		if (!m_lobbyBtnDic.ContainsKey((int)type))
		{
			return;
		}
		GameObject gameObject = m_lobbyBtnDic[(int)type];
		if (gameObject != null && gameObject.activeSelf != show)
		{
			gameObject.SetActive(show);
		}
		// Each group re-packs its own row with hideParent false. Slots that receive a visible
		// button are switched on, trailing slots keep their current state, and hidden buttons stay
		// under whatever slot they last occupied.
		switch (type)
		{
		case LobbyBtnType.ActivityTip:
		case LobbyBtnType.RewardTip:
		case LobbyBtnType.Lottery:
		case LobbyBtnType.FirstCharge:
		case LobbyBtnType.BtnVipPrivelege:
			SortNeedRePosBtn(m_topBtnGoList, m_topGoList, false, false);
			break;
		case LobbyBtnType.OpenActivity:
		case LobbyBtnType.OpenFestiActivity:
		case LobbyBtnType.OnLineReward:
		case LobbyBtnType.FightRank:
		case LobbyBtnType.TimeGod:
		case LobbyBtnType.LuckyCat:
		case LobbyBtnType.Indiana:
		case LobbyBtnType.Groupon:
		case LobbyBtnType.RedPacketRebate:
		case LobbyBtnType.DropItemRanking:
		case LobbyBtnType.SelectRewardGive:
		case LobbyBtnType.Sortition:
		case LobbyBtnType.WelcomeBack:
		case LobbyBtnType.BtnRegressPack:
			SortNeedRePosBtn(m_top2BtnGoList, m_top2GoList, false, false);
			RePosTop2Parent();
			break;
		case LobbyBtnType.RealTimePvp:
		case LobbyBtnType.TeamPvE:
		case LobbyBtnType.FamilyRobber:
		case LobbyBtnType.FamilyGodBless:
		case LobbyBtnType.BtnPK:
		case LobbyBtnType.FamilyActiveElement:
		case LobbyBtnType.GetPlayerPoint:
			SortNeedRePosBtn(m_bottom1BtnGoList, m_bottom1GoList, false, false);
			break;
		case LobbyBtnType.FriendTip:
		case LobbyBtnType.Mail:
		case LobbyBtnType.BtnShop:
		case LobbyBtnType.Farm:
			CheckPopupBtnList();
			break;
		case LobbyBtnType.Website:
		case LobbyBtnType.GameCenter:
		case LobbyBtnType.Tribe:
			CheckCommunityPopupBtnList();
			break;
		case LobbyBtnType.Upgrade:
		case LobbyBtnType.NearBy:
		case LobbyBtnType.ClickPlayer:
		case LobbyBtnType.TencentJoyClubBtn:
		case LobbyBtnType.QQVip:
		case LobbyBtnType.Community:
			SortNeedRePosBtn(m_leftBom2BtnGoList, m_leftBom2GoList, false, false);
			break;
		case LobbyBtnType.BtnAutonym:
			SortNeedRePosBtn(m_leftTopBtnGoList, m_leftTopGoList, false, false);
			break;
		}
	}

	/// <summary>
	/// Sets the second top row's container back to a fixed local position after that row is
	/// re-packed.
	/// </summary>
	public void RePosTop2Parent()
	{
		if (m_top2GoParent != null)
		{
			m_top2GoParent.localPosition = new Vector3(162f, 0f, 0f);
		}
	}

	private void CheckPopupBtnList()
	{
	}

	public void ShowPopupBtnBox(bool show)
	{
	}

	private void CheckCommunityPopupBtnList()
	{
	}

	public void ShowCommunityPopupBtnBox(bool show)
	{
	}

	public bool OnlineRewardBtnActive()
	{
		bool result = false;
		if (m_lobbyBtnDic[(int)LobbyBtnType.OnLineReward] != null)
		{
			result = m_lobbyBtnDic[(int)LobbyBtnType.OnLineReward].activeSelf;
		}
		return result;
	}

	public void ShowOnlineRemainTime(string content)
	{
		if (m_onlineRewerdRemainTime != null)
		{
			m_onlineRewerdRemainTime.text = content;
		}
	}

	/// <summary>
	/// Keeps the online-reward red marker opposite to the countdown label. When the label is shown
	/// the marker is hidden, and when the label is hidden the marker is shown.
	/// </summary>
	public void onlineRemainTimeActive(bool active)
	{
		if (m_onlineRewerdRemainTime != null)
		{
			if (m_onlineRewerdRemainTime.gameObject.activeSelf != active)
			{
				m_onlineRewerdRemainTime.gameObject.SetActive(active);
			}
			if (m_uiRedTips[(int)LobbyBtnType.OnLineReward].gameObject.activeSelf == active)
			{
				SetRedTipActived(LobbyBtnType.OnLineReward, !active);
			}
		}
	}

	/// <summary>
	/// Clearing mainTexture makes the texture draw from the given material.
	/// </summary>
	public void ShowClickPlayer(Material headIcon)
	{
		ShowLobbyBtn(LobbyBtnType.ClickPlayer, true);
		m_playerHeadSprite.mainTexture = null;
		m_playerHeadSprite.material = headIcon;
	}

	public void HideClickPlayer()
	{
		ShowLobbyBtn(LobbyBtnType.ClickPlayer, false);
	}

	/// <summary>
	/// Reuses the pooled boxes and creates new ones only for data beyond the pool size. For
	/// example, with 5 boxes and 3 data items, boxes 0 to 2 get data and boxes 3 and 4 are hidden;
	/// with 7 items, two boxes are instantiated and wired to OnTaskClick. Reposition runs after the
	/// boxes are filled and hidden.
	/// </summary>
	public void RefreshLobbyTaskList(List<LobbyTaskDetailData> detailDataList, int index, Action<int> finishCall)
	{
		int i = 0;
		for (; i < detailDataList.Count; i++)
		{
			if (i >= m_detailBoxList.Count)
			{
				GameObject boxGO = PubMethod.GetInstanceGobyPrefab(m_taskBoxPrefab, m_taskPanel.TaskPanelGO);
				TGCommonFunc.AddBtnMsg(boxGO, OnTaskClick);
				m_detailBoxList.Add(new LobbyTaskDetailBox(boxGO));
			}
			m_detailBoxList[i].SetData(detailDataList[i]);
		}
		for (; i < m_detailBoxList.Count; i++)
		{
			m_detailBoxList[i].Hide();
		}
		m_taskPanel.Reposition(true, index, finishCall);
	}

	/// <summary>
	/// Returns null unless the index is in range, the box is active in the hierarchy, and the
	/// chosen object has an enabled BoxCollider2D. A non-empty btnName selects a descendant of the
	/// box instead of the box itself.
	/// </summary>
	public BoxCollider2D GetSpecialBoxCollider(int index, string btnName)
	{
		BoxCollider2D result = null;
		if (index >= 0 && index < m_detailBoxList.Count && m_detailBoxList[index].BoxGO.activeInHierarchy)
		{
			GameObject gameObject = m_detailBoxList[index].BoxGO;
			if (!string.IsNullOrEmpty(btnName))
			{
				gameObject = TGCommonFunc.GetGameObjectByName(m_detailBoxList[index].BoxGO, btnName);
			}
			BoxCollider2D btnCollider = gameObject.GetComponent<BoxCollider2D>();
			if (btnCollider != null && btnCollider.enabled)
			{
				result = btnCollider;
			}
		}
		return result;
	}

	/// <summary>
	/// Only active boxes are examined. If preTaskId equals curTaskId, the box ends up selected,
	/// because the select step runs after the deselect step.
	/// </summary>
	public void ChangeLobbyTaskCheckState(int preTaskId, int curTaskId)
	{
		for (int i = 0; i < m_detailBoxList.Count; i++)
		{
			if (m_detailBoxList[i].Active())
			{
				if (m_detailBoxList[i].Data.TaskId == preTaskId)
				{
					m_detailBoxList[i].Selected = false;
				}
				if (m_detailBoxList[i].Data.TaskId == curTaskId)
				{
					m_detailBoxList[i].Selected = true;
				}
			}
		}
	}

	public void SetPlayerInfo(NormalPlayerHeadData playerInfo)
	{
		if (m_playerHead != null)
		{
			m_playerHead.Show(playerInfo);
		}
		// The two start-center icons are hidden only when both were found at construction.
		if (StartCenterIcon1 != null && StartCenterIcon2 != null)
		{
			StartCenterIcon1.gameObject.SetActive(false);
			StartCenterIcon2.gameObject.SetActive(false);
		}
	}

	public void RefreshHeadIcon(int id)
	{
		m_playerHead.RefreshHeadIcon(PubMethod.GetPlayerIconMaterialById(id));
	}

	public void RefreshUserName(string newName)
	{
		m_playerHead.RefreshUserName(newName);
	}

	public void ShowFadeCollider(bool show)
	{
		m_fadeCollider.SetActive(show);
	}

	public void PlayCameraFade(float fadeFrom, float fadeTo, float duration, Action callBack)
	{
		m_cameraFader.PlayCameraFade(fadeFrom, fadeTo, duration, callBack);
	}

	/// <summary>
	/// Does nothing for types that have no red marker.
	/// </summary>
	public void SetRedTipActived(LobbyBtnType type, bool actived)
	{
		if (m_uiRedTips.ContainsKey((int)type))
		{
			m_uiRedTips[(int)type].SetActive(actived);
		}
	}

	public void SetNewTipActived(LobbyBtnType type, bool actived)
	{
		if (m_uiNewTips != null && m_uiNewTips.ContainsKey((int)type))
		{
			if (m_uiNewTips[(int)type] != null)
			{
				m_uiNewTips[(int)type].SetActive(actived);
			}
			else
			{
				Debug.Log("@@@@@@@@@@@@@@@" + type);
			}
		}
	}

	public void SetToggleRedTips(bool show)
	{
		m_uiRedTips[(int)LobbyBtnType.OpenToggle].SetActive(show);
	}

	/// <summary>
	/// Hides each listed button, found by npc_name_ first and otherwise through m_npcAndBtnList by
	/// guid_. Entries that match neither are skipped, and no row is re-packed here.
	/// </summary>
	public void HideAllCheckOpenBtn(List<GameClient.SLimitSystemData> openInfoList)
	{
		for (int i = 0; i < openInfoList.Count; i++)
		{
			if (m_btnDic.ContainsKey(openInfoList[i].npc_name_))
			{
				m_btnDic[openInfoList[i].npc_name_].SetActive(false);
			}
			else if (m_npcAndBtnList.ContainsKey(openInfoList[i].guid_))
			{
				m_btnDic[m_npcAndBtnList[openInfoList[i].guid_]].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets each listed button to the open state PubMethod.CheckSysOpen reports for its guid_. It
	/// then re-packs, with trailing slots hidden, every row that has at least one hidden button;
	/// rows whose buttons are all visible keep their current layout.
	/// </summary>
	public void SetLobbyAlreadyOpenBtnActive(List<GameClient.SLimitSystemData> openInfoList)
	{
		for (int i = 0; i < openInfoList.Count; i++)
		{
			GameClient.ELimitSystemType eLimitSystemType = (GameClient.ELimitSystemType)openInfoList[i].guid_;
			bool isShow = PubMethod.CheckSysOpen(eLimitSystemType);
			if (m_btnDic.ContainsKey(openInfoList[i].npc_name_))
			{
				m_btnDic[openInfoList[i].npc_name_].SetActive(isShow);
			}
			else if (m_npcAndBtnList.ContainsKey((int)eLimitSystemType))
			{
				m_btnDic[m_npcAndBtnList[(int)eLimitSystemType]].SetActive(isShow);
			}
		}
		if (!CheckAllBtnActive(m_verticalBtnGoList))
		{
			SortNeedRePosBtn(m_verticalBtnGoList, m_verticalGoList, false, true);
		}
		if (!CheckAllBtnActive(m_horizontalBtnGoList))
		{
			SortNeedRePosBtn(m_horizontalBtnGoList, m_horizontalGoList, false, true);
		}
		if (!CheckAllBtnActive(m_topBtnGoList))
		{
			SortNeedRePosBtn(m_topBtnGoList, m_topGoList, false, true);
		}
		if (!CheckAllBtnActive(m_top2BtnGoList))
		{
			SortNeedRePosBtn(m_top2BtnGoList, m_top2GoList, false, true);
		}
		if (!CheckAllBtnActive(m_bottom1BtnGoList))
		{
			SortNeedRePosBtn(m_bottom1BtnGoList, m_bottom1GoList, false, true);
		}
		if (!CheckAllBtnActive(m_leftTopBtnGoList))
		{
			SortNeedRePosBtn(m_leftTopBtnGoList, m_leftTopGoList, false, true);
		}
		if (!CheckAllBtnActive(m_leftBom1BtnGoList))
		{
			SortNeedRePosBtn(m_leftBom1BtnGoList, m_leftBom1GoList, false, true);
		}
		if (!CheckAllBtnActive(m_leftBom2BtnGoList))
		{
			SortNeedRePosBtn(m_leftBom2BtnGoList, m_leftBom2GoList, false, true);
		}
	}

	/// <summary>
	/// Returns true for an empty list, so an empty row is never re-packed by the caller.
	/// </summary>
	private bool CheckAllBtnActive(List<Transform> btnList)
	{
		bool result = true;
		for (int i = 0; i < btnList.Count; i++)
		{
			if (!btnList[i].gameObject.activeSelf)
			{
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Moves the visible buttons, in list order, into consecutive slots starting at slot 0. For
	/// example, buttons [A visible, B hidden, C visible] with slots [S0, S1, S2] put A in S0 and C
	/// in S1; with hideParent true, S2 is then switched off. Hidden buttons are not moved.
	/// </summary>
	private void SortNeedRePosBtn(List<Transform> btnGOList, List<Transform> parentGOList, bool stopTween = false, bool hideParent = true)
	{
		int slotIndex = 0;
		for (int i = 0; i < btnGOList.Count; i++)
		{
			if (btnGOList[i].gameObject.activeSelf)
			{
				if (stopTween)
				{
					TweenPosition tween = btnGOList[i].GetComponent<TweenPosition>();
					if (tween != null)
					{
						tween.enabled = false;
					}
				}
				if (!hideParent)
				{
					parentGOList[slotIndex].gameObject.SetActive(true);
				}
				// Assigning Transform.parent keeps the world position, so the local position and
				// scale are reset to snap the button onto its slot.
				btnGOList[i].parent = parentGOList[slotIndex];
				btnGOList[i].localPosition = Vector3.zero;
				btnGOList[i].localScale = Vector3.one;
				slotIndex++;
			}
		}
		if (!hideParent)
		{
			return;
		}
		for (; slotIndex < parentGOList.Count; slotIndex++)
		{
			parentGOList[slotIndex].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resolves the button name, with m_npcAndBtnList taking precedence over npc_name_. If the name
	/// is not a registered button, finishCall runs at once and no animation plays. Buttons in the
	/// vertical or horizontal row get a slot made for them; any other button has the icon fly to
	/// its current position.
	/// </summary>
	public void PlayOpen(GameClient.SLimitSystemData limitData, Action finishCall)
	{
		string btnName = limitData.npc_name_;
		if (m_npcAndBtnList.ContainsKey(limitData.guid_))
		{
			btnName = m_npcAndBtnList[limitData.guid_];
		}
		if (m_btnDic.ContainsKey(btnName))
		{
			m_finishCall = finishCall;
			m_oprBtnName = btnName;
			int verticalIndex = m_verticalBtnGoList.IndexOf(m_btnDic[btnName].transform);
			int horizontalIndex = m_horizontalBtnGoList.IndexOf(m_btnDic[btnName].transform);
			string sysIcon = PubMethod.GetSysIcon(limitData);
			if (verticalIndex >= 0)
			{
				PlayVOrHOpen(m_verticalGoList, m_verticalBtnGoList, sysIcon, verticalIndex);
			}
			else if (horizontalIndex >= 0)
			{
				PlayVOrHOpen(m_horizontalGoList, m_horizontalBtnGoList, sysIcon, horizontalIndex);
			}
			else
			{
				PlayCenterTo(m_btnDic[btnName].transform, sysIcon);
			}
		}
		else
		{
			finishCall();
		}
	}

	/// <summary>
	/// Walks the row in list order, giving the new button a slot as if it were already visible and
	/// moving later visible buttons along. For example, with [A visible, B target, C visible] and A
	/// in S0, B claims S1 and the icon flies there, while C, sitting in S1, is tweened toward S2.
	/// </summary>
	private void PlayVOrHOpen(List<Transform> parentList, List<Transform> btnList, string iconName, int index)
	{
		int slotIndex = 0;
		for (int i = 0; i < btnList.Count; i++)
		{
			if (i == index)
			{
				parentList[slotIndex].gameObject.SetActive(true);
				PlayCenterTo(parentList[slotIndex], iconName);
				slotIndex++;
			}
			else if (btnList[i].gameObject.activeSelf)
			{
				if (btnList[i].parent != parentList[slotIndex])
				{
					PlayMoveToNextPos(btnList[i].parent, parentList[slotIndex], btnList[i].gameObject);
				}
				slotIndex++;
			}
		}
	}

	/// <summary>
	/// Shows the overlay, plays the first particle on the icon, and tweens the icon from its local
	/// origin to the target's local position. The tween waits 1.2 s and then runs for 0.85 s, so
	/// OpenBtnFinish is called after about 2.05 s. SetOnFinished replaces any handler left from an
	/// earlier run.
	/// </summary>
	private void PlayCenterTo(Transform Totrans, string iconName)
	{
		ShowNewOpen(true);
		PlayOpen01Particle(m_funcSpr.gameObject);
		m_funcSpr.transform.localPosition = Vector3.zero;
		m_funcSpr.spriteName = iconName;
		TweenPosition tween = m_funcSpr.gameObject.GetComponent<TweenPosition>();
		// Disabling and re-enabling the tween before ResetToBeginning restarts it cleanly even if
		// a previous unlock left it mid-run.
		tween.enabled = false;
		tween.enabled = true;
		tween.ResetToBeginning();
		tween.delay = 1.2f;
		tween.duration = 0.85f;
		tween.SetOnFinished(OpenBtnFinish);
		tween.to = Totrans.localPosition;
		tween.PlayForward();
	}

	/// <summary>
	/// Activates the unlocked button, plays the second particle on it, and re-packs every row. It
	/// then runs the stored callback once and clears it.
	/// </summary>
	private void OpenBtnFinish()
	{
		if (m_btnDic.ContainsKey(m_oprBtnName))
		{
			m_btnDic[m_oprBtnName].SetActive(true);
			PlayOpen02Particle(m_btnDic[m_oprBtnName]);
		}
		// stopTween true disables any TweenPosition still running on the buttons. Neighbour moves
		// from PlayMoveToNextPos end at 1.3 + 1 = 2.3 s, which is later than the icon's 2.05 s, so
		// they are cut short here and snapped into their slots.
		SortNeedRePosBtn(m_verticalBtnGoList, m_verticalGoList, true);
		SortNeedRePosBtn(m_horizontalBtnGoList, m_horizontalGoList, true);
		SortNeedRePosBtn(m_topBtnGoList, m_topGoList, true);
		SortNeedRePosBtn(m_top2BtnGoList, m_top2GoList, true);
		SortNeedRePosBtn(m_bottom1BtnGoList, m_bottom1GoList, true);
		SortNeedRePosBtn(m_leftTopBtnGoList, m_leftTopGoList, true);
		SortNeedRePosBtn(m_leftBom1BtnGoList, m_leftBom1GoList, true);
		SortNeedRePosBtn(m_leftBom2BtnGoList, m_leftBom2GoList, true);
		if (m_finishCall != null)
		{
			m_finishCall();
			m_finishCall = null;
		}
	}

	public void ShowNewOpen(bool show)
	{
		m_newSysOpen.SetActive(show);
	}

	/// <summary>
	/// The button stays a child of its old slot and is tweened by the offset between the two slots'
	/// local positions. The destination slot is switched on so that it is visible once
	/// SortNeedRePosBtn reparents the button into it.
	/// </summary>
	private void PlayMoveToNextPos(Transform fromTrans, Transform toTrans, GameObject btnGO)
	{
		btnGO.SetActive(true);
		TweenPosition tweenPosition = TGCommonFunc.AddSingleComponent<TweenPosition>(btnGO);
		if (tweenPosition != null)
		{
			tweenPosition.enabled = true;
			tweenPosition.delay = 1.3f;
			tweenPosition.duration = 1f;
			toTrans.gameObject.SetActive(true);
			tweenPosition.from = btnGO.transform.localPosition;
			tweenPosition.to = toTrans.localPosition - fromTrans.localPosition;
			tweenPosition.PlayForward();
		}
		else
		{
			EldaRaCore.LogError("Debug : 添加TweenPos组件错误");
		}
	}

	/// <summary>
	/// The particle object is instantiated under the first parent it is given and reused
	/// afterwards; later calls only replay it.
	/// </summary>
	private void PlayOpen01Particle(GameObject parent)
	{
		if (m_newSysOpenGo01 == null)
		{
			m_newSysOpenGo01 = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_NewSysOpen01", parent);
			m_newSysOpenParticle01 = m_newSysOpenGo01.GetComponentInChildren<ParticleSystem>();
		}
		if (m_newSysOpenParticle01 != null)
		{
			m_newSysOpenParticle01.Play(true);
		}
	}

	/// <summary>
	/// Created on the first call, then moved onto each new parent at local zero and unit scale, so
	/// a single instance marks the most recently unlocked button.
	/// </summary>
	private void PlayOpen02Particle(GameObject parent)
	{
		if (m_newSysOpenGo02 == null)
		{
			m_newSysOpenGo02 = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_NewSysOpen02", parent);
			m_newSysOpenParticle02 = m_newSysOpenGo02.GetComponentInChildren<ParticleSystem>();
		}
		else
		{
			m_newSysOpenGo02.transform.parent = parent.transform;
			m_newSysOpenGo02.transform.localPosition = Vector3.zero;
			m_newSysOpenGo02.transform.localScale = Vector3.one;
		}
		if (m_newSysOpenParticle02 != null)
		{
			m_newSysOpenParticle02.Play(true);
		}
	}

	public void ShowPKBtn(int remainTime)
	{
		ShowLobbyBtn(LobbyBtnType.BtnPK, true);
		// Calling this again while a countdown is running replaces the earlier countdown.
		m_btnPk.StopAllCoroutines();
		m_btnPk.StartCoroutine(StartPkTimeDown(remainTime));
	}

	/// <summary>
	/// Shows the remaining seconds and counts down once per second. For example, 3 shows 3, 2 and 1
	/// one second apart; the button is then hidden after one more frame.
	/// </summary>
	private IEnumerator StartPkTimeDown(int remainTime)
	{
		WaitForSeconds wait = new WaitForSeconds(1f);
		int i = remainTime;
		while (i > 0)
		{
			m_pkRemainTime.text = i + "秒";
			yield return wait;
			i--;
		}
		yield return 1;
		HidePKBtn();
	}

	public void HidePKBtn()
	{
		m_btnPk.StopAllCoroutines();
		ShowLobbyBtn(LobbyBtnType.BtnPK, false);
	}

	public void Show(bool show)
	{
		if (m_lobbySysGO != null)
		{
			m_lobbySysGO.SetActive(show);
		}
	}

	/// <summary>
	/// Only the top-row lists are emptied here. Destroy takes effect at the end of the frame, so
	/// the root is detached first to remove it from its parent's children immediately.
	/// </summary>
	public void DestroySystem()
	{
		for (int i = 0; i < m_topGoList.Count; i++)
		{
			m_topGoList[i] = null;
		}
		for (int j = 0; j < m_topBtnGoList.Count; j++)
		{
			m_topBtnGoList[j] = null;
		}
		if (m_holidayScreenGo != null)
		{
			UnityEngine.Object.Destroy(m_holidayScreenGo);
			m_holidayScreenGo = null;
		}
		m_topGoList.Clear();
		m_topBtnGoList.Clear();
		if (m_lobbySysGO != null)
		{
			m_lobbySysGO.transform.parent = null;
			UnityEngine.Object.Destroy(m_lobbySysGO);
			m_lobbySysGO = null;
		}
	}

	/// <summary>
	/// Returns how long a caller should wait: the clip length, or 0.1 s when fast, plus 0.5 s. For
	/// example, a 0.8 s clip gives 1.3 and fast gives 0.6. If the clip is missing, the result is
	/// 0.5 and no normalizedTime is set.
	/// </summary>
	public float ShowMenuBtn(bool show, bool fast)
	{
		// The toggle widget's depth drops to 0 while the menu is shown and rises to 10 while it is
		// hidden.
		m_toggleWidget.depth = ((!show) ? 10 : 0);
		float result = 0f;
		for (int i = 0; i < m_toggleBtnsCollider.Count; i++)
		{
			m_toggleBtnsCollider[i].enabled = show;
		}
		AnimationClip animationClip = null;
		string clipName = "FXU_Anim_LobbySystem_Right_Close";
		if (show)
		{
			clipName = "FXU_Anim_LobbySystem_Right_Open";
		}
		animationClip = m_animation.GetClip(clipName);
		if (animationClip != null)
		{
			result = (fast ? 0.1f : animationClip.length);
			m_animation[clipName].normalizedTime = (fast ? 1 : 0);
		}
		m_animation.Play(clipName);
		return result + 0.5f;
	}

	public void SetTaskState(bool isOpen, bool fast)
	{
		m_taskPanel.SetState(isOpen, fast);
	}

	private void OnHeadBtn(GameObject go)
	{
		m_callBack.OnHeadClick();
	}

	/// <summary>
	/// The clicked object's name is passed on as the system name, so renaming a menu button changes
	/// what the callback receives.
	/// </summary>
	private void OnMenuBtnClick(GameObject go)
	{
		m_callBack.ChangeSystem(go.name);
	}

	/// <summary>
	/// Clicks that arrive while the right panel is still animating are ignored.
	/// </summary>
	private void OnOpenMenuClick(GameObject go)
	{
		if (!m_animation.isPlaying)
		{
			m_callBack.OnOpenMenuClick();
		}
	}

	private void OnFirstChargeClick(GameObject go)
	{
		m_callBack.OnFirstCharge();
	}

	private void OnOnlineTimeClick(GameObject go)
	{
		m_callBack.OnOnlineTime();
	}

	private void OnTaskStateClick()
	{
		m_callBack.ChangeTaskPanelState();
	}

	/// <summary>
	/// Maps the clicked box object back to its pooled entry and reports that entry's TaskId. Clicks
	/// on objects that are not in the pool are dropped.
	/// </summary>
	private void OnTaskClick(GameObject go)
	{
		for (int i = 0; i < m_detailBoxList.Count; i++)
		{
			if (m_detailBoxList[i].BoxGO == go)
			{
				m_callBack.OnTaskBoxClick(m_detailBoxList[i].Data.TaskId);
				break;
			}
		}
	}

	private void OnDropItemRankingClick(GameObject go)
	{
		m_callBack.OnDropItemRanking(go);
	}

	private void OnHidePopupBtnBox(GameObject go)
	{
		ShowPopupBtnBox(false);
	}

	/// <summary>
	/// The exit button is hidden first and shown again only in the FAMILY scene when the player has
	/// a nonzero family id. Without a family, the bless button's state is left untouched.
	/// </summary>
	public void ShowExitFamilyBtn()
	{
		m_exitFamilyBtn.SetActive(false);
		if (GameClient.game_client_.family_player_ != null && GameClient.game_client_.family_player_.family_id_ != 0L)
		{
			if (LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
			{
				m_exitFamilyBtn.SetActive(true);
			}
			// Only the bless activity's value decides the bless button, and only while the current scene
			// is the lobby.
			int familyActiveOpen = GameClient.game_client_.GetFamilyActiveOpen(0);
			int blessOpen = GameClient.game_client_.GetFamilyActiveOpen((int)GameClient.FamilyActivityType.BLESS);
			ShowLobbyBtn(LobbyBtnType.FamilyGodBless, blessOpen == 1 && LobbySceneMgr.m_curIdx == LevelIdx.LOBBY);
		}
	}

	/// <summary>
	/// Each call loads and instantiates a new panel under the lobby root. That panel's close button
	/// destroys its own instance.
	/// </summary>
	public void CreatWXcenterPrivilrgrPanel()
	{
		EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("LobbySys/WXCenterPrivilege", AssetType.AT_Ui, bundleCall);
	}

	private void bundleCall(UnityEngine.Object bundle, params object[] _params)
	{
		GameObject panelGo = PubMethod.GetInstanceGobyPrefab(bundle as GameObject, m_lobbySysGO);
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(panelGo, "Btn_CloseWX"), delegate
		{
			UnityEngine.Object.Destroy(panelGo);
			panelGo = null;
		});
	}
}
