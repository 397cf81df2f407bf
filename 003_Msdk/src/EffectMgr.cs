/*
 * Schedules and runs the skill effects of a battle. The event methods look up effect templates in
 * the local data maps, have EffectFactory build effects with absolute times, and register each
 * effect's info in a sorted pending list and in a map to its effect. UpdateEffectMgr is called
 * with the current time to start, update and end each effect as its time window passes. Initiate
 * must run before effects are created or cleared.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class EffectMgr {

    /// <summary>
    /// Infos of effects not yet ended, sorted by m_comparer after each batch of additions.
    /// </summary>
    private List<EffectInfoBase> m_unfinishedEffects;
    private List<EffectInfoBase> m_finishedEffects;
    /// <summary>
    /// Maps each effect's own info object, as returned by GetEffectInfo, to the effect that runs
    /// it.
    /// </summary>
    private Dictionary<EffectInfoBase, EffectBase> m_effects;
    private EffectFactory m_effectFactory;
    private EffectComparer m_comparer;
    private PrefabEffectFactory m_prefabEffectFactory;
    private AudioEffectFactory m_audioFactory;
    public EffectMgr()
    {
        m_unfinishedEffects = new List<EffectInfoBase>();
        m_finishedEffects = new List<EffectInfoBase>();
        m_effects = new Dictionary<EffectInfoBase, EffectBase>();
        m_effectFactory = null;
        m_comparer = new EffectComparer();
    }

    public PrefabEffectFactory GetPrefabFactory()
    {
        return m_prefabEffectFactory;
    }

    public void Initiate(BattleSceneMgr sceneMgr, TGCameraMgr cameraMgr, BattleCharactorMgr charactorMgr, BattleUIMgr battleUISys, List<string> prefabEffects, List<string> audioEffects)
    {
        m_prefabEffectFactory = new PrefabEffectFactory( prefabEffects);
        m_audioFactory = new AudioEffectFactory(audioEffects);
        m_effectFactory = new EffectFactory(sceneMgr, cameraMgr, charactorMgr, battleUISys, m_prefabEffectFactory, m_audioFactory);
    }

    public void Uninitiate()
    {
        // Ending effects first lets them return their prefab objects before the factories are
        // released; after that, unused assets are unloaded and a collection is forced.
        ClearEffects();
        m_effectFactory.Uninitiate();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void ClearEffects()
    {
        // Every registered effect is ended, including ones still waiting to start, before the
        // lists are emptied and all pooled prefabs are recycled.
        foreach(KeyValuePair<EffectInfoBase, EffectBase> pair in m_effects)
        {
            if (pair.Value != null)
            {
                pair.Value.EndEffect();
            }
        }
        m_effects.Clear();
        m_finishedEffects.Clear();
        m_unfinishedEffects.Clear();
        m_prefabEffectFactory.ReCycleAll();
    }

    public void SkillTypeSet(BattleHeroEntity source, int skillType, double skillStartTime)
    {
        // The hero's card gives the resource path that keys the skill-type event map.
        SCardData data = EldaRaCore.GetCardData(source.m_heroResourceID);
        if( data != null)
        {
            TGSkillTypeEventInfoContainer obj = TGLocalDataManager.GetLocalDataMap<TGSkillTypeEventInfoContainer>();
            string path = data.cardRes_;
            if (obj.m_skillInfoMap.ContainsKey(path) && obj.m_skillInfoMap[path].ContainsKey(skillType))
            {
                TGSkillTypeEventInfo skillTypeInfo = obj.m_skillInfoMap[path][skillType];
                // These effects get the hero as both attacker and target and a null target list.
                SetEventList(source, source, null, skillTypeInfo.m_effectList, skillStartTime);
            }
            // A non-boss hero also gets the effects listed under the shared AllHeros key for this
            // skill type, so it can receive both sets.
            if (!source.m_isBoss && obj.m_skillInfoMap.ContainsKey("AllHeros") && obj.m_skillInfoMap["AllHeros"].ContainsKey(skillType))
            {
                TGSkillTypeEventInfo skillTypeInfo = obj.m_skillInfoMap["AllHeros"][skillType];
                SetEventList(source, source, null, skillTypeInfo.m_effectList, skillStartTime);
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :SkillTypeSet:  " + source.m_heroResourceID);
        }
    }

    private void SetEventList(BattleHeroEntity source, BattleHeroEntity target, List<BattleHeroEntity> targets, List<EffectInfoBase> eventList, double skillStartTime)
    {
        // Does nothing until Initiate has built the factory.
        if(m_effectFactory != null)
        {
            for (int index = 0; index < eventList.Count; index++)
            {
                EffectBase tempBase = m_effectFactory.CreateEffect(eventList[index], source, target, targets, skillStartTime, null);
                if(tempBase != null)
                {
                    EffectInfoBase info = tempBase.GetEffectInfo();
                    m_unfinishedEffects.Add(info);
                    // Dictionary.Add throws on an existing key, so each created effect must return
                    // its own info object.
                    m_effects.Add(info, tempBase);
                }
            }
            m_unfinishedEffects.Sort(m_comparer);
        }
    }

    public void DamageHappend(BattleHeroEntity source, BattleHeroEntity target, List<BattleHeroEntity> targets, SSkillData skillData, List<DamageShowData> damages, double damageTime)
    {
        TGSkillInfoContainer skillInfoMap = TGLocalDataManager.GetLocalDataMap<TGSkillInfoContainer>();
        TGSkillMap skillDataMap = TGLocalDataManager.GetLocalDataMap<TGSkillMap>();
        string path = skillData.skillRes_;
        List<HitEffectInfo> hitEffectInfo = new List<HitEffectInfo>();
        // Hit templates are gathered in list order, so the n-th Hit entry serves damage stage n.
        if (skillInfoMap.m_skillInfoMap.ContainsKey(path))
        {
            TGSkillEventInfo skillInfo = skillInfoMap.m_skillInfoMap[path];
            for (int index = 0; index < skillInfo.m_effectList.Count; index++)
            {
                if (skillInfo.m_effectList[index].m_effectType == TGSkillEffectType.Hit)
                {
                    HitEffectInfo hitInfo = skillInfo.m_effectList[index] as HitEffectInfo;
                    hitEffectInfo.Add(hitInfo);
                }
            }
        }
        // A skill with no Hit template falls back to a single default hit built from 0 and 0.5.
        if (hitEffectInfo.Count == 0)
        {
            HitEffectInfo defaultHitInfo = new HitEffectInfo(0f, 0.5f);
            hitEffectInfo.Add(defaultHitInfo);
        }
        for (int index = 0; index < damages.Count; index++)
        {
            DamageShowData damage = damages[index];
            HitEffectInfo tempHitInfo = null;
            HitEffectInfo finalHitInfo = null;
            // stage_id_ counts from 1: stage 2 with three Hit templates uses index 1, while stage
            // 0 or stage 4 gets a fresh default hit.
            if (0 < damage.stage_id_ && damage.stage_id_ - 1 < hitEffectInfo.Count)
            {
                tempHitInfo = hitEffectInfo[damage.stage_id_ - 1];
            }
            else
            {
                tempHitInfo = new HitEffectInfo(0f, 0.5f);
            }
            // The shifts below change this new object, so the template that later damages reuse
            // keeps its times.
            finalHitInfo = new HitEffectInfo(tempHitInfo);

            if (skillDataMap.m_presentInfoMap.ContainsKey(path))
            {
                TGPresentInfo presentInfo = skillDataMap.m_presentInfoMap[path];
                // Prepare and rush times push the hit later; for example, a hit at 0.3–0.8 with
                // prepare 1.0 and rush 0.4 becomes 1.7–2.2, relative to damageTime, which goes to
                // the factory as the start time.
                if (presentInfo.m_needPrepare && presentInfo.m_prepareTime > 0f)
                {
                    // if in skip mode and prepare blackscreen mode, donot add prepare time. otherwise (not in skip mode or prepare blackscreen mode) add prepare time
                    if (!(presentInfo.m_prepareBlackScreen && EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp()))
                    {
                        finalHitInfo.m_startTime = finalHitInfo.m_startTime + presentInfo.m_prepareTime;
                        finalHitInfo.m_endTime = finalHitInfo.m_endTime + presentInfo.m_prepareTime;
                    }
                }
                // Rush time is added only when m_farAttack is false.
                if (!presentInfo.m_farAttack && presentInfo.m_rushTime > 0f)
                {
                    finalHitInfo.m_startTime = finalHitInfo.m_startTime + presentInfo.m_rushTime;
                    finalHitInfo.m_endTime = finalHitInfo.m_endTime + presentInfo.m_rushTime;
                }
            }
            // Requires Initiate to have built the factory.
            EffectBase tempBase = m_effectFactory.CreateEffect(finalHitInfo, source, target, targets, damageTime, damage);

            if (tempBase != null)
            {
                EffectInfoBase info = tempBase.GetEffectInfo();
                m_unfinishedEffects.Add(info);
                m_effects.Add(info, tempBase);
            }
        }
        m_unfinishedEffects.Sort(m_comparer);
    }

    public void SkillHappend(BattleHeroEntity source, BattleHeroEntity target, List<BattleHeroEntity> targets, SSkillData skillData, double skillStartTime)
    {
        TGSkillInfoContainer skillInfoMap = TGLocalDataManager.GetLocalDataMap<TGSkillInfoContainer>();
        string path = skillData.skillRes_;
        // A skill without an entry in the skill info map produces no effects.
        if (skillInfoMap.m_skillInfoMap.ContainsKey(path))
        {
            TGSkillEventInfo skillInfo = skillInfoMap.m_skillInfoMap[path];
            List<EffectInfoBase> eventList = new List<EffectInfoBase>();
            // Hit templates are left out here because DamageHappend schedules them per damage
            // stage, with the prepare and rush offsets.
            for (int index = 0; index < skillInfo.m_effectList.Count; index++)
            {
                // if not hit, add to event list
                if (skillInfo.m_effectList[index].m_effectType != TGSkillEffectType.Hit)
                {
                    eventList.Add(skillInfo.m_effectList[index]);
                }
            }
            // create effect events
            SetEventList(source, target, targets, eventList, skillStartTime);
        }
    }

    public void TeamSkillHappened(BattleHeroEntity attackHero, BattleHeroEntity target, List<BattleHeroEntity> targets, bool localAttack, string presentID, double time)
    {
        TGTeamSkillEventContainer obj = TGLocalDataManager.GetLocalDataMap<TGTeamSkillEventContainer>();
        // An unknown presentID is ignored; the stored list is passed to SetEventList, which only
        // reads it.
        if (obj.m_teamSkillEffects.ContainsKey(presentID))
        {
            List<EffectInfoBase> eventList = obj.m_teamSkillEffects[presentID];
            SetEventList(attackHero, target, targets, eventList, time);
        }
    }

    public void UpdateEffectMgr(double time)
    {
        foreach (EffectInfoBase effectInfo in m_unfinishedEffects)
        {
            if (effectInfo != null)
            {
                // A running effect past its end is ended and dropped from the map. Its info is
                // only queued here, because removing from m_unfinishedEffects inside this foreach
                // would throw InvalidOperationException.
                if (time > effectInfo.m_endTime && effectInfo.m_section == EffectSection.RUNNING)
                {
                    if (m_effects.ContainsKey(effectInfo))
                    {
                        m_effects[effectInfo].EndEffect();
                        m_effects.Remove(effectInfo);
                    }
                    m_finishedEffects.Add(effectInfo);
                }
                else if (time > effectInfo.m_startTime && effectInfo.m_section == EffectSection.WAITING)
                {
                    // A waiting effect whose start has passed starts now, and its end moves by the
                    // lateness so the duration is kept: start 10, end 12 and a first tick at 10.3
                    // give 10.3 to 12.3. The end is checked only on later ticks.
                    effectInfo.m_section = EffectSection.RUNNING;
                    effectInfo.m_endTime = effectInfo.m_endTime + (time - effectInfo.m_startTime);
                    effectInfo.m_startTime = time;

                    if (m_effects.ContainsKey(effectInfo))
                    {
                        m_effects[effectInfo].StartEffect(time);
                    }
                }
                else if (effectInfo.m_startTime < time && time < effectInfo.m_endTime)
                {
                    // Inside the open window the effect is updated. When time equals m_endTime
                    // exactly, no branch fires, so ending waits for a later tick.
                    effectInfo.m_section = EffectSection.RUNNING;
                    // update
                    if (m_effects.ContainsKey(effectInfo))
                    {
                        m_effects[effectInfo].UpdateEffect(time);
                    }
                }
            }
        }
        // Removal happens here, after the iteration has finished.
        foreach (EffectInfoBase effectInfo in m_finishedEffects)
        {
            m_unfinishedEffects.Remove(effectInfo);
        }
        m_finishedEffects.Clear();
    }
}
