/*
 * Shows a hit on the defender. StartEffect gets the defender's attacked states, the triggering
 * skill's data and the kingdom relation between the two heroes from the game client, passes them
 * with the damage to the battle UI, and sets the defender's _Hit shader value to 6. UpdateEffect
 * then eases _Hit from 2.0 toward its default over a fixed one-second span, and EndEffect sets it
 * to that default.
 */
using UnityEngine;
using System.Collections.Generic;


public class HitEffect : EffectBase
{
    private BattleHeroEntity m_positiveHero;
    private BattleHeroEntity m_passiveHero;
    private HitEffectInfo m_info;
    private BattleUIMgr m_battleUISys;
    private GameClient.DamageShowData m_damage; 

    public HitEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, BattleHeroEntity passiveHero, BattleUIMgr battleUISys, GameClient.DamageShowData damage):base(TGSkillEffectType.Hit)
    {
        HitEffectInfo hitEffectInfo = (HitEffectInfo)info;
        m_info = new HitEffectInfo(hitEffectInfo);
        m_info.m_startTime += skillStartTime;
        // The end time ignores the info's own end and is always one second after the shifted
        // start. For example, skill start 10 and offset 0.2 give a span of 10.2 to 11.2.
        m_info.m_endTime = m_info.m_startTime + 1;

        m_positiveHero = positiveHero;
        m_passiveHero = passiveHero;
        m_battleUISys = battleUISys;
        m_damage = damage;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        // Without damage data nothing is shown and _Hit is not set here, though Update and End
        // still write it when a default exists.
        if (m_damage != null)
        {
            GameClientUnit opp = GameClient.game_client_.getGameUnit(m_passiveHero.m_heroID);
            List<string> passive_state = new List<string>();
            // If the client has no unit for the defender, an empty state list is passed.
            if (null != opp)
                passive_state = GameClient.game_client_.getAttackedState(opp);

            GameClient.SSkillData skillData = null;
            if (null != m_damage.raise_skill_)
                skillData = GameClient.game_client_.getSkillData(m_damage.raise_skill_.skill_id_, 255);

            int relation = GameClient.game_client_.getKindomRelation(m_positiveHero.m_heroID, m_passiveHero.m_heroID);
            m_battleUISys.ShowDamage(m_positiveHero.m_teamIdx == TEAM_IDX.MY_TEAM,m_positiveHero.m_heroID, m_passiveHero.m_heroID, relation, m_damage,skillData, passive_state);
            m_passiveHero.SetFloatProperty("_Hit",6);
        }
    }

    public override void UpdateEffect(double time)
    {
        // Runs only when a default for _Hit is registered; otherwise the value set at start is
        // left as it is.
        if(ShaderPropertyDefaultValueMap.m_floatProperties.ContainsKey("_Hit"))
        {
            // The blend starts from 2.0, not from the 6 written at start, so the value jumps from
            // 6 to about 2 on the first update and then eases toward the default.
            float effect = TGCommonFunc.FloatLerp(2.0f,ShaderPropertyDefaultValueMap.m_floatProperties["_Hit"],(float)((time - m_info.m_startTime) / (m_info.m_endTime - m_info.m_startTime)));
            m_passiveHero.SetFloatProperty("_Hit",effect);
        }
    }

    public override void EndEffect()
    {
        if(ShaderPropertyDefaultValueMap.m_floatProperties.ContainsKey("_Hit"))
            m_passiveHero.SetFloatProperty("_Hit",ShaderPropertyDefaultValueMap.m_floatProperties["_Hit"]);
    }
}
