using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// GameClient's nested types and getters that the battle and PvE screens use, as they name them,
// over the native core's calls (see ClientImport).
public abstract partial class GameClient
{
	/// <summary>
	/// A DamageShowData's stage_id_: the adapter numbers a skill's stages from 1, and the first is
	/// the skill's hit on its own targets.
	/// </summary>
	public enum EDamageStage
	{
		EDS_SELF = 1,
	}

	/// <summary>
	/// HandleRefreshRoundUnitCmd's mov_up beside down (0) and up (1): the unit died and leaves the
	/// turn order.
	/// </summary>
	public enum EPvpMoveType : byte
	{
		EPMT_DEAD = 2,
	}

	/// <summary>
	/// What isSkipUnitRound answers for a unit: 0 it acts this round, else why it skips.
	/// </summary>
	public enum EPvpSkipType
	{
		EPST_DEAD = 1,
		EPST_DYSMNORRHEA,
		EPST_DEMENTED,
		EPST_SLUGGISH_MOVE,
	}

	/// <summary>
	/// The field types (SFightFieldData.field_type_, a scene type) of the campaign's normal and
	/// elite stages.
	/// </summary>
	public enum ENormalFieldType
	{
		ENORMAL_NORMAL = (int)ESceneType.ESceneType_Normal,
		ENORMAL_ELITE = (int)ESceneType.ESceneType_Hard,
	}

	/// <summary>
	/// A skill's target kind (SSkillData.target_type_) in the core's skill table: the skill aims at
	/// the enemy boss.
	/// </summary>
	public enum ESkillTargetType
	{
		SKILL_TARGET_TYPE_SELECT_ENEMY_BOSS = 1,
	}

	/// <summary>
	/// A selectable target's relation to the caster (SSkillTarget.target_type_), which picks the
	/// colour of its arrow in BattleHeroUIMap.m_targetTypeMap (0 yellow, 1 green, 2 red).
	/// </summary>
	public enum EForceRelationType
	{
	}

	/// <summary>
	/// A skill by its raw id at a level (the battle's preload reads the field's skills so).
	/// </summary>
	public SSkillData getSkillDataByRawId(int skill_raw_id, SSkillData.SKILL_INDEX level)
	{
		return getSSkillData(ClientImport.getSSkillDataByRawId(skill_raw_id, (byte)level));
	}

	public SSkillData getSkillData(int skill_id, SSkillData.SKILL_INDEX level)
	{
		return getSkillData(skill_id, (int)level);
	}

	/// <summary>
	/// The daily count of a scene, whose fields share it: what the core counts for the player on
	/// its first field, and the day's maximum, raised while the add-times activity covers the
	/// field's type.
	/// </summary>
	public void getSceneDailyCount(int scene_id, ref int challenge_count, ref int finish_count, Func<int, bool> add_times_open)
	{
		foreach (SFightFieldData field in getFieldDatasOfScene(scene_id).Values)
		{
			byte score = 0;
			byte daily_count = 0;
			getUserFieldInfo(field.field_id_, ref score, ref daily_count);
			challenge_count = daily_count;
			finish_count = add_times_open(field.field_type_) || (m_addTimesData != null && m_addTimesData.open_flag) ? GetAddTimesDailyMax(field) : field.daily_count_max_;
			return;
		}
	}
}
