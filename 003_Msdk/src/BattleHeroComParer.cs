/*
 * Sorts battle heroes by descending spawn-position x, so the larger x comes first; equal x values
 * compare as equal.
 */
using System.Collections.Generic;
public class BattleHeroComParer : IComparer<BattleHero>
{
	int IComparer<BattleHero>.Compare(BattleHero x, BattleHero y)
	{
		int result = 0;
		if (x.GetHeroEntity().m_spawnPosition.x < y.GetHeroEntity().m_spawnPosition.x)
		{
			result = 1;
		}
		else if (x.GetHeroEntity().m_spawnPosition.x > y.GetHeroEntity().m_spawnPosition.x)
		{
			result = -1;
		}
		return result;
	}
}
