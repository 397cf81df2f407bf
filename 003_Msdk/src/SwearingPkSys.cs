/*
 * Runs a two-sided card duel between the player, on the left, and an AI opponent, on the right,
 * inside its own loaded scene. Server replies arrive through HandleMessage and fill the play
 * count, hp, pack state and cost. UI messages arrive as SystemMessageEvent strings and are
 * dispatched by opreatesysyMessage, which also receives events this class posts to itself. A match
 * runs START_GAME, COUNTDOWN and BEGIN_FIGHT, then rounds of DISCARD, CARD_RESULT and NEW_BEGIN
 * until the panel reports the end; endGame then asks the server to settle, and the settle reply
 * opens the result panel. currentPlayerIsWin judges each round from the left player's side, and
 * GetShouldDisCard picks the AI's card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Collections;
using Phantom;
using static GameClient;
using ProtoBuf;

/// <summary>
/// Acts as both a sub-system and an event handler. The constructor and RegisterHandler both
/// subscribe to the same three event types.
/// </summary>
public class SwearingPkSys : SubSysBase, IEventHandler
{
    /// <summary>
    /// Static, so the getLectureSysInfo request in GetInstance is sent at most once per run, not
    /// once per instance.
    /// </summary>
    private static bool m_isFrist = false;

    /// <summary>
    /// Set by the constructor and again on each EnterSys. GetInstance returns it, so it stays null
    /// until the first instance is built.
    /// </summary>
    private static SwearingPkSys swearingPkSys;

    private const string Scene_Name = "Scene_WD2System";
    /// <summary>
    /// These message keys are compared by value in opreatesysyMessage, so senders must post exactly
    /// these strings as the event parameter.
    /// </summary>
    public static string EXIT_SYSTEM = "swearingExitSystem";
    public static string START_GAME = "swearingStartGame";
    public static string COUNTDOWN = "swearingCountDownOver";
    public static string EXIT_GAME = "swearingExitGame";
    public static string DISCARD = "swearingDiscard";
    public static string AI_DISCARD = "swearingAiDiscard";
    public static string FORCE_DISCARD = "swearingForceDiscard";
    public static string CARD_RESULT = "swearingDiscardResult";

    /// <summary>
    /// BEGIN_FIGHT starts the first round with a random first mover. NEW_BEGIN starts each later
    /// round after a 1.5 second delay.
    /// </summary>
    public static string BEGIN_FIGHT = "swearingBeginFight";
    public static string NEW_BEGIN = "swearingNEWBeginFight";

    /// <summary>
    /// Also handled as messages: each plays the matching shake clip on cameraAnimation, so it needs
    /// OnLevelLoaded to have set that field.
    /// </summary>
    public const string Scene_ShakeLong = "Scene_shakelong";
    public const string Scene_ShakeShort = "Scene_Shakeshort";
    /// <summary>
    /// Written by currentPlayerIsWin while judging a round. Ties set TS_Save; otherwise it is
    /// TS_Flash when the winning card is a skill card and TS_Extend when it is not.
    /// </summary>
    public ThemeStatus themeStatus = ThemeStatus.TS_Flash;
    /// <summary>
    /// Real type of the winning card from the latest judgement. Ties leave it unchanged.
    /// </summary>
    public TGEnum.RealSwearingCardType themeType;
    /// <summary>
    /// Last string passed to opreatesysyMessage. It is stored before any branch runs, so
    /// unrecognised keys are kept too.
    /// </summary>
    public string saveMessage = string.Empty;
    UISwearingPKStartPanelScript startPanel;
    public UISwearingPKPanelScript pkPanel;

    /// <summary>
    /// The only assignment is in OnLevelLoaded, and ExitSys clears it, so shake messages and
    /// startNewRound depend on the scene being loaded.
    /// </summary>
    public Animation cameraAnimation;
    /// <summary>
    /// When set, the next settle result is shown as a loss, and the flag is cleared there.
    /// </summary>
    public bool isExit;

    private ChangeSysPara changeSysPara;

    // info from server
    int canPlayTime;
    /// <summary>
    /// Raw value from the lecture info reply. GetPackStatus is the only way it is read out.
    /// </summary>
    int packIsFill;
    /// <summary>
    /// Latest cost from the server, refreshed by both the info reply and handleDealCards.
    /// </summary>
    public int cost;
    /// <summary>
    /// Starting hp handed to each new PK panel in startGame.
    /// </summary>
    int playerHp;
    /// <summary>
    /// True when the left player won the latest decided round; ties leave it unchanged. It decides
    /// which side tellSomeoneDiscard is pointed at and which result code endGame sends.
    /// </summary>
    bool lastPlayerWin = false;
    /// <summary>
    /// Created by CoundDown and destroyed on BEGIN_FIGHT or in ExitSys. UpdateSys ticks it every
    /// frame while it exists.
    /// </summary>
    UISwearingPKStartCountdownScript countDown;

    TGEnum.RealSwearingCardType m_cardType;

    public TGEnum.RealSwearingCardType CardType
    {
        get { return m_cardType; }
        set { m_cardType = value; }
    }

    public int GetPackStatus()
    {
        return packIsFill;
    }
    /// <summary>
    /// Remaining plays are canPlayTime minus the player's play_lecture_times_. For example, 3
    /// allowed and 3 played gives 0 and returns false, while 3 allowed and 1 played gives 2 and
    /// returns true.
    /// </summary>
    public bool IsRed()
    {
        if ((canPlayTime - GameClient.game_client_.player_.play_lecture_times_) <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Registers for server, alert and system message events as soon as it is built, and publishes
    /// itself as the static instance.
    /// </summary>
    public SwearingPkSys() : base(ESubSys.SwearingPkSys)
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] {
            EventMainType.FromServer,EventMainType.CommonAlertWinEvent,EventMainType.SystemMessageEvent
        });
        swearingPkSys = this;
    }
    public override void EnterSys(double time, ChangeSysPara _changeSysPara)
    {
        // The loading screen is shown at full progress and stays up until OnLevelLoaded hides it
        // after the scene load finishes.
        LoadingUIMgr.GetInstance().ShowLoading(true,true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
        swearingPkSys = this;


        base.EnterSys(time, _changeSysPara);
        // Kept for OnLevelLoaded, which checks it once the scene is ready.
        changeSysPara = _changeSysPara;

        show();

        GuideSys.GetInstance().CheckGuide(ESubSys.SwearingPkSys, null, false);
    }
    /// <summary>
    /// The first call from anywhere also asks the server for lecture info. The reply is handled in
    /// HandleMessage and fills the play and cost fields.
    /// </summary>
    public static SwearingPkSys GetInstance()
    {
        if (!m_isFrist)
        {
            m_isFrist = true;
            EldaRaCore.HandleGMCmd("getLectureSysInfo");
        }
        return swearingPkSys;
    }
    /// <summary>
    /// Forwards the per-frame tick to the PK panel and the countdown, each only while it exists.
    /// </summary>
    public override void UpdateSys(double time)
    {
        if (pkPanel != null)
        {
            pkPanel.update();
        }
        if (countDown != null)
        {
            countDown.update();
        }
    }
    /// <summary>
    /// Tears down the countdown and both panels, then releases the start panel's asset bundle.
    /// cameraAnimation is dropped first, so the old scene's camera is no longer referenced.
    /// </summary>
    public override void ExitSys()
    {
        cameraAnimation = null;

        base.ExitSys();
        if (countDown != null)
        {
            countDown.destroy();
            countDown = null;
        }
        if (startPanel != null)
        {
            startPanel.destroy();
        }
        startPanel = null;

        if (pkPanel != null)
        {
            pkPanel.destroy();
        }
        pkPanel = null;

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SwearingPKSys/SwearingPKStartPanel");
    }



    /// <summary>
    /// Requests fresh lecture info on every entry. It reuses the start panel only if its GameObject
    /// still exists, then starts the async scene load.
    /// </summary>
    private void show()
    {
        EldaRaCore.HandleGMCmd("getLectureSysInfo");

        if (startPanel == null || startPanel.gameObject == null)
        {
            startPanel = new UISwearingPKStartPanelScript();
        }

        loadScene();
    }

    /// <summary>
    /// Reads the theme from the PK panel, so a match panel must exist.
    /// </summary>
    public TGEnum.RealSwearingCardType GetCurrTitl()
    {
        return pkPanel.currntTheme;
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer, EventMainType.CommonAlertWinEvent, 
            EventMainType.SystemMessageEvent});
    }
    /// <summary>
    /// Every path returns false, including ignored commands and the empty alert branch.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {

        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromServ = evt.Para as FromServerData;
            if (fromServ.m_cmd == "HandleSendLectureSysInfoCmd")
            {
                // The info reply's parameter list is read by position: hp, allowed plays, pack
                // state, then cost. The start panel and PK panel are refreshed only if they exist.
                playerHp = (int)fromServ.m_paraList[0];
                canPlayTime = (int)fromServ.m_paraList[1];
                packIsFill = (int)fromServ.m_paraList[2];
                cost = (int)fromServ.m_paraList[3];
                if (startPanel != null)
                {
                    startPanel.setInfo(canPlayTime);
                }
                if (pkPanel != null)
                {
                    pkPanel.refreshCost(cost);
                }
            }
            else if (fromServ.m_cmd == "HandleSettleFightResultCmd")
            {
                // A settle reply that arrives with no PK panel is ignored. Otherwise the two
                // reward lists go to opreateResult.
                if (pkPanel == null)
                {
                    return false;
                }

                opreateResult((List<PlayerReward>)fromServ.m_paraList[0], (List<PlayerReward>)fromServ.m_paraList[1]);
            }
            else if (fromServ.m_cmd == "handleDealCards")
            {
                // Cost is stored before the panel check, so it is kept even when no match is open.
                cost = (int)fromServ.m_paraList[1];
                if (pkPanel == null)
                {
                    return false;
                }
                // A status of 0 at index 2 means the deal went through, so cost and hand are
                // refreshed. Any other value re-shows the player's cards and flashes the
                // insufficient-diamonds dialog.
                if ((int)fromServ.m_paraList[2] == 0)
                {
                    if (pkPanel != null)
                    {
                        pkPanel.refreshCost(cost);
                        pkPanel.leftPlayer.RefreshAllCard();
                    }
                }
                else
                {
                    if (pkPanel != null)
                    {
                        pkPanel.leftPlayer.showCard();
                    }
                    PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足");                    
                }
            }
        }
        else if (evt.EvtType == EventMainType.SystemMessageEvent)
        {
            // System message payloads are converted with ToString and routed by string key.
            opreatesysyMessage(evt.Para.ToString());
        }
        else if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {

        }
        return false;
    }
    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    void loadScene()
    {
        EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(Scene_Name, OnLevelLoaded);
    }


    private void OnLevelLoaded(string levelName)
    {
        if (changeSysPara != null)
        {

        }
        // Hides the loading screen, finds the Camera under Scene01 and starts its idle clip; this
        // is the only place cameraAnimation is assigned.
        LoadingUIMgr.GetInstance().ShowLoading(false, true);

        UnityEngine.GameObject sceneRoot = UnityEngine.GameObject.Find("Scene01");
        UnityEngine.GameObject cameraGo = TGCommonFunc.GetGameObjectByName(sceneRoot, "Camera");

        cameraAnimation = cameraGo.GetComponent<Animation>();
        cameraAnimation.Play("WD2System_DefaultCamera_Idle");

    }

    /// <summary>
    /// Counts outstanding ShowBlackScreen calls so that nested callers share one overlay. Two shows
    /// and one hide leave it visible; the second hide turns it off.
    /// </summary>
    int blackScreenIndex = 0;
    public void ShowBlackScreen()
    {
        UnityEngine.GameObject sceneRoot = UnityEngine.GameObject.Find("Scene01");
        UnityEngine.GameObject ga = TGCommonFunc.GetGameObjectByName(sceneRoot, "FX_S_Plane01");
        if (ga != null)
        {
            ga.SetActive(true);
        }
        blackScreenIndex++;
    }
    public void HideBlackScreen()
    {
        // The overlay is deactivated only when the count reaches zero or below. The count is then
        // clamped to 0, so extra hides do not build up a negative balance.
        blackScreenIndex--;
        if (blackScreenIndex <= 0)
        {
            UnityEngine.GameObject sceneRoot = UnityEngine.GameObject.Find("Scene01");
            UnityEngine.GameObject ga = TGCommonFunc.GetGameObjectByName(sceneRoot, "FX_S_Plane01");
            if (ga != null)
            {
                ga.SetActive(false);
            }
            blackScreenIndex = 0;
        }
    }
    /// <summary>
    /// Refuses to start when no plays remain. Otherwise it hides the start panel, replaces any PK
    /// panel with a new hidden one seeded with playerHp, and posts COUNTDOWN through the event
    /// manager so that it returns to opreatesysyMessage.
    /// </summary>
    void startGame()
    {
        if (GameClient.game_client_ != null && GameClient.game_client_.player_ != null)
        {
            // Uses the same remaining-plays rule as IsRed. The check is skipped entirely when the
            // game client or player is unavailable.
            if ((canPlayTime - GameClient.game_client_.player_.play_lecture_times_) <= 0)
            {

                PublicDialogSys.GetInstance().ShowFlashDialog("今日已达上限");

                return;
            }
        }

        if (startPanel != null && null != startPanel.gameObject)
        {
            startPanel.gameObject.SetActive(false);
        }
        // Any earlier PK panel is destroyed, so each match starts from a fresh panel that stays
        // hidden until BEGIN_FIGHT shows it.
        if (pkPanel != null)
        {
            pkPanel.destroy();
        }
        pkPanel = new UISwearingPKPanelScript();
        if (null != pkPanel.gameObject)
        {
            pkPanel.gameObject.SetActive(false);
        }
        pkPanel.setBaseData(playerHp);

        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = COUNTDOWN;

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        // Lowers the black screen count by one; the overlay goes away only if no other show is
        // pending.
        HideBlackScreen();
    }

    /// <summary>
    /// Waits for the given time, hides the PK panel if one exists, then creates the countdown UI.
    /// COUNTDOWN starts this with a zero wait.
    /// </summary>
    IEnumerator CoundDown(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (pkPanel != null)
        {
            pkPanel.gameObject.SetActive(false);
        }
        countDown = new UISwearingPKStartCountdownScript();
    }
    /// <summary>
    /// Sends the settle command with 1 when the player won the last round and 2 otherwise, plus the
    /// left player's hp percent, e.g. "settleFightResult 1 80". The server's
    /// HandleSettleFightResultCmd reply then reaches opreateResult.
    /// </summary>
    void endGame()
    {
        if (pkPanel == null)
        {
            return;
        }
        EldaRaCore.HandleGMCmd("settleFightResult " + (lastPlayerWin ? 1 : 2).ToString() + " " + pkPanel.leftPlayer.hpPercent);
    }
    void exitGame()
    {
        if (pkPanel != null)
        {
            pkPanel.gameObject.SetActive(false);
        }

        if (startPanel == null)
        {
            startPanel = new UISwearingPKStartPanelScript();
        }
        startPanel.gameObject.SetActive(true);
        startPanel.setInfo(canPlayTime);
    }

    /// <summary>
    /// Hides the match panel, plays the win or lose sound chosen by lastPlayerWin, and opens a
    /// result panel with both reward lists.
    /// </summary>
    void opreateResult(List<PlayerReward> normal_rewards, List<PlayerReward> extra_rewards)
    {
        if (pkPanel != null)
        {
            pkPanel.gameObject.SetActive(false);
        }

        // An exit flag forces the outcome to a loss and is consumed here.
        if (isExit)
        {
            lastPlayerWin = false;
            isExit = false;
        }

        if (lastPlayerWin)
        {
			PubMethod.PlaySound( AudioType.LecturePlayerWin );
        }
        else
        {
			PubMethod.PlaySound( AudioType.LecturePlayerLose );
        }

        UISwearingResultPanelScript resultScript = new UISwearingResultPanelScript();
        resultScript.setData(lastPlayerWin, normal_rewards, extra_rewards);
    }

    /// <summary>
    /// Runs as a coroutine. After the delay it clears both speech bubbles and resets the camera,
    /// then either ends the match or sets up the next round. The panel null check happens only
    /// before the wait.
    /// </summary>
    IEnumerator startNewRound(float waitTime)
    {
        if (pkPanel == null)
        {
            yield break;
        }
        yield return new WaitForSeconds(waitTime);
        pkPanel.leftPlayer.hideSayInfo();
        pkPanel.rightPlayer.hideSayInfo();
        cameraAnimation.Play("WD2System_DefaultCamera_Idle");

        if (pkPanel.isEnd())
        {
            // Waits two more seconds before the settle request, so the last round's display can
            // finish.
            yield return new WaitForSeconds(2.0f);

            endGame();
        }
        else
        {
            // Restores the hands and the refresh button that showDiscard hid.
            pkPanel.leftPlayer.showOrHideCard(true);
            pkPanel.rightPlayer.showOrHideCard(true);
            pkPanel.Button_Refresh.gameObject.SetActive(true);

            bool _isPlayer;
            // hadPlayerAngry reports through _isPlayer whether the angry side is the player.
            SwearingAngryData angryData = pkPanel.hadPlayerAngry(out _isPlayer);
            // If no side is angry, or the angry side still must discard, a normal round starts and
            // tellSomeoneDiscard gets lastPlayerWin. If the angry side can use all cards, it gets
            // _isPlayer instead.
            if (angryData == null || angryData.needDiscard == true)
            {
                pkPanel.startNewRound();
                pkPanel.tellSomeoneDiscard(lastPlayerWin);
            }
            else if (angryData != null && angryData.canUseAllCard == true)
            {
                pkPanel.tellSomeoneDiscard(_isPlayer);
            }
            else
            {
                // Judged and applied as after both sides discard (CARD_RESULT).
                opreatesysyMessage(CARD_RESULT);
            }
        }
    }

    /// <summary>
    /// Runs once both sides have discarded. It reveals the AI card's name, hides both hands and the
    /// refresh button, waits one second, then posts CARD_RESULT so that judgement runs through the
    /// event manager.
    /// </summary>
    IEnumerator showDiscard(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (pkPanel != null)
        {
            pkPanel.rightPlayer.ShowCardRealName();
            pkPanel.leftPlayer.showOrHideCard(false);
            pkPanel.rightPlayer.showOrHideCard(false);
            pkPanel.Button_Refresh.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(1.0f);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = CARD_RESULT;

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }
    /// <summary>
    /// Judges the round from the left player's side. On every Win or Lose path it sets themeType to
    /// the winning card's real type and themeStatus from whether that card is a skill card; ties
    /// set TS_Save. With no panel it returns Lose and leaves both fields alone.
    /// </summary>
    TGEnum.SwearingPKResult currentPlayerIsWin()
    {
        if (pkPanel == null)
        {
            return TGEnum.SwearingPKResult.Lose;
        }

        SwearingCardData selfInfo = pkPanel.leftPlayer.currentCard;
        SwearingAngryData selfState = pkPanel.leftPlayer.currentAngryData;

        SwearingCardData enemyInfo = pkPanel.rightPlayer.currentCard;
        SwearingAngryData enemyState = pkPanel.rightPlayer.currentAngryData;


        // 一方暴走
        if ((pkPanel.leftPlayer.currentAngryData != null && pkPanel.rightPlayer.currentAngryData == null) ||
            (pkPanel.leftPlayer.currentAngryData == null && pkPanel.rightPlayer.currentAngryData != null))
        {
            // player is angry
            if (pkPanel.leftPlayer.currentAngryData != null && pkPanel.rightPlayer.currentAngryData == null)
            {
                // Player-angry case: the priority duel runs only when the AI played Shout or
                // Ignore. Any other AI card falls through to the hadPlayerAngry check after both
                // angry cases.
                if (enemyInfo.realType == TGEnum.RealSwearingCardType.Shout || enemyInfo.realType == TGEnum.RealSwearingCardType.Ignore)
                {
                    // A higher priority number loses. For example, self 3 against enemy 1 gives
                    // Lose, and self 1 against enemy 3 gives Win.
                    if (selfInfo.priority > enemyInfo.priority)
                    {
                        if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            themeStatus = ThemeStatus.TS_Flash;
                        }
                        else
                        {
                            themeStatus = ThemeStatus.TS_Extend;
                        }
                        themeType = enemyInfo.realType;
                        return TGEnum.SwearingPKResult.Lose;
                    }
                    else if (selfInfo.priority < enemyInfo.priority)
                    {
                        if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            themeStatus = ThemeStatus.TS_Flash;
                        }
                        else
                        {
                            themeStatus = ThemeStatus.TS_Extend;
                        }
                        themeType = selfInfo.realType;
                        return TGEnum.SwearingPKResult.Win;
                    }
                    else
                    {
                        // Equal priority with a skill card on the player's side is a tie.
                        if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            // 还要判定技能卡先使用
                            themeStatus = ThemeStatus.TS_Save;
                            return TGEnum.SwearingPKResult.Tie;
                        }
                        else if (selfInfo.realType == pkPanel.currntTheme && enemyInfo.realType == pkPanel.currntTheme)
                        {
                            // 比较点数
                            if (selfInfo.value > enemyInfo.value)
                            {
                                if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                                {
                                    themeStatus = ThemeStatus.TS_Flash;
                                }
                                else
                                {
                                    themeStatus = ThemeStatus.TS_Extend;
                                }
                                themeType = selfInfo.realType;
                            }
                            else
                            {
                                if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                                {
                                    themeStatus = ThemeStatus.TS_Flash;
                                }
                                else
                                {
                                    themeStatus = ThemeStatus.TS_Extend;
                                }
                                themeType = enemyInfo.realType;
                            }
                            // With both cards on theme, the larger value wins and equal values
                            // count as Lose. The off-theme branch below ties equal values instead.
                            return selfInfo.value > enemyInfo.value ? TGEnum.SwearingPKResult.Win : TGEnum.SwearingPKResult.Lose;
                        }
                        else if (selfInfo.realType == pkPanel.currntTheme && enemyInfo.realType != pkPanel.currntTheme)
                        {
                            // 玩家出主题 ai没出主题 玩家胜利
                            if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                            {
                                themeStatus = ThemeStatus.TS_Flash;
                            }
                            else
                            {
                                themeStatus = ThemeStatus.TS_Extend;
                            }
                            themeType = selfInfo.realType;
                            return TGEnum.SwearingPKResult.Win;
                        }
                        else if (selfInfo.realType != pkPanel.currntTheme && enemyInfo.realType == pkPanel.currntTheme)
                        {
                            // 玩家没出主题 ai出主题 玩家败
                            if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                            {
                                themeStatus = ThemeStatus.TS_Flash;
                            }
                            else
                            {
                                themeStatus = ThemeStatus.TS_Extend;
                            }
                            themeType = enemyInfo.realType;
                            return TGEnum.SwearingPKResult.Lose;
                        }
                        else
                        {
                            // 比较点数
                            if (selfInfo.value == enemyInfo.value)
                            {
                                // With neither card on theme, equal values tie; otherwise the
                                // larger value decides.
                                themeStatus = ThemeStatus.TS_Save;
                                return TGEnum.SwearingPKResult.Tie;
                            }
                            else
                            {
                                if (selfInfo.value > enemyInfo.value)
                                {
                                    if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                                    {
                                        themeStatus = ThemeStatus.TS_Flash;
                                    }
                                    else
                                    {
                                        themeStatus = ThemeStatus.TS_Extend;
                                    }
                                    themeType = selfInfo.realType;
                                }
                                else
                                {
                                    if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                                    {
                                        themeStatus = ThemeStatus.TS_Flash;
                                    }
                                    else
                                    {
                                        themeStatus = ThemeStatus.TS_Extend;
                                    }
                                    themeType = enemyInfo.realType;
                                }
                            }

                            return selfInfo.value > enemyInfo.value ? TGEnum.SwearingPKResult.Win : TGEnum.SwearingPKResult.Lose;
                        }
                    }
                }
            }
            // ai is angry
            if (pkPanel.leftPlayer.currentAngryData == null && pkPanel.rightPlayer.currentAngryData != null)
            {
                // Mirrors the player-angry block, but tests the player's own card for Shout or
                // Ignore.
                if (selfInfo.realType == TGEnum.RealSwearingCardType.Shout || selfInfo.realType == TGEnum.RealSwearingCardType.Ignore)
                {
                    if (selfInfo.priority > enemyInfo.priority)
                    {
                        if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            themeStatus = ThemeStatus.TS_Flash;
                        }
                        else
                        {
                            themeStatus = ThemeStatus.TS_Extend;
                        }
                        themeType = enemyInfo.realType;
                        return TGEnum.SwearingPKResult.Lose;
                    }
                    else if (selfInfo.priority < enemyInfo.priority)
                    {
                        if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            themeStatus = ThemeStatus.TS_Flash;
                        }
                        else
                        {
                            themeStatus = ThemeStatus.TS_Extend;
                        }
                        themeType = selfInfo.realType;
                        return TGEnum.SwearingPKResult.Win;
                    }
                    else
                    {
                        if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            // 还要判定技能卡先使用
                            themeStatus = ThemeStatus.TS_Save;
                            return TGEnum.SwearingPKResult.Tie;
                        }
                        else if (selfInfo.realType == pkPanel.currntTheme && enemyInfo.realType == pkPanel.currntTheme)
                        {
                            // 比较点数
                            if (selfInfo.value > enemyInfo.value)
                            {
                                if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                                {
                                    themeStatus = ThemeStatus.TS_Flash;
                                }
                                else
                                {
                                    themeStatus = ThemeStatus.TS_Extend;
                                }
                                themeType = selfInfo.realType;
                            }
                            else
                            {
                                if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                                {
                                    themeStatus = ThemeStatus.TS_Flash;
                                }
                                else
                                {
                                    themeStatus = ThemeStatus.TS_Extend;
                                }
                                themeType = enemyInfo.realType;
                            }
                            return selfInfo.value > enemyInfo.value ? TGEnum.SwearingPKResult.Win : TGEnum.SwearingPKResult.Lose;
                        }
                        else if (selfInfo.realType == pkPanel.currntTheme && enemyInfo.realType != pkPanel.currntTheme)
                        {
                            // 玩家出主题 ai没出主题 玩家胜利
                            if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                            {
                                themeStatus = ThemeStatus.TS_Flash;
                            }
                            else
                            {
                                themeStatus = ThemeStatus.TS_Extend;
                            }
                            themeType = selfInfo.realType;
                            return TGEnum.SwearingPKResult.Win;
                        }
                        else if (selfInfo.realType != pkPanel.currntTheme && enemyInfo.realType == pkPanel.currntTheme)
                        {
                            // 玩家没出主题 ai出主题 玩家败
                            if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                            {
                                themeStatus = ThemeStatus.TS_Flash;
                            }
                            else
                            {
                                themeStatus = ThemeStatus.TS_Extend;
                            }
                            themeType = enemyInfo.realType;
                            return TGEnum.SwearingPKResult.Lose;
                        }
                        else
                        {
                            // 比较点数
                            if (selfInfo.value == enemyInfo.value)
                            {
                                themeStatus = ThemeStatus.TS_Save;
                                return TGEnum.SwearingPKResult.Tie;
                            }
                            else
                            {
                                if (selfInfo.value > enemyInfo.value)
                                {
                                    if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                                    {
                                        themeStatus = ThemeStatus.TS_Flash;
                                    }
                                    else
                                    {
                                        themeStatus = ThemeStatus.TS_Extend;
                                    }
                                    themeType = selfInfo.realType;
                                }
                                else
                                {
                                    if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                                    {
                                        themeStatus = ThemeStatus.TS_Flash;
                                    }
                                    else
                                    {
                                        themeStatus = ThemeStatus.TS_Extend;
                                    }
                                    themeType = enemyInfo.realType;
                                }
                            }

                            return selfInfo.value > enemyInfo.value ? TGEnum.SwearingPKResult.Win : TGEnum.SwearingPKResult.Lose;
                        }
                    }
                }
            }

            bool haveControllerAngry;
            // Reached when exactly one side is angry and the Shout/Ignore duel did not decide the
            // round. If the angry side need not discard, or forces a win, it wins outright;
            // haveControllerAngry says whether that side is the player.
            SwearingAngryData angryState = pkPanel.hadPlayerAngry(out haveControllerAngry);
            if (angryState != null && (!angryState.needDiscard || angryState.forceWin))
            {
                if (haveControllerAngry)
                {
                    if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                    {
                        themeStatus = ThemeStatus.TS_Flash;
                    }
                    else
                    {
                        themeStatus = ThemeStatus.TS_Extend;
                    }
                    themeType = selfInfo.realType;
                }
                else
                {
                    if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                    {
                        themeStatus = ThemeStatus.TS_Flash;
                    }
                    else
                    {
                        themeStatus = ThemeStatus.TS_Extend;
                    }
                    themeType = enemyInfo.realType;

                }
                return haveControllerAngry ? TGEnum.SwearingPKResult.Win : TGEnum.SwearingPKResult.Lose;
            }
        }

        // 比较点数
        if (selfInfo.id == enemyInfo.id)
        {
            // Identical card ids tie before any priority check. This is the path when neither or
            // both sides are angry, or when the angry checks above returned nothing.
            themeStatus = ThemeStatus.TS_Save;
            return TGEnum.SwearingPKResult.Tie;
        }
        else
        {
            // Same ordering as the angry duels: lower priority wins, equal priority with a player
            // skill card ties, then theme and value decide.
            if (selfInfo.priority > enemyInfo.priority)
            {
                if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                {
                    themeStatus = ThemeStatus.TS_Flash;
                }
                else
                {
                    themeStatus = ThemeStatus.TS_Extend;
                }
                themeType = enemyInfo.realType;
                return TGEnum.SwearingPKResult.Lose;
            }
            else if (selfInfo.priority < enemyInfo.priority)
            {
                if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                {
                    themeStatus = ThemeStatus.TS_Flash;
                }
                else
                {
                    themeStatus = ThemeStatus.TS_Extend;
                }
                themeType = selfInfo.realType;
                return TGEnum.SwearingPKResult.Win;
            }
            else if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
            {
                // 还要判定技能卡先使用
                themeStatus = ThemeStatus.TS_Save;
                return TGEnum.SwearingPKResult.Tie;
            }
            else if (selfInfo.realType == pkPanel.currntTheme && enemyInfo.realType == pkPanel.currntTheme)
            {
                // 比较点数
                if (selfInfo.value > enemyInfo.value)
                {
                    if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                    {
                        themeStatus = ThemeStatus.TS_Flash;
                    }
                    else
                    {
                        themeStatus = ThemeStatus.TS_Extend;
                    }
                    themeType = selfInfo.realType;
                }
                else
                {
                    if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                    {
                        themeStatus = ThemeStatus.TS_Flash;
                    }
                    else
                    {
                        themeStatus = ThemeStatus.TS_Extend;
                    }
                    themeType = enemyInfo.realType;
                }
                // Equal on-theme values count as Lose here too.
                return selfInfo.value > enemyInfo.value ? TGEnum.SwearingPKResult.Win : TGEnum.SwearingPKResult.Lose;
            }
            else if (selfInfo.realType == pkPanel.currntTheme && enemyInfo.realType != pkPanel.currntTheme)
            {
                // 玩家出主题 ai没出主题 玩家胜利
                if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                {
                    themeStatus = ThemeStatus.TS_Flash;
                }
                else
                {
                    themeStatus = ThemeStatus.TS_Extend;
                }
                themeType = selfInfo.realType;
                return TGEnum.SwearingPKResult.Win;
            }
            else if (selfInfo.realType != pkPanel.currntTheme && enemyInfo.realType == pkPanel.currntTheme)
            {
                // 玩家没出主题 ai出主题 玩家败
                if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                {
                    themeStatus = ThemeStatus.TS_Flash;
                }
                else
                {
                    themeStatus = ThemeStatus.TS_Extend;
                }
                themeType = enemyInfo.realType;
                return TGEnum.SwearingPKResult.Lose;
            }
            else
            {
                // 比较点数

                if (selfInfo.value == enemyInfo.value)
                {
                    themeStatus = ThemeStatus.TS_Save;
                    return TGEnum.SwearingPKResult.Tie;
                }
                else
                {
                    if (selfInfo.value > enemyInfo.value)
                    {
                        if (selfInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            themeStatus = ThemeStatus.TS_Flash;
                        }
                        else
                        {
                            themeStatus = ThemeStatus.TS_Extend;
                        }
                        themeType = selfInfo.realType;
                    }
                    else
                    {
                        if (enemyInfo.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            themeStatus = ThemeStatus.TS_Flash;
                        }
                        else
                        {
                            themeStatus = ThemeStatus.TS_Extend;
                        }
                        themeType = enemyInfo.realType;
                    }

                }
                return selfInfo.value > enemyInfo.value ? TGEnum.SwearingPKResult.Win : TGEnum.SwearingPKResult.Lose;
            }
        }
    }

    /// <summary>
    /// Picks a card for self against the opponent's played card; when that card matches the theme,
    /// Sophism becomes an allowed fallback. enemyAngryData can block the skill fallbacks. Returns
    /// null if nothing qualifies, e.g. for an empty hand.
    /// </summary>
    public static UISwearingCardScript GetShouldDisCard(TGEnum.RealSwearingCardType currntTheme, UISwearingPKPlayerScript enemy, SwearingAngryData enemyAngryData, UISwearingPKPlayerScript self)
    {
        UISwearingCardScript discard = null;

        // An opponent with no card played yet is treated like one who played off theme.
        if (enemy.currentCard == null)
        {
            discard = GetSelfShouldDisCard(currntTheme, self, enemyAngryData);
        }
        else
        {
            if (enemy.currentCard.realType == currntTheme)
            {
                discard = GetSelfShouldDisCard(currntTheme, self, enemyAngryData, true);
            }
            else
            {
                discard = GetSelfShouldDisCard(currntTheme, self, enemyAngryData);
            }
        }
        return discard;
    }
    /// <summary>
    /// Tries fallbacks in a fixed order and stops at the first that finds a card. The order is:
    /// highest-value theme card, Sophism when allowed, Shout or Ignore, highest positive-value
    /// card, and finally Sophism with no block check.
    /// </summary>
    static UISwearingCardScript GetSelfShouldDisCard(TGEnum.RealSwearingCardType currntTheme, UISwearingPKPlayerScript self, SwearingAngryData enemyAngryData, bool useSophism = false)
    {
        UISwearingCardScript discard = null;
        for (int i = 0; i < self.cards.Count; i++)
        {
            if (currntTheme == self.cards[i].data.realType)
            {
                if (discard == null)
                {
                    discard = self.cards[i];
                }
                else
                {
                    // The strict comparison keeps the first of equal values, so theme cards worth
                    // 2, 5 and 5 select the first 5.
                    if (discard.data.value < self.cards[i].data.value)
                    {
                        discard = self.cards[i];
                    }
                }
            }
        }
        if (discard == null && useSophism == true)
        {
            // forceBlockSkill on the opponent's angry data skips both this step and the
            // Shout/Ignore step.
            if (enemyAngryData == null || enemyAngryData.forceBlockSkill == false)
            {
                for (int i = 0; i < self.cards.Count; i++)
                {
                    if (self.cards[i].data.realType == TGEnum.RealSwearingCardType.Sophism)
                    {
                        discard = self.cards[i];
                    }
                }
            }
        }
        if (discard == null)
        {
            if (enemyAngryData == null || enemyAngryData.forceBlockSkill == false)
            {
                // Each Shout or Ignore found overwrites the choice, so the last such card in hand
                // order is taken.
                for (int i = 0; i < self.cards.Count; i++)
                {
                    if (self.cards[i].data.realType == TGEnum.RealSwearingCardType.Shout)
                    {
                        discard = self.cards[i];
                    }
                    else if (self.cards[i].data.realType == TGEnum.RealSwearingCardType.Ignore && self.cards[i].data.realType != TGEnum.RealSwearingCardType.Shout)
                    {
                        discard = self.cards[i];
                    }
                }
            }
        }
        if (discard == null)
        {
            for (int i = 0; i < self.cards.Count; i++)
            {
                // Cards with a value of 0 or less are never chosen in this step.
                if (self.cards[i].data.value > 0)
                {
                    if (discard == null)
                    {
                        discard = self.cards[i];
                    }
                    else
                    {
                        if (discard.data.value < self.cards[i].data.value)
                        {
                            discard = self.cards[i];
                        }
                    }
                }
            }
        }
        // Last resort, and it does not check forceBlockSkill.
        if (discard == null)
        {
            for (int i = 0; i < self.cards.Count; i++)
            {
                if (self.cards[i].data.realType == TGEnum.RealSwearingCardType.Sophism)
                {
                    discard = self.cards[i];
                }
            }
        }
        return discard;
    }
    /// <summary>
    /// Dispatches UI and self-posted message keys. Keys it does not recognise are only stored in
    /// saveMessage.
    /// </summary>
    void opreatesysyMessage(string message)
    {
        saveMessage = message;
        // Exit is handled only while the start panel exists. It destroys both panels and returns
        // to the previous system.
        if (message == EXIT_SYSTEM && startPanel != null)
        {
            if (startPanel != null)
            {
                startPanel.destroy();
                startPanel = null;
            }
            if (pkPanel != null)
            {
                pkPanel.destroy();
                pkPanel = null;
            }

            PubMethod.NormalBackToLastSysCall();
        }
        else if (message == START_GAME)
        {
            startGame();
        }
        else if (message == COUNTDOWN)
        {
            // Runs the countdown on the core's coroutine runner with no delay.
            EldaRaCore.GetIntance().StartCoroutine(CoundDown(0));
        }
        else if (message == BEGIN_FIGHT)
        {
            if (countDown != null)
            {
                countDown.destroy();
                countDown = null;
            }
            if (pkPanel != null)
            {
                pkPanel.gameObject.SetActive(true);
            }
            // Random.Range with ints excludes the upper bound, so it draws 1 to 99. Values 1 to 49
            // set lastPlayerWin true, a chance of 49 in 99.
            lastPlayerWin = UnityEngine.Random.Range(1, 100) < 50;
            EldaRaCore.GetIntance().StartCoroutine(startNewRound(0));
        }
        else if (message == NEW_BEGIN)
        {
            EldaRaCore.GetIntance().StartCoroutine(startNewRound(1.5f));
        }
        else if (message == Scene_ShakeLong)
        {
            cameraAnimation.Play("WD2System_DefaultCamera_ShakeLong");
        }
        else if (message == Scene_ShakeShort)
        {
            cameraAnimation.Play("WD2System_DefaultCamera_ShakeShort");
        }
        else if (message == EXIT_GAME)
        {
            exitGame();
        }
        else if (message == DISCARD)
        {
            if (pkPanel == null)
            {
                return;
            }
            // Once both sides have discarded, the reveal starts. Otherwise tellSomeoneDiscard gets
            // the negated lastPlayerWin, the opposite of the value passed at round start.
            if (pkPanel.allDiscard())
            {
                EldaRaCore.GetIntance().StartCoroutine(showDiscard(1.0f));
            }
            else
            {
                pkPanel.tellSomeoneDiscard(!lastPlayerWin);
            }

        }
        else if (message == CARD_RESULT)
        {
            if (pkPanel == null)
            {
                return;
            }
            // The judgement is applied to the panel. Unless it is a tie, it also becomes
            // lastPlayerWin, which sets the next round's discard order and the settle code.
            pkPanel.waitForChargeResult();

            TGEnum.SwearingPKResult result = currentPlayerIsWin();

            pkPanel.setResult(result);
            if (result == TGEnum.SwearingPKResult.Tie)
            {

            }
            else if (result == TGEnum.SwearingPKResult.Win)
            {
                lastPlayerWin = true;
            }
            else
            {
                lastPlayerWin = false;
            }
        }
        else if (message == AI_DISCARD)
        {
            if (pkPanel == null)
            {
                return;
            }
            // The AI is the right player, so the left player is passed as the opponent, and its
            // angry data can block the AI's skill fallbacks. If no rule picks a card, a random
            // index from 0 to Count-1 is used.
            UISwearingCardScript discard = GetShouldDisCard(pkPanel.currntTheme, pkPanel.leftPlayer, pkPanel.leftPlayer.currentAngryData, pkPanel.rightPlayer);

            if (discard == null)
            {
                discard = pkPanel.rightPlayer.cards[UnityEngine.Random.Range(0, pkPanel.rightPlayer.cards.Count)];
            }
            pkPanel.rightPlayer.discard(discard);

        }
        else if (message == FORCE_DISCARD)
        {
            if (pkPanel == null)
            {
                return;
            }
            // When the player's angry state allows all cards, the AI takes the hit from the
            // player's card. In every other case the player takes the hit from the AI's card.
            if (pkPanel.leftPlayer.currentAngryData != null && pkPanel.leftPlayer.currentAngryData.canUseAllCard)
            {
                pkPanel.rightPlayer.forceBeHit(pkPanel.leftPlayer.currentCard);
            }
            else
            {
                pkPanel.leftPlayer.forceBeHit(pkPanel.rightPlayer.currentCard);
            }
        }
    }
}
