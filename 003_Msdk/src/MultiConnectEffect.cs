/*
 * Draws one stretched prefab link from an attacking hero to each of several target heroes during a
 * skill. The constructor copies the effect info and shifts its start and end times by the skill
 * start time. StartEffect spawns and aims one link per target through the prefab factory, and
 * EndEffect hands them all back to it. Links are placed only in StartEffect, and UpdateEffect does
 * nothing, so they keep their starting placement while heroes move.
 */
using System.Collections.Generic;
using UnityEngine;
public class MultiConnectEffect : EffectBase
{
    MultiConnectEffectInfo m_info;
    List<BattleHeroEntity> m_targets;
    BattleHeroEntity m_positiveHero;
    List<GameObject> m_connectList;
    PrefabEffectFactory m_factory;
    public MultiConnectEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, List<BattleHeroEntity> targets, PrefabEffectFactory factory, AudioEffectFactory audiofactory)
        : base(TGSkillEffectType.MultiConnect)
    {
        MultiConnectEffectInfo param = (MultiConnectEffectInfo)info;
        m_info = new MultiConnectEffectInfo(param);
        m_positiveHero = positiveHero;
        // Times in the info are relative to the skill; for example, a start of 0.2 with a skill at
        // 10.0 becomes 10.2.
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_targets = targets;
        m_factory = factory;
        m_connectList = new List<GameObject>();
    }
    /// <summary>
    /// Places the prefab at fromBone, aims its forward axis at toBone and sets its z scale to the
    /// distance, so a prefab one unit long spans the gap. For example, a distance of 3 gives a z
    /// scale of 3. If either bone is null, the prefab is returned without being placed.
    /// </summary>
    GameObject AddConnectEffect(string resourcesName, Transform fromBone, Transform toBone)
    {
        GameObject gameObject = m_factory.GetPrefabEffect(resourcesName);
        if (gameObject != null && toBone != null && fromBone != null)
        {
            gameObject.transform.position = fromBone.transform.position;
            gameObject.transform.LookAt(toBone.transform);
            gameObject.transform.localScale = new Vector3(1, 1,
                (Vector3.Distance(fromBone.position, toBone.position)));
        }
        return gameObject;
    }

    public override void StartEffect(double time)
    {
        if (m_targets != null && m_targets.Count > 0)
        {
            // The attach point m_attackerBone is used on the source and m_bone on the targets.
            Transform fromBone = m_positiveHero.GetEffectAttachPoint(m_info.m_attackerBone);
            for (int i = 0; i < m_targets.Count; i++)
            {
                Transform toBone = m_targets[i].GetEffectAttachPoint(m_info.m_bone);
                // A missing target bone is only logged; the link is still created and kept, just
                // not placed.
                if (toBone == null)
                {
                    EldaRaCore.LogError("Debug  :toBone m_info.m_attackerBone  " + m_info.m_attackerBone);
                }

                GameObject go = AddConnectEffect(m_info.m_resourceName, fromBone, toBone);
                if (go != null)
                {
                    m_connectList.Add(go);
                }
            }
        }
    }
    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }
    public override void UpdateEffect(double time)
    {
    }
    public override void EndEffect()
    {
        // Ends by clearing the list, so a second call releases nothing.
        for (int i = 0; i < m_connectList.Count; i++)
        {
            m_factory.DestroyPrefabEffect(m_connectList[i]);
        }
        m_connectList.Clear();
    }
}
