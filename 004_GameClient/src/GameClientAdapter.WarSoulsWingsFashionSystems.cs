/*
 * Static handlers take war soul, wings, fashion, god-activity score, lock list, anti data and
 * system open/close messages for one client picked by client_id. They update that client's bags
 * and lists, then pass the event on to the matching GameClient method. Objects that span several
 * messages are built up in shared static staging fields: a Begin handler creates or resets the
 * staging object or inst-id list, attribute, prop and effect handlers fill it, and a commit
 * handler stores it in the client's bag, so one object's messages must come in that order and must
 * not interleave with another's. Every handler returns quietly when getGameClient gives null, and
 * catches and logs any exception at EGameLogLevel_0 so none escapes. Unmanaged data comes as
 * IntPtr values or fixed-size int arrays and is copied into managed objects with
 * Marshal.PtrToStructure.
 */
using UnityEngine;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

internal partial class GameClientAdapter
{   
    
   /// <summary>
   /// Starts staging a war soul: builds a fresh playerWarSoul from the level and "full" bytes and
   /// stores it in the static accept_player_war_soul. Later HandleSetPlayerWarSoulAttriCmd calls
   /// fill its attribute maps, and handleSetOneWarSoul, handleSetOneWarSoulState or
   /// handleActiveWarSoulSuc put it into the bag.
   /// </summary>
   static void HandleBeginAcceptPlayerWarSoulCmd(int client_id, int id, byte star_level, byte strengthen_level, byte awaken_level, byte star_full , byte strengthen_full , byte awaken_full)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            // The existing bag entry for this id is dropped now, not at commit. Until a commit
            // handler runs, the client's all_war_soul_ has no entry for id at all.
            if (client.war_soul_bag_.all_war_soul_.ContainsKey(id))
            {
                client.war_soul_bag_.all_war_soul_.Remove(id);
            }

