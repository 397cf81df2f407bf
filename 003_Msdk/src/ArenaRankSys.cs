/*
 * Drives the ranked arena screen. It loads the arena scene, asks the server for the challenge list
 * and player state through text commands, and builds both the 3D player wall (ArenaRankSceneMgr)
 * and the overlay UI (ArenaRankSysUI) from the cached list. Server replies come back through the
 * handlers that RegisterHandler keys by message name. They replace m_playerList and
 * m_playerCardList, or re-read the local SChallegePlayer state held by GameClient, and then
 * redraw. Button presses arrive through the explicit IArenaRankEventCall methods, which send
 * commands, open dialogs or switch systems with ChangeSys events. Loading ends in
 * FinishLoadingCall once both the scene/UI setup and the challenge data are in, and ExitSys
 * destroys the UI and scene manager that most methods use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SChallegeInfo = GameClient.SChallegeInfo;
using SChallegePlayer = GameClient.SChallegePlayer;
using SChallegeMaxSortReward = GameClient.SChallegeMaxSortReward;
using SChallegeEverydayReward = GameClient.SChallegeEverydayReward;
using SChallegeLog = GameClient.SChallegeLog;
using PlayerReward = GameClient.PlayerReward;
using SCardData = GameClient.SCardData;
using SUserPlayer = GameClient.SUserPlayer;
using EPlayerProfession = GameClient.EPlayerProfession;
using EBillBoardType = GameClient.EBillBoardType;
using ELimitSystemType = GameClient.ELimitSystemType;

/// <summary>
/// 天梯系统.
/// </summary>
public class ArenaRankSys : SubSysBase, IArenaRankEventCall
{
	/// <summary>
	/// Unity scene for this system. EnterSys compares it with the loaded level, so an already
	/// loaded scene is reused instead of being loaded again.
	/// </summary>
	private const string m_sceneName = "Scene_JJCPaihangbang";
	
	/// <summary>
	/// Public and static, so it keeps the target of the latest attack or revenge after this system
	/// hands over to the formation system. OnAttack, OnRevengeBtn and FormationDialogCall set it
	/// just before calling AttackPlayer.
	/// </summary>
	public static SChallegeInfo m_curChallengePlayer;
	
	private ArenaRankSysUI m_sysUI;
	private ArenaRankSceneMgr m_sceneMgr;
	
	/// <summary>
	/// Set by CheckGuide so the arena guide is checked at most once per entry. EnterSys clears it.
	/// </summary>
	private bool m_guideCheck;
	/// <summary>
	/// Parameters of the last EnterSys. InitSceneAndUI reads the previous system and the forward
	/// flag from it to decide whether to request a fresh list.
	/// </summary>
	private ChangeSysPara m_para;
	
	/// <summary>
	/// Database id of the player last acted on. Formation dialog callbacks carry only the button
	/// type, so FormationDialogCall reads the target from here. EnterSys resets it to -1.
	/// </summary>
	private long m_curOprplayerId;
	private long m_localPlayerDBId;
	
	/// <summary>
	/// Real time at which the current talk-bubble cycle began. UpdateSys hides the bubble 3 to 5
	/// seconds after it and starts a new cycle after 5.
	/// </summary>
	private float m_randShowTalkTime = -1;
	/// <summary>
	/// True once FinishLoadingCall has hidden the loading screen. It gates the top UI event and the
	/// extra refresh in HandleChallegeInitCmd.
	/// </summary>
	private bool m_isInit;
	/// <summary>
	/// Works as a two-step latch with m_isInit. The first FinishLoadingCall that cannot finish (no
	/// UI yet, or no data yet) sets it, and the next call completes loading. EnterSys and
	/// InitSceneAndUI also set it directly when challenge data is already cached.
	/// </summary>
	private bool m_finishLoading = false;
	
	/// <summary>
	/// Sorted ascending by sort_index_ in HandleRankedArenaChallengeList, so index 0 is the best
	/// rank. Positions in this list are the slot indices used by the UI boxes, MoveY and ShowTalk.
	/// EnterSys does not clear it, so a re-entry that skips the list request redraws the previous
	/// list.
	/// </summary>
	private List<SChallegeInfo> m_playerList = new List<SChallegeInfo>();
	/// <summary>
	/// Defence cards per player database id, taken as they come from the list reply.
	/// ShowRankFormation requires an entry here before it opens another player's formation.
	/// </summary>
	private Dictionary<long, Dictionary<int, ChallegeCardInfo>> m_playerCardList = new Dictionary<long, Dictionary<int, ChallegeCardInfo>>();
	
	private float m_recordRefreshTime = -1;
	
	/// <summary>
	/// Revenge targets keyed by battle log id. HandleChallegeLogsCmd fills it for logs not yet
	/// revenged. Entries are overwritten per log id and are not removed here.
	/// </summary>
	private Dictionary<long, EnemyChallegeInfo> m_revengeInfoDic = new Dictionary<long, EnemyChallegeInfo>();
	
	public ArenaRankSys()
		: base(ESubSys.Arena)
	{
		
	}
	#region IArenaRankEventCall
	void IArenaRankEventCall.OnReplayBtn(long id)
	{
	}
	
	private int m_rewardId = -1;
	/// <summary>
	/// The id is a battle log id. When it is known, the target built from that log becomes
	/// m_curChallengePlayer; otherwise the previous value stays. Either way the revengeChallege
	/// command goes through AttackPlayer, which still applies the remaining-count and cooldown
	/// checks.
	/// </summary>
	void IArenaRankEventCall.OnRevengeBtn(long id)
	{
		if (m_revengeInfoDic.ContainsKey(id))
		{
			m_curChallengePlayer = m_revengeInfoDic[id].m_scallegeInfo;
		}
		string cmdStr = "revengeChallege " + id;
		AttackPlayer(cmdStr);
	}

	void IArenaRankEventCall.OnRecordInfoBtn(long id)
	{
		// A press on the player's own record opens the local formation dialog directly. Any other
		// id asks the server, and HandleChallegeInfoCmd shows the reply.
		if (id == m_localPlayerDBId)
		{
			ShowRankFormation(m_localPlayerDBId);
		}
		else
		{
            EldaRaCore.HandleGMCmd("getChallegeLogPlayer " + id);
		}
	}
	
	/// <summary>
	/// Only Achieved sends a claim; Received does nothing. The reply comes back as
	/// HandleArenaRewardsCmd, which redraws the rank reward list when its type is 2.
	/// </summary>
	void IArenaRankEventCall.ReceiveReward(int guid, ArenaRewardReceiveState state)
	{
		if (state == ArenaRewardReceiveState.Achieved)
		{
			m_rewardId = guid;
			EldaRaCore.HandleGMCmd("challege_get_achieved_award " + guid);
		}
		else if (state == ArenaRewardReceiveState.NotAchieved)
		{
			PublicDialogSys. GetInstance().ShowFlashDialog("排名不足，多多努力");
		}
	}
	
	/// <summary>
	/// 返回主UI.
	/// </summary>
	void IArenaRankEventCall.BackToMain()
	{
		// Undoes OnShowRankReward and OnShowDailyReward: both reward panels close and the 3D scene
		// and main box come back.
		m_sysUI.ShowDailyReward(false);
		m_sysUI.ShowRankReward(false);
		
		m_sceneMgr.ShowScene(true);
		m_sysUI.ShowUIBox(true);
	}
	
	void IArenaRankEventCall.ReceiveAllDailyReward()
	{
		// The claim-all form sends "1" and "0", while a single claim in ReceiveDailyReward sends
		// "0" and the reward guid. It is sent only when CheckHaveDailyReward finds an achieved,
		// unclaimed daily reward, so an empty claim never reaches the server.
		if (CheckHaveDailyReward())
		{
			EldaRaCore.HandleGMCmd(string.Format("challegeEverydayReward {0} {1}", "1", "0"));
		}
		else
		{
			PublicDialogSys.GetInstance().ShowFlashDialog("当前没有可领取的奖励");
		}
	}
	
	void IArenaRankEventCall.ReceiveDailyReward(int guid, ArenaRewardReceiveState state)
	{
		if (state == ArenaRewardReceiveState.Achieved)
		{
			EldaRaCore.HandleGMCmd(string.Format("challegeEverydayReward {0} {1}", "0", guid));
		}
		else if (state == ArenaRewardReceiveState.NotAchieved)
		{
			PublicDialogSys. GetInstance().ShowFlashDialog("声望不足，多多努力");
		}
	}
	
	/// <summary>
	/// 防守布阵.
	/// </summary>
	void IArenaRankEventCall.OnShowDefensiveFormation(long playerDBId)
	{
		// Opens the formation dialog and then advances the running guide step, as
		// OnShowDailyReward does.
		ShowRankFormation(playerDBId);
		GuideSys.GetInstance().ExcuteNextGuide();
	}

	/// <summary>
	/// 战报.
	/// </summary>
	void IArenaRankEventCall.OnShowBattleRecord()
	{
        EldaRaCore.HandleGMCmd("getChallegeLogs");
	}
	
	/// <summary>
	/// 排名奖励.
	/// </summary>
	void IArenaRankEventCall.OnShowRankReward()
	{
		m_sysUI.ShowRankReward(true);
		// Passes repos as true when the panel opens, while the refresh after a claim reply passes
		// false.
		RefreshRankRewardData(true);
		
		m_sceneMgr.ShowScene(false);
		m_sysUI.ShowUIBox(false);
	}
	
	/// <summary>
	/// 每日奖励.
	/// </summary>
	void IArenaRankEventCall.OnShowDailyReward()
	{
		m_sysUI.ShowDailyReward(true);
		m_sceneMgr.ShowScene(false);
		m_sysUI.ShowUIBox(false);
		
		RefreshDailyReward(true);	
		GuideSys.GetInstance().ExcuteNextGuide();
	}

	/// <summary>
	/// 刷新排行榜.
	/// </summary>
	void IArenaRankEventCall.OnRefreshRankList()
	{
		// Only sends the request. The wall is redrawn when HandleRankedArenaChallengeList receives
		// the reply.
		RequestArenaPlayerList(false);
	}
	
	/// <summary>
	/// 返回.
	/// </summary>
	void IArenaRankEventCall.OnBackBtn()
	{
		PubMethod.NormalBackToLastSysCall();
	}
	
	/// <summary>
	/// 攻击.
	/// </summary>
	/// <param name="id">Player database id.</param>
	void IArenaRankEventCall.OnAttack(long id)
	{
		m_curOprplayerId = id;
		// Only players in the cached list can be attacked. An unknown id leaves
		// m_curChallengePlayer null and sends nothing. The command carries the target's current
		// sort_index_ along with its id.
		m_curChallengePlayer = GetChallegeInfo(m_curOprplayerId);
		if (m_curChallengePlayer != null)
		{
			string cmdStr = "requestChallege " + id + " " + m_curChallengePlayer.sort_index_;
			AttackPlayer(cmdStr);
		}
	}
	
	/// <summary>
	/// 膜拜请求点击.
	/// </summary>
	/// <param name="id">Player database id.</param>
	void IArenaRankEventCall.OnWarship(long id)
	{
		m_curOprplayerId = id;
		SendWorship(id);
	}
	
	/// <summary>
	/// 切换到排行榜.
	/// </summary>
	void IArenaRankEventCall.OnToRankList()
	{
		// Opens the ranking list system on the wealth-level board through a ChangeSys event.
		RankingListSysPara rankingListSysPara = new RankingListSysPara(EBillBoardType.EBT_WealthLevel);
		GameEvent evt=new GameEvent
		{
			EvtType=EventMainType.ChangeSys,
			Para=rankingListSysPara
		};
		
		EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
	}
	
	/// <summary>
	/// 一键膜拜.
	/// </summary>
	void IArenaRankEventCall.OnOneKeyWarship()
	{
		// Id 0 is the one-key form. SendWorship skips its already-worshipped check for it.
		SendWorship(0);
	}

	/// <summary>
	/// 重置攻击时间.
	/// </summary>
	void IArenaRankEventCall.OnResetAttack()
	{
		ResetAttackTime();
	}
	
	/// <summary>
	/// 购买挑战次数
	/// </summary>
	void IArenaRankEventCall.OnBuyAttackCount()
	{
		BuyAttackCount();
	}
	
	void IArenaRankEventCall.OnSliderValueChange(float value)
	{
		m_sceneMgr.SliderMove(value);
	}
	#endregion
	
	/// <summary>
	/// Check the show red tips.
	/// </summary>
	public static bool CheckShowRedTips()
	{
		// Static check for a red dot outside this screen. It is true only when the arena system is
		// open (CheckOpen returns null), challenges remain and the cooldown has run out. Example:
		// next_challegable_time_ 1000 and now 1040 give -40, clamped to 0, so true. Values 1100
		// and 1040 give 60, which clamps only down to the ChallegeCoolDown value, so the result is
		// false unless that value is 0.
		bool haveCanChallegePlayer = false;
		bool isOpen = (NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.EST_RankedArena) == null);
		
		SChallegePlayer challegeInfo = GameClient.getChallegeInfo();
		if (challegeInfo != null && challegeInfo.challege_remain_times_ > 0 && isOpen)
		{
			double curTime = GameClient.getDateSec();
			
			double coolDownTime = challegeInfo.next_challegable_time_;
			int passTime = (int)(coolDownTime - curTime);
			int maxCoolTime = (int)EldaRaCore.GetIntance().getGlobalVar("ChallegeCoolDown");
			passTime = Mathf.Clamp(passTime, 0, maxCoolTime);
			if (passTime == 0)
			{
				haveCanChallegePlayer = true;
			}
		}
		
		return haveCanChallegePlayer;
	}
	
	/// <summary>
	/// Gets the arena battle value.
	/// </summary>
	public static int GetArenaBattleValue()
	{
		int battleValue = 0;
		// Sums getUnitZhanLi over formation 101, the one FormationDialogCall opens for arena
		// defence. Returns 0 when that formation is missing.
		Dictionary<int, GameCard> armyCardList = GameClient.game_client_.getArmyFormation(101);
		if (armyCardList != null)
		{
			foreach (var cardKey in armyCardList)
			{
				battleValue += GameClient.game_client_.getUnitZhanLi(cardKey.Value.card_data_.card_sid_);
			}
		}
		return battleValue;
	}

	/// <summary>
	/// 注册消息监听.
	/// </summary>
	protected override void RegisterHandler()
	{
		base.RegisterHandler();
		// The dictionary is created anew after the base call, so the table holds exactly the nine
		// server message names below. handleShowChallegeUI is routed to HandleTinyMessageStatus,
		// which opens the share dialog.
		m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>();
		
		m_msgHandlerDic.Add("handleRankedArenaChallengeList", new ServerMsgHandlerDelegate(HandleRankedArenaChallengeList));
		m_msgHandlerDic.Add("HandleChallegeLogsCmd", new ServerMsgHandlerDelegate(HandleChallegeLogsCmd));
		m_msgHandlerDic.Add("clearChallegeCoolDownCmd", new ServerMsgHandlerDelegate(ClearChallegeCoolDownCmd));
		m_msgHandlerDic.Add("resetChallegeCountCmd", new ServerMsgHandlerDelegate(ResetChallegeCountCmd));
		m_msgHandlerDic.Add("handleShowChallegeUI", new ServerMsgHandlerDelegate(HandleTinyMessageStatus));
		m_msgHandlerDic.Add("handleWorshipReward", new ServerMsgHandlerDelegate(HandleWorshipReward));
		m_msgHandlerDic.Add("handleChallegeInitCmd", new ServerMsgHandlerDelegate(HandleChallegeInitCmd));
		m_msgHandlerDic.Add("HandleRewardsCmd", new ServerMsgHandlerDelegate(HandleArenaRewardsCmd));
		m_msgHandlerDic.Add("HandleChallegeInfoCmd", new ServerMsgHandlerDelegate(HandleChallegeInfoCmd));
	}
	
	/// <summary>
	/// 进入系统.
	/// </summary>
	public override void EnterSys(double time, ChangeSysPara changeSysPara)
	{
		base.EnterSys(time, changeSysPara);
		// The order matters. The new scene manager must exist before InitSceneAndUI, which can run
		// synchronously below. m_isInit must be false so FinishLoadingCall can complete loading
		// again.
		m_isInit = false;
		m_sceneMgr = new ArenaRankSceneMgr();
		EldaRaCore.EnterScene("challege_scene");
		m_para = changeSysPara;
		m_curOprplayerId = -1;
		m_localPlayerDBId = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
		
		// The loading screen stays up until FinishLoadingCall hides it.
		LoadingUIMgr.GetInstance().ShowLoading(true, true);
		LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
		m_guideCheck = false;
		// Its reply arrives as HandleChallegeInitCmd, one of the two events FinishLoadingCall
		// waits for.
		EldaRaCore.HandleGMCmd("challegeInit");
		
		SChallegePlayer player = GameClient.getChallegeInfo();
		// If challenge data is already cached, loading does not wait for the init reply.
		m_finishLoading = (player != null);
		
		// When the scene is already loaded, InitSceneAndUI gets an empty name, so the scene
		// manager is set up without scene movement. After an async load it gets the loader's
		// string, and a non-empty one turns that movement on.
		if (Application.loadedLevelName == m_sceneName)
		{
			InitSceneAndUI(string.Empty);
		}
		else
		{
			EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(m_sceneName, InitSceneAndUI);
		}
	}
	
	/// <summary>
	/// Inits the scene and UI.
	/// </summary>
	private void InitSceneAndUI(string sceneName)
	{
		GameObject sceneGo = GameObject.Find("CameraParent");
		if (sceneGo != null)
		{
			bool sceneMove = !string.IsNullOrEmpty(sceneName);
			m_sceneMgr.SetSceneGO(sceneGo, MoveY, sceneMove);
		}
		else
		{
			// The screen cannot work without the camera root, so the system returns to the
			// previous one before any UI is built.
			EldaRaCore.LogError("没有找到竞技场场景");
			PubMethod.NormalBackToLastSysCall();
			return;
		}
		
		// The UI prefab is created under the UI camera, and this object is passed in as the
		// receiver of its IArenaRankEventCall events.
		GameObject go = PubMethod.GetInstanceGObyPath("ArenaRankSys/ArenaRankSystem", EldaRaCore.GetIntance().GetUICameraGO());
		m_sysUI = new ArenaRankSysUI(go, this);
		
		// A fresh list is requested except when coming back (not forward) from the shop or coming
		// from the formation system; then Refresh draws the cached m_playerList. Example: lastSys
		// Shop with m_bForward false skips the request, while lastSys Shop with m_bForward true
		// requests it.
		if (m_para.m_lastSys != ESubSys.Shop || m_para.m_bForward)
		{
			if (m_para.m_lastSys != ESubSys.FORMATION)
			{
				RequestArenaPlayerList();
			}
		}
		
		Refresh();
		SetMainUIData();
		// Starts the talk-bubble timer used by UpdateSys.
		m_randShowTalkTime = Time.realtimeSinceStartup;
		
		// Challenge data may have arrived while the scene was loading, so it is checked again
		// before FinishLoadingCall.
		if (!m_finishLoading)
		{
			SChallegePlayer checkPlayer = GameClient.getChallegeInfo();
			m_finishLoading = (checkPlayer != null);
		}
		FinishLoadingCall();
	}
	
	/// <summary>
	/// Never returns null. Without cached data it returns a new SChallegePlayer, so the callers'
	/// null checks do not fire and they read whatever values a new instance holds.
	/// </summary>
	private SChallegePlayer GetChallegePlayer()
	{
		SChallegePlayer player = GameClient.getChallegeInfo();
		if (player == null) player = new SChallegePlayer();
		return player;
	}
	
	/// <summary>
	/// 加载界面关闭回调.
	/// </summary>
	private void FinishLoadingCall()
	{
		// Called from InitSceneAndUI and HandleChallegeInitCmd, in either order. The first call
		// that finds no UI or no data only sets m_finishLoading. The next one hides the loading
		// screen, runs the guide and red dots, and sets m_isInit. Example: the init reply arrives
		// first while m_sysUI is still null, so only the flag is set. InitSceneAndUI then finds
		// both the flag and the UI and finishes.
		if (!m_isInit)
		{
			if (m_finishLoading && m_sysUI != null)
			{
				LoadingUIMgr.GetInstance().ShowLoading(false, true);
				if (m_playerList.Count > 0)
				{
					CheckGuide();
				}
				
				ShowRankRed();
				m_sysUI.ShowDailyRedTips(CheckHaveDailyReward());
				m_isInit = true;
			}
			else
			{
				m_finishLoading = true;
			}
			
			// For ranks 1 to 10 the slider starts near the top: rank 1 gives 1 - 0/13 = 1, and
			// rank 10 gives 1 - 9/13 ≈ 0.31. Other ranks, including 0, leave the slider untouched.
			SChallegePlayer info = GetChallegePlayer();
			if (info != null && info.rank_ <= 10 && info.rank_ > 0 && m_sysUI != null)
			{
				m_sysUI.SetSliderValue(1- (info.rank_ - 1) /13.0f);
			}
		}
		
		// The top UI is shown on every call once loading has completed, including later
		// HandleChallegeInitCmd replies.
		if (m_isInit)
		{
			CommonEventData.SendShowTopUIEvent(true);
		}
		
		// Player boxes are redrawn whenever the UI exists, even before loading completes.
		if (m_sysUI != null)
		{
			RefreshWarshipInfo();
		}
	}
	
	private void RefreshWarshipInfo()
	{
		RefreshPlayerUI();
	}
	
	/// <summary>
	/// Shows the rank red.
	/// </summary>
	private void ShowRankRed()
	{
		// Lower rank numbers are better, so a reward counts once history_best_rank_ is at or below
		// its rank_. A best rank of 15 qualifies for a rank-20 reward but not for a rank-10 one.
		// The dot shows if any qualifying reward's guid is not yet in rank_rewards_.
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return;
		
		bool show = false;
		List<SChallegeMaxSortReward> allReward = new List<SChallegeMaxSortReward>();
		GameClient.game_client_.getChallegeMaxSortRewardAll(out allReward);
		
		List<int> alreadyRewardList;
		if (player.rank_rewards_ != null) alreadyRewardList = new List<int>(player.rank_rewards_);
		else alreadyRewardList = new List<int>();
		for (int index = 0; index < allReward.Count; index++)
		{
			if (player.history_best_rank_ <= allReward[index].rank_
			    && !alreadyRewardList.Contains(allReward[index].guid_))
			{
				show = true;
				break;
			}
		}
		
		if (m_sysUI != null)
		{
			m_sysUI.ShowRankRedTips(show);
		}
	}

	/// <summary>
	/// Checks the guide.
	/// </summary>
	private void CheckGuide()
	{
		// Guards GuideSys.CheckGuide so it runs once per entry, even though FinishLoadingCall and
		// every list reply call this.
		if (!m_guideCheck)
		{
			m_guideCheck = true;
			GuideSys.GetInstance().CheckGuide(ESubSys.Arena, null, false);
		}
	}
	
	/// <summary>
	/// 退出系统.
	/// </summary>
	public override void ExitSys()
	{
		base.ExitSys();
		
		// Both objects are nulled after Destroy. EnterSys creates new ones on the next entry.
		if (m_sysUI != null)
		{
			m_sysUI.Destroy();
			m_sysUI = null;
		}
		
		if (m_sceneMgr != null)
		{
			m_sceneMgr.Destroy();
			 m_sceneMgr = null;
		}
	}
	
	/// <summary>
	/// 系统Update.
	/// </summary>
	/// <param name="time"></param>
	public override void UpdateSys(double time)
	{
		base.UpdateSys(time);

		if (m_sceneMgr != null)
			m_sceneMgr.Update(time);
		
		// Talk bubbles cycle every 5 seconds. The bubble is hidden between 3 and 5 seconds, and
		// after 5 a new speaker is picked near the part of the wall the slider shows. Nothing
		// changes in the first 3 seconds.
		if (m_playerList.Count > 0 && m_sysUI != null)
		{
			float passTime = Time.realtimeSinceStartup - m_randShowTalkTime;
			if (passTime > 3 && passTime < 5)
			{
				m_sysUI.ShowTalk(false, -1);
			}
			else if (Time.realtimeSinceStartup - m_randShowTalkTime > 5)
			{
				m_randShowTalkTime = Time.realtimeSinceStartup;
				
				float sliderValue = m_sysUI.SliderValue;
				// The pick window follows the slider, where 1 is the top of the wall. Example: 20
				// players at slider 0.5 give randMax (int)(0.5 * 20) + 2 = 12 and randMin 9.
				// Random.Range with int bounds excludes the upper bound, so it yields indices 9 to
				// 12, and 12, being equal to randMax, goes to the local player.
				int randMax = (int)((1 - sliderValue) * m_playerList.Count) + 2;
				// Near the top the window is pinned to the first three players, and below 0.13 it
				// reaches to the end of the list.
				if (sliderValue > 0.96f)
				{
					randMax = Math.Min(3, m_playerList.Count);
				}
				if (sliderValue <0.13f)
				{
					randMax = m_playerList.Count;
				}
				randMax = Math.Min(randMax, m_playerList.Count);
				
				int randMin = Math.Max(randMax - 3, 0);
				int randIndex = UnityEngine.Random.Range(randMin, randMax + 1);
				// If the chosen player has no declaration text, or the index equals randMax, the
				// local player's bubble (index -1) shows, but only when the local sign is set.
				if (randIndex < randMax && !string.IsNullOrEmpty(m_playerList[randIndex].declaration_text))
				{
					m_sysUI.ShowTalk(true, randIndex);
				}
				else
				{
					SChallegePlayer player = GetChallegePlayer();
					if (player!= null && !string.IsNullOrEmpty(player.sign_))
					{
						m_sysUI.ShowTalk(true, -1);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 请求竞技场玩家列表.
	/// </summary>
	/// <param name="refreshList">If set to <c>true</c> refresh list.</param>
	private void RequestArenaPlayerList(bool refreshList = false)
	{
        // refreshList redraws at once from the cached list. The reply redraws again through
        // HandleRankedArenaChallengeList.
        EldaRaCore.HandleGMCmd("getChalleges");
        if (refreshList) Refresh();
	}
	
	/// <summary>
	/// Refresh.
	/// </summary>
	private void Refresh()
	{
		// Models for every cached player go to the 3D wall, then the local model, then the overlay
		// boxes. This needs both m_sceneMgr and m_sysUI.
		m_sceneMgr.SetAllPlayer(GetPlayerDataList(m_playerList));
		
		// 设置本地玩家.
		m_sceneMgr.SetLocalPlayer(GetLocalPlayer());
		RefreshPlayerUI();
	}
	
	/// <summary>
	/// 刷新排行墙角色UI.
	/// </summary>
	private void RefreshPlayerUI()
	{
		m_sysUI.SetLocalPlayerUIData(GetLocalPlayerData());
		m_sysUI.SetPlayerUIList(GetPlayerUIDataList(m_playerList));
	}
	
	private List<PlayerModelInfoData> GetPlayerDataList(List<SChallegeInfo> playerList)
	{
		List<PlayerModelInfoData> list = new List<PlayerModelInfoData>();
		for (int index = 0; index < playerList.Count; index++)
		{
			list.Add(GetModelData(playerList[index]));
		}
		return list;
	}
	
	/// <summary>
	/// Builds a wall model from a list entry. The profession picks the resource and its
	/// "_Panel_Idle" animation, and fashion_id_ fills both the fashion id and the guid.
	/// </summary>
	private PlayerModelInfoData GetModelData(SChallegeInfo info)
	{
		PlayerModelInfoData data = new PlayerModelInfoData();
		data.PlayerRes = PubMethod.GetPlayerResByProfession((EPlayerProfession)info.player_pro_);
		data.AnimationPathList.Add(data.PlayerRes + "_Panel_Idle");
		data.PlayerDBId = info.db_player_id_;

		PlayerFashion fashion = new PlayerFashion();
		fashion.id_ = info.fashion_id_;
		fashion.guid_ = info.fashion_id_;
		fashion.hair_plant_id_ = (short)info.hair_id_;
		fashion.custom_hair_color_ = info.hair_color_;
		fashion.body_plant_id_ = (short)info.body_id_;
		fashion.custom_body_color_ = info.body_color_;
		data.PlayerFashionData = fashion;

		data.ProfId = info.player_pro_;
		data.WingId = (byte)(info.wing_id_);
		data.artifactLv = info.weapon_level_;
		data.UseDefautController = false;

		return data;
	}
	
	public PlayerModelInfoData GetLocalPlayer()
	{
		PlayerModelInfoData data = new PlayerModelInfoData();
		byte localPro = 0;
		
		// Profession 0 is used while the local player object is not there.
		if (GameClient.game_client_.player_ != null)
		{
			localPro = (byte)GameClient.game_client_.player_.player_pro_id_;
		}
		
		data.PlayerRes = PubMethod.GetPlayerResByProfession((EPlayerProfession)localPro);
		data.AnimationPathList.Add(data.PlayerRes + "_Panel_Idle");
		data.PlayerDBId = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
		data.PlayerFashionData = PubMethod.GetLocalPlayerFashionData();
		data.ProfId = localPro;
		data.WingId = PubMethod.GetLocalPlayerWingId();

		data.UseDefautController = false;
		data.artifactLv  = ArtifactSys.GetMyArtifactLv();
		return data;
	}

	/// <summary>
	/// Boxes stop at the scene's MaxPlayerCount even if the list is longer. For other players,
	/// worship is offered when CheckIsWorShip holds and the target has not been worshipped yet, and
	/// attack is offered when it does not hold. The local player's entry leaves both flags unset
	/// here.
	/// </summary>
	private List<ArenaPlayerBoxData> GetPlayerUIDataList(List<SChallegeInfo> playerList)
	{
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return new List<ArenaPlayerBoxData>();
		List<long> worshipList;
		if (player.vec_worship_ != null) worshipList = new List<long>(player.vec_worship_);
		else worshipList = new List<long>();
		
		List<ArenaPlayerBoxData> list = new List<ArenaPlayerBoxData>();
		for (int index = 0; index < playerList.Count && index < m_sceneMgr.MaxPlayerCount; index++)
		{
			ArenaPlayerBoxData data = new ArenaPlayerBoxData();
			
			data.BattleValue = playerList[index].fability_.ToString();
			data.DefaulPos = m_sceneMgr.GetPlayerUIPos(index);
			data.Index = index;
			data.PlayerDBId = playerList[index].db_player_id_;
			data.PlayerName = playerList[index].playerName_;
			data.Rank = playerList[index].sort_index_;
			data.Scale = 0.7f;
			
			// 是否已被膜拜.
			data.AlreadyWarship = worshipList.Contains(playerList[index].db_player_id_);
			data.TalkContent = playerList[index].declaration_text;
			if (playerList[index].db_player_id_ != m_localPlayerDBId)
			{
				data.ShowWarship = CheckIsWorShip(playerList[index].sort_index_) && !data.AlreadyWarship;
				data.ShowAttack = !CheckIsWorShip(playerList[index].sort_index_);
			}
			list.Add(data);
		}
		return list;
	}
	
	/// <summary>
	/// Index -1 marks the local box, matching the -1 that UpdateSys passes to ShowTalk. The battle
	/// value is computed from formation 101 rather than taken from the list.
	/// </summary>
	private ArenaPlayerBoxData GetLocalPlayerData()
	{
		SChallegePlayer player = GetChallegePlayer();
		
		ArenaPlayerBoxData data = new ArenaPlayerBoxData();
		data.BattleValue = GetArenaBattleValue().ToString();
		data.DefaulPos = m_sceneMgr.GetLocalPlayerUIPos();
		data.Index = -1;
		data.PlayerDBId = m_localPlayerDBId;
		data.PlayerName = GameClient.game_client_.player_.playerName_;
		data.Scale = 1f;
		data.ShowDefend = true;
		
		if (player != null)
		{
			data.Rank = player.rank_;
			data.TalkContent = player.sign_;
		}
		return data;
	}

	/// <summary>
	/// Callback handed to SetSceneGO. When the camera moves, every box follows its model's screen
	/// position, and the slider syncs to the camera only when isSceneMove is set.
	/// </summary>
	private void MoveY(bool isSceneMove)
	{
		for (int index = 0; index < m_playerList.Count; index++)
		{
			m_sysUI.SetPlayerUIPos(index, m_sceneMgr.GetPlayerUIPos(index));
		}
		m_sysUI.SetLocalPlayerUIPos(m_sceneMgr.GetLocalPlayerUIPos());
		if (isSceneMove)
		{
			m_sysUI.SetSliderValue(m_sceneMgr.GetCameraMovePercent());
		}
	}
	
	/// <summary>
	/// 刷新排名道具.
	/// </summary>
	private void RefreshRankRewardData(bool repos)
	{
		// Rewards are sorted by rank_ descending, so the easiest threshold comes first: ranks 5,
		// 100 and 20 become 100, 20, 5.
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return;
		
		List<SChallegeMaxSortReward> list = new List<SChallegeMaxSortReward>();
		GameClient.game_client_.getChallegeMaxSortRewardAll(out list);
		
		list.Sort((c0, c1) => 
		          {
					if (c0.rank_ < c1.rank_) return 1;
					else if (c0.rank_ > c1.rank_) return -1;
					else return 0;
				  });
		
		List<ArenaRankRewardItemData> itemDataList = new List<ArenaRankRewardItemData>();

		List<int> alreadyRewardList;
		if (player.rank_rewards_ != null) alreadyRewardList = new List<int>(player.rank_rewards_);
		else alreadyRewardList = new List<int>();
		
		Dictionary<int, PlayerReward> totalRewards = new Dictionary<int, PlayerReward>();
		for (int index = 0; index < list.Count; index++)
		{
			ArenaRewardReceiveState state = ArenaRewardReceiveState.NotAchieved;
			// A reward is Achieved when its rank_ is at or above the best rank number reached, and
			// Received once its guid is in rank_rewards_. Only received rewards go into the
			// claimed totals shown by SetReceiveReward.
			if (list[index].rank_ >= player.history_best_rank_)
			{
				state = ArenaRewardReceiveState.Achieved;
				if (alreadyRewardList.Contains(list[index].guid_))
				{
					state = ArenaRewardReceiveState.Received;
					var allAwards = list[index].getAllAwards();
					for (int i = 0; i < allAwards.Count; i++)
					{
						var reward = allAwards[i];
						// Awards of the same id and type merge under id * 100 + type, so id 12 of
						// type 3 goes under 1203 and their counts add up.
						var unionId = reward.reward_id_ * 100 + reward.reward_type_;
						if (totalRewards.ContainsKey(unionId))
						{
							totalRewards[unionId].reward_count_ += reward.reward_count_;
						}
						else
						{
							totalRewards.Add(unionId, reward);
						}
					}
				}
			}
			
			itemDataList.Add(GetItemData(list[index], state));
		}
		List<PlayerReward> totalRewardList = new List<PlayerReward>(totalRewards.Values);
		m_sysUI.SetRankRewardData(itemDataList, player.history_best_rank_, repos);
		m_sysUI.SetReceiveReward(PubMethod.GetItemNormalDataList(totalRewardList));
		// The red dot is recomputed because a claim may have changed rank_rewards_.
		ShowRankRed();
	}
	
	/// <summary>
	/// The background material comes from "ArenaSys/" plus the reward's color_atlas_.
	/// </summary>
	private ArenaRankRewardItemData GetItemData(SChallegeMaxSortReward reward, ArenaRewardReceiveState state)
	{
		return new ArenaRankRewardItemData()
		{
			Id = reward.guid_,
			RewardBg = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(string.Format("ArenaSys/{0}", reward.color_atlas_)),
			Title = "排名达到" + reward.rank_,
			State = state,
			ItemList = PubMethod.GetItemNormalDataList(reward.getAllAwards())
		};
	}

	/// <summary>
	/// 服务器传来的排名信息.
	/// </summary>
	/// <param name="serverData">Server data.</param>
	private void HandleRankedArenaChallengeList(FromServerData serverData)
	{
		// Entry 0 of the reply is the player list and entry 1 the card map. Both replace the
		// cached ones.
		m_playerList = (List<SChallegeInfo>)serverData.m_paraList[0];
		m_playerCardList = (Dictionary<long, Dictionary<int, ChallegeCardInfo>>)serverData.m_paraList[1];
		
		// The ascending sort_index_ order puts the best rank at index 0, which the slot indices
		// and the talk window in UpdateSys rely on.
		m_playerList.Sort((SChallegeInfo info0, SChallegeInfo info1) => 
		                   {
			if (info0.sort_index_ > info1.sort_index_) return 1;
			else if (info0.sort_index_ < info1.sort_index_) return -1;
			else return 0;
		});
		
		Refresh();
		SetMainUIData();
		CheckGuide();
	}
	
	/// <summary>
	/// 服务器传来的战报.
	/// </summary>
	/// <param name="serverData">Server data.</param>
	private void HandleChallegeLogsCmd(FromServerData serverData)
	{
		m_recordRefreshTime = Time.realtimeSinceStartup;
	
		List<SChallegeLog> logList = (List<SChallegeLog>)serverData.m_paraList[0];
		List<ArenaRecordData> dataList = new List<ArenaRecordData>();
		for (int index = 0; index < logList.Count; index++)
		{
			ArenaRecordData data = new ArenaRecordData();
			// A win (result 1 or 4) selects the green arrow, rotated 180 degrees; a loss selects
			// red.
			bool arrowWin = logList[index].fight_result_ == 1 || logList[index].fight_result_ == 4;
			data.m_arrow = arrowWin ? "ArrowGreen" : "ArrowRed";
			data.m_arrowPos = arrowWin ? new Vector3(0, 0, -180) : Vector3.zero;
			double curTime = GameClient.getDateSec();
			double sendTime = logList[index].log_time_;
			string tstr = string.Empty;
			if (curTime > sendTime)
			{
				double subsec = curTime - sendTime;
				subsec = Mathf.Clamp((float)subsec, 0, float.MaxValue);
				// Elapsed time becomes a label: whole minutes (at least 1) under an hour,
				// otherwise whole hours plus one. Example: 30 s gives 1 minute and 150 s gives 2.
				// 3700 s gives subMin 61 and subHour 1, so 2 hours. A log time at or after now
				// shows 1 minute.
				int subMin = (int)subsec / 60;
				int subHour = (int)subsec / 3600;
				if (subMin == 0)
				{
					subMin = 1;
				}
				tstr = subMin < 60 ? (subMin.ToString() + "分钟前") : ((subHour + 1).ToString() + "小时前");
			}
			else
			{
				tstr = "1分钟前";
			}
			data.m_challegeTime = tstr;
            bool win = logList[index].fight_result_ == 1 || logList[index].fight_result_ == 4;
            // The text shows |rank_change_|, the places gained on a win or lost on a loss.
            data.m_changeNum = string.Format(win ? "[2dff46]+{0}" : "[ff0000]-{0}", Mathf.Abs(logList[index].rank_change_));
			data.m_icon = PubMethod.GetPlayerTextureIconById(logList[index].head_icon_id_);
			data.m_id = logList[index].log_id_;
			data.m_playerLevel = logList[index].target_level_.ToString();
			data.m_playerName = logList[index].playerName_;
            data.m_result = win ? "judge1" : "judge2";
			data.m_vipInfo = logList[index].target_vip_level_;
			int changeNum = Mathf.Abs(logList[index].rank_change_);
			data.m_showReveng = false;
			data.m_revenged = false;
            string rankChange;
            // A positive rank_change_ shows a down arrow and a negative one an up arrow, each with
            // the size of the change, so -3 shows "↑3". A change of 0 shows the unchanged text.
            if (logList[index].rank_change_ > 0)
            {
                rankChange = "↓" + changeNum;
            }
            else if(logList[index].rank_change_ < 0)
            {
                rankChange = "↑" + changeNum;
            }
            else
            {
                rankChange = "不变";
            }
            data.m_curNumValue = rankChange;
			// The default label stands for result 1 and any unlisted value. Results 2, 3 and 4
			// replace it, and only 3 sets the revenge flags.
			data.m_resultLabel = "挑战胜利";
			if (logList[index].fight_result_ == 2)
			{
				data.m_resultLabel = "挑战失败";
			}
			else if (logList[index].fight_result_ == 3)
			{
				data.m_showReveng = true;
				data.m_resultLabel = "防守失败";
				data.m_revenged = true;
			}
			else if(logList[index].fight_result_ == 4)
			{
				data.m_resultLabel = "防守胜利";
			}
			
			// A revenge_flag_ of 1 switches the button to its used label and the second sprite.
			bool hasRevenge = logList[index].revenge_flag_ == 1;
			data.m_revengeLabel = hasRevenge ? "已挑战" : "挑 战";
			data.m_revengeSprite = hasRevenge ? "button2_0" : "button2";
			data.m_revengeFlag = hasRevenge;
			dataList.Add(data);
			
			// Each log with no revenge yet stores a small SChallegeInfo (icon, name, level,
			// ability) under its log id, so OnRevengeBtn can set m_curChallengePlayer from it.
			if (!hasRevenge)
			{
				EnemyChallegeInfo info = new EnemyChallegeInfo();
				SChallegeInfo challegeInfo = new SChallegeInfo();
				challegeInfo.head_icon_id_ = logList[index].head_icon_id_;
				challegeInfo.playerName_ = logList[index].playerName_;
				challegeInfo.player_level_ = logList[index].target_level_;
				challegeInfo.fability_ = logList[index].fight_ability_;
				info.m_scallegeInfo = challegeInfo;
				m_revengeInfoDic[logList[index].log_id_] = info;
			}
		}
		
		m_sysUI.ShowChallegeRecord(dataList);
	}
	
	/// <summary>
	/// Both the cooldown reply and the count reply only need the main buttons and the count
	/// redrawn.
	/// </summary>
	private void ClearChallegeCoolDownCmd(FromServerData serverData)
	{
		SetMainUIData();
	}
	
	private void ResetChallegeCountCmd(FromServerData serverData)
	{
		 SetMainUIData();
	}
	
	/// <summary>
	/// 设置刷新界面状态.
	/// </summary>
	public void SetMainUIData()
	{
		// Needs the UI and formation 101; without either, nothing is drawn. With no challenges
		// left the buy button shows its cost. With the cooldown over the ready state shows, and
		// otherwise the remaining seconds and the clear cost show. Example: next time 1100 and now
		// 1040 show 60 seconds.
		if (m_sysUI == null) return;
		
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return;
		
		Dictionary<int, GameCard> armyCardList = GameClient.game_client_.getArmyFormation(101);
		if (armyCardList != null)
		{
			double curTime = GameClient.getDateSec();
			
			double coolDownTime = player.next_challegable_time_;
			int count = player.challege_remain_times_;
			
			if (count == 0)
			{
				byte type = 0;
				int cost = GameClient.game_client_.getPlayerBuyCurrencyCost(4, 0, 0, ref type);
				m_sysUI.ShowBuy(cost);
			}
			else if (curTime >= coolDownTime)
			{
				m_sysUI.ShowRefresh(true);
			}
			else
			{
				m_sysUI.ShowAttackRemain((int)(coolDownTime - curTime), (int)GameClient.game_client_.getGlobalVar("ChallegeCoolDownCost"));
			}
			
			SetAttackCount();
		}
	}
	
	private void SetAttackCount()
	{
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return;
		
		int count = player.challege_remain_times_;
		// Shown as remaining over daily count, for example "3/5". At 0 the count is wrapped in a
		// red color tag.
		int all = (int)GameClient.game_client_.getGlobalVar("ChallegeDailyCount");
		string countStr = count + "/" + all;
		if (count == 0)
		{
			countStr = "[ff0000]" + count + "[-]/" + all;
		}
		
		m_sysUI.SetRemainCount(countStr);
	}

	/// <summary>
	/// Handles the reward of arena challege.
	/// </summary>
	private void HandleArenaRewardsCmd(FromServerData serverData)
	{
		// The reward dialog always opens first. Type 1 then redraws the daily rewards, type 2 the
		// rank rewards, and any other type the player boxes.
		int type = (int)serverData.m_paraList[0];
		List<PlayerReward> dataList = (List<PlayerReward>)serverData.m_paraList[1];
		RewardBoxDialogUIMgr.GetInstance().ShowDialog(dataList, false, null, "Plan1", false, false);
		if (type == 1)
		{
			RefreshDailyReward(false);
		}
		else if (type == 2)
		{
			RefreshRankRewardData(false);
		}
		else
		{
			RefreshPlayerUI();
		}
	}
	
	/// <summary>
	/// 刷新每日道具.
	/// </summary>
	private void RefreshDailyReward(bool repos)
	{
		// A daily reward is Achieved when its reputation_ threshold is at or below daily_grade_,
		// and Received once its guid is in dailiy_grade_rewards_. Example: a daily_grade_ of 300
		// achieves a 200 threshold but not a 500 one.
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return;
		
		List<ArenaRankRewardItemData> itemDataList = new List<ArenaRankRewardItemData>();
		List<SChallegeEverydayReward> list = new List<SChallegeEverydayReward>();
		GameClient.game_client_.getChallegeEverydayRewardAll(out list);
		List<int> alreadyRewardList;
		if (player.dailiy_grade_rewards_ != null) alreadyRewardList = new List<int>(player.dailiy_grade_rewards_);
		else alreadyRewardList = new List<int>();
		for (int index = 0; index < list.Count; index++)
		{
			ArenaRankRewardItemData item = new ArenaRankRewardItemData();
			item.Id = list[index].guid_;
			item.ItemList = PubMethod.GetItemNormalDataList(list[index].getAllAwards());

			item.Title = "声望达到" + list[index].reputation_;
			item.State = ArenaRewardReceiveState.NotAchieved;
			if (list[index].reputation_ <= player.daily_grade_)
			{
				item.State = ArenaRewardReceiveState.Achieved;
				if (alreadyRewardList.Contains(list[index].guid_))
				{
					item.State = ArenaRewardReceiveState.Received;
				}
			}
			itemDataList.Add(item);
		}
		
		m_sysUI.SetDailyRewardData(player.daily_grade_, itemDataList, repos);
		m_sysUI.ShowDailyRedTips(CheckHaveDailyReward());
	}
	
	/// <summary>
	/// 是否有每日奖励.
	/// </summary>
	/// <returns><c>true</c>, if have daily reward was checked, <c>false</c> otherwise.</returns>
	private bool CheckHaveDailyReward()
	{
		// Applies the same rule as RefreshDailyReward and stops at the first achieved, unclaimed
		// reward. An empty reward table gives false.
		bool haveReward = false;
		SChallegePlayer player = GetChallegePlayer();
		List<SChallegeEverydayReward> list = new List<SChallegeEverydayReward>();
		GameClient.game_client_.getChallegeEverydayRewardAll(out list);
		List<int> alreadyRewardList;
		if (player != null && player.dailiy_grade_rewards_ != null) alreadyRewardList = new List<int>(player.dailiy_grade_rewards_);
		else alreadyRewardList = new List<int>();
		for (int index = 0; index < list.Count; index++)
		{
			if (player != null && list[index].reputation_ <= player.daily_grade_ && !alreadyRewardList.Contains(list[index].guid_))
			{
				haveReward = true;
				break;
			}
		}
		return haveReward;
	}
	
	/// <summary>
	/// TinyMessage打开.
	/// </summary>
	/// <param name="serverData">Server data.</param>
	private void HandleTinyMessageStatus(FromServerData serverData)
	{
		Share();
	}
	
	/// <summary>
	/// 获取膜拜结果.
	/// </summary>
	/// <param name="serverData">Server data.</param>
	public void HandleWorshipReward(FromServerData serverData)
	{
		// The reply carries type, item guid and count in that order. They become one PlayerReward
		// for the reward dialog.
		int type = (int)serverData.m_paraList[0];
		int guid = (int)serverData.m_paraList[1];
		int count = (int)serverData.m_paraList[2];
		PlayerReward reward = new PlayerReward();
		reward.reward_id_ = guid;
		reward.reward_type_ = (byte)type;
		reward.reward_count_ = count;
		
		RewardBoxDialogUIMgr.GetInstance().ShowDialog(new List<ItemNormalData> { PubMethod.GetItemNormalData(reward, false, "Plan1") }, true, null);
	}
	
	/// <summary>
	/// 竞技场数据初始化.
	/// </summary>
	/// <param name="serverData">Server data.</param>
	public void HandleChallegeInitCmd(FromServerData serverData)
	{
		// FinishLoadingCall runs first so that a first reply can complete loading. Once loaded,
		// the local box and main buttons refresh from the new data. ClearChallegeCoolDownCmd
		// ignores its argument, so null is passed.
		FinishLoadingCall();
		if (m_isInit)
		{
			HandleLocalRankInfoChange();
			ClearChallegeCoolDownCmd(null);
		}
	}

	/// <summary>
	/// 本人数据改变.
	/// </summary>
	public void HandleLocalRankInfoChange()
	{
		m_sysUI.SetLocalPlayerUIData(GetLocalPlayerData());
	}
	
	/// <summary>
	/// 服务器传来的玩家查看信息.
	/// </summary>
	/// <param name="serverData">Server data.</param>
	public void HandleChallegeInfoCmd(FromServerData serverData)
	{
		// Reply to getChallegeLogPlayer: entry 1 is the player and entry 2 the cards. The dialog
		// gets only a confirm button and no callback, so FormationDialogCall does not run for it.
		SChallegeInfo info = (SChallegeInfo)serverData.m_paraList[1];
		List<ChallegeCardInfo> cards = (List<ChallegeCardInfo>)serverData.m_paraList[2];
		
		PlayerFormationDialogData fitem = GetFormationData(info, cards);
		fitem.CenterBtnName = "确定";
		fitem.LeftBtnName = string.Empty;
		fitem.RightBtnName = string.Empty;
		PlayerFormationInfoDialog.GetInstance().Show(fitem, null);
	}
	
	/// <summary>
	/// 攻击.
	/// </summary>
	/// <param name="cmdStr">Cmd string.</param>
	private void AttackPlayer(string cmdStr)
	{
		// There are three outcomes. With challenges left and now strictly past
		// next_challegable_time_, it switches to the formation system with formation 100 and the
		// command string. With none left, it offers BuyAttackCount at the purchase cost. Otherwise
		// it offers ResetAttackTime at the ChallegeCoolDownCost price.
		SChallegePlayer player = GetChallegePlayer();
		double curTime = GameClient.getDateSec();
		if (player == null) return;
		
		double coolDownTime = player.next_challegable_time_;
		if (player.challege_remain_times_ > 0 && curTime > coolDownTime)
		{         
			FormationSysPara formationSysPara = new FormationSysPara(true, FieldEnterType.EntetType_ArenaChallege, cmdStr, 100);
			GameEvent evt=new GameEvent
			{
				EvtType=EventMainType.ChangeSys,
				Para=formationSysPara
			};
			
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
		}
		else if (player.challege_remain_times_ <= 0)
		{
			// 挑战次数用完
			byte type = 3;
			int cost = GameClient.game_client_.getPlayerBuyCurrencyCost(4, 0, 0, ref type);
			m_sysUI.ShowCheckUI(BuyAttackCount, ArenaRankCheckUI.CheckDialogType.BuyChallegeCount, cost.ToString());
		}
		else
		{
			m_sysUI.ShowCheckUI(ResetAttackTime, ArenaRankCheckUI.CheckDialogType.RefreshChallegeCount, 
			                    ((int)GameClient.game_client_.getGlobalVar("ChallegeCoolDownCost")).ToString());
		}
	}

	/// <summary>
	/// 购买挑战次数.
	/// </summary>
	private void BuyAttackCount()
	{
		// Checks the purchase limit first, then money against the cost, and only then sends
		// addChallegeCount. The confirm dialog is hidden in every case.
		int maxCount = GameClient.game_client_.getAllBuyCurrencyTime(8);
		int userBuyCount = GameClient.game_client_.getPlayerBuyCurrencyTime(4);
		if (userBuyCount >= maxCount)
		{
			ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty, "取 消", "前 往");
		}
		else
		{
			byte type = 3;
			int cost = GameClient.game_client_.getPlayerBuyCurrencyCost(4, 0, 0, ref type);
			if (GameClient.game_client_.player_.money_ < cost)
			{
				ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
			}
			else
			{
				EldaRaCore.HandleGMCmd("addChallegeCount");
			}
		}
		m_sysUI.HideCheckUI();
	}
	
	private void ResetAttackTime()
	{
		// The clear command is sent only when money covers ChallegeCoolDownCost. Otherwise the
		// resource-lack window opens. The confirm dialog is hidden either way.
		if (GameClient.game_client_.player_.money_ >= (int)GameClient.game_client_.getGlobalVar("ChallegeCoolDownCost"))
		{
			EldaRaCore.HandleGMCmd("clearChallegeCooldown");
		}
		else
		{
			ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
		}
		m_sysUI.HideCheckUI();
	}
	
	/// <summary>
	/// Linear search of the cached list. It returns null for ids not in it, and callers use that to
	/// skip their action.
	/// </summary>
	private SChallegeInfo GetChallegeInfo(long playerId)
	{
		SChallegeInfo targetInfo = null;
		for (int index = 0; index < m_playerList.Count; index++)
		{
			if (m_playerList[index].db_player_id_ == playerId)
			{
				targetInfo = m_playerList[index];
				break;
			}
		}
		return targetInfo;
	}
	
	private void OnSettingTalk(string talk)
	{
		// Text longer than 15 characters is refused; exactly 15 is sent.
		if (talk.Length > 15)
		{
			PublicDialogSys.GetInstance().ShowFlashDialog("输入内容过长");
		}
		else
		{
			EldaRaCore.HandleGMCmd("challegeSignature " + talk);
		}
	}
	
	/// <summary>
	/// FormationDialog事件回调.
	/// </summary>
	/// <param name="type">Type.</param>
	private void FormationDialogCall(PlayerFormationEventType type)
	{
		// Left on the player's own formation opens the declaration input; on others it sends a
		// friend request unless they are already friends. Right on the own formation opens the
		// formation system on 101 for defence. Center, or Right on others, worships when eligible
		// and attacks otherwise. The guide advances after any button.
		if (type == PlayerFormationEventType.ShareBtn)
		{
			Share();
		}
		else if (type == PlayerFormationEventType.LeftBtn)
		{
			if (m_curOprplayerId == m_localPlayerDBId)
			{
				InputWordDialog.GetInstance().Show(OnSettingTalk, "个性宣言", "个性宣言最多可输入15字", string.Empty);
			}
			else
			{
				SChallegeInfo info = GetChallegeInfo(m_curOprplayerId);
				if (info != null)
				{
					if (PubMethod.IsFriend(info.playerName_))
					{
						PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("{0}已经是您的好友！", info.playerName_));
					}
					else
					{
                        EldaRaCore.HandleGMCmd("applyAddFriend " + info.playerName_);
						PublicDialogSys.GetInstance().ShowFlashDialog("好友申请已发出");
					}
				}
			}
		}
		else if (type == PlayerFormationEventType.RightBtn && m_curOprplayerId == m_localPlayerDBId)
		{
			// 自己点击调整阵容.
			FormationSysPara formationSysPara = new FormationSysPara(true, FieldEnterType.EntetType_ArenaDefence, string.Empty, 101);
			GameEvent evt=new GameEvent
			{
				EvtType=EventMainType.ChangeSys,
				Para=formationSysPara
			};
			
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
		}
		else if (type == PlayerFormationEventType.Center || type == PlayerFormationEventType.RightBtn)
		{
			for (int i = 0; i < m_playerList.Count; i++)
			{
				if (m_playerList[i].db_player_id_ == m_curOprplayerId)
				{
					// 膜拜
					if (CheckIsWorShip(m_playerList[i].sort_index_))
					{
						SendWorship(m_curOprplayerId);
					}
					else if (m_curOprplayerId != m_localPlayerDBId)
					{
						m_curChallengePlayer = GetChallegeInfo(m_curOprplayerId);
						if (m_curChallengePlayer != null)
						{
							string cmdStr = "requestChallege " + m_curOprplayerId + " " + m_curChallengePlayer.sort_index_;
							AttackPlayer(cmdStr);
						}
					}
					break;
				}
			}
		}
		
		GuideSys.GetInstance().ExcuteNextGuide();
	}
	
	/// <summary>
	/// Worship replaces attack when the target is in the top 10 and the local player ranks below
	/// 20th. Example: local rank 25 against target rank 3 gives worship, and local rank 15 gives
	/// attack. A local rank of 0 also gives attack.
	/// </summary>
	private bool CheckIsWorShip(int targetRank)
	{
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return false;
		
		return targetRank <= 10 && player.rank_ > 20;
	}

	/// <summary>
	/// Shows the rank formation.
	/// </summary>
	/// <param name="playerId">Player id.</param>
	private void ShowRankFormation(long playerId)
	{
		// Other players need both a list entry and cached cards. m_curOprplayerId is set before
		// the dialog opens so that FormationDialogCall knows the target.
		if (m_localPlayerDBId != playerId)
		{
			SChallegeInfo info = GetChallegeInfo(playerId);
			if (m_playerCardList.ContainsKey(playerId) && info != null)
			{
				m_curOprplayerId = playerId;
				PlayerFormationDialogData fitem = GetFormationData(info, new List<ChallegeCardInfo>(m_playerCardList[playerId].Values));
				fitem.p_Id = playerId;
				
				PlayerFormationInfoDialog.GetInstance().Show(fitem, FormationDialogCall);
			}
			else
			{
				EldaRaCore.LogError("找不到玩家 dbId " + playerId);
			}
		}
		else
		{
			m_curOprplayerId = m_localPlayerDBId;
			PlayerFormationInfoDialog.GetInstance().Show(GetLocalFormationData(), FormationDialogCall);
		}
	}
	
	private PlayerFormationDialogData GetFormationData(SChallegeInfo info, List<ChallegeCardInfo> cardList)
	{
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return new PlayerFormationDialogData();
		List<long> worshipList;
		if (player.vec_worship_ != null) worshipList = new List<long>(player.vec_worship_);
		else worshipList = new List<long>();
		
		PlayerFormationDialogData data = new PlayerFormationDialogData();
		data.HeadData.BattleValue = info.fability_.ToString();
        data.HeadData.FamilyName = "暂无军团";
		if (!string.IsNullOrEmpty(info.familyName_))
		{
			data.HeadData.FamilyName = info.familyName_;
		}
		data.HeadData.HeadIcon = PubMethod.GetPlayerIconMaterialById(info.head_icon_id_, false);
		data.HeadData.Level = info.player_level_.ToString();
		data.HeadData.PlayerName = info.playerName_;
		data.HeadData.VipLevel = info.player_vip_level_;
        // A sort_index_ of 0 or less shows an empty rank.
        data.RankValue = info.sort_index_ > 0 ? info.sort_index_.ToString() : string.Empty; 
		data.TalkContent = "暂无宣言";
		data.p_Id = info.db_player_id_;
		if (!string.IsNullOrEmpty(info.declaration_text))
		{
			data.TalkContent = info.declaration_text;
		}
		data.WarShipCount = info.worship_number.ToString();
		for (int index = 0; index < cardList.Count; index++)
		{
			// Cards without card data are logged and left out of the dialog.
			SCardData cardData = null;
			NormalCardHeadWithPropertyData item = new NormalCardHeadWithPropertyData();
			cardData = GameClient.game_client_.getCardData(cardList[index].card_sid_);
			
			if (cardData != null)
			{
				item.NormalData = PubMethod.GetNormalCardHeadData(cardData, cardList[index].star_,
				                                                  (byte)cardList[index].rank_, cardList[index].level_, false);
				item.BattleValue = cardList[index].fight_ability_.ToString();
				item.Speed = cardList[index].speed_.ToString();
				data.CardList.Add(item);
			}
			else
			{
				EldaRaCore.LogError("找不到武将信息: " + cardList[index].card_sid_);
			}
		}

		// On the player's own formation, the buttons are edit declaration and adjust formation.
		// For a non-friend, add friend goes on the left and the action text on the right; for a
		// friend, the action text is alone in the center. The action text is challenge, or worship
		// / already worshipped when CheckIsWorShip holds.
		bool canAddFriend = !PubMethod.IsFriend(info.playerName_);
        string centerText = "挑战";
		if (CheckIsWorShip(info.sort_index_))
		{
            centerText = worshipList.Contains(info.db_player_id_) ? "已膜拜" : "膜拜";
		}
		
		if (m_localPlayerDBId == info.db_player_id_)
		{
			data.CenterBtnName = string.Empty;
            data.LeftBtnName = "修改宣言";
            data.RightBtnName = "调整阵容";
		}
		else
		{
			data.CenterBtnName = string.Empty;
			data.LeftBtnName = string.Empty;
			data.RightBtnName = string.Empty;
			if (canAddFriend)
			{
                data.LeftBtnName = "添加好友";
				data.RightBtnName = centerText;
			}
			else
			{
				data.CenterBtnName = centerText;
			}
		}
		return data;
	}
	
	private PlayerFormationDialogData GetLocalFormationData()
	{
		SChallegePlayer player = GetChallegePlayer();
		PlayerFormationDialogData data = new PlayerFormationDialogData();
		if (player == null) return data;
		
		SUserPlayer localPlayer = GameClient.game_client_.player_;
		data.HeadData.BattleValue = GetArenaBattleValue().ToString();
		data.HeadData.FamilyName = "暂无军团";
		if (GameClient.game_client_.family_data_ != null)
		{
			data.HeadData.FamilyName = GameClient.game_client_.family_data_.family_name_;
		}
		data.HeadData.HeadIcon = PubMethod.GetPlayerIconMaterialById(localPlayer.headIcon_id_, false);
		data.HeadData.Level = localPlayer.player_level_.ToString();
		data.HeadData.PlayerName = localPlayer.playerName_;
		data.HeadData.VipLevel = localPlayer.player_vip_level_;
		data.RankValue = player.rank_.ToString();
        data.TalkContent = "暂无宣言";
		if (!string.IsNullOrEmpty(player.sign_))
		{
			data.TalkContent = player.sign_;
		}
		data.WarShipCount = player.worshiped_times_.ToString();
		
		Dictionary<int, GameCard> armyCardList = GameClient.game_client_.getArmyFormation(101);
		if (armyCardList != null)
		{
			data.CardList = new List<NormalCardHeadWithPropertyData>();
			// Scratch arrays of 100 entries that getUnitProps fills for each card. The speed is
			// read from ratios through GetSpeedPropertyStr.
			double[] values = new double[100];
			double[] ratios = new double[100];
			foreach (var cardKey in armyCardList)
			{
				GameClient.game_client_.getUnitProps(armyCardList[cardKey.Key].card_data_.card_sid_, values, ratios);
				NormalCardHeadWithPropertyData item = new NormalCardHeadWithPropertyData();
				NormalCardHeadData normaldata = PubMethod.GetNormalCardHeadData(armyCardList[cardKey.Key].card_data_,
				                                           (int)armyCardList[cardKey.Key].game_card_.card_star_level_,
				                                           (byte)armyCardList[cardKey.Key].game_card_.card_official_rank_, 
				                                           (int)armyCardList[cardKey.Key].game_card_.card_level_, false);
				item.NormalData = normaldata;
				item.Speed = GetSpeedPropertyStr(ratios);
				item.BattleValue = GameClient.game_client_.getUnitZhanLi(armyCardList[cardKey.Key].card_data_.card_sid_).ToString();
				// The leader card goes to the front, and the others follow in dictionary order.
				if (GameClient.game_client_.isLeaderCard(armyCardList[cardKey.Key].card_data_.card_sid_))
				{
					data.CardList.Insert(0, item);
				}
				else
				{
					data.CardList.Add(item);
				}
			}
		}
		data.CenterBtnName = string.Empty;
        data.LeftBtnName = "修改宣言";
        data.RightBtnName = "调整阵容";
		data.p_Id = m_localPlayerDBId;
		data.ShowShare = true;
		return data;
	}
	
	private string GetSpeedPropertyStr(double[] curProps)
	{
		string speedStr = "0";
		// An index of 0 or less counts as missing and gives "0". The "####" format rounds to a
		// whole number and prints nothing for 0, so 12.6 becomes "13" and 0 becomes an empty
		// string.
		int speedIndex = GameClient.game_client_.getPropIndex("speed_");
		if (speedIndex > 0)
		{
			speedStr = curProps[speedIndex].ToString("####");
		}
		return speedStr;
	}
	
	/// <summary>
	/// 分享.
	/// </summary>
	private void Share()
	{
		// Sharing uses formation 101, the defence line-up, matching the battle value shown.
		Dictionary<int, GameCard> armyCardList = GameClient.game_client_.getArmyFormation(101);
		// Opens the share dialog with the formation's cards, the arena battle value and the
		// current rank. Nothing opens when the formation is missing.
		if (armyCardList != null)
		{
			List<GameCard> shareCardList = new List<GameCard>(armyCardList.Values);
			SChallegePlayer player = GetChallegePlayer();
			if (player == null) return;
			
			int rank = player.rank_;
			ShareWithFormationDialog.GetInstance().Show(shareCardList, GetArenaBattleValue(), rank);
		}
	}
	
	/// <summary>
	/// 发送膜拜.
	/// </summary>
	/// <param name="id">Player db id or 0(one key).</param>
	private void SendWorship(long id)
	{
		// The player's own id is refused, and so is a specific id already in vec_worship_. Id 0
		// (one-key) always goes to the server.
		if (id == m_localPlayerDBId)
		{
            PublicDialogSys.GetInstance().ShowFlashDialog("不能膜拜自己");
			return;
		}
		
		SChallegePlayer player = GetChallegePlayer();
		if (player == null) return;
		
		List<long> worshipList;
		if (player.vec_worship_ != null) worshipList = new List<long>(player.vec_worship_);
		else worshipList = new List<long>();
		bool targetWorship = worshipList.Contains(id);
		if (targetWorship && id != 0)
		{
            PublicDialogSys.GetInstance().ShowFlashDialog("已经膜拜过该玩家");
			return;
		}
		
		EldaRaCore.HandleGMCmd("challegeWorship " + id);
	}

}
