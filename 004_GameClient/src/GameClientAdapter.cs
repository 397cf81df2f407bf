/*
 * Builds the client's table of inbound callbacks. Each static field wraps a static handler method
 * of GameClientAdapter in a delegate type declared by ClientImport. The fields are grouped by game
 * area: connection and scene flow, battle, items, runes, fashion, social, PvP, family, mine and
 * team messages. Static field initializers fill them when the type initializes, and they keep
 * their delegates reachable while the class is loaded, so any holder of one can keep invoking it.
 * Two send delegates are public; every other callback field is private to the class's partial
 * parts. A public bulletin string and a private timestamp are the only other state, and the
 * invoking code, not this file, decides which handler runs and when.
 */
using System;

using UnityEngine;

partial class GameClientAdapter
{
    /// <summary>
    /// Public and writable from any code. Its initializer sets it to null, which is also the
    /// default for a string field, so every reader must handle null until some other code assigns a
    /// value. Nothing among these initializers reads or writes it again.
    /// </summary>
    public static string bulletin_board_ = null;

    /// <summary>
    /// Has no initializer, so until code in this class assigns it, the field holds
    /// default(DateTime), which equals DateTime.MinValue with Kind Unspecified. An elapsed-time
    /// test against it, such as (DateTime.Now - show_attack_time_).TotalSeconds &gt; 1, is
    /// therefore true on first use rather than throwing.
    /// </summary>
    static DateTime show_attack_time_;

    /// <summary>
    /// A static field initializer runs without an instance, so each method group handed to a
    /// delegate constructor here must resolve to a static method. Every handler bound in this file
    /// is therefore static and callable without a GameClientAdapter object. The initializers run
    /// once, in the order written, when the type initializes. The language does not fix that order
    /// across separate partial parts, so no initializer here should depend on a static field
    /// declared in another part.
    /// </summary>
    static ClientImport.THandleException d_HandleException = new ClientImport.THandleException(HandleExceptionCmd);

    /// <summary>
    /// The delegate type declared in ClientImport fixes the parameters and return type, and the
    /// compiler checks GetTimeAgentCmd against it. Changing that handler's signature without
    /// changing the delegate type makes this line fail to build, instead of failing when the
    /// callback fires.
    /// </summary>
    static ClientImport.GetTimeAgent d_getTimeAgent = new ClientImport.GetTimeAgent(GetTimeAgentCmd);
    /// <summary>
    /// The field and delegate type speak of reading, but the method actually bound is
    /// LoadFileAgentCmd. When tracing what this callback does, search for that method name, not for
    /// the field name.
    /// </summary>
    static ClientImport.ReadFileAgent d_readFileAgent = new ClientImport.ReadFileAgent(LoadFileAgentCmd);
    /// <summary>
    /// Because the delegate sits in a static field, it stays reachable as long as the class is
    /// loaded. If it is handed to unmanaged code, this reference is what keeps the garbage
    /// collector from reclaiming it while the unmanaged side can still call back through it.
    /// </summary>
    static ClientImport.GameOutputLog d_gameOutputLog = new ClientImport.GameOutputLog(GameOutputLogCmd);

    /// <summary>
    /// Public and not readonly, so code outside the class can invoke it directly or replace it.
    /// Replacing it affects only later reads of the field; any copy of the delegate taken earlier
    /// still calls SendGameMessageCmd.
    /// </summary>
    public static ClientImport.SendGameMessage d_sendGameMessage = new ClientImport.SendGameMessage(SendGameMessageCmd);


    /// <summary>
    /// Declared with the same delegate type as d_sendGameMessage, so the two fields accept
    /// identical arguments and a caller can switch from one to the other without touching its call
    /// site. What differs is only the body of SendGameMessageByLocalClientIDCmd. Like its
    /// neighbour, it is public and reassignable.
    /// </summary>
    public static ClientImport.SendGameMessage d_sendGameMessageByLocalClientID = new ClientImport.SendGameMessage(SendGameMessageByLocalClientIDCmd);

    /// <summary>
    /// Invoking this field runs adjustTimeCmd synchronously on the invoking thread. The delegate
    /// adds no queue or thread switch of its own, so any threading requirement of adjustTimeCmd has
    /// to be met by whatever code invokes it.
    /// </summary>
    static ClientImport.TadjustTime d_adjustTime = new ClientImport.TadjustTime(adjustTimeCmd);

    //连接相关
    static ClientImport.ThandleConnectOK d_HandleConnectOK = new ClientImport.ThandleConnectOK(HandleConnectOKCmd);
    /// <summary>
    /// Private, so only members of GameClientAdapter, in any of its partial parts, can reach this
    /// field by name. Partial parts share one set of member names, so declaring another
    /// d_HandleClientClose in a different part is a compile error.
    /// </summary>
    static ClientImport.ThandleClientClose d_HandleClientClose = new ClientImport.ThandleClientClose(HandleClientCloseCmd);
    /// <summary>
    /// Not readonly: code in this class may assign a different delegate, and the next read of the
    /// field returns it. Assigning null would make a later direct invocation throw
    /// NullReferenceException, so a replacement must be a non-null delegate of the same type.
    /// </summary>
    static ClientImport.ThandleReconnectOK d_HandleReconnectOK = new ClientImport.ThandleReconnectOK(HandleReconnectOKCmd);

    //存取数据相关
    static ClientImport.ThandleNativeSaves d_handleNativeSaves = new ClientImport.ThandleNativeSaves(handleNativeSavesCmd);
    /// <summary>
    /// Writing new with a method group is equivalent to a plain method-group conversion; the
    /// explicit form only restates the delegate type. Moving to a different delegate type therefore
    /// needs both the declared field type and the constructor name changed together.
    /// </summary>
    static ClientImport.ThandleProtocolResponse d_handleProtocolResponse = new ClientImport.ThandleProtocolResponse(handleProtocolResponseCmd);
    /// <summary>
    /// There is no error handling around this binding. An exception thrown inside
    /// handleHintMessageCmd propagates to whichever code invoked the delegate.
    /// </summary>
    static ClientImport.ThandleHintMessage d_handleHintMessage = new ClientImport.ThandleHintMessage(handleHintMessageCmd);


    //Player相关
    static ClientImport.ThandlePlayerInit d_HandlePlayerInit = new ClientImport.ThandlePlayerInit(HandlePlayerInitCmd);
    /// <summary>
    /// If code ever adds a second handler to this field with +=, the field becomes a multicast
    /// delegate. Invoking it then calls each target in the order added and, for a non-void delegate
    /// type, returns only the last target's result.
    /// </summary>
    static ClientImport.ThandlePlayerLogin d_HandlePlayerLogin = new ClientImport.ThandlePlayerLogin(HandlePlayerLoginCmd);
    /// <summary>
    /// The identifier begins with a lower-case handle while its neighbours begin with Handle. C#
    /// names are case-sensitive, so both the field and handleUserDataCmd must be written exactly as
    /// they appear.
    /// </summary>
    static ClientImport.ThandleUserData d_handleUserData = new ClientImport.ThandleUserData(handleUserDataCmd);
    static ClientImport.ThandleCreatePlayer d_HandleCreatePlayer = new ClientImport.ThandleCreatePlayer(HandleCreatePlayerCmd);
    static ClientImport.ThandleRefreshPlayer d_HandleRefreshPlayer = new ClientImport.ThandleRefreshPlayer(HandleRefreshPlayerCmd);

    //场景相关
    static ClientImport.ThandleCreateScene d_HandleCreateScene = new ClientImport.ThandleCreateScene(HandleCreateSceneCmd);
    /// <summary>
    /// HandleCreateSceneCmd and HandleCreateFieldCmd are bound through separate delegate types.
    /// Their parameter lists can differ even though the names run in parallel, so check each
    /// ClientImport declaration before reusing an argument list from one for the other.
    /// </summary>
    static ClientImport.ThandleCreateField d_HandleCreateField = new ClientImport.ThandleCreateField(HandleCreateFieldCmd);

    static ClientImport.ThandleEnterScene d_HandleEnterScene = new ClientImport.ThandleEnterScene(HandleEnterSceneCmd);
    static ClientImport.ThandleLeaveScene d_HandleLeaveScene = new ClientImport.ThandleLeaveScene(HandleLeaveSceneCmd);
    /// <summary>
    /// Two delegates built from the same static method compare equal, since equality checks target
    /// and method. Removing a handler with -= therefore works even when the removed delegate is a
    /// fresh instance rather than this field's object.
    /// </summary>
    static ClientImport.ThandleEnterField d_HandleEnterField = new ClientImport.ThandleEnterField(HandleEnterFieldCmd);
    static ClientImport.ThandleCamera d_HandleCamera = new ClientImport.ThandleCamera(HandleCameraCmd);
    static ClientImport.ThandleFieldOK d_HandleFieldOK = new ClientImport.ThandleFieldOK(HandleFieldOKCmd);
    /// <summary>
    /// Field and handler both start with lower-case handle, unlike the surrounding field handlers.
    /// The casing is part of each identifier and carries no other meaning.
    /// </summary>
    static ClientImport.ThandleCloseFieldBegin d_handleCloseFieldBegin = new ClientImport.ThandleCloseFieldBegin(handleCloseFieldBeginCmd);


    static ClientImport.ThandleLeaveField d_HandleLeaveField = new ClientImport.ThandleLeaveField(HandleLeaveFieldCmd);
    static ClientImport.ThandleBackground d_HandleBackground = new ClientImport.ThandleBackground(HandleBackgroundCmd);

    //战斗相关
    static ClientImport.ThandleRoundBegin d_HandleRoundBegin = new ClientImport.ThandleRoundBegin(HandleRoundBeginCmd);
    static ClientImport.ThandleAddRoundUnit d_handleAddRoundUnit = new ClientImport.ThandleAddRoundUnit(handleAddRoundUnitCmd);
    static ClientImport.ThandleRefreshRoundUnit d_handleRefreshRoundUnit = new ClientImport.ThandleRefreshRoundUnit(handleRefreshRoundUnitCmd);
    static ClientImport.ThandlePrepareSkillOK d_handlePrepareSkillOK = new ClientImport.ThandlePrepareSkillOK(handlePrepareSkillOKCmd);
    static ClientImport.ThandleFinishSelectSkill d_handleFinishSelectSkill = new ClientImport.ThandleFinishSelectSkill(handleFinishSelectSkillCmd);
    static ClientImport.ThandleRoundActionOK d_handleRoundActionOK = new ClientImport.ThandleRoundActionOK(handleRoundActionOKCmd);
    /// <summary>
    /// Cast completion and team-skill casting use two different delegate types. A single handler
    /// method cannot serve both unless its signature fits both declarations.
    /// </summary>
    static ClientImport.ThandleCastOK d_HandleCastOK = new ClientImport.ThandleCastOK(HandleCastOKCmd);
    static ClientImport.ThandleCastTeamSkill d_HandleCastTeamSkill = new ClientImport.ThandleCastTeamSkill(HandleCastTeamSkillCmd);

    static ClientImport.ThandleTeamSkillEnd d_HandleTeamSkillEnd = new ClientImport.ThandleTeamSkillEnd(HandleTeamSkillEndCmd);

    /// <summary>
    /// Begins the show-attack group, which binds ShowAttackBeginCmd, ShowAttackCmd,
    /// ShowAttackBackCmd, ShowAttackEndCmd and ShowAttackerEndCmd. Each has its own ClientImport
    /// delegate type. The handlers that would use show_attack_time_ are not bound here; any timing
    /// between them lives in their bodies.
    /// </summary>
    static ClientImport.TshowAttackBegin d_showAttackBegin = new ClientImport.TshowAttackBegin(ShowAttackBeginCmd);
    static ClientImport.TshowAttack d_showAttack = new ClientImport.TshowAttack(ShowAttackCmd);

    /// <summary>
    /// Unusually, the field name itself ends in Cmd, as d_HandleEquipAllItemsCmd does further down.
    /// Keep the field apart from the method HandleUnitAttackEndCmd that it wraps; the two
    /// identifiers differ only by the d_ prefix.
    /// </summary>
    static ClientImport.ThandleUnitAttackEnd d_HandleUnitAttackEndCmd = new ClientImport.ThandleUnitAttackEnd(HandleUnitAttackEndCmd);


    static ClientImport.TshowAttackBack d_showAttackBack = new ClientImport.TshowAttackBack(ShowAttackBackCmd);

    static ClientImport.TshowAttackEnd d_showAttackEnd = new ClientImport.TshowAttackEnd(ShowAttackEndCmd);

    static ClientImport.TshowAttackerEnd d_showAttackerEnd = new ClientImport.TshowAttackerEnd(ShowAttackerEndCmd);


    //state相关
    static ClientImport.ThandleAddState d_HandleAddState = new ClientImport.ThandleAddState(HandleAddStateCmd);
    static ClientImport.ThandleRemoveState d_HandleRemoveState = new ClientImport.ThandleRemoveState(HandleRemoveStateCmd);
    /// <summary>
    /// The field keeps the lower-case spelling of its handler, handleStateRoundChangeCmd, while the
    /// two state fields above use Handle. Any code reading these fields must use each spelling
    /// exactly.
    /// </summary>
    static ClientImport.ThandleStateRoundChange d_handleStateRoundChange = new ClientImport.ThandleStateRoundChange(handleStateRoundChangeCmd);


    /// <summary>
    /// The field and handler begin with a lower-case show, unlike the upper-case Show names of the
    /// attack group. Both are bound as spelled.
    /// </summary>
    static ClientImport.TshowStateDamage d_showStateDamage = new ClientImport.TshowStateDamage(showStateDamageCmd);
    //大地图相关
    static ClientImport.ThandleAddUnit d_HandleAddUnit = new ClientImport.ThandleAddUnit(AddClientUnitCmd);
    /// <summary>
    /// This field and the one above bind AddClientUnitCmd and RemoveClientUnitCmd, whose names do
    /// not follow the Handle...Cmd pattern of their fields. Search for those method names when
    /// tracing how units are added and removed.
    /// </summary>
    static ClientImport.ThandleDelUnit d_HandleDelUnit = new ClientImport.ThandleDelUnit(RemoveClientUnitCmd);

    /// <summary>
    /// The field and handler share the lower-case spelling handleUnitRevive, while the unit fields
    /// around them use HandleUnit. Each is bound exactly as written.
    /// </summary>
    static ClientImport.ThandleUnitRevive d_handleUnitRevive = new ClientImport.ThandleUnitRevive(handleUnitReviveCmd);
    static ClientImport.ThandleUnitPropChange d_HandleUnitPropChange = new ClientImport.ThandleUnitPropChange(HandleUnitPropChangeCmd);

