/*
 * Parameter for the move-back state, holding the skill data of the finished attack.
 */
using static GameClient;

public class BattleHeroStateBackPara : BattleHeroStatePara
{
    public readonly SSkillData m_skillData;

    public BattleHeroStateBackPara(SSkillData skillData) : base(EBattleHeroStateType.MOVE_BACK)
    {
        m_skillData = skillData;
    }
}
