/*
 * Builds the second-level view of one carnival category: setData receives the category's
 * sub-categories and creates one tab button for each sub-category that has at least one open
 * entry, then fills the item grid with rows for the selected tab. One frame after the buttons are
 * built, a coroutine resets the scroll view and clicks the first tab. A click stores the tab in
 * currentButton, rebuilds the item rows from that tab's list, and disables only the clicked tab.
 * refresh updates the tabs and rows and then re-clicks currentButton, so the rows are rebuilt and
 * re-sorted by their latest states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//----------------
public class UIFestiCarnivalItemPanelScript
{
	public GameObject gameObject;
	private UIScrollView ScrollView_Buttons;
	private UIGrid Grid_Buttons;
	private UIScrollView ScrollView_Items;
	private UIGrid Grid_Items;

	/// <summary>
	/// Maps a sub-category key to its entries, as passed to setData; each key can become one tab
	/// button.
	/// </summary>
	private Dictionary<int, List<FestiCarnivalItemsData>> datas;
	private List<UIFestiCarnivalSecondButtonScript> secondButtons;
	private List<UIFestiCarnivalItemScript> items;
	/// <summary>
	/// The last clicked tab, kept so refresh can rebuild the same list.
	/// </summary>
	private UIFestiCarnivalSecondButtonScript currentButton;
	//----------------
	public UIFestiCarnivalItemPanelScript(GameObject parent)
	{
		init(parent);
	}
	//----------------
	private void init(GameObject parent)
	{
		// When the prefab dictionary is not loaded yet, nothing is created, so gameObject and
		// every scroll view and grid stay null.
		if (FestiCarnivalSysManager.getInstance().prefabGoDict == null)
		{
			return;
		}
		gameObject = PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["FestiCarnivalSys/FestiCarnivalItemPanel"], parent);
		ScrollView_Buttons = TGCommonFunc.GetComponentByName<UIScrollView> (gameObject, "ScrollView_Buttons");
		Grid_Buttons = TGCommonFunc.GetComponentByName<UIGrid> (ScrollView_Buttons.gameObject, "Grid");
		ScrollView_Items = TGCommonFunc.GetComponentByName<UIScrollView> (gameObject, "ScrollView_Items");
		Grid_Items = TGCommonFunc.GetComponentByName<UIGrid> (ScrollView_Items.gameObject, "Grid");
	}
	//----------------
	private void buttonClick(GameObject btn)
	{
		// Every tab is visited: the clicked one becomes current and has its list shown, and
		// btnEnabled is set false on it and true on the rest, so only the clicked tab ends up
		// disabled.
		for (int i = 0; i < secondButtons.Count; ++i)
		{
			if (btn == secondButtons[i].gameObject)
			{
				currentButton = secondButtons[i];
				showCarnivalBySecondType(secondButtons[i].getData());
			}
			secondButtons[i].btnEnabled = btn != secondButtons[i].gameObject;
		}
	}
	//----------------
	public void setData(Dictionary<int, List<FestiCarnivalItemsData>> _data)
	{
		datas = _data;
		showButtons();
	}
	//----------------
	private void showButtons()
	{
		if (secondButtons == null)
		{
			secondButtons = new List<UIFestiCarnivalSecondButtonScript>();
		}
		// Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
		// during this loop and every old button is reached.
		for (int i = 0; i < Grid_Buttons.transform.childCount; ++i) 
		{
			GameObject.Destroy(Grid_Buttons.transform.GetChild(i).gameObject);
		}
		secondButtons.Clear ();
		// A sub-category gets a button only if at least one of its entry ids is in itemOpenList;
		// for example, ids 5 and 6 with only 6 open still produce a button, while an empty list
		// leaves blOpen false and is skipped.
		foreach (var a in datas)
		{
			bool blOpen = false;
			for (int i = 0; i < a.Value.Count; ++i)
			{
				blOpen = FestiCarnivalSysManager.getInstance().itemOpenList.Contains(a.Value[i].id);
				if (blOpen)
				{
					break;
				}
			}
			if (!blOpen)
			{
				continue;
			}
			GameObject go = PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["FestiCarnivalSys/FestiCarnivalSecondButton"], Grid_Buttons.gameObject);
			UIFestiCarnivalSecondButtonScript btn = new UIFestiCarnivalSecondButtonScript (go);
			btn.setData(a.Value);
			secondButtons.Add (btn);
			TGCommonFunc.AddBtnMsg(go, this.buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.tab);
		}
		Grid_Buttons.Reposition ();
		EldaRaCore.GetIntance().StartCoroutine(repositionButtonView ());
	}
	//----------------
	IEnumerator repositionButtonView() {
		// Waiting one frame lets the deferred destruction of the old buttons finish before the
		// scroll position is reset and the first visible tab is clicked to fill the item grid.
		yield return 0;
		if (ScrollView_Buttons != null)
		{
			ScrollView_Buttons.ResetPosition ();
		}
		if (secondButtons != null && secondButtons.Count > 0 && secondButtons[0] != null) {
			buttonClick (secondButtons [0].gameObject);
		}
	}
	//----------------
	private void showCarnivalBySecondType(List<FestiCarnivalItemsData> list)
	{
		if (items == null)
		{
			items = new List<UIFestiCarnivalItemScript>();
		}
		if (Grid_Items == null || Grid_Items.gameObject == null) 
		{
			return;
		}
		for (int i = 0; i < Grid_Items.transform.childCount; ++i) {
			if (Grid_Items.transform.GetChild(i) == null)
			{
				continue;
			}
			GameObject.Destroy(Grid_Items.transform.GetChild(i).gameObject);
		}
		items.Clear ();
		// 未领取(有进度)
		for (int i = 0; i < list.Count; ++i) {
			// The three passes fix the display order: entries in the Err state first, then those
			// neither Over nor Err, then Over ones, each also requiring its id in itemOpenList.
			// States [Over, Err, Right] therefore display as Err, Right, Over.
			if (FestiCarnivalSysManager.getInstance().carnivalState(list[i].id) != global::GameClient.ECarnivalTaskStatus.ECarnivalTaskStatus_Err)
			{
				continue;
			}
			if (FestiCarnivalSysManager.getInstance().itemOpenList.Contains(list[i].id))
			{
				addOneItem(list[i]);
			}
		}
		// 未领取(无进度)
		for (int i = 0; i < list.Count; ++i) {
			if (FestiCarnivalSysManager.getInstance().carnivalState(list[i].id) == global::GameClient.ECarnivalTaskStatus.ECarnivalTaskStatus_Over || FestiCarnivalSysManager.getInstance().carnivalState(list[i].id) == global::GameClient.ECarnivalTaskStatus.ECarnivalTaskStatus_Err)
			{
				continue;
			}
			if (FestiCarnivalSysManager.getInstance().itemOpenList.Contains(list[i].id))
			{
				addOneItem(list[i]);
			}
		}
		// 已领取
		for (int i = 0; i < list.Count; ++i) {
			// Only entries in the Over state pass this test, so the three passes never add the
			// same entry twice.
			if (FestiCarnivalSysManager.getInstance().carnivalState(list[i].id) != global::GameClient.ECarnivalTaskStatus.ECarnivalTaskStatus_Over || FestiCarnivalSysManager.getInstance().carnivalState(list[i].id) == global::GameClient.ECarnivalTaskStatus.ECarnivalTaskStatus_Err)
			{
				continue;
			}
			if (FestiCarnivalSysManager.getInstance().itemOpenList.Contains(list[i].id))
			{
				addOneItem(list[i]);
			}
		}
		Grid_Items.Reposition ();
		EldaRaCore.GetIntance().StartCoroutine(repositionItemView ());
	}
	//----------------
	private void addOneItem(FestiCarnivalItemsData _data)
	{
		if (Grid_Items == null)
		{
			return;
		}
		// If instantiation returns null, the entry gets no row and is not added to items.
		GameObject go = PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["FestiCarnivalSys/FestiCarnivalItem"], Grid_Items.gameObject);
		if (go == null)
		{
			return;
		}
		UIFestiCarnivalItemScript item = new UIFestiCarnivalItemScript (go);
		item.setData(_data);
		items.Add (item);
	}
	//----------------
	IEnumerator repositionItemView() 
	{
		yield return 0;
		if (ScrollView_Items != null)
		{
			ScrollView_Items.ResetPosition ();
		}
	}
	//----------------
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void refresh()
	{
		// setData must have run first, because secondButtons is only created in showButtons.
		for (int i = 0; i < secondButtons.Count; i++) 
		{
			secondButtons[i].refresh();
		}
		if (items != null)
		{
			for (int i = 0; i < items.Count; ++i)
			{
				items[i].refreshState();
			}
		}
		if (currentButton != null) {
			buttonClick(currentButton.gameObject);
		}
	}
}
