/*
 * Celebration state: it plays the win or lose animation when that name is in the animation map,
 * then always moves the hero back to its spawn position, even if the parameter is missing.
 */
using UnityEngine;

public class BattleHeroStateCelebratePara : BattleHeroStatePara
{
    public BattleHeroStateCelebratePara(bool isWin) : base(EBattleHeroStateType.CELEBRATE)
    {
        m_isWin = isWin;
    }

    public readonly bool m_isWin;
}

public class BattleHeroStateCelebrate : BattleHeroStateBase
{
    private BattleHeroStateCelebratePara m_para;

    public BattleHeroStateCelebrate(IHeroStateAgency stateAgency) : base(EBattleHeroStateType.CELEBRATE, stateAgency)
    {
    }

    public override void Enter(double time, BattleHeroStatePara statePara)
    {
        base.Enter(time, statePara);

        if (statePara != null && statePara is BattleHeroStateCelebratePara)
        {
            AnimationIDMap animIDMap = TGLocalDataManager.GetLocalDataMap<AnimationIDMap>();
            m_para = (BattleHeroStateCelebratePara)statePara;
            string name = m_para.m_isWin ? "Generic_Win" : "Generic_Lose";
            if (animIDMap.m_animationIDMap.ContainsKey(name))
            {
                int skillType = animIDMap.m_animationIDMap[name];
                m_heroEntity.SetHeroSkillNow(skillType, time);
            }
        }

        SetHeroAtSpawnPos();
    }
}
