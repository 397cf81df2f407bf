/*
 * Wraps one profession panel whose Selected and unSelected states show the same head texture.
 * Clicking the unselected texture reports the panel's name through OnCreateRoleRequest, and
 * SetSelect switches which state is active.
 */
using UnityEngine;

public class SelectedHeroUI
{
    public class ProfessionStringInfo
    {
        public string HeadName;
        public string RightLabel;
        public string BottomLabel;
    }

    public GameObject m_rolePanel;
    public GameObject m_selected;
    public GameObject m_unSelected;
    public UITexture m_selectedHero;
    public UITexture m_unSelectedHero;
    public UISprite m_spriteDecrip;
    ICreateUICallBack m_callBack;
    
    public SelectedHeroUI(GameObject rolePanel, ProfessionStringInfo info, ICreateUICallBack callBack)
    {
        m_rolePanel = rolePanel;
        m_callBack = callBack;
        m_selected = TGCommonFunc.GetGameObjectByName(rolePanel, "Selected");
        m_unSelected = TGCommonFunc.GetGameObjectByName(rolePanel, "unSelected");
        m_selectedHero = TGCommonFunc.GetComponentByName<UITexture>(m_selected, "Texture");
        m_unSelectedHero = TGCommonFunc.GetComponentByName<UITexture>(m_unSelected, "Texture");
        m_spriteDecrip = TGCommonFunc.GetComponentByName<UISprite>(m_selected, "Sprite_Decrip");

        Texture professionTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>(info.HeadName);
        string rightLabel = info.RightLabel;
        m_selectedHero.mainTexture = professionTexture;
        m_unSelectedHero.mainTexture = professionTexture;
        // An empty RightLabel keeps the sprite set in the prefab.
        if (!string.IsNullOrEmpty(rightLabel))
        {
            m_spriteDecrip.spriteName = rightLabel;
        }
        // Only the unselected texture gets a click handler here, so the selected state sends
        // nothing when clicked.
        TGCommonFunc.AddBtnMsg(m_unSelectedHero.gameObject, OnSelectHero, UIButtonMsg.Trigger.OnClick);
    }

    void OnSelectHero(GameObject go)
    {
        m_callBack.OnCreateRoleRequest(m_rolePanel.name);
    }

    /// <summary>
    /// Exactly one of the two states is active after each call.
    /// </summary>
    public void SetSelect(bool selected)
    {
        m_selected.SetActive(selected);
        m_unSelected.SetActive(!selected);
    }
}
