/*
 * Renders the pet base info panel: item, sex and element sprites, stars, description, and a scroll
 * view holding main and extra property grids plus an optional destiny table. Row widgets are
 * pooled in three lists that grow on demand and are never shrunk; rows beyond the current data are
 * disabled instead of destroyed. After filling, layouts are rebuilt innermost first through
 * chained reposition callbacks, ending with a scroll reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetInfoForBaseUI : PetInfoUIBase
{
	PetCommonItemUI PetItem;
	UISprite Sprite_Sex;
	UISprite Sprite_Element;
	PetStarUI Star;
	UILabel Label_Desc;
	
	GameObject ScrollView_InfoGo;
	UIScrollView ScrollView_Info;
	UITable Table_ScrollView_Info;
	UIGrid BasePropertyList;
	UIGrid ExtraPropertyList;
	UITable DestinyList;
	GameObject Btn_Decomposition;
	GameObject Destiny;
	
	List<PetBasePropertyItemUI> m_basePropertyItemUIList;
	List<PetBasePropertyItemUI> m_extraPropertyItemUIList;
	List<PetDestinyItemUI> m_petDestinyItemUIList;

	public PetInfoForBaseUI(IPetInfoCallback callback,GameObject parentGo):base(callback,"PetSys/PetInfo_Base",parentGo)
	{
		PetItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root,"PetItem"));
		Sprite_Sex = TGCommonFunc.GetComponentByName<UISprite>(m_root,"Sprite_Sex");
		Sprite_Element = TGCommonFunc.GetComponentByName<UISprite>(m_root,"Sprite_Element");
		Star = new PetStarUI(TGCommonFunc.GetGameObjectByName(m_root,"Star"));
		Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(m_root,"Label_Desc");

		ScrollView_InfoGo = TGCommonFunc.GetGameObjectByName(m_root,"ScrollView_Info");

		// The scroll view object carries both the UIScrollView and the outer UITable that stacks
		// the three lists.
		ScrollView_Info = ScrollView_InfoGo.GetComponent<UIScrollView>();
		Table_ScrollView_Info = ScrollView_InfoGo.GetComponent<UITable>();
		BasePropertyList = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_InfoGo,"BasePropertyList");
		ExtraPropertyList = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_InfoGo,"ExtraPropertyList");
		DestinyList = TGCommonFunc.GetComponentByName<UITable>(ScrollView_InfoGo,"DestinyList");
		
		Btn_Decomposition = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Decomposition");
		Destiny = TGCommonFunc.GetGameObjectByName(m_root,"Destiny");
		
		m_basePropertyItemUIList = new List<PetBasePropertyItemUI>();
		m_extraPropertyItemUIList = new List<PetBasePropertyItemUI>();
		m_petDestinyItemUIList = new List<PetDestinyItemUI>();
		
		// Decomposition clicks go straight to the callback; the panel itself changes nothing.
		TGCommonFunc.AddBtnMsg(Btn_Decomposition,delegate(GameObject gg){
			m_callback.OnDecomposition();
		});
	}
	
	public override void Destroy()
	{
		if(PetItem != null){PetItem.Destroy();PetItem = null;}
		if(Star != null){Star.Destroy();Star = null;}

		// Each pooled row is destroyed before its list is cleared and dropped.
		if(m_basePropertyItemUIList != null)
		{
			for(int i=0;i<m_basePropertyItemUIList.Count;i++)
			{
				m_basePropertyItemUIList[i].Destroy();
			}
			m_basePropertyItemUIList.Clear();
			m_basePropertyItemUIList = null;
		}
		if(m_extraPropertyItemUIList != null)
		{
			for(int i=0;i<m_extraPropertyItemUIList.Count;i++)
			{
				m_extraPropertyItemUIList[i].Destroy();
			}
			m_extraPropertyItemUIList.Clear();
			m_extraPropertyItemUIList = null;
		}
		if(m_petDestinyItemUIList != null)
		{
			for(int i=0;i<m_petDestinyItemUIList.Count;i++)
			{
				m_petDestinyItemUIList[i].Destroy();
			}
			m_petDestinyItemUIList.Clear();
			m_petDestinyItemUIList = null;
		}
		
		Sprite_Sex = null;
		Sprite_Element = null;
		Label_Desc = null;

		ScrollView_InfoGo = null;
		
		ScrollView_Info = null;
		Table_ScrollView_Info = null;
		BasePropertyList = null;
		ExtraPropertyList = null;
		DestinyList = null;
		
		Btn_Decomposition = null;
		
		base.Destroy();
	}
	
	public override void SetData(PetItemData data)
	{
		Enable(true);
		
		PetItem.SetData(data);
		
		Sprite_Sex.spriteName = data.petSexSprite;
		Sprite_Element.spriteName = data.petElementSprite;
		Star.SetStarNum(data.starLevel);
		Label_Desc.text = data.desc;

		// The first loop fills rows, creating a new one only when the cursor reaches the pool
		// size, and the second loop disables leftovers. E.g. with 5 rows pooled and 3 properties,
		// rows 0 to 2 are reset and rows 3 and 4 are disabled.
		int index = 0;
		List<PetPropertyItemData> list = data.GetMainPropertyDataList();
		for(;index<list.Count;index++)
		{
			if(index == m_basePropertyItemUIList.Count)
			{
				PetBasePropertyItemUI tUI = new PetBasePropertyItemUI("PetSys/PetSys_BasePropertyItem",BasePropertyList.gameObject);
				m_basePropertyItemUIList.Add(tUI);
			}
			m_basePropertyItemUIList[index].SetData(list[index],false);
		}
		for(;index<m_basePropertyItemUIList.Count;index++)
		{
			m_basePropertyItemUIList[index].Enable(false);
		}


		index = 0;
		list = data.GetExtraPropertyDataList();
		for(;index<list.Count;index++)
		{
			if(index == m_extraPropertyItemUIList.Count)
			{
				PetBasePropertyItemUI tUI = new PetBasePropertyItemUI("PetSys/PetSys_BasePropertyItem",ExtraPropertyList.gameObject);
				m_extraPropertyItemUIList.Add(tUI);
			}
			m_extraPropertyItemUIList[index].SetData(list[index],false);
		}
		for(;index<m_extraPropertyItemUIList.Count;index++)
		{
			m_extraPropertyItemUIList[index].Enable(false);
		}

		index = 0;
		// With no destiny entries, the whole section is hidden and its pooled rows are left as
		// they were.
		Destiny.SetActive(data.GetDestinyDataList().Count>0);
		if(Destiny.activeSelf)
		{
			for(;index<data.GetDestinyDataList().Count;index++)
			{
				if(index == m_petDestinyItemUIList.Count)
				{
					PetDestinyItemUI tUI = new PetDestinyItemUI("PetSys/PetSys_DestinyItem",DestinyList.gameObject);
					m_petDestinyItemUIList.Add(tUI);
				}
				m_petDestinyItemUIList[index].SetData(data.GetDestinyDataList()[index]);
			}
			for(;index<m_petDestinyItemUIList.Count;index++)
			{
				m_petDestinyItemUIList[index].Enable(false);
			}
		}
		
		// Grids and tables lay out on a later update, so each step starts the next inside its
		// onReposition callback. The order is base grid, extra grid, destiny table when shown,
		// then the outer table, which thus measures children already placed; finally the scroll
		// view returns to its start.
		BasePropertyList.repositionNow = true;
		// Assigning onReposition replaces any callback left by an earlier SetData call.
		BasePropertyList.onReposition = delegate(){
			ExtraPropertyList.repositionNow = true;
			ExtraPropertyList.onReposition = delegate(){
				// Checked when the callback runs, after the visibility set above.
				if(Destiny.activeSelf)
				{
					DestinyList.repositionNow = true;
					DestinyList.onReposition = delegate(){
						Table_ScrollView_Info.repositionNow = true;
						Table_ScrollView_Info.onReposition = delegate(){
							ScrollView_Info.ResetPosition();
						};
					};
				}
				else
				{
					Table_ScrollView_Info.repositionNow = true;
					Table_ScrollView_Info.onReposition = delegate(){
						ScrollView_Info.ResetPosition();
					};
				}
			};
		};
	}
}
