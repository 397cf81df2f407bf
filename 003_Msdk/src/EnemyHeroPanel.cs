/*
 * Displays an opponent lineup in six hero info widgets, built once at 0.8 scale under the root
 * grid. SetEnemyHeroInfo fills the widgets in order and blanks the rest with a placeholder.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemyHeroPanel
{
	private const int HERO_COUNT = 6;

	private GameObject m_root;

	private List<FormationHeroInfoUI> m_selectHeroInfoList;

	private UIGrid m_grid;

	public EnemyHeroPanel(GameObject go, IFormationBaseInterface callBack)
	{
		this.m_root = go;
		this.m_selectHeroInfoList = new List<FormationHeroInfoUI>();
		for (int i = 0; i < 6; i++)
		{
			GameObject heroInfoGo = PubMethod.GetInstanceGObyPath("PVPHeroChooseSys/PVPHeroChooseSys_HeroInfo", this.m_root);
			heroInfoGo.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			FormationHeroInfoUI item = new FormationHeroInfoUI(heroInfoGo);
			this.m_selectHeroInfoList.Add(item);
		}
		this.m_grid = this.m_root.GetComponent<UIGrid>();
		this.m_grid.Reposition();
		this.m_grid.repositionNow = true;
	}

	public void SetEnemyHeroInfo(List<FormationHeroInfoData> dataList)
	{
		int i;
		// dataList must hold at most six entries, the widget count, or this indexes past the list.
		for (i = 0; i < dataList.Count; i++)
		{
			this.m_selectHeroInfoList[i].SetData(dataList[i]);
		}
		// One shared placeholder, marked by cardLevel -1; with 4 entries, widgets 4 and 5 both
		// receive it.
		FormationHeroInfoData nullData = new FormationHeroInfoData();
		nullData.cardLevel = -1;
		for (; i < this.m_selectHeroInfoList.Count; i++)
		{
			this.m_selectHeroInfoList[i].SetData(nullData);
		}
	}

	public void Enable(bool enable)
	{
		if (this.m_root != null)
		{
			this.m_root.SetActive(enable);
		}
	}
}
