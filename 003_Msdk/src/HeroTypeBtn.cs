/*
 * Drives one hero category tab: the selected and unselected visuals and the label color. It
 * reports the button object's name to the selection callback.
 */
using System;
using UnityEngine;
public class HeroTypeBtn
{
    private GameObject m_btn;
    private GameObject m_selected;
    private GameObject m_unSelected;
    private UILabel m_btnName;
    private Action<string> m_selectCardType;
    public HeroTypeBtn(GameObject go, string btnName, Action<string> selectCardType)
    {
        m_btn = go;
        m_selectCardType = selectCardType;
        m_selected = TGCommonFunc.GetGameObjectByName(m_btn, "Selected");
        m_unSelected = TGCommonFunc.GetGameObjectByName(m_btn, "UnSelected");
        m_btnName = TGCommonFunc.GetComponentByName<UILabel>(m_btn, "Label");
        m_btnName.text = btnName;
        TGCommonFunc.AddBtnMsg(m_btn, OnSelectedCardType, UIButtonMsg.Trigger.OnClick, AudioType.TabSelect);
    }
    public void SetSelected(string name)
    {
        // Selection is matched on the button object's name, not on the label text.
        bool isSelected = (m_btn.name == name);
        m_btnName.color = isSelected ? FormationSys.m_selectedColor : FormationSys.m_unSelectedColor;
        m_selected.SetActive(isSelected);
        m_unSelected.SetActive(!isSelected);
    }
    void OnSelectedCardType(GameObject go)
    {        
        // Sends the clicked object's name; SetSelected then compares that same name.
        m_selectCardType(go.name);
    }
}
