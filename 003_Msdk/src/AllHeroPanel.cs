/*
 * Shows a scrollable grid of hero cards, one per data entry, reusing card widgets across calls.
 * SetCardInfo grows the widget pool under the grid as needed and disables any surplus, and every
 * card reports clicks to the callback's ClickHero.
 */
using System.Collections.Generic;

using UnityEngine;

public class AllHeroPanel
{
	private UIScrollView m_scrollView;

	private UIGrid m_grid;

	private List<FormationHeroInListUI> m_heroInfoList;

	private IFormationBaseInterface m_callBack;

	public AllHeroPanel(GameObject go, IFormationBaseInterface callBack)
	{
		this.m_callBack = callBack;
		this.m_scrollView = go.GetComponent<UIScrollView>();
		this.m_grid = go.GetComponent<UIGrid>();
		this.m_heroInfoList = new List<FormationHeroInListUI>();
	}

	public void SetCardInfo(List<FormationHeroInfoData> dataList, bool resetPosition)
	{
		for (int i = 0; i < dataList.Count; i++)
		{
			if (i >= this.m_heroInfoList.Count)
			{
				GameObject heroGo = PubMethod.GetInstanceGObyPath("PVPHeroChooseSys/HeroInList", this.m_grid.gameObject);
				FormationHeroInListUI item = new FormationHeroInListUI(heroGo, new System.Action<int>(this.m_callBack.ClickHero));
				this.m_heroInfoList.Add(item);
			}
			this.m_heroInfoList[i].SetData(dataList[i]);
		}
		// Example: with 5 pooled cards and 3 entries, cards 3 and 4 are disabled but kept for
		// later calls.
		for (int i = dataList.Count; i < this.m_heroInfoList.Count; i++)
		{
			this.m_heroInfoList[i].Enable(false);
		}
		if (resetPosition)
		{
			this.m_grid.Reposition();
			this.m_grid.repositionNow = true;
			this.m_scrollView.ResetPosition();
		}
	}
}
