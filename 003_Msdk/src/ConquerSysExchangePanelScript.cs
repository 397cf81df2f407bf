/*
 * Builds and drives an NGUI exchange panel for the conquer system. The panel script instantiates
 * its prefab under the UI camera and creates a fixed number of ConquerExchangeItemUI rows in its
 * reward list. On its first valid show it fills each row from a shop entry and shows up to two
 * distinct cost items with their current bag counts. Each row instantiates cells for its cost and
 * reward items, writes "name*count" text, and passes the entry's item_sid_ to the IConquerSys
 * callback when clicked. Tab buttons swap sprite and label visibility on Select and report their
 * id and selection state to the same interface.
 */
using System;
using Engine;
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class ConquerSysExchangePanelScript
{
	const int REWARDCOUNT = 2;

	/// <summary>
	/// Set on the first show that passes validation; after that, later show calls ignore their data
	/// argument and only refresh the cost counters.
	/// </summary>
	List<ConquerShopInfo> m_Date = null;
	public GameObject gameObject = null;

	GameObject[]  RewardItem = null;
	UISprite[]      Sprite_Quality = null;
	UISprite[]      Sprite_Icon = null;
	UILabel[]       Label_Count = null;

	GameObject m_Button_Back;

	UIScrollView m_rewardList;

	/// <summary>
	/// Distinct cost rewards from the shop entries, keyed by the pair (reward_id_, reward_type_);
	/// built once, at the same time as m_Date.
	/// </summary>
	List<PlayerReward> tempCostList;
	IConquerSys calls;

	List<ConquerExchangeItemUI> items = new List<ConquerExchangeItemUI>();

	/// <summary>
	/// init must run first because each row is parented under m_rewardList's GameObject; listCount
	/// must equal the entry count later passed to show.
	/// </summary>
	public ConquerSysExchangePanelScript(int listCount, IConquerSys calls)
	{
		init(calls);

		for (int i = 0; i < listCount; i++) {
			items.Add(new ConquerExchangeItemUI(m_rewardList.gameObject, this.calls));
		}
	}
	void init(IConquerSys calls)
	{
		this.calls = calls;

        GameObject goUIRoot = EldaRaCore.GetIntance().GetUICameraGO();
        Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化77777");
        gameObject = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysExchangePanel", goUIRoot);

        // These sizes must stay equal to REWARDCOUNT, since the loop below indexes all four arrays
        // up to it.
        RewardItem = new GameObject[2];
        Sprite_Quality = new UISprite[2];
        Sprite_Icon = new UISprite[2];
        Label_Count = new UILabel[2];
        for (int i = 0; i < REWARDCOUNT; i++) {
            RewardItem[i] = TGCommonFunc.GetGameObjectByName(gameObject, "RewardItem" + i);
            Sprite_Quality[i] = TGCommonFunc.GetComponentByName<UISprite>(RewardItem[i], "Sprite_Quality");
            Sprite_Icon[i] = TGCommonFunc.GetComponentByName<UISprite>(RewardItem[i], "Sprite_ItemIcon");
            Label_Count[i] = TGCommonFunc.GetComponentByName<UILabel>(RewardItem[i], "Label_Count");
        }

        m_Button_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");
	    m_rewardList = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "RewardList");
		TGCommonFunc.AddBtnMsg(m_Button_Back, OnBack, UIButtonMsg.Trigger.OnClick, AudioType.ui_tiaojie);
	}
	

	public void show(List<ConquerShopInfo> data, bool rePos = true)
	{
        Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化888888");
		if (gameObject == null) {
			return;
		}
        Debug.Log("！！！！！！！！！！！！！！三国争霸兑换界面初始化99999");
		gameObject.SetActive (true);

		// Rows are filled only once, and only if data is non-empty and its count equals the row
		// count. Example: 3 rows and 2 entries returns here with the panel active and the rows
		// empty, and m_Date stays null so a later call can still fill them.
		if (m_Date == null) {
			if (data == null || data.Count <= 0 || data.Count != items.Count) {
				return;
			}
			m_Date = data;
			for (int i = 0; i < items.Count; i++) {
				items [i].SetData (data [i]);


				if (tempCostList == null) {
					tempCostList = new List<PlayerReward> ();
				}
				// Example: two entries that both cost reward_id_ 5 of the same reward_type_ add
				// one entry, so they share a single counter slot.
				if (data [i].cost_items_ != null && !tempCostList.Exists (dd => dd.reward_id_ == data [i].cost_items_.reward_id_ && dd.reward_type_ == data [i].cost_items_.reward_type_)) {
					tempCostList.Add (data [i].cost_items_);
				}
			}
			
		}
		// All slots are hidden first, so a slot whose item lookup returns null stays hidden
		// instead of showing stale content.
		for (int i = 0; i < REWARDCOUNT; ++i) 
		{
			RewardItem[i].SetActive(false);
		}

		if (tempCostList != null) {
			for (int i = 0; i < tempCostList.Count; i++) {
				// Only the first REWARDCOUNT distinct costs get a slot; any further costs are not
				// shown.
				if (i >= REWARDCOUNT)
					break;
				//对应消耗物品
				ItemNormalData normalData = PubMethod.GetItemNormalData(tempCostList[i], false, "Plan1");

				if (normalData != null)
				{
					RewardItem[i].SetActive(true);
					Sprite_Icon[i].atlas = normalData.UseAtlas;
					Sprite_Icon[i].spriteName = normalData.ItemIcon;
					Sprite_Quality[i].spriteName = normalData.QualityBgName;

					// The count is read from the bag on every show, so reopening the panel
					// refreshes the holdings even though the rows are not refilled.
					int count = game_client_.item_bag_.getItemCount((ushort)tempCostList[i].reward_id_);
					Label_Count[i].text = count.ToString();
				}
			}
		}

		if (rePos) {
			EldaRaCore.GetIntance ().StartCoroutine (this.rePos ());
		}
	}

	/// <summary>
	/// Waits one frame, then forces the UIGrid on the scroll view's object to reposition and resets
	/// the scroll position. That object must carry a UIGrid component.
	/// </summary>
	System.Collections.IEnumerator rePos()
	{
		yield return 0;
		if (m_rewardList != null) {
			m_rewardList.gameObject.GetComponent<UIGrid> ().repositionNow = true;
			m_rewardList.gameObject.GetComponent<UIGrid> ().Reposition ();
			m_rewardList.ResetPosition ();
		}
	}
	void OnBack(GameObject go)
	{
		hide();
	}

	public void hide()
	{
		if (gameObject != null) {
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Destroys every row's root before the panel itself. show must not be called afterwards,
	/// because items becomes null.
	/// </summary>
	public void Destroy()
	{
		m_Date = null;
		m_Button_Back = null;
		m_rewardList = null;
		calls = null;
		if (items != null) {
			for (int i = 0; i < items.Count; i++) {
				items [i].Destroy ();
				items [i] = null;
			}
			items.Clear ();
			items = null;
		}
		UnityEngine.Object.Destroy(gameObject);
		gameObject = null;

	}

	/// <summary>
	/// Only toggles visibility; unlike show, it neither refills nor recounts anything.
	/// </summary>
	public void Enable(bool enable)
	{
		if (gameObject != null)
		{
			gameObject.SetActive(enable);
		}
	}

}

public class ConquerExchangeItemUI
{
	IConquerSys  calls;

	GameObject root;
	UIGrid grid_0;
	UIGrid grid_1;

	GameObject btn;

    GameObject Btn_Disabled;
    UILabel Label_Description_0;
    UILabel Label_Description_2;
						 
    ConquerShopInfo profile;
	List<ConquerExchangeItemCellUI> costItems = new List<ConquerExchangeItemCellUI>();
	List<ConquerExchangeItemCellUI> rewardItems = new List<ConquerExchangeItemCellUI>();

    /// <summary>
    /// root is still null during construction, so every row instantiates its own prefab under
    /// parent.
    /// </summary>
    public ConquerExchangeItemUI(GameObject parent, IConquerSys calls)
	{
		this.calls = calls;
		if (root == null) {
			root = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysExchangeItem", parent);
		}
        grid_0 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_0");
        grid_1 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_1");
		btn = TGCommonFunc.GetGameObjectByName(root, "Btn");
        Btn_Disabled = TGCommonFunc.GetGameObjectByName(root, "Btn_Disabled");
        Label_Description_0 = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Description_0");
        Label_Description_2 = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Description_2");

		TGCommonFunc.AddBtnMsg(btn, itemSelect, UIButtonMsg.Trigger.OnClick, AudioType.ui_tiaojie);
	}

	/// <summary>
	/// A click is ignored until SetData has stored a profile.
	/// </summary>
	void itemSelect (GameObject go)
	{
		if (calls != null && profile != null) {
			calls.OnClickExchangeBtn (profile.item_sid_);
		}
	}
    /// <summary>
    /// A null profile leaves the previous content in place. Cells are reused by index and new ones
    /// are created only when a list is longer than before. Each list here holds a single element.
    /// Example: a cost named Gold with count 100 gives the label "Gold*100 ", with a trailing
    /// space.
    /// </summary>
    public void SetData(ConquerShopInfo profile)
	{
		if (profile == null)
            return;
        this.profile = profile;

        Debug.Log("兑换sid：" + profile.item_sid_);
        List<GameClient.PlayerReward> costlist = new List<PlayerReward>();
        List<GameClient.PlayerReward> rewardlist = new List<PlayerReward>();
        costlist.Add(profile.cost_items_);
        rewardlist.Add(profile.reward_items_);
        List<ItemNormalData> costdataList = PubMethod.GetItemNormalDataList(costlist, false, "Plan1");
        List<ItemNormalData> rewarddataList = PubMethod.GetItemNormalDataList(rewardlist, false, "Plan1");

        System.Text.StringBuilder sb0 = new System.Text.StringBuilder(string.Empty);
        System.Text.StringBuilder sb1 = new System.Text.StringBuilder(string.Empty);

        // Every SetData resets the row to the enabled-button state.
        btn.SetActive(true);
        Btn_Disabled.SetActive(false);

		if (costdataList != null) {
			for (int i = 0; i < costdataList.Count; i++) {
				ConquerExchangeItemCellUI item = null;
				if (i >= costItems.Count) {
					item = new ConquerExchangeItemCellUI (grid_0.gameObject, i);
					costItems.Add (item);
				} else {
					item = costItems [i];
				}
                item.SetData(costdataList[i]);
                sb0.AppendFormat("{0}*{1} ", costdataList[i].ItemName, costdataList[i].ItemCount);
			}
		}

		if (rewarddataList != null) {
			for (int i = 0; i < rewarddataList.Count; i++) {
				ConquerExchangeItemCellUI item = null;
				if (i >= rewardItems.Count) {
					item = new ConquerExchangeItemCellUI(grid_1.gameObject, i);
					rewardItems.Add(item);
				} else {
					item = rewardItems[i];
				}
                item.SetData(rewarddataList[i]);

                sb1.AppendFormat("{0}*{1} ", rewarddataList[i].ItemName, rewarddataList[i].ItemCount);
			}
		}
        Label_Description_0.text = sb0.ToString();
        Label_Description_2.text = sb1.ToString();
	}

	/// <summary>
	/// Waits one frame, then marks both grids for repositioning and resets the UIScrollView on each
	/// grid's object; each grid object needs that component.
	/// </summary>
	System.Collections.IEnumerator rePos()
	{
		yield return 0;
		if (grid_0 != null) {
			grid_0.gameObject.GetComponent<UIScrollView> ().ResetPosition ();
			grid_0.repositionNow = true;
		}
		if (grid_1 != null) {
			grid_1.repositionNow = true;
			grid_1.gameObject.GetComponent<UIScrollView> ().ResetPosition ();
		}
	}

	/// <summary>
	/// The cell lists are dropped rather than destroyed one by one; the cells were instantiated
	/// under grids looked up inside root, and root is destroyed here.
	/// </summary>
	public void Destroy()
	{
		calls = null;
		grid_0 = null;
		grid_1 = null;
		btn = null;
		Btn_Disabled = null;
		Label_Description_0 = null;
		Label_Description_2 = null;
		profile = null;

		costItems = null;
		rewardItems = null;

		if (root != null) {
			UnityEngine.Object.Destroy(root);
			root = null;
		}
	}
}

public class ConquerExchangeItemCellUI
{
	GameObject root;
	ItemNormalUI m_itemNormalUI = null;
	int index = -1;
	/// <summary>
	/// A single item icon cell shown at 0.9 scale inside a row's grid.
	/// </summary>
	public ConquerExchangeItemCellUI(GameObject parent, int index)
	{
		this.index = index;

		if (root == null)
		{
			root = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", parent);
		}
		root.transform.localScale = Vector3.one * 0.9f;
		m_itemNormalUI = new ItemNormalUI(root);


		// Dragging a cell scrolls the outer RewardList view. If no ancestor has that name,
		// scrollView becomes null. The prefab must carry a UIDragScrollView.
		UIDragScrollView sv = root.GetComponent< UIDragScrollView>();
		sv.scrollView = GetTopScrollView ();

		// Pressing shows the item tip and releasing hides it.
		TGCommonFunc.AddBtnMsg(root, UnShowTip, UIButtonMsg.Trigger.OnRelease, AudioType.ui_tiaojie);
		TGCommonFunc.AddBtnMsg(root, ShowTip, UIButtonMsg.Trigger.OnPress, AudioType.ui_tiaojie);
	}
	
	void ShowTip(GameObject go)
	{
		// The callers in this document pass loop indices starting at 0, so this check passes for
		// every cell they create.
		if (index >= 0) {
			CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, go, 0);
		}
	}
	void UnShowTip(GameObject go)
	{
		CommonTipsManager.getInstance().hideTips();
	}
	
	/// <summary>
	/// Walks the ancestors and returns the first UIScrollView whose object is named "RewardList",
	/// or null if none is found.
	/// </summary>
	UIScrollView GetTopScrollView()
	{
		UIScrollView [] svs = root.GetComponentsInParent < UIScrollView > ();
		foreach (var sv in svs) {
			if(sv.name == "RewardList"){
				return sv;
			}
		}
		return null;
	}

	public void SetData(ItemNormalData profile)
	{
		m_itemNormalUI.Show(profile, string.Empty);
	}
}



