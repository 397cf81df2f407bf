/*
 * Flies a prefab between the attacker and one or more targets. StartEffect works out a world start
 * and end point for each target and creates one object per target. UpdateEffect moves each object
 * every tick along a line or an arc within the flight window set in the constructor, and EndEffect
 * hands every object back to the prefab factory.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyingEffect : EffectBase {

    /// <summary>
    /// Keyed by the target hero of each object; m_startPos and m_targetPos use the same keys.
    /// </summary>
    Dictionary<BattleHeroEntity, GameObject> m_gameObjects;
    FlyingEffectInfo m_info;

    BattleHeroEntity m_positiveHero;
    BattleHeroEntity m_passiveHero;
    List<BattleHeroEntity> m_targets;

    Dictionary<BattleHeroEntity, Vector3> m_startPos;
    Dictionary<BattleHeroEntity, Vector3> m_targetPos;



    PrefabEffectFactory m_factory;

    /// <summary>
    /// Flight window in absolute time, computed once in the constructor from the shifted template
    /// times.
    /// </summary>
    private double m_startFlyTime;
    private double m_endFlyTime;
    public FlyingEffect(EffectInfoBase effectInfo, double skillStartTime, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero, List<BattleHeroEntity> targets, PrefabEffectFactory factory)
        : base(TGSkillEffectType.Flying)
    {
        FlyingEffectInfo info = effectInfo as FlyingEffectInfo;
        m_info = new FlyingEffectInfo(info);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
        m_factory = factory;
        m_targets = targets;

        m_startPos = new Dictionary<BattleHeroEntity, Vector3>();
        m_targetPos = new Dictionary<BattleHeroEntity, Vector3>();
        m_gameObjects = new Dictionary<BattleHeroEntity, GameObject>();
        m_startFlyTime = m_info.m_startTime + m_info.m_startStayTime;
        // For example, start 10, end 12, startStay 0.2 and endStay 0.3 give a flight from 10.2 to
        // 11.5.
        m_endFlyTime = m_info.m_startTime + (m_info.m_endTime - m_info.m_startTime - m_info.m_endStayTime - m_info.m_startStayTime);
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        m_targetPos.Clear();
        m_gameObjects.Clear();
        m_startPos.Clear();

        List<BattleHeroEntity> positives = new List<BattleHeroEntity>();
        // With m_allTarget, every hero in m_targets gets its own object, and a hero listed twice
        // makes Dictionary.Add throw; otherwise only the passive hero is used.
        if (m_info.m_allTarget)
        {
            for (int index = 0; index < m_targets.Count; index++)
            {
                m_targetPos.Add(m_targets[index], m_targets[index].GetPosition());
                positives.Add(m_targets[index]);
            }
        }
        else
        {
            m_targetPos.Add(m_passiveHero, m_passiveHero.GetPosition());
            positives.Add(m_passiveHero);
        }
        foreach (BattleHeroEntity positive in positives)
        {
            GameObject effectObj = m_factory.GetPrefabEffect(m_info.m_resourceName);
            m_gameObjects.Add(positive, effectObj);
            // The heroes' positions are defaults, replaced below by bone-based points when the
            // bones exist.
            m_startPos.Add(positive, m_positiveHero.GetPosition());
            if (effectObj != null)
            {
                Transform startBone = m_positiveHero.GetEffectAttachPoint(m_info.m_source);
                if (startBone != null)
                {
                    // Parenting under the bone briefly turns m_sourceRelative into a world
                    // position; the target's FX_Hit bone and m_targetRelative are handled the same
                    // way.
                    effectObj.transform.parent = startBone;
                    effectObj.transform.localPosition = m_info.m_sourceRelative;
                    m_startPos[positive] = effectObj.transform.position;
                }
                Transform endBone = positive.GetEffectAttachPoint(EffectAttachPoint.FX_Hit);
                if (endBone != null)
                {
                    effectObj.transform.parent = endBone;
                    effectObj.transform.localPosition = m_info.m_targetRelative;
                    m_targetPos[positive] = effectObj.transform.position;
                }
                // When m_forward is false the two points are swapped, so the object travels from
                // the target back to the attacker.
                Vector3 tmpVec = m_info.m_forward ? m_startPos[positive] : m_targetPos[positive];
                Vector3 opVec = m_info.m_forward ? m_targetPos[positive] : m_startPos[positive];
                m_startPos[positive] = tmpVec;
                m_targetPos[positive] = opVec;

                // Once detached, the object stays in world space and does not follow either hero
                // during flight.
                effectObj.transform.parent = null;
                effectObj.transform.position = m_startPos[positive];
                effectObj.transform.LookAt(m_startPos[positive]);
            }
            else
            {
                // A missing prefab is logged but still recorded as null, which UpdateEffect skips.
                EldaRaCore.LogError("Debug  :m_info.m_resourceName:  " + m_info.m_resourceName);
            }
        }
    }

    public override void UpdateEffect(double time)
    {
        foreach (KeyValuePair<BattleHeroEntity, GameObject> pair in m_gameObjects)
        {
            GameObject obj = pair.Value;
            if (obj != null)
            {
                if (m_startPos.ContainsKey(pair.Key))
                {
                    if (m_targetPos.ContainsKey(pair.Key))
                    {
                        Vector3 startPos = m_startPos[pair.Key];
                        Vector3 targetPos = m_targetPos[pair.Key];
                        // Before m_startFlyTime the object waits at the start, facing the target;
                        // after m_endFlyTime it sits at the target.
                        if (time < m_startFlyTime)
                        {
                            obj.transform.position = startPos;
                            obj.transform.LookAt(targetPos);
                        }
                        else if (time > m_endFlyTime)
                        {
                            obj.transform.position = targetPos;
                        }
                        else
                        {
                            switch (m_info.m_type)
                            {
                                case FlyingEffectInfo.FlyingEffectType.STRAIGHT:
                                    {
                                        // Linear progress: with a flight from 10.2 to 11.5, time
                                        // 10.85 gives fraction 0.5, the midpoint.
                                        obj.transform.position = Vector3.Lerp(startPos, targetPos,
                                       (float)((time - m_startFlyTime) / (m_endFlyTime - m_startFlyTime)));
                                        obj.transform.LookAt(targetPos);
                                        break;
                                    }
                                case FlyingEffectInfo.FlyingEffectType.PARABOLA1:
                                    {
                                        // Arc height is half the start-to-target distance at equal
                                        // height; a type matching no case leaves the object where
                                        // it was.
                                        obj.transform.position = ParabolaPos(startPos, targetPos, 0.5f,
                                       (float)time, (float)m_startFlyTime, (float)m_endFlyTime);
                                        obj.transform.LookAt(targetPos);
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
        }
    }

    public override void EndEffect()
    {
        foreach (KeyValuePair<BattleHeroEntity, GameObject> pair in m_gameObjects)
        {
            m_factory.DestroyPrefabEffect(pair.Value);
        }
        m_targetPos.Clear();
        m_gameObjects.Clear();
        m_startPos.Clear();
    }

    /// <summary>
    /// Returns a point on an arc. The position moves linearly, and its height above the start is h
    /// - 0.5*a*(t - mid)^2, with h = distance * heightPara and a = 8h/T^2. That is 0 at both ends
    /// and h at mid-time. Example: start (0,0,0), target (10,3,0) and heightPara 0.5 give (5,5,0)
    /// at mid-time.
    /// </summary>
    public static Vector3 ParabolaPos(Vector3 startPos, Vector3 targetPos, float heightPara, float curTime, float startTime, float endTime)
    {
        Vector3 result = startPos;
        // Both ends share startPos.y, so at or after endTime the result lies at the start height,
        // not the target's.
        targetPos.y = startPos.y;
        float mid = (startTime + endTime) * 0.5f;
        float time = endTime - startTime;
        if (curTime <= startTime)
        {
            result = startPos;
        }
        else if (curTime >= endTime)
        {
            result = targetPos;
        }
        else
        {
            float dis = Vector3.Distance(startPos, targetPos);
            float disHeight = dis * heightPara;
            result = Vector3.Lerp(startPos, targetPos, (curTime - startTime) / (endTime - startTime));
            float disA = (8 * disHeight) / (time * time);
            float disT = Mathf.Abs(curTime - mid);
            float disxx = 0.5f * disA * disT * disT;
            disHeight -= disxx;
            result.y = startPos.y + disHeight;

        }
        return result;
    }
}
