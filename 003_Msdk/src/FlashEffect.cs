/*
 * Spawns a prefab effect at a bone of each chosen hero and leaves it in world space. StartEffect
 * picks heroes by m_positive, places each prefab by the bone offset and m_rotation, then detaches
 * it so it no longer follows the hero. EndEffect returns the objects to the prefab factory.
 */
using System.Collections.Generic;
using UnityEngine;
public class FlashEffect : EffectBase
{
    FlashEffectInfo m_info;
    List<GameObject> m_gameObjects;

    BattleHeroEntity m_positiveHero;
    BattleHeroEntity m_passiveHero;
    List<BattleHeroEntity> m_targets;
    PrefabEffectFactory m_factory;

    public FlashEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero, List<BattleHeroEntity> targets, PrefabEffectFactory factory)
        : base(TGSkillEffectType.Flash)
    {
        FlashEffectInfo flashInfo = info as FlashEffectInfo;
        m_info = new FlashEffectInfo(flashInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
        m_targets = targets;
        m_factory = factory;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time) 
    {
        List<BattleHeroEntity> heros = new List<BattleHeroEntity>();
        // m_positive 1 means the attacker, 0 the passive hero, and any other value all heroes in
        // the targets list.
        if (m_info.m_positive == 1)
        {
            heros.Add(m_positiveHero);

        }
        else if (m_info.m_positive == 0)
        {
            heros.Add(m_passiveHero);
        }
        else
        {
            for(int index = 0; index < m_targets.Count; index++)
            {
                heros.Add(m_targets[index]);
            }
        }

        m_gameObjects = new List<GameObject>();
        for (int index = 0; index < heros.Count; index++)
        {
            BattleHeroEntity e = heros[index];

            Transform tran = e.GetEffectAttachPoint(m_info.m_bone);
            if (tran != null)
            {
                GameObject obj = m_factory.GetPrefabEffect(m_info.m_resourceName);
                if (obj != null)
                {
                    // Parenting only turns the local offset and m_rotation into a world pose. That
                    // pose is saved, the parent is dropped and the pose restored, so the effect
                    // stays where it spawned while the hero moves.
                    obj.transform.parent = tran;
                    obj.transform.localPosition = m_info.m_relativePosition;
                    obj.transform.localRotation = Quaternion.Euler(m_info.m_rotation);
                    Vector3 pos = obj.transform.position;
                    Quaternion rot = obj.transform.rotation;
                    obj.transform.parent = null;
                    obj.transform.position = pos;
                    obj.transform.rotation = rot;
                }
                // A null prefab is still listed; EndEffect skips it.
                m_gameObjects.Add(obj);
            }
        }

    }

    public override void UpdateEffect(double time) { }

    public override void EndEffect()
    {
        // m_gameObjects is first created in StartEffect, so an effect ended before it started has
        // nothing to release.
        if (m_gameObjects != null)
        {
            for (int index = 0; index < m_gameObjects.Count; index++)
            {
                if (m_gameObjects[index] != null)
                {
                    m_factory.DestroyPrefabEffect(m_gameObjects[index]);
                }
            }
            m_gameObjects.Clear();
        }
    }
}