    static ClientImport.ThandleUnitDisplayState d_HandleUnitDisplayState = new ClientImport.ThandleUnitDisplayState(HandleUnitDisplayStateCmd);
    static ClientImport.ThandleUnitDead d_HandleUnitDead = new ClientImport.ThandleUnitDead(HandleUnitDeadCmd);
    static ClientImport.ThandleAutoFight d_HandleAutoFight = new ClientImport.ThandleAutoFight(HandleAutoFightCmd);
    static ClientImport.ThandleFightPoint d_HandleFightPoint = new ClientImport.ThandleFightPoint(HandleFightPointCmd);
    //合体技相关
    static ClientImport.ThandleTeamSkillInit d_HandleTeamSkillInit = new ClientImport.ThandleTeamSkillInit(HandleTeamSkillInitCmd);
    /// <summary>
    /// Learning and equipping team skills use separate delegate types. A signature change in one
    /// handler cannot break the other's binding.
    /// </summary>
    static ClientImport.ThandleLearnTeamSkill d_HandleLearnTeamSkill = new ClientImport.ThandleLearnTeamSkill(HandleLearnTeamSkillCmd);
    static ClientImport.ThandleEquipTeamSkill d_HandleEquipTeamSkill = new ClientImport.ThandleEquipTeamSkill(HandleEquipTeamSkillCmd);
    static ClientImport.ThandleCoolDown d_HandleCoolDown = new ClientImport.ThandleCoolDown(HandleCoolDownCmd);
    //单体技关
    static ClientImport.ThandleUnitSkillInit d_HandleUnitSkillInit = new ClientImport.ThandleUnitSkillInit(HandleUnitSkillInitCmd);
    static ClientImport.ThandleUnitSkillBegin d_HandleUnitSkillBegin = new ClientImport.ThandleUnitSkillBegin(HandleUnitSkillBeginCmd);

    static ClientImport.ThandleUnitBegin d_HandleUnitBegin = new ClientImport.ThandleUnitBegin(HandleUnitBeginCmd);

    /// <summary>
    /// The field starts with lower-case handle, while the bound method
    /// HandleRefreshNextRoundUnitCmd starts with upper-case Handle. Both must be written exactly as
    /// they appear.
    /// </summary>
    static ClientImport.ThandleRefreshNextRoundUnit d_handleRefreshNextRoundUnit = new ClientImport.ThandleRefreshNextRoundUnit(HandleRefreshNextRoundUnitCmd);

    // result related
    static ClientImport.ThandleFieldResults d_HandleFieldResults = new ClientImport.ThandleFieldResults(HandleFieldResultsCmd);

    /// <summary>
    /// The field uses lower-case handle while its handler, HandlePvpSerialResultCmd, uses
    /// upper-case. As elsewhere, the binding names the method actually run.
    /// </summary>
    static ClientImport.ThandlePvpSerialResult d_handlePvpSerialResult = new ClientImport.ThandlePvpSerialResult(HandlePvpSerialResultCmd);

    //道具相关
    static ClientImport.ThandleMoneyChange d_HandleMoneyChange = new ClientImport.ThandleMoneyChange(HandleMoneyChangeCmd);
    static ClientImport.ThandleArriveAccount d_HandleArriveAccount = new ClientImport.ThandleArriveAccount(HandleArriveAccountCmd);

    static ClientImport.ThandleAppearaceTicketChange d_HandleAppearaceTicketChange = new ClientImport.ThandleAppearaceTicketChange(HandleAppearaceTicketChangeCmd);
    static ClientImport.ThandleSetShowAppearace d_HandleSetShowAppearace = new ClientImport.ThandleSetShowAppearace(HandleSetShowAppearaceCmd);

    static ClientImport.ThandleSkipLogin d_HandleSkipLogin = new ClientImport.ThandleSkipLogin(HandleSkipLoginCmd);

    /// <summary>
    /// Each currency-change field from here through the lottery-ticket field has its own delegate
    /// type. Even where two change handlers look parallel, nothing forces them to share a
    /// signature, so check the matching ClientImport type before copying a handler.
    /// </summary>
    static ClientImport.ThandleCoinChange d_HandleCoinChange = new ClientImport.ThandleCoinChange(HandleCoinChangeCmd);
    static ClientImport.ThandlePetSoulNumChange d_HandlePetSoulNumChange = new ClientImport.ThandlePetSoulNumChange(HandlePetSoulNumChangeCmd);

    static ClientImport.ThandleSoulChange d_HandleSoulChange = new ClientImport.ThandleSoulChange(HandleSoulChangeCmd);
    static ClientImport.ThandleTreasureCoinChange d_HandleTreasureCoinChange = new ClientImport.ThandleTreasureCoinChange(HandleTreasureCoinChangeCmd);

    static ClientImport.ThandleCreditChange d_HandleCreditChange = new ClientImport.ThandleCreditChange(HandleCreditChangeCmd);

    static ClientImport.ThandleHunShiChange d_HandleHunShiChange = new ClientImport.ThandleHunShiChange(HandleHunShiChangeCmd);

    static ClientImport.ThandleRiskCoinChange d_handleRiskCoinChange = new ClientImport.ThandleRiskCoinChange(HandleRiskCoinChangeCmd);

    static ClientImport.ThandlePvpCoinChange d_handlePvpCoinChange = new ClientImport.ThandlePvpCoinChange(HandlePvpCoinChangeCmd);

    static ClientImport.ThandleFamilyPrayCoinChange d_handleFamilyPrayCoinChange = new ClientImport.ThandleFamilyPrayCoinChange(HandleFamilyPrayCoinChangeCmd);

    static ClientImport.ThandleActPointChange d_handleActPointChange = new ClientImport.ThandleActPointChange(HandleActPointChangeCmd);

    static ClientImport.ThandleInspectCoinChange d_handleInspectCoinChange = new ClientImport.ThandleInspectCoinChange(HandleInspectCoinChangeCmd);

    static ClientImport.ThandleInspectSeniorCoinChange d_handleInspectSeniorCoinChange = new ClientImport.ThandleInspectSeniorCoinChange(HandleInspectSeniorCoinChangeCmd);

    static ClientImport.ThandleLotteryTicketChange d_handleLotteryTicketChange = new ClientImport.ThandleLotteryTicketChange(HandleLotteryTicketChangeCmd);

    static ClientImport.ThandlePlayerExpChange d_HandlePlayerExpChange = new ClientImport.ThandlePlayerExpChange(HandlePlayerExpChangeCmd);
    static ClientImport.ThandlePlayerLevelUp d_HandlePlayerLevelUp = new ClientImport.ThandlePlayerLevelUp(HandlePlayerLevelUpCmd);
    static ClientImport.ThandlePlayerStarUp d_HandlePlayerStarUp = new ClientImport.ThandlePlayerStarUp(HandlePlayerStarUp);
    static ClientImport.ThandlePlayerFieldScoreChange d_HandlePlayerFieldScoreChange = new ClientImport.ThandlePlayerFieldScoreChange(HandlePlayerFieldScoreChange);

    static ClientImport.ThandleMopUpNodeEnd d_HandleMopUpNodeEnd = new ClientImport.ThandleMopUpNodeEnd(HandleMopUpNodeEndCmd);

    static ClientImport.ThandlePlayPoint d_HandlePlayPoint = new ClientImport.ThandlePlayPoint(HandlePlayPointCmd);

    static ClientImport.ThandleUpdateBuyPlayPointTime d_HandleUpdateBuyPlayPointTime = new ClientImport.ThandleUpdateBuyPlayPointTime(HandleUpdateBuyPlayPointTimeCmd);

    /// <summary>
    /// The buy-play-point-time and buy-skill-point-time handlers are bound through distinct
    /// delegate types, so each can carry its own parameters.
    /// </summary>
    static ClientImport.ThandleUpdateBuySkillPointTime d_HandleUpdateBuySkillPointTime = new ClientImport.ThandleUpdateBuySkillPointTime(HandleUpdateBuySkillPointTimeCmd);

    static ClientImport.ThandleCardExpPool d_HandleCardExpPool = new ClientImport.ThandleCardExpPool(HandleCardExpPoolCmd);
    /// <summary>
    /// HandleGetSkillPoint, HandleSkillLevelUp and HandleSkillOpen, bound on this and the next two
    /// lines, have no Cmd suffix. Refer to them exactly as named.
    /// </summary>
    static ClientImport.ThandleGetSkillPoint d_HandleGetSkillPoint = new ClientImport.ThandleGetSkillPoint(HandleGetSkillPoint);
    static ClientImport.ThandleSkillLevelUp d_HandleSkillLevelUp = new ClientImport.ThandleSkillLevelUp(HandleSkillLevelUp);
    static ClientImport.ThandleSkillOpen d_HandleSkillOpen = new ClientImport.ThandleSkillOpen(HandleSkillOpen);

    static ClientImport.ThandleAddCard d_HandleAddCard = new ClientImport.ThandleAddCard(HandleAddCardCmd);

    /// <summary>
    /// The field begins with upper-case Handle, but the bound method is handleFateActiveCmd with a
    /// lower-case h. Case matters in C#, so only that spelling resolves.
    /// </summary>
    static ClientImport.ThandleFateActive d_HandleFateActive = new ClientImport.ThandleFateActive(handleFateActiveCmd);

    static ClientImport.ThandleChangeGeneralState d_HandleChangeGeneralState = new ClientImport.ThandleChangeGeneralState(HandleChangeGeneralState);

    static ClientImport.ThandleResetGeneralState d_HandleResetGeneralState = new ClientImport.ThandleResetGeneralState(HandleResetGeneralState);

    static ClientImport.ThandleDelCard d_HandleDelCard = new ClientImport.ThandleDelCard(HandleDelCardCmd);
    static ClientImport.ThandleEquipCard d_HandleEquipCard = new ClientImport.ThandleEquipCard(HandleEquipCardCmd);
    static ClientImport.ThandleUnequipCard d_HandleUnequipCard = new ClientImport.ThandleUnequipCard(HandleUnequipCardCmd);
    static ClientImport.ThandleAddItem d_HandleAddItem = new ClientImport.ThandleAddItem(HandleAddItemCmd);
    static ClientImport.ThandleChangeItem d_HandleChangeItem = new ClientImport.ThandleChangeItem(HandleChangeItemCmd);
    static ClientImport.ThandleDelItem d_HandleDelItem = new ClientImport.ThandleDelItem(HandleDelItemCmd);
    /// <summary>
    /// The bound method is HandleUpdatePFieldID, with no Cmd suffix, and it is used as spelled.
    /// </summary>
    static ClientImport.ThandleUpdatePFieldID d_HandleUpdatePFieldID = new ClientImport.ThandleUpdatePFieldID(HandleUpdatePFieldID);

    static ClientImport.ThandleEquipItem d_HandleEquipItem = new ClientImport.ThandleEquipItem(HandleEquipItemCmd);
    static ClientImport.ThandleUnequipItem d_HandleUnequipItem = new ClientImport.ThandleUnequipItem(HandleUnequipItemCmd);
    /// <summary>
    /// The field name ends in Cmd, as the bound method HandleEquipAllItemsCmd does. Keep the field
    /// and the method apart when searching, since they differ only by the d_ prefix.
    /// </summary>
    static ClientImport.ThandleEquipAllItems d_HandleEquipAllItemsCmd = new ClientImport.ThandleEquipAllItems(HandleEquipAllItemsCmd);

    static ClientImport.ThandleCardLevelUp d_HandleCardLevelUp = new ClientImport.ThandleCardLevelUp(HandleCardLevelUpCmd);
    static ClientImport.ThandleCardExpChange d_HandleCardExpChange = new ClientImport.ThandleCardExpChange(HandleCardExpChangeCmd);
    static ClientImport.ThandleCardStar d_HandleCardStar = new ClientImport.ThandleCardStar(HandleCardStarCmd);

    /// <summary>
    /// The delegate type is spelled ThandleCardAcitveOk while the field and handler use Active. The
    /// type must be written with its own spelling, or the line will not compile.
    /// </summary>
    static ClientImport.ThandleCardAcitveOk d_HandleCardActiveOk = new ClientImport.ThandleCardAcitveOk(HandleCardActiveOkCmd);

    static ClientImport.ThandleCardOfficialRankUp d_HandleCardOfficialRankUp = new ClientImport.ThandleCardOfficialRankUp(HandleCardOfficialRankUpCmd);

    static ClientImport.ThandleDialog d_HandleDialog = new ClientImport.ThandleDialog(HandleDialogCmd);

    //符文相关
    static ClientImport.ThandleAddRuneInst d_HandleAddRuneInst = new ClientImport.ThandleAddRuneInst(HandleAddRuneInstCmd);

    static ClientImport.ThandleAddShowRuneInst d_HandleAddShowRuneInst = new ClientImport.ThandleAddShowRuneInst(ThandleAddShowRuneInstCmd);
    static ClientImport.ThandleAddShowRuneProp d_HandleAddShowRuneProp = new ClientImport.ThandleAddShowRuneProp(ThandleAddShowRunePropCmd);

    static ClientImport.ThandleEquipRuneInst d_HandleEquipRuneInst = new ClientImport.ThandleEquipRuneInst(HandleEquipRuneInstCmd);

    static ClientImport.ThandleEquipAutoRuneInst d_HandleEquipAutoRuneInst = new ClientImport.ThandleEquipAutoRuneInst(HandleEquipAutoRuneInstCmd);
    static ClientImport.ThandleUnequipRuneInst d_HandleUnequipRuneInst = new ClientImport.ThandleUnequipRuneInst(HandleUnequipRuneInstCmd);

    static ClientImport.ThandleDelRuneInst d_HandleDelRuneInst = new ClientImport.ThandleDelRuneInst(HandleDelRuneInstCmd);

    static ClientImport.ThandleRunePropAdd d_HandleRunePropAdd = new ClientImport.ThandleRunePropAdd(HandleRunePropAddCmd);

    static ClientImport.ThandleRuneExpChange d_HandleRuneExpChange = new ClientImport.ThandleRuneExpChange(HandleRuneExpChangeCmd);

    static ClientImport.ThandleSellRuneInst d_HandleSellRuneInst = new ClientImport.ThandleSellRuneInst(HandleSellRuneInstCmd);

