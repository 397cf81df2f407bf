/*
 * Fills the synthesis sub-panel: the target item's icon, name and cost, up to four material slots
 * with connector lines, and a particle effect. The constructor binds the fixed slots
 * Panel_PartInfo0 to 3 and lines Sprite_Line0 to 3 under Panel_Synthesis. SetData shows one slot
 * per material and hides the rest. A click on a slot goes out through the material callback with
 * that slot's data. PanelData keeps the last data given to SetData so the owning dialog can read
 * its ItemSId.
 */
using UnityEngine;
using System.Collections.Generic;


public class SynthesisSubPanel
{
    private const string m_panelName = "Panel_Synthesis";

    private const string m_itemQualityName = "Sprite_ItemQuality";
    private const string m_itemIconName = "Sprite_ItemIcon";
    private const string m_itemNameLabel = "Label_ItemName";

    private const string m_partInfoPre = "Panel_PartInfo";

    private const string m_partItemQualityName = "Sprite_PartItemQuality";
    private const string m_partItemIconName = "Sprite_PartItemIcon";
    private const string m_partDebrisName = "Sprite_PartDebrisIcon";
    private const string m_partItemCountName = "Label_PartItemCount";
    private const string m_partTableName = "Panel_ItemPart";

    private const string m_lineListPre = "Sprite_Line";
    private const string m_synthesisCostName = "Label_SaleRecieveCount";
    private const string m_particleNamme = "FXU_LightCompositeExplored";
	
	private GameObject m_panelGO;
    private UISprite m_itemQuality;
    private UISprite m_itemIcon;
    private UILabel m_itemName;
    private UILabel m_synthesisCost;

    private UIGrid m_table;
    private GameObject m_particleGo;

    private List<PartInfoBox> m_partList;
    private List<GameObject> m_lineList;

    /// <summary>
    /// Null until the first SetData call.
    /// </summary>
    EquipSynthesisDialogUI.EquipSynthesisNeedData m_panelData;

    private System.Action<EquipSynthesisDialogUI.EquipMaterialData> m_materialClickCall;

    /// <summary>
    /// One material slot; HideUI only deactivates it and leaves m_boxData as it was.
    /// </summary>
    private class PartInfoBox
    {
        private UISprite m_partQuality;
        private UISprite m_partIcon;
        private GameObject m_debrisGO;
        private UILabel m_count;

        private GameObject m_partGO;

        EquipSynthesisDialogUI.EquipMaterialData m_boxData;

        public EquipSynthesisDialogUI.EquipMaterialData GetBoxData
        {
            get { return m_boxData; }
        }

        public GameObject BoxGO
        {
            get { return m_partGO; }
        }

        public PartInfoBox(GameObject partGO)
        {
            m_partGO = partGO;
            m_partQuality = TGCommonFunc.GetComponentByName<UISprite>(m_partGO, m_partItemQualityName);
            m_partIcon = TGCommonFunc.GetComponentByName<UISprite>(m_partGO, m_partItemIconName);
            m_debrisGO = TGCommonFunc.GetGameObjectByName(m_partGO, m_partDebrisName);
            m_count = TGCommonFunc.GetComponentByName<UILabel>(m_partGO, m_partItemCountName);
        }

        public void SetData(EquipSynthesisDialogUI.EquipMaterialData boxData)
        {
            m_boxData = boxData;

            // Quality is shown by tinting the quality sprite, not by changing its sprite name.
            m_partQuality.color = boxData.QualityColor;

            m_partIcon.atlas = boxData.UseAtlas;
            m_partIcon.spriteName = boxData.SpriteName;
            m_debrisGO.SetActive(boxData.IsDebris);
            m_count.text = m_boxData.SynthesisNeedCount;
            
            m_partGO.SetActive(true);
        }

        public void HideUI()
        {
            m_partGO.SetActive(false);
        }
    }

    public EquipSynthesisDialogUI.EquipSynthesisNeedData PanelData
    {
        get { return m_panelData; }
    }
	
