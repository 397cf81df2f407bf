/*
 * Receives battle callbacks keyed by a local client id, finds the matching GameClient, and turns
 * plain or pointer-marshalled skill, damage, state and unit data into calls on that client. While
 * an attack is being shown, the client's AttackRecorder holds pending property changes, state adds
 * and removals, deaths and revivals. ShowAttackerEndCmd and ShowAttackEndCmd apply those for the
 * matching attack id; with no recorder the effects are applied at once. ShowAttackCmd unpacks
 * pointer arrays into lists and merges them by stage into DamageShowData entries for playback.
 * Child units are mapped to their parent unit and position before damage and state handling, and
 * every entry point catches and logs its own exceptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;

partial class GameClientAdapter
{
    /// <summary>
    /// 技能出手
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="unit_id"></param>
    /// <param name="skill_data"></param>
    static private void HandleCastOKCmd(int local_client_id, int unit_id, GameClient.SSkillData skill_data)
    {
		// Each entry point wraps its work in try/catch and logs the exception text at
		// EGameLogLevel_0, so a failure only ends this call and is never rethrown to whoever
		// invoked the callback.
		try
		{
            // An unknown local client id makes getGameClient return null, and the callback is then
            // dropped without a log line.
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleCastOK [{0},{1}]", unit_id, skill_data.skill_raw_id_));
            // The adapter only logs and forwards here; the unit id and skill data go unchanged to
            // the client instance.
            game_client.HandleCastOKCmd(unit_id, skill_data);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// 组合技能
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="corp_id"></param>
    /// <param name="skill_data"></param>
    static private void HandleCastTeamSkillCmd(int local_client_id, int corp_id, GameClient.SSkillData skill_data, int duration_round)
    {
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleCastTeamSkill [{0},{1}]", corp_id, skill_data.skill_raw_id_));
			// corp_id appears only in the log line; the instance receives just the skill data and
			// the round count.
			game_client.HandleCastTeamSkillCmd(skill_data, duration_round);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// 组合技能
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="skill_data"></param>
    static private void HandleTeamSkillEndCmd(int local_client_id, GameClient.SSkillData skill_data)
    {
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleTeamSkillEnd [{0}]", skill_data.skill_raw_id_));
			// Forwards the ended combined skill to the instance after logging its raw id.
			game_client.HandleTeamSkillEndCmd(skill_data);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// 技能开始
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="attack_id"></param>
    /// <param name="src_id"></param>
    /// <param name="skill_data"></param>
    static void ShowAttackBeginCmd(int local_client_id, int attack_id, int src_id, GameClient.SSkillData skill_data)
    {
		try
		{
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{0},{1}] ShowAttackBegin", src_id, skill_data.skill_raw_id_));
            // A recorder is created only when none exists, so a recorder left from an earlier
            // attack keeps its old attack_id_, and later flushes match only that earlier id.
            if (game_client.attack_recorder_ == null)
            {
                game_client.attack_recorder_ = new AttackRecorder();
                game_client.attack_recorder_.attack_id_ = attack_id;
            }
            // Runs on every attack begin, whether or not a new recorder was just created.
            game_client.handleEndPVPTimerCmd();
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// 单位攻击结束。计算使用
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="src_id"></param>
    static void HandleUnitAttackEndCmd(int local_client_id, int src_id)
    {
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{0}] HandleUnitAttackEndCmd", src_id));
            // The instance handles the attack end first; the round-state sync below runs
            // afterwards.
            game_client.HandleUnitAttackEndCmd(src_id);

            // A positive round_unit_id_ marks a unit whose state rounds still need pushing to the
            // instance; zero means there is nothing pending.
            if (game_client.round_unit_id_ > 0)
			{
                GameClientUnit src_client_unit = game_client.getGameUnit(game_client.round_unit_id_);
                if (src_client_unit == null)
                {
                    // Returning here leaves round_unit_id_ unchanged, so the sync is tried again
                    // on the next attack end.
                    return;
                }

                // For each state on that unit, the current left_round_ is sent together with the
                // unit id, the state's sid and its state id.
                foreach (var state in src_client_unit.unit_states_)
                {
                    game_client.handleStateRoundChangeCmd(game_client.round_unit_id_, state.Value.state_data_.state_sid_, state.Value.state_.state_id_, state.Value.state_.left_round_);
                }
                // Reset after the sync so that a later attack end does not push the same states
                // again.
                game_client.round_unit_id_ = 0;
			}
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// 技能结果
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="src_id"></param>
    /// <param name="pskill_data"></param>
    /// <param name="count"></param>
    /// <param name="pDamages"></param>
    /// <param name="count1"></param>
    /// <param name="pstates"></param>
    static private void ShowAttackCmd(int local_client_id, int src_id, IntPtr pskill_data, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] pDamages, int count1, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] pstates, int count2, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] peffect_shows, int count3, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] praise_shows)
    {
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}

            // 根据cSharp获取过来的技能效果数组
            GameClient.SSkillData skill_data = null;
            // A zero pointer leaves skill_data null. The call then takes the path that only logs
            // each damage entry as StateDamage and plays no skill.
            if (pskill_data != IntPtr.Zero)
            {
                skill_data = (GameClient.SSkillData)Marshal.PtrToStructure(pskill_data, typeof(GameClient.SSkillData));
            }

            List<GameClient.SDamageInfo> damage_infos = new List<GameClient.SDamageInfo>();
            // Reads at most count entries and stops at the first zero pointer, so entries after a
            // gap are ignored; the arrays are declared with SizeConst 100.
            for (int i = 0; i < count; ++i)
            {
                if (pDamages[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.SDamageInfo damage_info = (GameClient.SDamageInfo)Marshal.PtrToStructure(pDamages[i], typeof(GameClient.SDamageInfo));
                damage_infos.Add(damage_info);
            }
            List<GameClient.SStateOperation> state_infos = new List<GameClient.SStateOperation>();
            // State operations are unpacked the same way and are later passed to the instance only
            // on the animated-skill path.
            for (int i = 0; i < count1; ++i)
            {
                if (pstates[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.SStateOperation state_info = (GameClient.SStateOperation)Marshal.PtrToStructure(pstates[i], typeof(GameClient.SStateOperation));
                state_infos.Add(state_info);
            }

            List<GameClient.SSkillEffectShow> skill_effect_shows = new List<GameClient.SSkillEffectShow>();
            // Text effect entries for the stage merge below, limited by count2 and the first zero
            // pointer.
            for (int i = 0; i < count2; ++i)
            {
                if (peffect_shows[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.SSkillEffectShow skill_effect_show = (GameClient.SSkillEffectShow)Marshal.PtrToStructure(peffect_shows[i], typeof(GameClient.SSkillEffectShow));
                skill_effect_shows.Add(skill_effect_show);
            }

            List<GameClient.SRaiseSkillShow> raise_skill_shows = new List<GameClient.SRaiseSkillShow>();
            // Raised-skill entries for the stage merge below, limited by count3 and the first zero
            // pointer.
            for (int i = 0; i < count3; ++i)
            {
                if (praise_shows[i] == IntPtr.Zero)
                {
                    break;
                }
                GameClient.SRaiseSkillShow raise_skill_show = (GameClient.SRaiseSkillShow)Marshal.PtrToStructure(praise_shows[i], typeof(GameClient.SRaiseSkillShow));
                raise_skill_shows.Add(raise_skill_show);
            }
			
			// 没有技能存放状态伤害
			if (skill_data != null)
			{

                // A skill with no resource is not animated. It may send a skip command, shows each
                // damage as extra damage, and returns before the stage merge, so state_infos is
                // not used on this path.
                if (skill_data.skillRes_ == null || skill_data.skillRes_.Length == 0)
                {
                    // The skip command is sent only when the skill has a non-empty name; damage
                    // below is shown either way.
                    if (skill_data.skillName_ != null && skill_data.skillName_.Length > 0)
                    {
                        game_client.ShowSkipAttackCmd(src_id, skill_data);
                    }
                    foreach (GameClient.SDamageInfo damage_info in damage_infos)
                    {

                        // A child target is replaced by its parent, and target_part_ becomes the
                        // child's position. For example, target 12, a child of unit 5 at position
                        // 2, becomes target_id_ 5 and target_part_ 2.
                        if(game_client.isUnitHasParentUnit(damage_info.target_id_)){
                            int parent_unit_id = 0;
                            int parent_pos = 0;
                            game_client.getUnitParentData(damage_info.target_id_, ref parent_unit_id, ref parent_pos);
                            damage_info.target_id_ = parent_unit_id;
                            damage_info.target_part_ = parent_pos;
                        }
                        // src_id is overwritten in place and only when getUnitParentData returns
                        // true, so later iterations and the log use the parent id.
                        if(game_client.isUnitHasParentUnit(src_id)){
                            int parent_unit_id = 0;
                            int parent_pos = 0;
                            if (game_client.getUnitParentData(src_id, ref parent_unit_id, ref parent_pos)) {
                                src_id = parent_unit_id;
                            }
                        }
                        outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{0}]ShowExtraDamage [{1}] [{2}]", src_id, damage_info.target_id_, damage_info.damage_sum_));
                        // Only a sum whose magnitude is at least 1 is shown and counted. A zero
                        // sum is logged above but neither displayed nor added to the statistics.
                        if (damage_info.damage_sum_ >= 1 || damage_info.damage_sum_ <= -1)
                        {
                            
                            game_client.ShowExtraDamageCmd(src_id, damage_info);
                            game_client.damage_show_infos_.statisticsDamage(src_id, damage_info.damage_sum_);
                        }
                    }
                    return;
                } 
                else
                {
                    // A non-negative attack_go_usec_ sets attack_go_state_ to 1 on the known
                    // source unit, which is the only way ShowAttackBackCmd later acts for it.
                    if (skill_data.attack_go_usec_ >= 0)
                    {
                        if (game_client.client_units_.ContainsKey(src_id))
                        {
                            game_client.client_units_[src_id].attack_go_state_ = 1;
                        }
                    }
                }
			}

            // Runs for both skill and state-only damage and does the same parent remapping. Unlike
            // the extra-damage path, every sum is counted here with no magnitude threshold, but
            // only when skill_data is present.
            foreach (GameClient.SDamageInfo damage_info in damage_infos)
            {
                // The cast result is used only for the log text.
                GameClient.ESkillResult skill_result = (GameClient.ESkillResult)damage_info.damage_result_;
                if(game_client.isUnitHasParentUnit(damage_info.target_id_)){
                    int parent_unit_id = 0;
                    int parent_pos = 0;
                    game_client.getUnitParentData(damage_info.target_id_, ref parent_unit_id, ref parent_pos);
                    damage_info.target_id_ = parent_unit_id;
                    damage_info.target_part_ = parent_pos;
                }
                if(game_client.isUnitHasParentUnit(src_id)){
                    int parent_unit_id = 0;
                    int parent_pos = 0;
                    if (game_client.getUnitParentData(src_id, ref parent_unit_id, ref parent_pos)) {
                        src_id = parent_unit_id;
                    }
                }
                if (skill_data != null)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{0},{1}]ShowAttack [{2}] [{3},{4}] [{5}]", src_id, skill_data.skill_raw_id_, damage_info.target_id_, skill_result, damage_info.damage_sum_, damage_info.damage_back_));
                    game_client.damage_show_infos_.statisticsDamage(src_id, damage_info.damage_sum_);
                }
                else
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{0}]StateDamage [{1}] [{2},{3}]", src_id, damage_info.target_id_, skill_result, damage_info.damage_sum_));
                }
            }

            // 有技能效果播放
            if (skill_data != null)
            {
                // Kept as a class-level value read by ShowAttackerEndCmd to log how long the shown
                // attack took.
                show_attack_time_ = DateTime.Now;
                List<GameClient.DamageShowData> damage_shows = new List<GameClient.DamageShowData>();
                // i, j and k are cursors into the damage, text-effect and raise lists, and stage
                // is zero-based while stage_id_ values are compared against stage + 1.
                int i = 0;
                int j = 0;
                int k = 0;
                int stage = 0;
                // The stage counter stops at 100, so entries whose stage_id_ exceeds 100 are never
                // pulled into damage_shows.
                while (stage < 100)
                {
                    GameClient.DamageShowData damage_show = null;
                    // Each pass takes at most one item from each list whose stage_id_ is at or
                    // below stage + 1 and labels the entry with stage + 1. An item with a lower
                    // stage that comes after a higher one therefore takes the current stage label.
                    if (i < damage_infos.Count && damage_infos[i].stage_id_ <= stage + 1)
                    {
                        damage_show = new GameClient.DamageShowData();
                        damage_show.stage_id_ = stage + 1;
                        damage_show.damage_info_ = damage_infos[i];
                        ++i;
                    }
                    if (j < skill_effect_shows.Count && skill_effect_shows[j].stage_id_ <= stage + 1)
                    {
                        if (damage_show == null)
                        {
                            damage_show = new GameClient.DamageShowData();
                            damage_show.stage_id_ = stage + 1;
                        }
                        damage_show.text_show_ = skill_effect_shows[j];
                        ++j;
                    }
                    if (k < raise_skill_shows.Count && raise_skill_shows[k].stage_id_ <= stage + 1)
                    {
                        if (damage_show == null)
                        {
                            damage_show = new GameClient.DamageShowData();
                            damage_show.stage_id_ = stage + 1;
                        }
                        damage_show.raise_skill_ = raise_skill_shows[k];
                        ++k;
                    }
                    // After adding an entry the loop repeats without advancing stage, so one stage
                    // can gather several entries. For damage stages [1,1,2] and one text effect at
                    // stage 2 the result is (1,d0), (1,d1), (2,d2 with the effect).
                    if (damage_show != null)
                    {
                        damage_shows.Add(damage_show);
                        continue;
                    }

                    // Stage advances only when nothing matched, and the loop ends once all three
                    // lists are consumed.
                    if (i >= damage_infos.Count && j >= skill_effect_shows.Count && k >= raise_skill_shows.Count)
                    {
                        break;
                    }
                    ++stage;
                }

                // Set before the instance call and cleared again in ShowAttackerEndCmd.
                game_client.cur_show_skill_ = skill_data;
                // src_id here may already be the parent id from the remapping in the damage loop.
                game_client.ShowAttackCmd(src_id, skill_data, damage_shows, state_infos);
			}
		}
        catch (Exception e)
		{
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}

    }


    /// <summary>
    /// 显示攻击动画
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="src_id"></param>
    /// <param name="skill_data"></param>
    static private void ShowAttackBackCmd(int local_client_id, int src_id, GameClient.SSkillData skill_data)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // Acts only when ShowAttackCmd flagged this unit, so a back command for an unflagged
            // or unknown unit does nothing.
            if (game_client.client_units_.ContainsKey(src_id) && game_client.client_units_[src_id].attack_go_state_ > 0)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("ShowAttackBack [{0},{1}]", src_id, skill_data.skill_raw_id_));
                game_client.ShowAttackBackCmd(src_id, skill_data);
                // Cleared after use, so a repeated back command for the same attack is ignored.
                game_client.client_units_[src_id].attack_go_state_ = 0;
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// 技能结果
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="src_id"></param>
    /// <param name="skill_data"></param>
    static private void ShowAttackEndCmd(int local_client_id, int attack_id, int src_id, int target_id, int corp0_kill, int corp1_kill, GameClient.SSkillData skill_data)
    {
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{0}] ShowAttackEnd {1} [{2}]", src_id, target_id, skill_data.skill_raw_id_));

            // The flush runs only for the attack id the recorder was created with; a mismatch
            // leaves the recorder and all its lists in place.
            if (game_client.attack_recorder_ != null)
            {
                if (game_client.attack_recorder_.attack_id_ == attack_id)
                {
                    AttackRecorder attack_recorder = game_client.attack_recorder_;
                    // Pending items are applied in this order: property changes, state adds and
                    // removals, deaths, then revivals.
                    foreach (DelayUnitPropChange prophandler in attack_recorder.delay_prophandlers_)
                    {
                        game_client.HandleUnitPropChangeCmd(prophandler.unit_id_, prophandler.prop_name_, prophandler.prop_val_);
                    }
                    attack_recorder.delay_prophandlers_.Clear();

                    foreach (DelayStateHandler statehander in attack_recorder.delay_statehandlers_)
                    {
                        if (statehander.state_ != null)
                        {
                            game_client.HandleAddStateCmd(statehander.src_id_, statehander.target_id_, statehander.state_);
                        }
                        else
                        {
                            // Pending removals go through handleClientRemoveState, which skips
                            // dead units. States are flushed before deaths are marked below, so
                            // removals on a unit dying in this attack still reach the instance.
                            handleClientRemoveState(local_client_id, statehander.target_id_, statehander.state_sid_, statehander.state_id_);
                        }
                    }
                    attack_recorder.delay_statehandlers_.Clear();

                    foreach (DelayDeadUnit deadhandler in attack_recorder.delay_deadhandlers_)
                    {
                        GameClientUnit delayed_dead_unit = game_client.getGameUnit(deadhandler.unit_id_);
                        if (delayed_dead_unit != null)
                        {
                            // Deferred deaths only set dead_flag_; no instance method is called
                            // for them here.
                            delayed_dead_unit.dead_flag_ = 1;
                        }
                    }
                    attack_recorder.delay_deadhandlers_.Clear();

                    foreach (int revivehandler in attack_recorder.delay_revivehandlers_)
                    {
                        // Revivals are replayed on the instance; dead_flag_ was already cleared
                        // when handleUnitReviveCmd queued them.
                        game_client.HandleUnitReviveCmd(revivehandler);
                    }
                    attack_recorder.delay_revivehandlers_.Clear();
                    
                    // Dropping the recorder makes later state, removal and revive callbacks apply
                    // immediately instead of queuing.
                    game_client.attack_recorder_ = null;
                }
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{0},{1}]ShowAttackEnd {2}]", src_id, skill_data.skill_raw_id_, target_id));
            // The instance end call runs whether or not a recorder was flushed.
            game_client.ShowAttackEndCmd(src_id, target_id, corp0_kill, corp1_kill, skill_data);
        }
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// 技能结果
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="src_id"></param>
    /// <param name="skill_data"></param>
    static private void ShowAttackerEndCmd(int local_client_id, int attack_id, int src_id, GameClient.SSkillData skill_data)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            // Cleared first so the current skill is already unset before the instance handles the
            // attacker end.
            game_client.cur_show_skill_ = null;

            // Logs milliseconds since show_attack_time_, which is a single class-level value last
            // set by ShowAttackCmd for any client.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("[{2}][{0}]ShowAttackerEnd {1}]", src_id, skill_data.skill_raw_id_, (DateTime.Now - show_attack_time_).TotalMilliseconds));
            // A partial flush: only property changes and state handlers are applied. Deaths,
            // revivals and the recorder itself are left for ShowAttackEndCmd.
            if (game_client.attack_recorder_ != null)
            {
                if (game_client.attack_recorder_.attack_id_ == attack_id)
                {
                    AttackRecorder attack_recorder = game_client.attack_recorder_;
                    foreach (DelayUnitPropChange prophandler in attack_recorder.delay_prophandlers_)
                    {
                        game_client.HandleUnitPropChangeCmd(prophandler.unit_id_, prophandler.prop_name_, prophandler.prop_val_);
                    }
                    attack_recorder.delay_prophandlers_.Clear();

                    foreach (DelayStateHandler statehander in attack_recorder.delay_statehandlers_)
                    {
                        if (statehander.state_ != null)
                        {
                            game_client.HandleAddStateCmd(statehander.src_id_, statehander.target_id_, statehander.state_);
                        }
                        else
                        {
                            handleClientRemoveState(local_client_id, statehander.target_id_, statehander.state_sid_, statehander.state_id_);
                        }
                    }
                    attack_recorder.delay_statehandlers_.Clear();
                }
            }

            game_client.ShowAttackerEndCmd(src_id, skill_data);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }


	/// <summary>
	/// 状态改变
	/// </summary>
	/// <param name="local_client_id"></param>
	/// <param name="state_op"></param>
	public static void doStateOperation(int local_client_id, GameClient.SStateOperation state_op)
    {
		try
		{
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // An operation for a unit the client does not know is ignored.
            GameClientUnit dst_client_unit = game_client.getGameUnit(state_op.unit_id_);
            if (dst_client_unit == null)
            {
                return;
            }
			
			// Without a recorder nothing is pending, so the operation has no effect.
			if (game_client.attack_recorder_ == null)
			{
                return;
			}
			
            // Looks for a pending handler with the same target unit and state id.
            foreach(DelayStateHandler statehander in game_client.attack_recorder_.delay_statehandlers_)
            {
                if (statehander.target_id_ == state_op.unit_id_
                    && statehander.state_id_ == state_op.state_id_)
                {
                    if (statehander.state_ != null)
                    {
                        // op_ 1 releases a pending add and op_ 0 releases a pending removal. A
                        // matching entry of the other kind is skipped and the scan continues.
                        if (state_op.op_ == 1)
                        {
                            game_client.HandleAddStateCmd(statehander.src_id_, statehander.target_id_, statehander.state_);
                            game_client.attack_recorder_.delay_statehandlers_.Remove(statehander);
                            // The loop breaks right after Remove, so enumeration never continues
                            // over the changed collection and at most one handler is released per
                            // call.
                            break;
                        }
                    }
                    else
                    {
                        if (state_op.op_ == 0)
                        {
                            handleClientRemoveState(local_client_id, statehander.target_id_, statehander.state_sid_, statehander.state_id_);
                            game_client.attack_recorder_.delay_statehandlers_.Remove(statehander);
                            break;
                        }
                    }
                    
                }
            }
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
			return;
		}
    }

    /// <summary>
    /// add status
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="src_id"></param>
    /// <param name="target_id"></param>
    /// <param name="pstate"></param>
    /// <param name="state_data"></param>
    static private void HandleAddStateCmd(int local_client_id, int src_id, int target_id, IntPtr pstate, GameClient.SSkillStateData state_data)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            // A zero state pointer means there is nothing to marshal, and the add is dropped.
            if (pstate == IntPtr.Zero)
            {
                return;
            }

            // A child target is redirected to its parent unit; the position returned with it is
            // not used for states.
            if (game_client.isUnitHasParentUnit(target_id))
            {
                int old_id = target_id;
                int pos = 0;
                game_client.getUnitParentData(old_id, ref target_id, ref pos);
            }

            if (!game_client.client_units_.ContainsKey(target_id))
			{
				return;
			}
            GameClientUnit client_unit = game_client.client_units_[target_id];

            GameClient.SkillState state = null;

            state = new GameClient.SkillState();
            state.state_ = (GameClient.SSkillState)Marshal.PtrToStructure(pstate, typeof(GameClient.SSkillState));
			state.state_data_ = state_data;
            // end_round_ is the absolute round when the state ends. For example, round_count_ 3
            // with left_round_ 2 gives 5, while any negative left_round_ is stored as -1.
            if (state.state_.left_round_ >= 0)
            {
                state.end_round_ = game_client.round_count_ + state.state_.left_round_;
            }
            else
            {
                state.end_round_ = -1;
            }
			
            if (state.state_data_.stateShow_ != null)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAddState [{0}][{1},{2},{3}]", state.state_data_.state_sid_, target_id, state.state_.state_id_, state.state_.left_round_));
            }

            // Stored whether or not it is displayed and keyed by state_id_, so a second add with
            // the same id replaces the earlier state.
            client_unit.unit_states_[state.state_.state_id_] = state;

            // States with no stateShow_ stay only in unit_states_, where round changes and removal
            // still find them, and are never sent to the instance.
            if (state.state_data_.stateShow_ == null)
            {
                return;
            }

            // During an attack the add is queued for the recorder flush or a matching
            // doStateOperation; otherwise the instance shows it at once.
            if (game_client.attack_recorder_ != null)
            {
                DelayStateHandler statehander = new DelayStateHandler();
                statehander.src_id_ = src_id;
                statehander.target_id_ = target_id;
                statehander.state_ = state;
                statehander.state_sid_ = state.state_data_.state_sid_;
                statehander.state_id_ = state.state_.state_id_;
                game_client.attack_recorder_.delay_statehandlers_.Add(statehander);
            }
            else
            {
                game_client.HandleAddStateCmd(src_id, target_id, state);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Remove Status
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="target_id"></param>
    /// <param name="state_sid"></param>
    /// <param name="state_id"></param>
    static private void handleClientRemoveState(int local_client_id, int target_id, int state_sid, int state_id)
	{
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}
            GameClientUnit client_unit = game_client.getGameUnit(target_id);
            if (client_unit == null)
            {
                return;
            }

            // Dead units get no removal call on the instance, though callers may already have
            // removed the state from unit_states_.
            if (client_unit.dead_flag_ != 0)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("ClientRemoveState [{0}] [{1}]", target_id, state_sid));
            // Passes both the state's sid and its state id to the instance.
            game_client.HandleRemoveStateCmd(target_id, state_sid, state_id);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
            return;
		}
	}

    /// <summary>
    /// 处理状态移除消息
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="target_id"></param>
    /// <param name="state_id"></param>
    static void HandleRemoveStateCmd(int local_client_id, int target_id, int state_id)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }



            // Same parent remapping as in HandleAddStateCmd, so removal finds the state where the
            // add stored it.
            if (game_client.isUnitHasParentUnit(target_id))
            {
                int old_id = target_id;
                int pos = 0;
                game_client.getUnitParentData(old_id, ref target_id, ref pos);
            }

            if (!game_client.client_units_.ContainsKey(target_id))
            {
                return;
            }
            GameClientUnit client_unit = game_client.client_units_[target_id];
            
            // An unknown state id is ignored, which makes a repeated removal a no-op.
            if (!client_unit.unit_states_.ContainsKey(state_id))
            {
                return;
            }
            GameClient.SkillState state = client_unit.unit_states_[state_id];
            // The state leaves unit_states_ immediately, even when the visual removal is deferred.
            client_unit.unit_states_.Remove(state_id);

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleRemoveState [{0}][{1}][{2}]", target_id, state_id, state.state_data_.state_sid_));
            if (game_client.attack_recorder_ != null)
            {
                DelayStateHandler statehander = new DelayStateHandler();
                statehander.target_id_ = target_id;
                statehander.state_sid_ = state.state_data_.state_sid_;
                statehander.state_id_ = state_id;
                statehander.state_ = null;

                // If the first pending handler for this target and state is an add, both cancel.
                // The add is dropped and no removal is queued, so the instance never sees the
                // state appear or vanish.
                DelayStateHandler delete_statehandler = null;
                foreach (DelayStateHandler current_statehander in game_client.attack_recorder_.delay_statehandlers_)
                {
                    if (current_statehander.state_id_ == state_id && current_statehander.target_id_ == statehander.target_id_)
                    {
                        if (current_statehander.state_ != null)
                        {
                            delete_statehandler = current_statehander;
                        }
                        // The scan stops at the first match even when that match is a pending
                        // removal, and in that case another removal is queued.
                        break;
                    }
                }
                if (delete_statehandler != null)
                {
                    game_client.attack_recorder_.delay_statehandlers_.Remove(delete_statehandler);
                }
                else
                {
                    game_client.attack_recorder_.delay_statehandlers_.Add(statehander);
                }
            }
            else
            {
                // With no recorder the removal is applied through handleClientRemoveState, which
                // still skips dead units.
                handleClientRemoveState(local_client_id, target_id, state.state_data_.state_sid_, state.state_.state_id_);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
            return;
        }
    }

    /// <summary>
    /// Updates only left_round_ of a stored state after mapping a child target to its parent.
    /// end_round_ is not recomputed, and the instance is not notified from here.
    /// </summary>
    static private void handleStateRoundChangeCmd(int local_client_id, int target_id, int state_id, int left_round)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            if (game_client.isUnitHasParentUnit(target_id))
            {
                int old_id = target_id;
                int pos = 0;
                game_client.getUnitParentData(old_id, ref target_id, ref pos);
            }

            if (!game_client.client_units_.ContainsKey(target_id))
            {
                return;
            }
            GameClientUnit client_unit = game_client.client_units_[target_id];

            if (!client_unit.unit_states_.ContainsKey(state_id))
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleStateRoundChangeCmd [{0}][{1}][{2}]", target_id, state_id, left_round));
            GameClient.SkillState state = client_unit.unit_states_[state_id];
            // Unknown units or state ids returned earlier, so this write always lands on an
            // existing state.
            state.state_.left_round_ = left_round;
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
            return;
        }
    }

    /// <summary>
    /// 状态伤害表现
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="pDamage"></param>
    static private void showStateDamageCmd(int local_client_id, int src_id, IntPtr pstate_data, IntPtr pDamage)
	{
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}

            GameClient.SSkillStateData state_data = null;
            // Without state data there is no damage name to show, so the call ends here.
            if (pstate_data == IntPtr.Zero)
            {
                return;
            }
            state_data = (GameClient.SSkillStateData)Marshal.PtrToStructure(pstate_data, typeof(GameClient.SSkillStateData));

            GameClient.SDamageInfo damage = null;
            // Damage is optional to read, but a null damage or an unknown target after remapping
            // ends the call at the check below.
            if (pDamage != IntPtr.Zero)
			{
                damage = (GameClient.SDamageInfo)Marshal.PtrToStructure(pDamage, typeof(GameClient.SDamageInfo));
				if(game_client.isUnitHasParentUnit(damage.target_id_)){
					int parent_unit_id = 0;
					int parent_pos = 0;
					game_client.getUnitParentData(damage.target_id_, ref parent_unit_id, ref parent_pos);
					damage.target_id_ = parent_unit_id;
					damage.target_part_ = parent_pos;
				}
				if(game_client.isUnitHasParentUnit(src_id)){
					int parent_unit_id = 0;
					int parent_pos = 0;
					if (game_client.getUnitParentData(src_id, ref parent_unit_id, ref parent_pos)) {
						src_id = parent_unit_id;
					}
				}
			}

            if (damage == null || !game_client.client_units_.ContainsKey(damage.target_id_))
			{
				return;
			}
            // Shows the damage on the target using the damage name from the state data rather than
            // a skill name.
            game_client.ShowStateDamageCmd(damage.target_id_, damage.damage_sum_, state_data.damageName_);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// add a client unit
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="unit_id"></param>
    /// <param name="card_data"></param>
    /// <param name="corps_id"></param>
    /// <param name="slot_id"></param>
    static private void AddClientUnitCmd(int local_client_id, int unit_id, GameClient.SCardData card_data, byte corps_id, byte slot_id, byte force, byte attribute, byte star, byte rank, int parent_unit_id, byte add_type)
	{
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("AddClientUnit [{0},{1},{2},{3},{4}, {5}]", unit_id, card_data.card_sid_, card_data.cardName_, Convert.ToInt16(corps_id), Convert.ToInt16(slot_id), force));

            GameClientUnit client_unit = new GameClientUnit();
            client_unit.unit_id_ = unit_id;
            // 创建新的单位
            client_unit.card_data_ = card_data;

            // When no icon is set, one is built from ai_card_icon_ plus a suffix chosen by force:
            // 1 gives "_Wei", 3 "_Wu", 4 "_Han", 5 "_Qun", and 2 or any other value "_Shu".
            if (card_data.cardIcon_ == null)
            {
                string icon_res = card_data.ai_card_icon_ + "_Shu";
                if (force == 1)
                {
                    icon_res = card_data.ai_card_icon_ + "_Wei";
                }
                else if (force == 4)
                {
                    icon_res = card_data.ai_card_icon_ + "_Han";
                }
                else if (force == 5)
                {
                    icon_res = card_data.ai_card_icon_ + "_Qun";
                }
                else if (force == 3)
                {
                    icon_res = card_data.ai_card_icon_ + "_Wu";
                }
                else if (force == 2)
                {
                    icon_res = card_data.ai_card_icon_ + "_Shu";
                }
                client_unit.card_data_.cardIcon_ = icon_res;
                // The icon is written to both copies, so the card_data passed to the calls below
                // carries it too.
                card_data.cardIcon_ = icon_res;
            }

            client_unit.corps_id_ = corps_id;
            client_unit.slot_id_ = slot_id;
            client_unit.force_ = force;
            client_unit.attribute_ = attribute;
            client_unit.star_ = star;
            client_unit.parent_unit_id_ = parent_unit_id;

            // The unit is registered before the branch, so both child and top-level units are
            // reachable through client_units_.
            game_client.client_units_[unit_id] = client_unit;
            if (parent_unit_id != 0)
            {
                // A child unit sends the "unlockAddUnit" text input, is linked under its parent,
                // and gets no damage statistics or instance add call.
                ClientImport.handleTextInput(local_client_id, "unlockAddUnit");
                game_client.addUnitChildUnit(parent_unit_id, unit_id);
            }
            else
            {
                // Damage statistics are created for every top-level unit, and rank is used only
                // here.
                game_client.damage_show_infos_.createGameClientDamageInfo(unit_id, corps_id, star, rank, card_data);
                // When delay_unit_state_ is 1 the unit is registered and tracked but not added on
                // the instance.
                if (game_client.delay_unit_state_ != 1)
                {
                    game_client.AddClientUnitCmd(unit_id, card_data, corps_id, slot_id, force, attribute, add_type);
                }
                
            }
        }
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// remove a client unit
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="unit_id"></param>
    static private void RemoveClientUnitCmd(int local_client_id, int unit_id, byte remove_type)
	{
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if(game_client == null) 
			{
				return;
			}
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("RemoveClientUnit [{0},{1}]", unit_id, remove_type));
            GameClientUnit client_unit = game_client.getGameUnit(unit_id);
            // An existing unit with client_state_ 0 only triggers the "unlockAddUnit" text input
            // and gets no instance removal. An unknown unit falls through to the else branch.
            if (client_unit != null && client_unit.client_state_ == 0)
            {
                ClientImport.handleTextInput(local_client_id, "unlockAddUnit");
            }
            else
            {
                // Checked before the dictionary entry is removed below.
                bool is_child_unit = game_client.isUnitHasParentUnit(unit_id);
                // A non-zero remove_type removes a top-level unit even when delay_unit_state_ is
                // 1, while type 0 is suppressed in that case. Child units are never removed on the
                // instance.
                if (remove_type != 0 && !is_child_unit)
                {
                    game_client.RemoveClientUnitCmd(unit_id, remove_type);
                }
                else
                {
                    if (game_client.delay_unit_state_ != 1 && !is_child_unit)
                    {
                        game_client.RemoveClientUnitCmd(unit_id, remove_type);
                    }
                }
            }

			// The unit leaves client_units_ on every path that reaches here, whichever branch ran
			// above.
			game_client.client_units_.Remove(unit_id);
		}
		catch (Exception e)
		{
 			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
    }

    /// <summary>
    /// 单位复活
    /// </summary>
    /// <param name="local_client_id"></param>
    /// <param name="unit_id"></param>
    static void handleUnitReviveCmd(int local_client_id, int unit_id)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            GameClientUnit src_client_unit = game_client.getGameUnit(unit_id);
            if (src_client_unit == null)
            {
                return;
            }

            // dead_flag_ is cleared at once even when the visual revive is deferred, so
            // handleClientRemoveState acts on this unit immediately.
            src_client_unit.dead_flag_ = 0;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("UnitRevive [{0}]", unit_id));
            // During an attack the revive waits for ShowAttackEndCmd's flush; otherwise the
            // instance revives the unit now.
            if (game_client.attack_recorder_ != null)
            {
                game_client.attack_recorder_.delay_revivehandlers_.Add(unit_id);
            }
            else
            {
                game_client.HandleUnitReviveCmd(unit_id);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
}