            // A new object is allocated rather than the previous one being reset. Any war soul
            // already committed to the bag keeps its own attribute maps and is not changed by the
            // coming attribute messages.
            accept_player_war_soul = new GameClient.playerWarSoul();
            accept_player_war_soul.id_ = id;
            accept_player_war_soul.star_level_ = star_level;
            accept_player_war_soul.strengthen_level_ = strengthen_level;
            accept_player_war_soul.awaken_level_ = awaken_level;
            accept_player_war_soul.star_full_ = star_full;
            accept_player_war_soul.strengthen_full_ = strengthen_full;
            accept_player_war_soul.awaken_full_ = awaken_full;
            
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleBeginAcceptPlayerWarSoulCmd {0}", id));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Adds one attribute pair to the staged war soul. The type byte is cast to EWarSoulAttriType
   /// and chooses which of four maps gets the pair. When no Begin has run yet
   /// (accept_player_war_soul null), the message is dropped.
   /// </summary>
   static void HandleSetPlayerWarSoulAttriCmd(int client_id, int attri_index , int attri_value , byte value_type , byte type)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_player_war_soul != null)
            {
                // The pair is built before the switch, so a type byte that matches none of the
                // four cases builds a pair that is then thrown away.
                GameClient.SAttriPair attri_pair = new GameClient.SAttriPair();
            attri_pair.attri_index_ = attri_index;
            attri_pair.attri_value_ = attri_value;
            attri_pair.value_type_ = value_type; 

                switch ((GameClient.EWarSoulAttriType)type)
                {
                    case GameClient.EWarSoulAttriType.EWarSoulAttriType_StarUp:
                        // Each map holds at most one pair per attri_index, and a later message
                        // with the same index replaces the earlier pair. For example, two StarUp
                        // messages for index 5 with values 10 and then 12 leave only the value 12.
                        if (accept_player_war_soul.star_attri_map_.ContainsKey(attri_index))
                        {
                            accept_player_war_soul.star_attri_map_.Remove(attri_index);
                        }
                        accept_player_war_soul.star_attri_map_[attri_index] = attri_pair;
                        break;
                    case GameClient.EWarSoulAttriType.EWarSoulAttriType_Strengthen:
                        if (accept_player_war_soul.strengthen_attri_map_.ContainsKey(attri_index))
                        {
                            accept_player_war_soul.strengthen_attri_map_.Remove(attri_index);
                        }
                        accept_player_war_soul.strengthen_attri_map_[attri_index] = attri_pair;
                        break;
                    case GameClient.EWarSoulAttriType.EWarSoulAttriType_StarAwaken:
                        if (accept_player_war_soul.star_awaken_attri_map_.ContainsKey(attri_index))
                        {
                            accept_player_war_soul.star_awaken_attri_map_.Remove(attri_index);
                        }
                        accept_player_war_soul.star_awaken_attri_map_[attri_index] = attri_pair;
                        break;
                    case GameClient.EWarSoulAttriType.EWarSoulAttriType_StrengthenAwaken:
                        if (accept_player_war_soul.strengthen_awaken_attri_map_.ContainsKey(attri_index))
                        {
                            accept_player_war_soul.strengthen_awaken_attri_map_.Remove(attri_index);
                        }
                        accept_player_war_soul.strengthen_awaken_attri_map_[attri_index] = attri_pair;
                        break;
                    // Other type values, including the resonance types that handleResonanceWarSoul
                    // uses, leave every map as it was.
                    default:
                        break;
                }
                
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Starts staging a wings item. One SWingBaseInfo is read from the unmanaged pointer and copied
   /// field by field into a new PlayerWings held in accept_player_wings. HandleFashionPropsCmd and
   /// the effect handlers with a tag other than 1 then fill it, and HandleAddWingsCmd or
   /// HandleFuseWingsCmd commit it.
   /// </summary>
   static void HandleBeginAcceptPlayerWingsCmd(int client_id, IntPtr data)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            GameClient.SWingBaseInfo baseInfo = (GameClient.SWingBaseInfo)Marshal.PtrToStructure(data, typeof(GameClient.SWingBaseInfo));
            // When this returns early, accept_player_wings still refers to whatever was staged
            // before.
            if (baseInfo == null)
            {
                return;
            }
            accept_player_wings = new PlayerWings();
            accept_player_wings.inst_id_ = baseInfo.inst_id_;
            accept_player_wings.guid_ = baseInfo.guid_;
            accept_player_wings.state_ = baseInfo.state_;
            accept_player_wings.equip_index_ = baseInfo.equip_index_;
            accept_player_wings.expire_time_ = baseInfo.expire_time_;
            // The three war-soul fields of the base info go into the nested add_war_soul_ object,
            // not onto the wings itself.
            accept_player_wings.add_war_soul_.effect_id_ = baseInfo.war_soul_effect_id_;
            accept_player_wings.add_war_soul_.add_war_soul_ = baseInfo.war_soul_add_value_;
            accept_player_wings.add_war_soul_.order_ = baseInfo.war_soul_order_;
            accept_player_wings.b_gem_ = baseInfo.b_gem_;
            accept_player_wings.source_ = baseInfo.source_;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleBeginAcceptPlayerWingsCmd {0}", baseInfo.inst_id_));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Starts a wings batch by emptying the shared accept_appearace_inst_id list, which
   /// HandleAddWingsCmd with is_array 1 then appends to, and which HandleAddWingsArrayCmd or
   /// HandleBuyWingsArrayCmd hands to the client.
   /// </summary>
   static void HandleBeginAcceptPlayerWingsArrayCmd(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            // The list is cleared, not swapped for a new one. Any code still holding the reference
            // from an earlier batch therefore sees it emptied. The list is created only the first
            // time.
            if (accept_appearace_inst_id != null)
            {
                accept_appearace_inst_id.Clear();
            }
            else
            {
                accept_appearace_inst_id = new List<int>();
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Resets the same accept_appearace_inst_id list that the wings batch uses, so a fashion batch
   /// and a wings batch share one list and must not overlap in time. HandleAddFashionArrayCmd
   /// consumes it.
   /// </summary>
   static void HandleBeginAcceptPlayerFashionArrayCmd(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (accept_appearace_inst_id != null)
            {
                accept_appearace_inst_id.Clear();
            }
            else
            {
                accept_appearace_inst_id = new List<int>();
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Resets the list that gathers wings inst ids sent with is_array 2 in HandleAddWingsCmd. It is
   /// created on first use and cleared in place afterwards.
   /// </summary>
   static void HandleBeginAcceptPlayerFashionSucArrayCmd(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (accept_suc_appearace_inst_id != null)
            {
                accept_suc_appearace_inst_id.Clear();
            }
            else
            {
                accept_suc_appearace_inst_id = new List<int>();
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Resets the list that gathers wings inst ids sent with is_array 3 in HandleAddWingsCmd. It is
   /// created on first use and cleared in place afterwards.
   /// </summary>
   static void HandleBeginAcceptPlayerFashionFaileArrayCmd(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (accept_faile_appearace_inst_id != null)
            {
                accept_faile_appearace_inst_id.Clear();
            }
            else
            {
                accept_faile_appearace_inst_id = new List<int>();
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Replaces the whole prop set of the staged item: tag 1 means the staged fashion, and any other
   /// tag value means the staged wings. The target's props_ is cleared, then count structures are
   /// read from the pros pointers and keyed by pro_index_.
   /// </summary>
   static void HandleFashionPropsCmd(int client_id, byte tag, IntPtr[] pros, int count)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (1 == tag)
            {
                if (accept_player_fashion != null)
                {
                    accept_player_fashion.props_.Clear();
                    // count must not be larger than pros.Length. A repeated pro_index_ makes Add
                    // throw. In either case the catch logs the error and props_ keeps only the
                    // entries added before that point.
                    for (int i = 0; i < count; ++i)
                    {
                        GameClient.SProInfo proInfo = (GameClient.SProInfo)Marshal.PtrToStructure(pros[i], typeof(GameClient.SProInfo));
                        DisplayPropValueSpecific prop = new DisplayPropValueSpecific();
                        prop.Prop_value_ = proInfo.pro_value_;
                        prop.Prop_index_ = proInfo.pro_index_;
                        accept_player_fashion.props_.Add(proInfo.pro_index_, prop);
                    }
                }
            }
            else
            {
                // Tag values 0, 2 and all others land here, so only the exact value 1 selects
                // fashion.
                if (accept_player_wings != null)
                {
                    accept_player_wings.props_.Clear();
                    for (int i = 0; i < count; ++i)
                    {
                        GameClient.SProInfo proInfo = (GameClient.SProInfo)Marshal.PtrToStructure(pros[i], typeof(GameClient.SProInfo));
                        DisplayPropValueSpecific prop = new DisplayPropValueSpecific();
                        prop.Prop_value_ = proInfo.pro_value_;
                        prop.Prop_index_ = proInfo.pro_index_;
                        accept_player_wings.props_.Add(proInfo.pro_index_, prop);
                    }
                }
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Records the state for one god-activity score in accept_player_god_act_score, overwriting any
   /// earlier state for the same score. When that dictionary is null nothing is stored, but the log
   /// line is still written.
   /// </summary>
   static void HandlePlayerGodActScoreCmd(int client_id, int score, int state)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (accept_player_god_act_score != null)
            {
                accept_player_god_act_score[score] = state;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePlayerGodActScoreCmd {0} {1}", score, state));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Adds an all-skill effect to the staged fashion (tag 1) or wings (other tags), keyed by
   /// effect_skill_index, so a repeat index replaces the earlier effect. The first size entries of
   /// ids become the card id list.
   /// </summary>
   static void HandleFashionPropsAddAllSkillCmd(int client_id, byte tag, int effect_skill_index, int add_value, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] int[] ids, byte order)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (1 == tag)
            {
                if (accept_player_fashion != null)
                {
                    DisplayEffectALLSkill effect = new DisplayEffectALLSkill();
                    effect.effect_id_ = effect_skill_index;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    // size picks how many of the marshalled ids are used. For example, size 3
                    // copies ids[0], ids[1] and ids[2] and skips the rest. A size above the
                    // array's length throws inside the loop, and the effect is then not stored.
                    for (int i = 0; i < size; ++i)
                    {
                        effect.ods_card_ids_.Add(ids[i]);
                    }
                    // Nothing is stored when the chosen staged object is null, so an effect that
                    // arrives before its Begin message is lost.
                    accept_player_fashion.add_all_skill_[effect_skill_index] = effect;
                }
            }
            else
            {
                if (accept_player_wings != null)
                {
                    DisplayEffectALLSkill effect = new DisplayEffectALLSkill();
                    effect.effect_id_ = effect_skill_index;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    for (int i = 0; i < size; ++i)
                    {
                        effect.ods_card_ids_.Add(ids[i]);
                    }
                    accept_player_wings.add_all_skill_[effect_skill_index] = effect;
                }
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Adds an attribute effect, with a float add_value and a value_type, to the staged fashion (tag
   /// 1) or wings (other tags), keyed by effect_id. Card ids are copied the same way as in
   /// HandleFashionPropsAddAllSkillCmd: the first size entries, with a size too large throwing
   /// before the store.
   /// </summary>
   static void HandleFashionPropsAddEffectAttrisCmd(int client_id, byte tag, int effect_id, int attri_id, int value_type, float add_value, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] int[] ids, byte order)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (1 == tag)
            {
                if (accept_player_fashion != null)
                {
                    DisplayEffectAttri effect = new DisplayEffectAttri();
                    effect.effect_id_ = effect_id;
                    effect.attri_id_ = attri_id;
                    effect.value_type_ = value_type;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    for (int i = 0; i < size; ++i)
                    {
                        effect.ods_card_ids_.Add(ids[i]);
                    }
                    // The indexer overwrites, so the last message for a given effect_id wins.
                    accept_player_fashion.add_attris_[effect_id] = effect;
                }
            }
            else
            {
                if (accept_player_wings != null)
                {
                    DisplayEffectAttri effect = new DisplayEffectAttri();
                    effect.effect_id_ = effect_id;
                    effect.attri_id_ = attri_id;
                    effect.value_type_ = value_type;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    for (int i = 0; i < size; ++i)
                    {
                        effect.ods_card_ids_.Add(ids[i]);
                    }
                    accept_player_wings.add_attris_[effect_id] = effect;
                }
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Adds a single-skill effect (skill_id plus add_value) to the staged fashion (tag 1) or wings
   /// (other tags), keyed by effect_id. Unlike the other effect handlers it carries no card id
   /// list.
   /// </summary>
   static void HandleFashionPropsAddOneSkillCmd(int client_id, byte tag, int effect_id, int skill_id, int add_value, byte order)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (1 == tag)
            {
                if (accept_player_fashion != null)
                {
                    DisplayEffectSpecificSkill effect = new DisplayEffectSpecificSkill();
                    effect.effect_id_ = effect_id;
                    effect.skill_id_ = skill_id;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    accept_player_fashion.add_one_skill_[effect_id] = effect;
                }
            }
            else
            {
                if (accept_player_wings != null)
                {
                    DisplayEffectSpecificSkill effect = new DisplayEffectSpecificSkill();
                    effect.effect_id_ = effect_id;
                    effect.skill_id_ = skill_id;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    accept_player_wings.add_one_skill_[effect_id] = effect;
                }
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Adds a leader attribute effect to the staged fashion (tag 1) or wings (other tags) in
   /// leader_effect_attri_, keyed by effect_id. It uses the same fields as the attribute effect but
   /// no card ids.
   /// </summary>
   static void HandleFashionPropsLeaderEffectAttriCmd(int client_id, byte tag, int effect_id, int attri_id, int value_type, float add_value, byte order)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            if (1 == tag)
            {
                if (accept_player_fashion != null)
                {
                    DisplayEffectAttriLeader effect = new DisplayEffectAttriLeader();
                    effect.effect_id_ = effect_id;
                    effect.attri_id_ = attri_id;
                    effect.value_type_ = value_type;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    accept_player_fashion.leader_effect_attri_[effect_id] = effect;
                }
            }
            else
            {
                if (accept_player_wings != null)
                {
                    DisplayEffectAttriLeader effect = new DisplayEffectAttriLeader();
                    effect.effect_id_ = effect_id;
                    effect.attri_id_ = attri_id;
                    effect.value_type_ = value_type;
                    effect.add_value_ = add_value;
                    effect.order_ = order;
                    accept_player_wings.leader_effect_attri_[effect_id] = effect;
                }
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Commits the staged fashion to the client's Fashion_bag_ and reports the fuse result, with
   /// quality_type and the fashion's id_, to the client. Nothing happens when no fashion is staged.
   /// </summary>
   static void HandleFuseFashionCmd(int client_id, byte quality_type)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_player_fashion != null)
            {
                // The bag gets the staged object itself, so the fashion must be fully built by the
                // prop and effect handlers before this runs.
                client.Fashion_bag_.addPlayerFashion(accept_player_fashion);
                client.HandleFuseFashionCmd(quality_type, accept_player_fashion.id_);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Ends a wings batch by passing the gathered accept_appearace_inst_id list to the client. The
   /// list is passed, not copied, and the count is logged. When no Begin ever created the list, the
   /// call is skipped.
   /// </summary>
   static void HandleAddWingsArrayCmd(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_appearace_inst_id != null)
            {
                client.HandleAddWingsArrayCmd(accept_appearace_inst_id);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAddWingsArrayCmd {0}", accept_appearace_inst_id.Count));
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Ends a fashion batch by passing the shared accept_appearace_inst_id list to the client. It is
   /// the same list the wings batch uses, reset by HandleBeginAcceptPlayerFashionArrayCmd.
   /// </summary>
   static void HandleAddFashionArrayCmd(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_appearace_inst_id != null)
            {
                client.HandleAddFashionArrayCmd(accept_appearace_inst_id);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAddFashionArrayCmd {0}", accept_appearace_inst_id.Count));
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Passes the shared accept_appearace_inst_id list to the client as a bought-wings batch. Only
   /// the callback differs from HandleAddWingsArrayCmd.
   /// </summary>
   static void HandleBuyWingsArrayCmd(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_appearace_inst_id != null)
            {
                client.HandleBuyWingsArrayCmd(accept_appearace_inst_id);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleBuyWingsArrayCmd {0}", accept_appearace_inst_id.Count));
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Passes the length and unmanaged pointer of the anti data to the client as they are. The
   /// adapter reads nothing from the buffer itself, and only the length is logged.
   /// </summary>
   static void handleAntiData(int client_id, int anti_data_len ,IntPtr anti_data)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            client.handleAntiData(anti_data_len, anti_data);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleAntiData {0}",anti_data_len));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Swaps the fashion in equip slot index from old_id to new_id. The state values match
   /// HandleUnequipFashionCmd: 1 for an unequipped fashion, 2 for an equipped one.
   /// </summary>
   static void HandleEquipFashionCmd(int client_id, byte index, int old_id, int new_id, int time_out, int guid_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            
            PlayerFashion old_fashion = null;
            old_fashion = client.Fashion_bag_.getPlayerFashion(old_id);
            if (old_fashion != null)
            {
                // A positive time_out takes the old fashion out of the bag entirely. Otherwise it
                // stays in the bag, marked unequipped.
                if (time_out > 0)
                {
                    client.Fashion_bag_.removePlayerFashion(old_id);
                }
                else
                {
                    old_fashion.state_ = 1;
                }
            }
            PlayerFashion new_fashion = null;
            new_fashion = client.Fashion_bag_.getPlayerFashion(new_id);
            // Slot 1 also sets the player's current fashion id, and does so even when new_id is
            // not in the bag. For example, index 1, old 10, new 20, time_out 0 leaves fashion 10
            // at state 1, player_fashion_id_ at 20, and fashion 20 at state 2 with equip_index_ 1.
            if (index == 1)
            {
                client.player_.player_fashion_id_ = new_id;
            }
            if (new_fashion != null)
            {
                new_fashion.state_ = 2;
                new_fashion.equip_index_ = index;
                client.Fashion_bag_.equipFashion(index, new_id);
            }
            // The client is told about the swap even when neither id was found in the bag.
            client.HandleEquipFashionCmd(index, old_id, new_id, time_out, guid_id);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleEquipFashionCmd {0},{1},{2},{3}", index, old_id, new_id, time_out));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Clears equip slot index: the fashion there goes back to state 1 with equip_index_ 0 and is
   /// dropped from the bag's equip record. An empty slot returns before the client is told, unlike
   /// HandleEquipFashionCmd.
   /// </summary>
   static void HandleUnequipFashionCmd(int client_id, byte index)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            PlayerFashion player_fashion = client.Fashion_bag_.getEquipFashionByIndex(index);
            if (player_fashion == null)
            {
                return;
            }
            player_fashion.state_ = 1;
            player_fashion.equip_index_ = 0;
            client.Fashion_bag_.delEquipFashion(index);

            client.HandleUnequipFashionCmd(index);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUnequipFashionCmd index = {0}", index));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Passes the appearance-stone fuse result to the client unchanged. The log text joins fuse_id
   /// and fuse_num with no separator, so fuse_id 12 and fuse_num 3 log as
   /// "HandleFuseAppearaceStoneCmd 123".
   /// </summary>
   static void HandleFuseAppearaceStoneCmd(int client_id, int fuse_id, int fuse_num, int old_id, int num, int suc)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            client.HandleFuseAppearaceStoneCmd(fuse_id, fuse_num, old_id, num, suc);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFuseAppearaceStoneCmd " + fuse_id + fuse_num, new object[0]));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Builds the list of effect ids for a lock list and passes it to the client. effect_ids is
   /// marshalled as 10 ints, which sets the largest accepted size.
   /// </summary>
   static void HandleLockListCmd(int client_id, byte limit, byte type, int id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] effect_ids)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            List<int> v_effect_ids = new List<int>();
            // A positive limit ignores size and effect_ids and passes size 0 with an empty list.
            if (limit > 0)
            {
                client.HandleLockListCmd(limit, type, id, 0, v_effect_ids);
            }
            else
            {
                if (size > 0)
                {
                    // A size above 10 returns without notifying the client or writing a log line.
                    // A size of zero or less passes an empty list along with the size as given.
                    // For example, limit 0 and size 3 pass effect_ids[0..2] with size 3.
                    if (size > 10)
                    {
                        return;
                    }
                    for (int i = 0; i < size; ++i)
                    {
                        v_effect_ids.Add(effect_ids[i]);
                    }
                }
                client.HandleLockListCmd(limit, type, id, size, v_effect_ids);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleLockListCmd {0},{1}", id, limit));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Applies hair and body colour settings to the fashion with this id. getFashionData(guid) must
   /// find data first, or the handler returns without touching the bag or notifying the client.
   /// </summary>
   static void HandleSetFashionColorCmd(int client_id, int id, int guid, byte state, byte hair_plant_id, int custom_hair_color, byte body_plant_id, int custom_body_color, byte dyeing)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            GameClient.SFashionData fashion_data = client.getFashionData(guid);
            if (fashion_data == null)
            {
                return;
            }
            PlayerFashion player_fashion = null;
            player_fashion = client.Fashion_bag_.getPlayerFashion(id);
            // The fields are overwritten only when the fashion is in the bag. id_, guid_ and
            // state_ are also set from the message here. The client is notified either way.
            if (player_fashion != null)
            {
                player_fashion.id_ = id;
                player_fashion.guid_ = guid;
                player_fashion.state_ = state;
                player_fashion.hair_plant_id_ = hair_plant_id;
                player_fashion.custom_hair_color_ = custom_hair_color;
                player_fashion.body_plant_id_ = body_plant_id;
                player_fashion.custom_body_color_ = custom_body_color;
                player_fashion.dyeing_ = dyeing;
            }
            client.HandleSetFashionColorCmd(id, guid, state, hair_plant_id, custom_hair_color, body_plant_id, custom_body_color, dyeing);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSetFashionColorCmd {0}", id));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Commits the staged wings to wings_bag_, then sorts its inst id by is_array: 1 goes to the
   /// appearance batch list, 2 to the success list, 3 to the failure list, and any other value to
   /// no list.
   /// </summary>
   static void HandleAddWingsCmd(int client_id, byte is_array)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_player_wings != null)
            {
                client.wings_bag_.addPlayerWings(accept_player_wings);

                // Appending needs the matching Begin handler to have created that list. Otherwise
                // the id is skipped without a message, though the wings is still in the bag.
                if (is_array == 1 && accept_appearace_inst_id != null)
                {
                    accept_appearace_inst_id.Add(accept_player_wings.inst_id_);
                }
                if (is_array == 2 && accept_suc_appearace_inst_id != null)
                {
                    accept_suc_appearace_inst_id.Add(accept_player_wings.inst_id_);
                }
                // The else belongs to this test alone, so the client gets its per-item
                // HandleAddWingsCmd call for every is_array value except 3. For example, is_array
                // 2 both appends to the success list and notifies, while 3 only appends.
                if (is_array == 3)
                {
                    if (accept_faile_appearace_inst_id != null)
                    {
                        accept_faile_appearace_inst_id.Add(accept_player_wings.inst_id_);
                    }
                }
                else
                {
                    client.HandleAddWingsCmd(accept_player_wings.inst_id_);
                }
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAddWingsCmd {0}", accept_player_wings.inst_id_));
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Commits the staged wings to wings_bag_ and reports the fuse result, with quality_type and the
   /// wings' inst_id_, to the client. Nothing happens when no wings is staged.
   /// </summary>
   static void HandleFuseWingsCmd(int client_id, byte quality_type)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_player_wings != null)
            {
                client.wings_bag_.addPlayerWings(accept_player_wings);
                client.HandleFuseWingsCmd(quality_type, accept_player_wings.inst_id_);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFuseWingsCmd {0}", accept_player_wings.inst_id_));
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Passes a war soul's condition flags to the client as they are. The adapter keeps no copy of
   /// them.
   /// </summary>
   static void handleSetWarSoulState(int client_id, int id, byte leader_level_can, byte card_quality_can, byte scene_star_all_num_can, byte card_num_can, byte the_sence_can)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            client.handleSetWarSoulState(id, leader_level_can, card_quality_can, scene_star_all_num_can, card_num_can, the_sence_can);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleSetWarSoulState {0}", id));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Passes the closing of all war soul state to the client. Unlike most handlers it writes no log
   /// line on success.
   /// </summary>
   static void handleAllWarSoulStateClose(int client_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            client.handleAllWarSoulStateClose();
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// The two resonance ids are stored in war_soul_bag_ before the client is notified, so the
   /// client's handler sees the new values.
   /// </summary>
   static void handleAllWarSoulState(int client_id, int strengthen_resonance_id, int star_resonance_id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            client.war_soul_bag_.strengthen_resonance_id_ = strengthen_resonance_id;
            client.war_soul_bag_.star_resonance_id_ = star_resonance_id;
            client.handleAllWarSoulState();
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Commits the staged war soul under the id from this message, not under the staged object's
   /// id_, then notifies the client with type and the success and failure times.
   /// </summary>
   static void handleSetOneWarSoul(int client_id, int id ,byte type, int suc_time, int fail_time)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_player_war_soul != null)
            {
                if (client.war_soul_bag_.all_war_soul_.ContainsKey(id))
                {
                    client.war_soul_bag_.all_war_soul_.Remove(id);
                }

                // accept_player_war_soul still points to the object just stored. An attribute
                // message that arrives without a new Begin therefore changes the stored war soul
                // directly.
                client.war_soul_bag_.all_war_soul_[id] = accept_player_war_soul;
                client.handleSetOneWarSoul(id, type ,suc_time, fail_time);

            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Stores the staged war soul under id like handleSetOneWarSoul, but without notifying the
   /// client or writing a log line.
   /// </summary>
   static void handleSetOneWarSoulState(int client_id, int id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_player_war_soul != null)
            {
                if (client.war_soul_bag_.all_war_soul_.ContainsKey(id))
                {
                    client.war_soul_bag_.all_war_soul_.Remove(id);
                }
                client.war_soul_bag_.all_war_soul_[id] = accept_player_war_soul;
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Updates one resonance id in war_soul_bag_ and notifies the client. Only StrengthenResonance
   /// and StarUpResonance do anything. Any other type byte leaves the bag unchanged and sends no
   /// notification.
   /// </summary>
   static void handleResonanceWarSoul(int client_id, byte type, int index)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }
            GameClient.EWarSoulAttriType v_type = (GameClient.EWarSoulAttriType)type;
            // The two tests compare against different enum members, so at most one branch runs for
            // any type byte.
            if (v_type == GameClient.EWarSoulAttriType.EWarSoulAttriType_StrengthenResonance)
            {
                client.war_soul_bag_.strengthen_resonance_id_ = index;
                client.handleResonanceWarSoul(type, index);
            }
            if (v_type == GameClient.EWarSoulAttriType.EWarSoulAttriType_StarUpResonance)
            {
                client.war_soul_bag_.star_resonance_id_ = index;
                client.handleResonanceWarSoul(type, index);
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Stores the staged war soul under id and notifies the client that activation succeeded. The
   /// indexer replaces an existing entry, which gives the same result as the ContainsKey and Remove
   /// used elsewhere.
   /// </summary>
   static void handleActiveWarSoulSuc(int client_id, int id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (accept_player_war_soul != null)
            {
                client.war_soul_bag_.all_war_soul_[id] = accept_player_war_soul;
                client.handleActiveWarSoulSuc(id);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleActiveWarSoulSuc {0}", id));
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Marks a system closed by adding guid to close_system_. A guid already in the list is ignored,
   /// so the client is notified only when the list actually changes.
   /// </summary>
   static void handleCloseSystem(int client_id, int guid)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (!client.close_system_.Contains(guid))
            {
                client.close_system_.Add(guid);
                client.handleCloseSystem(guid);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleCloseSystem {0}", guid));
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Reopens a system by removing guid from close_system_. The client is notified only when the
   /// guid was present. Because handleCloseSystem never adds a guid twice, one remove is enough to
   /// clear it.
   /// </summary>
   static void handleOpenSystem(int client_id, int guid)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            if (client.close_system_.Contains(guid))
            {
                client.close_system_.Remove(guid);
                client.handleOpenSystem(guid);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleOpenSystem {0}", guid));
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
   /// <summary>
   /// Removes wings id from wings_bag_ before notifying the client, so the client's handler already
   /// sees the bag without it.
   /// </summary>
   static void HandleDelWingsCmd(int client_id, int id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            client.wings_bag_.removePlayerWings(id);
            client.HandleDelWingsCmd(id);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleDelWingsCmd {0}", id));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
   /// <summary>
   /// Does the same bag removal as HandleDelWingsCmd. Only the client callback differs, so sold
   /// wings leave the bag the same way deleted ones do.
   /// </summary>
   static void HandleSellWingsCmd(int client_id, int id)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            client.wings_bag_.removePlayerWings(id);
            client.HandleSellWingsCmd(id);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSellWingsCmd {0}", id));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
}
