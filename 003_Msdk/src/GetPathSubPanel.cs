/*
 * Fills a panel, found under a given parent, with an item's icon, quality frame, name and a
 * scrollable list of boxes showing ways to get the item. SetData reuses box UIs from m_pathList
 * and instantiates a new box from the prefab only when the list is too short, then hides any
 * leftover boxes, so the pool only grows. A click on a box finds its GetPathBoxUI by GameObject
 * and passes that box's PathData to the callback given at construction.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameClient;


public class GetPathSubPanel {
	private const string m_dialogName = "Panel_GetPath";
	private const string m_pathPrefabName = "CardInfoSys/EquipSynthesisItemPathBox";
	private const string m_qualityIconName = "Sprite_ItemQuality";
	private const string m_itemIconName = "Sprite_ItemIcon";
	private const string m_itemNameLabel = "Label_ItemName";
	private const string m_noPathShowName = "Label_NoGetWay";
	private const string m_pathListName = "Panel_GetPathList";
	private const string m_debrisIconName="Sprite_DebrisIcon";
	
	
	private GameObject m_dialogGO;
	private GameObject m_boxPrefab;
	
	private UISprite m_qualityIcon;
	private UISprite m_itemIcon;
	private UILabel m_nameLabel;
	private UILabel m_noPathShow;
	
	private GameObject m_pathListGO;
	private UISprite m_debrisIconGO;
	private UIScrollView m_scrollView;
	private UIGrid m_table;
	
	private List<ItemGetPathDialogUI.GetPathBoxUI> m_pathList;
	private Action<ItemGetPathDialogUI.PathBoxData> m_clickPathCall;
	
	private ItemGetPathDialogUI.GetPathDialogData m_pathDialogData;
	
	public GetPathSubPanel(GameObject parentGO, Action<ItemGetPathDialogUI.PathBoxData> clickPathCall)
	{
		m_clickPathCall = clickPathCall;
		m_dialogGO = TGCommonFunc.GetGameObjectByName(parentGO, m_dialogName);
		
		m_qualityIcon = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_qualityIconName);
		m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_itemIconName);
		m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_itemNameLabel);
		m_noPathShow = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_noPathShowName);
		
		m_pathListGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_pathListName);
		m_scrollView = m_pathListGO.GetComponent<UIScrollView>();
		m_table = m_pathListGO.GetComponent<UIGrid>();
		m_debrisIconGO = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_debrisIconName);
		
		m_pathList = new List<ItemGetPathDialogUI.GetPathBoxUI>();
		
		GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
		// The box prefab is loaded once here and cloned as needed in SetData.
		m_boxPrefab = resMgr.GetResourceByPath<GameObject>(m_pathPrefabName);
	}
	
	public void SetData(ItemGetPathDialogUI.GetPathDialogData pathDialogData)
	{
		m_pathDialogData = pathDialogData;
		m_dialogGO.SetActive(true);
		
		m_debrisIconGO.gameObject.SetActive(m_pathDialogData.ItemNormalData.IsDebris);
		m_debrisIconGO.spriteName=m_pathDialogData.ItemNormalData.DebrisIcon;
		
		m_qualityIcon.spriteName = m_pathDialogData.ItemNormalData.QualityBgName;
		m_itemIcon.atlas = m_pathDialogData.ItemNormalData.UseAtlas;
		m_itemIcon.spriteName = m_pathDialogData.ItemNormalData.ItemIcon;
		m_nameLabel.text = m_pathDialogData.ItemNormalData.ItemName;
		
		m_noPathShow.text = pathDialogData.NoPathShow;
		
		// i is shared by both loops: the first fills boxes and the second hides the rest. Example:
		// with 5 pooled boxes and 3 entries, boxes 0 to 2 are filled and 3 to 4 are hidden; with 7
		// entries, boxes 5 and 6 are created.
		int i = 0;
		GameObject boxGO = null;
		ItemGetPathDialogUI.GetPathBoxUI pathBoxUI = null;
		for(; i < pathDialogData.boxData.Count; i++)
		{
			if(i >= m_pathList.Count)
			{
				boxGO = (GameObject)GameObject.Instantiate(m_boxPrefab);
				// The box is named after its index in the pool.
				boxGO.name = i.ToString();
				boxGO.transform.parent = m_pathListGO.transform;
				//这里非常奇怪，clone出来的资源，无法直接获得相关的transform数据
				boxGO.transform.localPosition = m_boxPrefab.transform.localPosition;
				boxGO.transform.localScale = m_boxPrefab.transform.localScale;
				
				pathBoxUI = new ItemGetPathDialogUI.GetPathBoxUI(boxGO, true);
				m_pathList.Add(pathBoxUI);
				// The click handler is added only when a box is created, because reused boxes keep
				// their handler.
				TGCommonFunc.AddBtnMsg(boxGO, OnPathBoxClick, UIButtonMsg.Trigger.OnClick);
			}
			
			m_pathList[i].SetData(m_pathDialogData.boxData[i]);
		}
		for(; i < m_pathList.Count; i++)
		{
			m_pathList[i].HideUI();
		}
		// The scroll position is reset and the grid is marked for repositioning after the contents
		// change, so a shorter or longer list lines up from the top.
		m_scrollView.ResetPosition();
		m_table.repositionNow = true;
	}
	
	public void RefreshPanel()
	{
		// Switching the list off and on runs the disable and enable handlers of the components
		// under it.
		m_pathListGO.SetActive(false);
		m_pathListGO.SetActive(true);
	}
	
	public void HideUI()
	{
		m_dialogGO.SetActive(false);
	}
	
	private void OnPathBoxClick(GameObject boxGO)
	{
		// This is a linear search that stops at the first box whose GameObject matches; a click
		// from an unknown object does nothing.
		for(int i = 0; i < m_pathList.Count; i++)
		{
			if(m_pathList[i].BoxGO == boxGO)
			{
				if(m_clickPathCall != null)
				{
					m_clickPathCall(m_pathList[i].PathData);
				}
				break;
			}
		}
	}
}
