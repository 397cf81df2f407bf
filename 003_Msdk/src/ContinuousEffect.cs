/*
 * Keeps one prefab effect attached to a bone of each chosen hero for the effect's duration.
 * StartEffect picks heroes from m_positive and parents a pooled prefab under each hero's attach
 * point so it follows that bone. UpdateEffect can turn every object toward the billboard target
 * each tick, and EndEffect hands the objects back to the prefab factory.
 */
using System.Collections.Generic;
using UnityEngine;
public class ContinuousEffect : EffectBase
{
    ContinuousEffectInfo m_info;
    List<GameObject> m_gameObjects;

    BattleHeroEntity m_positiveHero;
    BattleHeroEntity m_passiveHero;
    List<BattleHeroEntity> m_targets;
    PrefabEffectFactory m_factory;
    /// <summary>
    /// The objects face this transform when m_billBoard is set; EffectFactory passes the camera
    /// transform.
    /// </summary>
    Transform m_billBoardTarget;
    public ContinuousEffect(EffectInfoBase info, double skillStartTime, Transform billBoardTarget, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero, List<BattleHeroEntity> targets, PrefabEffectFactory factory)
        : base(TGSkillEffectType.Continuous)
    {
        ContinuousEffectInfo flashInfo = info as ContinuousEffectInfo;
        m_info = new ContinuousEffectInfo(flashInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_billBoardTarget = billBoardTarget;
        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
        m_targets = targets;
        m_factory = factory;
        m_gameObjects = new List<GameObject>();
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        List<BattleHeroEntity> heros = new List<BattleHeroEntity>();
        // m_positive selects the heroes: 1 is the attacker, 0 the passive hero, and any other
        // value is every hero in the targets list as it stands when the effect starts.
        if (m_info.m_positive == 1)
        {
            heros.Add(m_positiveHero);

        }
        else if(m_info.m_positive == 0)
        {
            heros.Add(m_passiveHero);
        }
        else
        {
            for (int index = 0; index < m_targets.Count; index++)
            {
                heros.Add(m_targets[index]);
            }
        }

        m_gameObjects = new List<GameObject>();
        for (int index = 0; index < heros.Count; index++)
        {
            BattleHeroEntity e = heros[index];

            Transform tran = e.GetEffectAttachPoint(m_info.m_bone);
            // A hero without the requested bone gets no prefab and no list entry.
            if (tran != null)
            {
                GameObject obj = m_factory.GetPrefabEffect(m_info.m_resourceName);
                if (obj != null)
                {
                    obj.transform.parent = tran;
                    obj.transform.localPosition = m_info.m_relativePosition;
                    obj.transform.localRotation = Quaternion.Euler(m_info.m_relativeRotation);
                }
                // A null prefab is still recorded; UpdateEffect and EndEffect skip null entries.
                m_gameObjects.Add(obj);
            }
        }
    }

    public override void UpdateEffect(double time) 
    {
        if (m_info.m_billBoard)
        {
            for (int index = 0; index < m_gameObjects.Count; index++)
            {
                if (m_gameObjects[index] != null)
                {
                    // LookAt runs on every update, so the object keeps facing the target while the
                    // camera moves.
                    m_gameObjects[index].transform.LookAt(m_billBoardTarget);
                }
            }
        }
    }

    public override void EndEffect()
    {
        for (int index = 0; index < m_gameObjects.Count; index++)
        {
            GameObject obj = m_gameObjects[index];
            if (obj != null)
            {
                m_factory.DestroyPrefabEffect(obj);
            }
        }
        // Clearing the list means a second EndEffect call has nothing to release.
        m_gameObjects.Clear();
    }
}