    /// <summary>
    /// The field says RuneInstStrengthen, the delegate type says RuneStrengthen, and the handler is
    /// HandleRuneInstStrengthenCmd. The type name, not the field name, is what to look up in
    /// ClientImport.
    /// </summary>
    static ClientImport.ThandleRuneStrengthen d_HandleRuneInstStrengthen = new ClientImport.ThandleRuneStrengthen(HandleRuneInstStrengthenCmd);

    static ClientImport.ThandleRuneStarUp d_HandleRuneStarUp = new ClientImport.ThandleRuneStarUp(HandleRuneStarUpCmd);

    static ClientImport.ThandleRuneExplode d_HandleRuneExplode = new ClientImport.ThandleRuneExplode(HandleRuneExplodeCmd);

    static ClientImport.ThandleRuneRecast d_HandleRuneRecast = new ClientImport.ThandleRuneRecast(HandleRuneRecastCmd);

    static ClientImport.ThandleRuneRecastSelect d_HandleRuneRecastSelect = new ClientImport.ThandleRuneRecastSelect(HandleRuneRecastSelectCmd);

    static ClientImport.ThandleRuneMerge d_HandleRuneMerge = new ClientImport.ThandleRuneMerge(HandleRuneMergeCmd);

    static ClientImport.ThandleRuneNewMerge d_HandleRuneNewMerge = new ClientImport.ThandleRuneNewMerge(HandleRuneNewMergeCmd);
    static ClientImport.ThandleRuneNewMerges d_HandleRuneNewMerges = new ClientImport.ThandleRuneNewMerges(HandleRuneNewMergesCmd);

    static ClientImport.ThandleFuwenSlotsLimit d_HandleFuwenSlotsLimit = new ClientImport.ThandleFuwenSlotsLimit(HandleFuwenSlotsLimitCmd);

    /// <summary>
    /// The close-system-array handler is separate from handleCloseSystem, which is bound further
    /// down in the system group with its own delegate type.
    /// </summary>
    static ClientImport.ThandleCloseSystemArray d_HandleCloseSystemArray = new ClientImport.ThandleCloseSystemArray(HandleCloseSystemArrayCmd);

    //时装相关
    static ClientImport.ThandleSellFashion d_HandleSellFashion = new ClientImport.ThandleSellFashion(HandleSellFashionCmd);

    static ClientImport.ThandleDeleteFashion d_HandleDeleteFashion = new ClientImport.ThandleDeleteFashion(HandleDeleteFashionCmd);

    static ClientImport.ThandleAddFashion d_HandleAddFashion = new ClientImport.ThandleAddFashion(HandleAddFashionCmd);

    static ClientImport.ThandleBaptizeRefineFashion d_HandleBaptizeRefineFashion = new ClientImport.ThandleBaptizeRefineFashion(HandleBaptizeRefineFashionCmd);

    /// <summary>
    /// Baptize-refine exists in two forms, for fashion and for wings, each with its own delegate
    /// type. Changing one handler's parameters does not touch the other binding.
    /// </summary>
    static ClientImport.ThandleBaptizeRefineWings d_HandleBaptizeRefineWings = new ClientImport.ThandleBaptizeRefineWings(HandleBaptizeRefineWingsCmd);

    static ClientImport.ThandleBuyFashion d_HandleBuyFashion = new ClientImport.ThandleBuyFashion(HandleBuyFashionCmd);

    static ClientImport.ThandleFuseFashionArray d_HandleFuseFashionArray = new ClientImport.ThandleFuseFashionArray(HandleFuseFashionArrayCmd);

    static ClientImport.ThandleFuseWingsArray d_HandleFuseWingsArray = new ClientImport.ThandleFuseWingsArray(HandleFuseWingsArrayCmd);

    static ClientImport.ThandleBeginAcceptPlayerFashion d_HandleBeginAcceptPlayerFashion = new ClientImport.ThandleBeginAcceptPlayerFashion(HandleBeginAcceptPlayerFashionCmd);

    static ClientImport.ThandleBeginAcceptPlayerWings d_HandleBeginAcceptPlayerWings = new ClientImport.ThandleBeginAcceptPlayerWings(HandleBeginAcceptPlayerWingsCmd);

    static ClientImport.ThandlePlayerGodCardActDataBegin d_HandlePlayerGodCardActDataBegin = new ClientImport.ThandlePlayerGodCardActDataBegin(HandlePlayerGodCardActDataBeginCmd);

    static ClientImport.ThandlePlayerGodCardActData d_HandlePlayerGodCardActData = new ClientImport.ThandlePlayerGodCardActData(HandlePlayerGodCardActDataCmd);

    /// <summary>
    /// The begin-accept series binds fashion, wings, fashion-array, wings-array,
    /// fashion-success-array and fashion-fail-array handlers, each through its own type. Any
    /// required ordering between the begin handlers and the ones that follow lives in the code that
    /// invokes them, not here.
    /// </summary>
    static ClientImport.ThandleBeginAcceptPlayerWingsArray d_HandleBeginAcceptPlayerWingsArray = new ClientImport.ThandleBeginAcceptPlayerWingsArray(HandleBeginAcceptPlayerWingsArrayCmd);

    static ClientImport.ThandleBeginAcceptPlayerFashionArray d_HandleBeginAcceptPlayerFashionArray = new ClientImport.ThandleBeginAcceptPlayerFashionArray(HandleBeginAcceptPlayerFashionArrayCmd);

    static ClientImport.ThandleBeginAcceptPlayerFashionSucArray d_HandleBeginAcceptPlayerFashionSucArray = new ClientImport.ThandleBeginAcceptPlayerFashionSucArray(HandleBeginAcceptPlayerFashionSucArrayCmd);

    /// <summary>
    /// The delegate type, field and handler all use the spelling Faile, and each must be written
    /// that way.
    /// </summary>
    static ClientImport.ThandleBeginAcceptPlayerFashionFaileArray d_HandleBeginAcceptPlayerFashionFaileArray = new ClientImport.ThandleBeginAcceptPlayerFashionFaileArray(HandleBeginAcceptPlayerFashionFaileArrayCmd);


    static ClientImport.ThandleBeginAcceptPlayerWarSoul d_HandleBeginAcceptPlayerWarSoul = new ClientImport.ThandleBeginAcceptPlayerWarSoul(HandleBeginAcceptPlayerWarSoulCmd);
    /// <summary>
    /// The war-soul accept handler above and this attribute-setting handler are bound through
    /// different delegate types, so they are not interchangeable.
    /// </summary>
    static ClientImport.ThandleSetPlayerWarSoulAttri d_HandleSetPlayerWarSoulAttri = new ClientImport.ThandleSetPlayerWarSoulAttri(HandleSetPlayerWarSoulAttriCmd);

    static ClientImport.ThandleAddWingsArray d_HandleAddWingsArray = new ClientImport.ThandleAddWingsArray(HandleAddWingsArrayCmd);

    static ClientImport.ThandleBuyWingsArray d_HandleBuyWingsArray = new ClientImport.ThandleBuyWingsArray(HandleBuyWingsArrayCmd);

    static ClientImport.ThandleAddFashionArray d_HandleAddFashionArray = new ClientImport.ThandleAddFashionArray(HandleAddFashionArrayCmd);

    static ClientImport.ThandleFashionProps d_HandleFashionProps = new ClientImport.ThandleFashionProps(HandleFashionPropsCmd);


    static ClientImport.ThandleFashionPropsAddAllSkill d_HandleFashionPropsAddAllSkill = new ClientImport.ThandleFashionPropsAddAllSkill(HandleFashionPropsAddAllSkillCmd);


    /// <summary>
    /// The fashion-props handlers on these lines add all skills, one skill, effect attributes and a
    /// leader effect attribute. Each is bound through a separate delegate type, so any shared
    /// parameters must be kept consistent by hand in ClientImport.
    /// </summary>
    static ClientImport.ThandleFashionPropsAddOneSkill d_HandleFashionPropsAddOneSkill = new ClientImport.ThandleFashionPropsAddOneSkill(HandleFashionPropsAddOneSkillCmd);


    static ClientImport.ThandleFashionPropsAddEffectAttris d_HandleFashionPropsAddEffectAttris = new ClientImport.ThandleFashionPropsAddEffectAttris(HandleFashionPropsAddEffectAttrisCmd);


    static ClientImport.ThandleFashionPropsLeaderEffectAttri d_HandleFashionPropsLeaderEffectAttri = new ClientImport.ThandleFashionPropsLeaderEffectAttri(HandleFashionPropsLeaderEffectAttriCmd);

    static ClientImport.ThandleFuseFashion d_HandleFuseFashion = new ClientImport.ThandleFuseFashion(HandleFuseFashionCmd);

    static ClientImport.ThandlePlayerGodActScore d_HandlePlayerGodActScore = new ClientImport.ThandlePlayerGodActScore(HandlePlayerGodActScoreCmd);
    static ClientImport.ThandleGodCardActTopList d_HandleGodCardActTopList = new ClientImport.ThandleGodCardActTopList(HandleGodCardActTopListCmd);
    static ClientImport.ThandleEquipFashion d_HandleEquipFashion = new ClientImport.ThandleEquipFashion(HandleEquipFashionCmd);

    static ClientImport.ThandleUnequipFashion d_HandleUnequipFashion = new ClientImport.ThandleUnequipFashion(HandleUnequipFashionCmd);
    /// <summary>
    /// The field and handler keep the spelling Appearace, which is also used by the ticket and
    /// show-appearance fields above. It must be matched exactly.
    /// </summary>
    static ClientImport.ThandleFuseAppearaceStone d_HandleFuseAppearaceStone = new ClientImport.ThandleFuseAppearaceStone(HandleFuseAppearaceStoneCmd);

    static ClientImport.ThandleLockList d_HandleLockList = new ClientImport.ThandleLockList(HandleLockListCmd);
    static ClientImport.ThandleSetFashionColor d_HandleSetFashionColor = new ClientImport.ThandleSetFashionColor(HandleSetFashionColorCmd);

    /// <summary>
    /// The bound method is handleAntiData, with a lower-case h and no Cmd suffix, although the
    /// field is d_HandleAntiData.
    /// </summary>
    static ClientImport.ThandleAntiData d_HandleAntiData = new ClientImport.ThandleAntiData(handleAntiData);

    //翅膀相关
    static ClientImport.ThandleFuseWings d_HandleFuseWings = new ClientImport.ThandleFuseWings(HandleFuseWingsCmd);

    static ClientImport.ThandleAddWings d_HandleAddWings = new ClientImport.ThandleAddWings(HandleAddWingsCmd);

    static ClientImport.ThandleDelWings d_HandleDelWings = new ClientImport.ThandleDelWings(HandleDelWingsCmd);

    static ClientImport.ThandleSellWings d_HandleSellWings = new ClientImport.ThandleSellWings(HandleSellWingsCmd);

    static ClientImport.ThandleEquipWings d_HandleEquipWings = new ClientImport.ThandleEquipWings(HandleEquipWingsCmd);

    static ClientImport.ThandleRemoveEquipWings d_HandleRemoveEquipWings = new ClientImport.ThandleRemoveEquipWings(HandleRemoveEquipWingsCmd);

    /// <summary>
    /// The field, type and handler all use the spelling Apperance, which differs from Appearace
    /// elsewhere in this class. Each identifier resolves only with its own spelling.
    /// </summary>
    static ClientImport.ThandleDragEquipApperance d_HandleDragEquipApperance = new ClientImport.ThandleDragEquipApperance(HandleDragEquipApperanceCmd);

    static ClientImport.ThandleSetWarSoulState d_handleSetWarSoulState = new ClientImport.ThandleSetWarSoulState(handleSetWarSoulState);

    static ClientImport.ThandleActiveWarSoulSuc d_handleActiveWarSoulSuc = new ClientImport.ThandleActiveWarSoulSuc(handleActiveWarSoulSuc);

    static ClientImport.ThandleAllWarSoulStateClose d_handleAllWarSoulStateClose = new ClientImport.ThandleAllWarSoulStateClose(handleAllWarSoulStateClose);

    static ClientImport.ThandleSetOneWarSoul d_handleSetOneWarSoul = new ClientImport.ThandleSetOneWarSoul(handleSetOneWarSoul);

    static ClientImport.ThandleResonanceWarSoul d_handleResonanceWarSoul = new ClientImport.ThandleResonanceWarSoul(handleResonanceWarSoul);

    static ClientImport.ThandleSetOneWarSoulState d_handleSetOneWarSoulState = new ClientImport.ThandleSetOneWarSoulState(handleSetOneWarSoulState);

    static ClientImport.ThandleAllWarSoulState d_handleAllWarSoulState = new ClientImport.ThandleAllWarSoulState(handleAllWarSoulState);

    //系统相关
    static ClientImport.ThandleCloseSystem d_handleCloseSystem = new ClientImport.ThandleCloseSystem(handleCloseSystem);

    /// <summary>
    /// handleOpenSystem and handleCloseSystem above are bound without a Cmd suffix, each through
    /// its own delegate type.
    /// </summary>
    static ClientImport.ThandleOpenSystem d_handleOpenSystem = new ClientImport.ThandleOpenSystem(handleOpenSystem);
    static ClientImport.ThandleChangeCardFragment d_HandleChangeCardFragment = new ClientImport.ThandleChangeCardFragment(HandleChangeCardFragmentCmd);
    static ClientImport.ThandleUseItem d_HandleUseItem = new ClientImport.ThandleUseItem(HandleUseItemCmd);
    static ClientImport.ThandleSellItem d_HandleSellItem = new ClientImport.ThandleSellItem(HandleSellItemCmd);

    static ClientImport.ThandleBuyItem d_HandleBuyItem = new ClientImport.ThandleBuyItem(HandleBuyItemCmd);

    static ClientImport.ThandleSellArtwareItem d_HandleSellArtwareItem = new ClientImport.ThandleSellArtwareItem(HandleSellArtwareItemCmd);
    static ClientImport.ThandleSynthEquip d_HandleSynthEquip = new ClientImport.ThandleSynthEquip(HandleSynthEquipCmd);
    /// <summary>
    /// Single-step and multilevel equipment synthesis are bound through different delegate types.
    /// The multilevel handler can take different arguments from HandleSynthEquipCmd.
    /// </summary>
    static ClientImport.ThandleMultilevelSynthEquip d_HandleMultilevelSynthEquip = new ClientImport.ThandleMultilevelSynthEquip(HandleMultilevelSynthEquipCmd);

    static ClientImport.ThandleFieldProgress d_HandleFieldProgress = new ClientImport.ThandleFieldProgress(HandleFieldProgressCmd);

    static ClientImport.ThandleRandomName d_HandleRandomName = new ClientImport.ThandleRandomName(HandleRandomNameCmd);

