using System;

using UnityEngine;

partial class GameClientAdapter
{
    /// <summary>
    /// Shared text for the bulletin board, readable and writable from anywhere. It starts as null,
    /// so any reader must handle null until something assigns a value.
    /// </summary>
    public static string bulletin_board_ = null;

    /// <summary>
    /// This has no initializer, so it holds DateTime.MinValue until first assigned. Any
    /// elapsed-time check against it will see a very large gap on first use.
    /// </summary>
    static DateTime show_attack_time_;

    /// <summary>
    /// Each field in this class keeps one delegate instance alive for the life of the process. A
    /// delegate handed to native code as a function pointer must stay reachable from managed code.
    /// If it is only a temporary, the garbage collector can reclaim it while the native side still
    /// calls through the pointer, and the crash shows up later and far from the cause. Keep these
    /// fields static and never reassign them once the native side holds the pointer.
    /// </summary>
    static ClientImport.THandleException d_HandleException = new ClientImport.THandleException(ClientImport.HandleException);

    /// <summary>
    /// The time, file-read and log agents are services the native core calls back into, not server
    /// events. They need the same lifetime guarantee as the event handlers because the native side
    /// may call them at any time after registration.
    /// </summary>
    static ClientImport.GetTimeAgent d_getTimeAgent = new ClientImport.GetTimeAgent(ClientImport.getTimeAgent);
    static ClientImport.ReadFileAgent d_readFileAgent = new ClientImport.ReadFileAgent(ClientImport.readFileAgent);
    static ClientImport.GameOutputLog d_gameOutputLog = new ClientImport.GameOutputLog(ClientImport.gameOutputLog);

    /// <summary>
    /// This field is public and non-readonly, so outside code can read it to send messages through
    /// the managed wrapper. If anything reassigns it after its pointer was given to native code,
    /// the old instance can be collected while still in use.
    /// </summary>
    public static ClientImport.SendGameMessage d_sendGameMessage = new ClientImport.SendGameMessage(ClientImport.sendGameMessage);


    /// <summary>
    /// This uses the same delegate type as d_sendGameMessage but is bound to a different target
    /// method. A change to the SendGameMessage signature therefore affects both fields at once.
    /// </summary>
    public static ClientImport.SendGameMessage d_sendGameMessageByLocalClientID = new ClientImport.SendGameMessage(ClientImport.sendGameMessageByLocalClientID);

    /// <summary>
    /// adjustTime is kept alive here for the same reason as the handlers. Its target decides how
    /// client time is corrected, so it must exist before any time-dependent callback fires.
    /// </summary>
    static ClientImport.TadjustTime d_adjustTime = new ClientImport.TadjustTime(ClientImport.adjustTime);

    //连接相关
    static ClientImport.ThandleConnectOK d_HandleConnectOK = new ClientImport.ThandleConnectOK(ClientImport.HandleConnectOK);
    /// <summary>
    /// Connect, close and reconnect are separate entry points. Code that resets state on close
    /// should not assume a reconnect is preceded by a fresh connect.
    /// </summary>
    static ClientImport.ThandleClientClose d_HandleClientClose = new ClientImport.ThandleClientClose(ClientImport.HandleClientClose);
    static ClientImport.ThandleReconnectOK d_HandleReconnectOK = new ClientImport.ThandleReconnectOK(ClientImport.HandleReconnectOK);

    //存取数据相关
    static ClientImport.ThandleNativeSaves d_handleNativeSaves = new ClientImport.ThandleNativeSaves(ClientImport.handleNativeSaves);
    /// <summary>
    /// Protocol responses and hint messages come through generic channels that are separate from
    /// the typed handlers below.
    /// </summary>
    static ClientImport.ThandleProtocolResponse d_handleProtocolResponse = new ClientImport.ThandleProtocolResponse(ClientImport.handleProtocolResponse);
    static ClientImport.ThandleHintMessage d_handleHintMessage = new ClientImport.ThandleHintMessage(ClientImport.handleHintMessage);


    //Player相关
    static ClientImport.ThandlePlayerInit d_HandlePlayerInit = new ClientImport.ThandlePlayerInit(ClientImport.HandlePlayerInit);
    /// <summary>
    /// Login and player init are registered separately. Nothing here fixes their order, so handlers
    /// should not assume one has already run when the other arrives.
    /// </summary>
    static ClientImport.ThandlePlayerLogin d_HandlePlayerLogin = new ClientImport.ThandlePlayerLogin(ClientImport.HandlePlayerLogin);
    static ClientImport.ThandleUserData d_handleUserData = new ClientImport.ThandleUserData(ClientImport.handleUserData);
    static ClientImport.ThandleCreatePlayer d_HandleCreatePlayer = new ClientImport.ThandleCreatePlayer(ClientImport.HandleCreatePlayer);
    static ClientImport.ThandleRefreshPlayer d_HandleRefreshPlayer = new ClientImport.ThandleRefreshPlayer(ClientImport.HandleRefreshPlayer);

    //场景相关
    static ClientImport.ThandleCreateScene d_HandleCreateScene = new ClientImport.ThandleCreateScene(ClientImport.HandleCreateScene);
    /// <summary>
    /// Scene and field each have their own create, enter, leave and OK callbacks. A field is
    /// tracked as a separate unit from the scene that contains it.
    /// </summary>
    static ClientImport.ThandleCreateField d_HandleCreateField = new ClientImport.ThandleCreateField(ClientImport.HandleCreateField);

    static ClientImport.ThandleEnterScene d_HandleEnterScene = new ClientImport.ThandleEnterScene(ClientImport.HandleEnterScene);
    static ClientImport.ThandleLeaveScene d_HandleLeaveScene = new ClientImport.ThandleLeaveScene(ClientImport.HandleLeaveScene);
    static ClientImport.ThandleEnterField d_HandleEnterField = new ClientImport.ThandleEnterField(ClientImport.HandleEnterField);
    static ClientImport.ThandleCamera d_HandleCamera = new ClientImport.ThandleCamera(ClientImport.HandleCamera);
    /// <summary>
    /// Field-OK and close-field-begin mark the two ends of a field's active period. Per-field state
    /// is best set up at one and torn down at the other.
    /// </summary>
    static ClientImport.ThandleFieldOK d_HandleFieldOK = new ClientImport.ThandleFieldOK(ClientImport.HandleFieldOK);
    static ClientImport.ThandleCloseFieldBegin d_handleCloseFieldBegin = new ClientImport.ThandleCloseFieldBegin(ClientImport.handleCloseFieldBegin);


    static ClientImport.ThandleLeaveField d_HandleLeaveField = new ClientImport.ThandleLeaveField(ClientImport.HandleLeaveField);
    static ClientImport.ThandleBackground d_HandleBackground = new ClientImport.ThandleBackground(ClientImport.HandleBackground);

    //战斗相关
    static ClientImport.ThandleRoundBegin d_HandleRoundBegin = new ClientImport.ThandleRoundBegin(ClientImport.HandleRoundBegin);
    /// <summary>
    /// Round units are added and refreshed through separate callbacks. A refresh can arrive for a
    /// unit only after its add has been processed.
    /// </summary>
    static ClientImport.ThandleAddRoundUnit d_handleAddRoundUnit = new ClientImport.ThandleAddRoundUnit(ClientImport.handleAddRoundUnit);
    static ClientImport.ThandleRefreshRoundUnit d_handleRefreshRoundUnit = new ClientImport.ThandleRefreshRoundUnit(ClientImport.handleRefreshRoundUnit);
    static ClientImport.ThandlePrepareSkillOK d_handlePrepareSkillOK = new ClientImport.ThandlePrepareSkillOK(ClientImport.handlePrepareSkillOK);
    static ClientImport.ThandleFinishSelectSkill d_handleFinishSelectSkill = new ClientImport.ThandleFinishSelectSkill(ClientImport.handleFinishSelectSkill);
    static ClientImport.ThandleRoundActionOK d_handleRoundActionOK = new ClientImport.ThandleRoundActionOK(ClientImport.handleRoundActionOK);
    /// <summary>
    /// Single-unit casts and team-skill casts come through different callbacks, and the team-skill
    /// path has its own end event below.
    /// </summary>
    static ClientImport.ThandleCastOK d_HandleCastOK = new ClientImport.ThandleCastOK(ClientImport.HandleCastOK);
    static ClientImport.ThandleCastTeamSkill d_HandleCastTeamSkill = new ClientImport.ThandleCastTeamSkill(ClientImport.HandleCastTeamSkill);

    static ClientImport.ThandleTeamSkillEnd d_HandleTeamSkillEnd = new ClientImport.ThandleTeamSkillEnd(ClientImport.HandleTeamSkillEnd);

    /// <summary>
    /// The show-attack callbacks form one sequence per attack: begin, attack, back, end, then
    /// attacker end. Display code driven by them should keep that order.
    /// </summary>
    static ClientImport.TshowAttackBegin d_showAttackBegin = new ClientImport.TshowAttackBegin(ClientImport.showAttackBegin);
    static ClientImport.TshowAttack d_showAttack = new ClientImport.TshowAttack(ClientImport.showAttack);

    /// <summary>
    /// The delegate field name carries a Cmd suffix that the type and target do not have. The
    /// binding is what matters here, not the name.
    /// </summary>
    static ClientImport.ThandleUnitAttackEnd d_HandleUnitAttackEndCmd = new ClientImport.ThandleUnitAttackEnd(ClientImport.HandleUnitAttackEnd);


    /// <summary>
    /// showAttackBack sits between the attack and its end in the display sequence.
    /// </summary>
    static ClientImport.TshowAttackBack d_showAttackBack = new ClientImport.TshowAttackBack(ClientImport.showAttackBack);

    /// <summary>
    /// showAttackEnd closes one attack. showAttackerEnd, below, closes the attacking unit's whole
    /// turn.
    /// </summary>
    static ClientImport.TshowAttackEnd d_showAttackEnd = new ClientImport.TshowAttackEnd(ClientImport.showAttackEnd);

    static ClientImport.TshowAttackerEnd d_showAttackerEnd = new ClientImport.TshowAttackerEnd(ClientImport.showAttackerEnd);


    //state相关
    static ClientImport.ThandleAddState d_HandleAddState = new ClientImport.ThandleAddState(ClientImport.HandleAddState);
    /// <summary>
    /// State removal and per-round state changes are separate from adding a state. The state must
    /// already exist on the client before its round counter changes.
    /// </summary>
    static ClientImport.ThandleRemoveState d_HandleRemoveState = new ClientImport.ThandleRemoveState(ClientImport.HandleRemoveState);
    static ClientImport.ThandleStateRoundChange d_handleStateRoundChange = new ClientImport.ThandleStateRoundChange(ClientImport.handleStateRoundChange);


    /// <summary>
    /// Damage caused by a state is shown through its own callback, not through the attack sequence
    /// above.
    /// </summary>
    static ClientImport.TshowStateDamage d_showStateDamage = new ClientImport.TshowStateDamage(ClientImport.showStateDamage);
    //大地图相关
    static ClientImport.ThandleAddUnit d_HandleAddUnit = new ClientImport.ThandleAddUnit(ClientImport.HandleAddUnit);
    /// <summary>
    /// Map units are added and deleted here. Revive, property, display-state and death events below
    /// refer to units added this way.
    /// </summary>
    static ClientImport.ThandleDelUnit d_HandleDelUnit = new ClientImport.ThandleDelUnit(ClientImport.HandleDelUnit);

    static ClientImport.ThandleUnitRevive d_handleUnitRevive = new ClientImport.ThandleUnitRevive(ClientImport.handleUnitRevive);
    static ClientImport.ThandleUnitPropChange d_HandleUnitPropChange = new ClientImport.ThandleUnitPropChange(ClientImport.HandleUnitPropChange);

    static ClientImport.ThandleUnitDisplayState d_HandleUnitDisplayState = new ClientImport.ThandleUnitDisplayState(ClientImport.HandleUnitDisplayState);
    /// <summary>
    /// Death is separate from deletion. A dead unit can still be revived through handleUnitRevive
    /// as long as it has not been deleted.
    /// </summary>
    static ClientImport.ThandleUnitDead d_HandleUnitDead = new ClientImport.ThandleUnitDead(ClientImport.HandleUnitDead);
    static ClientImport.ThandleAutoFight d_HandleAutoFight = new ClientImport.ThandleAutoFight(ClientImport.HandleAutoFight);
    static ClientImport.ThandleFightPoint d_HandleFightPoint = new ClientImport.ThandleFightPoint(ClientImport.HandleFightPoint);
    //合体技相关
    static ClientImport.ThandleTeamSkillInit d_HandleTeamSkillInit = new ClientImport.ThandleTeamSkillInit(ClientImport.HandleTeamSkillInit);
    /// <summary>
    /// Team skills have their own init, learn, equip and cooldown events. Init is meant to supply
    /// the starting set that the later events change.
    /// </summary>
    static ClientImport.ThandleLearnTeamSkill d_HandleLearnTeamSkill = new ClientImport.ThandleLearnTeamSkill(ClientImport.HandleLearnTeamSkill);
    static ClientImport.ThandleEquipTeamSkill d_HandleEquipTeamSkill = new ClientImport.ThandleEquipTeamSkill(ClientImport.HandleEquipTeamSkill);
    /// <summary>
    /// This cooldown is registered alongside the team-skill events, separate from other cooldowns
    /// such as the challenge and fight cooldowns below.
    /// </summary>
    static ClientImport.ThandleCoolDown d_HandleCoolDown = new ClientImport.ThandleCoolDown(ClientImport.HandleCoolDown);
    //单体技关
    static ClientImport.ThandleUnitSkillInit d_HandleUnitSkillInit = new ClientImport.ThandleUnitSkillInit(ClientImport.HandleUnitSkillInit);
    /// <summary>
    /// Unit skill init and skill begin follow the same pattern as the team-skill group.
    /// </summary>
    static ClientImport.ThandleUnitSkillBegin d_HandleUnitSkillBegin = new ClientImport.ThandleUnitSkillBegin(ClientImport.HandleUnitSkillBegin);

    static ClientImport.ThandleUnitBegin d_HandleUnitBegin = new ClientImport.ThandleUnitBegin(ClientImport.HandleUnitBegin);

    /// <summary>
    /// The next-round refresh lets the client prepare the following turn order before the current
    /// round ends.
    /// </summary>
    static ClientImport.ThandleRefreshNextRoundUnit d_handleRefreshNextRoundUnit = new ClientImport.ThandleRefreshNextRoundUnit(ClientImport.handleRefreshNextRoundUnit);

