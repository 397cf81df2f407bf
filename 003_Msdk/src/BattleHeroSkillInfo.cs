/*
 * Holds one SSkillData value; the copy constructor takes over the other instance's m_skillData.
 */
using static GameClient;

public class BattleHeroSkillInfo
{
    public readonly SSkillData m_skillData;
    public BattleHeroSkillInfo(SSkillData skillData) 
    {
        m_skillData = skillData;
    }
    public BattleHeroSkillInfo(BattleHeroSkillInfo other)
    {
        m_skillData = other.m_skillData;
    }
}