    //任务相关
    static ClientImport.ThandleAddQuest d_HandleAddQuest = new ClientImport.ThandleAddQuest(HandleAddQuestCmd);
    static ClientImport.ThandleQuestCount d_HandleQuestCount = new ClientImport.ThandleQuestCount(HandleQuestCountCmd);

    static ClientImport.ThandleQuestState d_HandleQuestState = new ClientImport.ThandleQuestState(HandleQuestStateCmd);

    static ClientImport.ThandleFinishQuest d_HandleFinishQuest = new ClientImport.ThandleFinishQuest(HandleFinishQuestCmd);

    /// <summary>
    /// The war-soul and custom-colour purchase handlers sit under the quest section comment, but
    /// that grouping is only a comment and affects nothing. They bind HandleBuyWarSoulSuccessCmd
    /// and HandleBuyCustomColorSuccessCmd.
    /// </summary>
    static ClientImport.ThandleBuyWarSoulSuccess d_HandleBuyWarSoulSuccess = new ClientImport.ThandleBuyWarSoulSuccess(HandleBuyWarSoulSuccessCmd);

    static ClientImport.ThandleBuyCustomColorSuccess d_HandleBuyCustomColorSuccess = new ClientImport.ThandleBuyCustomColorSuccess(HandleBuyCustomColorSuccessCmd);

    static ClientImport.ThandleRemoveQuest d_HandleRemoveQuest = new ClientImport.ThandleRemoveQuest(HandleRemoveQuestCmd);

    //成就相关
    static ClientImport.ThandleAchievement d_HandleAchievement = new ClientImport.ThandleAchievement(HandleAchievementCmd);

    //奇遇相关
    static ClientImport.ThandleBranch d_HandleBranch = new ClientImport.ThandleBranch(HandleBranchCmd);


    /// <summary>
    /// The bound method is spelled HandleGetSceneChestReard and carries no Cmd suffix. The
    /// reference must keep that spelling to resolve.
    /// </summary>
    static ClientImport.ThandleGetSceneChestReward d_HandleGetSceneChestReward = new ClientImport.ThandleGetSceneChestReward(HandleGetSceneChestReard);

    /// <summary>
    /// HandleAutoGetFightReward is bound without a Cmd suffix, unlike most handlers.
    /// </summary>
    static ClientImport.ThandleAutoGetFightReward d_HandleAutoGetFightReward = new ClientImport.ThandleAutoGetFightReward(HandleAutoGetFightReward);

    //邮件相关
    static ClientImport.ThandleNewMail d_HandleNewMail = new ClientImport.ThandleNewMail(HandleNewMail);

    /// <summary>
    /// The mail handlers HandleModMailState, HandleDelMail and HandleGetMailAccessoryOK, together
    /// with HandleNewMail above, carry no Cmd suffix. Search for these exact names.
    /// </summary>
    static ClientImport.ThandleModMailState d_HandleModMailState = new ClientImport.ThandleModMailState(HandleModMailState);

    static ClientImport.ThandleDelMail d_HandleDelMail = new ClientImport.ThandleDelMail(HandleDelMail);
    static ClientImport.ThandleGetMailAccessoryOK d_HandleGetMailAccessoryOK = new ClientImport.ThandleGetMailAccessoryOK(HandleGetMailAccessoryOK);

    static ClientImport.ThandleEnterShop d_HandleEnterShop = new ClientImport.ThandleEnterShop(HandleEnterShopCmd);
    static ClientImport.ThandleShopItemsRefreshed d_HandleShopItemsRefreshed = new ClientImport.ThandleShopItemsRefreshed(HandleShopItemsRefreshedCmd);

    //抽奖相关.
    static ClientImport.ThandleLotteryResult d_HandleLotteryResult = new ClientImport.ThandleLotteryResult(HandleLotteryResultCmd);
    static ClientImport.ThandleLotteryMustData d_HandleLotteryMustData = new ClientImport.ThandleLotteryMustData(HandleLotteryMustDataCmd);
    /// <summary>
    /// The lottery result, must-data and activity soul-box data handlers each have their own
    /// delegate type, so the three need not share parameters.
    /// </summary>
    static ClientImport.ThandleLotteryActivitySoulBoxData d_HandleLotteryActivitySoulBoxData = new ClientImport.ThandleLotteryActivitySoulBoxData(HandleLotteryActivitySoulBoxDataCmd);

    //宝箱相关
    static ClientImport.ThandleSendTreasureChestInfo d_HandleSendTreasureChestInfo = new ClientImport.ThandleSendTreasureChestInfo(HandleSendTreasureChestInfoCmd);
    static ClientImport.ThandleOpenTreasureChest d_HandleOpenTreasureChest = new ClientImport.ThandleOpenTreasureChest(HandleOpenTreasureChestCmd);
    static ClientImport.ThandleTreasureKeyChange d_HandleTreasureKeyChange = new ClientImport.ThandleTreasureKeyChange(HandleTreasureKeyChangeCmd);

    //三神器相关
    static ClientImport.ThandleTreasureSysInfo d_HandleTreasureSysInfo = new ClientImport.ThandleTreasureSysInfo(HandleTreasureSysInfoCmd);
    static ClientImport.ThandleSendLectureSysInfo d_HandleSendLectureSysInfo = new ClientImport.ThandleSendLectureSysInfo(HandleSendLectureSysInfoCmd);
    static ClientImport.ThandleSettleFightResult d_HandleSettleFightResult = new ClientImport.ThandleSettleFightResult(HandleSettleFightResultCmd);

    static ClientImport.ThandleSendRolePlatformInfo d_HandleSendRolePlatformInfo = new ClientImport.ThandleSendRolePlatformInfo(HandleSendRolePlatformInfoCmd);
    static ClientImport.ThandlePracticedSysInfo d_HandlePracticedSysInfo = new ClientImport.ThandlePracticedSysInfo(HandlePracticedSysInfoCmd);

    static ClientImport.ThandleUnlcokPlatform d_HandleUnlcokPlatform = new ClientImport.ThandleUnlcokPlatform(HandleUnlcokPlatformCmd);

    static ClientImport.ThandleSettlePractice d_HandleSettlePractice = new ClientImport.ThandleSettlePractice(HandleSettlePracticeCmd);

    static ClientImport.ThandleSetCard d_HandleSetCard = new ClientImport.ThandleSetCard(HandleSetCardCmd);

    //狂欢活动相关.

    static ClientImport.ThandleCarnivalItemStatus d_HandleCarnivalItemStatus = new ClientImport.ThandleCarnivalItemStatus(HandleCarnivalItemStatusCmd);

    static ClientImport.ThandleCarnivalGlobaleStatus d_HandleCarnivalGlobaleStatus = new ClientImport.ThandleCarnivalGlobaleStatus(HandleCarnivalGlobaleStatusCmd);

    //周一到三好礼相关接口
    static ClientImport.THandleBeginMondayWelfareStatus d_HandleBeginMondayWelfareStatus = new ClientImport.THandleBeginMondayWelfareStatus(HandleBeginMondayWelfareStatusCmd);
    /// <summary>
    /// The Monday welfare handlers on these lines bind begin, single, end and send-single status.
    /// Each uses its own THandle type; which one runs at any moment depends only on which delegate
    /// the invoking code calls.
    /// </summary>
    static ClientImport.THandleSingleMondayWelfareStatus d_HandleSingleMondayWelfareStatus = new ClientImport.THandleSingleMondayWelfareStatus(HandleSingleMondayWelfareStatusCmd);
    static ClientImport.THandleEndMondayWelfareStatus d_HandleEndMondayWelfareStatus = new ClientImport.THandleEndMondayWelfareStatus(HandleEndMondayWelfareStatusCmd);
    static ClientImport.THandleSendMondayWelfareSingleStatus d_HandleSendMondayWelfareSingleStatus = new ClientImport.THandleSendMondayWelfareSingleStatus(HandleSendMondayWelfareSingleStatusCmd);

    static ClientImport.THandleAddSmartName d_HandleAddSmartName = new ClientImport.THandleAddSmartName(HandleAddSmartName);

    static ClientImport.THandleRemoveSmartName d_HandleRemoveSmartName = new ClientImport.THandleRemoveSmartName(HandleRemoveSmartName);

    static ClientImport.THandleChangeActiveState d_HandleChangeActiveState = new ClientImport.THandleChangeActiveState(HandleChangeActiveState);

    static ClientImport.THandleEuipSmartName d_HandleEuipSmartName = new ClientImport.THandleEuipSmartName(HandleEuipSmartName);

    static ClientImport.THandleBeginVipWelfareDataStatus d_HandleBeginVipWelfareDataStatus = new ClientImport.THandleBeginVipWelfareDataStatus(HandleBeginVipWelfareDataStatusCmd);

    static ClientImport.THandleVipWelfareDataStatus d_HandleVipWelfareDataStatus = new ClientImport.THandleVipWelfareDataStatus(HandleVipWelfareDataStatusCmd);

    static ClientImport.THandleEndVipWelfareDataStatus d_HandleEndVipWelfareDataStatus = new ClientImport.THandleEndVipWelfareDataStatus(HandleEndVipWelfareDataStatusCmd);

    /// <summary>
    /// The VIP shop begin, data and end handlers parallel the VIP welfare handlers above, but each
    /// of the six uses its own delegate type.
    /// </summary>
    static ClientImport.THandleBeginVipShopDataStatus d_HandleBeginVipShopDataStatus = new ClientImport.THandleBeginVipShopDataStatus(HandleBeginVipShopDataStatusCmd);

    static ClientImport.THandleVipShopDataStatus d_HandleVipShopDataStatus = new ClientImport.THandleVipShopDataStatus(HandleVipShopDataStatusCmd);

    static ClientImport.THandleEndVipShopDataStatus d_HandleEndVipShopDataStatus = new ClientImport.THandleEndVipShopDataStatus(HandleEndVipShopDataStatusCmd);

    static ClientImport.THandleSendVipWelfareSingleStatus d_HandleSendVipWelfareSingleStatus = new ClientImport.THandleSendVipWelfareSingleStatus(HandleSendVipWelfareSingleStatusCmd);

    static ClientImport.THandleSendVipShopSingleStatus d_HandleSendVipShopSingleStatus = new ClientImport.THandleSendVipShopSingleStatus(HandleSendVipShopSingleStatusCmd);

    /// <summary>
    /// The online-reward begin, status, end and single handlers are bound through four distinct
    /// delegate types.
    /// </summary>
    static ClientImport.THandleBeginOnlineRewardStatus d_HandleBeginOnlineRewardStatus = new ClientImport.THandleBeginOnlineRewardStatus(HandleBeginOnlineRewardStatusCmd);

    static ClientImport.THandleOnlineRewardStatus d_HandleOnlineRewardStatus = new ClientImport.THandleOnlineRewardStatus(HandleOnlineRewardStatusCmd);

    static ClientImport.THandleEndOnlineRewardStatus d_HandleEndOnlineRewardStatus = new ClientImport.THandleEndOnlineRewardStatus(HandleEndOnlineRewardStatusCmd);

    static ClientImport.THandleSingleOnlineRewardStatus d_HandleSingleOnlineRewardStatus = new ClientImport.THandleSingleOnlineRewardStatus(HandleSingleOnlineRewardStatusCmd);

    // 七天嘉年华
    static ClientImport.ThandleHoildayCarnivalItemStatus d_HandleHoildayCarnivalItemStatus = new ClientImport.ThandleHoildayCarnivalItemStatus(HandleHoildayCarnivalItemStatusCmd);

    static ClientImport.ThandleHoildayCarnivalGlobaleStatus d_HandleHoildayCarnivalGlobaleStatus = new ClientImport.ThandleHoildayCarnivalGlobaleStatus(HandleHoildayCarnivalGlobaleStatusCmd);

    //全服七天狂欢
    static ClientImport.ThandleHoildayCarnGlobalRewardStatus d_HandleHoildayCarnGlobalRewardStatus = new ClientImport.ThandleHoildayCarnGlobalRewardStatus(HandleHoildayCarnGlobalRewardStatusCmd);

    // 七彩限购
    static ClientImport.THandleDailyDiscountTotalStatus d_HandleDailyDiscountTotalStatus = new ClientImport.THandleDailyDiscountTotalStatus(HandleDailyDiscountTotalStatusCmd);

    static ClientImport.THandleBuyDailyDiscountItem d_HandleBuyDailyDiscountItem = new ClientImport.THandleBuyDailyDiscountItem(HandleBuyDailyDiscountItemCmd);


    static ClientImport.TReceieveMessageFormServer d_ReceieveMessageFormServer = new ClientImport.TReceieveMessageFormServer(ReceieveMessageFormServer);

    static ClientImport.TReceieveConfigFileFormServer d_ReceieveConfigFileFormServer = new ClientImport.TReceieveConfigFileFormServer(ReceieveConfigFileFormServer);

    // 消费返点
    static ClientImport.ThandleConsumeTotalStatus d_HandleConsumeTotalStatus = new ClientImport.ThandleConsumeTotalStatus(HandleConsumeTotalStatusCmd);

    static ClientImport.ThandleConsumeItemStatus d_HandleConsumeItemStatus = new ClientImport.ThandleConsumeItemStatus(HandleConsumeItemStatusCmd);

    static ClientImport.ThandleGetActivityReward d_HandleGetActivityReward = new ClientImport.ThandleGetActivityReward(HandleGetActivityRewardCmd);

    static ClientImport.ThandleMonthCardSysInfo d_HandleMonthCardSysInfo = new ClientImport.ThandleMonthCardSysInfo(HandleMonthCardSysInfoCmd);

    static ClientImport.ThandleMonthCardInfo d_HandleMonthCardInfo = new ClientImport.ThandleMonthCardInfo(HandleMonthCardInfoCmd);

    static ClientImport.ThandleGatherCardStatus d_HandleGatherCardStatus = new ClientImport.ThandleGatherCardStatus(HandleGatherCardStatusCmd);

    static ClientImport.ThandleGatherCardReward d_HandleGatherCardReward = new ClientImport.ThandleGatherCardReward(HandleGatherCardRewardCmd);


    /// <summary>
    /// The time-limited login, fight-rank and daily challenge handlers on these lines mix upper-
    /// and lower-case Handle prefixes. HandleChallegeEverydayStatusCmd is upper-case while the
    /// reward handlers are lower-case, and each binds exactly as spelled.
    /// </summary>
    static ClientImport.ThandleTimeLimitedLoginStatus d_HandleTimeLimitedLoginStatus = new ClientImport.ThandleTimeLimitedLoginStatus(handleTimeLimitedLoginStatusCmd);

