/*
 * Builds one hero slot widget under each child of the root, in child order, and routes its clicks
 * to ClickSlot and ClickOut on the callback. SetMineHeroInfo places each hero by its slot id, not
 * by its list position.
 */
using System.Collections.Generic;

using UnityEngine;

public class MineHeroPanel
{
	private GameObject m_root;

	private List<FormationHeroInSlotUI> m_selectHeroInfoList;

	public MineHeroPanel(GameObject go, IFormationBaseInterface callBack)
	{
		this.m_root = go;
		this.m_selectHeroInfoList = new List<FormationHeroInSlotUI>();
		int childCount = this.m_root.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			GameObject gameObject = this.m_root.transform.GetChild(i).gameObject;
			GameObject heroSlotGO = PubMethod.GetInstanceGObyPath("PVPHeroChooseSys/HeroInSlot", gameObject);
			FormationHeroInSlotUI item = new FormationHeroInSlotUI(heroSlotGO, new System.Action<byte>(callBack.ClickSlot), new System.Action<byte>(callBack.ClickOut));
			this.m_selectHeroInfoList.Add(item);
		}
	}

	public void SetMineHeroInfo(List<FormationHeroInfoData> dataList)
	{
		for (int i = 0; i < dataList.Count; i++)
		{
			// Each entry must really be FormationHeroInSlotData or the cast throws; the slot id
			// maps through m_formationSlotDict to a widget index, and widgets with no matching
			// entry keep their old data.
			FormationHeroInSlotData formationHeroInSlotData = (FormationHeroInSlotData)dataList[i];
			this.m_selectHeroInfoList[(int)((byte)FormationSysBase.m_formationSlotDict[(int)formationHeroInSlotData.slot.slotId])].SetData(dataList[i]);
		}
	}
}
