/*
 * Static handlers receive commands from unmanaged code, each tagged with a local client id. They
 * look up the matching GameClient and turn pointer arguments into managed structures with
 * Marshal.PtrToStructure. They then update the client's or player's fields and pass the result on
 * to the client's handler of the same name. Every handler except HandleExceptionCmd catches
 * exceptions and logs them at EGameLogLevel_0, so a failed command is dropped and does not
 * propagate. While a client's attack_recorder_ is set, unit deaths and property changes are queued
 * on it instead of being applied.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

partial class GameClientAdapter
{
    /// <summary>
    /// Marks a unit dead only when it has no parent unit; a child unit is looked up and logged but
    /// left untouched. An unknown client or unit id ends the call before anything is logged.
    /// </summary>
    static void HandleUnitDeadCmd(int local_client_id, int unit_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            GameClientUnit unit = client.getGameUnit(unit_id);
            if (unit == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("UnitDead [{0}]", unit_id));
            bool this_is_child = client.isUnitHasParentUnit(unit_id);
            if ((!this_is_child))
            {
                // While an attack is being recorded, the death is queued on the recorder as a
                // DelayDeadUnit carrying only the unit id. The unit's dead_flag_ is not touched
                // now; it is set directly only when no recorder exists.
                if (client.attack_recorder_ != null)
                {
                    DelayDeadUnit d_dead = new DelayDeadUnit();
                    d_dead.unit_id_ = unit_id;
                    client.attack_recorder_.delay_deadhandlers_.Add(d_dead);
                }
                else
                {
                    unit.dead_flag_ = 1;
                }
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Logs the flag and passes it to the client unchanged; no state is stored at this level.
    /// </summary>
    static void HandleAutoFightCmd(int local_client_id, byte auto_fight_flag)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAutoFight [{0}]", auto_fight_flag));

            client.HandleAutoFightCmd(auto_fight_flag);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Only corp_id and fight_point appear in the log; add_point and unit_id are passed through to
    /// the client without being logged.
    /// </summary>
    static void HandleFightPointCmd(int local_client_id, int corp_id, int fight_point, int add_point, int unit_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFightPoint [{0}, {1}]", corp_id, fight_point));

            client.HandleFightPointCmd(corp_id, fight_point, add_point, unit_id);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Converts count skill pointers and stores them on the unit; a child unit's skills are also
    /// merged into its parent. pskills must hold at least count entries. Otherwise the indexing in
    /// the first loop throws, the catch logs it, and nothing is stored.
    /// </summary>
    static void HandleUnitSkillInitCmd(int local_client_id, int unit_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] pskills)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);

            if (client == null)
            {
                return;
            }

            GameClient.SSkillData[] skill_datas = new GameClient.SSkillData[count];
            for (int i = 0; i < count; i++ )
            {
                skill_datas[i] = client.getSSkillData(pskills[i]);
            }

            // A registered unit's own skills_ is replaced by exactly the skills sent in this call,
            // discarding any earlier list.
            if (client.client_units_.ContainsKey(unit_id))
            {
                GameClientUnit parent_unit = client.client_units_[unit_id];
                parent_unit.skills_ = skill_datas;
            }

            // For a child unit the same skills are appended to the parent's existing list, so the
            // parent gathers its own skills plus each child's. Example: a parent holding 3 skills
            // and a child sending 2 leaves the parent with 5, the old 3 first.
            bool this_is_child = client.isUnitHasParentUnit(unit_id);
            if (this_is_child)
            {
                int dummy_id = unit_id;
                int dummy_state = 0;
                // getUnitParentData overwrites unit_id in place with the parent's id; the value
                // written into dummy_state is discarded. From here on unit_id means the parent,
                // and that is the id the log and the client handler receive.
                client.getUnitParentData(dummy_id, ref unit_id, ref dummy_state);

                if (client.client_units_.ContainsKey(unit_id))
                {
                    GameClientUnit parent_unit = client.client_units_[unit_id];

                    // The array is rebuilt, not resized: old entries go to indexes 0 to old-1 and
                    // the new ones to old to old+count-1.
                    int old_skill_count = parent_unit.skills_.Length;
                    int new_skill_count = old_skill_count + count;
                    GameClient.SSkillData[] new_skills = new GameClient.SSkillData[new_skill_count];
                    for (int i = 0; i < old_skill_count; i++)
                    {
                        new_skills[i] = parent_unit.skills_[i];
                    }

                    for (int i = 0; i < count; i++)
                    {
                        new_skills[old_skill_count + i] = skill_datas[i];
                    }

                    parent_unit.skills_ = new_skills;

                    for (int i = 0; i < new_skill_count; i++)
                    {
                        outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUnitSkillInit [{0}, {1}]", unit_id, new_skills[i].skill_raw_id_));
                    }
                    // When delay_unit_state_ is 1 the merged list is stored on the parent, but the
                    // client handler is not called here.
                    if (client.delay_unit_state_ != 1)
                    {
                        client.HandleUnitSkillInitCmd(unit_id, new_skill_count, new_skills);
                    }
                }
            }
            else
            {
                // A unit without a parent logs and forwards only the skills from this call, under
                // its own id.
                for (int i = 0; i < count; i++)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUnitSkillInit [{0}, {1}]", unit_id, skill_datas[i].skill_raw_id_));
                }
                if (client.delay_unit_state_ != 1)
                {
                    client.HandleUnitSkillInitCmd(unit_id, count, skill_datas);
                }
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Always passes a ten-slot array to the client. Reading stops at the first null pointer, so
    /// the slots after it keep their default value and are passed on as they are.
    /// </summary>
    static void HandleTeamSkillInitCmd(int local_client_id, int corp_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] pteamskills)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            GameClient.SSkillData[] skill_datas = new GameClient.SSkillData[10];
            for (int i = 0; i < 10; i++)
            {
                // A null pointer ends the table; later slots are not read even if they are set.
                if (pteamskills[i] == IntPtr.Zero)
                    break;

                skill_datas[i] = client.getSSkillData(pteamskills[i]);
            }

            client.HandleTeamSkillInitCmd(skill_datas);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandleLearnTeamSkillCmd(int local_client_id, GameClient.SSkillData skill_data)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// Passes the skill data to the client unchanged, without logging.
    /// </summary>
    static void HandleEquipTeamSkillCmd(int local_client_id, GameClient.SSkillData skill_data)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            client.HandleEquipTeamSkillCmd(skill_data);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// A child unit's cooldown is reported under its parent's id. This matches
    /// HandleUnitSkillInitCmd, which merges child skills into the parent.
    /// </summary>
    static void HandleCoolDownCmd(int local_client_id, int unit_id, GameClient.SSkillData skill_data, int left_round)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            bool this_is_child = client.isUnitHasParentUnit(unit_id);
            if (this_is_child)
            {
                int dummy_id = unit_id;
                int dummy_state = 0;
                client.getUnitParentData(dummy_id, ref unit_id, ref dummy_state);
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleCoolDown [{0}, {1}]", skill_data.skill_raw_id_, left_round));

            client.HandleCoolDownCmd(unit_id, skill_data, left_round);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// Logs the unit id and pvp_time, then passes both to the client unchanged.
    /// </summary>
    static void HandleUnitSkillBeginCmd(int local_client_id, int unit_id, float pvp_time)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUnitSkillBegin [{0} {1}]", unit_id, pvp_time));

            client.HandleUnitSkillBeginCmd(unit_id, pvp_time);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// Moves the turn to unit_id. It trims the turn queue, sends round-change notices for the
    /// previous unit's states, and then records and announces the new unit. An empty round_units_
    /// returns at once with nothing changed.
    /// </summary>
    static void HandleUnitBeginCmd(int local_client_id, int unit_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            if (client.round_units_.Count == 0)
            {
                return;
            }

            // Drops entries from the front of round_units_ until the head is unit_id. next_count
            // caps removals at the original length, so an id missing from the list empties it.
            // Example: ids [3,7,5] with unit_id 5 remove 3 and 7, leaving [5]; unit_id 9 removes
            // all three.
            int next_count = client.round_units_.Count;
            GameClientUnit next_unit = client.round_units_[0];
            while (next_count > 0 && next_unit.unit_id_ != unit_id)
            {
                client.round_units_.RemoveAt(0);
                // Once the list is empty, next_unit keeps the last entry it held, and the loop
                // ends because next_count reaches 0.
                next_unit = client.round_units_.Count > 0 ? client.round_units_[0] : next_unit;
                next_count--;
            }

            // A round_unit_id_ of 0 or less means no unit currently holds the turn. Otherwise each
            // state on the previous unit gets a round-change call with its current left_round_
            // before the turn passes.
            if (client.round_unit_id_ > 0)
            {
                GameClientUnit last_unit = client.getGameUnit(client.round_unit_id_);
                // If the previous unit cannot be found, the method returns here. round_unit_id_
                // keeps the old id and the client is not told about unit_id, although round_units_
                // has already been trimmed.
                if (last_unit == null)
                {
                    return;
                }
                foreach (KeyValuePair<int, GameClient.SkillState> state_item in last_unit.unit_states_)
                {
                    client.handleStateRoundChangeCmd(client.round_unit_id_, state_item.Value.state_data_.state_sid_, state_item.Value.state_.state_id_, state_item.Value.state_.left_round_);
                }
                client.round_unit_id_ = 0;
            }
            client.round_unit_id_ = unit_id;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUnitBeginCmd [{0}]", unit_id));
            client.HandleUnitBeginCmd(unit_id);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    
    /// <summary>
    /// Rebuilds next_round_units_ from scratch with up to count entries, in the order given. Units
    /// the client already knows are reused. An unknown id gets a new GameClientUnit holding only
    /// its id and the card data looked up by card_sid_, and here it is added to this list only.
    /// </summary>
    static void HandleRefreshNextRoundUnitCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] IntPtr[] atb_next_units)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            // Cleared before refilling, so no entry from an earlier refresh survives. If a
            // conversion throws partway, the list keeps only the entries added before the failure.
            client.next_round_units_.Clear();

            for (byte i = 0; i < count; i++)
            {
                GameClient.SGameUnit game_unit = (GameClient.SGameUnit)System.Runtime.InteropServices.Marshal.PtrToStructure(atb_next_units[i], typeof(GameClient.SGameUnit));
                // A null result skips the entry, so the list can end up shorter than count.
                if (game_unit == null)
                {
                    continue;
                }

                GameClientUnit unit = client.getGameUnit(game_unit.unit_id_);
                if (unit == null)
                {
                    unit = new GameClientUnit();
                    unit.unit_id_ = game_unit.unit_id_;
                    unit.card_data_ = client.getCardData(game_unit.card_sid_);
                }
                client.next_round_units_.Add(unit);
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Converts the reward block at rewards into a FieldReward and routes it by result_type. The
    /// old and new balances and the experience gains are copied field by field. The pointer tables
    /// are then walked up to fixed limits, 10 card-exp entries and 20 for each reward list.
    /// </summary>
    static void HandleFieldResultsCmd(int local_client_id, byte field_score, int normal_reward_count, IntPtr rewards, int result_type, float criRate)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            // rewards must point to a valid SFieldReward; the whole block is copied into a managed
            // object before any field is read.
            GameClient.SFieldReward field_reward = (GameClient.SFieldReward)System.Runtime.InteropServices.Marshal.PtrToStructure(rewards, typeof(GameClient.SFieldReward));

            GameClient.FieldReward field_reward_data = new GameClient.FieldReward();
            field_reward_data.old_money_ = field_reward.old_money_;
            field_reward_data.old_coin_ = field_reward.old_coin_;
            field_reward_data.old_risk_coin_ = field_reward.old_risk_coin_;
            field_reward_data.new_money_ = field_reward.new_money_;
            field_reward_data.new_coin_ = field_reward.new_coin_;
            field_reward_data.new_risk_coin_ = field_reward.new_risk_coin_;
            field_reward_data.player_inc_exp_ = field_reward.player_inc_exp_;
            field_reward_data.card_inc_exp_ = field_reward.card_inc_exp_;
            field_reward_data.old_play_point_ = field_reward.old_play_point_;
            field_reward_data.new_play_point_ = field_reward.new_play_point_;

            field_reward_data.card_exp_ = new System.Collections.Generic.List<GameClient.SCardExpReward>();
            // Card-exp entries are read until the first null pointer or the tenth slot, whichever
            // comes first.
            for (int i = 0; i < 10; i++)
            {
                if (field_reward.m_card_exp_[i] == IntPtr.Zero)
                {
                    break;
                }
                field_reward_data.card_exp_.Add((GameClient.SCardExpReward)System.Runtime.InteropServices.Marshal.PtrToStructure(field_reward.m_card_exp_[i], typeof(GameClient.SCardExpReward)));
            }

            field_reward_data.other_reward_ = new System.Collections.Generic.List<GameClient.PlayerReward>();
            for (int i = 0; i < 20; i++)
            {
                if (field_reward.m_other_reward_[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.PlayerReward temp_reward = (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(field_reward.m_other_reward_[i], typeof(GameClient.PlayerReward));
                if (temp_reward != null)
                {
                    // Entries with reward_type_ 5, 6, 7 or 12 are skipped with continue, so unlike
                    // a null pointer they do not end the walk. Example: types [1,5,3] give a list
                    // holding 1 and 3.
                    if (temp_reward.reward_type_ == 5 || temp_reward.reward_type_ == 7 || temp_reward.reward_type_ == 6 || temp_reward.reward_type_ == 12)
                    {
                        continue;
                    }
                    field_reward_data.other_reward_.Add(temp_reward);
                }
            }

            // Same walk and type filter as above, applied to the extra reward table and stored in
            // ex_other_rewards_.
            field_reward_data.ex_other_rewards_ = new System.Collections.Generic.List<GameClient.PlayerReward>();
            for (int i = 0; i < 20; i++)
            {
                if (field_reward.m_ex_other_reward_[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.PlayerReward temp_reward = (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(field_reward.m_ex_other_reward_[i], typeof(GameClient.PlayerReward));
                if (temp_reward != null)
                {
                    if (temp_reward.reward_type_ == 5 || temp_reward.reward_type_ == 7 || temp_reward.reward_type_ == 6 || temp_reward.reward_type_ == 12)
                    {
                        continue;
                    }
                    field_reward_data.ex_other_rewards_.Add(temp_reward);
                }
            }

            // result_type 1 queues the data on delay_mopUpRewardHandlers and asks the client to
            // process delayed rewards. Type 2 stores it on game_scene_, and the data is dropped
            // when there is no scene. Type 5 only stores it in delay_mopUpLastReward_ and calls
            // nothing. Any other value takes the normal results path.
            if (result_type == 1)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFieldResults SaoDang  End"));
                client.delay_mopUpRewardHandlers.Add(field_reward_data);
                client.HandleDelayRewardsCmd(result_type);
            }
            else if (result_type == 2)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFieldResults KaoShangSanJun  End"));
                
                if (client.game_scene_ != null)
                {
                    client.game_scene_.delay_reward_ = field_reward_data;
                    client.HandleDelayRewardsCmd(result_type);
                }               
            }
            else if (result_type == 5)
            {
                client.delay_mopUpLastReward_ = field_reward_data;
            }
            else
            {
                // A field_score above 0 is logged as a win and 0 as a fail; the score itself is
                // passed on unchanged.
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFieldResultsCmd {0} End", field_score > 0 ? "Win" : "Fail"));
                client.HandleFieldResultsCmd(field_score, normal_reward_count, field_reward_data, criRate);
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Builds the serial and shut reward lists from two pointer arrays. Each loop stops at 10, at
    /// the array's length, or at the first null pointer, whichever comes first. With the five-slot
    /// arrays declared here, at most five entries per list are read. Both lists, possibly empty,
    /// are handed to the client together.
    /// </summary>
    static void HandlePvpSerialResultCmd(int local_client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] IntPtr[] serial_rewards, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] IntPtr[] shut_rewards)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            System.Collections.Generic.List<GameClient.PlayerReward> serial_lists = new System.Collections.Generic.List<GameClient.PlayerReward>();
            System.Collections.Generic.List<GameClient.PlayerReward> shut_lists = new System.Collections.Generic.List<GameClient.PlayerReward>();
            for (int i = 0; i < 10 && i < serial_rewards.Length; ++i)
            {
                if (serial_rewards[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.PlayerReward player_rewards = (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(serial_rewards[i], typeof(GameClient.PlayerReward));
                serial_lists.Add(player_rewards);
            }

            for (int i = 0; i < 10 && i < shut_rewards.Length; ++i)
            {
                if (shut_rewards[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.PlayerReward player_rewards = (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(shut_rewards[i], typeof(GameClient.PlayerReward));
                shut_lists.Add(player_rewards);
            }

            client.HandlePvpSerialResultCmd(serial_lists, shut_lists);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// While attack_recorder_ exists, the change is queued on delay_prophandlers_ with its name and
    /// value, the same deferral HandleUnitDeadCmd uses for deaths. Otherwise it is applied at once:
    /// the client's change handler runs first, then setUnitPropCmd.
    /// </summary>
    static void HandleUnitPropChangeCmd(int local_client_id, int unit_id, string prop_name, double prop_val)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("UnitPropChange [{0},{1}, {2}]", unit_id, prop_name, prop_val));

            if (client.attack_recorder_ != null)
            {
                DelayUnitPropChange d_change = new DelayUnitPropChange();
                d_change.unit_id_ = unit_id;
                d_change.prop_name_ = prop_name;
                d_change.prop_val_ = prop_val;
                client.attack_recorder_.delay_prophandlers_.Add(d_change);
            }
            else
            {
                client.HandleUnitPropChangeCmd(unit_id, prop_name, prop_val);
                client.setUnitPropCmd(unit_id, prop_name, prop_val);
            }
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    
    static void HandleUnitDisplayStateCmd(int local_client_id, int unit_id, int new_state, string new_texture)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("UnitDisplayState [{0},{1}]", unit_id, new_state));

            // The texture name is passed on but is not part of the log line.
            client.HandleUnitDisplayStateCmd(unit_id, new_state, new_texture);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    
    /// <summary>
    /// Reports an exception from the native side to each client with a non-empty account name,
    /// closes each one, then shuts down the game work. Null clients and those with an empty
    /// account_name_ are neither notified nor closed. There is no try/catch here, so an exception
    /// while notifying or closing a client leaves the loop and closeGameWork is not reached.
    /// </summary>
    static void HandleExceptionCmd(string what)
    {
        outputlog_("Game C++ Call " + what + "Exception Begin.............", 0);

        foreach(KeyValuePair<int, GameClient> client_item in game_clients_)
        {
            if (client_item.Value == null || client_item.Value.account_name_.Length == 0)
            {
                continue;
            }

            outputlog_("C++ exception [" + client_item.Value.account_name_ + "] End", 0);

            // Each client is notified of the exception first and only then closed.
            client_item.Value.HandleGameExceptionCmd(what);
            client_item.Value.closeGameClient();
        }


        outputlog_("Game C++ Call " + what + "Exception End!!!!!!!!!!!!!!!!!!!!!!!!!!!!", 0);

        closeGameWork();
    }

    /// <summary>
    /// Passes native log text to the outputlog_ delegate at level 0; log_type is not forwarded.
    /// When no delegate is set, the message is discarded.
    /// </summary>
    static void GameOutputLogCmd(string log_str, int log_type)
    {
        try
        {
            if (null == outputlog_)
                return;
            outputlog_(log_str, 0);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Unlike the other handlers here it is public, and its success message is logged at
    /// EGameLogLevel_0, the level the catch blocks use.
    /// </summary>
    public static void HandleArriveAccountCmd(int local_client_id, int arrive_count)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("HandleArriveAccountCmd {0}", arrive_count));
            client.HandleArriveAccountCmd(arrive_count);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// The money and charged-total fields on player_ are written before the client handler runs, so
    /// the handler already sees the new values there. The currency and ticket handlers below follow
    /// the same pattern: write the player_ field, then forward the value. A null player_ in them
    /// throws, and the catch logs it.
    /// </summary>
    static void HandleMoneyChangeCmd(int local_client_id, long money, long charged_total_money)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleMoneyChange {0},{1}", money, charged_total_money));
            client.player_.money_ = money;
            client.player_.charge_total_money_ = charged_total_money;
            client.HandleMoneyChangeCmd(money, charged_total_money);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// The ticket count is stored on player_ before the client is told.
    /// </summary>
    static void HandleAppearaceTicketChangeCmd(int local_client_id, long appearace_ticket_num)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleMoneyChange {0}", appearace_ticket_num));
            client.player_.appearace_ticket_num_ = appearace_ticket_num;
            client.HandleAppearaceTicketChangeCmd(appearace_ticket_num);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// The byte flag is stored as given on player_ before forwarding.
    /// </summary>
    static void HandleSetShowAppearaceCmd(int local_client_id, byte show_appearace)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleMoneyChange {0}", show_appearace));
            client.player_.show_appearace_ = show_appearace;
            client.HandleSetShowAppearaceCmd(show_appearace);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// The local client id itself becomes the player's id, so afterwards playerID_ equals
    /// local_client_id.
    /// </summary>
    static void HandleSkipLoginCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSkipLoginCmd {0}", local_client_id));
            client.player_.playerID_ = local_client_id;
            client.HandleSkipLoginCmd(local_client_id);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    static void HandleCoinChangeCmd(int local_client_id, long coin)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleCoinChangeCmd {0}", coin));
            client.player_.coin_ = coin;
            client.HandleCoinChangeCmd(coin);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Unlike the signed counts in the other handlers, this count arrives as a uint and is stored
    /// as one.
    /// </summary>
    static void HandlePetSoulNumChangeCmd(int local_client_id, uint num)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetSoulNumChangeCmd {0}", num));
            client.player_.m_uPetSoulNum = num;
            client.HandlePetSoulNumChangeCmd(num);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    static void HandleSoulChangeCmd(int local_client_id, long soul)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSoulChangeCmd {0}", soul));
            client.player_.soul_ = soul;
            client.HandleSoulChangeCmd(soul);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// An int value, stored in treasure_coin_ and then forwarded.
    /// </summary>
    static void HandleTreasureCoinChangeCmd(int local_client_id, int coin)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleTreasureCoinChangeCmd {0}", coin));
            client.player_.treasure_coin_ = coin;
            client.HandleTreasureCoinChangeCmd(coin);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandleCreditChangeCmd(int local_client_id, int credit)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleCreditChange {0}", credit));
            client.player_.credit_ = credit;
            client.HandleCreditChangeCmd(credit);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandleHunShiChangeCmd(int local_client_id, int hunshi)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleHunShiChangeCmd {0}", hunshi));
            client.player_.hunshi_ = hunshi;
            client.HandleHunShiChangeCmd(hunshi);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandleRiskCoinChangeCmd(int local_client_id, int risk_coin)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleRiskChangeCmd{0}", risk_coin));
            client.player_.risk_coin_ = risk_coin;
            client.HandleRiskCoinChangeCmd(risk_coin);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandleInspectCoinChangeCmd(int local_client_id, int inspect_coin)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleInspectCoinChangeCmd{0}", inspect_coin));
            client.player_.inspect_coin_ = inspect_coin;
            client.HandleInspectCoinChangeCmd(inspect_coin);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        } 
    }
    static void HandleInspectSeniorCoinChangeCmd(int local_client_id, int inspect_seniorcoin)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleInspectSeniorCoinChangeCmd{0}", inspect_seniorcoin));
            client.player_.inspect_seniorcoin_ = inspect_seniorcoin;
            client.HandleInspectSeniorCoinChangeCmd(inspect_seniorcoin);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandlePvpCoinChangeCmd(int local_client_id, int pvp_coin)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePvpCoinchangeCmd{0}", pvp_coin));
            client.player_.pvp_coin_ = pvp_coin;
            client.HandlePvpCoinChangeCmd(pvp_coin);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandleFamilyPrayCoinChangeCmd(int local_client_id, int pray_coin)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFamilyPrayCoinchangeCmd{0}", pray_coin));
            client.player_.family_pray_coin_ = pray_coin;
            client.HandleFamilyPrayCoinChangeCmd(pray_coin);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    static void HandleActPointChangeCmd(int local_client_id, int act_point)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleActPointChangeCmd{0}", act_point));
            client.player_.act_point_ = act_point;
            client.HandleActPointChangeCmd(act_point);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    /// <summary>
    /// Only this handler checks player_ for null; it also writes nothing to the log on success.
    /// Both ticket counts are stored before a single call to the client, so the handler sees them
    /// updated together.
    /// </summary>
    static void HandleLotteryTicketChangeCmd(int local_client_id, int ticket1_num, int ticket10_num)
    {
        try 
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
                return;
            if (client.player_ == null)
                return;
            client.player_.lottery_ticket1_ = ticket1_num;
            client.player_.lottery_ticket10_ = ticket10_num;
            client.HandleLotteryTicketChangeCmd(ticket1_num, ticket10_num);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
}