    static ClientImport.ThandleTimeLimitedLoginReward d_HandleTimeLimitedLoginReward = new ClientImport.ThandleTimeLimitedLoginReward(handleTimeLimitedLoginRewardCmd);

    static ClientImport.ThandleFightRankStatus d_HandleFightRankStatus = new ClientImport.ThandleFightRankStatus(handleFightRankStatusCmd);

    static ClientImport.ThandleFightRankReward d_HandleFightRankReward = new ClientImport.ThandleFightRankReward(handleFightRankRewardCmd);

    static ClientImport.ThandleChallegeEverydayStatus d_HandleChallegeEverydayStatus = new ClientImport.ThandleChallegeEverydayStatus(HandleChallegeEverydayStatusCmd);

    static ClientImport.ThandleChallegeEverydayReward d_HandleChallegeEverydayReward = new ClientImport.ThandleChallegeEverydayReward(handleChallegeEverydayRewardCmd);


    /// <summary>
    /// A general rewards handler, handleRewardsCmd, is bound separately from the many specific
    /// reward handlers in this class, through its own delegate type.
    /// </summary>
    static ClientImport.ThandleRewards d_HandleRewards = new ClientImport.ThandleRewards(handleRewardsCmd);

    //平台相关
    static ClientImport.ThandleIDIPForbidden d_HandleIDIPForbidden = new ClientImport.ThandleIDIPForbidden(HandleIDIPForbiddenCmd);

    //QQ-Wexin

    static ClientImport.ThandleSearchFriendsResult d_HandleSearchFriendsResult = new ClientImport.ThandleSearchFriendsResult(HandleSearchFriendsResultCmd);

    /// <summary>
    /// Searching for several friends and for one friend use different delegate types,
    /// HandleSearchFriendsResultCmd and HandleSearchFriendResultCmd, which differ only by one
    /// letter.
    /// </summary>
    static ClientImport.ThandleSearchFriendResult d_HandleSearchFriendResult = new ClientImport.ThandleSearchFriendResult(HandleSearchFriendResultCmd);

    static ClientImport.ThandleSearchFriendItem d_HandleSearchFriendItem = new ClientImport.ThandleSearchFriendItem(HandleSearchFriendItemCmd);

    static ClientImport.ThandleAddApplyInfo d_HandleAddApplyInfo = new ClientImport.ThandleAddApplyInfo(HandleAddApplyInfoCmd);

    static ClientImport.ThandleDelApplyInfo d_HandleDelApplyInfo = new ClientImport.ThandleDelApplyInfo(HandleDelApplyInfoCmd);

    static ClientImport.ThandleDelAllApplyInfo d_HandleDelAllApplyInfo = new ClientImport.ThandleDelAllApplyInfo(HandleDelAllApplyInfoCmd);

    static ClientImport.ThandleAddFriendInfo d_HandleAddFriendInfo = new ClientImport.ThandleAddFriendInfo(HandleAddFriendInfoCmd);

    static ClientImport.ThandleDelFriendInfo d_HandleDelFriendInfo = new ClientImport.ThandleDelFriendInfo(HandleDelFriendInfoCmd);

    static ClientImport.ThandleUpdateFriendInfo d_HandleUpdateFriendInfo = new ClientImport.ThandleUpdateFriendInfo(HandleUpdateFriendInfoCmd);


    static ClientImport.ThandleUpdateRecentContacts d_HandleUpdateRecentContacts = new ClientImport.ThandleUpdateRecentContacts(HandleUpdateRecentContactsCmd);

    static ClientImport.ThandleUpdateQQFriends d_HandleUpdateQQFriends = new ClientImport.ThandleUpdateQQFriends(HandleUpdateQQFriendsCmd);



    //历练相关

    static ClientImport.ThandleGeneralUpdateInfo d_HandleGeneralUpdateInfo = new ClientImport.ThandleGeneralUpdateInfo(HandleGeneralUpdateInfoCmd);

    static ClientImport.ThandleGeneralRst d_HandleGeneralRst = new ClientImport.ThandleGeneralRst(HandleGeneralRstCmd);

    static ClientImport.ThandleGeneralAutoRst d_HandleGeneralAutoRst = new ClientImport.ThandleGeneralAutoRst(HandleGeneralAutoRstCmd);

    // 龙穴相关
    static ClientImport.ThandleRefreshGeneral d_HandleRefreshGeneral = new ClientImport.ThandleRefreshGeneral(HandleRefreshGeneralCmd);

    static ClientImport.ThandleRefreshSouth d_HandleRefreshSouth = new ClientImport.ThandleRefreshSouth(HandleRefreshSouthCmd);

    static ClientImport.ThandleRefreshFarm d_HandleRefreshFarm = new ClientImport.ThandleRefreshFarm(HandleRefreshFarmCmd);

    static ClientImport.ThandleRefreshSeedInfo d_HandleRefreshSeedInfo = new ClientImport.ThandleRefreshSeedInfo(HandleRefreshSeedInfoCmd);

    static ClientImport.ThandleUpdatePreventionInfo d_HandleUpdatePreventionInfo = new ClientImport.ThandleUpdatePreventionInfo(HandleUpdatePreventionInfoCmd);

    /// <summary>
    /// The power handlers on these lines keep the spelling Receieve in their types and methods. The
    /// single and all-friends variants are separate bindings.
    /// </summary>
    static ClientImport.ThandleReceievePower d_HandleReceievePower = new ClientImport.ThandleReceievePower(HandleReceievePowerCmd);

    static ClientImport.ThandleFriendSysResetDaily d_HandleFriendSysResetDaily = new ClientImport.ThandleFriendSysResetDaily(HandleFriendSysResetDailyCmd);

    static ClientImport.ThandleSendFriendPower d_HandleSendFriendPower = new ClientImport.ThandleSendFriendPower(HandleSendFriendPowerCmd);

    static ClientImport.ThandleSendAllFriendsPower d_HandleSendAllFriendsPower = new ClientImport.ThandleSendAllFriendsPower(HandleSendAllFriendsPowerCmd);

    static ClientImport.ThandleReceieveAllPower d_HandleReceieveAllPower = new ClientImport.ThandleReceieveAllPower(HandleReceieveAllPowerCmd);

    static ClientImport.ThandleUpdateFriendPower d_HandleUpdateFriendPower = new ClientImport.ThandleUpdateFriendPower(HandleUpdateFriendPowerCmd);

    static ClientImport.ThandleChatMessage d_HandleChatMessage = new ClientImport.ThandleChatMessage(HandleChatMessageCmd);

    static ClientImport.ThandlePlayerBaseInfo d_HandlePlayerBaseInfo = new ClientImport.ThandlePlayerBaseInfo(HandlePlayerBaseInfoCmd);

    //VIP充值相关
    static ClientImport.ThandleVipChange d_HandleVipChange = new ClientImport.ThandleVipChange(HandleVipChangeCmd);

    static ClientImport.ThandleSignIn d_HandleSignIn = new ClientImport.ThandleSignIn(HandleSignInCmd);

    /// <summary>
    /// The recharge purchase handler is bound through its own delegate type, separate from the VIP
    /// change and sign-in handlers above.
    /// </summary>
    static ClientImport.ThandleBuyRechargeItemOk d_HandleBuyRechargeItemOk = new ClientImport.ThandleBuyRechargeItemOk(HandleBuyRechargeItemOkCmd);

    //世界跑马灯相关
    static ClientImport.ThandleWorldShowItem d_HandleWorldShowItem = new ClientImport.ThandleWorldShowItem(HandleWorldShowItemCmd);

    static ClientImport.ThandleWorldShowCard d_HandleWorldShowCard = new ClientImport.ThandleWorldShowCard(HandleWorldShowCardCmd);

    static ClientImport.ThandleResetDailyCounter d_HandleResetDailyCounter = new ClientImport.ThandleResetDailyCounter(HandleResetDailyCounterCmd);

    //挑战相关
    static ClientImport.ThandleChallegeInfo d_handleChallegeInfo = new ClientImport.ThandleChallegeInfo(handleChallegeInfoCmd);

    static ClientImport.ThandleChallegeLogs d_handleChallegeLogs = new ClientImport.ThandleChallegeLogs(handleChallegeLogsCmd);

    static ClientImport.ThandleChallegeSort d_handleChallegeSort = new ClientImport.ThandleChallegeSort(handleChallegeSortCmd);

    static ClientImport.ThandleChallegeHistoryRank d_handleChallegeHistoryRank = new ClientImport.ThandleChallegeHistoryRank(handleChallegeHistoryRankCmd);

    static ClientImport.ThandleChallegeTop d_handleChallegeTop = new ClientImport.ThandleChallegeTop(handleChallegeTopCmd);

    /// <summary>
    /// The challenge fields and types keep the spelling Challege. Each of these bindings resolves
    /// only with that exact spelling.
    /// </summary>
    static ClientImport.TChallegeCoolDownChange d_challegeCoolDownChange = new ClientImport.TChallegeCoolDownChange(challegeCoolDownChangeCmd);

    static ClientImport.TChallegeCountChange d_challegeCountChange = new ClientImport.TChallegeCountChange(challegeCountChangeCmd);

    /// <summary>
    /// Unlike the lower-case challenge fields around it, the bound method here is
    /// ChallegeAchievedAwardCmd, starting with a capital C.
    /// </summary>
    static ClientImport.TChallegeAchievedAward d_challegeAchievedAward = new ClientImport.TChallegeAchievedAward(ChallegeAchievedAwardCmd);

    static ClientImport.ThandleChallegeInit d_handleChallegeInit = new ClientImport.ThandleChallegeInit(handleChallegeInitCmd);

    //活动相关
    static ClientImport.ThandleTrueCoinReward d_handleTrueCoinReward = new ClientImport.ThandleTrueCoinReward(HandleTrueCoinReward);

    /// <summary>
    /// HandleTrueCoinReward above and HandleDivinationReward here have no Cmd suffix, while their
    /// fields start with lower-case handle.
    /// </summary>
    static ClientImport.ThandleDivinationReward d_handleDivinationReward = new ClientImport.ThandleDivinationReward(HandleDivinationReward);

    // Expedition相关的协议

    static ClientImport.ThandleExpeditionSelectInfo d_handleExpeditionSelectInfo = new ClientImport.ThandleExpeditionSelectInfo(handleExpeditionSelectInfoCmd);

    /// <summary>
    /// The delegate type is spelled ThandleExpedtionNode, but the handler is
    /// HandleExpeditionNodeCmd. Look up the type under its own spelling in ClientImport.
    /// </summary>
    static ClientImport.ThandleExpedtionNode d_handleExpedtionNode = new ClientImport.ThandleExpedtionNode(HandleExpeditionNodeCmd);

    static ClientImport.ThandleResetExpedition d_handleResetExpedition = new ClientImport.ThandleResetExpedition(HandleResetExpeditionCmd);

    /// <summary>
    /// Finishing expedition creation and resetting an expedition are bound through separate types.
    /// Each handler can change its signature independently.
    /// </summary>
    static ClientImport.ThandleFinishCreateExpedition d_handleFinishCreateExpedition = new ClientImport.ThandleFinishCreateExpedition(HandleFinishCreateExpeditionCmd);

    static ClientImport.ThandleExpeditionAddHpEnd d_handleExpeditionAddHpEnd = new ClientImport.ThandleExpeditionAddHpEnd(handleExpeditionAddHpEndCmd);

    static ClientImport.ThandleExpeditionReviveCard d_handleExpeditionReviveCard = new ClientImport.ThandleExpeditionReviveCard(handleExpeditionReviveCardCmd);

    static ClientImport.ThandleExpeditionRoundReward d_handleExpeditionRoundReward = new ClientImport.ThandleExpeditionRoundReward(handleExpeditionRoundRewardCmd);

    static ClientImport.ThandleExpeditionStarReward d_handleExpeditionStarReward = new ClientImport.ThandleExpeditionStarReward(handleExpeditionStarRewardCmd);

    // 道场占领相关

    static ClientImport.ThandleSceneGroup d_handleSceneGroup = new ClientImport.ThandleSceneGroup(handleSceneGroupCmd);

    static ClientImport.ThandleDailyCount d_handleDailyCount = new ClientImport.ThandleDailyCount(handleDailyCountCmd);

    /// <summary>
    /// The daily count and daily extend count handlers use different delegate types, so they do not
    /// have to share parameters.
    /// </summary>
    static ClientImport.ThandleDailyExtendCount d_handleDailyExtendCount = new ClientImport.ThandleDailyExtendCount(handleDailyExtendCountCmd);

    static ClientImport.ThandleSetNodeOwner d_handleSetNodeOwner = new ClientImport.ThandleSetNodeOwner(handleSetNodeOwnerCmd);

    static ClientImport.ThandleSetNodeTimer d_handleSetNodeTimer = new ClientImport.ThandleSetNodeTimer(handleSetNodeTimerCmd);

    static ClientImport.ThandleDianFengScore d_handleDianFengScore = new ClientImport.ThandleDianFengScore(handleDianFengScoreCmd);

    static ClientImport.ThandleFightCooldown d_handleFightCooldown = new ClientImport.ThandleFightCooldown(handleFightCooldownCmd);

    // 使用道具相关.

    static ClientImport.ThandleUseRuneBox d_handleUseRuneBox = new ClientImport.ThandleUseRuneBox(handleUseRuneBoxCmd);

    /// <summary>
    /// Rune-box and gift-box use are bound through separate delegate types.
    /// </summary>
    static ClientImport.ThandleUseGiftBox d_handleUseGiftBox = new ClientImport.ThandleUseGiftBox(handleUseGiftBoxCmd);

    // 经验相关.
    static ClientImport.ThandleExpReward d_handleExpReward = new ClientImport.ThandleExpReward(handleExpRewardCmd);

    /// <summary>
    /// This field is named after a type but bound to handleExpRefreshCmd. The binding, not the
    /// field name, decides what runs.
    /// </summary>
    static ClientImport.ThandleExpRefresh d_ThandleExpRefresh = new ClientImport.ThandleExpRefresh(handleExpRefreshCmd);

    //协议更新属性
    static ClientImport.ThandleDailyUpdateProp d_handleDailyUpdateProp = new ClientImport.ThandleDailyUpdateProp(handleDailyUpdatePropCmd);

    //玩家引导
    static ClientImport.ThandleStrikeGuide d_handleStrikeGuide = new ClientImport.ThandleStrikeGuide(handleStrikeGuideCmd);