public class ConquerSysTabBtnUI
{
	public GameObject gameObject;
	UISprite Sprite_BG = null;
	UILabel Label_0 = null;
	UILabel Label_1 = null;

	public int id;
	bool bSelect;
	public ConquerSysTabBtnUI(GameObject go, int id, IConquerSys callBack)
	{
		gameObject = go;
		this.id = id;
		bSelect = false;

		Sprite_BG = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite");
		Label_0 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_0");
		Label_1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_1");
		// The callback receives the state set by the last Select call. For example, clicking the
		// tab that is already selected passes true.
		TGCommonFunc.AddBtnMsg(Sprite_BG.gameObject, (GameObject g) => {
			callBack.ChangeTab(this.id, bSelect);
		}, UIButtonMsg.Trigger.OnClick, AudioType.ui_tiaojie);
	}

	/// <summary>
	/// The selected tab shows Label_0 on the momentum_3 sprite; an unselected tab shows Label_1 on
	/// momentum_2.
	/// </summary>
	public void Select(bool select)
	{
		Sprite_BG.spriteName = select ? "momentum_3" : "momentum_2";
		if (select)
		{
			Label_0.gameObject.SetActive (true);
			Label_1.gameObject.SetActive (false);
			bSelect = true;
		}
		else
		{
			Label_0.gameObject.SetActive (false);
			Label_1.gameObject.SetActive (true);
			bSelect = false;
		}
	}



	/// <summary>
	/// Destroys the tab GameObject that was passed in at construction, even though this class did
	/// not instantiate it.
	/// </summary>
	public void Destroy()
	{

		Sprite_BG = null;
		Label_0 = null;
		Label_1 = null;
		if (gameObject != null)
		{
			UnityEngine.Object.Destroy(gameObject);
			gameObject = null;
		}
	}
}
