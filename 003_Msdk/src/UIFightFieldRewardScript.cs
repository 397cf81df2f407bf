/*
 * Controls the chest reward popup on the dungeon map, for either a single field or a whole
 * chapter. The constructor finds child widgets by name, wires all three buttons to buttonClick and
 * hides the panel. A setData overload then shows the panel, rebuilds one item icon per reward, and
 * sets the claim button and tip text. Pressing an icon shows an item tip chosen by the icon's
 * child index in items. Any button click hides or claims, then signals the map to show its circle
 * and clears the stored field and chapter data.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

// 副本地图领取奖励面板
public class UIFightFieldRewardScript
{
	public GameObject gameObject;
	private UIButton Button_Close;
	private UIButton Button_CloseBg;
	private UIButton Button_Get;
	private UIGrid Con_Item;
	private UILabel Label_Tips;

	/// <summary>
	/// Prefab path used to instantiate each reward icon.
	/// </summary>
	private const string RewardItemPrefab = "SharePrefab/RewardItemPrefab";
	
	/// <summary>
	/// Reward data kept in the same order as the icons under Con_Item; showTips relies on this
	/// order to map a pressed icon to its tip.
	/// </summary>
	List<ItemNormalData>		items;

	/// <summary>
	/// Set by setData. The Get button uses chapterData when it is present and falls back to
	/// fieldData otherwise.
	/// </summary>
	private FightFieldData fieldData;
	private FightFieldChapterData chapterData;
	public UIFightFieldRewardScript( GameObject obj )
	{
		this.gameObject = obj;
		Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Tips");
		Con_Item = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Con_Item");
		Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
		Button_CloseBg = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_CloseBg");
		Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");

		TGCommonFunc.AddBtnMsg(Button_Close.gameObject, buttonClick);
		TGCommonFunc.AddBtnMsg(Button_CloseBg.gameObject, buttonClick);
		TGCommonFunc.AddBtnMsg(Button_Get.gameObject, buttonClick);

		// Starts hidden until a setData call.
		gameObject.SetActive(false);
	}
	
	#region UI
	void buttonClick( GameObject btn )
	{
		if (btn == Button_Close.gameObject ||
			btn == Button_CloseBg.gameObject)
		{
			gameObject.SetActive( false );
		}
		else if (btn == Button_Get.gameObject)
		{
			// 副本奖励
			if(chapterData != null)
			{
				// Chapter chests are claimed by the scene data ID looked up from the chapter ID.
				// If no scene data exists, nothing is sent.
				GameClient.SSceneData data = GameClient.game_client_.getSceneData(chapterData.id.ToString());
				if (data != null)
				{
					EldaRaCore.HandleGMCmd("getSceneChest " + data.scene_data_id_);
				}
			}
			else
			{
				// Field chests are claimed by the field's own ID, so fieldData must already have
				// been set by the field overload of setData.
				EldaRaCore.HandleGMCmd("getSceneChest " + fieldData.id);
			}
            GuideSys.GetInstance().HideGuideTool(true);
			gameObject.SetActive( false );
		}

		// Runs after every button, including the two close buttons.
		GameEvent evt = new GameEvent();
		evt.EvtType = EventMainType.SystemMessageEvent;
		evt.Para = FightFieldMapSys.SHOW_CIRCLE;
		EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        // Cleared so that the next setData call decides which kind of chest the Get button claims.
        fieldData = null;
		chapterData = null;
	}

	void showTips( GameObject btn )
	{
		// Finds the pressed icon's index among Con_Item's children and shows the tip for the entry
		// at that index in items.
		for (int i = 0; i < Con_Item.transform.childCount; i++)
		{
			if (Con_Item.transform.GetChild( i ).gameObject == btn)
			{
				CommonTipsManager.getInstance().showTips(btn, items[i]);
				break;
			}
		}
	}
	
	void hideTips( GameObject btn )
	{
		CommonTipsManager.getInstance().hideTips();
	}
	#endregion
	
	public void setData( FightFieldData _data, int _state )
	{
		gameObject.SetActive( true );
		this.fieldData = _data;
		// Removes the icons from any earlier call before new ones are added.
		for (int i = 0; i < Con_Item.transform.childCount; i++) 
		{
			UnityEngine.Object.Destroy (Con_Item.transform.GetChild(i).gameObject);
		}

		#region 奖励icon列表
		if (items == null)
		{
			items = new List<ItemNormalData>();
		}
		items.Clear();
		
		for (int i = 0; i < fieldData.items.Count; i++) 
		{
			GameObject ItemIcon = PubMethod.GetInstanceGObyPath(RewardItemPrefab, Con_Item.gameObject);
			
			ItemIcon.name = i.ToString();
			// Icons are spaced 120 apart starting at x 60; for example, the third icon (i = 2)
			// sits at x 300.
			ItemIcon.transform.localPosition = new Vector3( i * 120 + 60, -20, 0);
			ItemNormalUI item = new ItemNormalUI( ItemIcon );
			ItemNormalData data = PubMethod.GetItemNormalData(fieldData.items[i]);
			items.Add(data);

			item.Show(data);

			// 按钮
			TGCommonFunc.AddBtnMsg( ItemIcon, showTips, UIButtonMsg.Trigger.OnPress);
			TGCommonFunc.AddBtnMsg( ItemIcon, hideTips, UIButtonMsg.Trigger.OnRelease);
		}

		Con_Item.repositionNow = true;
		// Claiming is enabled only when the state is 1.
		Button_Get.isEnabled = _state == 1;
		#endregion
	}
	
	// callback
	void CallBack0(UnityEngine.Object obj, params object[] _params) 
	{
		if( obj == null )
		{
			return;
		}
		// Expects the claim state as an int in _params[0]. It reads fieldData and appends to
		// items, so both must already exist.
		int _state = (int)_params[0];
		#region 奖励icon列表
		for (int i = 0; i < fieldData.items.Count; i++) 
		{
			GameObject ItemIcon = GameObject.Instantiate(obj as GameObject) as GameObject;
			PubMethod.DefineChildPosition( ItemIcon, Con_Item.gameObject );
			
			ItemIcon.name = i.ToString();
			ItemIcon.transform.localPosition = new Vector3( i * 120 + 60, -20, 0);
			ItemNormalUI item = new ItemNormalUI( ItemIcon );
			ItemNormalData data = PubMethod.GetItemNormalData(fieldData.items[i]);
			items.Add(data);

			item.Show(data);
			
			// 按钮
			TGCommonFunc.AddBtnMsg( ItemIcon, showTips, UIButtonMsg.Trigger.OnPress);
			TGCommonFunc.AddBtnMsg( ItemIcon, hideTips, UIButtonMsg.Trigger.OnRelease);
		}

		Con_Item.repositionNow = true;
		Button_Get.isEnabled = _state == 1;
		
		#endregion
	}
	
	// callback
	void CallBack1(UnityEngine.Object obj, params object[] _params) 
	{
		if( obj == null )
		{
			return;
		}
		// Expects the chapter data, the missing star count and a claimed flag, in that order.
		FightFieldChapterData chapterData2 = _params[0] as FightFieldChapterData;
		int needStar = (int)_params[1];
		bool getReward = (bool)_params[2];
		#region 奖励icon列表
		for (int i = 0; i < chapterData2.items.Count; i++) 
		{
			GameObject ItemIcon = GameObject.Instantiate(obj as GameObject) as GameObject;
			PubMethod.DefineChildPosition( ItemIcon, Con_Item.gameObject );
			
			ItemIcon.name = i.ToString();
			ItemIcon.transform.localPosition = new Vector3( i * 130 + 50, -20, 0);
			ItemNormalUI item = new ItemNormalUI( ItemIcon );
			ItemNormalData data = PubMethod.GetItemNormalData(chapterData2.items[i]);
			items.Add(data);

			item.Show(data);
		
			// 按钮
			TGCommonFunc.AddBtnMsg( ItemIcon, showTips, UIButtonMsg.Trigger.OnPress);
			TGCommonFunc.AddBtnMsg( ItemIcon, hideTips, UIButtonMsg.Trigger.OnRelease);
		}

		Con_Item.repositionNow = true;
		// Claimable only when the chest has not been claimed and no stars are missing; otherwise
		// the button is disabled.
		if (getReward == false && needStar <= 0)
		{
			Button_Get.isEnabled = true;
			Label_Tips.text = "可领取宝箱";
		}
		else
		{
			Button_Get.isEnabled = false;
			if (getReward)
			{
				Label_Tips.text = "宝箱已领取";
			}
			else
			{
				Label_Tips.text = "还需要" + needStar + "颗星星可领取";
			}
		}

		#endregion
	}
	
	public void setData(FightFieldChapterData _data, int needStar, bool getReward)
	{
		chapterData = _data;
		gameObject.SetActive( true );
		for (int i = 0; i < Con_Item.transform.childCount; i++) 
		{
			UnityEngine.Object.Destroy (Con_Item.transform.GetChild(i).gameObject);
		}
		#region 奖励icon列表
		if (items == null)
		{
			items = new List<ItemNormalData>();
		}
		items.Clear();

		for (int i = 0; i < _data.items.Count; i++) 
		{
			GameObject ItemIcon = PubMethod.GetInstanceGObyPath(RewardItemPrefab, Con_Item.gameObject);

			ItemIcon.name = i.ToString();
			// Chapter icons are spaced 130 apart starting at x 50; for example, i = 2 gives x 310.
			ItemIcon.transform.localPosition = new Vector3( i * 130 + 50, -20, 0);
			ItemNormalUI item = new ItemNormalUI( ItemIcon );
			ItemNormalData data = PubMethod.GetItemNormalData(_data.items[i]);
			items.Add(data);

			item.Show(data);
		
			// 按钮
			TGCommonFunc.AddBtnMsg( ItemIcon, showTips, UIButtonMsg.Trigger.OnPress);
			TGCommonFunc.AddBtnMsg( ItemIcon, hideTips, UIButtonMsg.Trigger.OnRelease);
		}

		Con_Item.repositionNow = true;
		// Not claimed with needStar at zero or below enables claiming. Otherwise the tip says
		// either that the chest is claimed or how many stars remain, so needStar 3 gives a message
		// containing 3.
		if (getReward == false && needStar <= 0)
		{
			Button_Get.isEnabled = true;
			Label_Tips.text = "可领取宝箱";
		}
		else
		{
			Button_Get.isEnabled = false;
			if (getReward)
			{
				Label_Tips.text = "宝箱已领取";
			}
			else
			{
				Label_Tips.text = "还需要" + needStar + "颗星星可领取";
			}
		}
		
		#endregion
	}

	/// <summary>
	/// Drops references and empties items; the GameObject itself is not destroyed here.
	/// </summary>
	public void Destory()
	{
		Button_Close = null;
		Button_CloseBg = null;
		Button_Get = null;
		Con_Item = null;
		Label_Tips = null;
		if (items != null)
		{
			items.Clear();
		}
		fieldData = null;
		chapterData = null;
		gameObject = null;
	}
}
