/*
 * Represents one top-level carnival category tab. setData receives its sub-categories, sets the
 * title, and uses the first open entry to decide whether the tab is locked and how many days
 * remain until it unlocks. refresh shows the red point only on an unlocked tab where some entry is
 * in the Err state. The btnEnabled setter switches the title colour between the disabled and
 * enabled looks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

//----------------
public class UIFestiCarnivalMainButtonScript
{
	public GameObject gameObject;
	private UILabel Label_Title;
	private UISprite Sprite_Lock;
	private UISprite Sprite_RedPoint;

	private Dictionary<int,List<FestiCarnivalItemsData>> data;
	public int lastDay;
	public bool  unlocked;
	//----------------
	public UIFestiCarnivalMainButtonScript(GameObject obj)
	{
		gameObject = obj;
		Label_Title = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "Label_Title");
		Sprite_Lock = TGCommonFunc.GetComponentByName<UISprite> (gameObject, "Sprite_Lock");
		Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite> (gameObject, "Sprite_RedPoint");
	}
	//----------------
	public void setData(Dictionary<int,List<FestiCarnivalItemsData>> _data)
	{
		data = _data;
		// The title comes from each sub-category's first entry. A sub-category with no open entry
		// deactivates the button and the loop continues; the first one with an open entry decides
		// the lock state and ends the loop.
		foreach (var item in data)
		{
			if (Label_Title != null)
			{
				Label_Title.text = item.Value[0].mainTypeTitle;
			}
			bool blOpen = false;
			int i = 0;
			for (; i < item.Value.Count; ++i)
			{
				blOpen = FestiCarnivalSysManager.getInstance().itemOpenList.Contains(item.Value[i].id);
				if (blOpen)
				{
					break;
				}
			}
			if (!blOpen)
			{
				gameObject.SetActive(false);
				continue;
			}
			ECarnivalTaskStatus firstOpenDataType = FestiCarnivalSysManager.getInstance().carnivalState(item.Value[i].id);
			if (Sprite_Lock != null)
			{
				Sprite_Lock.gameObject.SetActive(firstOpenDataType == ECarnivalTaskStatus.ECarnivalTaskStatus_NONE);
			}
			unlocked = !(firstOpenDataType == ECarnivalTaskStatus.ECarnivalTaskStatus_NONE);
			if (!unlocked)
			{
				// Set only while locked: startDay 5 with manager days 3 gives 2.
				lastDay = item.Value[0].startDay - FestiCarnivalSysManager.getInstance().days;
			}
			break;
		}
		refresh();
	}
	//----------------
	public Dictionary<int,List<FestiCarnivalItemsData>> getData()
	{
		return data;
	}
	//----------------
	public bool btnEnabled
	{
		set 
		{
			// A disabled tab, which the panel uses for the selected one, gets the first colour; an
			// enabled tab gets the second.
			gameObject.GetComponent<UIButton>().isEnabled = value; 
			if (!gameObject.GetComponent<UIButton>().isEnabled)
			{
				Label_Title.color = new Color(255 / 255.0f, 210 / 255.0f, 60 / 255.0f);
			}
			else
			{
				Label_Title.color = new Color(206.0f / 255.0f, 117.0f / 255.0f, 174.0f / 255.0f);
			}
		}
	}
	//----------------
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void refresh()
	{
		// Locked tabs never show the red point, whatever the state of their entries.
		if (!unlocked)
		{
			Sprite_RedPoint.gameObject.SetActive (false);
			return;
		}
		foreach (var item in data)
		{
			for (int i = 0; i < item.Value.Count; ++i)
			{
				ECarnivalTaskStatus state = FestiCarnivalSysManager.getInstance().carnivalState(item.Value[i].id);
				if (state == ECarnivalTaskStatus.ECarnivalTaskStatus_Err)
				{
					Sprite_RedPoint.gameObject.SetActive (true);
					return;
				}
			}
		}
		Sprite_RedPoint.gameObject.SetActive (false);
	}
}