    // result related
    static ClientImport.ThandleFieldResults d_HandleFieldResults = new ClientImport.ThandleFieldResults(ClientImport.HandleFieldResults);

    /// <summary>
    /// PVP serial results have their own callback, separate from the general field results above.
    /// </summary>
    static ClientImport.ThandlePvpSerialResult d_handlePvpSerialResult = new ClientImport.ThandlePvpSerialResult(ClientImport.handlePvpSerialResult);

    //道具相关
    static ClientImport.ThandleMoneyChange d_HandleMoneyChange = new ClientImport.ThandleMoneyChange(ClientImport.HandleMoneyChange);
    /// <summary>
    /// Arrive-account is registered next to money change, but it is a separate event. A currency
    /// change does not imply it fired.
    /// </summary>
    static ClientImport.ThandleArriveAccount d_HandleArriveAccount = new ClientImport.ThandleArriveAccount(ClientImport.HandleArriveAccount);

    /// <summary>
    /// The misspelling "Appearace" is part of the type and method names and must match them
    /// exactly.
    /// </summary>
    static ClientImport.ThandleAppearaceTicketChange d_HandleAppearaceTicketChange = new ClientImport.ThandleAppearaceTicketChange(ClientImport.HandleAppearaceTicketChange);
    static ClientImport.ThandleSetShowAppearace d_HandleSetShowAppearace = new ClientImport.ThandleSetShowAppearace(ClientImport.HandleSetShowAppearace);

    /// <summary>
    /// Skip-login is registered among the item and currency handlers, separate from the login
    /// handlers above.
    /// </summary>
    static ClientImport.ThandleSkipLogin d_HandleSkipLogin = new ClientImport.ThandleSkipLogin(ClientImport.HandleSkipLogin);

    /// <summary>
    /// Each currency has its own change callback. Adding a new currency means adding a new delegate
    /// type, target method and field here.
    /// </summary>
    static ClientImport.ThandleCoinChange d_HandleCoinChange = new ClientImport.ThandleCoinChange(ClientImport.HandleCoinChange);
    static ClientImport.ThandlePetSoulNumChange d_HandlePetSoulNumChange = new ClientImport.ThandlePetSoulNumChange(ClientImport.HandlePetSoulNumChange);

    static ClientImport.ThandleSoulChange d_HandleSoulChange = new ClientImport.ThandleSoulChange(ClientImport.HandleSoulChange);
    static ClientImport.ThandleTreasureCoinChange d_HandleTreasureCoinChange = new ClientImport.ThandleTreasureCoinChange(ClientImport.HandleTreasureCoinChange);

    static ClientImport.ThandleCreditChange d_HandleCreditChange = new ClientImport.ThandleCreditChange(ClientImport.HandleCreditChange);

    /// <summary>
    /// The currency name is kept exactly as it appears in the type and method.
    /// </summary>
    static ClientImport.ThandleHunShiChange d_HandleHunShiChange = new ClientImport.ThandleHunShiChange(ClientImport.HandleHunShiChange);

    static ClientImport.ThandleRiskCoinChange d_handleRiskCoinChange = new ClientImport.ThandleRiskCoinChange(ClientImport.handleRiskCoinChange);

    static ClientImport.ThandlePvpCoinChange d_handlePvpCoinChange = new ClientImport.ThandlePvpCoinChange(ClientImport.handlePvpCoinChange);

    static ClientImport.ThandleFamilyPrayCoinChange d_handleFamilyPrayCoinChange = new ClientImport.ThandleFamilyPrayCoinChange(ClientImport.handleFamilyPrayCoinChange);

    /// <summary>
    /// Action-point changes are a separate event from the action-point rewards registered further
    /// down.
    /// </summary>
    static ClientImport.ThandleActPointChange d_handleActPointChange = new ClientImport.ThandleActPointChange(ClientImport.handleActPointChange);

    static ClientImport.ThandleInspectCoinChange d_handleInspectCoinChange = new ClientImport.ThandleInspectCoinChange(ClientImport.handleInspectCoinChange);

    static ClientImport.ThandleInspectSeniorCoinChange d_handleInspectSeniorCoinChange = new ClientImport.ThandleInspectSeniorCoinChange(ClientImport.handleInspectSeniorCoinChange);

    static ClientImport.ThandleLotteryTicketChange d_handleLotteryTicketChange = new ClientImport.ThandleLotteryTicketChange(ClientImport.handleLotteryTicketChange);

    /// <summary>
    /// Experience change and level-up are separate events. One experience gain can be followed by a
    /// level-up callback, so level logic belongs in the level-up handler.
    /// </summary>
    static ClientImport.ThandlePlayerExpChange d_HandlePlayerExpChange = new ClientImport.ThandlePlayerExpChange(ClientImport.HandlePlayerExpChange);
    static ClientImport.ThandlePlayerLevelUp d_HandlePlayerLevelUp = new ClientImport.ThandlePlayerLevelUp(ClientImport.HandlePlayerLevelUp);
    static ClientImport.ThandlePlayerStarUp d_HandlePlayerStarUp = new ClientImport.ThandlePlayerStarUp(ClientImport.HandlePlayerStarUp);
    /// <summary>
    /// Field score is a player-level value that changes on its own event, apart from experience and
    /// level.
    /// </summary>
    static ClientImport.ThandlePlayerFieldScoreChange d_HandlePlayerFieldScoreChange = new ClientImport.ThandlePlayerFieldScoreChange(ClientImport.HandlePlayerFieldScoreChange);

    /// <summary>
    /// Mop-up node end is registered among the player progress callbacks.
    /// </summary>
    static ClientImport.ThandleMopUpNodeEnd d_HandleMopUpNodeEnd = new ClientImport.ThandleMopUpNodeEnd(ClientImport.HandleMopUpNodeEnd);

    /// <summary>
    /// Play points, and the times for buying play points and skill points, are pushed
    /// independently. Purchase cooldown display relies on the time callbacks, not on the point
    /// value.
    /// </summary>
    static ClientImport.ThandlePlayPoint d_HandlePlayPoint = new ClientImport.ThandlePlayPoint(ClientImport.HandlePlayPoint);

    static ClientImport.ThandleUpdateBuyPlayPointTime d_HandleUpdateBuyPlayPointTime = new ClientImport.ThandleUpdateBuyPlayPointTime(ClientImport.HandleUpdateBuyPlayPointTime);

    static ClientImport.ThandleUpdateBuySkillPointTime d_HandleUpdateBuySkillPointTime = new ClientImport.ThandleUpdateBuySkillPointTime(ClientImport.HandleUpdateBuySkillPointTime);

    /// <summary>
    /// The card experience pool is separate from each card's own experience change, which is
    /// registered below.
    /// </summary>
    static ClientImport.ThandleCardExpPool d_HandleCardExpPool = new ClientImport.ThandleCardExpPool(ClientImport.HandleCardExpPool);
    static ClientImport.ThandleGetSkillPoint d_HandleGetSkillPoint = new ClientImport.ThandleGetSkillPoint(ClientImport.HandleGetSkillPoint);
    static ClientImport.ThandleSkillLevelUp d_HandleSkillLevelUp = new ClientImport.ThandleSkillLevelUp(ClientImport.HandleSkillLevelUp);
    static ClientImport.ThandleSkillOpen d_HandleSkillOpen = new ClientImport.ThandleSkillOpen(ClientImport.HandleSkillOpen);

    /// <summary>
    /// Adding a card and the events that act on it afterwards, such as fate activation and state
    /// changes, arrive separately. A card must exist before the later events refer to it.
    /// </summary>
    static ClientImport.ThandleAddCard d_HandleAddCard = new ClientImport.ThandleAddCard(ClientImport.HandleAddCard);

    static ClientImport.ThandleFateActive d_HandleFateActive = new ClientImport.ThandleFateActive(ClientImport.HandleFateActive);

    static ClientImport.ThandleChangeGeneralState d_HandleChangeGeneralState = new ClientImport.ThandleChangeGeneralState(ClientImport.HandleChangeGeneralState);

    /// <summary>
    /// Reset general state is the counterpart of change general state and restores the card state
    /// as a whole.
    /// </summary>
    static ClientImport.ThandleResetGeneralState d_HandleResetGeneralState = new ClientImport.ThandleResetGeneralState(ClientImport.HandleResetGeneralState);

    static ClientImport.ThandleDelCard d_HandleDelCard = new ClientImport.ThandleDelCard(ClientImport.HandleDelCard);
    static ClientImport.ThandleEquipCard d_HandleEquipCard = new ClientImport.ThandleEquipCard(ClientImport.HandleEquipCard);
    static ClientImport.ThandleUnequipCard d_HandleUnequipCard = new ClientImport.ThandleUnequipCard(ClientImport.HandleUnequipCard);
    /// <summary>
    /// Item add, change and delete are kept as three events, so item counts are updated by change
    /// rather than by a delete followed by an add.
    /// </summary>
    static ClientImport.ThandleAddItem d_HandleAddItem = new ClientImport.ThandleAddItem(ClientImport.HandleAddItem);
    static ClientImport.ThandleChangeItem d_HandleChangeItem = new ClientImport.ThandleChangeItem(ClientImport.HandleChangeItem);
    static ClientImport.ThandleDelItem d_HandleDelItem = new ClientImport.ThandleDelItem(ClientImport.HandleDelItem);
    /// <summary>
    /// Field ID updates are registered between the item and equip events.
    /// </summary>
    static ClientImport.ThandleUpdatePFieldID d_HandleUpdatePFieldID = new ClientImport.ThandleUpdatePFieldID(ClientImport.HandleUpdatePFieldID);

    static ClientImport.ThandleEquipItem d_HandleEquipItem = new ClientImport.ThandleEquipItem(ClientImport.HandleEquipItem);
    static ClientImport.ThandleUnequipItem d_HandleUnequipItem = new ClientImport.ThandleUnequipItem(ClientImport.HandleUnequipItem);
    /// <summary>
    /// Equip-all has a Cmd suffix only on the field name. It covers a bulk equip that would
    /// otherwise arrive as many single equip events.
    /// </summary>
    static ClientImport.ThandleEquipAllItems d_HandleEquipAllItemsCmd = new ClientImport.ThandleEquipAllItems(ClientImport.HandleEquipAllItems);

    static ClientImport.ThandleCardLevelUp d_HandleCardLevelUp = new ClientImport.ThandleCardLevelUp(ClientImport.HandleCardLevelUp);
    static ClientImport.ThandleCardExpChange d_HandleCardExpChange = new ClientImport.ThandleCardExpChange(ClientImport.HandleCardExpChange);
    /// <summary>
    /// Card star, active and official rank-up are separate progressions, each with its own event.
    /// </summary>
    static ClientImport.ThandleCardStar d_HandleCardStar = new ClientImport.ThandleCardStar(ClientImport.HandleCardStar);

    /// <summary>
    /// The field is spelled Active while the type is spelled Acitve. Both spellings must match
    /// their declarations exactly.
    /// </summary>
    static ClientImport.ThandleCardAcitveOk d_HandleCardActiveOk = new ClientImport.ThandleCardAcitveOk(ClientImport.HandleCardActiveOk);

    static ClientImport.ThandleCardOfficialRankUp d_HandleCardOfficialRankUp = new ClientImport.ThandleCardOfficialRankUp(ClientImport.HandleCardOfficialRankUp);

    /// <summary>
    /// Dialog is registered among the card and item events.
    /// </summary>
    static ClientImport.ThandleDialog d_HandleDialog = new ClientImport.ThandleDialog(ClientImport.HandleDialog);

    //符文相关
    static ClientImport.ThandleAddRuneInst d_HandleAddRuneInst = new ClientImport.ThandleAddRuneInst(ClientImport.HandleAddRuneInst);

    /// <summary>
    /// Show-rune callbacks are registered apart from the plain rune add.
    /// </summary>
    static ClientImport.ThandleAddShowRuneInst d_HandleAddShowRuneInst = new ClientImport.ThandleAddShowRuneInst(ClientImport.HandleAddShowRuneInst);
    static ClientImport.ThandleAddShowRuneProp d_HandleAddShowRuneProp = new ClientImport.ThandleAddShowRuneProp(ClientImport.HandleAddShowRuneProp);

    static ClientImport.ThandleEquipRuneInst d_HandleEquipRuneInst = new ClientImport.ThandleEquipRuneInst(ClientImport.HandleEquipRuneInst);

    /// <summary>
    /// Auto-equip of runes has its own callback, separate from manual equip.
    /// </summary>
    static ClientImport.ThandleEquipAutoRuneInst d_HandleEquipAutoRuneInst = new ClientImport.ThandleEquipAutoRuneInst(ClientImport.HandleEquipAutoRuneInst);
    static ClientImport.ThandleUnequipRuneInst d_HandleUnequipRuneInst = new ClientImport.ThandleUnequipRuneInst(ClientImport.HandleUnequipRuneInst);

    static ClientImport.ThandleDelRuneInst d_HandleDelRuneInst = new ClientImport.ThandleDelRuneInst(ClientImport.HandleDelRuneInst);

    static ClientImport.ThandleRunePropAdd d_HandleRunePropAdd = new ClientImport.ThandleRunePropAdd(ClientImport.HandleRunePropAdd);

    static ClientImport.ThandleRuneExpChange d_HandleRuneExpChange = new ClientImport.ThandleRuneExpChange(ClientImport.HandleRuneExpChange);

    static ClientImport.ThandleSellRuneInst d_HandleSellRuneInst = new ClientImport.ThandleSellRuneInst(ClientImport.HandleSellRuneInst);

    /// <summary>
    /// The field name says RuneInstStrengthen while its type and target say RuneStrengthen. The
    /// binding follows the type.
    /// </summary>
    static ClientImport.ThandleRuneStrengthen d_HandleRuneInstStrengthen = new ClientImport.ThandleRuneStrengthen(ClientImport.HandleRuneStrengthen);

    static ClientImport.ThandleRuneStarUp d_HandleRuneStarUp = new ClientImport.ThandleRuneStarUp(ClientImport.HandleRuneStarUp);

    static ClientImport.ThandleRuneExplode d_HandleRuneExplode = new ClientImport.ThandleRuneExplode(ClientImport.HandleRuneExplode);

