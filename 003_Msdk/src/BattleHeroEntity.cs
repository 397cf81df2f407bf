/*
 * Wraps one battle hero's GameObject and drives its animation, effects, colliders and death state.
 * The constructor resolves the prefab name, boss flag and figure data from FingureMap, then builds
 * the animator wrapper, the attach-point table, the collider list and, for bosses, the parts and
 * arrows. Skill and hit actions reach the animator in two ways: as a pending value, or as timed
 * entries in sorted queues. UpdateEntity sends them as one-shot integer pulses only while layer 0
 * is not in a transition. Death swaps in a ghost object, and DestroyInfoRecircleGO returns the
 * hero object to FieldResCacheMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleHeroEntity : BattleEntity
{
	public Vector3 m_spawnPosition;
	public readonly string m_heroName;
	public readonly Quaternion m_spawnRotation;
	public readonly int m_heroID;
	public readonly int m_heroResourceID;
	public readonly TEAM_IDX m_teamIdx;
		
	public readonly Dictionary<int, BattleHeroSkillInfo> m_skills;//技能列表
	public readonly POSITION_IDX m_seatID;//位置
	public readonly GameClient.EForceType m_country;//国家
	public readonly GameClient.ECardArrtibuteType m_element;//五行
	public readonly string m_resourceName;
	public readonly string m_prefabName;

	public readonly float m_figureType;
	public readonly float m_heroResourceType;
	
	public readonly bool m_isBoss;//是否是Boss

	private int m_skillType;
	private int m_skillTypeNeedSet;
	
	private TGBattleAnimatorController m_animatorController;//控制动画播放

	private BattleHeroProperty m_property;	//英雄属性

	private Dictionary<string, Transform> m_effectAttachPoints;//特效绑定点
	private EffectMgr m_effetMgr;//特效管理器
	private BattleHeroEntity m_attackhero = null;
	private Vector3 m_lookAtTarget = Vector3.zero;
	private Transform m_faceTransform;
	private Transform m_bodyTransform;

	//----战斗相关
	private bool m_isDead;
	private bool m_needRemove;//是否需要删除
	
	private List<Collider> m_collider;	//碰撞盒
	
	private int m_hitPart;
	
	private int m_attackedType;
	private int m_attackedTypeNeedToSet;

	//------------------------------------------
	
	//Boss身上的部位
	private Dictionary<int, GameObject> m_parts;

	//定缓存技能的时间，比如有的技能需要在时间轴的某个点释放
	private List<BattleHeroSkillSoon> m_skillStored;
	//定缓存技能的时间，比如有的技能需要在时间轴的某个点释放
	private List<BattleHeroSkillSoon> m_attackTypeStored;
	private BattleHeroSkillSoonComparer m_skillStoredComparer;
	//箭矢列表
	private List<Transform> m_arrowList;

	private GameObject m_deadGO;
	private Transform m_bloodTransform;
	
	public BattleHeroEntity(int heroID,
					  string resourceName,
					  GameClient.SCardData cardData,
	                  POSITION_IDX seatID,
	                  GameObject gameObject,
	                  Vector3 spawnPosition,
	                  Quaternion spawnRotation,
	                  TEAM_IDX team,
	                  GameClient.EForceType force,
	                  GameClient.ECardArrtibuteType element
	                  )
		: base(gameObject)
	{
		m_heroID = heroID;

		// m_resourceName keeps the original key, which is still used for the boss lookup.
		// m_prefabName may be remapped below and names the Body and Face children.
		m_resourceName = resourceName;
		m_prefabName = resourceName;
		
		m_heroResourceID = cardData.card_sid_;
		
		m_seatID = seatID;
		m_position = m_spawnPosition = spawnPosition; // 出生位置
		m_rotation = m_spawnRotation = spawnRotation;
		m_gameObject.transform.position = m_position;

		m_heroName = cardData.cardName_;
		m_teamIdx = team;

		m_country = force;
		m_element = element;
		
		FingureMap fingureMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
		if(fingureMap.m_finfureMapDataDic.ContainsKey(m_prefabName))
		{
			m_prefabName = fingureMap.m_finfureMapDataDic[m_prefabName].RealPrefabName;
		}
		
		// -1 means no skill is pending. UpdateEntity pulses the animator only while m_skillType
		// and m_skillTypeNeedSet differ.
		m_skillTypeNeedSet = m_skillType = -1;
		Animator anim = gameObject.GetComponent<Animator>(); // 动画
		
		m_isBoss = false;
		if(fingureMap.m_finfureMapDataDic.ContainsKey(m_resourceName) && fingureMap.m_finfureMapDataDic[m_resourceName].IsBoss)
		{
			m_isBoss = fingureMap.m_finfureMapDataDic[m_resourceName].IsBoss;
		}
		m_animatorController = new TGBattleAnimatorController(anim, m_prefabName, m_isBoss);
		
		// Figure data is keyed by cardData.cardRes_, not by resourceName. Without an entry,
		// m_figureType and m_heroResourceType stay 0.
		if(fingureMap.m_finfureMapDataDic.ContainsKey(cardData.cardRes_))
		{
			m_figureType = fingureMap.m_finfureMapDataDic[cardData.cardRes_].FingureType;
			m_heroResourceType = fingureMap.m_finfureMapDataDic[cardData.cardRes_].HeroId;
		}
		
		m_property = new BattleHeroProperty();	//基本属性
		
		//----模型相关
		m_effectAttachPoints = new Dictionary<string, Transform>();
		// Every enum value from FX_POINT0 to 23 gets its name as a key with a null placeholder, so
		// FindEffectAttachPoints only fills names that already exist in the table.
		for (EffectAttachPoint effectAttachPointIdx = EffectAttachPoint.FX_POINT0; (int)effectAttachPointIdx < 24; effectAttachPointIdx++)
		{
			string effectAttachPointName = effectAttachPointIdx.ToString();
			m_effectAttachPoints[effectAttachPointName] = null;
		}

		FindEffectAttachPoints(gameObject);
		
		// GetEffectAttachPoint falls back to the root transform, so this is non-null whenever the
		// GameObject exists.
		m_bloodTransform = GetEffectAttachPoint(EffectAttachPoint.POSITION_BLOOD);

		//特效管理器
		m_effetMgr = EldaRaCore.GetIntance().GetEffectMgr();
		
		//战斗技能
		m_skills = new Dictionary<int, BattleHeroSkillInfo>();
		
		//设置国家颜色
		if (CountryColorMap.m_countryColorMap.ContainsKey((int)m_country))
		{
			// The country tint is applied only when monster_type_ is 0 or 1 and the country has a
			// colour entry.
			if(cardData.monster_type_ == 0 || cardData.monster_type_ == 1)
			{
				SetColor("_ColorR", CountryColorMap.m_countryColorMap[(int)m_country], true);
			}
		}
		
		base.m_gameObject.name = "hero_" + m_seatID + "_" + m_teamIdx + "_" + heroID + "_" + cardData.card_sid_;
		
		// FindChild looks at direct children only, so either transform is null when the prefab has
		// no child with that exact name.
		m_bodyTransform = m_gameObject.transform.FindChild(m_prefabName + "_Body");
		string faceName = m_prefabName + "_Face";
		m_faceTransform = m_gameObject.transform.FindChild(faceName);
		
		//战斗相关
		m_isDead = false;
		m_needRemove = false;
		m_collider = new List<Collider>();
		// The root collider goes in first. Boss part colliders and the ghost's collider are
		// appended later, so EnableCollider toggles all of them together.
		Collider colliderBox = m_gameObject.GetComponent<Collider>();
		if (colliderBox != null)
		{
			m_collider.Add(colliderBox);
		}
		m_hitPart = 0;
		m_parts = new Dictionary<int, GameObject>();
		m_arrowList = new List<Transform>();
		if(m_isBoss)
		{
			// Bosses look up Part0/Part1 and Arrow0/Arrow1. Missing objects are skipped, so
			// m_parts and m_arrowList each hold zero to two entries.
			for(int i=0; i < 2; i++)
			{
				GameObject go = TGCommonFunc.GetGameObjectByName(m_gameObject, "Part" + i);
				if(go != null)
				{
					m_parts.Add(i, go);

					colliderBox = go.GetComponent<Collider>();
					if (colliderBox != null)
					{
						m_collider.Add(colliderBox);
					}
				}
				Transform tf = TGCommonFunc.GetComponentByName<Transform>(m_gameObject, "Arrow" + i);
				if(tf != null)
					m_arrowList.Add(tf);
			}
		}
		//技能缓存表
		m_skillStored = new List<BattleHeroSkillSoon>();
		m_attackTypeStored = new List<BattleHeroSkillSoon>();
		m_skillStoredComparer = new BattleHeroSkillSoonComparer();
		// Layer 1 starts with no influence until SetAnimatorLayerWeight raises it.
		m_animatorController.SetLayerWeight(1, 0);
	}
	
	public List<Vector3> GetArrowPosList()
	{
		// The list holds world positions read at call time. It is empty for non-bosses.
		List<Vector3> posList = new List<Vector3>();
		for(int i=0;i<m_arrowList.Count;i++)
		{
			posList.Add(m_arrowList[i].position);
		}
		return posList;
	}
	
	public void SetAnimatorLayerWeight(int layerIdx, float Weight)
	{
		m_animatorController.SetLayerWeight(layerIdx, Weight);
	}
	
	public void SetAnimationSpeed(float speed)
	{
		// Speeds are clamped into [0.00001, 10]. For example, 0 becomes 0.00001 and 15 becomes 10,
		// so this call never fully freezes the animator.
		m_animatorController.SetSpeed(Mathf.Clamp(speed, 0.00001f, 10f));
	}
	
	public Dictionary<int, GameObject> GetParts()
	{
		return m_parts;
	}
	
	public void SetHitPart(int hitPart)
	{
		// m_hitPart also selects the boss bone remap in GetEffectAttachPoint.
		m_hitPart = hitPart;
		m_animatorController.SetFloat("HitPart", hitPart);
	}
	
	public void EnableAnimator(bool enable)
	{
		m_animatorController.EnableAnimator(enable);
	}
	
	public void SetIdleState(int idleState)
	{
		m_animatorController.SetFloat("IdleState",idleState);
	}
	
	/// <summary>
	/// 设置初始朝向
	/// </summary>
	public void SetRotationInitiate()
	{
		SetRotation(m_spawnRotation);
	}
	
	public void SetAttackedType(int attackedType)
	{
		// The value is only stored here. The next UpdateEntity call outside a transition pulses it
		// into BossHitType.
		m_attackedTypeNeedToSet = attackedType;
	}
	/// <summary>
	/// 状态改变  左右脸之间换
	/// </summary>
	public void HandleUnitDisplayStateCmd(int stateID, string bodyMaterial)
	{
		//显示脸
		m_animatorController.SetFloat("StateID",stateID);

		if(!string.IsNullOrEmpty(bodyMaterial))
		{
			//换衣服
			Material mat = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<Material>(bodyMaterial);
			// The body material is swapped only when a name is given, the material loads, and the
			// body is active in the hierarchy.
			if(mat != null && m_bodyTransform.gameObject.activeInHierarchy)
				m_bodyTransform.renderer.material = mat;
		}
	}
	
	public bool GetIsDead()
	{
		return m_isDead;
	}
	
	/// <summary>
	/// 开启碰撞
	/// </summary>
	public void EnableCollider(bool enable)
	{
		for (int i = 0; i < m_collider.Count; i++)
		{
			if (null != m_collider[i])
			{
				m_collider[i].enabled = enable;
			}
		}
	}
	
	/// <summary>
	/// 设置死亡
	/// </summary>
	public void HandleUnitDeadCmd()
	{
		// Only the flag changes here; DoUnitDead performs the visual swap to the ghost.
		m_isDead = true;
	}
	
	public void HandleUnitReviveCmd()
	{
		// Reverses DoUnitDead: the hero object is shown again, the ghost is hidden, and _Alphabias
		// is reset to 0 through the base SetFloatProperty.
		m_isDead = false;
		m_gameObject.SetActive(true);
		if(m_deadGO!=null)
		{
			m_deadGO.SetActive(false);
		}
		SetFloatProperty("_Alphabias",0);
	}
	
	public void DoUnitDead()
	{
		// The ghost is created once and then reused. Its collider and changeable components are
		// registered alongside the hero's.
		if(m_deadGO==null)
		{
			m_deadGO = PubMethod.GetInstanceGObyPath("GamePlayerPrefab/Ghost", null);
			m_deadGO.transform.position = m_spawnPosition;
			m_deadGO.transform.rotation = m_spawnRotation;
			Collider colliderBox = m_deadGO.GetComponent<Collider>();
			if (colliderBox != null)
			{
				m_collider.Add(colliderBox);
			}
			
			GetChangableComponents(m_deadGO);
		}
		m_gameObject.SetActive(false);
	}
	
	private void ResetChangableComponents()
	{
		// Rebuilds the changeable-component lists from the hero and the ghost, so components
		// swapped since the last scan are tracked.
		ClearChangableComponents();
		GetChangableComponents(m_gameObject);
		if(m_deadGO!=null)
		{
			GetChangableComponents(m_deadGO);
		}
	}
	
	public override GameObject GetGameObject()
	{
		GameObject go = m_gameObject;
		
		// While the ghost is active it stands in for the hero, so callers get the ghost's object.
		if(m_deadGO!=null && m_deadGO.activeSelf == true)
		{
			go = m_deadGO;
		}
		
		return go;
	}
	
	public void DestroyInfoRecircleGO()
	{
		m_gameObject.SetActive(false);
		// The object goes back to the cache keyed by the my-team flag and the hero id. After that
		// the collections stay allocated but empty.
		FieldResCacheMgr.getInstance().AddCardInstance(m_teamIdx == TEAM_IDX.MY_TEAM, m_heroID, m_gameObject);
		m_changableMaterials.Clear();
		m_renderers.Clear();
		ClearSkillEffect();
		m_particleSystems.Clear();
		m_arrowList.Clear();
		m_parts.Clear();
		m_skillStored.Clear();
		m_attackTypeStored.Clear();
		m_collider.Clear();
		m_faceTransform = null;
		m_bodyTransform = null;
		m_effectAttachPoints.Clear();
		m_collider.Clear();
		if (m_animatorController != null)
		{
			// After release the controller is null. UpdateEntity checks for this and then skips
			// all animation work.
			m_animatorController.ReleaseAnimatorController();
			m_animatorController = null;
		}
		if(m_deadGO != null)
		{
			Object.Destroy(m_deadGO);
		}
		m_deadGO = null;
	}
	
	public override void Destory()
	{
		// Recycles the GameObject before the base teardown runs.
		DestroyInfoRecircleGO();
		base.Destory();
	}
	
	/// <summary>
	/// 正在攻击我的英雄
	/// </summary>
	public void SetCurAttackHero(BattleHeroEntity attackhero)
	{
		m_attackhero = attackhero;
	}
	
	/// <summary>
	/// 重置回初始位置
	/// </summary>
	public void ResetSpawnPositions()
	{
		TGFormationMap formationMap = TGLocalDataManager.GetLocalDataMap<TGFormationMap>();
		if(formationMap == null)
			return;

		// This is the default seat position for the team, which the odd and boss tables below may
		// override.
		m_spawnPosition = formationMap.m_spawnPositions[(int)m_teamIdx][(int)m_seatID];

		//如果1-6 都空缺 那么7- 10 出生点改变
		Dictionary<int,BattleHero> heros = BattleCharactorMgr.GetInstance().GetHeros();
		if(heros == null)
			heros = new Dictionary<int, BattleHero>();
		int countShort = 0;
		int countLong = 0;
		// Only heroes on this hero's team are counted, split into seats 1–6 and all other seats.
		foreach(KeyValuePair<int,BattleHero> kvp in heros)
		{
			BattleHeroEntity tmpEntity = kvp.Value.GetHeroEntity();
			if(tmpEntity.m_teamIdx == m_teamIdx)
			{
				if((int)tmpEntity.m_seatID >= 1 && (int)tmpEntity.m_seatID <= 6)
				{
					countShort ++;
				}
				else
				{
					countLong ++;
				}
			}
		}
		// Example: 3 short-seat and 2 other heroes give true. Any group of 4 or more gives false,
		// which keeps the default position.
		bool oddPosition = countShort < 4 && countLong < 4;
		if(formationMap.m_spawnOddPositions.ContainsKey((int)m_teamIdx) && formationMap.m_spawnOddPositions[(int)m_teamIdx].ContainsKey((int)m_seatID) && oddPosition)
		{
			m_spawnPosition = formationMap.m_spawnOddPositions[(int)m_teamIdx][(int)m_seatID];
		}

		// The boss table is checked last, so it wins over both earlier choices.
		if(m_isBoss && formationMap.m_bossPositions.ContainsKey((int)m_teamIdx) && formationMap.m_bossPositions[(int)m_teamIdx].ContainsKey((int)m_seatID))
		{
			m_spawnPosition = formationMap.m_bossPositions[(int)m_teamIdx][(int)m_seatID];
		}
		SetPosition(m_spawnPosition);
	}
	
	public void SetFace(FaceMap.FaceType face)
	{
		// The material name is the prefab name plus "_Face" plus the FaceMap suffix for the
		// requested face.
		if(m_faceTransform != null && FaceMap.m_faceMap.ContainsKey((int)face))
		{
			string faceName = m_prefabName + "_Face";
			m_faceTransform.renderer.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<Material>(faceName + FaceMap.m_faceMap[(int)face]);
		}
		
		// This runs even when the face was not changed, so the component lists are always
		// rescanned.
		ResetChangableComponents();
	}
	
	private void FindEffectAttachPoints(GameObject go)
	{
		// This is a depth-first walk of the hierarchy. The null check keeps the first transform
		// found for each name, so later duplicates are ignored.
		for (int i = 0; i < go.transform.childCount; i++)
		{
			Transform tf = go.transform.GetChild(i);
			string tfName = tf.gameObject.name;
			if (m_effectAttachPoints.ContainsKey(tfName) && m_effectAttachPoints[tfName] == null)
			{
				m_effectAttachPoints[tfName] = tf;
			}
			FindEffectAttachPoints(tf.gameObject);
		}
	}
	
	public void SetHeroDead(bool dead)
	{
		m_animatorController.SetBool("Dead",dead);
	}
	
	public void SetHeroSkillNow(string skillType, double time)
	{
		AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
		// Animation names unknown to AnimationIDMap are silently ignored.
		if (animIDMap.m_animationIDMap.ContainsKey(skillType))
		{
			SetHeroSkillNow(animIDMap.m_animationIDMap[skillType], time);
		}
	}
	
	//在当前时间轴上设置技能释放的时间
	public void SetHeroSkillSoon(int skillType, double setTime, double waitTime)
	{
		BattleHeroSkillSoon item = new BattleHeroSkillSoon(skillType, setTime, waitTime);
		m_skillStored.Add(item);
		// Sorting after each add matters because UpdateEntity only ever checks index 0.
		m_skillStored.Sort(m_skillStoredComparer);
	}
	
	//在当前时间轴上设置技能动作的时间
	public void SetHeroAttackTypeSoon(int attackType, double setTime, double waitTime)
	{
		BattleHeroSkillSoon item = new BattleHeroSkillSoon(attackType, setTime, waitTime);
		m_attackTypeStored.Add(item);
		m_attackTypeStored.Sort(m_skillStoredComparer);
	}
	
	public void ClearSkillSoon()
	{
		m_skillStored.Clear();
		m_attackTypeStored.Clear();
	}
	
	public void ClearSkillEffect()
	{
		if (m_effetMgr != null)
		{
			m_effetMgr.ClearEffects();
		}
	}
	
	/// <summary>
	/// 设置英雄技能攻击动作，用动画的YZ层来设置
	/// </summary>
	public void SetHeroSkillNow(int skillType, double time)
	{
		// SkillType is set immediately, and m_skillType still differs afterward. For example, with
		// 3, the next UpdateEntity sets 3 again, updates, then resets to -1 and clears both
		// fields. Passing -1 leaves both fields equal, so no repeat pulse follows.
		m_skillTypeNeedSet = skillType;
		m_animatorController.Update();
		m_animatorController.SetInteger("SkillType", m_skillTypeNeedSet);
		if (m_effetMgr == null)
		{
			// The effect manager is fetched lazily in case it was unavailable at construction.
			m_effetMgr = EldaRaCore.GetIntance().GetEffectMgr();
		}
		if (m_effetMgr != null)
		{
			m_effetMgr.SkillTypeSet(this, skillType, time);
		}
	}

	/// <summary>
	/// 设置被人打的受击类型,用动画的YZ层来设置
	/// </summary>
	private void SetAttackedType()
	{
		// A pulse: the value is set and applied with Update, then reset to -1 so the hit
		// transition does not fire again on later frames.
		m_animatorController.SetInteger("BossHitType", m_attackedTypeNeedToSet);
		m_animatorController.Update();
		m_animatorController.SetInteger("BossHitType", -1);

		m_attackedType = m_attackedTypeNeedToSet = -1;
	}
	
	/// <summary>
	/// 设置英雄技能攻击动作，用动画的YZ层来设置
	/// </summary>
	private void SetHeroSkillNow()
	{
		m_animatorController.SetInteger("SkillType", m_skillTypeNeedSet);
		m_animatorController.Update();
		m_animatorController.SetInteger("SkillType", -1);

		m_skillType = m_skillTypeNeedSet = -1;
	}
	
	public override void SetPosition(Vector3 position)
	{
		m_position = position;
		m_gameObject.transform.position = m_position;
	}
	
	public override void UpdateEntity(double time)
	{
		base.UpdateEntity(time);
		
		//这个 if 判断，意味着技能动作起效果后，就要运行到下一个技能动作中去了
		//所以一个技能动作，会在结束前一帧后什么都不做，以待下一个技能动作
		//---技能动画播放的判定逻辑---
		//每帧都给HeroProperty里面的m_skillType 及 m_attackedType赋值， 然后的运行 一边接着一边运行 ，也就是SetHeroSkillNow 还有SetAttackType
		if(m_animatorController!=null && m_animatorController.IsInTransition(0) == false)
		{
			if (m_skillType != m_skillTypeNeedSet)
			{
				SetHeroSkillNow();
			}
			else
			{
				// 在当前时间轴上设置技能释放的时间
				if (m_skillStored.Count > 0)
				{
					// The entry fires only once time is strictly greater than its set time plus
					// its wait. For example, set 10.0 and wait 0.5 fire on the first call after
					// 10.5.
					if (time > m_skillStored[0].m_skillSetTime + m_skillStored[0].m_skillWatiTime)
					{
						int needToSet = m_skillStored[0].m_skillNeedToSet;
						m_animatorController.SetInteger("SkillType", needToSet);
						m_animatorController.Update();
						m_animatorController.SetInteger("SkillType", -1);

						if (m_effetMgr == null)
						{
							m_effetMgr = EldaRaCore.GetIntance().GetEffectMgr();
						}
						if (m_effetMgr != null)
						{
							// Queued skills notify the effect manager. Queued hit types below do
							// not.
							m_effetMgr.SkillTypeSet(this, needToSet, time);
						}

						m_skillStored.RemoveAt(0);
					}
				}
			}
			
			if(m_attackedType != m_attackedTypeNeedToSet)
			{
				SetAttackedType();
			}
			else
			{
				// 在当前时间轴上设置技能释放的时间
				if (m_attackTypeStored.Count > 0)
				{
					if (time > m_attackTypeStored[0].m_skillSetTime + m_attackTypeStored[0].m_skillWatiTime)
					{
						m_animatorController.SetInteger("BossHitType", m_attackTypeStored[0].m_skillNeedToSet);
						m_animatorController.Update();
						m_animatorController.SetInteger("BossHitType", -1);

						m_attackTypeStored.RemoveAt(0);
					}
				}
			}
		}
		
		Vector3 targetPosition = Vector3.zero;
		if (m_attackhero != null)
		{
			targetPosition = m_attackhero.GetPosition();
		}
		// The look-at point moves at most 0.5 units per call toward the attacker, or toward the
		// origin when there is none. Its height is pinned to 1, and it only takes effect through
		// SetLookAtAttackHero.
		m_lookAtTarget = Vector3.MoveTowards(m_lookAtTarget, targetPosition, 0.5f);
		m_lookAtTarget.y = 1f;
	}
	
	public void SetLookAtAttackHero()
	{
		m_animatorController.SetLookAtAttackHero(m_lookAtTarget);
	}
	
	public Transform GetEffectAttachPoint(EffectAttachPoint effectAttachPointType)
	{
		Transform effectAttachPoint = null;

		FingureMap fingureMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
		// For bosses, the requested point is remapped through the table for the current m_hitPart
		// before the name lookup.
		if(m_isBoss && fingureMap.m_normalBoneToBossBoneMap.ContainsKey(m_hitPart) && fingureMap.m_normalBoneToBossBoneMap[m_hitPart].ContainsKey((int)effectAttachPointType))
		{
			effectAttachPointType = fingureMap.m_normalBoneToBossBoneMap[m_hitPart][(int)effectAttachPointType];
			Debug.Log("effectAttachPointType:  " + effectAttachPointType);
		}

		string effectAttachPointName = effectAttachPointType.ToString();
		if (m_effectAttachPoints.ContainsKey(effectAttachPointName) && m_effectAttachPoints[effectAttachPointName] != null)
		{
			effectAttachPoint = m_effectAttachPoints[effectAttachPointName];
		}
		else if(m_gameObject != null)
		{
			// When no bone is found, the root transform is used, so the result is null only when
			// m_gameObject is null.
			effectAttachPoint = m_gameObject.transform;
		}
		else
		{
			Debug.LogWarning("Debug  :找不到攻击点 EffectAttachPoint:" + effectAttachPointName + " heroId " + this.m_heroID + "m_gameObject ==null" + (m_gameObject==null));
		}
		return effectAttachPoint;
	}
	
	public Vector3 GetEffectAttachPos(EffectAttachPoint effectAttachPointType)
	{
		// Returns the zero vector when no attach point resolves.
		Vector3 position = Vector3.zero;
		Transform effectAttachPoint = GetEffectAttachPoint(effectAttachPointType);
		if (effectAttachPoint != null)
		{
			position = effectAttachPoint.position;
		}
		return position;
	}

	public Vector3 GetBloodAttachPos()
	{
		Vector3 position = Vector3.zero;
		if (m_bloodTransform != null)
		{
			position = m_bloodTransform.position;
		}
		return position;
	}

	public Quaternion GetEffectAttachRotation(EffectAttachPoint effectAttachPointType)
	{
		Quaternion rotation = Quaternion.identity;
		Transform effectAttachPoint = GetEffectAttachPoint(effectAttachPointType);
		if (effectAttachPoint != null)
		{
			rotation = effectAttachPoint.rotation;
		}
		return rotation;
	}

	
	//返回英雄的属性集合
	public BattleHeroProperty GetHeroProperty()
	{
		return m_property;
	}
	
	//改变属性的值
	public void HeroPropChange(string propName, double proVal)
	{
		// Only existing property names are updated; unknown names are ignored.
		if (m_property.m_propertys.ContainsKey(propName))
		{
			m_property.m_propertys[propName] = proVal;
		}
	}
	
	public void HandleUnitSkillInitCmd(GameClient.SSkillData[] skills)
	{
		m_skills.Clear();
		GameClient.SSkillData data = null;
		for (int i = 0; i < skills.Length; i++)
		{
			data = skills[i];
			// Null entries are skipped. A repeated skill_id_ makes Dictionary.Add throw.
			if(data!=null)
				m_skills.Add(data.skill_id_, new BattleHeroSkillInfo(data));
		}
	}
	
	public void RemoveClientUnitCmd()
	{
		// Recycles the object exactly like Destory, but without the base teardown.
		DestroyInfoRecircleGO();
	}
	
	/// <summary>
	/// 设置需要删除
	/// </summary>
	public void SetNeedRemove()
	{
		m_needRemove = true;
	}
	
	public bool GetNeedRemove()
	{
		return m_needRemove;
	}
	
	/// <summary>
	/// 设置初始位置朝向
	/// </summary>
	public void SetAtSpawnPosition()
	{
		// Uses m_spawnPosition, which ResetSpawnPositions may have replaced with an odd or boss
		// position.
		SetPosition(m_spawnPosition);
		SetRotation(m_spawnRotation);
	}
}
