/*
 * Drives one task row: setData stores the entry, reads its progress, writes the description and
 * the "current/complete" text, then refreshState picks the widgets for the task's state and
 * showItems builds the reward icons. The Get button sends a claim command for the entry id, and
 * the Go button tries the entry's linked systems in order. Pressing a reward icon shows a tip for
 * the matching reward data, and releasing it hides the tip.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

//----------------
public class UIFestiCarnivalItemScript
{
	public GameObject gameObject;
	private UILabel Label_Description;
	private UILabel Label_Progress;
	private UIButton Button_Get;
	private UIButton Button_Go;
	private UISprite Sprite_Complete;
	private GameObject Con_Item; 

	private FestiCarnivalItemsData localData;
	/// <summary>
	/// Read once in setData; refreshState changes only visibility, so the progress text is not
	/// updated there.
	/// </summary>
	private int currentProgress;
	private List<ItemNormalData> items;
	//----------------
	public UIFestiCarnivalItemScript(GameObject obj)
	{
		gameObject = obj;
		Label_Description = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "Label_Description");
		Label_Progress = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "Label_Progress");
		Button_Get = TGCommonFunc.GetComponentByName<UIButton> (gameObject, "Button_Get");
		Button_Go = TGCommonFunc.GetComponentByName<UIButton> (gameObject, "Button_Go");
		Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite> (gameObject, "Sprite_Complete");
		Con_Item = TGCommonFunc.GetGameObjectByName (gameObject, "Con_Item");
		TGCommonFunc.AddBtnMsg(Button_Get.gameObject, this.buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.normal);
		TGCommonFunc.AddBtnMsg(Button_Go.gameObject, this.buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.normal);
	}
	//----------------
	private void buttonClick(GameObject btn)
	{
		if (btn == Button_Get.gameObject) {
			EldaRaCore.HandleGMCmd("hoildaycarnivalGetItemAward " + localData.id);
			// The reward list of this row is handed to the manager at the moment of the claim.
			FestiCarnivalSysManager.getInstance().CurrentItems = items;
		}
		else if (btn == Button_Go.gameObject) {
			string sReturn = string.Empty;
			bool blJump = false;
			// An empty string from ChangeSysCheckOpen counts as success: the carnival is exited
			// and the loop stops, while a non-empty result moves on to the next system.
			for (int i = 0; i < localData.jumpSys.Count; ++i)
			{
				sReturn = PubMethod.ChangeSysCheckOpen (localData.jumpSys [i], null, null);
				if (!string.IsNullOrEmpty(sReturn))
				{
					continue;
				}
				FestiCarnivalSysManager.getInstance().Exit ();
				blJump = true;
				break;
			}
			if (!blJump)
			{
				// With more than one linked system a fixed message is shown; with exactly one, the
				// text returned by the failed check is shown.
				PublicDialogSys.GetInstance().ShowFlashDialog (localData.jumpSys.Count > 1 ? "系统未开启" : sReturn);
			}
		}
	}
	//----------------
	private void showTips(GameObject btn)
	{
		// The child's index selects the reward from items, so the order of children under Con_Item
		// must match the order in which showItems filled items.
		for (int i = 0; i < Con_Item.transform.childCount; ++i) 
		{
			if (Con_Item.transform.GetChild(i).gameObject == btn) 
			{
				CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), items[i], btn, 0);
				break;
			}
		}
	}
	//----------------
	private void hideTips(GameObject btn)
	{
		CommonTipsManager.getInstance().hideTips ();
	}
	//----------------
	public void setData(FestiCarnivalItemsData _data)
	{
		localData = _data;
		currentProgress = FestiCarnivalSysManager.getInstance().carnivalProgress (localData.id);
		Label_Description.text = localData.description;
		Label_Progress.text = currentProgress + "/" + localData.completeValue;
		refreshState ();
		showItems ();
	}
	//----------------
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void refreshState()
	{
		ECarnivalTaskStatus state = FestiCarnivalSysManager.getInstance().carnivalState(localData.id);

		// Everything is hidden first, so only the widgets for the current state reappear; a state
		// outside the four handled below leaves all four hidden.
		Sprite_Complete.gameObject.SetActive (false);
		Button_Get.gameObject.SetActive (false);
		Button_Go.gameObject.SetActive (false);
		Label_Progress.gameObject.SetActive (false);
		if (state == ECarnivalTaskStatus.ECarnivalTaskStatus_Over)
		{
			Sprite_Complete.gameObject.SetActive (true);
		}
		else if (state == ECarnivalTaskStatus.ECarnivalTaskStatus_Err)
		{
			// The Err state shows only the Get button, with no progress text.
			Button_Get.gameObject.SetActive (true);
		}
		else if (state == ECarnivalTaskStatus.ECarnivalTaskStatus_Right)
		{
			Button_Go.gameObject.SetActive (true);
			Button_Go.isEnabled = true;
			if (localData.showProgress)
			{
				Label_Progress.gameObject.SetActive (true);
			}
		}
		else if (state == ECarnivalTaskStatus.ECarnivalTaskStatus_NONE)
		{
			// NONE shows the Go button disabled, and Right shows it enabled; both show progress
			// only when showProgress is set.
			Button_Go.gameObject.SetActive (true);
			if (localData.showProgress)
			{
				Label_Progress.gameObject.SetActive (true);
			}
			Button_Go.isEnabled = false;
		}
	}
	//----------------
	private void showItems()
	{
		for (int i = 0; i < Con_Item.transform.childCount; ++i) 
		{
			GameObject.Destroy(Con_Item.transform.GetChild(i).gameObject);
		}
		// The list is rebuilt on every call, in the same order as the icons created below, which
		// showTips relies on.
		items = new List<ItemNormalData>();
		int count = localData.items.Count;
		for (int i = 0; i < count; ++i) 
		{
			GameObject go = PubMethod.GetInstanceGobyPrefab (FestiCarnivalSysManager.getInstance().prefabGoDict["SharePrefab/RewardItemPrefab"], Con_Item.gameObject);
			ItemNormalUI item = new ItemNormalUI(go);
			ItemNormalData data = PubMethod.GetItemNormalData(localData.items[i], false, "Plan1");
			items.Add(data);
			item.Show(data);
			item.nameShow = false;
			// Icons are spread over 300 units using integer math: a count of 4 places them at 0,
			// 75, 150, 225, while a count of 7 puts i=1 at 300/7 = 42.
			go.transform.localPosition = new Vector3((50 * i) * 6 / count,0,0);
			go.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			TGCommonFunc.AddBtnMsg(go, this.showTips, UIButtonMsg.Trigger.OnPress, AudioType.normal);
			TGCommonFunc.AddBtnMsg(go, this.hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.normal);
		}
	}
	//----------------
	public FestiCarnivalItemsData getData()
	{
		return localData;
	}
}
