/*
 * Shows the battle formation: one hero slot per child of the hero head container, plus a fight
 * power label. The constructor instantiates a HeroInSlot prefab under each child and routes its
 * clicks to the caller's ClickSlot and ClickOut handlers. SetFormationPanelInfo places each hero
 * into its slot and writes the fight number. Destory releases every slot UI.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoTable;
using static GameClient;

public class FormationPanel
{
    private GameObject m_formationPanel;
    private UISpriteLabel m_fightNum;
    private List<FormationHeroInSlotUI> m_battleCardList;
    public FormationPanel(GameObject anchorCenter, IFormationBaseInterface callBack)
    {
        m_formationPanel = TGCommonFunc.GetGameObjectByName(anchorCenter, FormationSysPredefine.m_formationPanel);
        m_fightNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_formationPanel, FormationSysPredefine.m_fightNum);
        GameObject go1 = TGCommonFunc.GetGameObjectByName(m_formationPanel, FormationSysPredefine.m_heroHead);
        m_battleCardList = new List<FormationHeroInSlotUI>();
        int count = go1.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            var childGo = go1.transform.GetChild(i).gameObject;
            GameObject heroInSlot = PubMethod.GetInstanceGObyPath("PVPHeroChooseSys/HeroInSlot", childGo);
            // The child index is appended so each slot instance gets its own name.
            heroInSlot.name = heroInSlot.name + i.ToString();
            FormationHeroInSlotUI formationHeroInSlotUI = new FormationHeroInSlotUI(heroInSlot, callBack.ClickSlot, callBack.ClickOut);
            m_battleCardList.Add(formationHeroInSlotUI);
        }
    }  
    public void SetFormationPanelInfo(List<FormationHeroInfoData> dataList, int fightNum)
    {
        // Each entry must be a FormationHeroInSlotData, or the cast throws. Its slotId goes
        // through FormationSysBase.m_formationSlotDict to find the list index. Slots that no entry
        // maps to keep whatever they showed before.
        for (int i = 0; i < dataList.Count; i++)
        {
            var data = (FormationHeroInSlotData)dataList[i];
            m_battleCardList[(int)FormationSysBase.m_formationSlotDict[(int)data.slot.slotId]].SetData(dataList[i]);
        }
        m_fightNum.text = fightNum.ToString();
    }
    public void Destory()
    {
        m_formationPanel = null;
        if (m_battleCardList != null)
        {
            for (int i = 0; i < m_battleCardList.Count; i++)
            {
                m_battleCardList[i].Destory();
            }
            m_battleCardList.Clear();
        }
        m_fightNum = null;
    }
}