    //排行榜相关
    static ClientImport.ThandleChangeHeadIcon d_handleChangeHeadIcon = new ClientImport.ThandleChangeHeadIcon(handleChangeHeadIconCmd);

    // 玩家改名
    static ClientImport.ThandlePlayerRenameRsp d_handlePlayerRenameRsp = new ClientImport.ThandlePlayerRenameRsp(handlePlayerRenameRspCmd);

    //榜单

    static ClientImport.ThandleBillBoardTop d_handleBillBoardTop = new ClientImport.ThandleBillBoardTop(handleBillBoardTopCmd);
    /// <summary>
    /// The field and handler spell PvpSortInfo, which is bound next to the billboard handlers
    /// through its own delegate type.
    /// </summary>
    static ClientImport.ThandlePvpSortInfo d_handlePvpSortInfo = new ClientImport.ThandlePvpSortInfo(handlePvpSortInfoCmd);

    static ClientImport.ThandleSetBillBoardSort d_handleSetBillBoardSort = new ClientImport.ThandleSetBillBoardSort(handleSetBillBoardSortCmd);

    /// <summary>
    /// This field begins with upper-case Handle, unlike its lower-case billboard neighbours. Its
    /// handler is HandlePlayerSortChangeCmd.
    /// </summary>
    static ClientImport.ThandlePlayerSortChange d_HandlePlayerSortChange = new ClientImport.ThandlePlayerSortChange(HandlePlayerSortChangeCmd);

    // 七日签到
    static ClientImport.ThandleSignActReward d_handleSignActReward = new ClientImport.ThandleSignActReward(handleSignActRewardCmd);

    // 开服活动：欢乐摇
    static ClientImport.ThandleRefreshLuckActivity d_handleRefreshLuckActivity = new ClientImport.ThandleRefreshLuckActivity(handleRefreshLuckActivityCmd);

    static ClientImport.ThandleLuckActivityReward d_handleLuckActivityReward = new ClientImport.ThandleLuckActivityReward(handleLuckActivityRewardCmd);

    /// <summary>
    /// The luck-activity refresh, reward and open-flag handlers are three separate bindings with
    /// three delegate types.
    /// </summary>
    static ClientImport.ThandleSetLuckActivityOpenFlag d_handleSetLuckActivityOpenFlag = new ClientImport.ThandleSetLuckActivityOpenFlag(handleSetLuckActivityOpenFlagCmd);

    // 每日充值返利
    static ClientImport.ThandleActPointReward d_handleActPointReward = new ClientImport.ThandleActPointReward(handleActPointRewardCmd);

    // 首冲奖励
    static ClientImport.ThandlePlayerFirstChargeAward d_handlePlayerFirstChargeAward = new ClientImport.ThandlePlayerFirstChargeAward(handlePlayerFirstChargeAwardCmd);

    static ClientImport.ThandlePlayerFirstChargeData d_handlePlayerFirstChargeData = new ClientImport.ThandlePlayerFirstChargeData(handlePlayerFirstChargeDataCmd);

    /// <summary>
    /// The god-card state-close handler sits among the first-charge fields, but it is bound through
    /// its own type like every other field.
    /// </summary>
    static ClientImport.ThandlePlayerGodCardActStateClose d_handlePlayerGodCardActStateClose = new ClientImport.ThandlePlayerGodCardActStateClose(handlePlayerGodCardActStateCloseCmd);

    static ClientImport.ThandlePlayerChargeTotalItems d_handlePlayerChargeTotalItems = new ClientImport.ThandlePlayerChargeTotalItems(handlePlayerChargeTotalItemsCmd);

    // 累计充值大礼包
    static ClientImport.ThandlePlayerLargeChargeAward d_handlePlayerLargeChargeAward = new ClientImport.ThandlePlayerLargeChargeAward(handlePlayerLargeChargeAwardCmd);

    // 掉落倍数
    static ClientImport.ThandlePlayerDropDoubleState d_handlePlayerDropDoubleState = new ClientImport.ThandlePlayerDropDoubleState(handlePlayerDropDoubleStateCmd);

    // pvp相关
    static ClientImport.ThandleRefreshArenaList d_handleRefreshArenaList = new ClientImport.ThandleRefreshArenaList(handleRefreshArenaListCmd);

    static ClientImport.ThandleShowPvpPickList d_handleShowPvpPickList = new ClientImport.ThandleShowPvpPickList(handleShowPvpPickListCmd);

    static ClientImport.ThandleReportPvpCampScore d_handleReportPvpCampScore = new ClientImport.ThandleReportPvpCampScore(handleReportPvpCampScoreCmd);

    static ClientImport.ThandleGetPvpAiInfo d_handleGetPvpAiInfo = new ClientImport.ThandleGetPvpAiInfo(handleGetPvpAiInfoCmd);

    /// <summary>
    /// handleGetPvpAiInfoCmd and handleShowPvpAiInfoCmd are separate bindings, each with its own
    /// delegate type.
    /// </summary>
    static ClientImport.ThandleShowPvpAiInfo d_handleShowPvpAiInfo = new ClientImport.ThandleShowPvpAiInfo(handleShowPvpAiInfoCmd);

    static ClientImport.ThandleRivalLeave d_handleRivalLeave = new ClientImport.ThandleRivalLeave(handleRivalLeaveCmd);

    static ClientImport.ThandleInitArenaSuccess d_handleInitArenaSuccess = new ClientImport.ThandleInitArenaSuccess(handleInitArenaSuccessCmd);

    static ClientImport.ThandleStartPvp d_handleStartPvp = new ClientImport.ThandleStartPvp(handleStartPvpCmd);

    static ClientImport.ThandleChangeAiState d_handleChangeAiState = new ClientImport.ThandleChangeAiState(handleChangeAiStateCmd);

    static ClientImport.ThandleShowPvpListRewardScore d_handleShowPvpListRewardScore = new ClientImport.ThandleShowPvpListRewardScore(handleShowPvpListRewardScoreCmd);

    /// <summary>
    /// The list reward score and fight reward score handlers differ only in List versus Fight, each
    /// through its own delegate type.
    /// </summary>
    static ClientImport.ThandleShowPvpFightRewardScore d_handleShowPvpFightRewardScore = new ClientImport.ThandleShowPvpFightRewardScore(handleShowPvpFightRewardScoreCmd);

    // 机器人超时出手
    static ClientImport.ThandleTimeOutAttackAi d_handleTimeOutAttackAi = new ClientImport.ThandleTimeOutAttackAi(handleTimeOutAttackAiCmd);

    // 阵型准备
    static ClientImport.ThandleShowFormationReady d_handleShowFormationReady = new ClientImport.ThandleShowFormationReady(handleShowFormationReadyCmd);

    /// <summary>
    /// The PvP reborn-time handler is placed under the formation comment, but the grouping comments
    /// have no effect on binding or initialization.
    /// </summary>
    static ClientImport.ThandleSetPvpRebornTime d_handleSetPvpRebornTime = new ClientImport.ThandleSetPvpRebornTime(handleSetPvpRebornTimeCmd);

    // 队伍复活
    static ClientImport.ThandleClearPvpDead d_handleClearPvpDead = new ClientImport.ThandleClearPvpDead(handleClearPvpDeadCmd);

    // 选人相关
    static ClientImport.ThandleEnterPvpPick d_handleEnterPvpPick = new ClientImport.ThandleEnterPvpPick(handleEnterPvpPickCmd);

    static ClientImport.ThandlePickEndTime d_handlePickEndTime = new ClientImport.ThandlePickEndTime(handlePickEndTimeCmd);

    // 进入战阵
    static ClientImport.ThandleEnterFormation d_handleEnterFormation = new ClientImport.ThandleEnterFormation(handleEnterFormationCmd);

    // pvp匹配
    static ClientImport.ThandleReportPvpMatch d_handleReportPvpMatch = new ClientImport.ThandleReportPvpMatch(handleReportPvpMatchCmd);

    /// <summary>
    /// The success and failed match handlers, along with the rival-ready handler below, are bound
    /// through distinct delegate types.
    /// </summary>
    static ClientImport.ThandleSuccessMatchPvp d_handleSuccessMatchPvp = new ClientImport.ThandleSuccessMatchPvp(handleSuccessMatchPvpCmd);

    static ClientImport.ThandleFailedMatch d_handleFailedMatch = new ClientImport.ThandleFailedMatch(handleFailedMatchCmd);

    static ClientImport.ThandleRivalReady d_handleRivalReady = new ClientImport.ThandleRivalReady(handleRivalReadyCmd);

    static ClientImport.ThandleShowPvpBoardList d_handleShowPvpBoardList = new ClientImport.ThandleShowPvpBoardList(handleShowPvpBoardListCmd);

    static ClientImport.ThandlePvpExReward d_handlePvpExReward = new ClientImport.ThandlePvpExReward(handlePvpExRewardCmd);

    static ClientImport.ThandleReportPvpRollRecord d_handleReportPvpRollRecord = new ClientImport.ThandleReportPvpRollRecord(handleReportPvpRollRecordCmd);

    // 报名设置界面

    static ClientImport.ThandleResetApplyPvpSetting d_handleResetApplyPvpSetting = new ClientImport.ThandleResetApplyPvpSetting(handleResetApplyPvpSettingCmd);

    static ClientImport.ThandleUpdatePvpApplyList d_handleUpdatePvpApplyList = new ClientImport.ThandleUpdatePvpApplyList(handleUpdatePvpApplyListCmd);

    /// <summary>
    /// The apply-list and receive-list update handlers are separate bindings with separate delegate
    /// types.
    /// </summary>
    static ClientImport.ThandleUpdatePvpReceiveList d_handleUpdatePvpReceiveList = new ClientImport.ThandleUpdatePvpReceiveList(handleUpdatePvpReceiveListCmd);

    // 在线聊天

    static ClientImport.ThandleWorldBroadCast d_handleWorldBroadCast = new ClientImport.ThandleWorldBroadCast(handleWorldBroadCastCmd);

    static ClientImport.ThandleLinkMessage d_handleLinkMessage = new ClientImport.ThandleLinkMessage(handleLinkMessageCmd);

    // [PROTO-BEGIN-PLACE] 外部系统

    // 高级宝箱
    static ClientImport.ThandleSeniorChestData d_handleSeniorChestData = new ClientImport.ThandleSeniorChestData(handleSeniorChestDataCmd);

    /// <summary>
    /// The senior-chest data and request handlers use distinct delegate types.
    /// </summary>
    static ClientImport.ThandleSeniorChestRequest d_handleSeniorChestRequest = new ClientImport.ThandleSeniorChestRequest(handleSeniorChestRequestCmd);

    // 双倍掉落活动

    static ClientImport.ThandleDoubleDropActivityData d_handleDoubleDropActivityData = new ClientImport.ThandleDoubleDropActivityData(handleDoubleDropActivityDataCmd);

    // 游历中原
    static ClientImport.ThandleBuyTravelChinaTimes d_handleBuyTravelChinaTimes = new ClientImport.ThandleBuyTravelChinaTimes(handleBuyTravelChinaTimesCmd);

    static ClientImport.ThandleChooseTravelChinaRewards d_handleChooseTravelChinaRewards = new ClientImport.ThandleChooseTravelChinaRewards(handleChooseTravelChinaRewardsCmd);

    static ClientImport.ThandleRollTravelChinaDice d_handleRollTravelChinaDice = new ClientImport.ThandleRollTravelChinaDice(handleRollTravelChinaDiceCmd);

    // 大龙许愿树
    static ClientImport.ThandleWishingTreeInfo d_handleWishingTreeInfo = new ClientImport.ThandleWishingTreeInfo(handleWishingTreeInfo);

    /// <summary>
    /// The wishing-tree handlers on these lines carry no Cmd suffix, unlike the travel handlers
    /// just above.
    /// </summary>
    static ClientImport.ThandleWishingTreeBrowseLogs d_handleWishingTreeBrowseLogs = new ClientImport.ThandleWishingTreeBrowseLogs(handleWishingTreeBrowseLogs);

    static ClientImport.ThandleDoWishingTree d_handleDoWishingTree = new ClientImport.ThandleDoWishingTree(handleDoWishingTree);

    static ClientImport.ThandleDoWishingTreeRewards d_handleDoWishingTreeRewards = new ClientImport.ThandleDoWishingTreeRewards(handleDoWishingTreeRewards);

    static ClientImport.ThandleReqPlayerWishingStat d_handleReqPlayerWishingStat = new ClientImport.ThandleReqPlayerWishingStat(handleReqPlayerWishingStat);

    // [PROTO-END-PLACE] 外部系统


    //玩家寻访相关
    static ClientImport.ThandleLocatePlayerGotoInfo d_handleLocatePlayerGotoInfo = new ClientImport.ThandleLocatePlayerGotoInfo(handleLocatePlayerGotoInfoCmd);

    static ClientImport.ThandleLocatePlayerSync d_handleLocatePlayerSync = new ClientImport.ThandleLocatePlayerSync(handleLocatePlayerSyncCmd);

    static ClientImport.ThandleLocatePlayerGotoRsp d_handleLocatePlayerGotoRsp = new ClientImport.ThandleLocatePlayerGotoRsp(handleLocatePlayerGotoRspCmd);

    static ClientImport.ThandleLocateFreshNearbyRsp d_handleLocateFreshNearbyRsp = new ClientImport.ThandleLocateFreshNearbyRsp(handleLocateFreshNearbyRspCmd);

    static ClientImport.ThandleSlotResult d_handleSlotResult = new ClientImport.ThandleSlotResult(handleSlotResultCmd);
    /// <summary>
    /// handleSlotResultCmd and handleRewardSlotCmd are bound through separate delegate types.
    /// </summary>
    static ClientImport.ThandleRewardSlot d_handleRewardSlot = new ClientImport.ThandleRewardSlot(handleRewardSlotCmd);

    // 开宝箱
    static ClientImport.ThandleGeneralStoryOpenChest d_handleGeneralStoryOpenChest = new ClientImport.ThandleGeneralStoryOpenChest(handleGeneralStoryOpenChestCmd);

    // 游戏心跳包
    static ClientImport.ThandlePingRsp d_handlePingRsp = new ClientImport.ThandlePingRsp(handlePingRspCmd);

