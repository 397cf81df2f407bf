/*
 * Overrides GameClient's native callbacks, each forwarding what the core hands it through Pump as
 * an event name and an argument list. Most are one-line pass-throughs that keep the core's
 * argument types, so changing an override's signature changes what its listeners receive. The rest
 * reshape the answer. They drop some arguments, narrow or widen values with casts, or turn byte
 * and int flags into bools. Some build a PlayerMineInfoData, LobbyPlayerInfo, CarnivalServerData
 * or FestiCarnivalServerData from the core's fields. Others send one answer twice, first under the
 * callback's own name and then under the name a screen reads, sometimes only for certain activity
 * types. handleCommerceConfigFileHotUpdate sends one event per listed activity type,
 * handleSearchMinersRspCmd sends none for a miner without an id, and handleResetRealNameFlag sets
 * a lobby flag before its event goes out.
 */
using System;
using System.Collections.Generic;

// Generated from GameClient's abstract methods: each native callback goes to the sub-systems as a
// FromServer event named after the method, with its arguments in order. Where the listeners read
// another name or another order, the event carries what they read.
public partial class EldaRaCore
{
    /// <summary>
    /// The exception, close, drop, reconnect and disconnection callbacks down to
    /// HandleDisconnection carry nothing beyond the event's name, except the exception, which
    /// passes the core's function name func_api as its one argument.
    /// </summary>
    public override void HandleGameExceptionCmd(string func_api) => Pump("HandleGameExceptionCmd", func_api);
    public override void HandleGameClosedCmd() => Pump("HandleGameClosedCmd");
    public override void HandleNetworkDrop() => Pump("HandleNetworkDrop");
    public override void HandleReconnectCmd() => Pump("HandleReconnectCmd");
    public override void HandleDisconnection() => Pump("HandleDisconnection");
    /// <summary>
    /// h_type goes on as an EHintType rather than as a number, with hint_str after it as the core
    /// gave it; nothing here checks either for null or for a type no member names.
    /// </summary>
    public override void ShowClientHint(EHintType h_type, string hint_str) => Pump("ShowClientHint", h_type, hint_str);
    /// <summary>
    /// The robber answer keeps the core's order: whether the activity is open, the group, the size
    /// the core reports, then the list. size is passed as given and is not compared with
    /// robber_infos.Count here.
    /// </summary>
    public override void handleRobberInfoRspCmd(int active_open, int group, int size, List<SFamily_RobberInfo> robber_infos) => Pump("handleRobberInfoRspCmd", active_open, group, size, robber_infos);
    public override void handleRobberDetailsRsp(int player_count, int guid_count) => Pump("handleRobberDetailsRsp", player_count, guid_count);
    public override void handleReqFightRobber(int ret) => Pump("handleReqFightRobber", ret);
    /// <summary>
    /// Connect, reconnect and close all key on the client id the core assigns; the close adds the
    /// core's disconnect error as a byte, and the connect failure carries no id at all.
    /// </summary>
    public override void HandleConnectOKCmd(int client_id) => Pump("HandleConnectOKCmd", client_id);
    public override void HandleConnectFailCmd() => Pump("HandleConnectFailCmd");
    public override void HandleReconnectOKCmd(int client_id) => Pump("HandleReconnectOKCmd", client_id);
    public override void HandleClientCloseCmd(int client_id, byte disconn_error) => Pump("HandleClientCloseCmd", client_id, disconn_error);
    /// <summary>
    /// One event name covers the protocol answers of different requests; context_str comes first
    /// and the core's int result after it, both unchanged.
    /// </summary>
    public override void handleProtocolResponseCmd(string context_str, int result) => Pump("handleProtocolResponseCmd", context_str, result);
    public override void HandlePlayerLoginCmd(int result) => Pump("HandlePlayerLoginCmd", result);
    public override void handleUserDataCmd() => Pump("handleUserDataCmd");
    /// <summary>
    /// result stays a byte, the type ECreatePlayerResult is based on: 0 (PCR_Success) is a created
    /// role and any other value a refusal. player_name comes before it.
    /// </summary>
    public override void HandleCreatePlayerCmd(string player_name, byte result) => Pump("HandleCreatePlayerCmd", player_name, result);
    public override void HandleRefreshPlayerCmd() => Pump("HandleRefreshPlayerCmd");
    /// <summary>
    /// Scene creation passes the scene's id together with its SSceneData, while entering and
    /// leaving the scene pass the SGamePlayer object itself and no id.
    /// </summary>
    public override void HandleCreateSceneCmd(int scene_id, SSceneData scene_data) => Pump("HandleCreateSceneCmd", scene_id, scene_data);
    public override void HandleEnterSceneCmd(SGamePlayer player) => Pump("HandleEnterSceneCmd", player);
    public override void HandleLeaveSceneCmd(SGamePlayer player) => Pump("HandleLeaveSceneCmd", player);
    /// <summary>
    /// Only field_data's field_id_ goes on, not the whole SFightFieldData, and corp_id is narrowed
    /// to a byte, the type the listeners take. In an unchecked context the cast keeps only the low
    /// eight bits: a corp id of 1 stays 1, one of 257 arrives as 1 too.
    /// </summary>
    public override void HandleCreateFieldCmd(SFightFieldData field_data, int corp_id, int player_id_0, int player_id_1) => Pump("HandleCreateFieldCmd", field_data.field_id_, (byte)corp_id, player_id_0, player_id_1);
    public override void HandleEnterFieldCmd(int player_id, string player_name) => Pump("HandleEnterFieldCmd", player_id, player_name);
    /// <summary>
    /// camera_id is already a byte from the core and travels as one; the field-ready, field-close
    /// and background callbacks that follow carry no data or a single int.
    /// </summary>
    public override void HandleCameraCmd(byte camera_id) => Pump("HandleCameraCmd", camera_id);
    public override void HandleFieldOKCmd() => Pump("HandleFieldOKCmd");
    public override void HandleFieldCloseCmd() => Pump("HandleFieldCloseCmd");
    public override void HandleBackgroundCmd(int background_id) => Pump("HandleBackgroundCmd", background_id);
    /// <summary>
    /// The round's start carries the round number, the seconds to wait and the round's
    /// GameClientUnit list, in that order; adding a round unit passes back_unit_id with one
    /// GameClientUnit.
    /// </summary>
    public override void HandleRoundBeginCmd(int round_count, int wait_sec, List<GameClientUnit> units) => Pump("HandleRoundBeginCmd", round_count, wait_sec, units);
    public override void handleAddRoundUnitCmd(int back_unit_id, GameClientUnit unit) => Pump("handleAddRoundUnitCmd", back_unit_id, unit);
    public override void HandleRefreshRoundUnitCmd(int mov_unit, byte mov_up) => Pump("HandleRefreshRoundUnitCmd", mov_unit, mov_up);
    public override void handlePrepareSkillOKCmd(int cur_unit_id, int next_unit_id) => Pump("handlePrepareSkillOKCmd", cur_unit_id, next_unit_id);
    public override void handleFinishSelectSkill() => Pump("handleFinishSelectSkill");
    public override void handleRoundActionOKCmd() => Pump("handleRoundActionOKCmd");
    /// <summary>
    /// The cast, team-skill cast and team-skill end events carry the SSkillData the core names; the
    /// unit cast puts the unit id first, and the team cast adds duration_round after the skill.
    /// </summary>
    public override void HandleCastOKCmd(int unit_id, SSkillData skill_data) => Pump("HandleCastOKCmd", unit_id, skill_data);
    public override void HandleCastTeamSkillCmd(SSkillData skill_data, int duration_round) => Pump("HandleCastTeamSkillCmd", skill_data, duration_round);
    public override void HandleTeamSkillEndCmd(SSkillData skill_data) => Pump("HandleTeamSkillEndCmd", skill_data);
    /// <summary>
    /// ShowAttackCmd carries the attack in four parts in the core's order: arc_id, the skill, the
    /// DamageShowData list and the SStateOperation list; both lists go on as the core built them.
    /// </summary>
    public override void ShowAttackCmd(int arc_id, SSkillData skill_data, List<DamageShowData> damages, List<SStateOperation> state_ops) => Pump("ShowAttackCmd", arc_id, skill_data, damages, state_ops);
    /// <summary>
    /// The state damage travels both as the int damage and as the text damage_str, after the unit
    /// id.
    /// </summary>
    public override void ShowStateDamageCmd(int unit_id, int damage, string damage_str) => Pump("ShowStateDamageCmd", unit_id, damage, damage_str);
    public override void ShowExtraDamageCmd(int attacker, SDamageInfo damage) => Pump("ShowExtraDamageCmd", attacker, damage);
    public override void ShowSkipAttackCmd(int attacker_id, SSkillData skill_data) => Pump("ShowSkipAttackCmd", attacker_id, skill_data);
    public override void ShowAttackerEndCmd(int src_id, SSkillData skill_data) => Pump("ShowAttackerEndCmd", src_id, skill_data);
    public override void ShowAttackBackCmd(int src_id, SSkillData skill_data) => Pump("ShowAttackBackCmd", src_id, skill_data);
    /// <summary>
    /// The two kill counts, corp0_kill then corp1_kill, sit between target_id and the skill, so the
    /// side-0 count always comes first.
    /// </summary>
    public override void ShowAttackEndCmd(int src_id, int target_id, int corp0_kill, int corp1_kill, SSkillData skill_data) => Pump("ShowAttackEndCmd", src_id, target_id, corp0_kill, corp1_kill, skill_data);
    public override void HandleUnitAttackEndCmd(int src_id) => Pump("HandleUnitAttackEndCmd", src_id);
    /// <summary>
    /// Adding a state passes the whole SkillState. Removing one and changing its rounds identify it
    /// by target_id, state_sid and state_id instead, and the round change adds left_round last.
    /// </summary>
    public override void HandleAddStateCmd(int src_id, int target_id, SkillState state) => Pump("HandleAddStateCmd", src_id, target_id, state);
    public override void HandleRemoveStateCmd(int target_id, int state_sid, int state_id) => Pump("HandleRemoveStateCmd", target_id, state_sid, state_id);
    public override void handleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round) => Pump("handleStateRoundChangeCmd", target_id, state_sid, state_id, left_round);
    /// <summary>
    /// force is widened from byte to int, the type the listeners read. Every byte value 0 to 255
    /// keeps its value, so a force of 200 arrives as 200. corps_id, slot_id, attribute and add_type
    /// stay bytes.
    /// </summary>
    public override void AddClientUnitCmd(int unit_id, SCardData card_data, byte corps_id, byte slot_id, byte force, byte attribute, byte add_type) => Pump("AddClientUnitCmd", unit_id, card_data, corps_id, slot_id, (int)force, attribute, add_type);
    public override void RemoveClientUnitCmd(int unit_id, byte remove_type) => Pump("RemoveClientUnitCmd", unit_id, remove_type);
    public override void HandleUnitDeadCmd(int unit_id) => Pump("HandleUnitDeadCmd", unit_id);
    public override void HandleUnitReviveCmd(int unit_id) => Pump("HandleUnitReviveCmd", unit_id);
    /// <summary>
    /// The byte flag becomes a bool: 0 is off, and any other value, 1 or 2 alike, is on.
    /// </summary>
    public override void HandleAutoFightCmd(byte auto_fight_flag) => Pump("HandleAutoFightCmd", auto_fight_flag != 0);
    /// <summary>
    /// The fight points keep the core's order, corp_id, the current fight_point, add_point and then
    /// the unit id, all ints.
    /// </summary>
    public override void HandleFightPointCmd(int corp_id, int fight_point, int add_point, int unit_id) => Pump("HandleFightPointCmd", corp_id, fight_point, add_point, unit_id);
    /// <summary>
    /// count is dropped, since the SSkillData array carries its own length. Nothing here compares
    /// the two, so a count of 3 with an array of 4 still sends all 4 skills.
    /// </summary>
    public override void HandleUnitSkillInitCmd(int unit_id, int count, SSkillData[] skills) => Pump("HandleUnitSkillInitCmd", unit_id, skills);
    /// <summary>
    /// The array is cast to object so that, as the only argument after the name, it stays one
    /// argument. Without the cast, a reference-type array could be taken as the whole argument list
    /// of a params object[] parameter, and each skill would arrive as an argument of its own.
    /// </summary>
    public override void HandleTeamSkillInitCmd(SSkillData[] skills) => Pump("HandleTeamSkillInitCmd", (object)skills);
    public override void HandleEquipTeamSkillCmd(SSkillData skill_data) => Pump("HandleEquipTeamSkillCmd", skill_data);
    public override void HandleCoolDownCmd(int unit_id, SSkillData skill_data, int left_round) => Pump("HandleCoolDownCmd", unit_id, skill_data, left_round);
    /// <summary>
    /// pvp_time stays a float after the unit id; the plain unit begin carries the id alone.
    /// </summary>
    public override void HandleUnitSkillBeginCmd(int unit_id, float pvp_time) => Pump("HandleUnitSkillBeginCmd", unit_id, pvp_time);
    public override void HandleUnitBeginCmd(int unit_id) => Pump("HandleUnitBeginCmd", unit_id);
    /// <summary>
    /// normal_reward_count is dropped. The event carries the field_score byte, the FieldReward and
    /// criRate as a float, in that order.
    /// </summary>
    public override void HandleFieldResultsCmd(byte field_score, int normal_reward_count, FieldReward rewards, float criRate) => Pump("HandleFieldResultsCmd", field_score, rewards, criRate);
    /// <summary>
    /// The serial and shut reward lists travel as two separate lists, serial first.
    /// </summary>
    public override void HandlePvpSerialResultCmd(List<PlayerReward> serial_rewards, List<PlayerReward> shut_rewards) => Pump("HandlePvpSerialResultCmd", serial_rewards, shut_rewards);
    public override void handleEndPVPTimerCmd() => Pump("handleEndPVPTimerCmd");
    public override void HandleDelayRewardsCmd(int result_type) => Pump("HandleDelayRewardsCmd", result_type);
    /// <summary>
    /// Both the set and the change pass the property by its name with a double value. A name such
    /// as attack_[1] or attack_[2] is one of the attack properties that EDamageType numbers, 1
    /// physical and 2 magic.
    /// </summary>
    public override void setUnitPropCmd(int unit_id, string prop_name, double prop_val) => Pump("setUnitPropCmd", unit_id, prop_name, prop_val);
    public override void HandleUnitPropChangeCmd(int unit_id, string prop_name, double prop_val) => Pump("HandleUnitPropChangeCmd", unit_id, prop_name, prop_val);
    /// <summary>
    /// The display state travels as an int with the texture name new_texture as a string.
    /// </summary>
    public override void HandleUnitDisplayStateCmd(int unit_id, int new_state, string new_texture) => Pump("HandleUnitDisplayStateCmd", unit_id, new_state, new_texture);
    /// <summary>
    /// The currency changes from here on keep the core's types: long for money, appearance tickets,
    /// coin and soul, uint for pet souls, and int for the rest, so a listener reading one gets that
    /// type.
    /// </summary>
    public override void HandleMoneyChangeCmd(long money, long charged_total_money) => Pump("HandleMoneyChangeCmd", money, charged_total_money);
    public override void HandleArriveAccountCmd(int arrive_count) => Pump("HandleArriveAccountCmd", arrive_count);
    public override void HandleAppearaceTicketChangeCmd(long appearace_ticket_num) => Pump("HandleAppearaceTicketChangeCmd", appearace_ticket_num);
    public override void HandleSetShowAppearaceCmd(byte show_appearace) => Pump("HandleSetShowAppearaceCmd", show_appearace);
    public override void HandleSkipLoginCmd(int client_id) => Pump("HandleSkipLoginCmd", client_id);
    public override void HandleCoinChangeCmd(long coin) => Pump("HandleCoinChangeCmd", coin);
    public override void HandlePetSoulNumChangeCmd(uint num) => Pump("HandlePetSoulNumChangeCmd", num);
    public override void HandleSoulChangeCmd(long soul) => Pump("HandleSoulChangeCmd", soul);
    public override void HandleTreasureCoinChangeCmd(int coin) => Pump("HandleTreasureCoinChangeCmd", coin);
    /// <summary>
    /// The food update goes out under the buy-food answer's name, handleMineBuyFoodRspCmd, with ret
    /// and num in the core's order; no event named handleMineUpdateFoodCmd is sent from this
    /// override.
    /// </summary>
    public override void handleMineUpdateFoodCmd(int ret, int num) => Pump("handleMineBuyFoodRspCmd", ret, num);
    public override void HandleCreditChangeCmd(int credit) => Pump("HandleCreditChangeCmd", credit);
    public override void HandleHunShiChangeCmd(int hunshi) => Pump("HandleHunShiChangeCmd", hunshi);
    public override void HandleRiskCoinChangeCmd(int risk_coin) => Pump("HandleRiskCoinChangeCmd", risk_coin);
    public override void HandlePvpCoinChangeCmd(int pvp_coin) => Pump("HandlePvpCoinChangeCmd", pvp_coin);
    public override void HandleFamilyPrayCoinChangeCmd(int pvp_coin) => Pump("HandleFamilyPrayCoinChangeCmd", pvp_coin);
    /// <summary>
    /// The family coins come as three ints in the core's order: coin, weekly_coin, history_coin.
    /// </summary>
    public override void HandleFamilyCoinChangeCmd(int coin, int weekly_coin, int history_coin) => Pump("HandleFamilyCoinChangeCmd", coin, weekly_coin, history_coin);
    public override void HandleActPointChangeCmd(int act_point) => Pump("HandleActPointChangeCmd", act_point);
    public override void HandleInspectCoinChangeCmd(int inspect_coin) => Pump("HandleInspectCoinChangeCmd", inspect_coin);
    public override void HandleInspectSeniorCoinChangeCmd(int inspect_seniorcoin) => Pump("HandleInspectSeniorCoinChangeCmd", inspect_seniorcoin);
    /// <summary>
    /// The lottery tickets arrive as two counts, ticket1_num before ticket10_num.
    /// </summary>
    public override void HandleLotteryTicketChangeCmd(int ticket1_num, int ticket10_num) => Pump("HandleLotteryTicketChangeCmd", ticket1_num, ticket10_num);
    public override void HandleAddCardCmd(SGameCard card) => Pump("HandleAddCardCmd", card);
    public override void HandleFateActiveCmd(int card_id, int index, int level) => Pump("HandleFateActiveCmd", card_id, index, level);
    public override void HandleDelCardCmd(int card_id) => Pump("HandleDelCardCmd", card_id);
    public override void HandleChangeGeneralState(int field_id, int state) => Pump("HandleChangeGeneralState", field_id, state);
    public override void HandleResetGeneralState() => Pump("HandleResetGeneralState");
    /// <summary>
    /// Equipping names the line-up by army_formation_id and the slot by slot_id, both bytes, with
    /// the card between them; unequipping drops card_id and names only the line-up and slot.
    /// </summary>
    public override void HandleEquipCardCmd(byte army_formation_id, int card_id, byte slot_id) => Pump("HandleEquipCardCmd", army_formation_id, card_id, slot_id);
    public override void HandleUnequipCardCmd(byte army_formation_id, byte slot_id) => Pump("HandleUnequipCardCmd", army_formation_id, slot_id);
    /// <summary>
    /// A new rune instance carries its colour, level, prefix, number and suit as bytes between the
    /// int rune_id and the int gen_timer, in the core's order.
    /// </summary>
    public override void HandleAddRuneInstCmd(int rune_id, byte color, byte level, byte prefix_id, byte number, byte suit, int gen_timer) => Pump("HandleAddRuneInstCmd", rune_id, color, level, prefix_id, number, suit, gen_timer);
    public override void HandleEquipRuneInstCmd(int rune_id, int card_sid, byte equip_slot) => Pump("HandleEquipRuneInstCmd", rune_id, card_sid, equip_slot);
    public override void HandleEquipAutoRuneInstCmd() => Pump("HandleEquipAutoRuneInstCmd");
    public override void HandleUnequipRuneInstCmd(int card_sid, byte equip_slot) => Pump("HandleUnequipRuneInstCmd", card_sid, equip_slot);
    public override void HandleDelRuneInstCmd(int rune_id) => Pump("HandleDelRuneInstCmd", rune_id);
    public override void HandleRunePropAddCmd(int rune_id, byte type, byte prop_index, float value) => Pump("HandleRunePropAddCmd", rune_id, type, prop_index, value);
    public override void HandleRuneExpChange(int rune_id, int cur_exp) => Pump("HandleRuneExpChange", rune_id, cur_exp);
    public override void HandleSellRuneInstCmd(int rune_id) => Pump("HandleSellRuneInstCmd", rune_id);
    public override void HandleRuneInstStrengthenCmd(int rune_id, byte level, byte color, int level_change) => Pump("HandleRuneInstStrengthenCmd", rune_id, level, color, level_change);
    /// <summary>
    /// star is a byte while old_star is an int, so the new and the old star arrive in different
    /// types.
    /// </summary>
    public override void HandleRuneStarUpCmd(int rune_id, byte star, int old_star) => Pump("HandleRuneStarUpCmd", rune_id, star, old_star);
    /// <summary>
    /// ids and nums go on as two separate lists; nothing here checks that they have the same
    /// length.
    /// </summary>
    public override void HandleRuneExplode(List<int> ids, List<int> nums) => Pump("HandleRuneExplode", ids, nums);
    /// <summary>
    /// The recast passes its props as a List&lt;int&gt; and its values as a List&lt;float&gt;,
    /// paired only by position.
    /// </summary>
    public override void HandleRuneRecast(int rune_id, List<int> props, List<float> values) => Pump("HandleRuneRecast", rune_id, props, values);
    public override void HandleRuneRecastSelect(int rune_id) => Pump("HandleRuneRecastSelect", rune_id);
    public override void HandleCloseSystemArray(List<int> guid) => Pump("HandleCloseSystemArray", guid);
    /// <summary>
    /// The IDIP ban list goes out as HandleIDIPForbidden, without the Cmd ending of the override's
    /// name.
    /// </summary>
    public override void HandleIDIPForbiddenCmd(List<IDIPForbiddenSystem> items) => Pump("HandleIDIPForbidden", items);
    public override void HandleRuneMerge(int rune_id) => Pump("HandleRuneMerge", rune_id);
    public override void HandleRuneNewMerge(int inst_id) => Pump("HandleRuneNewMerge", inst_id);
    /// <summary>
    /// The multiple merge passes merge_num beside the list of new rune ids; the single merges above
    /// pass one id.
    /// </summary>
    public override void HandleRuneNewMerges(int merge_num, List<int> new_runes) => Pump("HandleRuneNewMerges", merge_num, new_runes);
    public override void HandleAddFashionCmd(int id) => Pump("HandleAddFashionCmd", id);
    /// <summary>
    /// The fashion and wings baptize-refine answers share one shape: the baptize_refine byte, the
    /// item id, and suc as a byte.
    /// </summary>
    public override void HandleBaptizeRefineFashionCmd(byte baptize_refine, int id, byte suc) => Pump("HandleBaptizeRefineFashionCmd", baptize_refine, id, suc);
    public override void HandleBaptizeRefineWingsCmd(byte baptize_refine, int id, byte suc) => Pump("HandleBaptizeRefineWingsCmd", baptize_refine, id, suc);
    /// <summary>
    /// The slot limits travel as a Dictionary&lt;byte, byte&gt; after the current level.
    /// </summary>
    public override void HandleFuwenSlotsLimit(byte cur_level, Dictionary<byte, byte> slots_limit) => Pump("HandleFuwenSlotsLimit", cur_level, slots_limit);
    /// <summary>
    /// time is an Int64, followed by the two scores, the per-act Dictionary&lt;int, int&gt; and the
    /// top list, in the core's order.
    /// </summary>
    public override void HandlePlayerGodCardActDataCmd(Int64 time, int player_score, int server_score, Dictionary<int, int> god_act_scores, List<PlayerGodCardActTopItem> top_list) => Pump("HandlePlayerGodCardActDataCmd", time, player_score, server_score, god_act_scores, top_list);
    /// <summary>
    /// The fuse answers split the instance ids into two lists, the accepted successes first and the
    /// failures second.
    /// </summary>
    public override void HandleFuseWingsArrayCmd(List<int> accept_suc_appearace_inst_id, List<int> accept_faile_appearace_inst_id) => Pump("HandleFuseWingsArrayCmd", accept_suc_appearace_inst_id, accept_faile_appearace_inst_id);
    public override void HandleFuseFashionArrayCmd(List<int> accept_suc_appearace_inst_id, List<int> accept_faile_appearace_inst_id) => Pump("HandleFuseFashionArrayCmd", accept_suc_appearace_inst_id, accept_faile_appearace_inst_id);
    public override void HandleBuyFashionCmd(List<int> accept_appearace_inst_i) => Pump("HandleBuyFashionCmd", accept_appearace_inst_i);
    public override void HandleFuseFashionCmd(byte quality_type, int id) => Pump("HandleFuseFashionCmd", quality_type, id);
    /// <summary>
    /// Deleting a fashion carries its id, time_out and guid_id; selling carries the id alone.
    /// </summary>
    public override void HandleDeleteFashionCmd(int id, int time_out, int guid_id) => Pump("HandleDeleteFashionCmd", id, time_out, guid_id);
    public override void HandleSellFashionCmd(int id) => Pump("HandleSellFashionCmd", id);
    public override void HandleFuseAppearaceStoneCmd(int fuse_id, int fuse_num, int old_id, int num, int suc) => Pump("HandleFuseAppearaceStoneCmd", fuse_id, fuse_num, old_id, num, suc);
    /// <summary>
    /// Equipping a fashion passes the slot index as a byte, then old_id and new_id, then time_out
    /// and guid_id.
    /// </summary>
    public override void HandleEquipFashionCmd(byte index, int old_id, int new_id, int time_out, int guid_id) => Pump("HandleEquipFashionCmd", index, old_id, new_id, time_out, guid_id);
    public override void HandleUnequipFashionCmd(byte index) => Pump("HandleUnequipFashionCmd", index);
    public override void HandleLockListCmd(byte limit, byte type, int id, int size, List<int> effect_ids) => Pump("HandleLockListCmd", limit, type, id, size, effect_ids);
    /// <summary>
    /// The colouring passes the hair pair, hair_plant_id then custom_hair_color, before the body
    /// pair. This is the same hair-before-body order as EColorStyleType's EST_Hair 0 and EST_Body
    /// 1, and dyeing ends it.
    /// </summary>
    public override void HandleSetFashionColorCmd(int id, int guid, byte state, byte hair_plant_id, int custom_hair_color, byte body_plant_id, int custom_body_color, byte dyeing) => Pump("HandleSetFashionColorCmd", id, guid, state, hair_plant_id, custom_hair_color, body_plant_id, custom_body_color, dyeing);
    public override void HandleBuyWingsArrayCmd(List<int> accept_appearace_inst_id) => Pump("HandleBuyWingsArrayCmd", accept_appearace_inst_id);
    public override void HandleAddWingsArrayCmd(List<int> accept_appearace_inst_id) => Pump("HandleAddWingsArrayCmd", accept_appearace_inst_id);
    public override void HandleAddFashionArrayCmd(List<int> accept_appearace_inst_id) => Pump("HandleAddFashionArrayCmd", accept_appearace_inst_id);
    /// <summary>
    /// Only the IntPtr and the length the core gives for it travel; the bytes behind the pointer
    /// are not copied here.
    /// </summary>
    public override void handleAntiData(int anti_data_len, IntPtr anti_data) => Pump("handleAntiData", anti_data_len, anti_data);
    public override void HandleFuseWingsCmd(byte quality_type, int inst_id) => Pump("HandleFuseWingsCmd", quality_type, inst_id);
    public override void HandleAddWingsCmd(int inst_id) => Pump("HandleAddWingsCmd", inst_id);
    public override void HandleDelWingsCmd(int id) => Pump("HandleDelWingsCmd", id);
    public override void HandleSellWingsCmd(int id) => Pump("HandleSellWingsCmd", id);
    public override void HandleEquipWingsCmd(byte index, int old_id, int new_id) => Pump("HandleEquipWingsCmd", index, old_id, new_id);
    public override void HandleRemoveEquipWingsCmd(byte index, int old_id, int time_out, int old_guid, int wear_time_out) => Pump("HandleRemoveEquipWingsCmd", index, old_id, time_out, old_guid, wear_time_out);
    public override void HandleDragEquipApperanceCmd(int type, int result, byte src_index, byte tar_index) => Pump("HandleDragEquipApperanceCmd", type, result, src_index, tar_index);
    public override void handleCloseSystem(int guid) => Pump("handleCloseSystem", guid);
    public override void handleOpenSystem(int guid) => Pump("handleOpenSystem", guid);
    /// <summary>
    /// The five conditions of a war soul come as one byte each, in the core's order after the
    /// soul's id.
    /// </summary>
    public override void handleSetWarSoulState(int id, byte leader_level_can, byte card_quality_can, byte scene_star_all_num_can, byte card_num_can, byte the_sence_can) => Pump("handleSetWarSoulState", id, leader_level_can, card_quality_can, scene_star_all_num_can, card_num_can, the_sence_can);
    public override void handleActiveWarSoulSuc(int id) => Pump("handleActiveWarSoulSuc", id);
    public override void handleAllWarSoulStateClose() => Pump("handleAllWarSoulStateClose");
    public override void handleAllWarSoulState() => Pump("handleAllWarSoulState");
    public override void handleSetOneWarSoul(int id, byte type, int suc_time, int fail_time) => Pump("handleSetOneWarSoul", id, type, suc_time, fail_time);
    public override void handleResonanceWarSoul(byte type, int index) => Pump("handleResonanceWarSoul", type, index);
    public override void handleSetOneWarSoulState(int id) => Pump("handleSetOneWarSoulState", id);
    /// <summary>
    /// Adding an item carries both item_id and item_sid with the count; changing and deleting name
    /// the item by item_id alone.
    /// </summary>
    public override void HandleAddItemCmd(int item_id, int item_sid, int count) => Pump("HandleAddItemCmd", item_id, item_sid, count);
    public override void HandleChangeItemCmd(int item_id, int count) => Pump("HandleChangeItemCmd", item_id, count);
    public override void HandleUpdatePFieldID(int field_id) => Pump("HandleUpdatePFieldID", field_id);
    public override void HandleDelItemCmd(int item_id) => Pump("HandleDelItemCmd", item_id);
    public override void HandleEquipItemCmd(int item_id, int card_id, byte equip_slot) => Pump("HandleEquipItemCmd", item_id, card_id, equip_slot);
    public override void HandleUnequipItemCmd(int card_id, byte equip_slot) => Pump("HandleUnequipItemCmd", card_id, equip_slot);
    public override void HandleEquipAllItemsCmd() => Pump("HandleEquipAllItemsCmd");
    public override void HandlePlayerExpChangeCmd(float exp) => Pump("HandlePlayerExpChangeCmd", exp);
    public override void HandlePlayerLevelUpCmd(int old_level, int cur_level, int added_play_point) => Pump("HandlePlayerLevelUpCmd", old_level, cur_level, added_play_point);
    public override void HandlePlayerStarUpCmd(int star_level, int image_index) => Pump("HandlePlayerStarUpCmd", star_level, image_index);
    public override void HandlePlayerFieldScoreChangeCmd(int field_score) => Pump("HandlePlayerFieldScoreChangeCmd", field_score);
    public override void HandleMopUpNodeEndCmd(MopUpReward mopUpReward) => Pump("HandleMopUpNodeEndCmd", mopUpReward);
    public override void HandleMopGenerlStoryNotify(int cost_money) => Pump("HandleMopGenerlStoryNotify", cost_money);
    public override void HandleMopUpNodeLastRewardCmd(FieldReward reward) => Pump("HandleMopUpNodeLastRewardCmd", reward);
    public override void HandlePlayPointCmd(float play_point) => Pump("HandlePlayPointCmd", play_point);
    public override void HandleUpdateBuyPlayPointTimeCmd(int point_buy_time) => Pump("HandleUpdateBuyPlayPointTimeCmd", point_buy_time);
    public override void HandleUpdateBuySkillPointTimeCmd(int point_buy_time) => Pump("HandleUpdateBuySkillPointTimeCmd", point_buy_time);
    public override void HandleCardExpPoolCmd(double card_exp_pool) => Pump("HandleCardExpPoolCmd", card_exp_pool);
    public override void HandleCardLevelUpCmd(int card_id, byte level) => Pump("HandleCardLevelUpCmd", card_id, level);
    /// <summary>
    /// The card exp change is keyed by card_sid and carries a float, while the level and star
    /// changes around it are keyed by card_id with a byte value.
    /// </summary>
    public override void HandleCardExpChangeCmd(int card_sid, float exp) => Pump("HandleCardExpChangeCmd", card_sid, exp);
    public override void HandleCardStarCmd(int card_id, byte star_level) => Pump("HandleCardStarCmd", card_id, star_level);
    public override void HandleCardActiveOkCmd(int card_sid) => Pump("HandleCardActiveOkCmd", card_sid);
    public override void HandleCardOfficialRankUpCmd(int card_id, int old_rank, int new_rank) => Pump("HandleCardOfficialRankUpCmd", card_id, old_rank, new_rank);
    /// <summary>
    /// The new, changed and deleted mail callbacks carry no data; only the accessory answer carries
    /// a list of rewards.
    /// </summary>
    public override void HandleNewMailCmd() => Pump("HandleNewMailCmd");
    public override void HandleModMailStateCmd() => Pump("HandleModMailStateCmd");
    public override void HandleDelMailCmd() => Pump("HandleDelMailCmd");
    public override void HandleMailAccessoryCmd(List<PlayerReward> accessorys) => Pump("HandleMailAccessoryCmd", accessorys);
    /// <summary>
    /// The skill points come as a float, with internal_time as a long after them.
    /// </summary>
    public override void HandleGetSkillPoint(float skill_Point_num, long internal_time) => Pump("HandleGetSkillPoint", skill_Point_num, internal_time);
    /// <summary>
    /// The level-up passes the slot as an ESkillSlot, while the opening below passes it as a raw
    /// byte, so the two events carry the slot in different types.
    /// </summary>
    public override void HandleSkillLevelUp(int card_sid, ESkillSlot skill_slot) => Pump("HandleSkillLevelUp", card_sid, skill_slot);
    public override void HandleSkillOpen(int card_sid, byte skill_slot) => Pump("HandleSkillOpen", card_sid, skill_slot);
    public override void HandleDialog(SDialogData dialog, int unit_id, int context_id, byte type) => Pump("HandleDialog", dialog, unit_id, context_id, type);
    public override void HandleChangeCardFragment(int card_sid, int change_num) => Pump("HandleChangeCardFragment", card_sid, change_num);
    public override void HandleUseItem(int item_sid, int item_count) => Pump("HandleUseItem", item_sid, item_count);
    public override void HandleSellItem(int item_sid) => Pump("HandleSellItem", item_sid);
    public override void HandleBuyItem(int item_sid, int code) => Pump("HandleBuyItem", item_sid, code);
    public override void HandleSellArtwareItem() => Pump("HandleSellArtwareItem");
    /// <summary>
    /// num moves from first to last. A call with num 5, item_sid 300 and synth_type 1 goes out as
    /// 300, 1, 5, the order the listeners read.
    /// </summary>
    public override void HandleSynthEquip(int num, int item_sid, int synth_type) => Pump("HandleSynthEquip", item_sid, synth_type, num);
    /// <summary>
    /// The event's name starts with a lower-case h, unlike the override's, and it carries item_sid
    /// only.
    /// </summary>
    public override void HandleMultilevelSynthEquip(int item_sid) => Pump("handleMultilevelSynthEquip", item_sid);
    public override void HandleRandomName(string random_name) => Pump("HandleRandomName", random_name);
    public override void HandleAddQuestCmd(SQuestData quest_data) => Pump("HandleAddQuestCmd", quest_data);
    /// <summary>
    /// The quest count carries the SQuestData, count_id, the count and its maximum, and the quest's
    /// state, all as the core gave them.
    /// </summary>
    public override void HandleQuestCountCmd(SQuestData quest_data, int count_id, int count, int count_max, int quest_state) => Pump("HandleQuestCountCmd", quest_data, count_id, count, count_max, quest_state);
    public override void HandleQuestStateCmd(PlayerQuest quest, int quest_state) => Pump("HandleQuestStateCmd", quest, quest_state);
    public override void HandleBuyWarSoulSuccessCmd() => Pump("HandleBuyWarSoulSuccessCmd");
    public override void HandleBuyCustomColorSuccessCmd() => Pump("HandleBuyCustomColorSuccessCmd");
    public override void HandleFinishQuestCmd(PlayerQuest quest) => Pump("HandleFinishQuestCmd", quest);
    public override void HandleRemoveQuestCmd(SQuestData quest_data) => Pump("HandleRemoveQuestCmd", quest_data);
    /// <summary>
    /// Achievements and branches share one shape: the quest, a byte id, its int value and the quest
    /// state.
    /// </summary>
    public override void HandleAchievementCmd(SQuestData quest_data, byte achievement_id, int achievement_val, int quest_state) => Pump("HandleAchievementCmd", quest_data, achievement_id, achievement_val, quest_state);
    public override void HandleBranchCmd(SQuestData quest_data, byte achievement_id, int achievement_val, int quest_state) => Pump("HandleBranchCmd", quest_data, achievement_id, achievement_val, quest_state);
    public override void HandlePlayerBaseInfoCmd(SChatPlayer info) => Pump("HandlePlayerBaseInfoCmd", info);
    public override void HandleVipChangeCmd(int vip_level) => Pump("HandleVipChangeCmd", vip_level);
    public override void HandleSignInCmd(int sign_today, int vip_reward, int sign_num) => Pump("HandleSignInCmd", sign_today, vip_reward, sign_num);
    public override void HandleBuyRechargeItemOkCmd() => Pump("HandleBuyRechargeItemOkCmd");
    public override void HandleEnterShopCmd(int is_refresh) => Pump("HandleEnterShopCmd", is_refresh);
    public override void HandleShopItemsRefreshedCmd(byte shop_type) => Pump("HandleShopItemsRefreshedCmd", shop_type);
    public override void HandleLotteryResultCmd(List<SLotteryResultItem> items, int need_times, byte type) => Pump("HandleLotteryResultCmd", items, need_times, type);
    public override void HandleLotteryMustDataCmd(int need_times, byte type) => Pump("HandleLotteryMustDataCmd", need_times, type);
    /// <summary>
    /// The soul box answer's seven ints go on in the core's order, msgType first and restTime last,
    /// followed by the items grouped in a dictionary keyed by int.
    /// </summary>
    public override void HandleLotteryActivitySoulBoxDataCmd(int msgType, int errCode, int count, int costType, int costNum, int soulBoxcount, int restTime, Dictionary<int, List<SLotteryResultItem>> items) => Pump("HandleLotteryActivitySoulBoxDataCmd", msgType, errCode, count, costType, costNum, soulBoxcount, restTime, items);
    public override void HandleSendTreasureChestInfoCmd(STreasureChest chest_info) => Pump("HandleSendTreasureChestInfoCmd", chest_info);
    /// <summary>
    /// rewards and reward_size travel as two lists as given; nothing here matches their lengths.
    /// </summary>
    public override void HandleOpenTreasureChestCmd(List<PlayerReward> rewards, List<int> reward_size) => Pump("HandleOpenTreasureChestCmd", rewards, reward_size);
    public override void HandleTreasureKeyChangeCmd(int key_type, int num) => Pump("HandleTreasureKeyChangeCmd", key_type, num);
    public override void HandleTreasureSysInfoCmd(int gold_key, int silver_key) => Pump("HandleTreasureSysInfoCmd", gold_key, silver_key);
    public override void HandleSendLectureSysInfoCmd(int player_hp, int day_times, int deal_card_times, int cost) => Pump("HandleSendLectureSysInfoCmd", player_hp, day_times, deal_card_times, cost);
    public override void HandleSettleFightResultCmd(List<PlayerReward> normal_rewards, List<PlayerReward> extra_rewards) => Pump("HandleSettleFightResultCmd", normal_rewards, extra_rewards);
    public override void HandleSendRolePlatformInfoCmd(SRolePlatform platform_data) => Pump("HandleSendRolePlatformInfoCmd", platform_data);
    public override void HandlePracticedSysInfoCmd() => Pump("HandlePracticedSysInfoCmd");
    public override void HandleUnlcokPlatformCmd(int platform_id) => Pump("HandleUnlcokPlatformCmd", platform_id);
    public override void HandleSettlePracticeCmd(int exp) => Pump("HandleSettlePracticeCmd", exp);
    public override void HandleSetCardCmd() => Pump("HandleSetCardCmd");
    public override void HandleAddChatMessage(ChatMessage msg) => Pump("HandleAddChatMessage", msg);
    public override void HandleResetDailyCounterCmd() => Pump("HandleResetDailyCounterCmd");
    public override void HandleGetSceneChestReward(List<PlayerReward> rewards) => Pump("HandleGetSceneChestReward", rewards);
    public override void HandleAutoGetFightRewardCmd(List<PlayerReward> rewards) => Pump("HandleAutoGetFightRewardCmd", rewards);
    /// <summary>
    /// The carnival item builds a CarnivalServerData: guid becomes id, value becomes progress and
    /// cur_total_weight becomes point, and status is cast to ECarnivalTaskStatus. The cast accepts
    /// any int, so a status no member names still arrives as that number.
    /// </summary>
    public override void HandleCarnivalItemStatusCmd(int guid, int status, int value, int cur_total_weight) => Pump("HandleCarnivalItemStatusCmd", new CarnivalServerData { id = guid, state = (ECarnivalTaskStatus)status, progress = value, point = cur_total_weight });
    /// <summary>
    /// The global state passes six ints in the core's order, ending with stage_reward_counts; the
    /// holiday carnival's global state further down has the same shape but ends with overed_times.
    /// </summary>
    public override void HandleCarnivalGlobaleStatusCmd(int system_status, int cur_total_weight, int award_flag, int period_day, int over_cd_time, int stage_reward_counts) => Pump("HandleCarnivalGlobaleStatusCmd", system_status, cur_total_weight, award_flag, period_day, over_cd_time, stage_reward_counts);
    public override void HandleMondayWelfareStatusCmd(MondayWelfareData monday_welfare_data) => Pump("HandleMondayWelfareStatusCmd", monday_welfare_data);
    public override void HandleMondayWelfareSingleStatusCmd(int activity_type, int id, int i_ret) => Pump("HandleMondayWelfareSingleStatusCmd", activity_type, id, i_ret);
    public override void HandleAddSmartName() => Pump("HandleAddSmartName");
    public override void HandleRemoveSmartName(byte type) => Pump("HandleRemoveSmartName", type);
    public override void HandleChangeActiveState(int name_id, byte type) => Pump("HandleChangeActiveState", name_id, type);
    public override void HandleEuipSmartName(int name_id) => Pump("HandleEuipSmartName", name_id);
    /// <summary>
    /// The VIP first-buy and extra-shop states arrive as Dictionary&lt;int, int&gt; and go on as
    /// the one argument of their events.
    /// </summary>
    public override void HandleVipFirstButStatus(Dictionary<int, int> vipFirstButStatusDic) => Pump("HandleVipFirstButStatus", vipFirstButStatusDic);
    public override void HandleVipExtraShopStatusCmd(Dictionary<int, int> vipShopBuyStatusdic) => Pump("HandleVipExtraShopStatusCmd", vipShopBuyStatusdic);
    public override void HandleSendVipWelfareSingleStatusCmd(int money_index, int i_ret) => Pump("HandleSendVipWelfareSingleStatusCmd", money_index, i_ret);
    public override void HandleSendVipShopSingleStatusCmd(int vip_index, int i_ret) => Pump("HandleSendVipShopSingleStatusCmd", vip_index, i_ret);
    public override void HandleLoadOnlineRewardStatusCmd(OnlineRewardData onlineRewardData) => Pump("HandleLoadOnlineRewardStatusCmd", onlineRewardData);
    public override void HandleSingleOnlineRewardStatusCmd(OnlineRewardStatusItem onlineRewardItem) => Pump("HandleSingleOnlineRewardStatusCmd", onlineRewardItem);
    /// <summary>
    /// A config file pushed by the server carries its update type, file name, int version and whole
    /// content as a string, in that order.
    /// </summary>
    public override void ReceieveConfigFileFormServer(EActConfigUpdateType updateType, string file_name, int file_version, string file_content) => Pump("ReceieveConfigFileFormServer", updateType, file_name, file_version, file_content);
    public override void HandleBuyDailyDiscountItemCmd(int item_index, int i_ret) => Pump("HandleBuyDailyDiscountItemCmd", item_index, i_ret);
    /// <summary>
    /// The total status carries the SConsumeRewardData list between end_time and consume_value; the
    /// item status passes one SConsumeRewardData between the same type and consume_value.
    /// </summary>
    public override void HandleConsumeTotalStatusCmd(int type, int status, long end_time, List<SConsumeRewardData> items, int consume_value) => Pump("HandleConsumeTotalStatusCmd", type, status, end_time, items, consume_value);
    public override void HandleConsumeItemStatusCmd(int type, SConsumeRewardData item, int consume_value) => Pump("HandleConsumeItemStatusCmd", type, item, consume_value);
    public override void HandleGetActivityRewardCmd(SConsumeRewardData item) => Pump("HandleGetActivityRewardCmd", item);
    /// <summary>
    /// is_first_time stays a byte flag after the int state; it is not turned into a bool.
    /// </summary>
    public override void HandleMonthCardSysInfoCmd(int state, byte is_first_time) => Pump("HandleMonthCardSysInfoCmd", state, is_first_time);
    /// <summary>
    /// The month card's values keep the core's order, with duration the only long among them.
    /// </summary>
    public override void HandleMonthCardInfoCmd(int card_id, int state, long duration, int get_money, int cost_money, int duratoin_days, int reward_money) => Pump("HandleMonthCardInfoCmd", card_id, state, duration, get_money, cost_money, duratoin_days, reward_money);
    /// <summary>
    /// The gather-card status ends with end_time after the award-state dictionary, while the
    /// time-limited login below puts end_time last, after its own dictionary; each keeps the core's
    /// order.
    /// </summary>
    public override void handleGatherCardStatusCmd(int open, long end_time, Dictionary<int, int> award_state) => Pump("handleGatherCardStatusCmd", open, end_time, award_state);
    public override void handleGatherCardRewardCmd(int card_id, int result) => Pump("handleGatherCardRewardCmd", card_id, result);
    public override void handleTimeLimitedLoginStatusCmd(int open, int login_days, Dictionary<int, int> award_state, long end_time) => Pump("handleTimeLimitedLoginStatusCmd", open, login_days, award_state, end_time);
    public override void handleTimeLimitedLoginRewardCmd(int days, int result) => Pump("handleTimeLimitedLoginRewardCmd", days, result);
    public override void HandleFightRankStatusCmd(SFightRankData data, Dictionary<int, byte> states) => Pump("HandleFightRankStatusCmd", data, states);
    public override void HandleFightRankRewardCmd(int score, byte result) => Pump("HandleFightRankRewardCmd", score, result);
    /// <summary>
    /// The everyday challenge's states are a Dictionary&lt;byte, byte&gt; after the reputation; the
    /// reward answer below sends a list of SChallegeEverydayState instead.
    /// </summary>
    public override void HandleChallegeEverydayStatusCmd(int reputation, Dictionary<byte, byte> states) => Pump("HandleChallegeEverydayStatusCmd", reputation, states);
    public override void HandleChallegeEverydayRewardCmd(List<SChallegeEverydayState> states) => Pump("HandleChallegeEverydayRewardCmd", states);
    /// <summary>
    /// The reward type comes before the reward list, both as the core gave them.
    /// </summary>
    public override void HandleRewardsCmd(int type, List<PlayerReward> rewards) => Pump("HandleRewardsCmd", type, rewards);
    /// <summary>
    /// The friend-search and apply or friend-list changes here carry no data; the update callbacks
    /// after them pass only a name.
    /// </summary>
    public override void HandleSearchFriendsResultCmd() => Pump("HandleSearchFriendsResultCmd");
    public override void HandleSearchFriendResultCmd(int result) => Pump("HandleSearchFriendResultCmd", result);
    public override void HandleAddApplyInfoCmd() => Pump("HandleAddApplyInfoCmd");
    public override void HandleDelApplyInfoCmd() => Pump("HandleDelApplyInfoCmd");
    public override void HandleDelAllApplyInfoCmd() => Pump("HandleDelAllApplyInfoCmd");
    public override void HandleAddFriendInfoCmd() => Pump("HandleAddFriendInfoCmd");
    public override void HandleUpdateFriendInfoCmd(string name) => Pump("HandleUpdateFriendInfoCmd", name);
    public override void HandleUpdateRecentContactsCmd(string name) => Pump("HandleUpdateRecentContactsCmd", name);
    public override void HandleUpdateQQFriendsCmd(string name) => Pump("HandleUpdateQQFriendsCmd", name);
    public override void HandleGeneralUpdateInfoCmd(int nGeneral) => Pump("HandleGeneralUpdateInfoCmd", nGeneral);
    public override void HandleGeneralRstCmd(int nGeneral, int nRst) => Pump("HandleGeneralRstCmd", nGeneral, nRst);
    public override void HandleGeneralAutoRstCmd(int nGeneral, int nOldStage, int nCurState) => Pump("HandleGeneralAutoRstCmd", nGeneral, nOldStage, nCurState);
    public override void HandleRefreshGeneralCmd(int nRst) => Pump("HandleRefreshGeneralCmd", nRst);
    /// <summary>
    /// The south and farm refreshes carry the player's database id as an int, under the core's name
    /// palyer_db_id.
    /// </summary>
    public override void HandleRefreshSouthCmd(int palyer_db_id) => Pump("HandleRefreshSouthCmd", palyer_db_id);
    public override void HandleRefreshFarmCmd(int palyer_db_id) => Pump("HandleRefreshFarmCmd", palyer_db_id);
    public override void HandleRefreshSeedInfoCmd(int normal_seed, int advance_seed) => Pump("HandleRefreshSeedInfoCmd", normal_seed, advance_seed);
    public override void HandleUpdatePreventionInfoCmd(byte ucSended, int nTotalSec) => Pump("HandleUpdatePreventionInfoCmd", ucSended, nTotalSec);
    /// <summary>
    /// Friend ids from here on are longs (p_id), unlike the int ids of the refreshes above.
    /// </summary>
    public override void HandleDelFriendInfoCmd(long p_id) => Pump("HandleDelFriendInfoCmd", p_id);
    public override void HandleReceievePowerCmd(long p_id, int state) => Pump("HandleReceievePowerCmd", p_id, state);
    public override void HandleFriendSysResetDailyCmd() => Pump("HandleFriendSysResetDailyCmd");
    public override void HandleSendFriendPowerCmd(int oper) => Pump("HandleSendFriendPowerCmd", oper);
    public override void HandleSendAllFriendsPowerCmd(int state) => Pump("HandleSendAllFriendsPowerCmd", state);
    /// <summary>
    /// state and type swap places: a call with state 1 and type 2 goes out as 2, 1, type first, as
    /// the listeners read.
    /// </summary>
    public override void HandleReceieveAllPowerCmd(int state, int type) => Pump("HandleReceieveAllPowerCmd", type, state);
    /// <summary>
    /// type moves from last to first, ahead of p_id, num and state: a call with p_id 77, num 5,
    /// state 1 and type 2 goes out as 2, 77, 5, 1.
    /// </summary>
    public override void HandleUpdateFriendPowerCmd(long p_id, int num, int state, int type) => Pump("HandleUpdateFriendPowerCmd", type, p_id, num, state);
    /// <summary>
    /// Of the mine's callbacks, this one alone builds the listeners' object, a PlayerMineInfoData,
    /// instead of passing the SMineMiner_Pack on.
    /// </summary>
    public override void handleSearchMinersRspCmd(int kind, SMineMiner_Pack infos, List<SCardDisplayInfo> cards)
    {
        // MineSys reads the miner as a mine player's info and whether it is the player's own (kind
        // 0, the search for oneself); an answer with no miner (no id) has no player to show.
        if (infos.p_id_ <= 0) return;
        // The pack's fields are copied into the data one by one. The id fills both m_dbPlayerID
        // and, cast to int, m_playerID, and prof_ and mineral_type_ are cast to EPlayerProfession
        // and EMineralType, casts that accept any number. cards becomes m_displayInfoList.
        Pump("handleSearchMinersRspCmd", new PlayerMineInfoData
        {
            m_playerLv = infos.lev_, wingId = infos.wingId_, fashionId = infos.fashioId_, m_playerType = (EPlayerProfession)infos.prof_,
            m_vipLevel = infos.vip_, showFashion = infos.show_appearace_, hairPlantId = infos.hair_plant_id_, bodyPlantId = infos.body_plant_id_,
            customHairColor = infos.custom_hair_color_, customBodyColor = infos.custom_body_color_, headIconId = infos.headIcon_id_,
            infoId = infos.info_id_, m_dbPlayerID = infos.p_id_, m_playerID = (int)infos.p_id_, minePos = infos.pos_,
            m_playerPower = infos.fight_ability_, mineralType = (EMineralType)infos.mineral_type_, robbedTimes = infos.rob_times_,
            beginTime = infos.begin_time_, resourceCount = infos.res_, m_playerName = infos.playerName_, m_displayInfoList = cards,
        }, kind == 0);
    }
    /// <summary>
    /// The mining update passes the SMineMiner_Pack as it is, with ret first; only the search
    /// answer above converts a miner.
    /// </summary>
    public override void handleUpdateMiningRspCmd(int ret, SMineMiner_Pack miner) => Pump("handleUpdateMiningRspCmd", ret, miner);
    /// <summary>
    /// The begin-mining answer goes out as HandlePlayerBeginMiningCmd, with result as a byte, the
    /// mineral type as an int and begin_time as a long.
    /// </summary>
    public override void handleMineBeginMiningRspCmd(byte result, int mineral_type, long begin_time) => Pump("HandlePlayerBeginMiningCmd", result, mineral_type, begin_time);
    /// <summary>
    /// The rob result keeps the core's eight values in order: the seven ints, then user_id as a
    /// long.
    /// </summary>
    public override void HandleMineRobPlayerResultCmd(int is_win, int is_coin, int profit_id, int profit_num, int money_num, int rand_item_id, int rand_item_num, long user_id) => Pump("HandleMineRobPlayerResultCmd", is_win, is_coin, profit_id, profit_num, money_num, rand_item_id, rand_item_num, user_id);
    /// <summary>
    /// The event is renamed HandleFreshMineRobPlayerResourceCmd, and cards moves ahead of miner:
    /// ret, cards, miner is the order the listeners read.
    /// </summary>
    public override void handleMineRobTargetFreshRspCmd(int ret, SMineMiner_Pack miner, List<SCardDisplayInfo> cards) => Pump("HandleFreshMineRobPlayerResourceCmd", ret, cards, miner);
    /// <summary>
    /// The rob logs go out as HandleMineRobLogsResultCmd, carrying only the list.
    /// </summary>
    public override void handleMineGetRobLogsRspCmd(List<SMineRobbedLog_Pack> logs) => Pump("HandleMineRobLogsResultCmd", logs);
    public override void handleMineBeginRobRspCmd(int ret, int food) => Pump("handleMineBeginRobRspCmd", ret, food);
    public override void handleMineRevengeRspCmd(int ret, long revenge_id) => Pump("handleMineRevengeRspCmd", ret, revenge_id);
    public override void handleMineLockTargetRspCmd(int ret) => Pump("handleMineLockTargetRspCmd", ret);
    public override void HandleMinePlayerMiningRewardCmd(List<PlayerReward> rewards, int lottoryCnt) => Pump("HandleMinePlayerMiningRewardCmd", rewards, lottoryCnt);
    public override void handleMineMinerLottoryRsp(int ret, int remainLottoryCnt, List<PlayerReward> rewards) => Pump("handleMineMinerLottoryRsp", ret, remainLottoryCnt, rewards);
    /// <summary>
    /// The robbed notice carries stop_time alone, as a long.
    /// </summary>
    public override void HandleMinePlayerRobedCmd(long stop_time) => Pump("HandleMinePlayerRobedCmd", stop_time);
    public override void HandleChallegeInfoCmd(int slot, SChallegeInfo challege_info, List<ChallegeCardInfo> cards) => Pump("HandleChallegeInfoCmd", slot, challege_info, cards);
    public override void HandleChallegeLogsCmd(List<SChallegeLog> logs) => Pump("HandleChallegeLogsCmd", logs);
    public override void handleChallegeTopCmd(List<SChallegeInfo> ch_list) => Pump("handleChallegeTopCmd", ch_list);
    public override void handleChallegeTopInfoCmd(SChallegeInfo challege_info, List<ChallegeCardInfo> cards) => Pump("handleChallegeTopInfoCmd", challege_info, cards);
    /// <summary>
    /// The history rank passes six ints in the core's order: old and new grade, old and new sort,
    /// old_sort_max, then reward_money.
    /// </summary>
    public override void handleChallegeHistoryRankCmd(int old_grade, int new_grade, int old_sort, int new_sort, int old_sort_max, int reward_money) => Pump("handleChallegeHistoryRankCmd", old_grade, new_grade, old_sort, new_sort, old_sort_max, reward_money);
    /// <summary>
    /// The cool-down clear, count reset, achieved award and init callbacks carry no data, only
    /// their names.
    /// </summary>
    public override void clearChallegeCoolDownCmd() => Pump("clearChallegeCoolDownCmd");
    public override void resetChallegeCountCmd() => Pump("resetChallegeCountCmd");
    public override void ChallegeAchievedAwardCmd() => Pump("ChallegeAchievedAwardCmd");
    public override void handleChallegeInitCmd() => Pump("handleChallegeInitCmd");
    public override void HandleTrueCoinReward(int count, List<BuyCoinReward> reward_rate) => Pump("HandleTrueCoinReward", count, reward_rate);
    public override void HandleDivinationReward(DivinationReward reward) => Pump("HandleDivinationReward", reward);
    public override void HandleExpeditionSelectInfoCmd() => Pump("HandleExpeditionSelectInfoCmd");
    public override void HandleResetExpeditionCmd() => Pump("HandleResetExpeditionCmd");
    public override void HandleFinishCreateExpedition() => Pump("HandleFinishCreateExpedition");
    public override void handleExpeditionAddHpEnd(int card_sid) => Pump("handleExpeditionAddHpEnd", card_sid);
    public override void handleExpeditionReviveCard(int card_sid) => Pump("handleExpeditionReviveCard", card_sid);
    public override void handleExpeditionRoundReward() => Pump("handleExpeditionRoundReward");
    /// <summary>
    /// is_notice is a byte flag passed beside the stars list; it is not turned into a bool as the
    /// auto-fight flag is.
    /// </summary>
    public override void handleExpeditionStarReward(byte is_notice, List<int> stars) => Pump("handleExpeditionStarReward", is_notice, stars);
    /// <summary>
    /// The daily count keeps its key as an int and the count as a byte, so a count travels within 0
    /// to 255.
    /// </summary>
    public override void handleDailyCount(int count_key, byte count) => Pump("handleDailyCount", count_key, count);
    public override void handleSetNodeOwnerCmd(int node_id, int owner_player_id) => Pump("handleSetNodeOwnerCmd", node_id, owner_player_id);
    public override void handleClearNodeOwnerCmd(int node_id) => Pump("handleClearNodeOwnerCmd", node_id);
    public override void handleSetNodeTimerCmd(int node_id, float left_sec) => Pump("handleSetNodeTimerCmd", node_id, left_sec);
    public override void handlePauseNodeTimerCmd(int node_id) => Pump("handlePauseNodeTimerCmd", node_id);
    public override void handleDianFengScore(int old_score, int cur_score, int win_count) => Pump("handleDianFengScore", old_score, cur_score, win_count);
    public override void handleFightCooldown(byte fight_cooldown) => Pump("handleFightCooldown", fight_cooldown);
    public override void handleUseRuneBox(List<int> runes) => Pump("handleUseRuneBox", runes);
    public override void handleUseGiftBox(List<PlayerReward> items) => Pump("handleUseGiftBox", items);
    public override void handleExpReward(int nType, List<PlayerReward> items) => Pump("handleExpReward", nType, items);
    public override void handleExpRefresh(int nType) => Pump("handleExpRefresh", nType);
    public override void handleDailyUpdateProp() => Pump("handleDailyUpdateProp");
    public override void handleStrikeGuide(int guide_id, int scene_id, int scene_node_id) => Pump("handleStrikeGuide", guide_id, scene_id, scene_node_id);
    /// <summary>
    /// is_success stays an int, as it does for the rename below, where it follows the new name.
    /// </summary>
    public override void handleChangeHeadIcon(int head_icon, int is_success) => Pump("handleChangeHeadIcon", head_icon, is_success);
    public override void handlePlayerRenameRsp(string new_name, int is_success) => Pump("handlePlayerRenameRsp", new_name, is_success);
    public override void handleBillBoardTop(List<SBillBoardData> billboard_list) => Pump("handleBillBoardTop", billboard_list);
    public override void handlePvpSortInfo(long target_db_id, List<SCardDisplayInfo> cards_list) => Pump("handlePvpSortInfo", target_db_id, cards_list);
    public override void handleReportPvpMatch(byte pvp_type) => Pump("handleReportPvpMatch", pvp_type);
    public override void handleSuccessMatchPvp(int target_id, Locate_PlayerInfo_Pack target_info, byte attack_flag) => Pump("handleSuccessMatchPvp", target_id, target_info, attack_flag);
    public override void handleFailedMatch() => Pump("handleFailedMatch");
    public override void handleRivalReady() => Pump("handleRivalReady");
    public override void handleRefreshQQVipUI(int vipflag, int awardflag) => Pump("handleRefreshQQVipUI", vipflag, awardflag);
    public override void handleShowChallegeUI() => Pump("handleShowChallegeUI");
    public override void handleAllSceneEvent(List<SEventData> list) => Pump("handleAllSceneEvent", list);
    public override void handleNewSceneEvent(int type) => Pump("handleNewSceneEvent", type);
    public override void handleNewSceneEventNum(int num) => Pump("handleNewSceneEventNum", num);
    /// <summary>
    /// This event name also carries the cat seller's data from HandleGetTuHaoCatData, so
    /// handleSceneGameResult arrives either as three ints (type, answer, result) or as an int and a
    /// tuhaoCatInfoAttr.
    /// </summary>
    public override void handleSceneGameResult(int type, int answer, int result) => Pump("handleSceneGameResult", type, answer, result);
    // The cat seller's screen reads the cat's data among the scene games' results.
    public override void HandleGetTuHaoCatData(int type, tuhaoCatInfoAttr info) => Pump("handleSceneGameResult", type, info);
    public override void handleSignActReward(List<PlayerReward> reward_list) => Pump("handleSignActReward", reward_list);
    public override void handleRefreshLuckActivity() => Pump("handleRefreshLuckActivity");
    public override void handleLuckActivityReward(PlayerReward reward) => Pump("handleLuckActivityReward", reward);
    public override void handleSetLuckActivityOpenFlag(int act_type, byte open_flag) => Pump("handleSetLuckActivityOpenFlag", act_type, open_flag);
    public override void handleActPointReward(List<PlayerReward> reward_list) => Pump("handleActPointReward", reward_list);
    /// <summary>
    /// size travels beside reward_list as the core gives it; nothing here compares it with the
    /// list's count, and the large charge award below does the same.
    /// </summary>
    public override void handlePlayerFirstChargeAward(int state, int size, List<PlayerReward> reward_list) => Pump("handlePlayerFirstChargeAward", state, size, reward_list);
    public override void handlePlayerFirstChargeData(int state, int id) => Pump("handlePlayerFirstChargeData", state, id);
    public override void handlePlayerGodCardActStateClose() => Pump("handlePlayerGodCardActStateClose");
    /// <summary>
    /// limit and the two current-activity values come first, then end_time, the item list, and the
    /// begin and end times, the three times as Int64.
    /// </summary>
    public override void handlePlayerChargeTotalItems(int limit, int curr_act_open, int curr_act_charge_money, Int64 end_time, List<SPlayerChargeTotalItems> ids, Int64 time_begin, Int64 time_end) => Pump("handlePlayerChargeTotalItems", limit, curr_act_open, curr_act_charge_money, end_time, ids, time_begin, time_end);
    public override void handlePlayerLargeChargeAward(int item_id, int state, int size, List<PlayerReward> reward_list) => Pump("handlePlayerLargeChargeAward", item_id, state, size, reward_list);
    public override void handlePlayerDropDoubleState(int open, Int64 time, int item_id) => Pump("handlePlayerDropDoubleState", open, time, item_id);
    /// <summary>
    /// The arena refresh carries its type as a byte, then the top list before the near list.
    /// </summary>
    public override void handleRefreshArenaList(byte type, List<SArena> top_arena_list, List<SArena> near_arena_list) => Pump("handleRefreshArenaList", type, top_arena_list, near_arena_list);
    /// <summary>
    /// ready_flag and card_list swap: the listeners read the list first and the byte flag after it.
    /// </summary>
    public override void handleShowPvpPickList(byte ready_flag, List<SCardDisplayInfo> card_list) => Pump("handleShowPvpPickList", card_list, ready_flag);
    public override void handleReportPvpCampScore(Dictionary<int, int> camp_score) => Pump("handleReportPvpCampScore", camp_score);
    /// <summary>
    /// The AI info arrives as a dictionary keyed by SCardDisplayInfo with int values and goes on as
    /// the event's only argument.
    /// </summary>
    public override void handleGetPvpAiInfo(Dictionary<SCardDisplayInfo, int> card_list) => Pump("handleGetPvpAiInfo", card_list);
    public override void handleShowPvpAiInfo(SArenaAiInfo ai_info, byte is_fight) => Pump("handleShowPvpAiInfo", ai_info, is_fight);
    public override void handleRivalLeave(byte is_win) => Pump("handleRivalLeave", is_win);
    public override void handleInitArenaSuccess() => Pump("handleInitArenaSuccess");
    public override void handleStartPvp(int target_id, byte pick_flag) => Pump("handleStartPvp", target_id, pick_flag);
    public override void handleChangeAiState(byte is_fight, Int64 ai_dead_time) => Pump("handleChangeAiState", is_fight, ai_dead_time);
    public override void handleShowPvpListRewardScore(int get_score) => Pump("handleShowPvpListRewardScore", get_score);
    public override void handleShowPvpFightRewardScore(int get_score) => Pump("handleShowPvpFightRewardScore", get_score);
    public override void handleTimeOutAttackAi() => Pump("handleTimeOutAttackAi");
    public override void handleShowFormationReady(byte rival_ready, byte attack_flag) => Pump("handleShowFormationReady", rival_ready, attack_flag);
    public override void handleSetPvpRebornTime() => Pump("handleSetPvpRebornTime");
    public override void handleClearPvpDead() => Pump("handleClearPvpDead");
    public override void handleEnterPvpPick(byte enter_pick_flag) => Pump("handleEnterPvpPick", enter_pick_flag);
    public override void handlePickEndTime(Int64 end_time) => Pump("handlePickEndTime", end_time);
    public override void handleEnterFormation() => Pump("handleEnterFormation");
    public override void handleShowPvpBoardList(int user_pos, int pos, List<SArena> show_list) => Pump("handleShowPvpBoardList", user_pos, pos, show_list);
    public override void handlePvpExReward(byte drop_type, List<PlayerReward> reward_list) => Pump("handlePvpExReward", drop_type, reward_list);
    public override void handleReportPvpRollRecord() => Pump("handleReportPvpRollRecord");
    public override void handleUpdatePvpReceiveList() => Pump("handleUpdatePvpReceiveList");
    public override void handleResetApplyPvpSetting() => Pump("handleResetApplyPvpSetting");
    public override void handleWorldBroadCast(string bc_msg, int priority) => Pump("handleWorldBroadCast", bc_msg, priority);
    /// <summary>
    /// Most family answers put the core's ret first and pass everything after it in the core's
    /// order; the invite request, the family refresh, the active data, the pray log, the active
    /// order and the pray active push carry no ret.
    /// </summary>
    public override void handleFamilyCreateRsp(int ret) => Pump("handleFamilyCreateRsp", ret);
    /// <summary>
    /// The old and the new leader are Int64 ids after ret.
    /// </summary>
    public override void handleFamilyLeaderChangeRsp(int ret, Int64 old_leader, Int64 new_leader) => Pump("handleFamilyLeaderChangeRsp", ret, old_leader, new_leader);
    public override void handleFamilyPlayerInfoRsp(int ret, int self_flag, SFamilyPlayer_Pack info, SFamilyPlayer_Active active) => Pump("handleFamilyPlayerInfoRsp", ret, self_flag, info, active);
    public override void handleFamilyAcceptInviteRsp(int ret, SFamilyPlayer_Pack info) => Pump("handleFamilyAcceptInviteRsp", ret, info);
    public override void handleFamilyInviteJoinRequest(SFamilyPlayer_Pack invite, SFamily_FamilyInfo_Pack family) => Pump("handleFamilyInviteJoinRequest", invite, family);
    public override void handleFreshFamily(SFamily_FamilyInfo_Pack family) => Pump("handleFreshFamily", family);
    public override void handleFamilyFamilyInfoRsp(int ret, SFamily_FamilyInfo_Pack info, SFamily_Active active) => Pump("handleFamilyFamilyInfoRsp", ret, info, active);
    public override void handleFamilyJoinRsp(int ret, Int64 familyId) => Pump("handleFamilyJoinRsp", ret, familyId);
    public override void handleFamilyRndJoinRsp(int ret) => Pump("handleFamilyRndJoinRsp", ret);
    public override void handleFamilyAcceptJoinRsp(int ret, Int64 p_id, Int64 guid) => Pump("handleFamilyAcceptJoinRsp", ret, p_id, guid);
    public override void handleFamilyRejectJoinRsp(int ret, Int64 guid) => Pump("handleFamilyRejectJoinRsp", ret, guid);
    public override void handleFamilyLeaveRsp(int ret) => Pump("handleFamilyLeaveRsp", ret);
    public override void handleFamilyMemberRankAppointRsp(int ret) => Pump("handleFamilyMemberRankAppointRsp", ret);
    public override void handleBrowseFamiliesRsp(int ret, int total, List<SFamily_FamilyBase> families_list) => Pump("handleBrowseFamiliesRsp", ret, total, families_list);
    public override void handleSearchFamilyRsp(int ret, List<SFamily_FamilyBase> families_list) => Pump("handleSearchFamilyRsp", ret, families_list);
    public override void handleFamilyBrowseJoinAppliesRsp(int ret, List<SFamilyPlayer_Pack> player_list) => Pump("handleFamilyBrowseJoinAppliesRsp", ret, player_list);
    public override void handleFamilyBrowseMembersRsp(int ret, int ver, List<SFamilyPlayer_Pack> player_list) => Pump("handleFamilyBrowseMembersRsp", ret, ver, player_list);
    public override void handleFamilyBrowseLogRsp(int ret, int ver, List<SFamily_Log_Pack> log_list) => Pump("handleFamilyBrowseLogRsp", ret, ver, log_list);
    public override void handleFamilyLevUpRsp(int ret, int build, int newLev) => Pump("handleFamilyLevUpRsp", ret, build, newLev);
    public override void handleFamilyStartPrayRsp(int ret) => Pump("handleFamilyStartPrayRsp", ret);
    public override void handleFamilyDismissMembersRsp(int ret, List<Int64> player_list) => Pump("handleFamilyDismissMembersRsp", ret, player_list);
    public override void handleFamilyRetireRsp(int ret) => Pump("handleFamilyRetireRsp", ret);
    public override void handleFamilySetNoticeRsp(int ret) => Pump("handleFamilySetNoticeRsp", ret);
    public override void handleFamilySetNameRsp(int ret) => Pump("handleFamilySetNameRsp", ret);
    public override void handleFamilyInviteJoinRsp(int ret) => Pump("handleFamilyInviteJoinRsp", ret);
    public override void handleFamilyObtainSalaryRsp(int ret, int val) => Pump("handleFamilyObtainSalaryRsp", ret, val);
    public override void handleFamilyDonateRsp(int ret) => Pump("handleFamilyDonateRsp", ret);
    public override void handleFamilySetIconRsp(int ret, int icon) => Pump("handleFamilySetIconRsp", ret, icon);
    public override void handleFamilyMyAppliesRsp(int ret, List<Int64> family_lst) => Pump("handleFamilyMyAppliesRsp", ret, family_lst);
    public override void handleFamilyQuerySalaryRsp(int ret, int val) => Pump("handleFamilyQuerySalaryRsp", ret, val);
    public override void handleFamilyEnterPrayRsp(int ret, FamilyPray_Active pray) => Pump("handleFamilyEnterPrayRsp", ret, pray);
    public override void handleFamilyInitPrayRsp(int ret) => Pump("handleFamilyInitPrayRsp", ret);
    public override void handleFamilyActiveData() => Pump("handleFamilyActiveData");
    public override void handleFamilyPrayLog(Int64 prayer_id, string prayer_name, int pray_count, List<PlayerReward> award_list) => Pump("handleFamilyPrayLog", prayer_id, prayer_name, pray_count, award_list);
    public override void handleFamilyPrayAwardRsp(int ret, List<PlayerReward> award_list) => Pump("handleFamilyPrayAwardRsp", ret, award_list);
    public override void handleFamilyActiveOrder(List<FamilyActiveOrder> order_list) => Pump("handleFamilyActiveOrder", order_list);
    public override void handleFamilyPrayActiveCmd(FamilyPray_Active pray, SFamily_Active active) => Pump("handleFamilyPrayActiveCmd", pray, active);
    public override void handleFamilyEnterActiveRspCmd(int ret, int active_type) => Pump("handleFamilyEnterActiveRspCmd", ret, active_type);
    public override void handleFamilyLeaveActiveRspCmd(int ret, int active_type) => Pump("handleFamilyLeaveActiveRspCmd", ret, active_type);
    public override void handleFamilyChestRewardRspCmd(int ret, List<PlayerReward> rewards) => Pump("handleFamilyChestRewardRspCmd", ret, rewards);
    public override void handleFamilyFreshChestsRspCmd() => Pump("handleFamilyFreshChestsRspCmd");
    /// <summary>
    /// Among the family answers, this one alone carries a bool, cur_have_chest, as its last value.
    /// </summary>
    public override void handleFamilyBlesssPlayerInfoRspCmd(int ret, List<int> openedChests, int wash_count, int fix_count, int plating_count, bool cur_have_chest) => Pump("handleFamilyBlesssPlayerInfoRspCmd", ret, openedChests, wash_count, fix_count, plating_count, cur_have_chest);
    public override void handleDonateChest(int ret, int size, List<PlayerReward> rewards) => Pump("handleDonateChest", ret, size, rewards);
    /// <summary>
    /// The donate-chest info passes each list with its size ahead of it, three pairs after ret and
    /// the max and cur values; the sizes go on as given.
    /// </summary>
    public override void handleDonateChestInfo(int ret, int max_value, int cur_value, int chest_value_size, List<int> chest_value, int reward_counts_size, List<int> reward_counts, int rewards_size, List<PlayerReward> rewards) => Pump("handleDonateChestInfo", ret, max_value, cur_value, chest_value_size, chest_value, reward_counts_size, reward_counts, rewards_size, rewards);
    public override void handleSpecialWeaponAttr(int type, int result, int hitcnt) => Pump("handleSpecialWeaponAttr", type, result, hitcnt);
    public override void handlePrayLotsMessage(int type, int cur_num, int max_num, int rank_idx, int hit_cnt) => Pump("handlePrayLotsMessage", type, cur_num, max_num, rank_idx, hit_cnt);
    public override void handlePrayLotsRankInfo(int luckyNumber, List<SPrayLotsRankInfo> rankList) => Pump("handlePrayLotsRankInfo", luckyNumber, rankList);
    /// <summary>
    /// isOpen becomes a bool: 0 is closed, and 1 or any other value is open; bgnTime and endTime
    /// stay ints.
    /// </summary>
    public override void handlePrayLotsActivityInfo(int bgnTime, int endTime, int isOpen) => Pump("handlePrayLotsActivityInfo", bgnTime, endTime, isOpen != 0);
    /// <summary>
    /// The event is renamed handleLocatePlayerGoto and carries scene, a LobbyPlayerInfo, then x and
    /// y. The Int64 p_id becomes m_playerID through an int cast, which keeps only the low 32 bits
    /// in an unchecked context, so an id of 4294967297 arrives as 1. m_dbPlayerID comes from
    /// gps_player's own id_, and the pet info is read from the pack by
    /// PetDataHelper.GetPetCharacterInfo.
    /// </summary>
    public override void handleLocatePlayerGotoInfo(Int64 p_id, int scene, float x, float y, Locate_PlayerInfo_Pack gps_player) => Pump("handleLocatePlayerGoto", scene, new LobbyPlayerInfo { m_playerID = (int)p_id, m_dbPlayerID = gps_player.id_, m_playerName = gps_player.name_, m_playerLv = gps_player.lev_, m_playerPower = gps_player.com_fight_ability_,
        m_playerType = (EPlayerProfession)gps_player.prof_, m_vipLevel = gps_player.vip_, headIconId = gps_player.headIcon_id_, faminlyName = gps_player.family_name_, showFashion = gps_player.show_appearace_, wingId = gps_player.wingId_, fashionId = gps_player.fashioId_,
        hairPlantId = gps_player.hair_plant_id_, customHairColor = gps_player.custom_hair_color_, bodyPlantId = gps_player.body_plant_id_, customBodyColor = gps_player.custom_body_color_, m_petCharacterInfo = PetDataHelper.GetPetCharacterInfo(gps_player) }, x, y);
    public override void handleLocatePlayerSync(Locate_PlayerSync data) => Pump("handleLocatePlayerSync", data);
    public override void handleLocatePlayerGotoRsp(int ret, int scene, float x, float y) => Pump("handleLocatePlayerGotoRsp", ret, scene, x, y);
    public override void handleLocateFreshNearbyRsp(int ret) => Pump("handleLocateFreshNearbyRsp", ret);
    /// <summary>
    /// The team answers start with the core's ret; those that name a player add its Int64 p_id
    /// after it.
    /// </summary>
    public override void handleTeamJoinRsp(int ret) => Pump("handleTeamJoinRsp", ret);
    public override void handleTeamCreateRsp(int ret) => Pump("handleTeamCreateRsp", ret);
    public override void handleTeamInviteRsp(int ret) => Pump("handleTeamInviteRsp", ret);
    public override void handleTeamAcceptInviteRsp(int ret) => Pump("handleTeamAcceptInviteRsp", ret);
    public override void handleTeamRejectApplierRsp(int ret, Int64 p_id) => Pump("handleTeamRejectApplierRsp", ret, p_id);
    public override void handleTeamKicked(int ret) => Pump("handleTeamKicked", ret);
    public override void handleTeamKickPartnerRsp(int ret) => Pump("handleTeamKickPartnerRsp", ret);
    public override void handleTeamAutoMatchRsp(int ret, int cls, Int64 err_player) => Pump("handleTeamAutoMatchRsp", ret, cls, err_player);
    public override void handleTeamLeaveRsp(int ret) => Pump("handleTeamLeaveRsp", ret);
    public override void handleTeamChangeLeaderRsp(int ret) => Pump("handleTeamChangeLeaderRsp", ret);
    public override void handleTeamJoinAcceptRsp(int ret, Int64 p_id) => Pump("handleTeamJoinAcceptRsp", ret, p_id);
    public override void handleTeamBroadcastInviteRsp(int ret) => Pump("handleTeamBroadcastInviteRsp", ret);
    public override void handleTeamFreshMatchInfoRsp(int ret, int teamNum, int partnerNum) => Pump("handleTeamFreshMatchInfoRsp", ret, teamNum, partnerNum);
    public override void handleTeamClearAppliesRsp(int ret) => Pump("handleTeamClearAppliesRsp", ret);
    public override void handleTeamInitReadyCheckRsp(int ret, Int64 p_id) => Pump("handleTeamInitReadyCheckRsp", ret, p_id);
    public override void handleTeamInvitePartner(KTeamInfo_Pack team) => Pump("handleTeamInvitePartner", team);
    /// <summary>
    /// The team info carries the team, its members list, myTeamFlag as a bool, the Int64 memberId,
    /// and joinFlag as a byte.
    /// </summary>
    public override void handleTeamTeamInfo(int ret, KTeamInfo_Pack team, List<KTeamPartner_Pack> members, bool myTeamFlag, Int64 memberId, byte joinFlag) => Pump("handleTeamTeamInfo", ret, team, members, myTeamFlag, memberId, joinFlag);
    public override void handleTeamShowReadyCheck(List<KTeamPartner_Pack> members) => Pump("handleTeamShowReadyCheck", members);
    public override void handleTeamReadyUpdate(List<KTeamPartner_Pack> members) => Pump("handleTeamReadyUpdate", members);
    public override void handleTeamMembersUpdate(int teamId) => Pump("handleTeamMembersUpdate", teamId);
    public override void handleTeamInfoUpdate(int teamId) => Pump("handleTeamInfoUpdate", teamId);
    public override void handleTeamBrowseTeamsRsp(int ret, List<KTeamInfo_Pack> teams_list) => Pump("handleTeamBrowseTeamsRsp", ret, teams_list);
    public override void handleTeamAppliersRsp(int ret, List<KTeamPartner_Pack> applier_list) => Pump("handleTeamAppliersRsp", ret, applier_list);
    public override void handleFamilyStartBless(int pro_id, int lev, int bless_type, int fight_ability, List<SCardDisplayInfo> display_infos) => Pump("handleFamilyStartBless", pro_id, lev, bless_type, fight_ability, display_infos);
    public override void handleSlotResultCmd(int num, int left_play_num, int left_reset_num, List<PlayerReward> list) => Pump("handleSlotResultCmd", num, left_play_num, left_reset_num, list);
    public override void handleRewardSlotCmd(int ret) => Pump("handleRewardSlotCmd", ret);
    public override void handleGeneralStoryOpenChestCmd(int ret, string scene_name, int field_id, List<PlayerReward> reward) => Pump("handleGeneralStoryOpenChestCmd", ret, scene_name, field_id, reward);
    public override void handleDungeonMatchWaiting(int ret) => Pump("handleDungeonMatchWaiting", ret);
    public override void handleDungeonInfo(int ret) => Pump("handleDungeonInfo", ret);
    public override void handleDungeonStartGame(int ret) => Pump("handleDungeonStartGame", ret);
    public override void handleDungeonWarriorsSync() => Pump("handleDungeonWarriorsSync");
    public override void handleDungeonMonstersSync() => Pump("handleDungeonMonstersSync");
    public override void handleDungeonRuneUseRsp(int ret, Int64 p_id) => Pump("handleDungeonRuneUseRsp", ret, p_id);
    public override void handleDungeonRuneUseShow(Int64 src, Int64 des, int item) => Pump("handleDungeonRuneUseShow", src, des, item);
    public override void handleDungeonCancelMatchRsp(int ret, int teamId) => Pump("handleDungeonCancelMatchRsp", ret, teamId);
    public override void handleDungeonCancelMatchReason(int ret, int teamId, Int64 p_id) => Pump("handleDungeonCancelMatchReason", ret, teamId, p_id);
    public override void handleDungeonLockMonsterRsp(int ret, int dungeonId, int monsterPos, int lockInterval) => Pump("handleDungeonLockMonsterRsp", ret, dungeonId, monsterPos, lockInterval);
    public override void handleDungeonFightMonsterRsp(int ret, int dungeonId, int monsterPos) => Pump("handleDungeonFightMonsterRsp", ret, dungeonId, monsterPos);
    public override void handleDungeonFightBossRsp(int ret) => Pump("handleDungeonFightBossRsp", ret);
    public override void handleDungeonWarriorRevive(Int64 p_id) => Pump("handleDungeonWarriorRevive", p_id);
    /// <summary>
    /// The monster and boss results share dungeonId and a long p_id, followed by the monster's
    /// position or the damage value.
    /// </summary>
    public override void handleDungeonFightMonsterResult(int dungeonId, long p_id, int monsterPos) => Pump("handleDungeonFightMonsterResult", dungeonId, p_id, monsterPos);
    public override void handleDungeonFightBossResult(int dungeonId, long p_id, int damageVal) => Pump("handleDungeonFightBossResult", dungeonId, p_id, damageVal);
    public override void handleDungeonQueryRsp(int ret) => Pump("handleDungeonQueryRsp", ret);
    public override void handlePersonalLineupRsp(int ret) => Pump("handlePersonalLineupRsp", ret);
    public override void handleDungeonShowLotteryRsp(int count, List<PlayerReward> reward_list) => Pump("handleDungeonShowLotteryRsp", count, reward_list);
    public override void handleDungeonLotteryRsp(int index, PlayerReward reward) => Pump("handleDungeonLotteryRsp", index, reward);
    public override void handleDungeonLotteryCoinChange(Int64 coin) => Pump("handleDungeonLotteryCoinChange", coin);
    public override void handleDungeonReward(Dungeon_Stats stats) => Pump("handleDungeonReward", stats);
    public override void handlePingRsp(double dv) => Pump("handlePingRsp", dv);
    public override void handleActivitySortIndex(Dictionary<int, ActivityInfo> activitySortMap) => Pump("handleActivitySortIndex", activitySortMap);
    public override void handleDealCards(int deal_card_times_, int cost, int code) => Pump("handleDealCards", deal_card_times_, cost, code);
    public override void handleTRankedArenaWorship(Int64 worship_val, Int64 p_id) => Pump("handleTRankedArenaWorship", worship_val, p_id);
    public override void handleWorshipReward(int RewardType, int RewardID, int RewardNum) => Pump("handleWorshipReward", RewardType, RewardID, RewardNum);
    public override void handleRankedArenaWorship(Int64 worship_val, Int64 p_id, int RewardType, int RewardID, int RewardNum, int RewardFlag) => Pump("handleRankedArenaWorship", worship_val, p_id, RewardType, RewardID, RewardNum, RewardFlag);
    public override void handleRankedArenaWorshipNum(int worship_num) => Pump("handleRankedArenaWorshipNum", worship_num);
    public override void handleRankedArenaDeclaration(string declaration_val) => Pump("handleRankedArenaDeclaration", declaration_val);
    public override void handleRankedArenaSignature(string signature_val) => Pump("handleRankedArenaSignature", signature_val);
    /// <summary>
    /// The challenge list carries a nested Dictionary&lt;Int64, Dictionary&lt;int,
    /// ChallegeCardInfo&gt;&gt; after the list, keyed first by a long id and then by an int.
    /// </summary>
    public override void handleRankedArenaChallengeList(List<SChallegeInfo> ch_list, Dictionary<Int64, Dictionary<int, ChallegeCardInfo>> cd_dictionary) => Pump("handleRankedArenaChallengeList", ch_list, cd_dictionary);
    public override void handleNetConnectFail() => Pump("handleNetConnectFail");
    /// <summary>
    /// Sends one or two events: the general one for any activity type, then one more only for
    /// BattleTrials, WingPower or PlayPoint; another type sends the general event alone.
    /// BattleTrials and WingPower drop activity_type from the second event, while PlayPoint keeps
    /// it in front.
    /// </summary>
    public override void handleCompetitiveActivityInfo(int activity_type, int state_, long end_time, List<SActivityReward> items)
    {
        Pump("handleCompetitiveActivityInfo", activity_type, state_, end_time, items);
        // The event screens read their own activity's info under their own names.
        if (activity_type == (int)ActivityType.BattleTrials) Pump("HandleBattleTrialsStatusCmd", state_, end_time, items);
        else if (activity_type == (int)ActivityType.WingPower) Pump("HandleSportsGiftStatusCmd", state_, end_time, items);
        else if (activity_type == (int)ActivityType.PlayPoint) Pump("handlePlayPointInfo", activity_type, state_, end_time, items);
    }
    /// <summary>
    /// For BattleTrials and WingPower the reward answer goes out a second time under the screen's
    /// name; PlayPoint and any other type send only the general event.
    /// </summary>
    public override void handleGetActivityReward(int activity_type, int index, int opr)
    {
        Pump("handleGetActivityReward", activity_type, index, opr);
        // The second event keeps only index and opr, dropping activity_type, since each name
        // already stands for one activity.
        if (activity_type == (int)ActivityType.BattleTrials) Pump("HandleBattleTrialsRewardCmd", index, opr);
        else if (activity_type == (int)ActivityType.WingPower) Pump("HandleSportsGiftRewardCmd", index, opr);
    }
    /// <summary>
    /// Only PlayPoint sends a second event, carrying the item alone without activity_type.
    /// </summary>
    public override void handleSendItemState(int activity_type, SActivityReward item)
    {
        Pump("handleSendItemState", activity_type, item);
        if (activity_type == (int)ActivityType.PlayPoint) Pump("handlePlayPointItemRefresh", item);
    }
    /// <summary>
    /// The whole ShareAGiftData goes out under the callback's own name first, and then the current
    /// activity's fields and the reward info go out as a second event.
    /// </summary>
    public override void handleShareAGiftAllInfo(ShareAGiftData atd, int cur_gift_status)
    {
        Pump("handleShareAGiftAllInfo", atd, cur_gift_status);
        // ShareGiftMgr reads the activity's fields one by one.
        ActData act = atd.cur_act_info;
        // The second event's order is act_id, open_flag, begin_time, end_time, remain_time, then
        // atd.reward_info, with the status last; the general event has already gone out before
        // cur_act_info is read.
        Pump("HandleShareGiftStatusCmd", act.act_id, act.open_flag, act.begin_time, act.end_time, act.remain_time, atd.reward_info, cur_gift_status);
    }
    /// <summary>
    /// Both events carry the same single status.
    /// </summary>
    public override void handleShareAGiftStatus(int cur_gift_status)
    {
        Pump("handleShareAGiftStatus", cur_gift_status);
        Pump("HandleShareGiftRewardCmd", cur_gift_status);
    }
    public override void handleSpurtInfo(int activity_type, int state_, long end_time, List<SActivityReward> items) => Pump("handleSpurtInfo", activity_type, state_, end_time, items);
    // The recharge sprint, the single consume and the daily VIP screens read their activity's
    // answers under their own names.
    public override void handleSpurtRewardRet(int index, int opr_ret)
    {
        // index comes before opr_ret in both events.
        Pump("handleSpurtRewardRet", index, opr_ret);
        Pump("handleSpurtItemOperate", index, opr_ret);
    }
    public override void freshItemsComplete(List<SActivityReward> items)
    {
        Pump("freshItemsComplete", items);
        Pump("handleSpurtItemRefresh", items);
    }
    /// <summary>
    /// Single consume answers feed the cost-return screen's events (handle_CE_CostReturn...).
    /// </summary>
    public override void handleSynSingleConsumeStat(int activityId, int activityType, int actStat, long endTime, List<SActivityReward> list)
    {
        Pump("handleSynSingleConsumeStat", activityId, activityType, actStat, endTime, list);
        // The second event drops activityId and keeps activityType, actStat, endTime and the list
        // in order.
        Pump("handle_CE_CostReturnInfo", activityType, actStat, endTime, list);
    }
    /// <summary>
    /// The second event keeps only guid; activityId and activityType go with the general event
    /// alone.
    /// </summary>
    public override void handleSingleConsumeReward(int activityId, int activityType, int guid)
    {
        Pump("handleSingleConsumeReward", activityId, activityType, guid);
        Pump("handle_CE_CostReturnItemOperate", guid);
    }
    public override void handleSynSingleConsumeUnit(SActivityReward unitStat)
    {
        Pump("handleSynSingleConsumeUnit", unitStat);
        Pump("handle_CE_CostReturnItemRefresh", unitStat);
    }
    /// <summary>
    /// The daily VIP answers follow the single consume's pattern, feeding the VIP-day events: the
    /// info drops activityId.
    /// </summary>
    public override void handleSynDailyVipStat(int activityId, int activityType, int actStat, long endTime, List<SActivityReward> list)
    {
        Pump("handleSynDailyVipStat", activityId, activityType, actStat, endTime, list);
        Pump("handle_CE_VipDayInfo", activityType, actStat, endTime, list);
    }
    /// <summary>
    /// The VIP-day operate event keeps only guid, and the unit refresh below passes the unit stat
    /// unchanged.
    /// </summary>
    public override void handleDailyVipReward(int activityId, int activityType, int guid)
    {
        Pump("handleDailyVipReward", activityId, activityType, guid);
        Pump("handle_CE_VipDayItemOperate", guid);
    }
    public override void handleSynDailyVipUnit(SActivityReward unitStat)
    {
        Pump("handleSynDailyVipUnit", unitStat);
        Pump("handle_CE_VipDayItemRefresh", unitStat);
    }
    /// <summary>
    /// The discount's times come as two strings, begin_time and end_time, with leftTime as a long.
    /// </summary>
    public override void handleShopDiscountTimeInfo(string begin_time, string end_time, long leftTime) => Pump("handleShopDiscountTimeInfo", begin_time, end_time, leftTime);
    public override void handleTimeLimitDiscountReaminTimes(int reamin_times) => Pump("handleTimeLimitDiscountReaminTimes", reamin_times);
    // The lobby reads whether the lucky cat runs third, and whether the snatch runs (state 1) sixth.
    public override void handleFortueCateSimpleInfo(bool bActivityOpen, int limitType, long beginTime, long endTime, long currentTime) => Pump("handleFortueCateSimpleInfo", limitType, beginTime, bActivityOpen, endTime, currentTime);
    public override void handleFortueCateDetailInfo(FontuneCatInfo fcInfo) => Pump("handleFortueCateDetailInfo", fcInfo);
    public override void handleBuyFortueCate(int ret, int failedType, int fortune_index, int current_diamond) => Pump("handleBuyFortueCate", ret, failedType, fortune_index, current_diamond);
    public override void handleEnhancePromotion(int open, long start_time, long end_time, long remainTime, List<int> subIDs) => Pump("handleEnhancePromotion", open, start_time, end_time, remainTime, subIDs);
    public override void handleEnhancePromotionRatio(int type, int ratio) => Pump("handleEnhancePromotionRatio", type, ratio);
    public override void handleTimeLimitDiscountStatus(STimeLimitDiscountStatus status) => Pump("handleTimeLimitDiscountStatus", status);
    public override void handleTimeLimitDiscountData(STimeLimitDiscountData data) => Pump("handleTimeLimitDiscountData", data);
    public override void handleRedPacketRebate(int stage, int subID, int cur_day, long remainTime, List<SRedPacketRebateDayData> rebates) => Pump("handleRedPacketRebate", stage, subID, cur_day, remainTime, rebates);
    public override void handleDrawRedPacketRebateReward(int error, int day) => Pump("handleDrawRedPacketRebateReward", error, day);
    /// <summary>
    /// The single and multi snatch answers share ret, lucky_value and be_final; the single passes
    /// one PlayerReward, the multi a list.
    /// </summary>
    public override void handleSnatchAwardSingleRespone(int ret, int lucky_value, int be_final, PlayerReward player_reward) => Pump("handleSnatchAwardSingleRespone", ret, lucky_value, be_final, player_reward);
    public override void handleSnatchAwardMultiRespone(int ret, int lucky_value, int be_final, List<PlayerReward> player_rewards) => Pump("handleSnatchAwardMultiRespone", ret, lucky_value, be_final, player_rewards);
    public override void handleSnatchBoxRespone(int ret, List<PlayerReward> player_rewards) => Pump("handleSnatchBoxRespone", ret, player_rewards);
    /// <summary>
    /// activity_state keeps its second place and is also sent as a bool sixth: a state of 1 sends
    /// true there, and a state of 0 or 2 sends false. current_time and lucky_value follow it.
    /// </summary>
    public override void handleSnatchSimpleInfoRespone(int activity_id, int activity_state, int snatch_times, long activity_begin_time, long activity_end_time, long current_time, int lucky_value) => Pump("handleSnatchSimpleInfoRespone", activity_id, activity_state, snatch_times, activity_begin_time, activity_end_time, activity_state == 1, current_time, lucky_value);
    public override void handleSnatchAwardInfoRespone(SnatchAwardInfo saInfo) => Pump("handleSnatchAwardInfoRespone", saInfo);
    // The group-buy screen and the lobby's group-buy button read the answers under their own names.
    public override void handleGetGroupPurchaseInfo(Int64 time, List<GroupPurchaseRecord> record)
    {
        Pump("handleGetGroupPurchaseInfo", time, record);
        Pump("HandleGrouponStatusCmd", time, record);
    }
    /// <summary>
    /// Both purchase events carry index before the record.
    /// </summary>
    public override void handleBuyGroupPurchaseItem(int index, GroupPurchaseRecord record)
    {
        Pump("handleBuyGroupPurchaseItem", index, record);
        Pump("HandleGrouponRewardCmd", index, record);
    }
    /// <summary>
    /// Both events carry state then id, in the core's order.
    /// </summary>
    public override void handleSendGroupPuchase(int state, int id)
    {
        Pump("handleSendGroupPuchase", state, id);
        Pump("handleGrouponSimpleInfo", state, id);
    }
    public override void handleDropRankActivityInfo(int state, int activity_id, long begin_time, long expire_time, long end_time, long remain_time, int gather_item_sid, int cur_item_num, List<SDropRankItem> items) => Pump("handleDropRankActivityInfo", state, activity_id, begin_time, expire_time, end_time, remain_time, gather_item_sid, cur_item_num, items);
    public override void handleGetDropRankActivityReward(int index, int opr) => Pump("handleGetDropRankActivityReward", index, opr);
    public override void handleDropRankItemData(SDropRankItem item) => Pump("handleDropRankItemData", item);
    public override void handleDropRankInfoChange(int cur_num) => Pump("handleDropRankInfoChange", cur_num);
    public override void handleSeniorChestData(int activity_id_, int can_buy_chest_count_, Int64 activity_end_time_, int total_counts) => Pump("handleSeniorChestData", activity_id_, can_buy_chest_count_, activity_end_time_, total_counts);
    // The premium chest's screen reads its answer under its own name.
    public override void handleSeniorChestRequest(int result, List<PlayerReward> reward_list)
    {
        // result precedes reward_list in both events.
        Pump("handleSeniorChestRequest", result, reward_list);
        Pump("HandleChestRewardCmd", result, reward_list);
    }
    public override void handleDoubleDropActivityData(int open_activity_id_, long activity_begin_time_, long activity_end_time_, int remain_time, int sys_type) => Pump("handleDoubleDropActivityData", open_activity_id_, activity_begin_time_, activity_end_time_, remain_time, sys_type);
    public override void handleWishingTreeInfo(Int64 p_id, HomeLandWishTreeInfo wish_tree_info) => Pump("handleWishingTreeInfo", p_id, wish_tree_info);
    public override void handleWishingTreeBrowseLogs(int ret, int count, List<HomeLandWishTreeLog> logs) => Pump("handleWishingTreeBrowseLogs", ret, count, logs);
    /// <summary>
    /// ret is the wish tree's answer code, which ERetCode reads as 0 for success.
    /// </summary>
    public override void handleDoWishingTree(int ret) => Pump("handleDoWishingTree", ret);
    public override void handleDoWishingTreeRewards(int trigger_type, List<PlayerReward> reward_list) => Pump("handleDoWishingTreeRewards", trigger_type, reward_list);
    public override void handleReqWishingFriendsStat() => Pump("handleReqWishingFriendsStat");
    public override void handleItemExchangeActivityInfo(Int64 countdown, List<SItemExchange> item_exchanges) => Pump("handleItemExchangeActivityInfo", countdown, item_exchanges);
    public override void handleItemExchangeActivityReward(int index, int opr) => Pump("handleItemExchangeActivityReward", index, opr);
    public override void handleTimeLimitGodCardInfo(STimeLimitGodCardInfo info) => Pump("handleTimeLimitGodCardInfo", info);
    /// <summary>
    /// The holiday carnival info goes out as hoildayCarnivalActInfo and the detail as
    /// hoildayCarnivalActCurIndex, names of their own rather than the overrides'.
    /// </summary>
    public override void handleHoildayCarnivalInfo(HoildayActInfo act_info) => Pump("hoildayCarnivalActInfo", act_info);
    public override void handleHoildayDetailInfo(HoildayDeTialInfo detail_info) => Pump("hoildayCarnivalActCurIndex", detail_info);
    /// <summary>
    /// Built as FestiCarnivalServerData with the carnival item's mapping: guid becomes id, status
    /// is cast to ECarnivalTaskStatus, value becomes progress and cur_total_weight becomes point.
    /// </summary>
    public override void HandleHoildayCarnivalItemStatusCmd(int guid, int status, int value, int cur_total_weight) => Pump("HandleHoildayCarnivalItemStatusCmd", new FestiCarnivalServerData { id = guid, state = (ECarnivalTaskStatus)status, progress = value, point = cur_total_weight });
    public override void HandleHoildayCarnivalGlobaleStatusCmd(int system_status, int cur_total_weight, int award_flag, int period_day, int over_cd_time, int overed_times) => Pump("HandleHoildayCarnivalGlobaleStatusCmd", system_status, cur_total_weight, award_flag, period_day, over_cd_time, overed_times);
    public override void HandleHoildayCarnGlobalRewardStatusCmd(int system_status) => Pump("HandleHoildayCarnGlobalRewardStatusCmd", system_status);
    public override void handleShakeHeartAppear() => Pump("handleShakeHeartAppear");
    public override void handleGetShakeReward(PlayerReward reward, int mutiNum, int rec_status, int range_index) => Pump("handleGetShakeReward", reward, mutiNum, rec_status, range_index);
    /// <summary>
    /// Only the Global_reward_flag of CarnivalGlobalInfo goes on, not the whole object.
    /// </summary>
    public override void handleCarnivalGlobalDetailInfo(CarnivalGlobalInfo global_reward_info) => Pump("handleCarnivalGlobalDetailInfo", global_reward_info.Global_reward_flag);
    public override void handleBuyTravelChinaTimes(int result, int buy_times) => Pump("handleBuyTravelChinaTimes", result, buy_times);
    public override void handleChooseTravelChinaReward(int result, int index, int total_round) => Pump("handleChooseTravelChinaReward", result, index, total_round);
    public override void handleRollTravelChinaDice(int result, CTravelChinaData data) => Pump("handleRollTravelChinaDice", result, data);
    /// <summary>
    /// showGuide moves from second to seventh place, after buy_advancedfishingrod_cost, and the
    /// others keep their order: a call (v, g, c1, ub, pub, b1, b2, f) goes out as v, c1, ub, pub,
    /// b1, b2, g, f.
    /// </summary>
    public override void handleFishPondConfiginfo(int vitality, int showGuide, int single_refresh_cost, int vitality_upper_bound, int vitality_possess_upper_bound, int buy_one_vitality_cost, int buy_advancedfishingrod_cost, int free_refresh_rod_times) => Pump("handleFishPondConfiginfo", vitality, single_refresh_cost, vitality_upper_bound, vitality_possess_upper_bound, buy_one_vitality_cost, buy_advancedfishingrod_cost, showGuide, free_refresh_rod_times);
    public override void handleFishingRodInfo(int rod_type, int item_type, int refresh_times) => Pump("handleFishingRodInfo", rod_type, item_type, refresh_times);
    public override void handleFishingRewards(int opr, int reward_id) => Pump("handleFishingRewards", opr, reward_id);
    public override void handleBuyFishPondVitality(int opr) => Pump("handleBuyFishPondVitality", opr);
    /// <summary>
    /// The fortune and consume gifts pass their answers under their own names only, with no second
    /// event such as the single consume and daily VIP answers send.
    /// </summary>
    public override void handleSynFortuneGiftStat(int activityId, int activityType, int actStat, long endTime, List<FortuneGiftUnitStat> list) => Pump("handleSynFortuneGiftStat", activityId, activityType, actStat, endTime, list);
    public override void handleFortuneGiftReward(int activityId, int activityType, int guid) => Pump("handleFortuneGiftReward", activityId, activityType, guid);
    public override void handleSynFortuneGiftUnit(FortuneGiftUnitStat unitStat) => Pump("handleSynFortuneGiftUnit", unitStat);
    public override void handleSynConsumeGiftStat(int activityId, int activityType, int actStat, long endTime, List<ConsumeGiftUnitStat> list) => Pump("handleSynConsumeGiftStat", activityId, activityType, actStat, endTime, list);
    public override void handleConsumeGiftReward(int activityId, int activityType, int guid) => Pump("handleConsumeGiftReward", activityId, activityType, guid);
    public override void handleSynConsumeGiftUnit(ConsumeGiftUnitStat unitStat) => Pump("handleSynConsumeGiftUnit", unitStat);
    public override void handleEquipStrengthen(int ret, int card_id, byte equip_slot, int effect_time) => Pump("handleEquipStrengthen", ret, card_id, equip_slot, effect_time);
    public override void handleEquipStrengthenBreak(int ret, int card_id, byte equip_slot) => Pump("handleEquipStrengthenBreak", ret, card_id, equip_slot);
    public override void handleEquipFeedExp(int ret, int card_id, byte equip_slot) => Pump("handleEquipFeedExp", ret, card_id, equip_slot);
    public override void handleEquipAwaken(int ret, int card_id, byte equip_slot) => Pump("handleEquipAwaken", ret, card_id, equip_slot);
    public override void handleEquipDropStar(int ret, int card_id, byte equip_slot) => Pump("handleEquipDropStar", ret, card_id, equip_slot);
    /// <summary>
    /// The strengthen-all answers carry the slots as a List&lt;byte&gt; instead of one byte slot.
    /// </summary>
    public override void handleEquipStrengthenAll(int ret, int card_id, List<byte> equip_slots) => Pump("handleEquipStrengthenAll", ret, card_id, equip_slots);
    public override void handleEquipStrengthenBreakAll(int ret, int card_id, List<byte> equip_slots) => Pump("handleEquipStrengthenBreakAll", ret, card_id, equip_slots);
    public override void HandlePetDecomposeCmd(int pet_pid, List<PlayerReward> rewards) => Pump("HandlePetDecomposeCmd", pet_pid, rewards);
    public override void HandleAddPetCmd(SGamePet pet) => Pump("HandleAddPetCmd", pet);
    /// <summary>
    /// Pet exp is a float, keyed by pet_sid, while the level, star and awaken changes carry ints.
    /// </summary>
    public override void HandlePetExpChangeCmd(int pet_sid, float exp) => Pump("HandlePetExpChangeCmd", pet_sid, exp);
    public override void HandlePetLevelUpCmd(int pet_sid, int level) => Pump("HandlePetLevelUpCmd", pet_sid, level);
    public override void HandlePetStarUpCmd(int pet_sid, int star_level) => Pump("HandlePetStarUpCmd", pet_sid, star_level);
    public override void HandlePetAwakenRankUpCmd(int pet_sid, int awaken_rank) => Pump("HandlePetAwakenRankUpCmd", pet_sid, awaken_rank);
    public override void HandleDelPetCmd(int pet_sid) => Pump("HandleDelPetCmd", pet_sid);
    public override void HandlePetCombineCardCmd(int card_sid, int pet_sid, byte slot) => Pump("HandlePetCombineCardCmd", card_sid, pet_sid, slot);
    public override void HandlePetUncombineCardCmd(int card_sid, byte slot) => Pump("HandlePetUncombineCardCmd", card_sid, slot);
    public override void HandleActivePetCmd(List<int> pet_pids) => Pump("HandleActivePetCmd", pet_pids);
    public override void HandlePetRenameCmd(int pet_pid, string pet_name) => Pump("HandlePetRenameCmd", pet_pid, pet_name);
    // The recharge gift screen reads the recharge activity's answers under its own names.
    public override void handleRechargeActInfo(int activity_type, int state_, long end_time, List<SActivityReward> items)
    {
        // Both recharge events carry the same four values in the same order, and the reward answer
        // and item refresh below repeat their arguments unchanged.
        Pump("handleRechargeActInfo", activity_type, state_, end_time, items);
        Pump("handle_CE_ChargeInfo", activity_type, state_, end_time, items);
    }
    public override void handleRechargeRewardRet(int index, int opr_ret)
    {
        Pump("handleRechargeRewardRet", index, opr_ret);
        Pump("handle_CE_ChargeItemOperate", index, opr_ret);
    }
    public override void freshRechargeActItems(List<SActivityReward> items)
    {
        Pump("freshRechargeActItems", items);
        Pump("handle_CE_ChargeItemRefresh", items);
    }
    public override void handleShopDiscountStat(byte shoptype) => Pump("handleShopDiscountStat", shoptype);
    public override void handlePlayerLotteryLimitUpdate() => Pump("handlePlayerLotteryLimitUpdate");
    public override void handleDropItemsActivityInfo(Int64 countdown, int item_id, int ItemCnt, List<SActivityDropItemsInfo> exchange_items) => Pump("handleDropItemsActivityInfo", countdown, item_id, ItemCnt, exchange_items);
    /// <summary>
    /// index and opr_ret travel as bytes between the remaining count and the exchange list.
    /// </summary>
    public override void handleDropRewardInfo(int ItemRemainCnt, byte index, byte opr_ret, List<SActivityDropItemsInfo> ret_exchanges) => Pump("handleDropRewardInfo", ItemRemainCnt, index, opr_ret, ret_exchanges);
    public override void handleDropRedTipsFresh(bool redTipsFresh) => Pump("handleDropRedTipsFresh", redTipsFresh);
    public override void handleLoginQueueInfo(int pos) => Pump("handleLoginQueueInfo", pos);
    // The welfare hub reads one updated activity type, as an int, an event.
    public override void handleCommerceConfigFileHotUpdate(string filename, List<byte> actTypeList)
    {
        // An empty list sends no event, and a repeated type sends its event again: [3, 3, 7] sends
        // three events, (3, filename), (3, filename) and (7, filename), each byte widened to int.
        foreach (byte actType in actTypeList) Pump("handleCommerceConfigFileHotUpdate", (int)actType, filename);
    }
    /// <summary>
    /// Ten values in the core's order, the two times as longs and reward_list last.
    /// </summary>
    public override void handleSelectGiveActivity(int state_, long left_time, long end_time, int act_id, int money, int inter_type, int today_selected, int tomor_selected, int result, List<PlayerReward> reward_list) => Pump("handleSelectGiveActivity", state_, left_time, end_time, act_id, money, inter_type, today_selected, tomor_selected, result, reward_list);
    public override void handleBackflowCreditChange(int value) => Pump("handleBackflowCreditChange", value);
    public override void handleFriendCallback(int result, string open_id, string key) => Pump("handleFriendCallback", result, open_id, key);
    public override void handleFriendBind(int result, string open_id) => Pump("handleFriendBind", result, open_id);
    public override void handleFriendBindQueryResult(string open_id, string player_name, int level, int head_icon) => Pump("handleFriendBindQueryResult", open_id, player_name, level, head_icon);
    public override void handleBackflowShopTips(List<string> tips) => Pump("handleBackflowShopTips", tips);
    public override void handleServerOpenDays(int last_days, int days) => Pump("handleServerOpenDays", last_days, days);
    public override void handleBackFlowReqRward(List<SBackflowAwardInfo> info) => Pump("handleBackFlowReqRward", info);
    public override void handleBackFlowPrivilegeState(byte guid, byte state) => Pump("handleBackFlowPrivilegeState", guid, state);
    public override void handleBackflowSynState() => Pump("handleBackflowSynState");
    public override void handleBackFlowEndState(int is_open) => Pump("handleBackFlowEndState", is_open);
    public override void handleBackFlowCsvUpdate() => Pump("handleBackFlowCsvUpdate");
    public override void handleResetRealNameFlag()
    {
        // The lobby shows the real-name button to an unchecked player once the server has sent the flag.
        LobbySys.SetHasReceiveResetRealNameFlag(true);
        // The flag is set before the event goes out, so it is already true when the event's
        // listeners run.
        Pump("handleResetRealNameFlag");
    }
    public override void handleRealNameRewards(List<PlayerReward> rewards) => Pump("handleRealNameRewards", rewards);
    public override void handleActivateCodeExchange(E_ActivateCodeExchangeErrorType rtCode, List<PlayerReward> rewards) => Pump("handleActivateCodeExchange", rtCode, rewards);
    public override void handlePlatformComment() => Pump("handlePlatformComment");
    public override void handleXGModifySwitchRsp(int ret) => Pump("handleXGModifySwitchRsp", ret);
    public override void handleXGRequestSwitchRsp(List<int> rewards) => Pump("handleXGRequestSwitchRsp", rewards);
    public override void handleConquerSyncInfo() => Pump("handleConquerSyncInfo");
    public override void handleConquerJoin(int ret) => Pump("handleConquerJoin", ret);
    public override void handleConquerGetFormation(int ret) => Pump("handleConquerGetFormation", ret);
    /// <summary>
    /// stage is narrowed from int to byte, the type the listeners read; a stage of 3 stays 3, while
    /// 256 would arrive as 0 in an unchecked context.
    /// </summary>
    public override void handleConquerGetConqueror(int ret, int stage, ConquerorInfo conqueror, ConquerFormation formation) => Pump("handleConquerGetConqueror", ret, (byte)stage, conqueror, formation);
    public override void handleConquerEmbattle(int ret) => Pump("handleConquerEmbattle", ret);
    public override void handleConquerBeginElim() => Pump("handleConquerBeginElim");
    public override void handleConquerEndElim() => Pump("handleConquerEndElim");
    public override void handleConquerBeginPeak() => Pump("handleConquerBeginPeak");
    public override void handleConquerEndPeak() => Pump("handleConquerEndPeak");
    /// <summary>
    /// The round's begin casts the EConquerStage to int, while its end below passes the enum
    /// itself, so the two events carry the stage in different types.
    /// </summary>
    public override void handleConquerBeginRound(EConquerStage stage, byte round, int battleId) => Pump("handleConquerBeginRound", (int)stage, round, battleId);
    public override void handleConquerEndRound(EConquerStage stage, byte round, int battleId) => Pump("handleConquerEndRound", stage, round, battleId);
    public override void handleConquerStartBattle(int battleId) => Pump("handleConquerStartBattle", battleId);
    public override void handleConquerSyncBattleInfo(int ret, int battleId) => Pump("handleConquerSyncBattleInfo", ret, battleId);
    public override void handleConquerDrawReward(int ret, int battleId, List<PlayerReward> rewards) => Pump("handleConquerDrawReward", ret, battleId, rewards);
    public override void handleConquerLogInfo(int log_begin_index, List<SConquerLogInfo> loginfos) => Pump("handleConquerLogInfo", log_begin_index, loginfos);
    public override void handleConquerGetBetInfo(int bet_ret) => Pump("handleConquerGetBetInfo", bet_ret);
    /// <summary>
    /// bet_ret moves to the front: bet_index 2, bet_type 1 and bet_ret 0 go out as 0, 2, 1.
    /// </summary>
    public override void handleConquerBetIn(int bet_index, int bet_type, int bet_ret) => Pump("handleConquerBetIn", bet_ret, bet_index, bet_type);
    /// <summary>
    /// The rank-list answer goes out as handleConquerSyncRankingList, carrying err_code alone.
    /// </summary>
    public override void handleConquerRankList(int err_code) => Pump("handleConquerSyncRankingList", err_code);
    public override void handleConquerShareVideo(int err_code) => Pump("handleConquerShareVideo", err_code);
    public override void handleConquerShopInfo(int err_code, List<SConquerShopInfo> shopItems) => Pump("handleConquerShopInfo", err_code, shopItems);
    public override void handleConquerShopBuy(int err_code, int item_sid) => Pump("handleConquerShopBuy", err_code, item_sid);
    public override void handleConquerSyncPeakInfo(int ret) => Pump("handleConquerSyncPeakInfo", ret);
    public override void handleQueryQQGroupInfo(int result) => Pump("handleQueryQQGroupInfo", result);
    public override void handleBindQQGroupResp(int result) => Pump("handleBindQQGroupResp", result);
    public override void handleUnbindQQGroup(int result) => Pump("handleUnbindQQGroup", result);
    /// <summary>
    /// The net connect and reconnect answers carry the client id like HandleConnectOKCmd and
    /// HandleReconnectOKCmd, under names of their own.
    /// </summary>
    public override void handleNetConnectOK(int client_id) => Pump("handleNetConnectOK", client_id);
    public override void handleNetReconnectOK(int client_id) => Pump("handleNetReconnectOK", client_id);
}
