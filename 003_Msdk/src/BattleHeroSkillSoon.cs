/*
 * Pairs an int m_skillNeedToSet with a set time and a wait time, and supplies a comparer that
 * sorts these entries by when they come due.
 */
using System.Collections.Generic;
using static GameClient;

public class BattleHeroSkillSoonComparer : IComparer<BattleHeroSkillSoon>
{
    /// <summary>
    /// Orders entries by set time plus wait time, earliest first, and returns 0 when the sums are
    /// equal. For example, (10, 2) sorts before (5, 9) because 12 &lt; 14.
    /// </summary>
    int IComparer<BattleHeroSkillSoon>.Compare(BattleHeroSkillSoon x, BattleHeroSkillSoon y)
    {
        int result = 0;
        if (x.m_skillSetTime+ x.m_skillWatiTime < y.m_skillSetTime+ y.m_skillWatiTime)
        {
            result = -1;
        }
        else if ((x.m_skillSetTime + x.m_skillWatiTime > y.m_skillSetTime + y.m_skillWatiTime))
        {
            result = 1;
        }
        return result;
    }

}

public class BattleHeroSkillSoon
{
    public readonly int m_skillNeedToSet;
    public readonly double m_skillSetTime;
    public readonly double m_skillWatiTime;
    public BattleHeroSkillSoon(int skillNeedToSet, double skillSetTime, double skillWatiTime)
    {
        m_skillNeedToSet = skillNeedToSet;
        m_skillSetTime = skillSetTime;
        m_skillWatiTime = skillWatiTime;
    }
}
