/*
 * Spawns a prefab at a formation slot on one side of the battlefield for the effect's span.
 * StartEffect works out which side the effect belongs to and mirrors the configured offset for the
 * local side. It adds the offset to that side's slot position from the formation map, then places
 * and rotates the prefab. EndEffect returns the prefab to the factory.
 */
using UnityEngine;

public class PositionEffect : EffectBase
{
    private PositionEffectInfo m_info;

    private GameObject m_gameObject;
    private BattleHeroEntity m_positiveHero;
    private PrefabEffectFactory m_factory;

    public PositionEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, PrefabEffectFactory factory)
        : base(TGSkillEffectType.Position)
    {
        PositionEffectInfo positionInfo = (PositionEffectInfo)info;
        m_info = new PositionEffectInfo(positionInfo);
        
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;

        m_positiveHero = positiveHero;
        m_factory = factory;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        m_gameObject = m_factory.GetPrefabEffect(m_info.m_prefabName);

        // The local side is chosen when m_positiveHeroEffect matches whether the attacker is on
        // the local team. That means an attacker effect with a local attacker, or a defender
        // effect with an enemy attacker; otherwise the opposing side is used.
        TEAM_IDX teamIdx = (m_info.m_positiveHeroEffect ==  (m_positiveHero.m_teamIdx == TEAM_IDX.MY_TEAM)) ? TEAM_IDX.MY_TEAM: TEAM_IDX.OP_TEAM;
        Vector3 offset = m_info.m_relativePos;
        if(teamIdx == TEAM_IDX.MY_TEAM)
        {
            // The local side negates x and z, so (1, 2, 3) becomes (-1, 2, -3), in line with the
            // 180-degree turn below.
            offset = new Vector3(-m_info.m_relativePos.x, m_info.m_relativePos.y,-m_info.m_relativePos.z);
        }

        Vector3 spawnpos = Vector3.zero;
        TGFormationMap mapData = TGLocalDataManager.GetLocalDataMap<TGFormationMap>();
        if(null != mapData)
        {
            // If the map, the side or the slot is missing, the spawn point stays at the origin and
            // the offset is not applied.
            if(mapData.m_spawnPositions.ContainsKey((int)teamIdx))
            {
                if(mapData.m_spawnPositions[(int)teamIdx].ContainsKey((int)m_info.m_position))
                    spawnpos = mapData.m_spawnPositions[(int)teamIdx][(int)m_info.m_position] + offset;
            }
        }
        // This null check comes after the lookup. With no prefab nothing is placed, and EndEffect
        // has nothing to destroy.
        if(m_gameObject == null)
        {
            EldaRaCore.LogError("Debug  :" + "m_info.m_prefabName:   " + m_info.m_prefabName);

            return;
        }
        m_gameObject.transform.position = spawnpos;
        m_gameObject.transform.rotation = Quaternion.Euler(m_info.m_rotation);

        // Same condition as the choice of the local side above, so local-side prefabs are turned
        // half round about their own up axis.
        if (m_info.m_positiveHeroEffect == (m_positiveHero.m_teamIdx == TEAM_IDX.MY_TEAM))
        {
            m_gameObject.transform.Rotate(Vector3.up, 180);
        }
    }

    public override void UpdateEffect(double time)
    {

    }

    public override void EndEffect()
    {
        if (m_gameObject != null)
            m_factory.DestroyPrefabEffect(m_gameObject);
    }
}