    static ClientImport.ThandleRuneRecast d_HandleRuneRecast = new ClientImport.ThandleRuneRecast(ClientImport.HandleRuneRecast);

    static ClientImport.ThandleRuneRecastSelect d_HandleRuneRecastSelect = new ClientImport.ThandleRuneRecastSelect(ClientImport.HandleRuneRecastSelect);

    static ClientImport.ThandleRuneMerge d_HandleRuneMerge = new ClientImport.ThandleRuneMerge(ClientImport.HandleRuneMerge);

    /// <summary>
    /// New-merge comes in a single form and a plural form, with one field for each.
    /// </summary>
    static ClientImport.ThandleRuneNewMerge d_HandleRuneNewMerge = new ClientImport.ThandleRuneNewMerge(ClientImport.HandleRuneNewMerge);
    static ClientImport.ThandleRuneNewMerges d_HandleRuneNewMerges = new ClientImport.ThandleRuneNewMerges(ClientImport.HandleRuneNewMerges);

    /// <summary>
    /// Fuwen slot limit and close-system-array are registered at the end of the rune group.
    /// </summary>
    static ClientImport.ThandleFuwenSlotsLimit d_HandleFuwenSlotsLimit = new ClientImport.ThandleFuwenSlotsLimit(ClientImport.HandleFuwenSlotsLimit);

    /// <summary>
    /// The array form of close-system is registered here. The single-item form appears in the
    /// system group below.
    /// </summary>
    static ClientImport.ThandleCloseSystemArray d_HandleCloseSystemArray = new ClientImport.ThandleCloseSystemArray(ClientImport.HandleCloseSystemArray);

    //时装相关
    static ClientImport.ThandleSellFashion d_HandleSellFashion = new ClientImport.ThandleSellFashion(ClientImport.HandleSellFashion);

    static ClientImport.ThandleDeleteFashion d_HandleDeleteFashion = new ClientImport.ThandleDeleteFashion(ClientImport.HandleDeleteFashion);

    static ClientImport.ThandleAddFashion d_HandleAddFashion = new ClientImport.ThandleAddFashion(ClientImport.HandleAddFashion);

    static ClientImport.ThandleBaptizeRefineFashion d_HandleBaptizeRefineFashion = new ClientImport.ThandleBaptizeRefineFashion(ClientImport.HandleBaptizeRefineFashion);

    static ClientImport.ThandleBaptizeRefineWings d_HandleBaptizeRefineWings = new ClientImport.ThandleBaptizeRefineWings(ClientImport.HandleBaptizeRefineWings);

    static ClientImport.ThandleBuyFashion d_HandleBuyFashion = new ClientImport.ThandleBuyFashion(ClientImport.HandleBuyFashion);

    static ClientImport.ThandleFuseFashionArray d_HandleFuseFashionArray = new ClientImport.ThandleFuseFashionArray(ClientImport.HandleFuseFashionArray);

    static ClientImport.ThandleFuseWingsArray d_HandleFuseWingsArray = new ClientImport.ThandleFuseWingsArray(ClientImport.HandleFuseWingsArray);

    /// <summary>
    /// The BeginAccept callbacks begin a batch of data for the UI.
    /// </summary>
    static ClientImport.ThandleBeginAcceptPlayerFashion d_HandleBeginAcceptPlayerFashion = new ClientImport.ThandleBeginAcceptPlayerFashion(ClientImport.HandleBeginAcceptPlayerFashion);

    static ClientImport.ThandleBeginAcceptPlayerWings d_HandleBeginAcceptPlayerWings = new ClientImport.ThandleBeginAcceptPlayerWings(ClientImport.HandleBeginAcceptPlayerWings);

    /// <summary>
    /// God-card activity data has a begin event followed by data events.
    /// </summary>
    static ClientImport.ThandlePlayerGodCardActDataBegin d_HandlePlayerGodCardActDataBegin = new ClientImport.ThandlePlayerGodCardActDataBegin(ClientImport.HandlePlayerGodCardActDataBegin);

    static ClientImport.ThandlePlayerGodCardActData d_HandlePlayerGodCardActData = new ClientImport.ThandlePlayerGodCardActData(ClientImport.HandlePlayerGodCardActData);

    static ClientImport.ThandleBeginAcceptPlayerWingsArray d_HandleBeginAcceptPlayerWingsArray = new ClientImport.ThandleBeginAcceptPlayerWingsArray(ClientImport.HandleBeginAcceptPlayerWingsArray);

    static ClientImport.ThandleBeginAcceptPlayerFashionArray d_HandleBeginAcceptPlayerFashionArray = new ClientImport.ThandleBeginAcceptPlayerFashionArray(ClientImport.HandleBeginAcceptPlayerFashionArray);

    /// <summary>
    /// Successful and failed fuse results are delivered as separate arrays. "Faile" is spelled that
    /// way in the declared names.
    /// </summary>
    static ClientImport.ThandleBeginAcceptPlayerFashionSucArray d_HandleBeginAcceptPlayerFashionSucArray = new ClientImport.ThandleBeginAcceptPlayerFashionSucArray(ClientImport.HandleBeginAcceptPlayerFashionSucArray);

    static ClientImport.ThandleBeginAcceptPlayerFashionFaileArray d_HandleBeginAcceptPlayerFashionFaileArray = new ClientImport.ThandleBeginAcceptPlayerFashionFaileArray(ClientImport.HandleBeginAcceptPlayerFashionFaileArray);


    /// <summary>
    /// War-soul accept and attribute set are registered with the fashion arrays.
    /// </summary>
    static ClientImport.ThandleBeginAcceptPlayerWarSoul d_HandleBeginAcceptPlayerWarSoul = new ClientImport.ThandleBeginAcceptPlayerWarSoul(ClientImport.HandleBeginAcceptPlayerWarSoul);
    static ClientImport.ThandleSetPlayerWarSoulAttri d_HandleSetPlayerWarSoulAttri = new ClientImport.ThandleSetPlayerWarSoulAttri(ClientImport.HandleSetPlayerWarSoulAttri);

    static ClientImport.ThandleAddWingsArray d_HandleAddWingsArray = new ClientImport.ThandleAddWingsArray(ClientImport.HandleAddWingsArray);

    static ClientImport.ThandleBuyWingsArray d_HandleBuyWingsArray = new ClientImport.ThandleBuyWingsArray(ClientImport.HandleBuyWingsArray);

    static ClientImport.ThandleAddFashionArray d_HandleAddFashionArray = new ClientImport.ThandleAddFashionArray(ClientImport.HandleAddFashionArray);

    /// <summary>
    /// Fashion property events are split by kind of effect: all-skill, one-skill, effect attributes
    /// and leader effect. A fashion's full bonus can span several of these calls.
    /// </summary>
    static ClientImport.ThandleFashionProps d_HandleFashionProps = new ClientImport.ThandleFashionProps(ClientImport.HandleFashionProps);


    static ClientImport.ThandleFashionPropsAddAllSkill d_HandleFashionPropsAddAllSkill = new ClientImport.ThandleFashionPropsAddAllSkill(ClientImport.HandleFashionPropsAddAllSkill);


    static ClientImport.ThandleFashionPropsAddOneSkill d_HandleFashionPropsAddOneSkill = new ClientImport.ThandleFashionPropsAddOneSkill(ClientImport.HandleFashionPropsAddOneSkill);


    static ClientImport.ThandleFashionPropsAddEffectAttris d_HandleFashionPropsAddEffectAttris = new ClientImport.ThandleFashionPropsAddEffectAttris(ClientImport.HandleFashionPropsAddEffectAttris);


    static ClientImport.ThandleFashionPropsLeaderEffectAttri d_HandleFashionPropsLeaderEffectAttri = new ClientImport.ThandleFashionPropsLeaderEffectAttri(ClientImport.HandleFashionPropsLeaderEffectAttri);

    static ClientImport.ThandleFuseFashion d_HandleFuseFashion = new ClientImport.ThandleFuseFashion(ClientImport.HandleFuseFashion);

    /// <summary>
    /// God-card activity score and top list are separate pushes. A score change does not bring a
    /// refreshed top list with it.
    /// </summary>
    static ClientImport.ThandlePlayerGodActScore d_HandlePlayerGodActScore = new ClientImport.ThandlePlayerGodActScore(ClientImport.HandlePlayerGodActScore);
    static ClientImport.ThandleGodCardActTopList d_HandleGodCardActTopList = new ClientImport.ThandleGodCardActTopList(ClientImport.HandleGodCardActTopList);
    static ClientImport.ThandleEquipFashion d_HandleEquipFashion = new ClientImport.ThandleEquipFashion(ClientImport.HandleEquipFashion);

    static ClientImport.ThandleUnequipFashion d_HandleUnequipFashion = new ClientImport.ThandleUnequipFashion(ClientImport.HandleUnequipFashion);
    static ClientImport.ThandleFuseAppearaceStone d_HandleFuseAppearaceStone = new ClientImport.ThandleFuseAppearaceStone(ClientImport.HandleFuseAppearaceStone);

    /// <summary>
    /// The lock list and fashion colour are registered at the end of the fashion group.
    /// </summary>
    static ClientImport.ThandleLockList d_HandleLockList = new ClientImport.ThandleLockList(ClientImport.HandleLockList);
    static ClientImport.ThandleSetFashionColor d_HandleSetFashionColor = new ClientImport.ThandleSetFashionColor(ClientImport.HandleSetFashionColor);

    /// <summary>
    /// Anti-data is registered here as its own event.
    /// </summary>
    static ClientImport.ThandleAntiData d_HandleAntiData = new ClientImport.ThandleAntiData(ClientImport.HandleAntiData);

    //翅膀相关
    static ClientImport.ThandleFuseWings d_HandleFuseWings = new ClientImport.ThandleFuseWings(ClientImport.HandleFuseWings);

    static ClientImport.ThandleAddWings d_HandleAddWings = new ClientImport.ThandleAddWings(ClientImport.HandleAddWings);

    static ClientImport.ThandleDelWings d_HandleDelWings = new ClientImport.ThandleDelWings(ClientImport.HandleDelWings);

    static ClientImport.ThandleSellWings d_HandleSellWings = new ClientImport.ThandleSellWings(ClientImport.HandleSellWings);

    static ClientImport.ThandleEquipWings d_HandleEquipWings = new ClientImport.ThandleEquipWings(ClientImport.HandleEquipWings);

    static ClientImport.ThandleRemoveEquipWings d_HandleRemoveEquipWings = new ClientImport.ThandleRemoveEquipWings(ClientImport.HandleRemoveEquipWings);

    /// <summary>
    /// Drag-equip appearance is registered between the wings and war-soul events.
    /// </summary>
    static ClientImport.ThandleDragEquipApperance d_HandleDragEquipApperance = new ClientImport.ThandleDragEquipApperance(ClientImport.HandleDragEquipApperance);

    /// <summary>
    /// War-soul state can change for one entry or for all. The all-close and all-state events cover
    /// every entry, the single-entry events just one.
    /// </summary>
    static ClientImport.ThandleSetWarSoulState d_handleSetWarSoulState = new ClientImport.ThandleSetWarSoulState(ClientImport.handleSetWarSoulState);

    static ClientImport.ThandleActiveWarSoulSuc d_handleActiveWarSoulSuc = new ClientImport.ThandleActiveWarSoulSuc(ClientImport.handleActiveWarSoulSuc);

    static ClientImport.ThandleAllWarSoulStateClose d_handleAllWarSoulStateClose = new ClientImport.ThandleAllWarSoulStateClose(ClientImport.handleAllWarSoulStateClose);

    static ClientImport.ThandleSetOneWarSoul d_handleSetOneWarSoul = new ClientImport.ThandleSetOneWarSoul(ClientImport.handleSetOneWarSoul);

    /// <summary>
    /// Resonance between war souls has its own event.
    /// </summary>
    static ClientImport.ThandleResonanceWarSoul d_handleResonanceWarSoul = new ClientImport.ThandleResonanceWarSoul(ClientImport.handleResonanceWarSoul);

    static ClientImport.ThandleSetOneWarSoulState d_handleSetOneWarSoulState = new ClientImport.ThandleSetOneWarSoulState(ClientImport.handleSetOneWarSoulState);

    static ClientImport.ThandleAllWarSoulState d_handleAllWarSoulState = new ClientImport.ThandleAllWarSoulState(ClientImport.handleAllWarSoulState);

    //系统相关
    static ClientImport.ThandleCloseSystem d_handleCloseSystem = new ClientImport.ThandleCloseSystem(ClientImport.handleCloseSystem);

    static ClientImport.ThandleOpenSystem d_handleOpenSystem = new ClientImport.ThandleOpenSystem(ClientImport.handleOpenSystem);
    static ClientImport.ThandleChangeCardFragment d_HandleChangeCardFragment = new ClientImport.ThandleChangeCardFragment(ClientImport.HandleChangeCardFragment);
    /// <summary>
    /// Using an item is reported here. The rune-box and gift-box results have their own callbacks
    /// further down.
    /// </summary>
    static ClientImport.ThandleUseItem d_HandleUseItem = new ClientImport.ThandleUseItem(ClientImport.HandleUseItem);
    static ClientImport.ThandleSellItem d_HandleSellItem = new ClientImport.ThandleSellItem(ClientImport.HandleSellItem);

    static ClientImport.ThandleBuyItem d_HandleBuyItem = new ClientImport.ThandleBuyItem(ClientImport.HandleBuyItem);

    static ClientImport.ThandleSellArtwareItem d_HandleSellArtwareItem = new ClientImport.ThandleSellArtwareItem(ClientImport.HandleSellArtwareItem);
    /// <summary>
    /// Single-level and multi-level equipment synthesis are reported separately.
    /// </summary>
    static ClientImport.ThandleSynthEquip d_HandleSynthEquip = new ClientImport.ThandleSynthEquip(ClientImport.HandleSynthEquip);
    static ClientImport.ThandleMultilevelSynthEquip d_HandleMultilevelSynthEquip = new ClientImport.ThandleMultilevelSynthEquip(ClientImport.HandleMultilevelSynthEquip);

    static ClientImport.ThandleFieldProgress d_HandleFieldProgress = new ClientImport.ThandleFieldProgress(ClientImport.HandleFieldProgress);

    /// <summary>
    /// Random names are requested from the server and returned through this callback.
    /// </summary>
    static ClientImport.ThandleRandomName d_HandleRandomName = new ClientImport.ThandleRandomName(ClientImport.HandleRandomName);

