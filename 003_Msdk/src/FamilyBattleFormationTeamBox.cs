/*
 * Represents one team on the formation screen, with a name label, a sprite-based battle value, a
 * formation button and a list of slot boxes. Slots are found at construction from the children of
 * SlotBoxParent. The dictionary-based setters then address them by slot index.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyBattleFormationTeamBox {

    GameObject m_gameObject;

    List<FamilyBattleFormationSlotBox> m_slotList;
    UILabel m_teamName;
    UISpriteLabel m_battleValue;
    GameObject m_btnFormation;

	public  FamilyBattleFormationTeamBox(GameObject gameObject)
    {
        m_gameObject = gameObject;

        m_slotList = new List<FamilyBattleFormationSlotBox>();
        m_teamName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_TeamNo");
        m_battleValue = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_gameObject, "Label_PlayerBV");
        GameObject slotParent = TGCommonFunc.GetGameObjectByName(m_gameObject, "SlotBoxParent");
        // The count comes from the child count, but each slot is looked up by the name SlotBox
        // plus its index, so the children must be named SlotBox0 upward without gaps.
        for (int i = 0; i < slotParent.transform.childCount; i++)
        {
            GameObject slotGo = TGCommonFunc.GetGameObjectByName(slotParent, "SlotBox" + i);
            FamilyBattleFormationSlotBox slotBox = new FamilyBattleFormationSlotBox(slotGo);
            m_slotList.Add(slotBox);
        }
        m_btnFormation = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Formation");
        TGCommonFunc.AddBtnMsg(m_btnFormation, OnFormationBtnClick);

	}

    public void SetBasicInfo(string teamName,bool showFormationBtn)
    {
        m_teamName.text = teamName;
        m_btnFormation.SetActive(showFormationBtn);
    }

    public void SetBattleValue(string battleValue)
    {
        m_battleValue.text = battleValue;
    }
    
    public void SetSlotCardInfo(Dictionary<int, FamilyBattleFormationSlotData> cardDic)
    {
        // Only keys present in the dictionary are touched, and slots left out keep what they
        // showed before. Keys below zero or past the last slot are skipped. For example, with four
        // slots the keys {1, 7} update only slot 1.
        foreach(var pair in cardDic)
        {
            if (pair.Key >= 0)
            {
                if (pair.Key < m_slotList.Count)
                {
                    m_slotList[pair.Key].ShowCard(pair.Value);
                }
            }
        }
    }

    public void SetSlotAddActive(Dictionary<int,bool> addShowDic)
    {
        foreach (var pair in addShowDic)
        {
            if (pair.Key >= 0)
            {
                if (pair.Key < m_slotList.Count)
                {
                    m_slotList[pair.Key].SetAddActive(pair.Value);
                }
            }
        }
    }

    void OnFormationBtnClick(GameObject go)
    {

    }
}