    // 小伙伴相关
    static ClientImport.ThandlePetDecompose d_HandlePetDecompose = new ClientImport.ThandlePetDecompose(HandlePetDecomposeCmd);
    /// <summary>
    /// The pet handlers on these lines all carry the Cmd suffix and upper-case Handle. Combine and
    /// uncombine are separate bindings with separate delegate types.
    /// </summary>
    static ClientImport.ThandleAddPet d_HandleAddPet = new ClientImport.ThandleAddPet(HandleAddPetCmd);
    static ClientImport.ThandlePetExpChange d_HandlePetExpChange = new ClientImport.ThandlePetExpChange(HandlePetExpChangeCmd);
    static ClientImport.ThandlePetLevelUp d_HandlePetLevelUp = new ClientImport.ThandlePetLevelUp(HandlePetLevelUpCmd);
    static ClientImport.ThandlePetStarUp d_HandlePetStarUp = new ClientImport.ThandlePetStarUp(HandlePetStarUpCmd);
    static ClientImport.ThandlePetAwakenRankUp d_HandlePetAwakenRankUp = new ClientImport.ThandlePetAwakenRankUp(HandlePetAwakenRankUpCmd);
    static ClientImport.ThandleDelPet d_HandleDelPet = new ClientImport.ThandleDelPet(HandleDelPetCmd);
    static ClientImport.ThandlePetCombineCard d_HandlePetCombineCard = new ClientImport.ThandlePetCombineCard(HandlePetCombineCardCmd);
    static ClientImport.ThandlePetUncombineCard d_HandlePetUncombineCard = new ClientImport.ThandlePetUncombineCard(HandlePetUncombineCardCmd);
    static ClientImport.ThandleActivePet d_HandleActivePet = new ClientImport.ThandleActivePet(HandleActivePetCmd);
    static ClientImport.ThandlePetRename d_HandlePetRename = new ClientImport.ThandlePetRename(HandlePetRenameCmd);

    /// <summary>
    /// The field is named ShopDiscountStat, while both the delegate type and the handler say
    /// ShopDiscountActivityStat. Search ClientImport for the longer name.
    /// </summary>
    static ClientImport.ThandleShopDiscountActivityStat d_handleShopDiscountStat = new ClientImport.ThandleShopDiscountActivityStat(handleShopDiscountActivityStat);

    // 玩家购买
    static ClientImport.ThandlePlayerLotteryLimitUpdate d_handlePlayerLotteryLimitUpdate = new ClientImport.ThandlePlayerLotteryLimitUpdate(handlePlayerLotteryLimitUpdate);

    /// <summary>
    /// The bound method is handleCommerceConfigHotUpdate, with no Cmd suffix, and it is used as
    /// spelled.
    /// </summary>
    static ClientImport.ThandleCommerceConfigHotUpdate d_handleCommerceConfigHotUpdate = new ClientImport.ThandleCommerceConfigHotUpdate(handleCommerceConfigHotUpdate);

    static ClientImport.ThandleLoginQueueInfo d_handleLoginQueueInfo = new ClientImport.ThandleLoginQueueInfo(handleLoginQueueInfoCmd);

    // 实名制
    static ClientImport.ThandleResetRealNameFlag d_handleResetRealNameFlag = new ClientImport.ThandleResetRealNameFlag(handleResetRealNameFlagCmd);

    /// <summary>
    /// The real-name flag reset and real-name rewards handlers are distinct bindings.
    /// </summary>
    static ClientImport.ThandleRealNameRewards d_handleRealNameRewards = new ClientImport.ThandleRealNameRewards(handleRealNameRewardsCmd);

    // 血脉开关
    static ClientImport.ThandleXGModifySwitchRsp d_handleXGModifySwitchRsp = new ClientImport.ThandleXGModifySwitchRsp(handleXGModifySwitchRsp);

    /// <summary>
    /// The switch-request handler, like the switch-modify handler above it, carries no Cmd suffix.
    /// </summary>
    static ClientImport.ThandleXGRequestSwitchRsp d_handleXGRequestSwitchRsp = new ClientImport.ThandleXGRequestSwitchRsp(handleXGRequestSwitchRsp);

    // 提示消息

    static ClientImport.ThandleCommonMessage d_HandleCommonMessage = new ClientImport.ThandleCommonMessage(HandleCommonMessageCmd);

    // PlayerConquer {{{ [PROTO-BEGIN-PLACE] PlayerConquer
    static ClientImport.ThandleConquerSyncInfo d_handleConquerSyncInfo = new ClientImport.ThandleConquerSyncInfo(handleConquerSyncInfo);

    static ClientImport.ThandleConquerJoin d_handleConquerJoin = new ClientImport.ThandleConquerJoin(handleConquerJoin);

    static ClientImport.ThandleConquerGetFormation d_handleConquerGetFormation = new ClientImport.ThandleConquerGetFormation(handleConquerGetFormation);

    static ClientImport.ThandleConquerGetConqueror d_handleConquerGetConqueror = new ClientImport.ThandleConquerGetConqueror(handleConquerGetConqueror);

    static ClientImport.ThandleConquerEmbattle d_handleConquerEmbattle = new ClientImport.ThandleConquerEmbattle(handleConquerEmbattle);

    static ClientImport.ThandleConquerBeginStage d_handleConquerBeginStage = new ClientImport.ThandleConquerBeginStage(handleConquerBeginStage);

    static ClientImport.ThandleConquerEndStage d_handleConquerEndStage = new ClientImport.ThandleConquerEndStage(handleConquerEndStage);

    static ClientImport.ThandleConquerBeginRound d_handleConquerBeginRound = new ClientImport.ThandleConquerBeginRound(handleConquerBeginRound);

    static ClientImport.ThandleConquerEndRound d_handleConquerEndRound = new ClientImport.ThandleConquerEndRound(handleConquerEndRound);

    static ClientImport.ThandleConquerStartBattle d_handleConquerStartBattle = new ClientImport.ThandleConquerStartBattle(handleConquerStartBattle);

    static ClientImport.ThandleConquerSyncBattleInfo d_handleConquerSyncBattleInfo = new ClientImport.ThandleConquerSyncBattleInfo(handleConquerSyncBattleInfo);

    /// <summary>
    /// Battle info sync and battle result sync are separate bindings. Their handlers can take
    /// different arguments even though their names run in parallel.
    /// </summary>
    static ClientImport.ThandleConquerSyncBattleResult d_handleConquerSyncBattleResult = new ClientImport.ThandleConquerSyncBattleResult(handleConquerSyncBattleResult);

    static ClientImport.ThandleConquerDrawReward d_handleConquerDrawReward = new ClientImport.ThandleConquerDrawReward(handleConquerDrawReward);

    static ClientImport.ThandleConquerLogInfo d_handleConquerLogInfo = new ClientImport.ThandleConquerLogInfo(handleConquerLogInfo);

    static ClientImport.ThandleConquerGetBetInfo d_handleConquerGetBetInfo = new ClientImport.ThandleConquerGetBetInfo(handleConquerGetBetInfo);

    static ClientImport.ThandleConquerBetIn d_handleConquerBetIn = new ClientImport.ThandleConquerBetIn(handleConquerBetIn);

    static ClientImport.ThandleConquerRankList d_handleConquerRankList = new ClientImport.ThandleConquerRankList(handleConquerRankList);

    static ClientImport.ThandleConquerShareVideo d_handleConquerShareVideo = new ClientImport.ThandleConquerShareVideo(handleConquerShareVideo);

    static ClientImport.ThandleConquerShopInfo d_handleConquerShopInfo = new ClientImport.ThandleConquerShopInfo(handleConquerShopInfo);

    static ClientImport.ThandleConquerShopBuy d_handleConquerShopBuy = new ClientImport.ThandleConquerShopBuy(handleConquerShopBuy);

    static ClientImport.ThandleConquerSyncPeakInfo d_handleConquerSyncPeakInfo = new ClientImport.ThandleConquerSyncPeakInfo(handleConquerSyncPeakInfo);
    // }}} PlayerConquer [PROTO-END-PLACE] PlayerConquer

    // PlayerDungeon {{{ [PROTO-BEGIN-PLACE] PlayerDungeon
    static ClientImport.ThandleDungeonMsg d_handleDungeonMsg = new ClientImport.ThandleDungeonMsg(handleDungeonMsgCmd);

    /// <summary>
    /// The show-lottery and lottery response handlers for dungeons differ by the word Show and use
    /// separate delegate types.
    /// </summary>
    static ClientImport.ThandleDungeonShowLotteryRsp d_handleDungeonShowLotteryRsp = new ClientImport.ThandleDungeonShowLotteryRsp(handleDungeonShowLotteryRspCmd);

    static ClientImport.ThandleDungeonLotteryRsp d_handleDungeonLotteryRsp = new ClientImport.ThandleDungeonLotteryRsp(handleDungeonLotteryRspCmd);

    static ClientImport.ThandleDungeonReward d_handleDungeonReward = new ClientImport.ThandleDungeonReward(handleDungeonRewardCmd);
    // }}} PlayerDungeon [PROTO-END-PLACE] PlayerDungeon

    // 装备相关
    static ClientImport.ThandleEquipStrengthen d_handleEquipStrengthen = new ClientImport.ThandleEquipStrengthen(handleEquipStrengthen);
    static ClientImport.ThandleEquipStrengthenBreak d_handleEquipStrengthenBreak = new ClientImport.ThandleEquipStrengthenBreak(handleEquipStrengthenBreak);
    static ClientImport.ThandleEquipFeedExp d_handleEquipFeedExp = new ClientImport.ThandleEquipFeedExp(handleEquipFeedExp);
    static ClientImport.ThandleEquipAwaken d_handleEquipAwaken = new ClientImport.ThandleEquipAwaken(handleEquipAwaken);
    static ClientImport.ThandleEquipDropStar d_handleEquipDropStar = new ClientImport.ThandleEquipDropStar(handleEquipDropStar);
    static ClientImport.ThandleEquipStrengthenAll d_handleEquipStrengthenAll = new ClientImport.ThandleEquipStrengthenAll(handleEquipStrengthenAll);
    static ClientImport.ThandleEquipStrengthenBreakAll d_handleEquipStrengthenBreakAll = new ClientImport.ThandleEquipStrengthenBreakAll(handleEquipStrengthenBreakAll);
    static ClientImport.ThandleEquipInfo d_handleEquipInfo = new ClientImport.ThandleEquipInfo(handleEquipInfo);
    // PlayerFamily {{{ [PROTO-BEGIN-PLACE] PlayerFamily
    static ClientImport.ThandleFamilyCreateRsp d_handleFamilyCreateRsp= new ClientImport.ThandleFamilyCreateRsp(handleFamilyCreateRspCmd);

    static ClientImport.ThandleFamilyJoinRsp d_handleFamilyJoinRsp= new ClientImport.ThandleFamilyJoinRsp(handleFamilyJoinRspCmd);

    static ClientImport.ThandleFamilyRndJoinRsp d_handleFamilyRndJoinRsp= new ClientImport.ThandleFamilyRndJoinRsp(handleFamilyRndJoinRspCmd);

    static ClientImport.ThandleFamilyAcceptJoinRsp d_handleFamilyAcceptJoinRsp= new ClientImport.ThandleFamilyAcceptJoinRsp(handleFamilyAcceptJoinRspCmd);

    static ClientImport.ThandleFamilyRejectJoinRsp d_handleFamilyRejectJoinRsp= new ClientImport.ThandleFamilyRejectJoinRsp(handleFamilyRejectJoinRspCmd);

    static ClientImport.ThandleFamilyLeaveRsp d_handleFamilyLeaveRsp = new ClientImport.ThandleFamilyLeaveRsp(handleFamilyLeaveRspCmd);

    static ClientImport.ThandleFamilyMemberRankAppointRsp d_handleFamilyMemberRankAppointRsp=new ClientImport.ThandleFamilyMemberRankAppointRsp(handleFamilyMemberRankAppointRspCmd);

    static ClientImport.ThandleBrowseFamiliesRsp d_handleBrowseFamiliesRsp= new ClientImport.ThandleBrowseFamiliesRsp(handleBrowseFamiliesRspCmd);

    /// <summary>
    /// Unlike the family response handlers around it, this binds handleSearchFamilyRsp, with no Cmd
    /// suffix.
    /// </summary>
    static ClientImport.ThandleSearchFamilyRsp d_handleSearchFamilyRsp= new ClientImport.ThandleSearchFamilyRsp(handleSearchFamilyRsp);

    static ClientImport.ThandleFamilyBrowseJoinAppliesRsp d_handleFamilyBrowseJoinAppliesRsp= new ClientImport.ThandleFamilyBrowseJoinAppliesRsp(handleFamilyBrowseJoinAppliesRspCmd);

    static ClientImport.ThandleFamilyBrowseMembersRsp d_handleFamilyBrowseMembersRsp=new ClientImport.ThandleFamilyBrowseMembersRsp(handleFamilyBrowseMembersRspCmd);

    static ClientImport.ThandleFamilyBrowseLogRsp d_handleFamilyBrowseLogRsp = new ClientImport.ThandleFamilyBrowseLogRsp(handleFamilyBrowseLogRspCmd);

    static ClientImport.ThandleFamilyLeaderChangeRsp d_handleFamilyLeaderChangeRsp = new ClientImport.ThandleFamilyLeaderChangeRsp(handleFamilyLeaderChangeRspCmd);

    static ClientImport.ThandleFamilyPlayerInfoRsp d_handleFamilyPlayerInfoRsp = new ClientImport.ThandleFamilyPlayerInfoRsp(handleFamilyPlayerInfoRspCmd);

    static ClientImport.ThandleFamilyAcceptInviteRsp d_handleFamilyAcceptInviteRsp = new ClientImport.ThandleFamilyAcceptInviteRsp(handleFamilyAcceptInviteRspCmd);

    static ClientImport.ThandleFamilyInviteJoinRequest d_handleFamilyInviteJoinRequest = new ClientImport.ThandleFamilyInviteJoinRequest(handleFamilyInviteJoinRequestCmd);

    static ClientImport.ThandleFreshFamily d_handleFreshFamily = new ClientImport.ThandleFreshFamily(handleFreshFamilyCmd);

    static ClientImport.ThandleFamilyRetireRsp d_handleFamilyRetireRsp = new ClientImport.ThandleFamilyRetireRsp(handleFamilyRetireRspCmd);

    static ClientImport.ThandleFamilySetNoticeRsp d_handleFamilySetNoticeRsp = new ClientImport.ThandleFamilySetNoticeRsp(handleFamilySetNoticeRspCmd);

    static ClientImport.ThandleFamilySetNameRsp d_handleFamilySetNameRsp = new ClientImport.ThandleFamilySetNameRsp(handleFamilySetNameRspCmd);