    //任务相关
    static ClientImport.ThandleAddQuest d_HandleAddQuest = new ClientImport.ThandleAddQuest(ClientImport.HandleAddQuest);
    static ClientImport.ThandleQuestCount d_HandleQuestCount = new ClientImport.ThandleQuestCount(ClientImport.HandleQuestCount);

    static ClientImport.ThandleQuestState d_HandleQuestState = new ClientImport.ThandleQuestState(ClientImport.HandleQuestState);

    static ClientImport.ThandleFinishQuest d_HandleFinishQuest = new ClientImport.ThandleFinishQuest(ClientImport.HandleFinishQuest);

    /// <summary>
    /// The war-soul and custom-colour purchase confirmations are registered inside the quest group,
    /// but they are not quest events.
    /// </summary>
    static ClientImport.ThandleBuyWarSoulSuccess d_HandleBuyWarSoulSuccess = new ClientImport.ThandleBuyWarSoulSuccess(ClientImport.HandleBuyWarSoulSuccess);

    static ClientImport.ThandleBuyCustomColorSuccess d_HandleBuyCustomColorSuccess = new ClientImport.ThandleBuyCustomColorSuccess(ClientImport.HandleBuyCustomColorSuccess);

    static ClientImport.ThandleRemoveQuest d_HandleRemoveQuest = new ClientImport.ThandleRemoveQuest(ClientImport.HandleRemoveQuest);

    //成就相关
    static ClientImport.ThandleAchievement d_HandleAchievement = new ClientImport.ThandleAchievement(ClientImport.HandleAchievement);

    //奇遇相关
    static ClientImport.ThandleBranch d_HandleBranch = new ClientImport.ThandleBranch(ClientImport.HandleBranch);


    static ClientImport.ThandleGetSceneChestReward d_HandleGetSceneChestReward = new ClientImport.ThandleGetSceneChestReward(ClientImport.HandleGetSceneChestReward);

    static ClientImport.ThandleAutoGetFightReward d_HandleAutoGetFightReward = new ClientImport.ThandleAutoGetFightReward(ClientImport.HandleAutoGetFightReward);

    //邮件相关
    static ClientImport.ThandleNewMail d_HandleNewMail = new ClientImport.ThandleNewMail(ClientImport.HandleNewMail);

    static ClientImport.ThandleModMailState d_HandleModMailState = new ClientImport.ThandleModMailState(ClientImport.HandleModMailState);

    static ClientImport.ThandleDelMail d_HandleDelMail = new ClientImport.ThandleDelMail(ClientImport.HandleDelMail);
    static ClientImport.ThandleGetMailAccessoryOK d_HandleGetMailAccessoryOK = new ClientImport.ThandleGetMailAccessoryOK(ClientImport.HandleGetMailAccessoryOK);

    /// <summary>
    /// Entering a shop and refreshing its items are separate. A refresh can arrive while the shop
    /// is already open.
    /// </summary>
    static ClientImport.ThandleEnterShop d_HandleEnterShop = new ClientImport.ThandleEnterShop(ClientImport.HandleEnterShop);
    static ClientImport.ThandleShopItemsRefreshed d_HandleShopItemsRefreshed = new ClientImport.ThandleShopItemsRefreshed(ClientImport.HandleShopItemsRefreshed);

    //抽奖相关.
    static ClientImport.ThandleLotteryResult d_HandleLotteryResult = new ClientImport.ThandleLotteryResult(ClientImport.HandleLotteryResult);
    static ClientImport.ThandleLotteryMustData d_HandleLotteryMustData = new ClientImport.ThandleLotteryMustData(ClientImport.HandleLotteryMustData);
    static ClientImport.ThandleLotteryActivitySoulBoxData d_HandleLotteryActivitySoulBoxData = new ClientImport.ThandleLotteryActivitySoulBoxData(ClientImport.HandleLotteryActivitySoulBoxData);

    //宝箱相关
    static ClientImport.ThandleSendTreasureChestInfo d_HandleSendTreasureChestInfo = new ClientImport.ThandleSendTreasureChestInfo(ClientImport.HandleSendTreasureChestInfo);
    static ClientImport.ThandleOpenTreasureChest d_HandleOpenTreasureChest = new ClientImport.ThandleOpenTreasureChest(ClientImport.HandleOpenTreasureChest);
    static ClientImport.ThandleTreasureKeyChange d_HandleTreasureKeyChange = new ClientImport.ThandleTreasureKeyChange(ClientImport.HandleTreasureKeyChange);

    //三神器相关
    static ClientImport.ThandleTreasureSysInfo d_HandleTreasureSysInfo = new ClientImport.ThandleTreasureSysInfo(ClientImport.HandleTreasureSysInfo);
    static ClientImport.ThandleSendLectureSysInfo d_HandleSendLectureSysInfo = new ClientImport.ThandleSendLectureSysInfo(ClientImport.HandleSendLectureSysInfo);
    static ClientImport.ThandleSettleFightResult d_HandleSettleFightResult = new ClientImport.ThandleSettleFightResult(ClientImport.HandleSettleFightResult);

    static ClientImport.ThandleSendRolePlatformInfo d_HandleSendRolePlatformInfo = new ClientImport.ThandleSendRolePlatformInfo(ClientImport.HandleSendRolePlatformInfo);
    static ClientImport.ThandlePracticedSysInfo d_HandlePracticedSysInfo = new ClientImport.ThandlePracticedSysInfo(ClientImport.HandlePracticedSysInfo);

    /// <summary>
    /// "Unlcok" is spelled that way in the declared type and method.
    /// </summary>
    static ClientImport.ThandleUnlcokPlatform d_HandleUnlcokPlatform = new ClientImport.ThandleUnlcokPlatform(ClientImport.HandleUnlcokPlatform);

    static ClientImport.ThandleSettlePractice d_HandleSettlePractice = new ClientImport.ThandleSettlePractice(ClientImport.HandleSettlePractice);

    static ClientImport.ThandleSetCard d_HandleSetCard = new ClientImport.ThandleSetCard(ClientImport.HandleSetCard);

    //狂欢活动相关.

    static ClientImport.ThandleCarnivalItemStatus d_HandleCarnivalItemStatus = new ClientImport.ThandleCarnivalItemStatus(ClientImport.HandleCarnivalItemStatus);

    static ClientImport.ThandleCarnivalGlobaleStatus d_HandleCarnivalGlobaleStatus = new ClientImport.ThandleCarnivalGlobaleStatus(ClientImport.HandleCarnivalGlobaleStatus);

    //周一到三好礼相关接口
    static ClientImport.THandleBeginMondayWelfareStatus d_HandleBeginMondayWelfareStatus = new ClientImport.THandleBeginMondayWelfareStatus(ClientImport.HandleBeginMondayWelfareStatus);
    static ClientImport.THandleSingleMondayWelfareStatus d_HandleSingleMondayWelfareStatus = new ClientImport.THandleSingleMondayWelfareStatus(ClientImport.HandleSingleMondayWelfareStatus);
    static ClientImport.THandleEndMondayWelfareStatus d_HandleEndMondayWelfareStatus = new ClientImport.THandleEndMondayWelfareStatus(ClientImport.HandleEndMondayWelfareStatus);
    static ClientImport.THandleSendMondayWelfareSingleStatus d_HandleSendMondayWelfareSingleStatus = new ClientImport.THandleSendMondayWelfareSingleStatus(ClientImport.HandleSendMondayWelfareSingleStatus);

    /// <summary>
    /// Smart names can be added, removed, activated and equipped.
    /// </summary>
    static ClientImport.THandleAddSmartName d_HandleAddSmartName = new ClientImport.THandleAddSmartName(ClientImport.HandleAddSmartName);

    static ClientImport.THandleRemoveSmartName d_HandleRemoveSmartName = new ClientImport.THandleRemoveSmartName(ClientImport.HandleRemoveSmartName);

    static ClientImport.THandleChangeActiveState d_HandleChangeActiveState = new ClientImport.THandleChangeActiveState(ClientImport.HandleChangeActiveState);

    /// <summary>
    /// "Euip" is spelled that way in the declared names.
    /// </summary>
    static ClientImport.THandleEuipSmartName d_HandleEuipSmartName = new ClientImport.THandleEuipSmartName(ClientImport.HandleEuipSmartName);

    /// <summary>
    /// VIP welfare, VIP shop and online rewards also use Begin, data and End batches. Each has a
    /// single-status callback for one entry changed later.
    /// </summary>
    static ClientImport.THandleBeginVipWelfareDataStatus d_HandleBeginVipWelfareDataStatus = new ClientImport.THandleBeginVipWelfareDataStatus(ClientImport.HandleBeginVipWelfareDataStatus);

    static ClientImport.THandleVipWelfareDataStatus d_HandleVipWelfareDataStatus = new ClientImport.THandleVipWelfareDataStatus(ClientImport.HandleVipWelfareDataStatus);

    static ClientImport.THandleEndVipWelfareDataStatus d_HandleEndVipWelfareDataStatus = new ClientImport.THandleEndVipWelfareDataStatus(ClientImport.HandleEndVipWelfareDataStatus);

    static ClientImport.THandleBeginVipShopDataStatus d_HandleBeginVipShopDataStatus = new ClientImport.THandleBeginVipShopDataStatus(ClientImport.HandleBeginVipShopDataStatus);

    static ClientImport.THandleVipShopDataStatus d_HandleVipShopDataStatus = new ClientImport.THandleVipShopDataStatus(ClientImport.HandleVipShopDataStatus);

    static ClientImport.THandleEndVipShopDataStatus d_HandleEndVipShopDataStatus = new ClientImport.THandleEndVipShopDataStatus(ClientImport.HandleEndVipShopDataStatus);

    static ClientImport.THandleSendVipWelfareSingleStatus d_HandleSendVipWelfareSingleStatus = new ClientImport.THandleSendVipWelfareSingleStatus(ClientImport.HandleSendVipWelfareSingleStatus);

    static ClientImport.THandleSendVipShopSingleStatus d_HandleSendVipShopSingleStatus = new ClientImport.THandleSendVipShopSingleStatus(ClientImport.HandleSendVipShopSingleStatus);

    static ClientImport.THandleBeginOnlineRewardStatus d_HandleBeginOnlineRewardStatus = new ClientImport.THandleBeginOnlineRewardStatus(ClientImport.HandleBeginOnlineRewardStatus);

    static ClientImport.THandleOnlineRewardStatus d_HandleOnlineRewardStatus = new ClientImport.THandleOnlineRewardStatus(ClientImport.HandleOnlineRewardStatus);

    static ClientImport.THandleEndOnlineRewardStatus d_HandleEndOnlineRewardStatus = new ClientImport.THandleEndOnlineRewardStatus(ClientImport.HandleEndOnlineRewardStatus);

    static ClientImport.THandleSingleOnlineRewardStatus d_HandleSingleOnlineRewardStatus = new ClientImport.THandleSingleOnlineRewardStatus(ClientImport.HandleSingleOnlineRewardStatus);

    // 七天嘉年华
    static ClientImport.ThandleHoildayCarnivalItemStatus d_HandleHoildayCarnivalItemStatus = new ClientImport.ThandleHoildayCarnivalItemStatus(ClientImport.HandleHoildayCarnivalItemStatus);

    static ClientImport.ThandleHoildayCarnivalGlobaleStatus d_HandleHoildayCarnivalGlobaleStatus = new ClientImport.ThandleHoildayCarnivalGlobaleStatus(ClientImport.HandleHoildayCarnivalGlobaleStatus);

    //全服七天狂欢
    static ClientImport.ThandleHoildayCarnGlobalRewardStatus d_HandleHoildayCarnGlobalRewardStatus = new ClientImport.ThandleHoildayCarnGlobalRewardStatus(ClientImport.HandleHoildayCarnGlobalRewardStatus);

    // 七彩限购
    static ClientImport.THandleDailyDiscountTotalStatus d_HandleDailyDiscountTotalStatus = new ClientImport.THandleDailyDiscountTotalStatus(ClientImport.HandleDailyDiscountTotalStatus);

    static ClientImport.THandleBuyDailyDiscountItem d_HandleBuyDailyDiscountItem = new ClientImport.THandleBuyDailyDiscountItem(ClientImport.HandleBuyDailyDiscountItem);


    /// <summary>
    /// Raw server messages and server config files have generic receive callbacks. "Receieve" and
    /// "Form" are spelled that way in the declared names.
    /// </summary>
    static ClientImport.TReceieveMessageFormServer d_ReceieveMessageFormServer = new ClientImport.TReceieveMessageFormServer(ClientImport.ReceieveMessageFormServer);

    static ClientImport.TReceieveConfigFileFormServer d_ReceieveConfigFileFormServer = new ClientImport.TReceieveConfigFileFormServer(ClientImport.ReceieveConfigFileFormServer);

    // 消费返点
    static ClientImport.ThandleConsumeTotalStatus d_HandleConsumeTotalStatus = new ClientImport.ThandleConsumeTotalStatus(ClientImport.HandleConsumeTotalStatus);

    static ClientImport.ThandleConsumeItemStatus d_HandleConsumeItemStatus = new ClientImport.ThandleConsumeItemStatus(ClientImport.HandleConsumeItemStatus);

    /// <summary>
    /// Activity rewards, month cards, card gathering, time-limited login, fight rank and daily
    /// challenge each report status and reward through separate callbacks.
    /// </summary>
    static ClientImport.ThandleGetActivityReward d_HandleGetActivityReward = new ClientImport.ThandleGetActivityReward(ClientImport.HandleGetActivityReward);

    static ClientImport.ThandleMonthCardSysInfo d_HandleMonthCardSysInfo = new ClientImport.ThandleMonthCardSysInfo(ClientImport.HandleMonthCardSysInfo);

    static ClientImport.ThandleMonthCardInfo d_HandleMonthCardInfo = new ClientImport.ThandleMonthCardInfo(ClientImport.HandleMonthCardInfo);

    static ClientImport.ThandleGatherCardStatus d_HandleGatherCardStatus = new ClientImport.ThandleGatherCardStatus(ClientImport.HandleGatherCardStatus);

    static ClientImport.ThandleGatherCardReward d_HandleGatherCardReward = new ClientImport.ThandleGatherCardReward(ClientImport.HandleGatherCardReward);


    static ClientImport.ThandleTimeLimitedLoginStatus d_HandleTimeLimitedLoginStatus = new ClientImport.ThandleTimeLimitedLoginStatus(ClientImport.HandleTimeLimitedLoginStatus);

