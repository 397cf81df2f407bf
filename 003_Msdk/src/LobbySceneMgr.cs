/*
 * Runs the lobby and family-hall 3D scenes as a lazily created singleton. It loads the requested
 * Unity level, using the night variant when server time falls between hour 18 and hour 6, finds
 * the "Scene_Dating" root, and then sets up the local player through CommonBuildingsMgr and the
 * NPCs found under the root's "NPC" node. Init starts that setup; if the root is missing, it loads
 * the level once and runs Init again from the load callback. Update polls NPC warning markers and
 * a double-revenue tip. Events from listed subsystems tear everything down through DestroyAll.
 * Static fields keep the current level index and the saved player position across level loads.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using ProtoBuf;
using Family.FamilySysChamber;
using static TGEnum;
using PVPNew;


public class LobbySceneMgr : IEventHandler
{
	/// <summary>
	/// Registers for ChangeSysReal as soon as the singleton exists, so teardown events arrive even
	/// before Init; the click event is registered separately in Init and removed in
	/// HideSceneInfoAll.
	/// </summary>
	public LobbySceneMgr()
	{
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.ChangeSysReal });
	}

	public static LobbySceneMgr m_instance;
	/// <summary>
	/// Time of the last NPC-state poll. Init sets it, and Update sets it again each time a poll
	/// runs.
	/// </summary>
	private double m_preTime;
	/// <summary>
	/// Bound in CheckAndInitInfo and set back to null by DestroyAll. The next CheckAndInitInfo then
	/// binds the scene data again and counts one more step toward a player refresh request.
	/// </summary>
	private CommonBuildingsMgr m_runPlayerMgr;
	/// <summary>
	/// Saved local-player position. It is written when the scene is hidden or destroyed, read when
	/// the player is placed, replaced by the family-entry position when LoadLobbyLevel changes the
	/// level index, and zeroed by ReSetLocalPos.
	/// </summary>
	static private Vector3 m_localPlayerPos = Vector3.zero;
	/// <summary>
	/// Whether this is null decides whether CheckAndInitInfo sets up the scene or loads the level.
	/// </summary>
	private GameObject m_sceneGO;
	/// <summary>
	/// Keyed by the NPC GameObject's name. It is null until InitNPC builds it and again after
	/// DestroyNPCInfo, so readers check for null first.
	/// </summary>
	private Dictionary<string, LobbyNpc> m_objToLobbyNpc;
	/// <summary>
	/// Keyed by the int value of NpcData.ENpcType. Only lobby NPCs whose names map to a type are
	/// added; the shop show and hide logic uses this map.
	/// </summary>
	private Dictionary<int, GameObject> m_typeToNpcObj;
	private GameObject m_selectedParticle;
	/// <summary>
	/// The scene's "NPC" node. GetNpcByName searches beneath it.
	/// </summary>
	private GameObject m_parentObj;
	/// <summary>
	/// A ChangeSysReal event targeting any of these subsystems makes HandleMessage call DestroyAll.
	/// Switching to any other subsystem leaves the scene objects alive.
	/// </summary>
	private List<ESubSys> m_needDestroyList = new List<ESubSys>
	{
		ESubSys.HERO_INFO,
		ESubSys.ITEM_LIST,
		ESubSys.TOWER,
		ESubSys.WORLDMAP,
		ESubSys.TEACH,
		ESubSys.CITYINFO,
		ESubSys.FLOWLIGHT_SHOP,
		ESubSys.FLOWLIGHT_EXCHANGE,
		ESubSys.ARENA,
		ESubSys.GOLDMINE,
		ESubSys.FARM,
		ESubSys.SwearingPkSys,
		ESubSys.TravelChina,
		ESubSys.HeroFieldSys,
		ESubSys.PracticedSys,
		ESubSys.Expedition,
		ESubSys.PVPSystem,
		ESubSys.FIELD,
		ESubSys.FORGE,
		ESubSys.FAMILY,
		ESubSys.OFF_LINE_ARENA,
		ESubSys.FIGHT_TEAM_EDIT,
		ESubSys.HERO_STRENGTHEN
	};
	/// <summary>
	/// Stops the load from repeating. CheckAndInitInfo sets it when it starts a load because the
	/// root is missing, and clears it once the root is found. If the root is still missing after
	/// the load, the error branch runs instead of another load.
	/// </summary>
	private bool m_reloadLobbyLevel = false;
	/// <summary>
	/// LoadLobbyLevel stores the requested index here before it swaps in a night level. This field
	/// therefore normally holds LOBBY or FAMILY, which are the values the other checks in this
	/// class compare against.
	/// </summary>
	public static LevelIdx m_curIdx = LevelIdx.LOBBY;
	/// <summary>
	/// Captured by RecordEnterFamilyPos and copied into m_localPlayerPos whenever LoadLobbyLevel
	/// switches to a different level index.
	/// </summary>
	static private Vector3 m_recordEnterFamilyPos = Vector3.zero;
	public static LevelIdx m_lastIdx;
	/// <summary>
	/// Stored by GetExitFamilyAction and invoked after every asynchronous level load completes, not
	/// only on family exits.
	/// </summary>
	static System.Action m_exitFamilyBtn;
	//fake scene
	private GameObject m_lobbySceneFake;
	// 大厅
	private GameObject m_fake0;
	// 家族大厅
	private GameObject m_fake1;

    const int m_deltaTime = 5;

    /// <summary>
    /// Name of an NPC to walk to, kept when CheckNeedOpenAndMove is called before the scene root
    /// exists. Init replays it once setup has run.
    /// </summary>
    static string m_moveToNpc = string.Empty;
    /// <summary>
    /// Always returns true. The event's Para is cast directly to the type each case expects, so a
    /// Para of another type throws. For ChangeSysReal, the destroy list is checked first; a switch
    /// to LOBBY counts one step toward the player refresh request.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        bool bRet = true;
        switch (evt.EvtType)
        {
            case EventMainType.ClickFuncModelEvent:
                string npcName = (string)evt.Para;
                SetSelectedParticle(GetNpcByName(npcName));
                break;
            case EventMainType.ChangeSysReal:
                ChangeSysPara changeEvt = (ChangeSysPara)evt.Para;
                ESubSys curSubSys = changeEvt.m_targetSys;
                if (m_needDestroyList.Contains(curSubSys))
                {
                    DestroyAll();
                }
                else if (changeEvt.m_targetSys == ESubSys.LOBBY)
                {
                    CheckRequestPlayerState();
                }
                    break;
            default:
                break;
        }

        return bRet;
    }

    /// <summary>
    /// Returns true for every event, so which events arrive depends only on the types registered
    /// with the event manager.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return true;
    }

    /// <summary>
    /// Without a lock, the first call constructs the instance, and that construction also registers
    /// the ChangeSysReal handler.
    /// </summary>
    public static LobbySceneMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new LobbySceneMgr();
        }

        return m_instance;
    }

    /// <summary>
    /// Requires the NPC map to exist: it is null before InitNPC and after DestroyNPCInfo, and this
    /// loop does not check for that.
    /// </summary>
    public void ShowNpc(bool show)
    {
        foreach (KeyValuePair<string, LobbyNpc> value in m_objToLobbyNpc)
        {
            value.Value.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Requires m_runPlayerMgr to be bound, so it must not be called after DestroyAll or before
    /// setup.
    /// </summary>
    public void ShowPlayer(bool show)
    {
        m_runPlayerMgr.SetAllPlayer(show);
        m_runPlayerMgr.SetMyPlayerShow(show);
    }

    /// <summary>
    /// Clears the saved position, so the next placement of the local player passes Vector3.zero.
    /// </summary>
    public void ReSetLocalPos()
    {
        m_localPlayerPos = Vector3.zero;
    }
    //记录退出家族按钮事件
    public void GetExitFamilyAction(System.Action exitFamily)
    {
        // Replaces any previously stored action.
        m_exitFamilyBtn = exitFamily;
    }
    /// <summary>
    /// Uses time as the baseline for the five-unit NPC poll in Update. If the scene root is
    /// missing, CheckAndInitInfo starts a level load whose callback calls Init again. In that case
    /// the lobby NPC refresh below finds no NPC map and changes nothing on the first pass.
    /// </summary>
    public void Init(double time)
    {
        m_preTime = time;
        CheckAndInitInfo();
        if (m_curIdx == LevelIdx.LOBBY)
        {
            UpdateLobbyNpcState();
            CheckTwoShopOpen();
        }

        // Replays a move that CheckNeedOpenAndMove deferred because the scene was not yet present.
        if (!string.IsNullOrEmpty(m_moveToNpc))
        {
            CheckNeedOpenAndMove(m_moveToNpc);
        }
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.ClickFuncModelEvent });
    }

	/// <summary>
	/// Has three branches: set up when the root exists, load the level once when it does not, and
	/// log an error if the root is still missing after that load.
	/// </summary>
	private void CheckAndInitInfo()
	{
		if(m_sceneGO != null)
		{
			m_reloadLobbyLevel = false;
			m_sceneGO.SetActive(true);

			// The player manager is bound once per DestroyAll cycle. Binding counts as one call
			// toward the two that the refresh request needs.
			if(m_runPlayerMgr == null) 
			{
				m_runPlayerMgr = CommonBuildingsMgr.getInstance();
				m_runPlayerMgr.setSecneData(false, m_sceneGO, m_curIdx, string.Empty);
				CheckRequestPlayerState();
			}
			m_runPlayerMgr.ShowCamera(true);

			m_runPlayerMgr.SetAllPlayer(true);
			// Creating the player is asynchronous, so NPC setup and player placement run in the
			// callback. InitMyPlayer returns without calling the callback when the core has no
			// player_, and in that case the NPCs are not set up on this pass.
			if(m_runPlayerMgr.getMyPlayer() == null)
			{
				InitMyPlayer(delegate()
                             {
					m_runPlayerMgr.SetMyPlayerShow(true);
					InitNPC();
					m_runPlayerMgr.SetLocalPlayerPosNoMove(m_localPlayerPos);
				});
			}
			else
			{
				m_runPlayerMgr.SetMyPlayerShow(true);
				InitNPC();
				m_runPlayerMgr.SetLocalPlayerPosNoMove(m_localPlayerPos);
			}
			
		}
		else if(!m_reloadLobbyLevel)
		{
			m_reloadLobbyLevel = true;
			// The callback re-enters Init, which reaches this method again with m_sceneGO now set
			// by ResetSceneGO during the load.
			LoadLobbyLevel(
			delegate(int index) 
			{
				Init(m_preTime);
			}
			,true,m_curIdx);
		}
		else
		{
			EldaRaCore.LogError("找不到大厅");
		}
	}
	/// <summary>
	/// The steps run in this order. It leaves any family subsystems, swaps in the recorded family
	/// position if the index changes, stores the day index, applies the night swap, and shows
	/// loading. It loads only when Unity's current level differs; otherwise it calls the callback
	/// at once with the possibly night-swapped index. Example: at server hour 20 with idx FAMILY,
	/// m_curIdx becomes FAMILY and FAMILY_NIGHT is loaded.
	/// </summary>
	public static void LoadLobbyLevel(OnLevelLoaded onlevelLoaded, bool showLoading = false, LevelIdx idx = LevelIdx.LOBBY)
    {
        if (m_curIdx == LevelIdx.FAMILY
            || m_curIdx == LevelIdx.FAMILY_NIGHT)
        {
            FamilyRobberSys.getinstance().ExitSys();
            FamilyGodBlessSys.GetInstance().ExitSys();
            // Setting m_isOnlyEnter makes the post-load block enter the family subsystems again if
            // the new level is also a family level.
            FamilyRobberSys.getinstance().m_isOnlyEnter = true;
        }
        // Example: going from LOBBY to FAMILY replaces the saved position with the one captured by
        // RecordEnterFamilyPos. Reloading the same index keeps the current saved position.
        if (m_curIdx != idx)
        {
            m_localPlayerPos = m_recordEnterFamilyPos;
        }
        m_curIdx = idx;

        // Hours 18 through 23 and 0 through 6 count as night, so 06:59 is night and 07:00 is day.
        if (GameClient.server_time.Hour >= 18 || GameClient.server_time.Hour <= 6)
        {
            if (idx == LevelIdx.LOBBY)
            {
                idx = LevelIdx.LOBBY_NIGHT;
            }
            else if (idx == LevelIdx.FAMILY)
            {
                idx = LevelIdx.FAMILY_NIGHT;
            }
        }

        if (showLoading)
        {
            LoadingUIMgr.GetInstance().ShowLoading(true, true);
            LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
        }

        // The LevelIdx value is used directly as the scene build index, so the enum values must
        // match the build order.
        if (Application.loadedLevel != (int)idx)
        {
            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync((int)idx, delegate(int index)
            {
                // ResetSceneGO runs before the caller's callback, so m_sceneGO already points at
                // the new scene. The festival key is the loaded index's name, including a night
                // suffix when one was swapped in.
                LobbySceneMgr.GetInstance().ResetSceneGO();
                LobbySceneMgr.GetInstance().ShowFestivalRes(idx.ToString());
                if (onlevelLoaded != null)
                {
                    onlevelLoaded(index);
                }

                if (showLoading)
                {
                    LoadingUIMgr.GetInstance().ShowLoading(false, true);
                }
                //如果进入家族大厅加入onlySelf模式
                if (m_curIdx == LevelIdx.FAMILY ||
                    m_curIdx == LevelIdx.FAMILY_NIGHT)
                {
                    if (FamilyRobberSys.getinstance().m_isOnlyEnter)
                    {
                        FamilyGodBlessSys.GetInstance().Enter();
                        FamilyRobberSys.getinstance().Enter(false);
                    }
                }
                //除魔返回大厅时再次调用ExitFamily 刷新头顶UI
                if (m_exitFamilyBtn!=null)
                {
                    m_exitFamilyBtn();
                }
                // Each completed load counts one step toward the player refresh request.
                LobbySceneMgr.GetInstance().CheckRequestPlayerState();
            });
        }
        else if (onlevelLoaded != null)
        {
            onlevelLoaded((int)idx);
        }
    }

    /// <summary>
    /// Looks up a festival prefab by key and falls back to the default prefab for the same key. The
    /// prefab is instantiated asynchronously at the world origin and parented to the scene root
    /// with its world position kept.
    /// </summary>
    private void ShowFestivalRes(string key)
    {
        string strRes = string.Empty;
        strRes = PubMethod.GetFestivalResByKey(key);
        strRes = string.IsNullOrEmpty(strRes) ? PubMethod.GetDefaultFestivalResByKey(key) : strRes;
        if (!string.IsNullOrEmpty(strRes))
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(strRes, AssetType.AT_Prefab, (UnityEngine.Object _asset, object[] list) =>
            {
                GameObject pRes = _asset as GameObject;
                if (null == pRes)
                {
                    EldaRaCore.LogError("Debug : 找不到资源 " + strRes);
                    return;
                }
                GameObject pInst = GameObject.Instantiate(pRes) as GameObject;
                pInst.transform.position = Vector3.zero;

                // The async load can finish after the root reference was cleared, so the root is
                // looked up again here.
                if (m_sceneGO == null)
                {
                    m_sceneGO = GameObject.Find("Scene_Dating");
                }
                if (m_sceneGO != null)
                {
                    pInst.transform.SetParent(m_sceneGO.transform, true);
                }
            }, new object[0]);
        }
    }

    /// <summary>
    /// Does nothing until a player manager is bound. The captured value is used by LoadLobbyLevel
    /// on the next change of level index.
    /// </summary>
    public void RecordEnterFamilyPos()
    {
        if(m_runPlayerMgr == null)
            return;
        m_recordEnterFamilyPos = m_runPlayerMgr.GetLocalPlayerPos(m_localPlayerPos);
    }
    /// <summary>
    /// Sets up the scene and then hides it at once. This also saves the player position and
    /// unregisters the click handler, so the scene stays hidden until Init runs CheckAndInitInfo
    /// again.
    /// </summary>
    public void ResetSceneGO()
    {
        m_sceneGO = GameObject.Find("Scene_Dating");

        CheckAndInitInfo();
        HideSceneInfoAll();

        if (m_sceneGO == null)
            return;
    }

    public void ShowEasyTouch(bool show)
    {
        if (m_runPlayerMgr != null)
        {
            m_runPlayerMgr.ShowEasyTouch(show);
        }
    }

    public void ResetPlayerPawnColliderName()
    {
        if (m_runPlayerMgr != null)
        {
            m_runPlayerMgr.ResetPlayerPawnColliderName();
        }
    }

    /// <summary>
    /// Returns true only when the player is already within 1 unit of the target. The target is the
    /// NPC's "POSITION_BEATEN" child if it has one, otherwise the NPC itself. Example: at distance
    /// 3.2 the player is sent toward the target and false is returned; at 0.6 true is returned.
    /// Without a scene root, the name is stored for Init to replay.
    /// </summary>
    public bool CheckNeedOpenAndMove(string npcName)
    {
        bool bOpen = false;
        m_moveToNpc = string.Empty;
        if(m_sceneGO == null)
        {
            m_moveToNpc = npcName;
        }
        else
        {
            GameObject npc = GetNpcByName(npcName);
            if (npc != null && m_runPlayerMgr != null)
            {
                GameObject beatenpos = TGCommonFunc.GetGameObjectByName(npc, "POSITION_BEATEN");
                Vector3 tagPos = beatenpos != null ? beatenpos.transform.position : npc.transform.position;
				ResetPlayerPawnColliderName();
                if ((tagPos - m_runPlayerMgr.GetLocalPlayerPos(m_localPlayerPos)).magnitude > 1.0f)
                {
					m_runPlayerMgr.SetMyPlayerPos(tagPos, npcName);
                }
                else
                {
                    bOpen = true;
                }
            }
            else
            {
                // Shown when the NPC is not found under the NPC node or the player manager is not
                // bound.
                PublicDialogSys.GetInstance().ShowFlashDialog("can't find npc " + npcName);
            }
        }
        return bOpen;
    }

    /// <summary>
    /// The time value is compared with m_preTime using m_deltaTime, so a poll runs only when more
    /// than 5 units have passed. Example: with m_preTime 100, time 105 does not poll and 105.1
    /// does. Only the LOBBY and FAMILY indices poll; for any other index m_preTime is not advanced.
    /// </summary>
    public void Update(double time)
    {
        if (m_runPlayerMgr != null)
        {
            m_runPlayerMgr.Update(time);
        }

		if((time - m_preTime) > m_deltaTime) 
		{
			if(m_curIdx == LevelIdx.LOBBY)
			{
				m_preTime = time;
				UpdateLobbyNpcState();
			}
			else if(m_curIdx == LevelIdx.FAMILY)
			{
				m_preTime = time;
				UpdateFamilyNpcState();
			}
		}

        // This timer uses Unity's frame delta rather than the time parameter, so the tip refresh
        // runs about every 10 seconds of frame time.
        timer += Time.deltaTime;
        if (timer > 10.0f)
        {
            ShowDoubleRevenueTips();
            timer = 0.0f;
        }
	}

    public void LateUpdate(double time)
    {
        if (m_runPlayerMgr != null)
        {
            m_runPlayerMgr.LateUpdate(time);
        }
    }

    /// <summary>
    /// Saves the player position before hiding, so the next placement restores it. It also removes
    /// the click handler that Init registered.
    /// </summary>
    public void HideSceneInfoAll()
    {
        ShowAllNpcUI(false);
        if (m_runPlayerMgr != null)
        {
            m_runPlayerMgr.ShowCamera(false);
            m_runPlayerMgr.SetAllPlayer(false);
            m_runPlayerMgr.SetMyPlayerShow(false);
            m_localPlayerPos = m_runPlayerMgr.GetLocalPlayerPos(m_localPlayerPos);
        }

        if (m_sceneGO != null)
        {
            m_sceneGO.SetActive(false);
        }

        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, new EventMainType[] { EventMainType.ClickFuncModelEvent });
    }

    // 显示假场景
    public void ShowSceneFake(bool show)
    {
        if (null == m_lobbySceneFake && show)
        {
            m_lobbySceneFake = PubMethod.GetInstanceGObyPath("LobbySys/" + "LobbySceneFake", EldaRaCore.GetIntance().GetUICameraGO());
            m_fake0 = TGCommonFunc.GetGameObjectByName(m_lobbySceneFake, "Fake0");
            m_fake1 = TGCommonFunc.GetGameObjectByName(m_lobbySceneFake, "Fake1");
        }

        if (null != m_lobbySceneFake && null != m_fake0 && null != m_fake1)
        {
            m_lobbySceneFake.SetActive(show);
            m_fake0.SetActive(m_curIdx == LevelIdx.LOBBY || m_curIdx == LevelIdx.LOBBY_NIGHT);
            m_fake1.SetActive(m_curIdx == LevelIdx.FAMILY || m_curIdx == LevelIdx.FAMILY_NIGHT);

            if (m_runPlayerMgr != null)
            {
                m_runPlayerMgr.ShowCamera(!show);
            }
        }
    }

    // 销毁假场景
    public void DestroySceneFake()
    {
        // After this, the next ShowSceneFake(true) instantiates the fake scene and looks up its
        // children again.
        if (null != m_lobbySceneFake)
        {
            GameObject.Destroy(m_lobbySceneFake);
            m_lobbySceneFake = null;
        }
    }
    /// <summary>
    /// Stops every coroutine on the core, saves the player position, and releases the player
    /// manager. It then drops the NPC maps and resets the refresh counter to 1, so two further
    /// triggers are needed before the next player refresh request.
    /// </summary>
    public void DestroyAll()
    {
        EldaRaCore.GetIntance().StopAllCoroutine();

        if (m_runPlayerMgr != null)
        {
            m_localPlayerPos = m_runPlayerMgr.GetLocalPlayerPos(m_localPlayerPos);
            m_runPlayerMgr.SetCurSceneEnum(PlayerSceneEnum.None);
            m_runPlayerMgr.Uninitiate();
            m_runPlayerMgr = null;
        }
        DestroyNPCInfo();
        m_requestPlayerState = 1;
    }

    /// <summary>
    /// Sets the warning marker on each of the two shop NPCs from whether that shop is currently
    /// open.
    /// </summary>
    public void CheckTwoShopOpen()
    {
        string mysticShopType = NpcData.GetNpcNameByType(NpcData.ENpcType.MysticShop);
        string moneyShopType = NpcData.GetNpcNameByType(NpcData.ENpcType.MoneyShop);
        SetNpc(mysticShopType, PubMethod.CheckSpecialShopOpen(GameClient.EShopType.SHOP_TYPE_MYSTERY));
        SetNpc(moneyShopType, PubMethod.CheckSpecialShopOpen(GameClient.EShopType.SHOP_TYPE_HONOR));
    }

    /// <summary>
    /// The completion delegate in InitMyPlayer reads this field when it runs, so a later
    /// InitMyPlayer call made before completion replaces the callback that will run.
    /// </summary>
    VoidDelegate cb;
    void InitMyPlayer(VoidDelegate _cb)
    {
		cb = _cb;
        if(EldaRaCore.GetIntance().player_ == null)
            return;

        // Only LOBBY uses the lobby player scene type; every other index uses the family type.
        m_runPlayerMgr.addPlayerInfo((m_curIdx == LevelIdx.LOBBY) ? PlayerSceneEnum.localLobby : PlayerSceneEnum.localFamily,
            PubMethod.GetLocalLobbyPlayerInfo(), true, true,delegate()
            {
                m_runPlayerMgr.SetAllPlayer(true);
                m_runPlayerMgr.SetMyPlayerShow(true);
				if(cb != null)
					cb();
        });
    }

    public void ChangeTitleName()
    {
        // Requires a bound player manager, because m_runPlayerMgr is used without a null check.
        m_runPlayerMgr.refreshPlayerState(PubMethod.GetLocalLobbyPlayerInfo().m_playerID, PubMethod.GetLocalLobbyPlayerInfo().state);
    }

    /// <summary>
    /// For each limited system, the open flag comes from CheckRetTips and the NPC name from that
    /// system's open info; a system with no info is skipped. For PVP, the current PVP open type is
    /// mapped to a limit-system type through m_typeP2LDict before its info is looked up.
    /// </summary>
    private void UpdateLobbyNpcState()
    {
        bool doughanOpen = PubMethod.CheckRetTips(GameClient.ELimitSystemType.ELSTP_ZODIAC);
        SLimitSystemData doughanInfo = NewSysOpenDialog.GetInstance().GetSysInfo(ELimitSystemType.ELSTP_ZODIAC);
        if (doughanInfo != null)
        {
            SetNpc(doughanInfo.npc_name_, doughanOpen);
        }

        bool bNewCompass = PubMethod.CheckRetTips(GameClient.ELimitSystemType.ELSTP_NEW_COMPASS);
        doughanInfo = NewSysOpenDialog.GetInstance().GetSysInfo(ELimitSystemType.ELSTP_NEW_COMPASS);
        if (doughanInfo != null)
        {
            SetNpc(doughanInfo.npc_name_, bNewCompass);
        }

        bool bItemUpgrade = PubMethod.CheckRetTips(GameClient.ELimitSystemType.ELSTP_EQUIPMENT_PROMOTION);
        doughanInfo = NewSysOpenDialog.GetInstance().GetSysInfo(ELimitSystemType.ELSTP_EQUIPMENT_PROMOTION);
        if (doughanInfo != null)
        {
            SetNpc(doughanInfo.npc_name_, bItemUpgrade);
        }

        bool bTrialOpen = PubMethod.CheckRetTips(GameClient.ELimitSystemType.ELSTP_MOSH_TOWER);
        doughanInfo = NewSysOpenDialog.GetInstance().GetSysInfo(ELimitSystemType.ELSTP_MOSH_TOWER);
        if (doughanInfo != null)
        {
            SetNpc(doughanInfo.npc_name_, bTrialOpen);
        }

        bool bPvpOpen = PubMethod.CheckRetTips(GameClient.ELimitSystemType.ELSTP_SKY_ARENA);
        doughanInfo = NewSysOpenDialog.GetInstance().GetSysInfo(ELimitSystemType.ELSTP_SKY_ARENA);
        if (doughanInfo != null)
        {
            SetNpc(doughanInfo.npc_name_, bPvpOpen);
        }

        bool bPvp = PVPNew.PVPSys.PVPHasOpen();
        if (PVPSys.m_typeP2LDict.ContainsKey((int)PVPSys.m_pvpOpenInfo.type))
        {
            doughanInfo = NewSysOpenDialog.GetInstance().GetSysInfo(PVPSys.m_typeP2LDict[(int)PVPSys.m_pvpOpenInfo.type]);
        }
        if (doughanInfo != null)
        {
            SetNpc(doughanInfo.npc_name_, bPvp);
        }
    }

    /// <summary>
    /// Created once and reused. It is parented to the NPC chosen by the system type at creation
    /// time and is not moved if the type changes later.
    /// </summary>
    GameObject doubleRevenueTipsObj;
    float timer = 0.0f;
    /// <summary>
    /// A type of 0 means there is no double-revenue system, and the method exits. Turning the tip
    /// off and on again re-enables it on each 10-second tick. The tip is then hidden if its NPC
    /// does not allow a double display.
    /// </summary>
    private void ShowDoubleRevenueTips()
    {
        int sysType = DoubleRevenueSys.GetInstance().sysType;
        if (sysType == 0)
            return;
        if (doubleRevenueTipsObj == null && m_objToLobbyNpc != null)
        {
            doubleRevenueTipsObj = GameObject.Instantiate(EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("DoubleRevenueSysPrefab/DoubleRevenueTips")) as GameObject;
            if (doubleRevenueTipsObj != null)
            {
                string npcName = GetNpcName(sysType);
                if (npcName != null && m_objToLobbyNpc.ContainsKey(npcName))
                {
                    doubleRevenueTipsObj.transform.parent = m_objToLobbyNpc[npcName].m_uiGo.transform;
                    doubleRevenueTipsObj.transform.localPosition = Vector3.zero;
                    doubleRevenueTipsObj.transform.localScale = Vector3.one;
                }
            }
        }
        if (doubleRevenueTipsObj != null)
        {
            doubleRevenueTipsObj.SetActive(false);
            doubleRevenueTipsObj.SetActive(true);
        }
        string name = GetNpcName(sysType);
        if (m_objToLobbyNpc != null && name != null && m_objToLobbyNpc.ContainsKey(name) && !m_objToLobbyNpc[name].IsDisplayDouble && doubleRevenueTipsObj != null)
        {
            doubleRevenueTipsObj.SetActive(false);
        }
    }

    /// <summary>
    /// Several system types map to the same NPC. An unmapped type returns string.Empty rather than
    /// null, so the callers' null checks pass and the dictionary lookup decides what happens.
    /// </summary>
    string GetNpcName(int sysType)
    {
        string npcName = string.Empty;
        switch(sysType)
        {
            // 选美大赛
            case 21:
                npcName = "Npc_ZhaoYun";
                break;
            case 22:
                npcName = "Npc_ZhaoYun";
                break;
                
            case 42:
                npcName = "Npc_XiaHouDun";
                break;

            // 春节拜年
            case 44:
                npcName = "Npc_ZhenJi";
                break;

            // 新春转运
            case 45:
                npcName = "Npc_ZhenJi";
                break;

            // 购买限定
            case 46:
                npcName = "Npc_ZhenJi";
                break;

            // 同城对抗
            case 47:
                npcName = "Npc_Guard";
                break;

            // 豪气冲天
            case 48:
                npcName = "Npc_Guard";
                break;

            case 59:
                npcName = "Npc_SunXiaoHu";
                break;
            default:
                break;
        }

        return npcName;
    }

    /// <summary>
    /// Sets the prayer NPC's marker from whether prayer is open. The warehouse tip shows when a
    /// coin donation or a diamond donation is still possible. Example: coin donations 2 of 3 used,
    /// a cost of 200 and 500 coins gives a tip, and the diamond check is skipped. The salary NPC's
    /// marker follows whether salary_ is nonzero. The Warehouse and GetSalary entries are used
    /// without a null check, so the config must contain them.
    /// </summary>
    void UpdateFamilyNpcState()
    {
        bool prayOpen = FamilySysChamber.Getinstance().GetFamilyPrayOpen(game_client_.family_pray_, false);

        FamilySysInfoConfig cfg = TGLocalDataManager.GetLocalDataMap<FamilySysInfoConfig>();
        if (cfg == null)
            return;

        FamilySysInfo info = cfg.GetFamilySysInfo(FamilyFuncType.FeteSys);
        if (info == null)
            return;

        SetNpc(info.m_npcName, prayOpen);

        // tip
        SFamilyPlayer_Active active = game_client_.family_player_active_;
        if (active == null)
        {
            return;
        }

        int curDonateCount = 0;
        int donateMaxCount = 0;
        int currencyNum = 0;
        // GetDonateInfo fills the count, the maximum and the currency cost through the ref
        // arguments. The second call overwrites those values.
        FamilySysChamber.GetDonateInfo(active, EVipFuncType.DONATE_MONEY, EBuyCurrencyType.BCT_LEVY, ref curDonateCount, ref donateMaxCount, ref currencyNum);
        bool bShowTip = false;
        if (curDonateCount < donateMaxCount && game_client_.player_.coin_ >= currencyNum)
        {
            bShowTip = true;
        }
        if (!bShowTip)
        {
            FamilySysChamber.GetDonateInfo(active, EVipFuncType.DONATE_DIAMOND, EBuyCurrencyType.BCT_HETI, ref curDonateCount, ref donateMaxCount, ref currencyNum);
            if (curDonateCount < donateMaxCount && game_client_.player_.money_ >= currencyNum)
            {
                bShowTip = true;
            }
        }
        info = cfg.GetFamilySysInfo(FamilyFuncType.Warehouse);
        SetNpc(info.m_npcName, bShowTip);
        // 发薪资tip
        info = cfg.GetFamilySysInfo(FamilyFuncType.GetSalary);
        SetNpc(info.m_npcName, active.salary_ != 0);
    }

    /// <summary>
    /// Names with no registered NPC are ignored.
    /// </summary>
    private void SetNpc(string name, bool show)
    {
        LobbyNpc npc = GetNpc(name);
        if (npc != null)
        {
            npc.ShowWarning(show, false);
        }
    }

    /// <summary>
    /// The first call builds both maps from the direct children of the NPC node that are on the
    /// "NPC" layer. Later calls only show the NPC UI again. The selection particle is instantiated
    /// once. The shop-NPC pass at the end needs m_typeToNpcObj, which is created together with the
    /// NPC map.
    /// </summary>
    public void InitNPC()
    {
        m_parentObj = TGCommonFunc.GetGameObjectByName(m_sceneGO, "NPC");
        if (m_parentObj == null)
        {
            EldaRaCore.LogError("Debug:  没有找到NPC结点在大厅场景中");
            return;
        }
        if (m_objToLobbyNpc == null)
        {
            m_objToLobbyNpc = new Dictionary<string, LobbyNpc>();
            m_typeToNpcObj  = new Dictionary<int, GameObject>();
            int nCount = m_parentObj.transform.childCount;
            for (int i = 0; i < nCount; i++)
            {
                Transform child = m_parentObj.transform.GetChild(i);
                if (child.gameObject.layer == LayerMask.NameToLayer("NPC"))
                {
                    InitNpcCom(child);
                }
            }
        }
        else
        {
            ShowAllNpcUI(true);
        }

        if (m_selectedParticle == null)
        {
            UnityEngine.Object res = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UnityEngine.Object>("PositionPoint/PositionPoint");
            m_selectedParticle = GameObject.Instantiate(res) as GameObject;
            m_selectedParticle.SetActive(false);
        }

        SetMoneyAndMysicShopShow();
    }

    private void ShowAllNpcUI(bool show)
    {
        if (m_objToLobbyNpc != null)
        {
            foreach (KeyValuePair<string, LobbyNpc> value in m_objToLobbyNpc)
            {
                if (value.Value != null)
                {
                    value.Value.ShowUiObj(show);
                }
            }
        }
    }

    /// <summary>
    /// Only LOBBY and FAMILY set up NPC components; any other index leaves the child unregistered.
    /// </summary>
    void InitNpcCom(Transform npc)
    {
        if (m_curIdx == LevelIdx.LOBBY)
        {
            InitLobbyNpcCom(npc);
        }
        else if (m_curIdx == LevelIdx.FAMILY)
        {
            InitFamilyNpcCom(npc);
        }
    }

    /// <summary>
    /// Reuses an existing LobbyNpc component or adds one. For a duplicate name, the first NPC stays
    /// in the name map and an error is logged, but the type map keeps the last GameObject with that
    /// type.
    /// </summary>
    void InitLobbyNpcCom(Transform npc)
    {
        NpcData.ENpcType type = NpcData.GetNpcType(npc.name);
        if (type != NpcData.ENpcType.Null)
        {
            m_typeToNpcObj[(int)type] = npc.gameObject;            
        }        	

        string showName = npc.name;

        string showBg = NpcData.GetInfo(npc.name);

        LobbyNpc lobbyNpc = npc.GetComponent<LobbyNpc>();
        if (lobbyNpc == null)
        {
            lobbyNpc = npc.gameObject.AddComponent<LobbyNpc>();
        }
        lobbyNpc.enabled = true;

        if (!m_objToLobbyNpc.ContainsKey(npc.name))
        {
            lobbyNpc.Init(showName, m_runPlayerMgr.Get3DCamera(), showBg);
            m_objToLobbyNpc.Add(npc.name, lobbyNpc);
        }
        else
        {
            EldaRaCore.LogError("存在重复的npc :" + npc.name);
        }
    }

    /// <summary>
    /// Only children that have a family config entry are registered. A new component is added every
    /// time, and Dictionary.Add throws if the name is already registered.
    /// </summary>
    void InitFamilyNpcCom(Transform npc)
    {
        FamilySysInfoConfig cfg = TGLocalDataManager.GetLocalDataMap<FamilySysInfoConfig>();
        FamilySysInfo info = cfg.GetFamilySysInfo(npc.name);
        if (info != null)
        {
            LobbyNpc lobbyNpc = npc.gameObject.AddComponent<LobbyNpc>();
            lobbyNpc.Init(info.m_headIcon, m_runPlayerMgr.Get3DCamera(), info.m_headName);
            lobbyNpc.SetDisplayDoubleStatu(false);
            m_objToLobbyNpc.Add(npc.name, lobbyNpc);
        }
    }
	
	/// <summary>
	/// For each shop NPC present, the cooldown comes from the core. If the shop is open
	/// permanently, the cooldown becomes -1 and no hide timer is set. When the timer expires it
	/// calls SetSpecialShopNpcHide.
	/// </summary>
	public void SetMoneyAndMysicShopShow()
    {
        if (m_typeToNpcObj.ContainsKey((int)NpcData.ENpcType.MysticShop))
        {
            int timeCd = EldaRaCore.GetIntance().getShopTimeCd((byte)SpecialShopDataManager.SpecialShopMenuTable.MYSTERY);
		    bool open = PubMethod.CheckSpecialShopOpen(GameClient.EShopType.SHOP_TYPE_MYSTERY);
			if(PubMethod.CheckSpecialShopOpenForever(GameClient.EShopType.SHOP_TYPE_MYSTERY))
			{
				timeCd = -1;
			}
            SetMoneyAndMysicShop(NpcData.ENpcType.MysticShop, timeCd, open,
            delegate()
            {
                SetSpecialShopNpcHide(NpcData.ENpcType.MysticShop);
            });
        }

        if (m_typeToNpcObj.ContainsKey((int)NpcData.ENpcType.MoneyShop))
        {
            int timeCd = EldaRaCore.GetIntance().getShopTimeCd((byte)SpecialShopDataManager.SpecialShopMenuTable.HONOR);
			if(PubMethod.CheckSpecialShopOpenForever(GameClient.EShopType.SHOP_TYPE_HONOR))
			{
				timeCd = -1;
			}
            bool open = PubMethod.CheckSpecialShopOpen(GameClient.EShopType.SHOP_TYPE_HONOR);
            SetMoneyAndMysicShop(NpcData.ENpcType.MoneyShop, timeCd, open,
            delegate()  
            {
                SetSpecialShopNpcHide(NpcData.ENpcType.MoneyShop);
            });
        }

    }

    /// <summary>
    /// A timer is set only when the shop is open and the cooldown is positive; for example, 0 or -1
    /// sets no timer. The NPC object's active state follows open. Its UI is shown if the NPC is
    /// registered; otherwise it is registered now.
    /// </summary>
    private void SetMoneyAndMysicShop(NpcData.ENpcType type, int timeCd, bool open, TimerFunctionDelegate timerCall)
    {
        if (open && timeCd > 0)
            TimerHelper.SetTimer(timerCall, timeCd);
        if (m_typeToNpcObj.ContainsKey((int)type))
        {
            if (m_typeToNpcObj[(int)type] != null)
            {
                m_typeToNpcObj[(int)type].SetActive(open);
                if (m_objToLobbyNpc.ContainsKey(m_typeToNpcObj[(int)type].name))
                {
                    m_objToLobbyNpc[m_typeToNpcObj[(int)type].name].ShowUiObj(true);
                }
                else
                {
                    InitNpcCom(m_typeToNpcObj[(int)type].transform);
                }
            }
        }
    }

    /// <summary>
    /// Calls each NPC's Destroy, disables the component and drops the map. The type map is emptied
    /// and the selection particle is hidden but kept for reuse.
    /// </summary>
    public void DestroyNPCInfo()
    {
        if (m_objToLobbyNpc != null)
        {
            foreach (KeyValuePair<string, LobbyNpc> value in m_objToLobbyNpc)
            {
                if (value.Value != null)
                {
                    value.Value.Destroy();
                    value.Value.enabled = false;
                }
            }
            m_objToLobbyNpc = null;
        }

        if (m_typeToNpcObj != null)
        {
            m_typeToNpcObj.Clear();
            m_objToLobbyNpc = null;
        }
        if (m_selectedParticle != null)
        {
            m_selectedParticle.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null when the map does not exist or the name is not registered.
    /// </summary>
    public LobbyNpc GetNpc(string npcName)
    {
        LobbyNpc npc = null;
        if (m_objToLobbyNpc != null && m_objToLobbyNpc.ContainsKey(npcName))
        {
            npc = m_objToLobbyNpc[npcName];
        }
        return npc;
    }

    /// <summary>
    /// Returns null until InitNPC has found the NPC node.
    /// </summary>
    public GameObject GetNpcByName(string npcName)
    {
        GameObject obj = null;

        if (m_parentObj != null)
        {
            obj = TGCommonFunc.GetGameObjectByName(m_parentObj, npcName);
        }

        return obj;
    }

    /// <summary>
    /// The particle is placed 0.1 units above the NPC only when the object is a registered NPC. Any
    /// other object hides it.
    /// </summary>
    public void SetSelectedParticle(GameObject obj)
    {
        if (m_selectedParticle != null && obj != null)
        {
            if (m_objToLobbyNpc != null && m_objToLobbyNpc.ContainsKey(obj.name))
            {
                m_selectedParticle.transform.position = obj.transform.position + new Vector3(0,0.1f,0);
                var pSys = m_selectedParticle.GetComponent<ParticleSystem>();
                if (pSys != null)
                {
                    pSys.startSize = 8;
                }
                var pSys2 = m_selectedParticle.GetComponent<ParticleSystem>();
                if (pSys2 != null)
                {
                    pSys2.startSize = 7;
                }
                m_selectedParticle.SetActive(true);
            }
            else
            {
                m_selectedParticle.SetActive(false);
            }
        }
    }

    public void HideParticle()
    {
        if (m_selectedParticle != null)
        {
            m_selectedParticle.SetActive(false);
        }
    }

    /// <summary>
    /// Runs when a shop cooldown timer fires. If the lobby button points at this shop, the button's
    /// shop type is reset. The NPC's UI stays visible only when the shop is open permanently, and
    /// its GameObject is deactivated.
    /// </summary>
    private void SetSpecialShopNpcHide(NpcData.ENpcType type)
    {
        if (m_typeToNpcObj != null && m_typeToNpcObj.ContainsKey((int)type))
        {
            bool bForever = false;
            GameClient.EShopType shopType = GameClient.EShopType.SHOP_TYPE_INVALID;
            if (type == NpcData.ENpcType.MysticShop)
            {
                shopType = GameClient.EShopType.SHOP_TYPE_MYSTERY;
                bForever = PubMethod.CheckSpecialShopOpenForever(GameClient.EShopType.SHOP_TYPE_MYSTERY);
            }
            else if (type == NpcData.ENpcType.MoneyShop)
            {
                shopType = GameClient.EShopType.SHOP_TYPE_HONOR;
                bForever = PubMethod.CheckSpecialShopOpenForever(GameClient.EShopType.SHOP_TYPE_HONOR);
            }

            if (shopType != GameClient.EShopType.SHOP_TYPE_INVALID && NewSysOpenDialog.GetInstance().GetLobbyButtonShowType() == shopType)
                NewSysOpenDialog.GetInstance().ResetLobbyBtnShopType();

            GameObject obj = m_typeToNpcObj[(int)type];
            if (obj != null)
            {
                if (m_objToLobbyNpc.ContainsKey(obj.name))
                {
                    m_objToLobbyNpc[obj.name].ShowUiObj(bForever);
                }

                obj.SetActive(false);
            }
        }
    }
   
    /// <summary>
    /// Requires a bound player manager. Does nothing when the player is not a LocalLobbyPlayer or
    /// has no pawn.
    /// </summary>
    public void ResetMyPlayerPawn()
    {
        LocalLobbyPlayer localPlayer = m_runPlayerMgr.getMyPlayer() as LocalLobbyPlayer;
        if (localPlayer != null && localPlayer.GetLobbyPawn() != null)
        {
            localPlayer.GetLobbyPawn().ColliderName = string.Empty;
        }
    }

	/// <summary>
	/// Ignored when the map does not exist or the name is already registered.
	/// </summary>
	public void AddLobbyNpc(string name,LobbyNpc npc)
	{
		if(m_objToLobbyNpc != null && !m_objToLobbyNpc.ContainsKey(name))
			m_objToLobbyNpc.Add(name, npc);
	}
	
	/// <summary>
	/// Destroys and removes the NPC registered under name.
	/// </summary>
	public void CheckNpc(string name,LobbyNpc npc)
	{
		if(m_objToLobbyNpc != null && m_objToLobbyNpc.ContainsKey(name))
		{
			m_objToLobbyNpc[name].DestroyAll();
			m_objToLobbyNpc.Remove(name);
		}
	}

	/// <summary>
	/// Removes every NPC whose key contains name as a substring; for example, "Npc" matches every
	/// key that contains it. The keys are copied first, so the dictionary can be changed during the
	/// loop.
	/// </summary>
	public void RemoveNpc(string name)
	{
		if(m_objToLobbyNpc != null)
		{
			List<string> l = new List<string>(m_objToLobbyNpc.Keys);
			for(int i=0;i<l.Count;i++)
			{
				if (l[i].Contains(name))
				{
					if (m_objToLobbyNpc[l[i]] != null)
					{
						m_objToLobbyNpc[l[i]].DestroyAll();
					}
					m_objToLobbyNpc.Remove(l[i]);
				}
			}
		}
	}

    /// <summary>
    /// Counts down to a player refresh request. It starts at 1 and is reset to 1 by DestroyAll.
    /// </summary>
    byte m_requestPlayerState = 1;
    /// <summary>
    /// The first call after a reset moves the counter from 1 to 2. The second call sets it to 0 and
    /// requests a player refresh if a manager is bound. Later calls do nothing until DestroyAll
    /// resets the counter.
    /// </summary>
    void CheckRequestPlayerState()
    {
        if (m_requestPlayerState == 1)
        {
            m_requestPlayerState++;
        }
        else if (m_requestPlayerState == 2)
        {
            m_requestPlayerState = 0;
            if (m_runPlayerMgr != null)
            {
                m_runPlayerMgr.requestFreshPlayer(true);
            }
        }
    }

    public bool CheckLobbySceneGoExist()
    {
        if(m_sceneGO != null)
        {
            return true;
        }
        return false;
    }
}
