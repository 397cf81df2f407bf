/*
 * Drives the six hero slots of the battle result screen, found under the parent as "Hero0" to
 * "Hero5". SetFieldWinResult is a coroutine that fills the slots in order with a pause after each.
 * Update forwards the time to every slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleResultHerosBox
{
    private List<AfterHeroUIMgr> m_heros;
    public BattleResultHerosBox(GameObject parent)
    {
        m_heros = new List<AfterHeroUIMgr>();
        for (int i = 0; i < 6; i++)
        {
            GameObject heroGo = TGCommonFunc.GetGameObjectByName(parent, "Hero" + i);
            AfterHeroUIMgr tmpMgr = new AfterHeroUIMgr(heroGo);
            m_heros.Add(tmpMgr);
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < m_heros.Count; i++)
        {

            m_heros[i].Hide();
        }
    }


    /// <summary>
    /// Entries beyond the sixth are skipped without any wait. The pause is 0.5 s when the hero's
    /// level rose and 0.1 s otherwise. finishCall runs after the last entry.
    /// </summary>
    public IEnumerator SetFieldWinResult(List<AfterHaveHeadData> heroDataList, System.Action finishCall)
    {
        int i = 0;
        while (i < heroDataList.Count)
        {
            if (i < m_heros.Count)
            {
                m_heros[i].SetData(heroDataList[i]);
                float waitSec = (heroDataList[i].BaseData.LevelAfter - heroDataList[i].BaseData.LevelBefore) > 0 ? 0.5f : 0.1f;
                yield return new WaitForSeconds(waitSec);
            }

            i++;
        }

        if (null != finishCall)
            finishCall();
    }

	public void Update(double time)
	{
		for(int i=0; i<m_heros.Count; ++i)
		{
			m_heros[i].Update(time);
		}	
	}
}