    static ClientImport.ThandleTimeLimitedLoginReward d_HandleTimeLimitedLoginReward = new ClientImport.ThandleTimeLimitedLoginReward(ClientImport.HandleTimeLimitedLoginReward);

    static ClientImport.ThandleFightRankStatus d_HandleFightRankStatus = new ClientImport.ThandleFightRankStatus(ClientImport.HandleFightRankStatus);

    static ClientImport.ThandleFightRankReward d_HandleFightRankReward = new ClientImport.ThandleFightRankReward(ClientImport.HandleFightRankReward);

    static ClientImport.ThandleChallegeEverydayStatus d_HandleChallegeEverydayStatus = new ClientImport.ThandleChallegeEverydayStatus(ClientImport.HandleChallegeEverydayStatus);

    static ClientImport.ThandleChallegeEverydayReward d_HandleChallegeEverydayReward = new ClientImport.ThandleChallegeEverydayReward(ClientImport.HandleChallegeEverydayReward);


    /// <summary>
    /// A generic rewards callback, separate from the activity-specific reward events.
    /// </summary>
    static ClientImport.ThandleRewards d_HandleRewards = new ClientImport.ThandleRewards(ClientImport.HandleRewards);

    //平台相关
    static ClientImport.ThandleIDIPForbidden d_HandleIDIPForbidden = new ClientImport.ThandleIDIPForbidden(ClientImport.HandleIDIPForbidden);

    //QQ-Wexin

    static ClientImport.ThandleSearchFriendsResult d_HandleSearchFriendsResult = new ClientImport.ThandleSearchFriendsResult(ClientImport.HandleSearchFriendsResult);

    static ClientImport.ThandleSearchFriendResult d_HandleSearchFriendResult = new ClientImport.ThandleSearchFriendResult(ClientImport.HandleSearchFriendResult);

    static ClientImport.ThandleSearchFriendItem d_HandleSearchFriendItem = new ClientImport.ThandleSearchFriendItem(ClientImport.HandleSearchFriendItem);

    /// <summary>
    /// Apply info can be added, deleted one at a time or cleared. Delete-all empties the whole list
    /// in one call.
    /// </summary>
    static ClientImport.ThandleAddApplyInfo d_HandleAddApplyInfo = new ClientImport.ThandleAddApplyInfo(ClientImport.HandleAddApplyInfo);

    static ClientImport.ThandleDelApplyInfo d_HandleDelApplyInfo = new ClientImport.ThandleDelApplyInfo(ClientImport.HandleDelApplyInfo);

    static ClientImport.ThandleDelAllApplyInfo d_HandleDelAllApplyInfo = new ClientImport.ThandleDelAllApplyInfo(ClientImport.HandleDelAllApplyInfo);

    /// <summary>
    /// Friend add, delete and update events keep the friend list in step with the server.
    /// </summary>
    static ClientImport.ThandleAddFriendInfo d_HandleAddFriendInfo = new ClientImport.ThandleAddFriendInfo(ClientImport.HandleAddFriendInfo);

    static ClientImport.ThandleDelFriendInfo d_HandleDelFriendInfo = new ClientImport.ThandleDelFriendInfo(ClientImport.HandleDelFriendInfo);

    static ClientImport.ThandleUpdateFriendInfo d_HandleUpdateFriendInfo = new ClientImport.ThandleUpdateFriendInfo(ClientImport.HandleUpdateFriendInfo);


    /// <summary>
    /// Recent contacts and QQ friends refresh separately from the main friend list.
    /// </summary>
    static ClientImport.ThandleUpdateRecentContacts d_HandleUpdateRecentContacts = new ClientImport.ThandleUpdateRecentContacts(ClientImport.HandleUpdateRecentContacts);

    static ClientImport.ThandleUpdateQQFriends d_HandleUpdateQQFriends = new ClientImport.ThandleUpdateQQFriends(ClientImport.HandleUpdateQQFriends);



    //历练相关

    static ClientImport.ThandleGeneralUpdateInfo d_HandleGeneralUpdateInfo = new ClientImport.ThandleGeneralUpdateInfo(ClientImport.HandleGeneralUpdateInfo);

    static ClientImport.ThandleGeneralRst d_HandleGeneralRst = new ClientImport.ThandleGeneralRst(ClientImport.HandleGeneralRst);

    static ClientImport.ThandleGeneralAutoRst d_HandleGeneralAutoRst = new ClientImport.ThandleGeneralAutoRst(ClientImport.HandleGeneralAutoRst);

    // 龙穴相关
    static ClientImport.ThandleRefreshGeneral d_HandleRefreshGeneral = new ClientImport.ThandleRefreshGeneral(ClientImport.HandleRefreshGeneral);

    static ClientImport.ThandleRefreshSouth d_HandleRefreshSouth = new ClientImport.ThandleRefreshSouth(ClientImport.HandleRefreshSouth);

    static ClientImport.ThandleRefreshFarm d_HandleRefreshFarm = new ClientImport.ThandleRefreshFarm(ClientImport.HandleRefreshFarm);

    static ClientImport.ThandleRefreshSeedInfo d_HandleRefreshSeedInfo = new ClientImport.ThandleRefreshSeedInfo(ClientImport.HandleRefreshSeedInfo);

    static ClientImport.ThandleUpdatePreventionInfo d_HandleUpdatePreventionInfo = new ClientImport.ThandleUpdatePreventionInfo(ClientImport.HandleUpdatePreventionInfo);

    /// <summary>
    /// Friend power has single and bulk send and receive events, plus a daily reset. The reset is
    /// the event that clears the day's limits.
    /// </summary>
    static ClientImport.ThandleReceievePower d_HandleReceievePower = new ClientImport.ThandleReceievePower(ClientImport.HandleReceievePower);

    static ClientImport.ThandleFriendSysResetDaily d_HandleFriendSysResetDaily = new ClientImport.ThandleFriendSysResetDaily(ClientImport.HandleFriendSysResetDaily);

    static ClientImport.ThandleSendFriendPower d_HandleSendFriendPower = new ClientImport.ThandleSendFriendPower(ClientImport.HandleSendFriendPower);

    static ClientImport.ThandleSendAllFriendsPower d_HandleSendAllFriendsPower = new ClientImport.ThandleSendAllFriendsPower(ClientImport.HandleSendAllFriendsPower);

    static ClientImport.ThandleReceieveAllPower d_HandleReceieveAllPower = new ClientImport.ThandleReceieveAllPower(ClientImport.HandleReceieveAllPower);

    static ClientImport.ThandleUpdateFriendPower d_HandleUpdateFriendPower = new ClientImport.ThandleUpdateFriendPower(ClientImport.HandleUpdateFriendPower);

    /// <summary>
    /// Chat messages and player base info each have their own callback.
    /// </summary>
    static ClientImport.ThandleChatMessage d_HandleChatMessage = new ClientImport.ThandleChatMessage(ClientImport.HandleChatMessage);

    static ClientImport.ThandlePlayerBaseInfo d_HandlePlayerBaseInfo = new ClientImport.ThandlePlayerBaseInfo(ClientImport.HandlePlayerBaseInfo);

    //VIP充值相关
    static ClientImport.ThandleVipChange d_HandleVipChange = new ClientImport.ThandleVipChange(ClientImport.HandleVipChange);

    static ClientImport.ThandleSignIn d_HandleSignIn = new ClientImport.ThandleSignIn(ClientImport.HandleSignIn);

    static ClientImport.ThandleBuyRechargeItemOk d_HandleBuyRechargeItemOk = new ClientImport.ThandleBuyRechargeItemOk(ClientImport.HandleBuyRechargeItemOk);

    //世界跑马灯相关
    static ClientImport.ThandleWorldShowItem d_HandleWorldShowItem = new ClientImport.ThandleWorldShowItem(ClientImport.HandleWorldShowItem);

    static ClientImport.ThandleWorldShowCard d_HandleWorldShowCard = new ClientImport.ThandleWorldShowCard(ClientImport.HandleWorldShowCard);

    /// <summary>
    /// The daily counter reset is where per-day counters return to their starting values.
    /// </summary>
    static ClientImport.ThandleResetDailyCounter d_HandleResetDailyCounter = new ClientImport.ThandleResetDailyCounter(ClientImport.HandleResetDailyCounter);

    //挑战相关
    static ClientImport.ThandleChallegeInfo d_handleChallegeInfo = new ClientImport.ThandleChallegeInfo(ClientImport.handleChallegeInfo);

    static ClientImport.ThandleChallegeLogs d_handleChallegeLogs = new ClientImport.ThandleChallegeLogs(ClientImport.handleChallegeLogs);

    static ClientImport.ThandleChallegeSort d_handleChallegeSort = new ClientImport.ThandleChallegeSort(ClientImport.handleChallegeSort);

    static ClientImport.ThandleChallegeHistoryRank d_handleChallegeHistoryRank = new ClientImport.ThandleChallegeHistoryRank(ClientImport.handleChallegeHistoryRank);

    static ClientImport.ThandleChallegeTop d_handleChallegeTop = new ClientImport.ThandleChallegeTop(ClientImport.handleChallegeTop);

    /// <summary>
    /// Challenge cooldown, count and achieved awards are declared with a T prefix instead of
    /// Thandle.
    /// </summary>
    static ClientImport.TChallegeCoolDownChange d_challegeCoolDownChange = new ClientImport.TChallegeCoolDownChange(ClientImport.challegeCoolDownChange);

    static ClientImport.TChallegeCountChange d_challegeCountChange = new ClientImport.TChallegeCountChange(ClientImport.challegeCountChange);

    static ClientImport.TChallegeAchievedAward d_challegeAchievedAward = new ClientImport.TChallegeAchievedAward(ClientImport.challegeAchievedAward);

    static ClientImport.ThandleChallegeInit d_handleChallegeInit = new ClientImport.ThandleChallegeInit(ClientImport.handleChallegeInit);

    //活动相关
    static ClientImport.ThandleTrueCoinReward d_handleTrueCoinReward = new ClientImport.ThandleTrueCoinReward(ClientImport.handleTrueCoinReward);

    static ClientImport.ThandleDivinationReward d_handleDivinationReward = new ClientImport.ThandleDivinationReward(ClientImport.handleDivinationReward);

    // Expedition相关的协议

    static ClientImport.ThandleExpeditionSelectInfo d_handleExpeditionSelectInfo = new ClientImport.ThandleExpeditionSelectInfo(ClientImport.handleExpeditionSelectInfo);

    /// <summary>
    /// "Expedtion" is spelled that way in the declared type and method.
    /// </summary>
    static ClientImport.ThandleExpedtionNode d_handleExpedtionNode = new ClientImport.ThandleExpedtionNode(ClientImport.handleExpedtionNode);

    static ClientImport.ThandleResetExpedition d_handleResetExpedition = new ClientImport.ThandleResetExpedition(ClientImport.handleResetExpedition);

    static ClientImport.ThandleFinishCreateExpedition d_handleFinishCreateExpedition = new ClientImport.ThandleFinishCreateExpedition(ClientImport.handleFinishCreateExpedition);

    /// <summary>
    /// HP top-up end, card revive, round reward and star reward are later expedition events.
    /// </summary>
    static ClientImport.ThandleExpeditionAddHpEnd d_handleExpeditionAddHpEnd = new ClientImport.ThandleExpeditionAddHpEnd(ClientImport.handleExpeditionAddHpEnd);

    static ClientImport.ThandleExpeditionReviveCard d_handleExpeditionReviveCard = new ClientImport.ThandleExpeditionReviveCard(ClientImport.handleExpeditionReviveCard);

    static ClientImport.ThandleExpeditionRoundReward d_handleExpeditionRoundReward = new ClientImport.ThandleExpeditionRoundReward(ClientImport.handleExpeditionRoundReward);

    static ClientImport.ThandleExpeditionStarReward d_handleExpeditionStarReward = new ClientImport.ThandleExpeditionStarReward(ClientImport.handleExpeditionStarReward);

    // 道场占领相关

    static ClientImport.ThandleSceneGroup d_handleSceneGroup = new ClientImport.ThandleSceneGroup(ClientImport.handleSceneGroup);

    static ClientImport.ThandleDailyCount d_handleDailyCount = new ClientImport.ThandleDailyCount(ClientImport.handleDailyCount);

    static ClientImport.ThandleDailyExtendCount d_handleDailyExtendCount = new ClientImport.ThandleDailyExtendCount(ClientImport.handleDailyExtendCount);

    static ClientImport.ThandleSetNodeOwner d_handleSetNodeOwner = new ClientImport.ThandleSetNodeOwner(ClientImport.handleSetNodeOwner);

    static ClientImport.ThandleSetNodeTimer d_handleSetNodeTimer = new ClientImport.ThandleSetNodeTimer(ClientImport.handleSetNodeTimer);

    static ClientImport.ThandleDianFengScore d_handleDianFengScore = new ClientImport.ThandleDianFengScore(ClientImport.handleDianFengScore);

    static ClientImport.ThandleFightCooldown d_handleFightCooldown = new ClientImport.ThandleFightCooldown(ClientImport.handleFightCooldown);

    // 使用道具相关.

    static ClientImport.ThandleUseRuneBox d_handleUseRuneBox = new ClientImport.ThandleUseRuneBox(ClientImport.handleUseRuneBox);

    static ClientImport.ThandleUseGiftBox d_handleUseGiftBox = new ClientImport.ThandleUseGiftBox(ClientImport.handleUseGiftBox);

    // 经验相关.
    static ClientImport.ThandleExpReward d_handleExpReward = new ClientImport.ThandleExpReward(ClientImport.handleExpReward);

    /// <summary>
    /// This field is named after a type but bound to a method named ThandleExpRefreshRealy. The
    /// binding, not the field name, decides what runs.
    /// </summary>
    static ClientImport.ThandleExpRefresh d_ThandleExpRefresh = new ClientImport.ThandleExpRefresh(ClientImport.ThandleExpRefreshRealy);

    //协议更新属性
    static ClientImport.ThandleDailyUpdateProp d_handleDailyUpdateProp = new ClientImport.ThandleDailyUpdateProp(ClientImport.handleDailyUpdateProp);

    //玩家引导
    static ClientImport.ThandleStrikeGuide d_handleStrikeGuide = new ClientImport.ThandleStrikeGuide(ClientImport.handleStrikeGuide);

