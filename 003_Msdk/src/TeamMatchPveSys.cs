/*
 * Runs the team-match PvE screen: it shows monster and boss models in a 3D scene, shows team and
 * item panels, and turns taps on models into fight requests. TeamMatchMonsterSceneInfo manages one
 * monster slot under a parent transform, building, replacing or removing a CharacterAnimPlayer
 * avatar with a LobbyNpc label as server monster data changes. TeamMatchPveSys builds the UI on
 * EnterSys, loads an empty level and then "Scene_PVP_GuanDu", creates the scene manager, and
 * refreshes monsters, boss, items and team boxes. Server messages in m_msgHandlerDic call these
 * refreshes. Click and hit events pass through HandleMessageImpl into OprClickFuncModel, which
 * starts a boss fight or sends a lock-monster command.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One monster display slot; the avatar is created only when the model resource changes, so
/// repeated syncs with the same model just update the warning state.
/// </summary>
public class TeamMatchMonsterSceneInfo
{
    private Transform m_parent;
    private CharacterAnimPlayer m_animPlayer;
    /// <summary>
    /// Last monster record passed to SetMonster; cleared together with the avatar in
    /// DestroyMonster.
    /// </summary>
    private GameClient.Dungeon_Monster m_monsterData;
    /// <summary>
    /// Field data of the shown model; its ModelRes decides whether the next SetMonster call must
    /// rebuild the avatar.
    /// </summary>
    private ShowModelFieldData m_fieldData;

    private LobbyNpc m_lobbyNpc;

    /// <summary>
    /// The parent must be non-null, because SetMonster attaches new avatars to m_parent.gameObject.
    /// </summary>
    public TeamMatchMonsterSceneInfo(Transform parent)
    {
        m_parent = parent;
        m_animPlayer = null;
    }

    public void SetMonster(ShowModelFieldData fieldData, GameClient.Dungeon_Monster monsterData)
    {
        // Status 2 removes the model entirely and keeps no data, so the next non-2 update rebuilds
        // it from scratch.
        if (monsterData.status_ == 2)
        {
            DestroyMonster();
        }
        else
        {
            // Rebuild only on the first call or a changed ModelRes. For example, two syncs with
            // the same ModelRes build once, and later calls only update ShowWarning.
            if (m_fieldData == null || !m_fieldData.ModelRes.Equals(fieldData.ModelRes))
            {
                DestroyMonster();
                var tempList = new List<AnimationClip>();
                tempList.Add(PubMethod.GetSystemCommonAnimClip(fieldData.ModelRes, "_Panel_Idle"));

                m_animPlayer = new CharacterAnimPlayer(fieldData.ModelRes, tempList, null, 0, 0, 0, string.Empty);
                // Appending pos_ gives each slot's avatar a distinct object name; that name is
                // what GetMonsterName returns and what click events carry back as the hit object.
                m_animPlayer.GetAvatar().name = m_animPlayer.GetAvatar().name + monsterData.pos_;
                m_animPlayer.SetAvatarPos(Vector3.zero, Vector3.zero, m_parent.gameObject);
                m_animPlayer.GetAvatar().layer = LayerMask.NameToLayer("NPC");

                m_lobbyNpc = TGCommonFunc.AddSingleComponent<LobbyNpc>(m_animPlayer.GetAvatar());
                m_lobbyNpc.Init(fieldData.ShowSpriteName, CommonBuildingsMgr.getInstance().Get3DCamera(),fieldData.ShowLabelName);
            }

            // 在停留位置占据
            m_lobbyNpc.ShowWarning(false, monsterData.status_ == 4 || monsterData.status_ == 3);
            // Stored after any rebuild so the next call compares against this ModelRes.
            m_fieldData = fieldData;
            m_monsterData = monsterData;
        }
    }

    /// <summary>
    /// Removes the label before the avatar. Data fields are cleared only when an avatar existed,
    /// and calling it again with nothing built does nothing.
    /// </summary>
    public void DestroyMonster()
    {
        if (m_lobbyNpc != null)
        {
            m_lobbyNpc.Destroy();
            m_lobbyNpc = null;
        }

        if (m_animPlayer != null)
        {
            m_animPlayer.UnInstantiate();
            m_animPlayer = null;
            m_fieldData = null;
            m_monsterData = null;
        }
    }

    /// <summary>
    /// The avatar's suffixed name takes precedence over ModelRes; the result is empty when neither
    /// field data nor avatar exists.
    /// </summary>
    public string GetMonsterName()
    {
        string name = string.Empty;
        if (m_fieldData != null)
        {
            name = m_fieldData.ModelRes;
        }

        if (m_animPlayer != null)
        {
            name = m_animPlayer.GetAvatar().name;
        }

        return name;
    }

    /// <summary>
    /// Returns Vector3.zero when no avatar is built, which cannot be told apart from a model placed
    /// at the origin.
    /// </summary>
    public Vector3 GetMonsterPos()
    {
        Vector3 pos = Vector3.zero;
        if (m_animPlayer != null)
        {
            pos = m_animPlayer.GetAvatar().transform.position;
        }

        return pos;
    }

    public GameClient.Dungeon_Monster GetMonsterData()
    {
        return m_monsterData;
    }
}

/// <summary>
/// Team-match PvE subsystem. It keeps its scene manager across exits to the formation subsystem, so
/// a return can reuse the loaded scene.
/// </summary>
public class TeamMatchPveSys : SubSysBase, ITeamMatchPveCallBack
{
    TeamMatchPveSysUI m_sysUI;
    TeamMatchPveSceneMgr m_sceneMgr;

    /// <summary>
    /// m_clickHitObj and m_movehitObjName work as a pair: OprClickFuncModel acts only when both
    /// hold the same object name.
    /// </summary>
    string m_clickHitObj;
    string m_movehitObjName;
    /// <summary>
    /// Makes InitBossHpInfo run once per entry; later boss refreshes only update current HP.
    /// </summary>
    bool m_initBossHp;
    ChangeSysPara m_para;
    /// <summary>
    /// Toggled by the skip button and not reset in EnterSys, so the choice lasts for this instance
    /// across entries.
    /// </summary>
    bool m_skipShowWarnBox;
    /// <summary>
    /// Player position kept across scene teardown: DestroyScene stores what the scene manager
    /// returns, and a non-forward entry spawns the player there.
    /// </summary>
    Vector3 m_localPlayerPos = Vector3.zero;

    #region 道具数据

    /// <summary>
    /// Order of this list sets the order of item slots in the UI lists built by GetWarriorItemList.
    /// </summary>
    public static List<int> ItemList = new List<int>
    {
        30160,
        30161,
        30162,
    };

    /// <summary>
    /// Placeholders are filled by GetRuneShowWarningStr as {0} source player name, {1} target
    /// player name and {2} item name; the 30160 text has none and is shown as a plain tip.
    /// </summary>
    public static Dictionary<int, string> ItemWarnDic = new Dictionary<int, string>
    {
        { 30160, "拥有该道具时可点击BOSS进行一次挑战" },
        { 30161, "[85d8ff]{0}[-]使用“{2}”复活了队友[85d8ff]{1}[-]" },
        { 30162, "[85d8ff]{0}[-]使用“{2}”暗算[85d8ff]{1}[-]，将其送回复活点复活" }
    };

    #endregion

    #region 道具响应

    /// <summary>
    /// Item 30160 only shows its tip, because it is spent by tapping the boss. Other items send a
    /// use command if any remain, and the reply arrives as handleDungeonRuneUseRsp.
    /// </summary>
    void ITeamMatchPveCallBack.OnItemClick(int itemId, int remainCount)
    {
        if (itemId == 30160)
        {
            string tip = TeamMatchPveSys.ItemWarnDic[itemId];

            PublicDialogSys.GetInstance().ShowFlashDialog(tip);
        }
        else
        {
            if (remainCount > 0)
            {
                var dungonId = GameClient.game_client_.dungeon_id_;

                EldaRaCore.HandleGMCmd(string.Format("dungeon_runes_used {0} {1}", dungonId, itemId));
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("数量不足");
            }
        }
    }

    /// <summary>
    /// Flips the skip flag and mirrors it on the checkbox; EnterSys reads the flag to decide
    /// whether to show the warning box.
    /// </summary>
    void ITeamMatchPveCallBack.OnSkipClick()
    {
        m_skipShowWarnBox = !m_skipShowWarnBox;
        m_sysUI.SetSkipSelected(m_skipShowWarnBox);
    }
#endregion

    public TeamMatchPveSys() : base(ESubSys.TeamMatchPveSys) { }

    /// <summary>
    /// Registers for tap, local-player-hit and change-system events, then maps server message names
    /// to handlers.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        // 注册游戏内的交互事件
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] {
            EventMainType.ClickFuncModelEvent,
            EventMainType.HitLocalPlayerEvent,
            EventMainType.ChangeSys,
        });

        // Handlers read m_paraList by position with direct casts, so each message must carry the
        // listed number and types of parameters.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handleDungeonLockMonsterRsp",OnLockMonster},
            {"handleDungeonMonstersSync", (serverData) => {RefreshMonster();}},
            {"handleDungeonFightMonsterResult", (serverData)=>{RefreshMonster();}},
            {"handleDungeonWarriorsSync", (serverData)=>{RefreshAllUIInfo();}},
            {"handleDungeonRuneUseRsp", (serverData)=>{RuneUseRsp((int)serverData.m_paraList[0]);}},
            {"handleDungeonRuneUseShow", RuneUseShow},
            {"handleDungeonFightBossResult",(serverData)=>{HandleDungeonFightBossResult((int)serverData.m_paraList[0], (long)serverData.m_paraList[1], (int)serverData.m_paraList[2]); }},
            {"handleDungeonReward",(serverData)=>{ShowReward();}},
        };
    }

    /// <summary>
    /// Asks the event manager to switch to this subsystem in the forward direction, which lets
    /// EnterSys place the player at the start position.
    /// </summary>
    public static void ChangeToMatchPveSys()
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = new ChangeSysPara(true, ESubSys.TeamMatchPveSys);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Builds the UI first, then loads or reuses the scene, enters the dungeon scene and shows the
    /// optional NPC warning box.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        CommonEventData.SendShowTopUIEvent(false);

        // Stored before loading because OnRealLevelLoaded and InitSceneMgr read m_bForward after
        // the asynchronous load completes.
        m_para = changeSysPara;
        m_initBossHp = false;
        m_clickHitObj = string.Empty;
        m_movehitObjName = string.Empty;

        // 显示界面
        LoadingUIMgr.GetInstance().ShowLoading(true, true);

        GameObject goCanvas = PubMethod.GetInstanceGObyPath("TeamMatchPveSys/TeamMatchPveSys", EldaRaCore.GetIntance().GetUICameraGO());
        // The UI must exist before RefreshAllUIInfo and SetActivityRemainTime, which call m_sysUI
        // without a null check.
        m_sysUI = new TeamMatchPveSysUI(goCanvas, this);
        RefreshAllUIInfo();
        SetActivityRemainTime();

        // 加载地图

        if (m_sceneMgr == null)
        {
            // With no scene manager, the two-step load runs: an empty level first, then the real
            // level from OnEmptyLevelLoaded.
            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(OnEmptyLevelLoaded);
        }
        else
        {
            InitSceneMgr();
        }

        LoadingUIMgr.GetInstance().SetLoadingProgress(0.5f);

        /*处于进入地图*/
        GameClient.Dungeon_Info dungeon = PubMethod.GetDungeonInfo();
        if (dungeon != null)
        {
            string path = "dungeon_" + dungeon.sceneId_;
            EldaRaCore.EnterScene(path);
        }

        // The warning box appears only on forward entry and only if the skip flag is off, using
        // the NPC text keyed by the limit system's npc_name_.
        if (changeSysPara.m_bForward && !m_skipShowWarnBox)
        {
            GameClient.SLimitSystemData limitSystemData = GameClient.game_client_.getLimitSystemData((int)GameClient.ELimitSystemType.ELST_TeamMatch);
            if (limitSystemData != null)
            {
                var npcInstructionDic = TGLocalDataManager.GetLocalDataMap<NPCWordInstruction>().m_npcInstructionDic;
                if (npcInstructionDic.ContainsKey(limitSystemData.npc_name_))
                {
                    m_sysUI.ShowWarningBox(npcInstructionDic[limitSystemData.npc_name_]);
                    m_sysUI.SetSkipSelected(m_skipShowWarnBox);
                }
            }
        }

        EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.ELST_TeamMatch);
    }

    /// <summary>
    /// Second stage of the load; it requests the real map and sets progress to full. InitSceneMgr
    /// hides the loading screen later.
    /// </summary>
    private void OnEmptyLevelLoaded(int levelIdx)
    {
        EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(
            "Scene_PVP_GuanDu", OnRealLevelLoaded);
        LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
    }

    /// <summary>
    /// Creates the scene manager only once. A forward entry places the player at the start
    /// position; a return uses the position saved by DestroyScene.
    /// </summary>
    private void OnRealLevelLoaded(string levelName)
    {
        if (m_sceneMgr == null)
        {
            GameObject sceneRoot = GameObject.Find("Scene01");
            m_sceneMgr = new TeamMatchPveSceneMgr(sceneRoot);

            if (m_para.m_bForward)
            {
                m_localPlayerPos = m_sceneMgr.GetStartPos();
            }
            m_sceneMgr.InitPlayerMgr(m_localPlayerPos);
        }

        InitSceneMgr();
    }

    /// <summary>
    /// Refreshes monsters and boss and hides the loading screen; it does nothing until the scene
    /// manager exists.
    /// </summary>
    private void InitSceneMgr()
    {
        if (m_sceneMgr != null)
        {
            RefreshMonster();
            RefreshBoss();
            LoadingUIMgr.GetInstance().ShowLoading(false, true);

            // 返回的时候，切换场景，重新Idel
            if (m_para != null && !m_para.m_bForward)
            {
                CommonBuildingsMgr.getInstance().requestFreshPlayer(false);
            }

            GameClient.Dungeon_Info dungeon = PubMethod.GetDungeonInfo();
            if (dungeon != null)
            {
                // A dungeon status of 1 or 2 opens the result dialog at once on entry.
                if (dungeon.status_ == 1 || dungeon.status_ == 2)
                {
                    ShowReward();
                }
            }
        }
    }

    /// <summary>
    /// Parameters are [result, dungeon id, field id, flag]. Result 0 opens the formation with a
    /// fight command, such as "dungeon_fight_monster 12 3" for dungeon 12 and field 3. Any other
    /// result shows a busy message.
    /// </summary>
    void OnLockMonster(FromServerData data)
    {
        int result = (int)data.m_paraList[0];
        if (result == 0)
        {
            long dungeon_id = (int)data.m_paraList[1];
            long field_id = (int)data.m_paraList[2];
            int flag = (int)data.m_paraList[3];

            string matchPara = string.Format("dungeon_fight_monster {0} {1}", dungeon_id, field_id);
            FormationSysPara tempPara = new FormationSysPara(true, FieldEnterType.BEGIN_TEAMMATCH_BATTLE,
                matchPara, 0, -1, flag);
            GameEvent temEvent = new GameEvent();
            temEvent.EvtType = EventMainType.ChangeSys;
            temEvent.Para = tempPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(temEvent);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("目标正在被其他玩家挑战。");
        }
    }

    /// <summary>
    /// Places every monster of the current dungeon that has display data; it does nothing if the
    /// list, scene manager or data map is missing.
    /// </summary>
    void RefreshMonster()
    {
        List<GameClient.Dungeon_Monster> monsterList = GameClient.getDungeonMonstersList(GameClient.game_client_.dungeon_id_);
        ShowModelFieldDataMap fieldDataMap = TGLocalDataManager.getInstance().GetDataMap<ShowModelFieldDataMap>();
        if (monsterList != null && m_sceneMgr != null && fieldDataMap != null)
        {
            for (int i = 0; i < monsterList.Count; ++i)
            {
                var fieldData = fieldDataMap.GetFieldData(GameClient.ESceneType.ST_D5v5, monsterList[i].field_id_);
                // Monsters with no display entry are logged and skipped, so the others are still
                // shown.
                if (fieldData != ShowModelFieldDataMap.Empty)
                {
                    m_sceneMgr.SetMoster(fieldData, monsterList[i]);
                }
                else
                {
                    EldaRaCore.LogError("Debug：ShowModelFieldDataMap 中找不到怪物信息  " + monsterList[i].field_id_);
                }
            }
        }
    }

    /// <summary>
    /// Parameters are dungeon id, attacker player id and damage. The damage line appears only when
    /// the attacker is found on either team, but the boss is refreshed either way.
    /// </summary>
    void HandleDungeonFightBossResult(int dungeonId, long p_id, int damageVal)
    {
        var info = GetPartner_Pack(p_id);
        if (info != null)
        {
            string strTemp = "[85d8ff]{0}[-]对[ff0000]Boss[-]造成了[ffe957]{1}[-]伤害";
            m_sysUI.ShowWarningStr(string.Format(strTemp, info.playerName_, damageVal));
        }

        RefreshBoss();
    }

    /// <summary>
    /// Updates the boss model and panel, then refreshes items and team boxes even when there is no
    /// boss.
    /// </summary>
    public void RefreshBoss()
    {
        GameClient.Dungeon_Boss boss = GameClient.getDungeonBoss(GameClient.game_client_.dungeon_id_);
        if (boss != null && m_sceneMgr != null)
        {
            ShowModelFieldDataMap fieldDataMap = TGLocalDataManager.getInstance().GetDataMap<ShowModelFieldDataMap>();
            if (fieldDataMap != null)
            {
                var fieldData = fieldDataMap.GetFieldData(GameClient.ESceneType.ST_D5v5, boss.field_id_);
                if (fieldData != ShowModelFieldDataMap.Empty)
                {
                    m_sceneMgr.SetBoss(boss, fieldData);
                    m_sysUI.SetBossBasicData(fieldData.ShowLabelName,
                        PubMethod.GetAtlasByAtlasName(fieldData.UseAtlas, false, false), fieldData.ShowSpriteName);
                }
                else
                {
                    EldaRaCore.LogError("Debug：ShowModelFieldDataMap 中找不到怪物信息  " + boss.field_id_);
                }
            }

            // Max and current HP are cast to int before they reach the UI.
            if (!m_initBossHp)
            {
                m_sysUI.InitBossHpInfo((int)boss.max_hp_, (int)boss.cur_hp_, 1);
                m_initBossHp = true;
            }
            m_sysUI.SetHeroHp((int)boss.cur_hp_, (int)boss.max_hp_);
        }

        RefreshAllUIInfo();
    }

    /// <summary>
    /// Rebuilds one person box per team member from warrior data, and sets the revive countdown and
    /// respawn position for a dead local player.
    /// </summary>
    private void RefreshTeamInfo()
    {
        List<GameClient.KTeamPartner_Pack> teamList = GameClient.game_client_.team_members_;
        if (m_sysUI != null)
        {
            // Reset at each refresh, before the local player's revive countdown is set again
            // below.
            m_sysUI.HideAliveBox();
        }
        long playerId = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
        List<TeamPvePersonBoxData> partList = new List<TeamPvePersonBoxData>();

        if (teamList != null)
        {
            for (int i = 0; i < teamList.Count; i++)
            {
                GameClient.KTeamPartner_Pack partnerPack = teamList[i];

                TeamPvePersonBoxData data = new TeamPvePersonBoxData();
                data.Head = PubMethod.GetPlayerIconMaterialById(partnerPack.head_icon_, true);
                data.PlayerId = partnerPack.p_id_;
                data.PlayerName = partnerPack.playerName_;

                var warrior = GetDungeon_Warrior(partnerPack.p_id_);

                // Set to 0 first, so members with no warrior record or who are alive show no
                // countdown.
                data.RemainAliveTime = 0;

                if (warrior != null)
                {
                    data.Alive = warrior.alive_ != 0;
                    data.ItemList = GetWarriorItemList(warrior, false, true);

                    if (!data.Alive)
                    {
                        // Seconds from server time to revive_at_; for example, a revive 30 seconds
                        // ahead gives 30. A time already passed gives a negative value.
                        data.RemainAliveTime = (int)(GameClient.getDateTime(warrior.revive_at_) - GameClient.server_time).TotalSeconds;
                    }
                }


                if ((long)playerId == partnerPack.p_id_ && !data.Alive)
                {
                    if (m_sysUI != null)
                    {
                        m_sysUI.SetAliveRemainTime(data.RemainAliveTime);
                    }

                    if (m_sceneMgr != null)
                    {
                        // A dead local player is moved back to the scene start position on each
                        // refresh while dead.
                        m_sceneMgr.SetPlayerPos(m_sceneMgr.GetStartPos());
                    }
                }

                partList.Add(data);
            }
        }

        if (m_sysUI != null)
        {
            m_sysUI.SetUpdateTeamInfo(partList);
        }
    }

    /// <summary>
    /// Refreshes items after any reply; code 100 also shows the no-target message.
    /// </summary>
    private void RuneUseRsp(int ret)
    {
        RefreshAllUIInfo();
        if (ret == 100)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有可以使用的目标");
        }
    }

    /// <summary>
    /// Refreshes the local player's item bar and then the team boxes; m_sysUI must already exist.
    /// </summary>
    private void RefreshAllUIInfo()
    {
        long playerId = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
        var warrior = GetDungeon_Warrior(playerId);

        m_sysUI.SetItemList(GetWarriorItemList(warrior, false, true));
        RefreshTeamInfo();
    }

    /// <summary>
    /// Shows seconds until the dungeon closes, clamped at 0. A close time 90 seconds after server
    /// time gives 90, one already past gives 0, and no dungeon info gives 0.
    /// </summary>
    private void SetActivityRemainTime()
    {
        GameClient.Dungeon_Info dungeon = PubMethod.GetDungeonInfo();
        long remainSecond = 0;
        if (dungeon != null)
        {
            remainSecond = (long)(GameClient.getDateTime(dungeon.close_at_) - GameClient.server_time).TotalSeconds;
        }

        if (remainSecond < 0)
        {
            remainSecond = 0;
        }

        m_sysUI.SetRemainTime(remainSecond);
    }

    /// <summary>
    /// Parameters are [source player id, target player id, item id]; the built text goes to the
    /// scrolling warning line.
    /// </summary>
    private void RuneUseShow(FromServerData severData)
    {
        long src = (long)severData.m_paraList[0];
        long target = (long)severData.m_paraList[1];
        int itemId = (int)severData.m_paraList[2];

        var showStr = GetRuneShowWarningStr(src, target, itemId);
        m_sysUI.ShowWarningStr(showStr);
    }

    #region static 灵活调用方法

    /// <summary>
    /// Looks up both names on either team and the item name; missing ones become empty strings.
    /// </summary>
    public static string GetRuneShowWarningStr(long src, long target, int itemId)
    {
        GameClient.KTeamPartner_Pack srcPack = GetPartner_Pack(src);
        GameClient.KTeamPartner_Pack targetPack = GetPartner_Pack(target);
        string srcName = string.Empty;
        if (srcPack != null)
        {
            srcName = srcPack.playerName_;
        }

        string targetName = string.Empty;
        if (targetPack != null)
        {
            targetName = targetPack.playerName_;
        }

        string itemName = string.Empty;

        ItemNormalData itemData = PubMethod.GetItemNormalData(itemId, false);
        if (itemData != null)
        {
            itemName = itemData.ItemName;
        }

        // Default text for items not in ItemWarnDic. Listed items use their own text, formatted
        // only when it contains {0}; for example, 30161 becomes "A used X to revive teammate B"
        // with the colour tags kept.
        string showStr = string.Format("{0}对{1}使用了道具{2}", srcName, targetName, itemName);
        if (ItemWarnDic.ContainsKey(itemId))
        {
            showStr = ItemWarnDic[itemId];
            if (ItemWarnDic[itemId].Contains("{0}"))
            {
                showStr = string.Format(ItemWarnDic[itemId], srcName, targetName, itemName);
            }
        }

        return showStr;
    }
    /// <summary>
    /// Returns one entry per ItemList id, in that order, skipping ids with no item data. A count of
    /// 0 requests the gray icon when useGray is set, and a null warrior gives an empty list.
    /// </summary>
    public static List<ItemNormalData> GetWarriorItemList(GameClient.Dungeon_Warrior warrior, bool isUsed, bool useGray = true)
    {
        List<ItemNormalData> dataList = new List<ItemNormalData>();

        if (warrior != null)
        {
            int itemCount = 0;
            for (int i = 0; i < ItemList.Count; i++)
            {
                itemCount = 0;
                // The first matching slot in item_ wins. Its count is taken only when that index
                // also exists in item_count_, otherwise it stays 0.
                for (int j = 0; j < warrior.item_.Length; j++)
                {
                    if (warrior.item_[j] == ItemList[i])
                    {
                        if (j < warrior.item_count_.Length)
                        {
                            // With isUsed the value comes from item_used_, indexed by the position
                            // in ItemList rather than the matching slot.
                            itemCount = isUsed ? warrior.item_used_[i] : warrior.item_count_[j];
                        }

                        break;
                    }
                }

                var itemData = PubMethod.GetItemNormalData(ItemList[i], itemCount == 0 && useGray);
                if (itemData != null)
                {
                    // The count is written onto the returned item data object after it is fetched.
                    itemData.ItemCount = itemCount;
                    dataList.Add(itemData);
                }
            }
        }
        return dataList;
    }

    /// <summary>
    /// Linear search of the current dungeon's warriors; returns null when the list is missing or no
    /// entry matches.
    /// </summary>
    public static GameClient.Dungeon_Warrior GetDungeon_Warrior(long playerId)
    {
        GameClient.Dungeon_Warrior myBase = null;
        List<GameClient.Dungeon_Warrior> warriorList = GameClient.getDungeonWarriorsList(GameClient.game_client_.dungeon_id_);
        if (warriorList != null)
        {
            for (int i = 0; i < warriorList.Count; i++)
            {
                if (warriorList[i].p_id_ == playerId)
                {
                    myBase = warriorList[i];
                    break;
                }
            }
        }

        return myBase;
    }
    /// <summary>
    /// Searches the blue team and then the red team of the current dungeon; returns null without
    /// dungeon info.
    /// </summary>
    public static GameClient.KTeamPartner_Pack GetPartner_Pack(long playerId)
    {
        GameClient.KTeamPartner_Pack partner = null;
        GameClient.Dungeon_Info dunegonInfo = PubMethod.GetDungeonInfo();
        if (dunegonInfo != null)
        {
            partner = GetPartner_Pack(dunegonInfo.blue_team_id_, playerId);
            if (partner == null)
            {
                partner = GetPartner_Pack(dunegonInfo.red_team_id_, playerId);
            }
        }

        return partner;
    }

    /// <summary>
    /// Linear search of one team's partner list by player id; returns null if the list is missing
    /// or has no match.
    /// </summary>
    public static GameClient.KTeamPartner_Pack GetPartner_Pack(int teamId, long playerId)
    {
        GameClient.KTeamPartner_Pack partner = null;
        List<GameClient.KTeamPartner_Pack> teamList = GameClient.getTeamPartnerList(teamId);
        if (teamList != null)
        {
            for (int i = 0; i < teamList.Count; i++)
            {
                if (teamList[i].p_id_ == playerId)
                {
                    partner = teamList[i];
                    break;
                }
            }
        }

        return partner;
    }

    #endregion

    /// <summary>
    /// Acts only when the tapped name equals the hit or move name. Clearing m_clickHitObj stops a
    /// second hit event from repeating the action, and two empty names do nothing.
    /// </summary>
    void OprClickFuncModel()
    {
        string clickObj = string.Empty;
        // 拖动场景，不触发点击
        if (m_clickHitObj == m_movehitObjName)
        {
            clickObj = m_movehitObjName;
            m_clickHitObj = string.Empty;
        }

        if (!string.IsNullOrEmpty(clickObj) && m_sceneMgr != null)
        {
            if (m_sceneMgr.IsBoss(clickObj))
            {
                long playerId = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
                var warrior = GetDungeon_Warrior(playerId);

                // Counts the local player's 30160 items; this item is needed to challenge the
                // boss.
                int itemCount = 0;
                if (warrior != null)
                {
                    for (int d = 0; d < warrior.item_.Length; d++)
                    {
                        if (warrior.item_[d] == 30160 && d < warrior.item_count_.Length)
                        {
                            itemCount = warrior.item_count_[d];
                            break;
                        }
                    }
                }

                if (itemCount > 0)
                {
                    // A boss fight opens the formation with flag 1 and a command carrying only the
                    // dungeon id.
                    string matchPara = "dungeon_fight_boss " + GameClient.game_client_.dungeon_id_;
                    FormationSysPara tempPara = new FormationSysPara(true, FieldEnterType.BEGIN_TEAMMATCH_BATTLE,
                        matchPara, 0, -1, 1);
                    GameEvent temEvent = new GameEvent();
                    temEvent.EvtType = EventMainType.ChangeSys;
                    temEvent.Para = tempPara;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(temEvent);
                }
                else
                {
                    ItemNormalData itemData = PubMethod.GetItemNormalData(30160, false);
                    PublicDialogSys.GetInstance().ShowFlashDialog(itemData.ItemName + "数量不足,无法挑战Boss！");
                }
            }
            else
            {
                GameClient.Dungeon_Monster monsterData = m_sceneMgr.GetMonsterData(clickObj);
                if (monsterData != null)
                {
                    // Lock requests identify the monster by its position pos_; the server answers
                    // through OnLockMonster, which starts the fight.
                    EldaRaCore.HandleGMCmd(string.Format("dungeon_lock_monster {0} {1}",
                        GameClient.game_client_.dungeon_id_, monsterData.pos_));
                }
            }
        }
    }

    private void ShowReward()
    {
        TeamMatchResultDialog.GetInstance().ShowWinLose();
    }

    /// <summary>
    /// Saves the player position returned by the scene manager before dropping it, so the next
    /// InitPlayerMgr can restore it.
    /// </summary>
    private void DestroyScene()
    {
        if (m_sceneMgr != null)
        {
            m_localPlayerPos = m_sceneMgr.Destoy(m_localPlayerPos);
            m_sceneMgr = null;
        }
    }

    /// <summary>
    /// Removes the UI and result dialog and restores the top UI; the scene is kept here and torn
    /// down only by DestroyScene.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] {
            EventMainType.ChangeSys,
        });

        CommonEventData.SendShowTopUIEvent(true);

        TeamMatchResultDialog.GetInstance().Destroy();
        if (m_sysUI != null)
        {
            m_sysUI.Destroy();
            m_sysUI = null;
        }
    }

    /// <summary>
    /// Ticks UI and scene each frame when they exist.
    /// </summary>
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        if (m_sysUI != null)
        {
            m_sysUI.Update(time);
        }

        if (m_sceneMgr != null)
        {
            m_sceneMgr.Update(time);
        }
    }

    public override void LateUpdateSys(double time)
    {
        base.LateUpdateSys(time);

        if (m_sceneMgr != null)
        {
            m_sceneMgr.LateUpdateSys(time);
        }
    }

    /// <summary>
    /// Handles events only when the base class did not, and marks them handled.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        bool ret = base.HandleMessageImpl(evt);
        if (ret == false)
        {
            if (evt.EvtType == EventMainType.ClickFuncModelEvent)
            {
                ret = true;
                m_clickHitObj = (string)evt.Para;
                // The player's current position decides whether the tapped object must first be
                // walked to.
                Vector3 localPlayer = CommonBuildingsMgr.getInstance().GetLocalPlayerPos(Vector3.zero);
                //是否需要移动
                bool isNeedMove = true;
                if (m_sceneMgr != null)
                {
                    isNeedMove = m_sceneMgr.CheckNeedMove(localPlayer, m_clickHitObj);
                }
                if (!isNeedMove)
                {
                    // If no walk is needed, both names match at once, so OprClickFuncModel acts
                    // immediately; otherwise it waits for the hit event sent on arrival.
                    m_movehitObjName = m_clickHitObj;
                }
                OprClickFuncModel();
            }
            else if (evt.EvtType == EventMainType.HitLocalPlayerEvent)
            {
                ret = true;
                // Arrival on an object supplies the second name; the action fires only if it
                // matches the earlier tap.
                m_movehitObjName = (string)evt.Para;
                OprClickFuncModel();
            }
            else if (evt.EvtType == EventMainType.ChangeSysReal)
            {
                ret = true;

                var para = evt.Para as ChangeSysPara;
                // Keeps the scene when the target is none, this subsystem or the formation, so a
                // return from battle reuses it through InitSceneMgr.
                if (para != null && para.m_targetSys != ESubSys.NONESYS
                    && para.m_targetSys != ESubSys.TeamMatchPveSys
                    && para.m_targetSys != ESubSys.FORMATION)
                {
                    DestroyScene();
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Reports a handler for every event, so the event manager passes all events here.
    /// </summary>
    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        return true;
    }
}
