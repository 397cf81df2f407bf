/*
 * BattleHeroSkillStateMgr turns the skill states on one hero into visual effects, and holds back
 * damage state operations until their hit time. HandleAddStateCmd looks up a state's show key in
 * the StateEffectMap table. It records each effect info in a per-kind group: prefab, color and
 * float infos are grouped by prefab or property name, and the other kinds share one list each.
 * Each group has a single live effect object. The first info in a group creates and starts that
 * effect, later infos replay it or Reset it, and HandleRemoveStateCmd ends it once the group
 * empties. DamageState queues state operations with a due time, and Update runs each one after
 * that time has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using Protocol;
using ProtoTable;

/// <summary>
/// 技能特效的管理
/// </summary>
public class BattleHeroSkillStateMgr
{
    /// <summary>
    /// Keyed by state_sid_, this holds the infos applied for each state so removal knows what to
    /// undo.
    /// </summary>
    private Dictionary<int, List<StateEffectInfoBase>> m_skillStateEffectMap;

	/// <summary>
	/// Fetched from the effect manager each time a new prefab effect is created, and not used
	/// otherwise.
	/// </summary>
	private PrefabEffectFactory m_prefabFactory;

	private BattleHeroEntity m_entity;


	// 持续本地化的状态特效
	private Dictionary<string, List<PrefabStateEffectInfo>> m_prefabEffectInfos;
	private Dictionary<string, List<ColorStateEffectInfo>> m_colorStateEffectInfos;
	private Dictionary<string, List<FloatStateEffectInfo>> m_floatStateEffectInfos;
	/// <summary>
	/// Scale, layer-weight, idle and animator-enable infos have no key, so all active infos of one
	/// kind share one list and one effect object.
	/// </summary>
	private List<ScaleStateEffectInfo> m_scaleStateEffectInfos;
	private List<LayerWeightStateEffectInfo> m_speedEffectInfo;
	private List<IdleStateEffectInfo> m_idleEffectInfo;
    private List<AnimatorEnableStateEffectInfo> m_animatorEnableEffectInfo;

	/// <summary>
	/// An entry is created together with the first info under a key and removed when that key's
	/// info list becomes empty in HandleRemoveStateCmd.
	/// </summary>
	private Dictionary<string, PrefabStateEffect> m_prefabEffect;
	private Dictionary<string, ColorStateEffect> m_colorStateEffect;
	private Dictionary<string, FloatStateEffect> m_floatStateEffect;
	private ScaleStateEffect m_scaleStateEffect;
	private LayerWeightStateEffect m_speedStateEffect;
	private IdleStateEffect m_idleStateEffect;
    private AnimatorEnableStateEffect m_animatorEnableStateEffect;

    // 等待后 伤害状态的时间
    private List<DamageState> m_damageStates;

	public BattleHeroSkillStateMgr(BattleHeroEntity entity)
	{
		m_entity = entity;

		m_skillStateEffectMap = new Dictionary<int, List<StateEffectInfoBase>>();

		m_prefabEffectInfos = new Dictionary<string, List<PrefabStateEffectInfo>>();
		m_colorStateEffectInfos = new Dictionary<string, List<ColorStateEffectInfo>>();
		m_floatStateEffectInfos = new Dictionary<string, List<FloatStateEffectInfo>>();
		m_scaleStateEffectInfos = new List<ScaleStateEffectInfo>();
		m_idleEffectInfo = new List<IdleStateEffectInfo>();
        m_animatorEnableEffectInfo = new List<AnimatorEnableStateEffectInfo>();

		m_prefabEffect = new Dictionary<string, PrefabStateEffect>();
		m_colorStateEffect = new Dictionary<string, ColorStateEffect>();
		m_floatStateEffect = new Dictionary<string, FloatStateEffect>();
		// These single effects stay null until the first info of their kind arrives, and go back
		// to null when their list empties.
		m_scaleStateEffect = null;
		m_speedEffectInfo = new List<LayerWeightStateEffectInfo>();
		m_speedStateEffect = null;
		m_idleStateEffect = null;
        m_animatorEnableStateEffect = null;

        // Pending operations with their absolute due time; DamageState fills this list and Update
        // drains it.
        m_damageStates = new List<DamageState>();
	}

    public void StateAppear(bool appear)
    {
        foreach(var kvp in m_prefabEffect)
        {
            kvp.Value.Appear(appear);
        }
    }

    #region AddState RemoveState
    /// <summary>
    /// 具体的状态增加
    /// </summary>
    /// <param name="srcID"></param>
    /// <param name="state"></param>
    public void HandleAddStateCmd(int srcID, SkillState state)
    {
		// The table maps stateShow_ keys to lists of effect infos; a state whose key has no entry
		// gets no visuals and is not recorded.
		StateEffectMap curLocalMap = TGLocalDataManager.GetLocalDataMap<StateEffectMap>();
		if ( curLocalMap.m_effects.ContainsKey( state.state_data_.stateShow_ ) )
		{
			List<StateEffectInfoBase> effectLocalList = curLocalMap.m_effects[state.state_data_.stateShow_];
			// 重新创建一个 所有影响
			List<StateEffectInfoBase> stateEffectList = new List<StateEffectInfoBase>();
			// The list is copied element by element so the list stored per state id is separate
			// from the table's list. Appending to it below never changes the table, but the info
			// objects themselves are shared.
			for ( int i = 0; i < effectLocalList.Count; i++ )
			{
				stateEffectList.Add( effectLocalList[i] );
			}

			for ( int i = 0; i < stateEffectList.Count; i++ )
			{
				StateEffectInfoBase curStateEffect = stateEffectList[i];
				switch ( curStateEffect.m_stateEffectType )
				{
					case TGStateEffectType.Prefab:
						PrefabStateEffectInfo prefabEffectInfo = (PrefabStateEffectInfo)curStateEffect;

						// The first info for a prefab name creates and starts the effect. A later
						// state using the same prefab only records its info and replays the
						// running effect, so each prefab exists once per hero.
						if ( !m_prefabEffectInfos.ContainsKey( prefabEffectInfo.m_prefabName ) )
						{
							List<PrefabStateEffectInfo> prefabStateList = new List<PrefabStateEffectInfo>();
							prefabStateList.Add( prefabEffectInfo );

							m_prefabEffectInfos.Add( prefabEffectInfo.m_prefabName, prefabStateList );

							m_prefabFactory = EldaRaCore.GetIntance().GetEffectMgr().GetPrefabFactory();

							PrefabStateEffect newPrefabEffect = new PrefabStateEffect( m_entity, prefabEffectInfo, m_prefabFactory );
							m_prefabEffect.Add( prefabEffectInfo.m_prefabName, newPrefabEffect );

							newPrefabEffect.StartEffect();
						}
						else
						{
							m_prefabEffectInfos[prefabEffectInfo.m_prefabName].Add( prefabEffectInfo );

							m_prefabEffect[prefabEffectInfo.m_prefabName].Replay();
						}

						break;
					case TGStateEffectType.FloatChange:
						FloatStateEffectInfo floatStateEffectInfo = (FloatStateEffectInfo)curStateEffect;

						// The first info for a property starts a float effect. Later ones Reset
						// the running effect to the newest info, while the list keeps the older
						// ones so a removal can fall back to them.
						if ( !m_floatStateEffectInfos.ContainsKey( floatStateEffectInfo.m_propertyName ) )
						{
							List<FloatStateEffectInfo> floatEffectList = new List<FloatStateEffectInfo>();
							floatEffectList.Add( floatStateEffectInfo );

							m_floatStateEffectInfos.Add( floatStateEffectInfo.m_propertyName, floatEffectList );

							FloatStateEffect newFloatEffect = new FloatStateEffect( m_entity, floatStateEffectInfo );
							m_floatStateEffect.Add( floatStateEffectInfo.m_propertyName, newFloatEffect );

							newFloatEffect.StartEffect();
						}
						else
						{
							m_floatStateEffectInfos[floatStateEffectInfo.m_propertyName].Add( floatStateEffectInfo );

							m_floatStateEffect[floatStateEffectInfo.m_propertyName].Reset( floatStateEffectInfo );
						}

						break;
					case TGStateEffectType.ColorChange:
						ColorStateEffectInfo colorStateEffectInfo = (ColorStateEffectInfo)curStateEffect;

						if ( !m_colorStateEffectInfos.ContainsKey( colorStateEffectInfo.m_propertyName ) )
						{
							List<ColorStateEffectInfo> colorEffectList = new List<ColorStateEffectInfo>();
							colorEffectList.Add( colorStateEffectInfo );

							m_colorStateEffectInfos.Add( colorStateEffectInfo.m_propertyName, colorEffectList );

							ColorStateEffect newColorEffect = new ColorStateEffect( m_entity, colorStateEffectInfo );
							m_colorStateEffect.Add( colorStateEffectInfo.m_propertyName, newColorEffect );

							newColorEffect.StartEffect();
						}
						else
						{
							m_colorStateEffectInfos[colorStateEffectInfo.m_propertyName].Add( colorStateEffectInfo );

							m_colorStateEffect[colorStateEffectInfo.m_propertyName].Reset( colorStateEffectInfo );
						}
						break;
					case TGStateEffectType.Scale:
						ScaleStateEffectInfo scaleStateEffectInfo = (ScaleStateEffectInfo)curStateEffect;

						m_scaleStateEffectInfos.Add( scaleStateEffectInfo );
						// A count of 1 means this is the only active scale info, so a fresh effect
						// is created. For example, infos A then B from two states: A starts the
						// effect, and B Resets it to B.
						if ( m_scaleStateEffectInfos.Count == 1 )
						{
							m_scaleStateEffect = new ScaleStateEffect( m_entity, scaleStateEffectInfo );

							m_scaleStateEffect.StartEffect();
						}
						else if( m_scaleStateEffectInfos.Count > 1 )
						{
							m_scaleStateEffect.Reset( scaleStateEffectInfo );
						}

						break;

					case TGStateEffectType.LayerWeight:
						LayerWeightStateEffectInfo speedStateEffectInfo = (LayerWeightStateEffectInfo)curStateEffect;

						m_speedEffectInfo.Add( speedStateEffectInfo );
						if ( m_speedEffectInfo.Count == 1 )
						{
							m_speedStateEffect = new LayerWeightStateEffect( m_entity, speedStateEffectInfo );

							m_speedStateEffect.StartEffect();
						}
						else if( m_speedEffectInfo.Count > 1 )
						{
							m_speedStateEffect.Reset( speedStateEffectInfo );
						}

						break;
					case TGStateEffectType.IdleState:
						IdleStateEffectInfo idleStateEffectInfo = (IdleStateEffectInfo)curStateEffect;

						// Unlike scale and layer weight, the idle effect follows the info with the
						// highest m_idleState, not the newest. With infos of 2 and 5 active,
						// adding a 3 keeps the effect on 5.
						m_idleEffectInfo.Add( idleStateEffectInfo );
						if ( m_idleEffectInfo.Count == 1 )
						{
							m_idleStateEffect = new IdleStateEffect( m_entity, idleStateEffectInfo );

							m_idleStateEffect.StartEffect();
						}
						else if( m_idleEffectInfo.Count > 1 )
						{
							// 找到最大的 idle优先级
							idleStateEffectInfo = GetMaxIdleState();
							m_idleStateEffect.Reset( idleStateEffectInfo );
						}

						break;
                    case TGStateEffectType.AnimatorEnable:
                        AnimatorEnableStateEffectInfo animatorEnableStateEffectInfo = (AnimatorEnableStateEffectInfo)curStateEffect;

                        m_animatorEnableEffectInfo.Add(animatorEnableStateEffectInfo);
                        // Only the first animator-enable info starts the effect; further infos are
                        // counted in the list but leave the running effect alone.
                        if (m_animatorEnableEffectInfo.Count == 1)
                        {
                            m_animatorEnableStateEffect = new AnimatorEnableStateEffect(m_entity, animatorEnableStateEffectInfo);
                            m_animatorEnableStateEffect.StartEffect();
                        }
                        break;
					default:

						break;
				}
			}

			// A repeated state id keeps the infos recorded under the earlier entry in the new list,
			// so a removal undoes them as well.
			List<StateEffectInfoBase> earlierEffectList;
			if ( m_skillStateEffectMap.TryGetValue( state.state_data_.state_sid_, out earlierEffectList ) )
			{
				stateEffectList.AddRange( earlierEffectList );
			}
			// For example, if id 7 is added with infos [A] and then again with [B], the entry
			// stored for id 7 becomes [B, A].
			m_skillStateEffectMap[state.state_data_.state_sid_] = stateEffectList;
		}
		else if (!string.IsNullOrEmpty(state.state_data_.stateShow_))
		{
			// A non-empty key that is missing from the table only logs a warning; an empty key is
			// skipped silently.
			Debug.LogWarning("StateEffectMap 表中并没有此状态的表现 state.state_data_.stateShow_:  " + state.state_data_.stateShow_ + "  stateId :" + state.state_data_.state_sid_);
		}
    }

    /// <summary>
    /// 具体的状态减少
    /// </summary>
    /// <param name="stateID"></param>
    public void HandleRemoveStateCmd(int stateID)
    {
		// Unknown ids are ignored, so removing an id that was never recorded, or one already
		// removed, does nothing.
		if(m_skillStateEffectMap.ContainsKey(stateID))
		{
			List<StateEffectInfoBase> stateEffectList = m_skillStateEffectMap[stateID];
			// Only the prefab, float and color branches can set this to false, which they do when
			// their group still holds infos from other states.
			bool canRemoveState = true;

			for ( int i = 0; i < stateEffectList.Count; i++ )
			{
				StateEffectInfoBase curStateEffect = stateEffectList[i];
				if(curStateEffect == null)
				{
					// A null entry ends the whole removal at once: the infos after it are not
					// undone and the id stays in the map.
					return;
				}

				TGStateEffectType curStateEffectType = curStateEffect.m_stateEffectType;
				switch ( curStateEffectType )
				{
					case TGStateEffectType.Prefab:
						PrefabStateEffectInfo prefabEffectInfo = (PrefabStateEffectInfo)curStateEffect;
						if(m_prefabEffectInfos.ContainsKey(prefabEffectInfo.m_prefabName))
						{
							List<PrefabStateEffectInfo> prefabStateList = m_prefabEffectInfos[prefabEffectInfo.m_prefabName];
							// The Contains check means an info that is already gone from its group
							// is not removed a second time.
							if(prefabStateList != null && prefabStateList.Count > 0 && prefabStateList.Contains(prefabEffectInfo))
							{
								prefabStateList.Remove(prefabEffectInfo);
							}

							if(prefabStateList == null || prefabStateList.Count == 0)
							{
								m_prefabEffectInfos.Remove(prefabEffectInfo.m_prefabName);

								if(m_prefabEffect.ContainsKey(prefabEffectInfo.m_prefabName))
								{
									m_prefabEffect[prefabEffectInfo.m_prefabName].EndEffect();
									m_prefabEffect.Remove(prefabEffectInfo.m_prefabName);
								}
							}
							else
							{
								canRemoveState = false;
							}
						}

						break;
					case TGStateEffectType.FloatChange:
						FloatStateEffectInfo floatStateEffectInfo = (FloatStateEffectInfo)curStateEffect;
						if (m_floatStateEffectInfos.ContainsKey(floatStateEffectInfo.m_propertyName))
						{
							List<FloatStateEffectInfo> floatEffectList = m_floatStateEffectInfos[floatStateEffectInfo.m_propertyName];

							if(floatEffectList != null && floatEffectList.Count > 0 && floatEffectList.Contains(floatStateEffectInfo))
							{
								floatEffectList.Remove(floatStateEffectInfo);
							}

							if(floatEffectList == null || floatEffectList.Count == 0)
							{
								m_floatStateEffectInfos.Remove(floatStateEffectInfo.m_propertyName);

								if(m_floatStateEffect.ContainsKey(floatStateEffectInfo.m_propertyName))
								{
									m_floatStateEffect[floatStateEffectInfo.m_propertyName].EndEffect();
									m_floatStateEffect.Remove(floatStateEffectInfo.m_propertyName);
								}
							}
							else
							{
								canRemoveState = false;

								// The effect falls back to the last info still in the group, which
								// is the newest one added by a state that is still active.
								FloatStateEffectInfo newFloatStateEffectInfo = floatEffectList[floatEffectList.Count - 1];
								m_floatStateEffect[floatStateEffectInfo.m_propertyName].Reset(newFloatStateEffectInfo);
							}
						}

						break;
					case TGStateEffectType.ColorChange:
						ColorStateEffectInfo colorStateEffectInfo = (ColorStateEffectInfo)curStateEffect;
						if (m_colorStateEffectInfos.ContainsKey(colorStateEffectInfo.m_propertyName))
						{
							List<ColorStateEffectInfo> colorEffectList = m_colorStateEffectInfos[colorStateEffectInfo.m_propertyName];

							if(colorEffectList != null && colorEffectList.Count > 0 && colorEffectList.Contains(colorStateEffectInfo))
							{
								colorEffectList.Remove(colorStateEffectInfo);
							}

							if(colorEffectList == null || colorEffectList.Count == 0)
							{
								m_colorStateEffectInfos.Remove(colorStateEffectInfo.m_propertyName);

								if(m_colorStateEffect.ContainsKey(colorStateEffectInfo.m_propertyName))
								{
									m_colorStateEffect[colorStateEffectInfo.m_propertyName].EndEffect();
									m_colorStateEffect.Remove(colorStateEffectInfo.m_propertyName);
								}
							}
							else
							{
								canRemoveState = false;

								ColorStateEffectInfo newColorStateEffectInfo = colorEffectList[colorEffectList.Count - 1];
								m_colorStateEffect[colorStateEffectInfo.m_propertyName].Reset(newColorStateEffectInfo);
							}
						}

						break;
					case TGStateEffectType.Scale:
						ScaleStateEffectInfo scaleStateEffectInfo = (ScaleStateEffectInfo)curStateEffect;

						if(m_scaleStateEffectInfos != null  && m_scaleStateEffectInfos.Count > 0 && m_scaleStateEffectInfos.Contains(scaleStateEffectInfo))
						{
							m_scaleStateEffectInfos.Remove(scaleStateEffectInfo);
						}

						if( m_scaleStateEffectInfos == null || m_scaleStateEffectInfos.Count == 0 )
						{
							if ( m_scaleStateEffect != null )
							{
								m_scaleStateEffect.EndEffect();
								m_scaleStateEffect = null;
							}
						}
						else
						{
							// Scale falls back to the newest remaining info in the same way, but
							// it never keeps the state id's entry alive.
							ScaleStateEffectInfo newScaleEffectInfo = m_scaleStateEffectInfos[m_scaleStateEffectInfos.Count - 1];
							m_scaleStateEffect.Reset( newScaleEffectInfo );
						}

						break;

					case TGStateEffectType.LayerWeight:
						LayerWeightStateEffectInfo speedStateEffectInfo = (LayerWeightStateEffectInfo)curStateEffect;

						if( m_speedEffectInfo != null && m_speedEffectInfo.Count > 0 && m_speedEffectInfo.Contains( speedStateEffectInfo ) )
						{
							m_speedEffectInfo.Remove( speedStateEffectInfo );
						}

						if(m_speedEffectInfo == null || m_speedEffectInfo.Count == 0 )
						{
							if ( m_speedStateEffect != null )
							{
								m_speedStateEffect.EndEffect();
								m_speedStateEffect = null;
							}
						}
						else
						{
							LayerWeightStateEffectInfo newWSpeedEffectInfo = m_speedEffectInfo[m_speedEffectInfo.Count - 1];
							m_speedStateEffect.Reset( newWSpeedEffectInfo );
						}

						break;
					case TGStateEffectType.IdleState:
						IdleStateEffectInfo idleStateEffectInfo = (IdleStateEffectInfo)curStateEffect;
						if( m_idleEffectInfo != null && m_idleEffectInfo.Count > 0 && m_idleEffectInfo.Contains( idleStateEffectInfo ) )
						{
							m_idleEffectInfo.Remove( idleStateEffectInfo );
						}

						if(m_idleEffectInfo == null || m_idleEffectInfo.Count == 0 )
						{
							if ( m_idleStateEffect != null )
							{
								m_idleStateEffect.EndEffect();
								m_idleStateEffect = null;
							}
						}
						else
						{
							// The remaining infos are searched for the highest priority, not the
							// newest.
							IdleStateEffectInfo maxIdleEffect = GetMaxIdleState();
							m_idleStateEffect.Reset( maxIdleEffect );
						}

						break;
                    case TGStateEffectType.AnimatorEnable:
                        if(m_animatorEnableEffectInfo.Count > 0)
                        {
                            // Animator-enable infos are counted rather than matched: each one
                            // removes the oldest entry, and the effect ends only when none remain.
                            m_animatorEnableEffectInfo.RemoveAt(0);
                        }

                        if(m_animatorEnableEffectInfo.Count == 0 && m_animatorEnableStateEffect != null)
                        {
                                m_animatorEnableStateEffect.EndEffect();
                                m_animatorEnableStateEffect = null;
                        }
                        break;
					default:

						break;
				}
			}

			// A kept entry can be passed to a later removal. Infos already taken out of their
			// group fail the Contains checks there.
			if(canRemoveState)
			{
				m_skillStateEffectMap.Remove(stateID);
				// The list is cleared only after it has been detached from the map.
				stateEffectList.Clear();
			}
		}
    }
	#endregion

	/// <summary>
	/// 状态优先级最高的 idle （目前没有结束整个状态的地方设计一个方法）
	/// </summary>
	/// <returns></returns>
	private IdleStateEffectInfo GetMaxIdleState()
	{
		// Only a strictly higher m_idleState replaces the current pick, so on ties the earliest
		// info wins. An empty list returns null, which is why callers use this only when the list
		// is non-empty.
		IdleStateEffectInfo maxIdleEffect = null;
		for ( int i = 0; i < m_idleEffectInfo.Count; i++ )
		{
			IdleStateEffectInfo curEffect = m_idleEffectInfo[i];

			if ( maxIdleEffect == null || maxIdleEffect.m_idleState < curEffect.m_idleState )
			{
				maxIdleEffect = curEffect;
			}
		}

		return maxIdleEffect;
	}


	public void RemovePrefabState()
	{
		// Every prefab effect is ended, but the dictionaries and info lists keep their entries.
		foreach ( var kvp in m_prefabEffect )
		{
			kvp.Value.EndEffect();
		}
	}
    
	/// <summary>
	/// 当销毁 角色 会调用全部 结束方法
	/// </summary>
	public void RemoveClientUnitCmd()
	{
		m_skillStateEffectMap.Clear();
		m_prefabEffectInfos.Clear();
		m_colorStateEffectInfos.Clear();
		m_floatStateEffectInfos.Clear();
		m_scaleStateEffectInfos.Clear();
		m_speedEffectInfo.Clear();
		m_idleEffectInfo.Clear();
		// Pending damage operations are dropped as well, so no queued state operation runs for
		// this unit after teardown.
		m_damageStates.Clear();

		// The effect dictionaries are iterated after their info lists are cleared; EndEffect is
		// called on each entry, but the entries themselves stay.
		foreach ( var kvp in m_prefabEffect )
		{
			kvp.Value.EndEffect();
		}

		foreach ( var kvp in m_colorStateEffect )
		{
			kvp.Value.EndEffect();
		}

		foreach ( var kvp in m_floatStateEffect )
		{
			kvp.Value.EndEffect();
		}

		if(m_scaleStateEffect != null)
		{
			m_scaleStateEffect.EndEffect();
		}
	}

	public void ChangeStateResetIdleState()
	{
		if( m_idleStateEffect != null )
		{
			// This is called through BattleHero when the battle state returns to IDLE, and only if
			// an idle effect is running.
			m_idleStateEffect.ChangeToIdleReset();
		}
	}

    #region// 伤害的状态

    public void DamageState( List<GameClient.SStateOperation> states, SSkillData skillData,double time )
    {
        // The hit timing comes from the skill's Hit entries, taken in the order they appear in the
        // TGSkillInfoContainer entry for skillRes_.
        string skillResName = skillData.skillRes_;
        List<HitEffectInfo> allHitEffectInfos = new List<HitEffectInfo>();

        TGSkillInfoContainer skillInfoContainer = TGLocalDataManager.GetLocalDataMap<TGSkillInfoContainer>();
        if(skillInfoContainer.m_skillInfoMap.ContainsKey(skillResName))
        {
            TGSkillEventInfo skillEventInfo = skillInfoContainer.m_skillInfoMap[skillResName];
            for(int i = 0; i < skillEventInfo.m_effectList.Count; i++)
            {
                EffectInfoBase curEffectInfo = skillEventInfo.m_effectList[i];

                if(curEffectInfo.m_effectType == TGSkillEffectType.Hit)
                {
                    HitEffectInfo curHitEffectInfo = (HitEffectInfo)curEffectInfo;
                    allHitEffectInfos.Add(curHitEffectInfo);
                }
            }
        }

        if(allHitEffectInfos.Count == 0 )
        {
            // With no Hit entries at all, a single default hit starting at time 0 is used.
            HitEffectInfo curHitEffectInfo = new HitEffectInfo(0d, 0.5d);
            allHitEffectInfos.Add(curHitEffectInfo);
        }

        TGSkillMap skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();


		for ( int i = 0; i < states.Count; i++ )
		{
			GameClient.SStateOperation curStateOper = states[i];

			HitEffectInfo curInfo = null;

            // stage_id_ counts from 1: stage n uses the n-th Hit entry. Stage 0, a negative stage
            // or one past the list gets a default hit at 0. For example, with 3 hits and stage_id_
            // 4, 4-1=3 is more than 2, so the default is used.
            if (curStateOper.stage_id_ > 0 && ((curStateOper.stage_id_ - 1) <= (allHitEffectInfos.Count - 1)))
			{
                curInfo = allHitEffectInfos[curStateOper.stage_id_ - 1];
			}
			else
			{
				curInfo = new HitEffectInfo( 0.0d, 0.5d );
			}

			HitEffectInfo curHitEffectInfo = new HitEffectInfo( curInfo );

            if (skillMap.m_presentInfoMap.ContainsKey(skillResName))
            {
                TGPresentInfo curPresentInfo = skillMap.m_presentInfoMap[skillResName];
                if (curPresentInfo.m_needPrepare && curPresentInfo.m_prepareTime > 0.0d)
                {
                       // The prepare time is added when the skill needs preparation, unless the
                       // prepare uses a black screen and GetSkipHeroOp returns true.
                       if(!curPresentInfo.m_prepareBlackScreen || (!EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp()))
                       {
					        curHitEffectInfo.m_startTime += curPresentInfo.m_prepareTime;
                       }
                }

                // Skills that are not far attacks also wait out their rush time. For example, hit
                // start 0.2 plus prepare 1.0 plus rush 0.3 gives a due time of time + 1.5.
                if (!curPresentInfo.m_farAttack && curPresentInfo.m_rushTime > 0.0d)
                {
                    curHitEffectInfo.m_startTime += curPresentInfo.m_rushTime;
                }
            }

            // The stored time is absolute: the passed time plus the computed delay.
            DamageState curDamageState = new DamageState(curStateOper, time + curHitEffectInfo.m_startTime);
            m_damageStates.Add(curDamageState);
        }

    }


    public void Update(double time)
    {
        if(m_damageStates.Count > 0)
        {
            List<DamageState> removeStates = new List<DamageState>();
            // An operation runs only when time is strictly greater than its due time. For example,
            // with a due time of 10.5, an Update at 10.5 waits and one at 10.6 runs it.
            for (int i = 0; i < m_damageStates.Count; ++i)
            {
                if(time > m_damageStates[i].m_time)
                {
                    // Due operations run in list order through the shared game client instance.
                    GameClient.game_client_.doStateOperation(m_damageStates[i].m_state);
                    removeStates.Add(m_damageStates[i]);
                }
            }

            // Removal happens after the scan, so the list is not changed while it is being
            // indexed.
            for(int i = 0; i < removeStates.Count; ++i)
            {
                m_damageStates.Remove(removeStates[i]);
            }
        }
    }

    #endregion
}

/// <summary>
/// DamageState pairs one state operation with the absolute time after which Update should run it.
/// </summary>
public class DamageState
{
    public double m_time;
    public GameClient.SStateOperation m_state;

    public DamageState(GameClient.SStateOperation state, double time)
    {
        m_state = state;
        m_time = time;
    }
}