    //排行榜相关
    static ClientImport.ThandleChangeHeadIcon d_handleChangeHeadIcon = new ClientImport.ThandleChangeHeadIcon(ClientImport.handleChangeHeadIcon);

    // 玩家改名
    static ClientImport.ThandlePlayerRenameRsp d_handlePlayerRenameRsp = new ClientImport.ThandlePlayerRenameRsp(ClientImport.handlePlayerRenameRsp);

    //榜单

    static ClientImport.ThandleBillBoardTop d_handleBillBoardTop = new ClientImport.ThandleBillBoardTop(ClientImport.handleBillBoardTop);
    static ClientImport.ThandlePvpSortInfo d_handlePvpSortInfo = new ClientImport.ThandlePvpSortInfo(ClientImport.handlePvpSortInfo);

    static ClientImport.ThandleSetBillBoardSort d_handleSetBillBoardSort = new ClientImport.ThandleSetBillBoardSort(ClientImport.handleSetBillBoardSort);

    static ClientImport.ThandlePlayerSortChange d_HandlePlayerSortChange = new ClientImport.ThandlePlayerSortChange(ClientImport.HandlePlayerSortChange);

    // 七日签到
    static ClientImport.ThandleSignActReward d_handleSignActReward = new ClientImport.ThandleSignActReward(ClientImport.handleSignActReward);

    // 开服活动：欢乐摇
    static ClientImport.ThandleRefreshLuckActivity d_handleRefreshLuckActivity = new ClientImport.ThandleRefreshLuckActivity(ClientImport.handleRefreshLuckActivity);

    static ClientImport.ThandleLuckActivityReward d_handleLuckActivityReward = new ClientImport.ThandleLuckActivityReward(ClientImport.handleLuckActivityReward);

    static ClientImport.ThandleSetLuckActivityOpenFlag d_handleSetLuckActivityOpenFlag = new ClientImport.ThandleSetLuckActivityOpenFlag(ClientImport.handleSetLuckActivityOpenFlag);

    // 每日充值返利
    static ClientImport.ThandleActPointReward d_handleActPointReward = new ClientImport.ThandleActPointReward(ClientImport.handleActPointReward);

    // 首冲奖励
    static ClientImport.ThandlePlayerFirstChargeAward d_handlePlayerFirstChargeAward = new ClientImport.ThandlePlayerFirstChargeAward(ClientImport.handlePlayerFirstChargeAward);

    static ClientImport.ThandlePlayerFirstChargeData d_handlePlayerFirstChargeData = new ClientImport.ThandlePlayerFirstChargeData(ClientImport.handlePlayerFirstChargeData);

    /// <summary>
    /// Closing the god-card activity state and the charge total items are registered here.
    /// </summary>
    static ClientImport.ThandlePlayerGodCardActStateClose d_handlePlayerGodCardActStateClose = new ClientImport.ThandlePlayerGodCardActStateClose(ClientImport.handlePlayerGodCardActStateClose);

    static ClientImport.ThandlePlayerChargeTotalItems d_handlePlayerChargeTotalItems = new ClientImport.ThandlePlayerChargeTotalItems(ClientImport.handlePlayerChargeTotalItems);

    // 累计充值大礼包
    static ClientImport.ThandlePlayerLargeChargeAward d_handlePlayerLargeChargeAward = new ClientImport.ThandlePlayerLargeChargeAward(ClientImport.handlePlayerLargeChargeAward);

    // 掉落倍数
    static ClientImport.ThandlePlayerDropDoubleState d_handlePlayerDropDoubleState = new ClientImport.ThandlePlayerDropDoubleState(ClientImport.handlePlayerDropDoubleState);

    // pvp相关
    static ClientImport.ThandleRefreshArenaList d_handleRefreshArenaList = new ClientImport.ThandleRefreshArenaList(ClientImport.handleRefreshArenaList);

    static ClientImport.ThandleShowPvpPickList d_handleShowPvpPickList = new ClientImport.ThandleShowPvpPickList(ClientImport.handleShowPvpPickList);

    static ClientImport.ThandleReportPvpCampScore d_handleReportPvpCampScore = new ClientImport.ThandleReportPvpCampScore(ClientImport.handleReportPvpCampScore);

    static ClientImport.ThandleGetPvpAiInfo d_handleGetPvpAiInfo = new ClientImport.ThandleGetPvpAiInfo(ClientImport.handleGetPvpAiInfo);

    static ClientImport.ThandleShowPvpAiInfo d_handleShowPvpAiInfo = new ClientImport.ThandleShowPvpAiInfo(ClientImport.handleShowPvpAiInfo);

    /// <summary>
    /// A rival leaving is reported separately from match failure.
    /// </summary>
    static ClientImport.ThandleRivalLeave d_handleRivalLeave = new ClientImport.ThandleRivalLeave(ClientImport.handleRivalLeave);

    static ClientImport.ThandleInitArenaSuccess d_handleInitArenaSuccess = new ClientImport.ThandleInitArenaSuccess(ClientImport.handleInitArenaSuccess);

    static ClientImport.ThandleStartPvp d_handleStartPvp = new ClientImport.ThandleStartPvp(ClientImport.handleStartPvp);

    static ClientImport.ThandleChangeAiState d_handleChangeAiState = new ClientImport.ThandleChangeAiState(ClientImport.handleChangeAiState);

    static ClientImport.ThandleShowPvpListRewardScore d_handleShowPvpListRewardScore = new ClientImport.ThandleShowPvpListRewardScore(ClientImport.handleShowPvpListRewardScore);

    static ClientImport.ThandleShowPvpFightRewardScore d_handleShowPvpFightRewardScore = new ClientImport.ThandleShowPvpFightRewardScore(ClientImport.handleShowPvpFightRewardScore);

    // 机器人超时出手
    static ClientImport.ThandleTimeOutAttackAi d_handleTimeOutAttackAi = new ClientImport.ThandleTimeOutAttackAi(ClientImport.handleTimeOutAttackAi);

    // 阵型准备
    static ClientImport.ThandleShowFormationReady d_handleShowFormationReady = new ClientImport.ThandleShowFormationReady(ClientImport.handleShowFormationReady);

    static ClientImport.ThandleSetPvpRebornTime d_handleSetPvpRebornTime = new ClientImport.ThandleSetPvpRebornTime(ClientImport.handleSetPvpRebornTime);

    // 队伍复活
    static ClientImport.ThandleClearPvpDead d_handleClearPvpDead = new ClientImport.ThandleClearPvpDead(ClientImport.handleClearPvpDead);

    // 选人相关
    static ClientImport.ThandleEnterPvpPick d_handleEnterPvpPick = new ClientImport.ThandleEnterPvpPick(ClientImport.handleEnterPvpPick);

    static ClientImport.ThandlePickEndTime d_handlePickEndTime = new ClientImport.ThandlePickEndTime(ClientImport.handlePickEndTime);

    // 进入战阵
    static ClientImport.ThandleEnterFormation d_handleEnterFormation = new ClientImport.ThandleEnterFormation(ClientImport.handleEnterFormation);

    // pvp匹配
    static ClientImport.ThandleReportPvpMatch d_handleReportPvpMatch = new ClientImport.ThandleReportPvpMatch(ClientImport.handleReportPvpMatch);

    static ClientImport.ThandleSuccessMatchPvp d_handleSuccessMatchPvp = new ClientImport.ThandleSuccessMatchPvp(ClientImport.handleSuccessMatchPvp);

    static ClientImport.ThandleFailedMatch d_handleFailedMatch = new ClientImport.ThandleFailedMatch(ClientImport.handleFailedMatch);

    static ClientImport.ThandleRivalReady d_handleRivalReady = new ClientImport.ThandleRivalReady(ClientImport.handleRivalReady);

    /// <summary>
    /// The board list, extra rewards and roll records are shown after or around matches.
    /// </summary>
    static ClientImport.ThandleShowPvpBoardList d_handleShowPvpBoardList = new ClientImport.ThandleShowPvpBoardList(ClientImport.handleShowPvpBoardList);

    static ClientImport.ThandlePvpExReward d_handlePvpExReward = new ClientImport.ThandlePvpExReward(ClientImport.handlePvpExReward);

    static ClientImport.ThandleReportPvpRollRecord d_handleReportPvpRollRecord = new ClientImport.ThandleReportPvpRollRecord(ClientImport.handleReportPvpRollRecord);

    // 报名设置界面

    static ClientImport.ThandleResetApplyPvpSetting d_handleResetApplyPvpSetting = new ClientImport.ThandleResetApplyPvpSetting(ClientImport.handleResetApplyPvpSetting);

    static ClientImport.ThandleUpdatePvpApplyList d_handleUpdatePvpApplyList = new ClientImport.ThandleUpdatePvpApplyList(ClientImport.handleUpdatePvpApplyList);

    static ClientImport.ThandleUpdatePvpReceiveList d_handleUpdatePvpReceiveList = new ClientImport.ThandleUpdatePvpReceiveList(ClientImport.handleUpdatePvpReceiveList);

    // 在线聊天

    static ClientImport.ThandleWorldBroadCast d_handleWorldBroadCast = new ClientImport.ThandleWorldBroadCast(ClientImport.handleWorldBroadCast);

    static ClientImport.ThandleLinkMessage d_handleLinkMessage = new ClientImport.ThandleLinkMessage(ClientImport.handleLinkMessage);

    // [PROTO-BEGIN-PLACE] 外部系统

    // 高级宝箱
    static ClientImport.ThandleSeniorChestData d_handleSeniorChestData = new ClientImport.ThandleSeniorChestData(ClientImport.handleSeniorChestData);

    static ClientImport.ThandleSeniorChestRequest d_handleSeniorChestRequest = new ClientImport.ThandleSeniorChestRequest(ClientImport.handleSeniorChestRequest);

    // 双倍掉落活动

    static ClientImport.ThandleDoubleDropActivityData d_handleDoubleDropActivityData = new ClientImport.ThandleDoubleDropActivityData(ClientImport.handleDoubleDropActivityData);

    // 游历中原
    static ClientImport.ThandleBuyTravelChinaTimes d_handleBuyTravelChinaTimes = new ClientImport.ThandleBuyTravelChinaTimes(ClientImport.handleBuyTravelChinaTimes);

    static ClientImport.ThandleChooseTravelChinaRewards d_handleChooseTravelChinaRewards = new ClientImport.ThandleChooseTravelChinaRewards(ClientImport.handleChooseTravelChinaRewards);

    static ClientImport.ThandleRollTravelChinaDice d_handleRollTravelChinaDice = new ClientImport.ThandleRollTravelChinaDice(ClientImport.handleRollTravelChinaDice);

    // 大龙许愿树
    static ClientImport.ThandleWishingTreeInfo d_handleWishingTreeInfo = new ClientImport.ThandleWishingTreeInfo(ClientImport.handleWishingTreeInfo);

    static ClientImport.ThandleWishingTreeBrowseLogs d_handleWishingTreeBrowseLogs = new ClientImport.ThandleWishingTreeBrowseLogs(ClientImport.handleWishingTreeBrowseLogs);

    static ClientImport.ThandleDoWishingTree d_handleDoWishingTree = new ClientImport.ThandleDoWishingTree(ClientImport.handleDoWishingTree);

    static ClientImport.ThandleDoWishingTreeRewards d_handleDoWishingTreeRewards = new ClientImport.ThandleDoWishingTreeRewards(ClientImport.handleDoWishingTreeRewards);

    static ClientImport.ThandleReqPlayerWishingStat d_handleReqPlayerWishingStat = new ClientImport.ThandleReqPlayerWishingStat(ClientImport.handleReqPlayerWishingStat);

    // [PROTO-END-PLACE] 外部系统


    //玩家寻访相关
    static ClientImport.ThandleLocatePlayerGotoInfo d_handleLocatePlayerGotoInfo = new ClientImport.ThandleLocatePlayerGotoInfo(ClientImport.handleLocatePlayerGotoInfo);

    static ClientImport.ThandleLocatePlayerSync d_handleLocatePlayerSync = new ClientImport.ThandleLocatePlayerSync(ClientImport.handleLocatePlayerSync);

    static ClientImport.ThandleLocatePlayerGotoRsp d_handleLocatePlayerGotoRsp = new ClientImport.ThandleLocatePlayerGotoRsp(ClientImport.handleLocatePlayerGotoRsp);

    static ClientImport.ThandleLocateFreshNearbyRsp d_handleLocateFreshNearbyRsp = new ClientImport.ThandleLocateFreshNearbyRsp(ClientImport.handleLocateFreshNearbyRsp);

    /// <summary>
    /// Slot results and slot rewards are separate callbacks.
    /// </summary>
    static ClientImport.ThandleSlotResult d_handleSlotResult = new ClientImport.ThandleSlotResult(ClientImport.handleSlotResult);
    static ClientImport.ThandleRewardSlot d_handleRewardSlot = new ClientImport.ThandleRewardSlot(ClientImport.handleRewardSlot);

    // 开宝箱
    static ClientImport.ThandleGeneralStoryOpenChest d_handleGeneralStoryOpenChest = new ClientImport.ThandleGeneralStoryOpenChest(ClientImport.handleGeneralStoryOpenChest);

    // 游戏心跳包
    static ClientImport.ThandlePingRsp d_handlePingRsp = new ClientImport.ThandlePingRsp(ClientImport.handlePingRsp);

    // 小伙伴相关
    static ClientImport.ThandlePetDecompose d_HandlePetDecompose = new ClientImport.ThandlePetDecompose(ClientImport.HandlePetDecompose);
    static ClientImport.ThandleAddPet d_HandleAddPet = new ClientImport.ThandleAddPet(ClientImport.HandleAddPet);
    static ClientImport.ThandlePetExpChange d_HandlePetExpChange = new ClientImport.ThandlePetExpChange(ClientImport.HandlePetExpChange);
    static ClientImport.ThandlePetLevelUp d_HandlePetLevelUp = new ClientImport.ThandlePetLevelUp(ClientImport.HandlePetLevelUp);
    static ClientImport.ThandlePetStarUp d_HandlePetStarUp = new ClientImport.ThandlePetStarUp(ClientImport.HandlePetStarUp);
    static ClientImport.ThandlePetAwakenRankUp d_HandlePetAwakenRankUp = new ClientImport.ThandlePetAwakenRankUp(ClientImport.HandlePetAwakenRankUp);
    static ClientImport.ThandleDelPet d_HandleDelPet = new ClientImport.ThandleDelPet(ClientImport.HandleDelPet);
    static ClientImport.ThandlePetCombineCard d_HandlePetCombineCard = new ClientImport.ThandlePetCombineCard(ClientImport.HandlePetCombineCard);
    static ClientImport.ThandlePetUncombineCard d_HandlePetUncombineCard = new ClientImport.ThandlePetUncombineCard(ClientImport.HandlePetUncombineCard);
    static ClientImport.ThandleActivePet d_HandleActivePet = new ClientImport.ThandleActivePet(ClientImport.HandleActivePet);
    static ClientImport.ThandlePetRename d_HandlePetRename = new ClientImport.ThandlePetRename(ClientImport.HandlePetRename);

