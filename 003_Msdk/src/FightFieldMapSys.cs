/*
 * Runs the fight-field map mode. EnterSys builds the map and chapter panels and calls
 * loadMapScene, which picks the map record for the Normal or Elite type. That calls OnLevelLoaded
 * to choose the chapter to show and which panel is visible. HandleMessage sends server replies,
 * guide events and the string messages defined below into panel updates, and elite switches are
 * gated by the open checks. Static m_para holds the shared scene parameter across entries, while
 * m_newPara holds only the latest entry's parameter and steers chapter selection. The static
 * helpers read chapter and field tables from TGLocalDataManager and per-field progress from
 * GameClient.game_client_.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 玩法地图系统
/// </summary>
public class FightFieldMapSys : SubSysBase, IEventHandler
{
    #region 事件常量
    /// <summary>
    /// Message strings compared in opreatesysyMessage when a SystemMessageEvent arrives with one of
    /// them as its parameter text.
    /// </summary>
    public static string EXIT_SYSTEM = "Exit";
    public static string CHANGE_MAP_NORMAL = "ChangeNormalMap";
    public static string CHANGE_MAP_ELITE = "ChangeEliteMap";

    public static string EXIT_CHAPTER_PANEL = "CloseChapterPanel";
    public static string CHAPTER_LETTER_ENTER = "ChapterLetterEnter";
    public static string CHANGE_CHAPTER = "ChangeChapter";

    public static string SHOW_CIRCLE = "ShowCircle";

    public static string FORCE_JUMPNormal = "ForceJumpNormal";
    public static string FORCE_JUMPEllite = "ForceJumpEllite";
    #endregion
  
    /// <summary>
    /// Static, so it outlives this instance and is readable through paraData. loadMapScene writes
    /// the chosen difficulty into it, and a return from FIELD keeps it as is.
    /// </summary>
    private static SceneSysPara m_para;
    /// <summary>
    /// Parameter of the most recent entry only; it is null when the entry passed no SceneSysPara.
    /// OnLevelLoaded replaces null with a new SceneSysPara(true) before reading m_lastSys.
    /// </summary>
    private static SceneSysPara m_newPara;
    private UIFightFieldMapPanelScript mapPanel;
    private UIFightFieldChapterPanelScript chapterPanel;

    private FightFieldMapData mapData;
    /// <summary>
    /// Set false whenever the panels are rebuilt. While true, EXIT_SYSTEM only hides the panels and
    /// skips the leave check, the coroutine stop and the return to the previous system.
    /// </summary>
    private bool inLoadingLobbyLevel;
    /// <summary>
    /// Chapter last shown or chosen. OnLevelLoaded, CHANGE_CHAPTER and the node path update it, and
    /// chapterUnlocked receives it to pick which tip to show.
    /// </summary>
    private int currentChapterId;

    private GuideStep m_specialGuide;
    private string m_guideUseBtnName;

    /// <summary>
    /// Map type on display. loadMapScene also writes it to PlayerPrefs under the account and server
    /// prefix from getOnlyStr.
    /// </summary>
    private TGEnum.FightFieldMapType currentMapType = TGEnum.FightFieldMapType.Normal;

    /// <summary>
    /// True while loadMapWait runs, so an OnLevelLoaded during the transition keeps the map panel
    /// shown and the chapter panel hidden.
    /// </summary>
    private bool isPlayingAnimation;

    public FightFieldMapSys()
        : base(ESubSys.FightFieldMapSys)
    {

    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        //玩法三目地图的进入系统参数,公用同一个场景参数
        if (changeSysPara != null)
        {
            // A return from FIELD keeps the stored parameter, and with it the difficulty written
            // by loadMapScene. Any other source, or the first entry, replaces it, and it becomes
            // null if the parameter is not a SceneSysPara.
            if (changeSysPara.m_lastSys != ESubSys.FIELD || m_para == null)
            {
                m_para = changeSysPara as SceneSysPara;
            }
        }

        if (changeSysPara != null && changeSysPara is SceneSysPara)
        {
            m_newPara = changeSysPara as SceneSysPara;
        }
        else
        {
            m_newPara = null;
        }
                
        m_specialGuide = null;
        m_guideUseBtnName = string.Empty;

        // Unity's overloaded == makes a destroyed GameObject compare equal to null, so a panel
        // whose object was destroyed is rebuilt here.
        if (mapPanel == null || mapPanel.gameObject == null)
        {
            mapPanel = new UIFightFieldMapPanelScript();
        }

        // All setup below runs only when the chapter panel has to be created. Entering again while
        // the panel is still alive skips map loading, the entry check and the guide check.
        if (chapterPanel == null || chapterPanel.gameObject == null)
        {
            chapterPanel = new UIFightFieldChapterPanelScript(this);

            //显示策划活动已开启提示
            int fightFieldDbSysType = EldaRaCore.GetIntance().GetDataMgr().sysType;
            if (fightFieldDbSysType == 21 || fightFieldDbSysType == 22)
            {
                chapterPanel.ShowTips(true, fightFieldDbSysType);
            }

            //副本进入系统时设为默认强制章节进入此方法系统计算出显示的章节
            if (m_para != null && m_para.m_bForward)
            {
                // A forward entry opens on the difficulty carried in the parameter rather than the
                // type left over from earlier.
                currentMapType = m_para.m_difficulty;
            } 
           
            inLoadingLobbyLevel = false;
            // This has to follow the creation of chapterPanel, because loadMapScene ends by
            // calling chapterPanel.SetCurOpenBtn.
            loadMapScene(currentMapType);
            //加载小游戏缓存
            EldaRaCore.HandleGMCmd("sceneEventGame " + -1 + " " + 0 + " " + 0);
            
            EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.AT_PLAYMODE);

            GuideSys.GetInstance().CheckGuide(ESubSys.FightFieldMapSys);
        }
    }

    public override void ExitSys()
    {
        base.ExitSys();

        if (chapterPanel != null && chapterPanel.gameObject != null)
        {
            chapterPanel.gameObject.SetActive(false);
        }

        // Both panels are set to null after being hidden and destroyed, so the next EnterSys
        // rebuilds them and reruns the first-entry setup.
        if (chapterPanel != null && chapterPanel.gameObject != null)
        {
            chapterPanel.Destory();
            chapterPanel = null;
        }

        if (mapPanel != null && mapPanel.gameObject != null)
        {
            Object.Destroy(mapPanel.gameObject);
            mapPanel = null;
        }

        ClearAbPool();

        MiniGamesSys.GetInstance().ExitSys();
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        // Mini-games are updated only while the chapter panel's static isStartRandomEvent flag is
        // set.
        if (UIFightFieldChapterPanelScript.isStartRandomEvent)
        {
            MiniGamesSys.GetInstance().UpdateSys(time);
        }
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        // Only these three event types reach HandleMessage. IsHasHandler accepts every event it is
        // asked about.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]{
            EventMainType.FromServer,
            EventMainType.GuideEvent,
            EventMainType.SystemMessageEvent
        });
    }

    /// <summary>
    /// Static total of m_count over the list from the last handleAllSceneEvent. It stays 0 until
    /// one arrives.
    /// </summary>
    public static int randomEventCount = 0;
    public static int GetRandonEventCount()
    {
        return randomEventCount;
    }

    /// <summary>
    /// Returns false on every path, whether or not the event was handled.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromData = evt.Para as FromServerData;
            if (fromData.m_cmd == "HandleEnterSceneCmd")
            {
                //正常不会调这个回包，因为关卡信息已经从登录信息里拿到了，呈现体验流畅性
                
               
            }
            else if (fromData.m_cmd == "HandleGetSceneChestReward" || fromData.m_cmd == "HandleAutoGetFightRewardCmd")
            {
                // The first payload entry is read as a List<PlayerReward>. The chest box is
                // refreshed only while the chapter panel is visible, and the guide advances after
                // either reward command.
                List<GameClient.PlayerReward> reward = fromData.m_paraList[0] as List<GameClient.PlayerReward>;
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(reward);
                if (chapterPanel != null && chapterPanel.gameObject != null && chapterPanel.gameObject.activeSelf)
                {
                    chapterPanel.refreshBox();
                }

                GuideSys.GetInstance().ExcuteNextGuide();
            }
            else if (fromData.m_cmd == "handleAllSceneEvent")
            {
                HandleSceneGameCountStatus((List<GameClient.SEventData>)fromData.m_paraList[0]);
            }
            else if (fromData.m_cmd == "handleNewSceneEvent")
            {
                HandleSceneGameNewStatus((int)fromData.m_paraList[0]);
            }
        }
        else if (evt.EvtType == EventMainType.SystemMessageEvent)
        {
            opreatesysyMessage(evt.Para.ToString());
        }
        else if (evt.EvtType == EventMainType.GuideEvent)
        {
            // Guide events are ignored while the chapter panel is missing, destroyed or hidden.
            if(chapterPanel == null || chapterPanel.gameObject == null || !chapterPanel.gameObject.activeSelf ){
                return false;
            }
            
            GuideEventData eventData = evt.Para as GuideEventData;
            if (eventData == null)
            {
                return false;
            }

            // Setting isGuide makes the ShowRandomEvent call with type -1 run in guide mode.
            // HandleSceneGameNewStatus then clears the flag, so only this one call is affected.
            isGuide = true;
            HandleSceneGameNewStatus(-1);
            // The None, UIGuide and UIDialogGuide states hide the button circle, and FinishGuide
            // shows it again. Other states leave it unchanged.
            if (eventData.Type == EGuideState._None)
            {
                chapterPanel.showBtnCircle(false);
            }
            else if (eventData.Type == EGuideState.FinishGuide)
            {
                chapterPanel.showBtnCircle(true);
            }
            else if (eventData.Type == EGuideState.UIGuide || eventData.Type == EGuideState.UIDialogGuide)
            {
                chapterPanel.showBtnCircle(false);
            }
        }
        return false;
    }

    /// <summary>
    /// Sums m_count over all entries. For example, counts 2 and 3 give 5, which is stored
    /// statically and passed to the panel with the list. An empty list gives 0.
    /// </summary>
    private void HandleSceneGameCountStatus(List<GameClient.SEventData> GameList)
    {
        int count = 0;
        for (int i = 0; i < GameList.Count; i++)
        {
            count = count + GameList[i].m_count;
        }
        randomEventCount = count;
        chapterPanel.SetMiniGamesList(GameList,count);
    }
    private bool isGuide = false;
    private void HandleSceneGameNewStatus(int type)
    {
        chapterPanel.ShowRandomEvent(type, isGuide);
        isGuide = false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return true;
    }

    /// <summary>
    /// Switches to a map type by recording it, loading its map record, copying the record's type
    /// into m_para, rerunning chapter selection and marking the active map button. If the table,
    /// the record, the map panel or m_para is missing, it stops after recording the type and the
    /// PlayerPrefs value.
    /// </summary>
    private void loadMapScene(TGEnum.FightFieldMapType type)
    {
        currentMapType = type;

        // The key is the account name and server id from getOnlyStr followed by "currentMapType".
        PlayerPrefs.SetInt(getOnlyStr() + "currentMapType", (int)currentMapType);

        FightFieldMapDataMap fightFieldMapDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldMapDataMap>();

        if (fightFieldMapDataMap == null)
        {
            return;
        }
        mapData = fightFieldMapDataMap.getMapDataByType(currentMapType);
        if (mapData == null || mapPanel == null || m_para == null)
        {
            return;
        }
        mapPanel.data = mapData;
        m_para.m_difficulty = mapData.type;
        // OnLevelLoaded does not read its argument, so an empty name is enough.
        OnLevelLoaded(string.Empty);
        
        chapterPanel.SetCurOpenBtn(currentMapType);
    }

    /// <summary>
    /// 场景加载结束
    /// </summary>
    /// <param name="levelName"></param>
    public void OnLevelLoaded(string levelName)
    {
        // The map panel is shown instead of the chapter panel when the parameter forbids opening
        // the chapter panel or a map switch is being animated. With m_para null, panel visibility
        // is left unchanged.
        if (m_para != null)
        {
            opreateUI(m_para.forceNotOpenChapterPanel || isPlayingAnimation);
        }

        //普通模式场景参数乱跳为专家，判定为从 make 或 lobby 跳进来的才重新算是否有新章节
        FightFieldChapterData _data = getNewChapterData();
        if (m_newPara == null)
        {
            m_newPara = new SceneSysPara(true);
        }
        // The newest chapter is taken only when entering from other systems; returning from
        // PREPARE or FIELD keeps the current chapter (the newest while none was chosen yet, as
        // after a first battle entered without the map) and clears m_lastSys so that only the
        // first load after returning is treated this way.
        if (m_newPara.m_lastSys != ESubSys.PREPARE && m_newPara.m_lastSys != ESubSys.FIELD && _data != null)
        {
            currentChapterId = _data.id;
        }
        else
        {
            m_newPara.m_lastSys = ESubSys.NONESYS;
            _data = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>().getChapterById(currentChapterId) ?? _data;
        }

        moveToChapter(currentChapterId);

        if (chapterPanel != null && chapterPanel.gameObject != null && chapterPanel.gameObject.activeSelf)
        {
            // A positive m_nodeId targets a node. The chapter id is then parsed as an integer from
            // the scene's name, and the panel opens on that node.
            if (m_para != null && m_para.m_nodeId > 0)
            {
                GameClient.SSceneData _scene = GameClient.game_client_.getSceneData(m_para.m_sceneId);
                if (_scene != null)
                {
                    currentChapterId = int.Parse(_scene.sceneName_);
                }
                _data = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>().getChapterById(currentChapterId);

                chapterPanel.setData(_data,m_para.m_nodeId);
            }
            else
            {
                chapterPanel.setData(_data);
            }
        }

        // Each new chapter is announced once per account and server. The key is the getOnlyStr
        // prefix plus the chapter id, and it is written before the popup so later loads skip it.
        FightFieldChapterData hasNewChapterData = hasNewChapter();
        if (hasNewChapterData != null && !PlayerPrefs.HasKey(getOnlyStr() + hasNewChapterData.id.ToString()))
        {
            PlayerPrefs.SetInt(getOnlyStr() + hasNewChapterData.id.ToString(), 1);

            UIFightFieldNewChapterPanelScript newChapterPanel = new UIFightFieldNewChapterPanelScript();
            newChapterPanel.setContent(hasNewChapterData.name);
        }

        // Every completed load, including each map switch, unloads unused assets and forces a full
        // garbage collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 切换地图与章节界面的显示
    /// </summary>
    /// <param name="showMap"></param>
    private void opreateUI(bool showMap)
    {
        if (mapPanel != null && mapPanel.gameObject != null)
        {
            mapPanel.gameObject.SetActive(showMap);
        }

        if (chapterPanel != null && chapterPanel.gameObject != null)
        {
            chapterPanel.gameObject.SetActive(!showMap);
        }
    }
    
    /// <summary>
    /// 记录当前章节
    /// </summary>
    /// <param name="chapterId"></param>
    private void moveToChapter(int chapterId)
    {
        currentChapterId = chapterId;
    }

    /// <summary>
    /// Opens the chapter panel for the chapter only if chapterUnlocked passes. Otherwise the UI
    /// stays as it is, and chapterUnlocked has already shown the reason as a flash tip.
    /// </summary>
    private void showChapter(FightFieldChapterData _data)
    {
        if (!chapterUnlocked(_data.id, currentChapterId))
        {
            return;
        }
        opreateUI(false);
        chapterPanel.setData(_data);
    }

    /// <summary>
    /// 强制跳转章节
    /// </summary>
    /// <param name="type"></param>
    private void forceJumpToChapter(TGEnum.FightFieldMapType type)
    {
        // Does nothing when the requested type is already shown. Otherwise it switches to the
        // opposite of the current type at once, without the animated coroutine. Only a switch away
        // from Normal goes through the elite open check.
        if (currentMapType != type)
        {
            if (currentMapType == TGEnum.FightFieldMapType.Normal)
            {
                // The server-closed text comes first and is replaced by the unopened warning when
                // the open condition is not met. Any non-empty tip blocks the switch.
                string tip = PubMethod.IsServerCloseSys(GameClient.ELimitSystemType.AT_FIELD_ELITE, false);
                GameClient.SLimitSystemData limitSystemData = NewSysOpenDialog.GetInstance().CheckOpen(GameClient.ELimitSystemType.AT_FIELD_ELITE);
                if (limitSystemData != null)
                {
                    tip = PubMethod.GetUnOpenWarningString(limitSystemData);
                }

                if (!string.IsNullOrEmpty(tip))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(tip);
                    return;
                }
            }
            loadMapScene(currentMapType == TGEnum.FightFieldMapType.Elite ? TGEnum.FightFieldMapType.Normal : TGEnum.FightFieldMapType.Elite);
        }
    }

    /// <summary>
    /// 操作地图章节系统事件处理函数
    /// </summary>
    /// <param name="message"></param>
    private void opreatesysyMessage(string message)
    {
        if (message == EXIT_SYSTEM)
        {
            mapPanel.gameObject.SetActive(false);
            chapterPanel.gameObject.SetActive(false);
            if (!inLoadingLobbyLevel)
            {
                // 模块离开检查
                EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.AT_PLAYMODE);

                EldaRaCore.GetIntance().StopAllCoroutine();

                //战斗模块的通用返回操作，暂时放在LeaveSys之后，保证GuideMask等功能能够正常执行
                PubMethod.NormalBackToLastSysCall();
            }
        }
        else if (message == CHANGE_MAP_NORMAL)
        {
            // Switching to Normal needs no open check and runs as the animated coroutine.
            EldaRaCore.GetIntance().StartCoroutine(loadMapWait(TGEnum.FightFieldMapType.Normal));
        }
        else if (message == CHANGE_MAP_ELITE)
        {
            // The same elite gate as in forceJumpToChapter. If the resulting tip is empty the
            // switch is animated; otherwise the tip is flashed and nothing changes.
            string tip = PubMethod.IsServerCloseSys(GameClient.ELimitSystemType.AT_FIELD_ELITE, false);
            GameClient.SLimitSystemData limitSystemData = NewSysOpenDialog.GetInstance().CheckOpen(GameClient.ELimitSystemType.AT_FIELD_ELITE);
            if (limitSystemData != null)
            {
                tip = PubMethod.GetUnOpenWarningString(limitSystemData);
            }

            if (string.IsNullOrEmpty(tip))
            {
                EldaRaCore.GetIntance().StartCoroutine(loadMapWait(TGEnum.FightFieldMapType.Elite));
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(tip);
            }
            
        }
        else if (message == EXIT_CHAPTER_PANEL)
        {
            opreateUI(true);
        }
        else if (message == CHAPTER_LETTER_ENTER)
        {
            chapterPanel.enterLetterFightField();
        }
        else if (message == CHANGE_CHAPTER)
        {
            // Copies the panel's current chapter into currentChapterId, so a later OnLevelLoaded
            // on the return path reopens that chapter.
            moveToChapter(chapterPanel.getCurrentChapterId());
        }
        else if (message == SHOW_CIRCLE)
        {
            chapterPanel.showBtnCircle(true);
        }
        else if (message == FORCE_JUMPNormal)
        {
            forceJumpToChapter(TGEnum.FightFieldMapType.Normal);
        }
        else if (message == FORCE_JUMPEllite)
        {
            forceJumpToChapter(TGEnum.FightFieldMapType.Elite);

            // Only the elite jump advances the guide, and it does so even when the switch was
            // blocked or not needed.
            GuideSys.GetInstance().ExcuteNextGuide();
        }
    }

    /// <summary>
    /// 切换地图协成，等待动画结束执行
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private IEnumerator loadMapWait(TGEnum.FightFieldMapType type)
    {
        // The new map loads 0.8 s after the start animation, while isPlayingAnimation keeps the
        // map panel in front. The end animation and the guide step follow 1.2 s later, about 2 s
        // in all. WaitForSeconds uses scaled time.
        isPlayingAnimation = true;
        mapPanel.changeTypeStart();
        yield return new WaitForSeconds(0.8f);

        loadMapScene(type);

        yield return new WaitForSeconds(1.2f);

        mapPanel.changeTypeEnd();
        
        GuideSys.GetInstance().ExcuteNextGuide();

        isPlayingAnimation = false;
    }

    /// <summary>
    /// 章节是否解锁
    /// </summary>
    /// <param name="chapterId"></param>
    /// <param name="curChapterId"></param>
    /// <returns></returns>
    public static bool chapterUnlocked(int chapterId, int curChapterId, bool showTip = true)
    {
        // Checks in order: missing table data means locked with no tip, then the player level,
        // then whether any field of the chapter is in an opened state. If every field is closed,
        // the tip depends on the prerequisite chapter given by unlockChapterId.
        string strTip = string.Empty;
        FightFieldChapterDataMap fightFieldChapterDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();
        if (fightFieldChapterDataMap == null)
        {
            return false;
        }
        FightFieldChapterData curChapterData = fightFieldChapterDataMap.getChapterById(chapterId);
        if (curChapterData == null)
        {
            return false;
        }

        //玩家等级判断
        if (GameClient.game_client_.player_.player_level_ < curChapterData.unlockLevel)
        {
            if (showTip)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("玩家 " + curChapterData.unlockLevel + " 级解锁");
            }
            return false;
        }

        FightFieldDataMap fightFieldDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>();
        if (fightFieldDataMap == null)
        {
            return false;
        }
        List<FightFieldData> fieldList = fightFieldDataMap.getFieldsByChapterId(chapterId);
        if (fieldList == null)
        {
            return false;
        }

        // 该章任一关卡开放，该章开放
        for (int i = 0; i < fieldList.Count; i++)
        {
            if(fieldList[i] == null){
                continue;
            }
            byte bNewMedal = 0;
            byte bOldMedal = 0;
            int nNewChallengeTime = 0;
            int nOldChallengeTime = 0;
            GameClient.game_client_.getUserFieldData(fieldList[i].id, ref bNewMedal, ref bOldMedal, ref nNewChallengeTime,
                ref nOldChallengeTime);
            // The field's open state arrives through the new challenge-time value and is cast to
            // EFieldOpenState.
            GameClient.EFieldOpenState openState = (GameClient.EFieldOpenState)nNewChallengeTime;
            if (openState == GameClient.EFieldOpenState.ST_NO_OPEN_OPEN
                || openState == GameClient.EFieldOpenState.ST_OPENED
                || openState == GameClient.EFieldOpenState.ST_OPENED_FIRST)
            {
                return true;
            }
        }

        //处理所有关卡都未开启的提示
        FightFieldChapterData unlockChapterData = fightFieldChapterDataMap.getChapterById(curChapterData.unlockChapterId);
        // A chapter with no valid prerequisite is reported with the generic not-unlocked tip.
        if (unlockChapterData == null)
        {
            if (showTip)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("章节未解锁");
            }
            return false;
        }
        //提示解锁章节全部通关
        strTip = "通过本关全部关卡才可开启";
        
        //提示解锁章节通关
        if (curChapterData.unlockChapterId != curChapterId)
        {
            // When the prerequisite is not the current chapter, its last field decides the tip.
            // Last() needs that chapter to have at least one field.
            int nLastFullFightId = fightFieldDataMap.getFieldsByChapterId(curChapterData.unlockChapterId).Last().id;
            byte bNewMedal = 0;
            byte bOldMedal = 0;
            int nNewChallengeTime = 0;
            int nOldChallengeTime = 0;
            GameClient.game_client_.getUserFieldData(nLastFullFightId, ref bNewMedal, ref bOldMedal, ref nNewChallengeTime,
                ref nOldChallengeTime);
            GameClient.EFieldOpenState openState = (GameClient.EFieldOpenState)nNewChallengeTime;
            // A last field with no medal that cannot be challenged, or whose state is -1, switches
            // the tip to name the prerequisite chapter. Otherwise the "clear all fields of this
            // chapter" tip stays.
            if (bNewMedal <= 0 && (openState == GameClient.EFieldOpenState.ST_OPENED_CAN_NOT_CHALLENGE ||
                                   openState == GameClient.EFieldOpenState.ST_NO_OPEN_CAN_NOT_CHALLENGE
                                   || (int)openState == -1))
            {

                string title = "普通关卡";
                FightFieldMapDataMap mapDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldMapDataMap>();
                if (mapDataMap != null)
                {
                    FightFieldMapData mapData = mapDataMap.getMapDataByID(unlockChapterData.mapId);
                    if (mapData != null && mapData.type == TGEnum.FightFieldMapType.Elite)
                    {
                        title = "精英关卡";
                    }
                }
                // Only the part of the prerequisite's name before its first space is used, so a
                // name like "Ch1 Start" gives "Ch1". The name must contain a space.
                int index = unlockChapterData.name.IndexOf(" ");
                strTip = "需通关" + title + unlockChapterData.name.Substring(0, index) + "才可开启";
            }
        }

        if (showTip)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(strTip);
        }
        return false;
    }

    /// <summary>
    /// Adds up bNewMedal over every field of the chapter. Fields with 3, 2 and 0 medals give 5.
    /// </summary>
    public static int chapterStarNum(int chapterId)
    {
        int starNum = 0;
        List<FightFieldData> fieldList = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(chapterId);
        for (int i = 0; i < fieldList.Count; i++)
        {
            byte bNewMedal = 0;
            byte bOldMedal = 0;
            int nNewChallengeTime = 0;
            int nOldChallengeTime = 0;
            GameClient.game_client_.getUserFieldData(fieldList[i].id, ref bNewMedal, ref bOldMedal, ref nNewChallengeTime,
                ref nOldChallengeTime);
            starNum += bNewMedal;
        }
        return starNum;
    }

    /// <summary>
    /// 获取最新的数据章节
    /// </summary>
    /// <returns></returns>
    public FightFieldChapterData getNewChapterData()
    {
        // Starts from the first chapter of the current map, which gets no unlock check, and keeps
        // the unlocked chapter with the highest id. Checks run without tips. mapData must already
        // be set by loadMapScene.
        FightFieldChapterDataMap fightFieldChapterDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();

        if (fightFieldChapterDataMap == null)
        {
            return null;
        }

        List<FightFieldChapterData> chapterList = fightFieldChapterDataMap.getChaptersByMapId(mapData.id);
        if (chapterList.Count == 0)
        {
            return null;
        }

        FightFieldChapterData _data = chapterList[0];
        for (int i = 1; i < chapterList.Count; i++)
        {
            bool isunlock = chapterUnlocked(chapterList[i].id, currentChapterId,false);
            if (isunlock && chapterList[i].id > _data.id)
            {
                _data = chapterList[i];
            }
        }
        // After a battle, when m_para was entered from the lobby, the picked chapter may be
        // swapped. If its first field is ST_NO_OPEN_OPEN and already has a medal, the chapter
        // whose id is one lower is returned when it exists, so picked id 5 returns chapter 4.
        if (m_newPara != null && m_newPara.m_lastSys == ESubSys.FIELD && m_para.m_lastSys == ESubSys.LOBBY)
        {
            List<FightFieldData> fightFieldList = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(_data.id);
            byte bNewMedal = 0;
            byte bOldMedal = 0;
            int nNewChallengeTime = 0;
            int nOldChallengeTime = 0;
            GameClient.game_client_.getUserFieldData(fightFieldList[0].id, ref bNewMedal, ref bOldMedal, ref nNewChallengeTime,
                ref nOldChallengeTime);
            GameClient.EFieldOpenState openState = (GameClient.EFieldOpenState)nNewChallengeTime;
            if (openState == GameClient.EFieldOpenState.ST_NO_OPEN_OPEN && bNewMedal > 0)
            {
                int lastChapterId = _data.id - 1;
                FightFieldChapterData lastChapter = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>().getChapterById(lastChapterId);
                if (lastChapter != null)
                {
                    return lastChapter;
                }
            }
        }
        return _data;
    }

    //有新章节？
    public FightFieldChapterData hasNewChapter()
    {
        // Scans every chapter except index 0 in table order. It returns the first one whose first
        // field is ST_NO_OPEN_OPEN with no medal yet, and null if there is none. Chapters without
        // fields are skipped.
        byte bNewMedal = 0;
        byte bOldMedal = 0;
        int nNewChallengeTime = 0;
        int nOldChallengeTime = 0;

        List<FightFieldChapterData> chapterList = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>().dataList;
        for (int i = 1; i < chapterList.Count; i++)
        {
            List<FightFieldData> fightFieldList = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(chapterList[i].id);
            if (fightFieldList == null || fightFieldList.Count <= 0)
            {
                continue;
            }
            GameClient.game_client_.getUserFieldData(fightFieldList[0].id, ref bNewMedal, ref bOldMedal, ref nNewChallengeTime,
                ref nOldChallengeTime);
            GameClient.EFieldOpenState openState = (GameClient.EFieldOpenState)nNewChallengeTime;
            if (openState == GameClient.EFieldOpenState.ST_NO_OPEN_OPEN && bNewMedal <= 0)
            {
                return chapterList[i];
            }
        }
        return null;
    }

    public static SceneSysPara paraData()
    {
        return m_para;
    }

    public static string getOnlyStr()
    {
        // Prefix for the PlayerPrefs keys used here: the account name followed by the server id,
        // or 0 when no gate is set. Account "abc" on server 12 gives "abc12".
        int server_id_ = 0;
        if (EldaRaCore.GetIntance().GetDataMgr().cur_gate_ != null)
        {
            server_id_ = EldaRaCore.GetIntance().GetDataMgr().cur_gate_.server_id_;
        }

        return EldaRaCore.GetIntance().account_name_ + server_id_;
    }

    /// <summary>
    /// 有红点？
    /// </summary>
    /// <returns></returns>
    public static bool hadRedPoint()
    {
        // Stops at the first chapter that has a red point. It is false for a missing table or an
        // empty chapter list.
        FightFieldChapterDataMap fightFieldChapterDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();
        if (fightFieldChapterDataMap == null)
        {
            return false;
        }
        List<FightFieldChapterData> chapterList = fightFieldChapterDataMap.dataList;
        for (int i = 0; i < chapterList.Count; i++) 
        {
            if (chapterHadRedPoint(chapterList[i].id))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 有红点？
    /// </summary>
    /// <returns></returns>
    private static bool chapterHadRedPoint(int chapterId)
    {
        // A chapter shows a red point when its chest can be claimed, or when any field that has
        // items reports nOldChallengeTime 1. A chapter without scene data never shows one.
        FightFieldChapterData chapterData = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>().getChapterById(chapterId);
        if (chapterData == null)
        {
            return false;
        }
        
        byte stars = 0;
        byte starsTotal = 0;
        GameClient.SSceneData _scene = GameClient.game_client_.getSceneData(chapterData.id.ToString());
        if (_scene == null)
        {
            return false;
        }
        GameClient.game_client_.getSceneTotalStar(_scene.scene_data_id_, ref stars, ref starsTotal);

        //宝箱有值且可领取
        byte stage = GameClient.game_client_.getSceneChestState(_scene.scene_data_id_);
        // All stars earned and chest state 0 count as claimable. For example, 9 of 9 stars counts,
        // and so does a scene reporting 0 of 0.
        bool isReward = (stars >= starsTotal && stage == 0);
        if (isReward)
        {
            return true;
        }

        List<FightFieldData> fightFieldList = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(chapterData.id);
        for (int i = 0; i < fightFieldList.Count; i++)
        {
            if (fightFieldList[i].items.Count <= 0)
            {
                continue;
            }
            byte bNewMedal = 0;
            byte bOldMedal = 0;
            int nNewChallengeTime = 0;
            int nOldChallengeTime = 0;
            GameClient.game_client_.getUserFieldData(fightFieldList[i].id, ref bNewMedal, ref bOldMedal, ref nNewChallengeTime,
                ref nOldChallengeTime);
            //精英共享资源有次数,新开放
            if (nOldChallengeTime == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 清理一些本系统不用的缓存，以防后面又误用造成报错
    /// </summary>
    void ClearAbPool()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FightFieldMapSys/FightFieldChapterPanel");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FieldSys/BattleSystem");
    }
}