    static ClientImport.ThandleFamilyInviteJoinRsp d_handleFamilyInviteJoinRsp = new ClientImport.ThandleFamilyInviteJoinRsp(handleFamilyInviteJoinRspCmd);

    static ClientImport.ThandleFamilyObtainSalaryRsp d_handleFamilyObtainSalaryRsp = new ClientImport.ThandleFamilyObtainSalaryRsp(handleFamilyObtainSalaryRspCmd);

    static ClientImport.ThandleFamilyDonateRsp d_handleFamilyDonateRsp = new ClientImport.ThandleFamilyDonateRsp(handleFamilyDonateRspCmd);

    static ClientImport.ThandleFamilyActiveData d_handleFamilyActiveData = new ClientImport.ThandleFamilyActiveData(handleFamilyActiveDataCmd);

    static ClientImport.ThandleFamilySetIconRsp d_handleFamilySetIconRsp = new ClientImport.ThandleFamilySetIconRsp(handleFamilySetIconRspCmd);

    static ClientImport.ThandleFamilyFamilyInfoRsp d_handleFamilyFamilyInfoRsp = new ClientImport.ThandleFamilyFamilyInfoRsp(handleFamilyFamilyInfoRspCmd);

    static ClientImport.ThandleFamilyDismissMembersRsp d_handleFamilyDismissMembersRsp = new ClientImport.ThandleFamilyDismissMembersRsp(handleFamilyDismissMembersRspCmd);

    static ClientImport.ThandleFamilyMyAppliesRsp d_handleFamilyMyAppliesRsp = new ClientImport.ThandleFamilyMyAppliesRsp(handleFamilyMyAppliesRspCmd);

    static ClientImport.ThandleFamilyLevUpRsp d_handleFamilyLevUpRsp = new ClientImport.ThandleFamilyLevUpRsp(handleFamilyLevUpRspCmd);

    static ClientImport.ThandleFamilyStartPrayRsp d_handleFamilyStartPrayRsp = new ClientImport.ThandleFamilyStartPrayRsp(handleFamilyStartPrayRspCmd);

    static ClientImport.ThandleFamilyQuerySalaryRsp d_handleFamilyQuerySalaryRsp = new ClientImport.ThandleFamilyQuerySalaryRsp(handleFamilyQuerySalaryRspCmd);

    static ClientImport.ThandleFamilyEnterPrayRsp d_handleFamilyEnterPrayRsp = new ClientImport.ThandleFamilyEnterPrayRsp(handleFamilyEnterPrayRspCmd);

    static ClientImport.ThandleFamilyInitPrayRsp d_handleFamilyInitPrayRsp = new ClientImport.ThandleFamilyInitPrayRsp(handleFamilyInitPrayRspCmd);

    static ClientImport.ThandleFamilyPrayActive d_handleFamilyPrayActive = new ClientImport.ThandleFamilyPrayActive(handleFamilyPrayActiveCmd);

    static ClientImport.ThandleFamilyPrayLog d_handleFamilyPrayLog = new ClientImport.ThandleFamilyPrayLog(handleFamilyPrayLogCmd);

    static ClientImport.ThandleFamilyPlayerActiveSet d_handleFamilyPlayerActiveSet = new ClientImport.ThandleFamilyPlayerActiveSet(handleFamilyPlayerActiveSetCmd);

    static ClientImport.ThandleFamilyPrayAwardRsp d_handleFamilyPrayAwardRsp = new ClientImport.ThandleFamilyPrayAwardRsp(handleFamilyPrayAwardRspCmd);

    static ClientImport.ThandleFamilyActiveOrder d_handleFamilyActiveOrder = new ClientImport.ThandleFamilyActiveOrder(handleFamilyActiveOrderCmd);

    /// <summary>
    /// The field begins with lower-case handle, but the bound method is HandleFamilyCoinChangeCmd
    /// with an upper-case H.
    /// </summary>
    static ClientImport.ThandleFamilyCoinChange d_handleFamilyCoinChange = new ClientImport.ThandleFamilyCoinChange(HandleFamilyCoinChangeCmd);

    static ClientImport.ThandleFamilyEnterActive d_handleFamilyEnterBless = new ClientImport.ThandleFamilyEnterActive(handleFamilyEnterActiveRspCmd);

    static ClientImport.ThandleFamilyLeaveActive d_handleFamilyLeaveBless = new ClientImport.ThandleFamilyLeaveActive(handleFamilyLeaveActiveRspCmd);

    /// <summary>
    /// The chest-reward and fresh-chests handlers add an RspCmd suffix that their delegate type
    /// names do not have.
    /// </summary>
    static ClientImport.ThandleFamilyChestReward d_handleFamilyChestReward = new ClientImport.ThandleFamilyChestReward(handleFamilyChestRewardRspCmd);

    static ClientImport.ThandleFamilyFreshChests d_handleFamilyFreshChests = new ClientImport.ThandleFamilyFreshChests(handleFamilyFreshChestsRspCmd);

    /// <summary>
    /// The delegate type and handler are spelled FamilyBlesssPlayerInfo, with three s letters,
    /// while the field uses two. Each resolves only with its own spelling.
    /// </summary>
    static ClientImport.ThandleFamilyBlesssPlayerInfo d_handleFamilyBlessPlayerInfo = new ClientImport.ThandleFamilyBlesssPlayerInfo(handleFamilyBlesssPlayerInfoRspCmd);

    /// <summary>
    /// The bound method is handleFamilyStartBless, with neither the Rsp nor the Cmd suffix used by
    /// the surrounding family handlers.
    /// </summary>
    static ClientImport.ThandleFamilyStartBless d_handleFamilyStartBless = new ClientImport.ThandleFamilyStartBless(handleFamilyStartBless);

    // PlayerFamily [PROTO-END-PLACE] PlayerFamily }}}

    // PlayerRobber {{{ [PROTO-BEGIN-PLACE] PlayerRobber
    static ClientImport.ThandleRobberInfo d_handleRobberInfo = new ClientImport.ThandleRobberInfo(handleRobberInfo);

    /// <summary>
    /// The robber handlers on these lines carry no Cmd suffix. handleDonateChest and
    /// handleDonateChestInfo are separate bindings with separate types.
    /// </summary>
    static ClientImport.ThandleReqFightRobber d_handleReqFightRobber = new ClientImport.ThandleReqFightRobber(handleReqFightRobber);

    static ClientImport.ThandleDonateChest d_handleDonateChest = new ClientImport.ThandleDonateChest(handleDonateChest);

    static ClientImport.ThandleDonateChestInfo d_handleDonateChestInfo = new ClientImport.ThandleDonateChestInfo(handleDonateChestInfo);

    static ClientImport.ThandleRobberDetails d_handleRobberDetails = new ClientImport.ThandleRobberDetails(handleRobberDetails);
    // }}} PlayerRobber [PROTO-END-PLACE] PlayerRobber

    // PlayerMine {{{ [PROTO-BEGIN-PLACE] PlayerMine
    static ClientImport.ThandleMineUpdateFood d_handleMineUpdateFood = new ClientImport.ThandleMineUpdateFood(handleMineUpdateFoodCmd);



    static ClientImport.ThandleSearchMinersRsp d_handleSearchMinersRsp= new ClientImport.ThandleSearchMinersRsp(handleSearchMinersRspCmd);

    static ClientImport.ThandleUpdateMiningRsp d_handleUpdateMiningRsp= new ClientImport.ThandleUpdateMiningRsp(handleUpdateMiningRspCmd);

    static ClientImport.ThandleMineBeginMiningRsp d_handleMineBeginMiningRsp= new ClientImport.ThandleMineBeginMiningRsp(handleMineBeginMiningRspCmd);

    static ClientImport.ThandleMineRobPlayerResult d_handleMineRobPlayerResult= new ClientImport.ThandleMineRobPlayerResult(handleMineRobPlayerResultCmd);

    static ClientImport.ThandleMineRobTargetFreshRsp d_handleMineRobTargetFreshRsp= new ClientImport.ThandleMineRobTargetFreshRsp(handleMineRobTargetFreshRspCmd);

    static ClientImport.ThandleMineGetRobLogsRsp d_handleMineGetRobLogsRsp= new ClientImport.ThandleMineGetRobLogsRsp(handleMineGetRobLogsRspCmd);

    static ClientImport.ThandleMineBeginRobRsp d_handleMineBeginRobRsp= new ClientImport.ThandleMineBeginRobRsp(handleMineBeginRobRspCmd);
   
    static ClientImport.ThandleMineRevengeRsp d_handleMineRevengeRsp= new ClientImport.ThandleMineRevengeRsp(handleMineRevengeRspCmd);

    static ClientImport.ThandleMineLockTargetRsp d_handleMineLockTargetRsp= new ClientImport.ThandleMineLockTargetRsp(handleMineLockTargetRspCmd);

    static ClientImport.ThandleMinePlayerMiningReward d_handleMinePlayerMiningReward= new ClientImport.ThandleMinePlayerMiningReward(handleMinePlayerMiningRewardCmd);

    /// <summary>
    /// The type and handler keep the spelling MinerLottory, and the reference must match it
    /// exactly.
    /// </summary>
    static ClientImport.ThandleMineMinerLottoryRsp d_handleMineMinerLottoryRsp= new ClientImport.ThandleMineMinerLottoryRsp(handleMineMinerLottoryRspCmd);

    static ClientImport.ThandleMinePlayerRobed d_handleMinePlayerRobed= new ClientImport.ThandleMinePlayerRobed(handleMinePlayerRobedCmd);

    /// <summary>
    /// The personal-message handler sits inside the mine section markers, but it is bound
    /// independently, like every other field here.
    /// </summary>
    static ClientImport.ThandlePersonalMsg d_handlePersonalMsg = new ClientImport.ThandlePersonalMsg(handlePersonalMsgCmd);
    // }}} PlayerMine [PROTO-END-PLACE] PlayerMine

    // PlayerTeam {{{ [PROTO-BEGIN-PLACE] PlayerTeam

    static ClientImport.ThandleTeamJoinRsp d_handleTeamJoinRsp= new ClientImport.ThandleTeamJoinRsp(handleTeamJoinRspCmd);

    static ClientImport.ThandleTeamCreateRsp d_handleTeamCreateRsp= new ClientImport.ThandleTeamCreateRsp(handleTeamCreateRspCmd);

    static ClientImport.ThandleTeamInviteRsp d_handleTeamInviteRsp= new ClientImport.ThandleTeamInviteRsp(handleTeamInviteRspCmd);

    static ClientImport.ThandleTeamJoinAcceptRsp d_handleTeamJoinAcceptRsp= new ClientImport.ThandleTeamJoinAcceptRsp(handleTeamJoinAcceptRspCmd);

    static ClientImport.ThandleTeamBroadcastInviteRsp d_handleTeamBroadcastInviteRsp= new ClientImport.ThandleTeamBroadcastInviteRsp(handleTeamBroadcastInviteRspCmd);

    static ClientImport.ThandleTeamFreshMatchInfoRsp d_handleTeamFreshMatchInfoRsp= new ClientImport.ThandleTeamFreshMatchInfoRsp(handleTeamFreshMatchInfoRspCmd);

    static ClientImport.ThandleTeamClearAppliesRsp d_handleTeamClearAppliesRsp= new ClientImport.ThandleTeamClearAppliesRsp(handleTeamClearAppliesRspCmd);

    static ClientImport.ThandleTeamInitReadyCheckRsp d_handleTeamInitReadyCheckRsp= new ClientImport.ThandleTeamInitReadyCheckRsp(handleTeamInitReadyCheckRspCmd);

    static ClientImport.ThandleTeamAcceptInviteRsp d_handleTeamAcceptInviteRsp= new ClientImport.ThandleTeamAcceptInviteRsp(handleTeamAcceptInviteRspCmd);

    static ClientImport.ThandleTeamRejectApplierRsp d_handleTeamRejectApplierRsp= new ClientImport.ThandleTeamRejectApplierRsp(handleTeamRejectApplierRspCmd);

    static ClientImport.ThandleTeamKicked d_handleTeamKicked= new ClientImport.ThandleTeamKicked(handleTeamKickedCmd);

    static ClientImport.ThandleTeamKickPartnerRsp d_handleTeamKickPartnerRsp= new ClientImport.ThandleTeamKickPartnerRsp(handleTeamKickPartnerRspCmd);

    static ClientImport.ThandleTeamAutoMatchRsp d_handleTeamAutoMatchRsp= new ClientImport.ThandleTeamAutoMatchRsp(handleTeamAutoMatchRspCmd);

    static ClientImport.ThandleTeamLeaveRsp d_handleTeamLeaveRsp= new ClientImport.ThandleTeamLeaveRsp(handleTeamLeaveRspCmd);

    static ClientImport.ThandleTeamChangeLeaderRsp d_handleTeamChangeLeaderRsp= new ClientImport.ThandleTeamChangeLeaderRsp(handleTeamChangeLeaderRspCmd);

    static ClientImport.ThandleTeamInvitePartner d_handleTeamInvitePartner= new ClientImport.ThandleTeamInvitePartner(handleTeamInvitePartnerCmd);

    static ClientImport.ThandleTeamTeamInfo d_handleTeamTeamInfo= new ClientImport.ThandleTeamTeamInfo(handleTeamTeamInfoCmd);

    static ClientImport.ThandleTeamShowReadyCheck d_handleTeamShowReadyCheck= new ClientImport.ThandleTeamShowReadyCheck(handleTeamShowReadyCheckCmd);

    static ClientImport.ThandleTeamReadyUpdate d_handleTeamReadyUpdate= new ClientImport.ThandleTeamReadyUpdate(handleTeamReadyUpdateCmd);

    static ClientImport.ThandleTeamAppliersRsp d_handleTeamAppliersRsp= new ClientImport.ThandleTeamAppliersRsp(handleTeamAppliersRspCmd);

    /// <summary>
    /// handleTeamMsgCmd is bound alongside the team response handlers, through its own
    /// ThandleTeamMsg type.
    /// </summary>
    static ClientImport.ThandleTeamMsg d_handleTeamMsg = new ClientImport.ThandleTeamMsg(handleTeamMsgCmd);

    /// <summary>
    /// Last field of the class part. Static initializers here run after every field above them in
    /// this part, but none of them reads another field, so their relative order does not change any
    /// result.
    /// </summary>
    static ClientImport.ThandleTeamBrowseTeamsRsp d_handleTeamBrowseTeamsRsp= new ClientImport.ThandleTeamBrowseTeamsRsp(handleTeamBrowseTeamsRspCmd);
    // }}} PlayerTeam [PROTO-END-PLACE] PlayerTeam
}