    /// <summary>
    /// The shop discount activity status callback.
    /// </summary>
    static ClientImport.ThandleShopDiscountActivityStat d_handleShopDiscountStat = new ClientImport.ThandleShopDiscountActivityStat(ClientImport.handleShopDiscountStat);

    // 玩家购买
    static ClientImport.ThandlePlayerLotteryLimitUpdate d_handlePlayerLotteryLimitUpdate = new ClientImport.ThandlePlayerLotteryLimitUpdate(ClientImport.handlePlayerLotteryLimitUpdate);

    static ClientImport.ThandleCommerceConfigHotUpdate d_handleCommerceConfigHotUpdate = new ClientImport.ThandleCommerceConfigHotUpdate(ClientImport.handleCommerceConfigHotUpdate);

    /// <summary>
    /// The login queue position is reported here while the player waits to enter.
    /// </summary>
    static ClientImport.ThandleLoginQueueInfo d_handleLoginQueueInfo = new ClientImport.ThandleLoginQueueInfo(ClientImport.handleLoginQueueInfo);

    // 实名制
    static ClientImport.ThandleResetRealNameFlag d_handleResetRealNameFlag = new ClientImport.ThandleResetRealNameFlag(ClientImport.handleResetRealNameFlag);

    static ClientImport.ThandleRealNameRewards d_handleRealNameRewards = new ClientImport.ThandleRealNameRewards(ClientImport.handleRealNameRewards);

    // 血脉开关
    static ClientImport.ThandleXGModifySwitchRsp d_handleXGModifySwitchRsp = new ClientImport.ThandleXGModifySwitchRsp(ClientImport.handleXGModifySwitchRsp);

    static ClientImport.ThandleXGRequestSwitchRsp d_handleXGRequestSwitchRsp = new ClientImport.ThandleXGRequestSwitchRsp(ClientImport.handleXGRequestSwitchRsp);

    // 提示消息

    static ClientImport.ThandleCommonMessage d_HandleCommonMessage = new ClientImport.ThandleCommonMessage(ClientImport.HandleCommonMessage);

    // PlayerConquer {{{ [PROTO-BEGIN-PLACE] PlayerConquer
    static ClientImport.ThandleConquerSyncInfo d_handleConquerSyncInfo = new ClientImport.ThandleConquerSyncInfo(ClientImport.handleConquerSyncInfo);

    static ClientImport.ThandleConquerJoin d_handleConquerJoin = new ClientImport.ThandleConquerJoin(ClientImport.handleConquerJoin);

    static ClientImport.ThandleConquerGetFormation d_handleConquerGetFormation = new ClientImport.ThandleConquerGetFormation(ClientImport.handleConquerGetFormation);

    static ClientImport.ThandleConquerGetConqueror d_handleConquerGetConqueror = new ClientImport.ThandleConquerGetConqueror(ClientImport.handleConquerGetConqueror);

    static ClientImport.ThandleConquerEmbattle d_handleConquerEmbattle = new ClientImport.ThandleConquerEmbattle(ClientImport.handleConquerEmbattle);

    static ClientImport.ThandleConquerBeginStage d_handleConquerBeginStage = new ClientImport.ThandleConquerBeginStage(ClientImport.handleConquerBeginStage);

    static ClientImport.ThandleConquerEndStage d_handleConquerEndStage = new ClientImport.ThandleConquerEndStage(ClientImport.handleConquerEndStage);

    static ClientImport.ThandleConquerBeginRound d_handleConquerBeginRound = new ClientImport.ThandleConquerBeginRound(ClientImport.handleConquerBeginRound);

    static ClientImport.ThandleConquerEndRound d_handleConquerEndRound = new ClientImport.ThandleConquerEndRound(ClientImport.handleConquerEndRound);

    static ClientImport.ThandleConquerStartBattle d_handleConquerStartBattle = new ClientImport.ThandleConquerStartBattle(ClientImport.handleConquerStartBattle);

    static ClientImport.ThandleConquerSyncBattleInfo d_handleConquerSyncBattleInfo = new ClientImport.ThandleConquerSyncBattleInfo(ClientImport.handleConquerSyncBattleInfo);

    static ClientImport.ThandleConquerSyncBattleResult d_handleConquerSyncBattleResult = new ClientImport.ThandleConquerSyncBattleResult(ClientImport.handleConquerSyncBattleResult);

    static ClientImport.ThandleConquerDrawReward d_handleConquerDrawReward = new ClientImport.ThandleConquerDrawReward(ClientImport.handleConquerDrawReward);

    static ClientImport.ThandleConquerLogInfo d_handleConquerLogInfo = new ClientImport.ThandleConquerLogInfo(ClientImport.handleConquerLogInfo);

    /// <summary>
    /// Bet info and bet-in are separate. Bet info reports the current state and bet-in confirms a
    /// bet.
    /// </summary>
    static ClientImport.ThandleConquerGetBetInfo d_handleConquerGetBetInfo = new ClientImport.ThandleConquerGetBetInfo(ClientImport.handleConquerGetBetInfo);

    static ClientImport.ThandleConquerBetIn d_handleConquerBetIn = new ClientImport.ThandleConquerBetIn(ClientImport.handleConquerBetIn);

    static ClientImport.ThandleConquerRankList d_handleConquerRankList = new ClientImport.ThandleConquerRankList(ClientImport.handleConquerRankList);

    static ClientImport.ThandleConquerShareVideo d_handleConquerShareVideo = new ClientImport.ThandleConquerShareVideo(ClientImport.handleConquerShareVideo);

    /// <summary>
    /// The shop, ranking, share video and peak info have their own callbacks.
    /// </summary>
    static ClientImport.ThandleConquerShopInfo d_handleConquerShopInfo = new ClientImport.ThandleConquerShopInfo(ClientImport.handleConquerShopInfo);

    static ClientImport.ThandleConquerShopBuy d_handleConquerShopBuy = new ClientImport.ThandleConquerShopBuy(ClientImport.handleConquerShopBuy);

    static ClientImport.ThandleConquerSyncPeakInfo d_handleConquerSyncPeakInfo = new ClientImport.ThandleConquerSyncPeakInfo(ClientImport.handleConquerSyncPeakInfo);
    // }}} PlayerConquer [PROTO-END-PLACE] PlayerConquer

    // PlayerDungeon {{{ [PROTO-BEGIN-PLACE] PlayerDungeon
    static ClientImport.ThandleDungeonMsg d_handleDungeonMsg = new ClientImport.ThandleDungeonMsg(ClientImport.handleDungeonMsg);

    static ClientImport.ThandleDungeonShowLotteryRsp d_handleDungeonShowLotteryRsp = new ClientImport.ThandleDungeonShowLotteryRsp(ClientImport.handleDungeonShowLotteryRsp);

    static ClientImport.ThandleDungeonLotteryRsp d_handleDungeonLotteryRsp = new ClientImport.ThandleDungeonLotteryRsp(ClientImport.handleDungeonLotteryRsp);

    static ClientImport.ThandleDungeonReward d_handleDungeonReward = new ClientImport.ThandleDungeonReward(ClientImport.handleDungeonReward);
    // }}} PlayerDungeon [PROTO-END-PLACE] PlayerDungeon

    // 装备相关
    static ClientImport.ThandleEquipStrengthen d_handleEquipStrengthen = new ClientImport.ThandleEquipStrengthen(ClientImport.handleEquipStrengthen);
    static ClientImport.ThandleEquipStrengthenBreak d_handleEquipStrengthenBreak = new ClientImport.ThandleEquipStrengthenBreak(ClientImport.handleEquipStrengthenBreak);
    static ClientImport.ThandleEquipFeedExp d_handleEquipFeedExp = new ClientImport.ThandleEquipFeedExp(ClientImport.handleEquipFeedExp);
    static ClientImport.ThandleEquipAwaken d_handleEquipAwaken = new ClientImport.ThandleEquipAwaken(ClientImport.handleEquipAwaken);
    static ClientImport.ThandleEquipDropStar d_handleEquipDropStar = new ClientImport.ThandleEquipDropStar(ClientImport.handleEquipDropStar);
    static ClientImport.ThandleEquipStrengthenAll d_handleEquipStrengthenAll = new ClientImport.ThandleEquipStrengthenAll(ClientImport.handleEquipStrengthenAll);
    static ClientImport.ThandleEquipStrengthenBreakAll d_handleEquipStrengthenBreakAll = new ClientImport.ThandleEquipStrengthenBreakAll(ClientImport.handleEquipStrengthenBreakAll);
    /// <summary>
    /// Equipment info is the general equipment refresh.
    /// </summary>
    static ClientImport.ThandleEquipInfo d_handleEquipInfo = new ClientImport.ThandleEquipInfo(ClientImport.handleEquipInfo);
    // PlayerFamily {{{ [PROTO-BEGIN-PLACE] PlayerFamily
    static ClientImport.ThandleFamilyCreateRsp d_handleFamilyCreateRsp= new ClientImport.ThandleFamilyCreateRsp(ClientImport.handleFamilyCreateRsp);

    static ClientImport.ThandleFamilyJoinRsp d_handleFamilyJoinRsp= new ClientImport.ThandleFamilyJoinRsp(ClientImport.handleFamilyJoinRsp);

    static ClientImport.ThandleFamilyRndJoinRsp d_handleFamilyRndJoinRsp= new ClientImport.ThandleFamilyRndJoinRsp(ClientImport.handleFamilyRndJoinRsp);

    static ClientImport.ThandleFamilyAcceptJoinRsp d_handleFamilyAcceptJoinRsp= new ClientImport.ThandleFamilyAcceptJoinRsp(ClientImport.handleFamilyAcceptJoinRsp);

    static ClientImport.ThandleFamilyRejectJoinRsp d_handleFamilyRejectJoinRsp= new ClientImport.ThandleFamilyRejectJoinRsp(ClientImport.handleFamilyRejectJoinRsp);

    static ClientImport.ThandleFamilyLeaveRsp d_handleFamilyLeaveRsp = new ClientImport.ThandleFamilyLeaveRsp(ClientImport.handleFamilyLeaveRsp);

    static ClientImport.ThandleFamilyMemberRankAppointRsp d_handleFamilyMemberRankAppointRsp=new ClientImport.ThandleFamilyMemberRankAppointRsp(ClientImport.handleFamilyMemberRankAppointRsp);

    static ClientImport.ThandleBrowseFamiliesRsp d_handleBrowseFamiliesRsp= new ClientImport.ThandleBrowseFamiliesRsp(ClientImport.handleBrowseFamiliesRsp);

    static ClientImport.ThandleSearchFamilyRsp d_handleSearchFamilyRsp= new ClientImport.ThandleSearchFamilyRsp(ClientImport.handleSearchFamilyRsp);

    static ClientImport.ThandleFamilyBrowseJoinAppliesRsp d_handleFamilyBrowseJoinAppliesRsp= new ClientImport.ThandleFamilyBrowseJoinAppliesRsp(ClientImport.handleFamilyBrowseJoinAppliesRsp);

    static ClientImport.ThandleFamilyBrowseMembersRsp d_handleFamilyBrowseMembersRsp=new ClientImport.ThandleFamilyBrowseMembersRsp(ClientImport.handleFamilyBrowseMembersRsp);

    static ClientImport.ThandleFamilyBrowseLogRsp d_handleFamilyBrowseLogRsp = new ClientImport.ThandleFamilyBrowseLogRsp(ClientImport.handleFamilyBrowseLogRsp);

    static ClientImport.ThandleFamilyLeaderChangeRsp d_handleFamilyLeaderChangeRsp = new ClientImport.ThandleFamilyLeaderChangeRsp(ClientImport.handleFamilyLeaderChangeRsp);

    static ClientImport.ThandleFamilyPlayerInfoRsp d_handleFamilyPlayerInfoRsp = new ClientImport.ThandleFamilyPlayerInfoRsp(ClientImport.handleFamilyPlayerInfoRsp);

    static ClientImport.ThandleFamilyAcceptInviteRsp d_handleFamilyAcceptInviteRsp = new ClientImport.ThandleFamilyAcceptInviteRsp(ClientImport.handleFamilyAcceptInviteRsp);

    /// <summary>
    /// The invite-join request is an incoming invite from the server, distinct from the invite-join
    /// response to this player's own invite.
    /// </summary>
    static ClientImport.ThandleFamilyInviteJoinRequest d_handleFamilyInviteJoinRequest = new ClientImport.ThandleFamilyInviteJoinRequest(ClientImport.handleFamilyInviteJoinRequest);

    /// <summary>
    /// The fresh-family callback refreshes family data after changes.
    /// </summary>
    static ClientImport.ThandleFreshFamily d_handleFreshFamily = new ClientImport.ThandleFreshFamily(ClientImport.handleFreshFamily);

    static ClientImport.ThandleFamilyRetireRsp d_handleFamilyRetireRsp = new ClientImport.ThandleFamilyRetireRsp(ClientImport.handleFamilyRetireRsp);

    static ClientImport.ThandleFamilySetNoticeRsp d_handleFamilySetNoticeRsp = new ClientImport.ThandleFamilySetNoticeRsp(ClientImport.handleFamilySetNoticeRsp);

    static ClientImport.ThandleFamilySetNameRsp d_handleFamilySetNameRsp = new ClientImport.ThandleFamilySetNameRsp(ClientImport.handleFamilySetNameRsp);

    static ClientImport.ThandleFamilyInviteJoinRsp d_handleFamilyInviteJoinRsp = new ClientImport.ThandleFamilyInviteJoinRsp(ClientImport.handleFamilyInviteJoinRsp);