	public SynthesisSubPanel(GameObject parentGO, System.Action<EquipSynthesisDialogUI.EquipMaterialData> materialClickCall)
	{
		m_materialClickCall = materialClickCall;
        m_panelGO = TGCommonFunc.GetGameObjectByName(parentGO, m_panelName);
        m_itemQuality = TGCommonFunc.GetComponentByName<UISprite>(m_panelGO, m_itemQualityName);
        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_panelGO, m_itemIconName);
        m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_panelGO, m_itemNameLabel);
        m_table = TGCommonFunc.GetComponentByName<UIGrid>(m_panelGO, m_partTableName);
        m_synthesisCost = TGCommonFunc.GetComponentByName<UILabel>(m_panelGO, m_synthesisCostName);
        m_particleGo = TGCommonFunc.GetGameObjectByName(m_panelGO, m_particleNamme);


        m_partList = new List<PartInfoBox>();
        m_lineList = new List<GameObject>();
        GameObject tempGO = null;
        GameObject lineGO = null;
        PartInfoBox partInfo = null;
        // The slot count is fixed at four here, and SetData loops over these slots, so a fifth
        // material is never shown.
        for (int i = 0; i < 4; i++ )
        {
            tempGO = TGCommonFunc.GetGameObjectByName(m_panelGO, m_partInfoPre + i.ToString());
            lineGO = TGCommonFunc.GetGameObjectByName(m_panelGO, m_lineListPre + i.ToString());
            
            partInfo = new PartInfoBox(tempGO);
            m_partList.Add(partInfo);
            m_lineList.Add(lineGO);

            // OnBtnClick finds the slot by object name, so slot names must be distinct.
            TGCommonFunc.AddBtnMsg(tempGO, OnBtnClick);
        }
        m_particleGo.SetActive(false);
	}

    /// <summary>
    /// Every slot whose name matches is reported, each with the data from its last SetData call.
    /// </summary>
    void OnBtnClick(GameObject btnGO)
    {
        if (m_partList == null || m_partList.Count == 0 || btnGO == null)
            return;
        for (int i = 0; i < m_partList.Count; i++)
        {
            if (m_partList[i].BoxGO.name == btnGO.name)
            {
                if (m_materialClickCall != null)
                    m_materialClickCall(m_partList[i].GetBoxData);
            }
        }
    }
    public void SetData(EquipSynthesisDialogUI.EquipSynthesisNeedData panelData)
    {
        m_panelGO.SetActive(true);
        
        m_panelData = panelData;
        m_itemQuality.spriteName = panelData.QualitySpriteName;
        m_itemName.text = panelData.ItemName;
        m_itemIcon.atlas = panelData.UseAtlas;
        m_itemIcon.spriteName = panelData.SpriteName;
        m_synthesisCost.text = panelData.SynthesisCost.ToString();

        int lastIndex = -1;
        for (int i = 0; i < m_partList.Count; i++)
        {
            m_lineList[i].SetActive(false);
            if(i < panelData.MaterialList.Count)
            {
                lastIndex = i;

                m_partList[i].SetData(panelData.MaterialList[i]);
            }
            else
            {
                m_partList[i].HideUI();
            }
        }

        if (lastIndex >= 0 && lastIndex < m_lineList.Count)
        {
            m_lineList[lastIndex].SetActive(true);
        }
        m_table.repositionNow = true;

        // Assigned rather than added, so repeated SetData calls leave one handler; after each
        // reposition it turns the table off and on.
        m_table.onReposition = () =>
            {
                m_table.gameObject.SetActive(false);
                m_table.gameObject.SetActive(true);
            };

        // New data always starts with the effect hidden until ShowParticle is called.
        m_particleGo.SetActive(false);
    }
    public void ShowParticle()
    {
        // Turning it off first makes each call re-activate the effect object even when it is
        // already active.
        m_particleGo.SetActive(false);
        m_particleGo.SetActive(true);
    }
    public void HideUI()
    {
        m_panelGO.SetActive(false);
    }
	
}