    static ClientImport.ThandleFamilyObtainSalaryRsp d_handleFamilyObtainSalaryRsp = new ClientImport.ThandleFamilyObtainSalaryRsp(ClientImport.handleFamilyObtainSalaryRsp);

    static ClientImport.ThandleFamilyDonateRsp d_handleFamilyDonateRsp = new ClientImport.ThandleFamilyDonateRsp(ClientImport.handleFamilyDonateRsp);

    static ClientImport.ThandleFamilyActiveData d_handleFamilyActiveData = new ClientImport.ThandleFamilyActiveData(ClientImport.handleFamilyActiveData);

    static ClientImport.ThandleFamilySetIconRsp d_handleFamilySetIconRsp = new ClientImport.ThandleFamilySetIconRsp(ClientImport.handleFamilySetIconRsp);

    static ClientImport.ThandleFamilyFamilyInfoRsp d_handleFamilyFamilyInfoRsp = new ClientImport.ThandleFamilyFamilyInfoRsp(ClientImport.handleFamilyFamilyInfoRsp);

    static ClientImport.ThandleFamilyDismissMembersRsp d_handleFamilyDismissMembersRsp = new ClientImport.ThandleFamilyDismissMembersRsp(ClientImport.handleFamilyDismissMembersRsp);

    static ClientImport.ThandleFamilyMyAppliesRsp d_handleFamilyMyAppliesRsp = new ClientImport.ThandleFamilyMyAppliesRsp(ClientImport.handleFamilyMyAppliesRsp);

    static ClientImport.ThandleFamilyLevUpRsp d_handleFamilyLevUpRsp = new ClientImport.ThandleFamilyLevUpRsp(ClientImport.handleFamilyLevUpRsp);

    /// <summary>
    /// Prayer covers start, init, enter, active, log, award and query salary.
    /// </summary>
    static ClientImport.ThandleFamilyStartPrayRsp d_handleFamilyStartPrayRsp = new ClientImport.ThandleFamilyStartPrayRsp(ClientImport.handleFamilyStartPrayRsp);

    static ClientImport.ThandleFamilyQuerySalaryRsp d_handleFamilyQuerySalaryRsp = new ClientImport.ThandleFamilyQuerySalaryRsp(ClientImport.handleFamilyQuerySalaryRsp);

    static ClientImport.ThandleFamilyEnterPrayRsp d_handleFamilyEnterPrayRsp = new ClientImport.ThandleFamilyEnterPrayRsp(ClientImport.handleFamilyEnterPrayRsp);

    static ClientImport.ThandleFamilyInitPrayRsp d_handleFamilyInitPrayRsp = new ClientImport.ThandleFamilyInitPrayRsp(ClientImport.handleFamilyInitPrayRsp);

    static ClientImport.ThandleFamilyPrayActive d_handleFamilyPrayActive = new ClientImport.ThandleFamilyPrayActive(ClientImport.handleFamilyPrayActive);

    static ClientImport.ThandleFamilyPrayLog d_handleFamilyPrayLog = new ClientImport.ThandleFamilyPrayLog(ClientImport.handleFamilyPrayLog);

    static ClientImport.ThandleFamilyPlayerActiveSet d_handleFamilyPlayerActiveSet = new ClientImport.ThandleFamilyPlayerActiveSet(ClientImport.handleFamilyPlayerActiveSet);

    static ClientImport.ThandleFamilyPrayAwardRsp d_handleFamilyPrayAwardRsp = new ClientImport.ThandleFamilyPrayAwardRsp(ClientImport.handleFamilyPrayAwardRsp);

    static ClientImport.ThandleFamilyActiveOrder d_handleFamilyActiveOrder = new ClientImport.ThandleFamilyActiveOrder(ClientImport.handleFamilyActiveOrder);

    static ClientImport.ThandleFamilyCoinChange d_handleFamilyCoinChange = new ClientImport.ThandleFamilyCoinChange(ClientImport.handleFamilyCoinChange);

    /// <summary>
    /// The field says Bless while the type says EnterActive. The same split applies to leave.
    /// </summary>
    static ClientImport.ThandleFamilyEnterActive d_handleFamilyEnterBless = new ClientImport.ThandleFamilyEnterActive(ClientImport.handleFamilyEnterBless);

    static ClientImport.ThandleFamilyLeaveActive d_handleFamilyLeaveBless = new ClientImport.ThandleFamilyLeaveActive(ClientImport.handleFamilyLeaveBless);

    static ClientImport.ThandleFamilyChestReward d_handleFamilyChestReward = new ClientImport.ThandleFamilyChestReward(ClientImport.handleFamilyChestReward);

    static ClientImport.ThandleFamilyFreshChests d_handleFamilyFreshChests = new ClientImport.ThandleFamilyFreshChests(ClientImport.handleFamilyFreshChests);

    /// <summary>
    /// The type is spelled "Blesss" while the field and method use "Bless".
    /// </summary>
    static ClientImport.ThandleFamilyBlesssPlayerInfo d_handleFamilyBlessPlayerInfo = new ClientImport.ThandleFamilyBlesssPlayerInfo(ClientImport.handleFamilyBlessPlayerInfo);

    static ClientImport.ThandleFamilyStartBless d_handleFamilyStartBless = new ClientImport.ThandleFamilyStartBless(ClientImport.handleFamilyStartBless);

    // PlayerFamily [PROTO-END-PLACE] PlayerFamily }}}

    // PlayerRobber {{{ [PROTO-BEGIN-PLACE] PlayerRobber
    static ClientImport.ThandleRobberInfo d_handleRobberInfo = new ClientImport.ThandleRobberInfo(ClientImport.handleRobberInfo);

    static ClientImport.ThandleReqFightRobber d_handleReqFightRobber = new ClientImport.ThandleReqFightRobber(ClientImport.handleReqFightRobber);

    static ClientImport.ThandleDonateChest d_handleDonateChest = new ClientImport.ThandleDonateChest(ClientImport.handleDonateChest);

    static ClientImport.ThandleDonateChestInfo d_handleDonateChestInfo = new ClientImport.ThandleDonateChestInfo(ClientImport.handleDonateChestInfo);

    static ClientImport.ThandleRobberDetails d_handleRobberDetails = new ClientImport.ThandleRobberDetails(ClientImport.handleRobberDetails);
    // }}} PlayerRobber [PROTO-END-PLACE] PlayerRobber

    // PlayerMine {{{ [PROTO-BEGIN-PLACE] PlayerMine
    static ClientImport.ThandleMineUpdateFood d_handleMineUpdateFood = new ClientImport.ThandleMineUpdateFood(ClientImport.handleMineUpdateFood);



    static ClientImport.ThandleSearchMinersRsp d_handleSearchMinersRsp= new ClientImport.ThandleSearchMinersRsp(ClientImport.handleSearchMinersRsp);

    static ClientImport.ThandleUpdateMiningRsp d_handleUpdateMiningRsp= new ClientImport.ThandleUpdateMiningRsp(ClientImport.handleUpdateMiningRsp);

    static ClientImport.ThandleMineBeginMiningRsp d_handleMineBeginMiningRsp= new ClientImport.ThandleMineBeginMiningRsp(ClientImport.handleMineBeginMiningRsp);

    /// <summary>
    /// Rob results, rob target refresh, rob logs, rob begin, revenge and target lock make up the
    /// robbing flow.
    /// </summary>
    static ClientImport.ThandleMineRobPlayerResult d_handleMineRobPlayerResult= new ClientImport.ThandleMineRobPlayerResult(ClientImport.handleMineRobPlayerResult);

    static ClientImport.ThandleMineRobTargetFreshRsp d_handleMineRobTargetFreshRsp= new ClientImport.ThandleMineRobTargetFreshRsp(ClientImport.handleMineRobTargetFreshRsp);

    static ClientImport.ThandleMineGetRobLogsRsp d_handleMineGetRobLogsRsp= new ClientImport.ThandleMineGetRobLogsRsp(ClientImport.handleMineGetRobLogsRsp);

    static ClientImport.ThandleMineBeginRobRsp d_handleMineBeginRobRsp= new ClientImport.ThandleMineBeginRobRsp(ClientImport.handleMineBeginRobRsp);
   
    static ClientImport.ThandleMineRevengeRsp d_handleMineRevengeRsp= new ClientImport.ThandleMineRevengeRsp(ClientImport.handleMineRevengeRsp);

    static ClientImport.ThandleMineLockTargetRsp d_handleMineLockTargetRsp= new ClientImport.ThandleMineLockTargetRsp(ClientImport.handleMineLockTargetRsp);

    static ClientImport.ThandleMinePlayerMiningReward d_handleMinePlayerMiningReward= new ClientImport.ThandleMinePlayerMiningReward(ClientImport.handleMinePlayerMiningReward);

    static ClientImport.ThandleMineMinerLottoryRsp d_handleMineMinerLottoryRsp= new ClientImport.ThandleMineMinerLottoryRsp(ClientImport.handleMineMinerLottoryRsp);

    /// <summary>
    /// Being robbed is pushed to the victim, separate from the robber's own result.
    /// </summary>
    static ClientImport.ThandleMinePlayerRobed d_handleMinePlayerRobed= new ClientImport.ThandleMinePlayerRobed(ClientImport.handleMinePlayerRobed);

    /// <summary>
    /// Personal messages are registered in the mine group.
    /// </summary>
    static ClientImport.ThandlePersonalMsg d_handlePersonalMsg = new ClientImport.ThandlePersonalMsg(ClientImport.handlePersonalMsg);
    // }}} PlayerMine [PROTO-END-PLACE] PlayerMine

    // PlayerTeam {{{ [PROTO-BEGIN-PLACE] PlayerTeam

    static ClientImport.ThandleTeamJoinRsp d_handleTeamJoinRsp= new ClientImport.ThandleTeamJoinRsp(ClientImport.handleTeamJoinRsp);

    static ClientImport.ThandleTeamCreateRsp d_handleTeamCreateRsp= new ClientImport.ThandleTeamCreateRsp(ClientImport.handleTeamCreateRsp);

    static ClientImport.ThandleTeamInviteRsp d_handleTeamInviteRsp= new ClientImport.ThandleTeamInviteRsp(ClientImport.handleTeamInviteRsp);

    static ClientImport.ThandleTeamJoinAcceptRsp d_handleTeamJoinAcceptRsp= new ClientImport.ThandleTeamJoinAcceptRsp(ClientImport.handleTeamJoinAcceptRsp);

    static ClientImport.ThandleTeamBroadcastInviteRsp d_handleTeamBroadcastInviteRsp= new ClientImport.ThandleTeamBroadcastInviteRsp(ClientImport.handleTeamBroadcastInviteRsp);

    static ClientImport.ThandleTeamFreshMatchInfoRsp d_handleTeamFreshMatchInfoRsp= new ClientImport.ThandleTeamFreshMatchInfoRsp(ClientImport.handleTeamFreshMatchInfoRsp);

    static ClientImport.ThandleTeamClearAppliesRsp d_handleTeamClearAppliesRsp= new ClientImport.ThandleTeamClearAppliesRsp(ClientImport.handleTeamClearAppliesRsp);

    /// <summary>
    /// The ready check has init, show and update events. Updates refer to a ready check that was
    /// already started.
    /// </summary>
    static ClientImport.ThandleTeamInitReadyCheckRsp d_handleTeamInitReadyCheckRsp= new ClientImport.ThandleTeamInitReadyCheckRsp(ClientImport.handleTeamInitReadyCheckRsp);

    static ClientImport.ThandleTeamAcceptInviteRsp d_handleTeamAcceptInviteRsp= new ClientImport.ThandleTeamAcceptInviteRsp(ClientImport.handleTeamAcceptInviteRsp);

    static ClientImport.ThandleTeamRejectApplierRsp d_handleTeamRejectApplierRsp= new ClientImport.ThandleTeamRejectApplierRsp(ClientImport.handleTeamRejectApplierRsp);

    static ClientImport.ThandleTeamKicked d_handleTeamKicked= new ClientImport.ThandleTeamKicked(ClientImport.handleTeamKicked);

    static ClientImport.ThandleTeamKickPartnerRsp d_handleTeamKickPartnerRsp= new ClientImport.ThandleTeamKickPartnerRsp(ClientImport.handleTeamKickPartnerRsp);

    static ClientImport.ThandleTeamAutoMatchRsp d_handleTeamAutoMatchRsp= new ClientImport.ThandleTeamAutoMatchRsp(ClientImport.handleTeamAutoMatchRsp);

    static ClientImport.ThandleTeamLeaveRsp d_handleTeamLeaveRsp= new ClientImport.ThandleTeamLeaveRsp(ClientImport.handleTeamLeaveRsp);

    static ClientImport.ThandleTeamChangeLeaderRsp d_handleTeamChangeLeaderRsp= new ClientImport.ThandleTeamChangeLeaderRsp(ClientImport.handleTeamChangeLeaderRsp);

    static ClientImport.ThandleTeamInvitePartner d_handleTeamInvitePartner= new ClientImport.ThandleTeamInvitePartner(ClientImport.handleTeamInvitePartner);

    /// <summary>
    /// Team info carries the full team state. Member events above change parts of it.
    /// </summary>
    static ClientImport.ThandleTeamTeamInfo d_handleTeamTeamInfo= new ClientImport.ThandleTeamTeamInfo(ClientImport.handleTeamTeamInfo);

    static ClientImport.ThandleTeamShowReadyCheck d_handleTeamShowReadyCheck= new ClientImport.ThandleTeamShowReadyCheck(ClientImport.handleTeamShowReadyCheck);

    static ClientImport.ThandleTeamReadyUpdate d_handleTeamReadyUpdate= new ClientImport.ThandleTeamReadyUpdate(ClientImport.handleTeamReadyUpdate);

    static ClientImport.ThandleTeamAppliersRsp d_handleTeamAppliersRsp= new ClientImport.ThandleTeamAppliersRsp(ClientImport.handleTeamAppliersRsp);

    static ClientImport.ThandleTeamMsg d_handleTeamMsg = new ClientImport.ThandleTeamMsg(ClientImport.handleTeamMsg);

    /// <summary>
    /// Browsing teams returns the list of teams that can be joined.
    /// </summary>
    static ClientImport.ThandleTeamBrowseTeamsRsp d_handleTeamBrowseTeamsRsp= new ClientImport.ThandleTeamBrowseTeamsRsp(ClientImport.handleTeamBrowseTeamsRsp);
    // }}} PlayerTeam [PROTO-END-PLACE] PlayerTeam
}
