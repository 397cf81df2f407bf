/*
 * Unity UI views for a fashion system, built on NGUI widgets: a shop dialog, a tips dialog, a bag
 * panel with a grid of item cells, an equipment slot view and a fuse panel. Each class wraps a
 * scene GameObject and looks up its named children once in its constructor. Button clicks go out
 * through IPlayerFashionSysCallback, and the owner pushes FashionItemData back in through the
 * Refresh and Set methods, so these classes keep no game state beyond their widget references. The
 * bag and fuse panels create PlayerFashionBagItem cells on demand and reuse them, and each cell
 * reports its list index when clicked. Destroy only drops references and cascades to child
 * wrappers, so no other method may be called after it.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class FashionShopDialog {
	private GameObject m_dialog;

	private UITable m_table;

	private FashionItemHeader m_itemHeader;

	private FashionBasePropertyList m_basePropertyList;

	private FashionCardPropertyList m_cardPropertyList;

	private AdaptiveWindow m_adaptiveWindow;

	private UILabel m_moneyLabel;

	private UILabel m_ticketLabel;

	private UIToggle m_moneyToggle;

	private UIToggle m_ticketToggle;

	/// <summary>
	/// Finds every child widget by name and wires the clicks. The two toggles report the chosen
	/// cost type, Try closes the dialog before asking the callback to try the item on, and Buy
	/// leaves the dialog open.
	/// </summary>
	public FashionShopDialog(GameObject dialog, IPlayerFashionSysCallback callback)
	{
		m_dialog = dialog;
		m_adaptiveWindow = m_dialog.GetComponent<AdaptiveWindow>();
		GameObject headerGo = TGCommonFunc.GetGameObjectByName(m_dialog, "FashionItemHeader");
		m_itemHeader = new FashionItemHeader(headerGo);
		// The shop header never shows the time part.
		m_itemHeader.ShowTime(false);
		GameObject basePropertyGo = TGCommonFunc.GetGameObjectByName(m_dialog, "BasePropertyList");
		m_basePropertyList = new FashionBasePropertyList(basePropertyGo, false, callback);
		GameObject cardPropertyGo = TGCommonFunc.GetGameObjectByName(m_dialog, "CardPropertyList");
		m_cardPropertyList = new FashionCardPropertyList(cardPropertyGo, false);
		m_table = TGCommonFunc.GetComponentByName<UITable>(m_dialog, "Panel_Content");
		m_table.ManuallyInit();
		m_moneyLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Money");
		m_ticketLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Ticket");
		m_moneyToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_dialog, "Toggle_Money");
		m_ticketToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_dialog, "Toggle_Ticket");
		TGCommonFunc.AddBtnMsg(m_moneyToggle.gameObject, delegate(GameObject obj)
		{
			callback.OnSeltctBuyFashionCostType(EBuyType.Money);
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		TGCommonFunc.AddBtnMsg(m_ticketToggle.gameObject, delegate(GameObject obj)
		{
			callback.OnSeltctBuyFashionCostType(EBuyType.Ticket);
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"), delegate
		{
			Show(false);
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Try"), delegate
		{
			Show(false);
			callback.OnTryFashion();
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Buy"), delegate
		{
			callback.OnBuyFashion();
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
	}

	/// <summary>
	/// Switches the whole dialog on or off; the close button's handler also goes through this.
	/// </summary>
	public void Show(bool show)
	{
		m_dialog.SetActive(show);
	}

	/// <summary>
	/// The lists are filled first, then the table is repositioned, then the window is resized, so
	/// the size is taken from content that is already laid out.
	/// </summary>
	public void Refresh(FashionItemData data)
	{
		m_itemHeader.Refresh(data);
		m_basePropertyList.Refresh(data.PropertyDatas);
		m_cardPropertyList.Refresh(data.BuffProperty);
		m_table.Reposition();
		m_adaptiveWindow.ReSize();
		// Key 1 in CostDatas fills the money label and key 2 fills the ticket label. A missing key
		// leaves the out value at 0, so that label reads "0" rather than failing.
		int moneyCost;
		data.CostDatas.TryGetValue(1, out moneyCost);
		int ticketCost;
		data.CostDatas.TryGetValue(2, out ticketCost);
		m_moneyLabel.text = moneyCost.ToString();
		m_ticketLabel.text = ticketCost.ToString();
	}

	/// <summary>
	/// Any type other than Money switches on the ticket toggle. Only the chosen toggle is set to
	/// true here; the other toggle is not touched by this method.
	/// </summary>
	public void SetCostType(EBuyType type)
	{
		if (type == EBuyType.Money)
		{
			m_moneyToggle.value = true;
		}
		else
		{
			m_ticketToggle.value = true;
		}
	}

	/// <summary>
	/// Releases references and calls Destroy on the child wrappers; the GameObjects themselves are
	/// left in place.
	/// </summary>
	public void Destroy()
	{
		m_dialog = null;
		m_table = null;
		m_adaptiveWindow = null;
		m_moneyLabel = null;
		m_ticketLabel = null;
		m_moneyToggle = null;
		m_ticketToggle = null;
		if (m_itemHeader != null)
		{
			m_itemHeader.Destroy();
			m_itemHeader = null;
		}
		if (m_basePropertyList != null)
		{
			m_basePropertyList.Destroy();
			m_basePropertyList = null;
		}
		if (m_cardPropertyList != null)
		{
			m_cardPropertyList.Destroy();
			m_cardPropertyList = null;
		}
	}
}
/// <summary>
/// Single-label message dialog; a click on the Sprite_Black child hides it again.
/// </summary>
public class FashionTipsDialog {
	private GameObject m_dialog;

	private UILabel m_label;

	public FashionTipsDialog(GameObject dialog)
	{
		m_dialog = dialog;
		m_label = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Content");
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Sprite_Black"), delegate
		{
			Show(false);
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
	}

	public void Show(bool show)
	{
		m_dialog.SetActive(show);
	}

	/// <summary>
	/// Sets only the text; showing the dialog is a separate call to Show.
	/// </summary>
	public void Refresh(string text)
	{
		m_label.text = text;
	}

	public void Destroy()
	{
		m_dialog = null;
		m_label = null;
	}
}
/// <summary>
/// One grid cell shared by the bag and fuse lists, showing an item's quality frame, icon, colour
/// and equipped markers and two selection highlights.
/// </summary>
public class PlayerFashionBagItem {
	private GameObject m_item;

	private UISprite m_qualitySprite;

	private UISprite m_fashionSprite;

	private GameObject m_colorSprite;

	private GameObject m_selectedSprite;

	private GameObject m_curSelectSprite;

	private GameObject m_equipSprite;

	private GameObject m_fashionGo;

	private Collider2D m_collider;

	/// <summary>
	/// Every sprite lives under the "Item" child, so hiding that child blanks the cell. Both
	/// selection markers start hidden.
	/// </summary>
	public PlayerFashionBagItem(GameObject item)
	{
		m_item = item;
		m_fashionGo = TGCommonFunc.GetGameObjectByName(item, "Item");
		m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_fashionGo, "Sprite_Quality");
		m_fashionSprite = TGCommonFunc.GetComponentByName<UISprite>(m_fashionGo, "Sprite_Item");
		m_colorSprite = TGCommonFunc.GetGameObjectByName(m_fashionGo, "Sprite_Color");
		m_selectedSprite = TGCommonFunc.GetGameObjectByName(m_fashionGo, "Sprite_Selected");
		m_curSelectSprite = TGCommonFunc.GetGameObjectByName(m_fashionGo, "Sprite_CurSelect");
		m_equipSprite = TGCommonFunc.GetGameObjectByName(m_fashionGo, "Sprite_Equip");
		m_collider = m_item.GetComponent<Collider2D>();
		m_selectedSprite.SetActive(false);
		m_curSelectSprite.SetActive(false);
	}

	public void Show(bool show)
	{
		m_item.SetActive(show);
	}

	/// <summary>
	/// Disables the collider so an empty cell cannot be clicked, and hides the item visuals.
	/// </summary>
	public void SetEmpty()
	{
		SetColliderEnable(false);
		m_fashionGo.SetActive(false);
	}

	public void SetColliderEnable(bool enable)
	{
		m_collider.enabled = enable;
	}

	/// <summary>
	/// Re-enables the collider and item visuals that SetEmpty turned off, so a cell can switch
	/// between empty and filled on any refresh. The quality is cast to byte before the background
	/// lookup.
	/// </summary>
	public void Refresh(FashionItemData data)
	{
		SetColliderEnable(true);
		m_fashionGo.SetActive(true);
		m_qualitySprite.spriteName = PubMethod.GetQualityBGName((byte)data.Quality, 0, false);
		m_fashionSprite.atlas = PubMethod.GetAtlasByAtlasName(data.Atlas, false, false);
		m_fashionSprite.spriteName = data.Icon;
		m_colorSprite.SetActive(data.Color);
		m_equipSprite.SetActive(data.Equip);
	}

	/// <summary>
	/// Current-cursor highlight; the panels turn it on for one index at a time.
	/// </summary>
	public void SetCurSelect(bool select)
	{
		m_curSelectSprite.SetActive(select);
	}

	/// <summary>
	/// Multi-selection mark, separate from the cursor highlight, so both can show at once.
	/// </summary>
	public void SetSelected(bool select)
	{
		m_selectedSprite.SetActive(select);
	}

	/// <summary>
	/// Only clears references; the cell's GameObject is not destroyed here.
	/// </summary>
	public void Destroy()
	{
		m_item = null;
		m_qualitySprite = null;
		m_fashionSprite = null;
		m_colorSprite = null;
		m_selectedSprite = null;
		m_qualitySprite = null;
		m_curSelectSprite = null;
		m_equipSprite = null;
		m_fashionGo = null;
		m_collider = null;
	}
}
/// <summary>
/// Bag page: an info pane for the chosen item, a scrolling grid of owned items and an action button
/// row.
/// </summary>
public class PlayerFashionBagPanel {
	/// <summary>
	/// Fewest cells the bag grid shows; RefreshBagFashions pads with empty cells up to 25.
	/// </summary>
	public const int m_minCount = 25;

	private GameObject m_panel;

	private IPlayerFashionSysCallback m_callback;

	private GameObject m_fashionInfo;

	private UITable m_infoTable;

	private UIScrollView m_infoScrollView;

	private FashionItemHeader m_itemHeader;

	private FashionBasePropertyList m_basePropertyList;

	private FashionCardPropertyList m_cardPropertyList;

	private FashionEffectList m_effectList;

	private UIGrid m_fashionGrid;

	private UIScrollView m_fashionScrollView;

	/// <summary>
	/// Grows to the largest cell count ever needed and never shrinks; surplus cells are only
	/// hidden.
	/// </summary>
	private List<PlayerFashionBagItem> m_bagItems;

	private GameObject m_btnList;

	private GameObject m_equipBtn;

	private GameObject m_sellBtn;

	private GameObject m_upgradBtn;

	/// <summary>
	/// Equip, Sell and Upgrade go straight to the callback; Upgrade asks for a switch to the
	/// Upgrade sub-system.
	/// </summary>
	public PlayerFashionBagPanel(GameObject panel, IPlayerFashionSysCallback callback)
	{
		m_panel = panel;
		m_callback = callback;
		m_fashionInfo = TGCommonFunc.GetGameObjectByName(m_panel, "FashionInfo");
		GameObject headerGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "FashionItemHeader");
		m_itemHeader = new FashionItemHeader(headerGo);
		GameObject basePropertyGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "BasePropertyList");
		m_basePropertyList = new FashionBasePropertyList(basePropertyGo, false, callback);
		GameObject cardPropertyGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "CardPropertyList");
		m_cardPropertyList = new FashionCardPropertyList(cardPropertyGo, false);
		GameObject effectGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "EffectList");
		m_effectList = new FashionEffectList(effectGo, false, callback);
		m_infoTable = TGCommonFunc.GetComponentByName<UITable>(m_panel, "FashionProperty");
		m_infoTable.ManuallyInit();
		m_infoScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_panel, "FashionProperty");
		m_fashionGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_panel, "FashionList");
		m_fashionScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_panel, "FashionList");
		m_bagItems = new List<PlayerFashionBagItem>();
		m_btnList = TGCommonFunc.GetGameObjectByName(m_panel, "BtnList");
		m_equipBtn = TGCommonFunc.GetGameObjectByName(m_btnList, "Btn_Equip");
		m_sellBtn = TGCommonFunc.GetGameObjectByName(m_btnList, "Btn_Sell");
		m_upgradBtn = TGCommonFunc.GetGameObjectByName(m_btnList, "Btn_Upgrade");
		TGCommonFunc.AddBtnMsg(m_equipBtn, delegate
		{
			m_callback.OnEquipFashion();
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		TGCommonFunc.AddBtnMsg(m_sellBtn, delegate
		{
			m_callback.OnSellFashion();
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		TGCommonFunc.AddBtnMsg(m_upgradBtn, delegate
		{
			m_callback.OnChangeSubSys(FashionSubSys.Upgrade);
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
	}

	public void Show(bool show)
	{
		m_panel.SetActive(show);
	}

	/// <summary>
	/// The two sets of buttons are exclusive: true shows Sell and Upgrade and hides Equip, false
	/// shows only Equip.
	/// </summary>
	public void ShowEquipFashion(bool show)
	{
		m_equipBtn.SetActive(!show);
		m_sellBtn.SetActive(show);
		m_upgradBtn.SetActive(show);
	}

	/// <summary>
	/// A null item hides the whole info pane instead of clearing each list. Otherwise the table is
	/// repositioned after all lists are filled, and the scroll view is reset to the top.
	/// </summary>
	public void RefreshFashionInfo(FashionItemData data)
	{
		if (data == null)
		{
			m_fashionInfo.SetActive(false);
		}
		else
		{
			m_fashionInfo.SetActive(true);
			m_itemHeader.Refresh(data);
			m_basePropertyList.Refresh(data.PropertyDatas);
			m_cardPropertyList.Refresh(data.BuffProperty);
			m_effectList.Refresh(data.EffectDatas);
			m_infoTable.Reposition();
			m_infoScrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Sizes the grid to max(count, 25). For example, 30 items with 25 cells built adds 5 new
	/// cells, while 10 items fills cells 0 to 9 and blanks cells 10 to 24. datas must not be null.
	/// </summary>
	public void RefreshBagFashions(List<FashionItemData> datas)
	{
		int cellCount = Mathf.Max(datas.Count, 25);
		// Growing never has surplus cells to hide, since every existing index is below cellCount.
		if (m_bagItems.Count < cellCount)
		{
			for (int i = m_bagItems.Count; i < cellCount; i++)
			{
				GameObject bagItemGo = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionBagItem", m_fashionGrid.gameObject);
				// Appends the slot index to the instance's name so the cells can be told apart.
				bagItemGo.name += i;
				m_bagItems.Add(new PlayerFashionBagItem(bagItemGo));
				// Copied into a per-iteration local so each handler reports its own slot;
				// capturing i would give every handler the loop's final value.
				int index = i;
				TGCommonFunc.AddBtnMsg(bagItemGo, delegate
				{
					m_callback.OnClickFashionItems(index);
				}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
			}
		}
		else
		{
			for (int j = cellCount; j < m_bagItems.Count; j++)
			{
				m_bagItems[j].Show(false);
			}
		}
		// Every visible cell is switched on again here, because an earlier, larger refresh may
		// have hidden it.
		for (int k = 0; k < cellCount; k++)
		{
			m_bagItems[k].Show(true);
			if (datas.Count > k)
			{
				m_bagItems[k].Refresh(datas[k]);
			}
			else
			{
				m_bagItems[k].SetEmpty();
			}
		}
		// The grid is laid out after the cells change, then the scroll view is put back at its
		// start.
		m_fashionGrid.Reposition();
		m_fashionScrollView.ResetPosition();
	}

	/// <summary>
	/// Highlights only the matching index; -1 or any index past the list clears every cell.
	/// </summary>
	public void SetCurSelect(int select)
	{
		for (int i = 0; i < m_bagItems.Count; i++)
		{
			m_bagItems[i].SetCurSelect(i == select);
		}
	}

	/// <summary>
	/// Clears references and calls Destroy on each sub-view and cell wrapper, then empties the cell
	/// list.
	/// </summary>
	public void Destroy()
	{
		m_panel = null;
		m_callback = null;
		m_fashionInfo = null;
		m_infoTable = null;
		m_infoScrollView = null;
		m_fashionGrid = null;
		m_fashionScrollView = null;
		m_btnList = null;
		m_equipBtn = null;
		m_sellBtn = null;
		m_upgradBtn = null;
		if (m_itemHeader != null)
		{
			m_itemHeader.Destroy();
			m_itemHeader = null;
		}
		if (m_basePropertyList != null)
		{
			m_basePropertyList.Destroy();
			m_basePropertyList = null;
		}
		if (m_cardPropertyList != null)
		{
			m_cardPropertyList.Destroy();
			m_cardPropertyList = null;
		}
		if (m_effectList != null)
		{
			m_effectList.Destroy();
			m_effectList = null;
		}
		if (m_bagItems != null)
		{
			for (int i = 0; i < m_bagItems.Count; i++)
			{
				m_bagItems[i].Destroy();
			}
			m_bagItems.Clear();
			m_bagItems = null;
		}
	}
}
/// <summary>
/// Slot view with three exclusive states, Lock, Empty and Equip, each a child object that is
/// switched on alone.
/// </summary>
public class PlayerFashionEquipItem {
	private GameObject m_lockGo;

	private GameObject m_emptyGo;

	private GameObject m_equipGo;

	private UILabel m_lockLabel;

	private UISprite m_qualitySprite;

	private UISprite m_fashionSprite;

	private GameObject m_tipsSprite;

	/// <summary>
	/// Only reads child references and wires no clicks; the owner adds handlers to the slot object.
	/// </summary>
	public PlayerFashionEquipItem(GameObject go)
	{
		m_lockGo = TGCommonFunc.GetGameObjectByName(go, "Lock");
		m_lockLabel = TGCommonFunc.GetComponentByName<UILabel>(m_lockGo, "Label_Lock");
		m_emptyGo = TGCommonFunc.GetGameObjectByName(go, "Empty");
		m_equipGo = TGCommonFunc.GetGameObjectByName(go, "Equip");
		m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_equipGo, "Sprite_Quality");
		m_fashionSprite = TGCommonFunc.GetComponentByName<UISprite>(m_equipGo, "Sprite_Fashion");
		m_tipsSprite = TGCommonFunc.GetGameObjectByName(m_emptyGo, "Sprite_Tips");
	}

	/// <summary>
	/// Formats the level into the lock label's text. It does not switch to the lock state, which
	/// SetLock does.
	/// </summary>
	public void SetLockText(int level)
	{
		m_lockLabel.text = string.Format("{0}级开启", level.ToString());
	}

	public void SetEmpty()
	{
		m_lockGo.SetActive(false);
		m_emptyGo.SetActive(true);
		m_equipGo.SetActive(false);
	}

	public void SetLock()
	{
		m_lockGo.SetActive(true);
		m_emptyGo.SetActive(false);
		m_equipGo.SetActive(false);
	}

	public void Refresh(int quality, string atlas, string icon)
	{
		m_lockGo.SetActive(false);
		m_emptyGo.SetActive(false);
		m_equipGo.SetActive(true);
		m_qualitySprite.spriteName = PubMethod.GetQualityBGName((byte)quality, 0, false);
		m_fashionSprite.atlas = PubMethod.GetAtlasByAtlasName(atlas, false, false);
		m_fashionSprite.spriteName = icon;
	}

	/// <summary>
	/// Acts only when a Sprite_Tips child was found at construction.
	/// </summary>
	public void ShowTips(bool show)
	{
		if (m_tipsSprite != null)
		{
			m_tipsSprite.SetActive(show);
		}
	}

	public void Destroy()
	{
		m_lockGo = null;
		m_emptyGo = null;
		m_equipGo = null;
		m_lockLabel = null;
		m_qualitySprite = null;
		m_fashionSprite = null;
		m_tipsSprite = null;
	}
}
/// <summary>
/// Fuse page: a result slot, two input slots, quality filter toggles, a list of candidate items and
/// a fuse button with a particle effect.
/// </summary>
public class PlayerFashionFusePanel {
	/// <summary>
	/// One quality value per filter toggle: index j pairs with the child named "Toggle" + j and
	/// becomes its key in m_qualityToggles.
	/// </summary>
	private List<int> m_qualitys = new List<int>
	{
		2,
		4,
		7
	};

	private GameObject m_panel;

	private IPlayerFashionSysCallback m_callback;

	private GameObject m_fashionItem;

	private GameObject m_fashionInfo;

	private UITable m_infoTable;

	private UIScrollView m_infoScrollView;

	private FashionItemHeader m_itemHeader;

	private FashionBasePropertyList m_basePropertyList;

	private FashionCardPropertyList m_cardPropertyList;

	private FashionEffectList m_effectList;

	private PlayerFashionEquipItem m_fuseItem;

	private List<PlayerFashionEquipItem> m_addItems;

	private List<Collider2D> m_addColliders;

	private GameObject m_fashionList;

	private Dictionary<int, UIToggle> m_qualityToggles;

	private List<PlayerFashionBagItem> m_bagItems;

	private UIGrid m_fashionGrid;

	private UIScrollView m_fashionScrollView;

	private GameObject m_tips;

	private UIButton m_fuseBtn;

	private Collider2D m_fuseCollider;

	private GameObject m_lines;

	private TweenPosition m_fashionItemTween;

	private TweenPosition m_fashionListTween;

	private GameObject m_particle;

	/// <summary>
	/// Fewest cells the candidate list shows; RefreshFashionList pads with empty cells.
	/// </summary>
	private readonly int m_minCount = 15;

	public PlayerFashionFusePanel(GameObject panel, IPlayerFashionSysCallback callback)
	{
		m_panel = panel;
		m_callback = callback;
		m_fashionItem = TGCommonFunc.GetGameObjectByName(m_panel, "FashionItem");
		m_fashionItemTween = m_fashionItem.GetComponent<TweenPosition>();
		m_fashionInfo = TGCommonFunc.GetGameObjectByName(m_fashionItem, "FashionInfo");
		GameObject headerGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "FashionItemHeader");
		m_itemHeader = new FashionItemHeader(headerGo);
		GameObject basePropertyGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "BasePropertyList");
		m_basePropertyList = new FashionBasePropertyList(basePropertyGo, true, callback);
		GameObject cardPropertyGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "CardPropertyList");
		m_cardPropertyList = new FashionCardPropertyList(cardPropertyGo, true);
		GameObject effectGo = TGCommonFunc.GetGameObjectByName(m_fashionInfo, "EffectList");
		m_effectList = new FashionEffectList(effectGo, true, callback);
		m_infoTable = TGCommonFunc.GetComponentByName<UITable>(m_fashionInfo, "FashionProperty");
		m_infoTable.ManuallyInit();
		m_infoScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_fashionInfo, "FashionProperty");
		GameObject fuseGo = TGCommonFunc.GetGameObjectByName(m_panel, "Fashion_Fuse");
		m_fuseItem = new PlayerFashionEquipItem(fuseGo);
		// Exactly two input slots, found as Fashion_Add0 and Fashion_Add1. A click on either calls
		// OnAddFuseFashion without saying which slot was clicked.
		m_addItems = new List<PlayerFashionEquipItem>(2);
		m_addColliders = new List<Collider2D>(2);
		for (int i = 0; i < 2; i++)
		{
			GameObject addItemGo = TGCommonFunc.GetGameObjectByName(m_panel, "Fashion_Add" + i);
			m_addItems.Add(new PlayerFashionEquipItem(addItemGo));
			m_addColliders.Add(addItemGo.GetComponent<Collider2D>());
			TGCommonFunc.AddBtnMsg(addItemGo, delegate
			{
				callback.OnAddFuseFashion();
			}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		}
		m_fashionList = TGCommonFunc.GetGameObjectByName(m_panel, "FashionList");
		m_fashionListTween = m_fashionList.GetComponent<TweenPosition>();
		m_qualityToggles = new Dictionary<int, UIToggle>(m_qualitys.Count);
		for (int j = 0; j < m_qualitys.Count; j++)
		{
			UIToggle qualityToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_fashionList, "Toggle" + j);
			// Lets a toggle be switched off, so SetSelectQuality can leave no quality selected.
			qualityToggle.optionCanBeNone = true;
			m_qualityToggles.Add(m_qualitys[j], qualityToggle);
			int index = j;
			TGCommonFunc.AddBtnMsg(qualityToggle.gameObject, delegate
			{
				// Reports the quality value stored for that toggle, not the toggle's index.
				callback.OnSelectQuailtyFashion(m_qualitys[index]);
			}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		}
		m_bagItems = new List<PlayerFashionBagItem>();
		m_fashionGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_fashionList, "List");
		m_fashionScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_fashionList, "List");
		m_tips = TGCommonFunc.GetGameObjectByName(m_panel, "Tips");
		m_fuseBtn = TGCommonFunc.GetComponentByName<UIButton>(m_panel, "Btn_Fuse");
		// The button's collider is kept so SetFuseBtnEnable can block clicks as well as grey the
		// button out.
		m_fuseCollider = TGCommonFunc.GetComponentByName<Collider2D>(m_panel, "Btn_Fuse");
		TGCommonFunc.AddBtnMsg(m_fuseBtn.gameObject, delegate
		{
			callback.OnFuseFashion();
		}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		m_particle = TGCommonFunc.GetGameObjectByName(m_panel, "FXU_FashionFusePanel");
	}

	/// <summary>
	/// Every show or hide also switches the fuse particle off, so it never replays on reopening.
	/// </summary>
	public void Show(bool show)
	{
		m_panel.SetActive(show);
		m_particle.SetActive(false);
	}

	/// <summary>
	/// true shows only the tips view and enables the input slots' colliders so they take clicks.
	/// false shows the item info, the list and the fuse button, disables those colliders and
	/// replays the info slide-in from its start.
	/// </summary>
	public void ShowTips(bool show)
	{
		m_fashionItem.SetActive(!show);
		m_fashionList.SetActive(!show);
		m_tips.SetActive(show);
		m_fuseBtn.gameObject.SetActive(!show);
		for (int i = 0; i < m_addColliders.Count; i++)
		{
			m_addColliders[i].enabled = show;
		}
		if (!show)
		{
			m_fashionItemTween.ResetToBeginning();
			m_fashionItemTween.PlayForward();
		}
	}

	/// <summary>
	/// Restarts the list's slide-in from the start each time it is called.
	/// </summary>
	public void PlayTween()
	{
		m_fashionListTween.ResetToBeginning();
		m_fashionListTween.PlayForward();
	}

	/// <summary>
	/// Same as the bag panel's info refresh: null hides the pane, otherwise the lists are filled
	/// and the table is laid out and scrolled to the top.
	/// </summary>
	public void RefreshFashionInfo(FashionItemData data)
	{
		if (data == null)
		{
			m_fashionInfo.SetActive(false);
		}
		else
		{
			m_fashionInfo.SetActive(true);
			m_itemHeader.Refresh(data);
			m_basePropertyList.Refresh(data.PropertyDatas);
			m_cardPropertyList.Refresh(data.BuffProperty);
			m_effectList.Refresh(data.EffectDatas);
			m_infoTable.Reposition();
			m_infoScrollView.ResetPosition();
		}
	}

	/// <summary>
	/// quality -1 means single items: each slot shows its own item, and fuse needs exactly two
	/// items. Any other quality means a batch: slots show an icon looked up by type plus the slot
	/// number (1 or 2) from a fixed atlas at that quality, and fuse needs two or more. With one
	/// item, both modes disable fuse.
	/// </summary>
	public void RefreshAddFuseFashions(List<FashionItemData> addDatas, PlayerFashionType type, int quality)
	{
		if (quality == -1)
		{
			for (int i = 0; i < m_addItems.Count; i++)
			{
				if (addDatas.Count > i && addDatas[i] != null)
				{
					m_addItems[i].Refresh(addDatas[i].Quality, addDatas[i].Atlas, addDatas[i].Icon);
				}
				else
				{
					m_addItems[i].SetEmpty();
				}
			}
			SetFuseBtnEnable(m_addItems.Count == addDatas.Count);
		}
		else
		{
			string value;
			// On a missing key value stays null, and C# string concatenation then uses just the
			// slot number.
			PlayerFashionPredefine.PlayerFashionBatchIcon.TryGetValue((int)type, out value);
			string atlas = "ShareResources/Appearace_Atlas";
			for (int j = 0; j < m_addItems.Count; j++)
			{
				if (addDatas.Count > j && addDatas[j] != null)
				{
					m_addItems[j].Refresh(quality, atlas, value + (j + 1));
				}
				else
				{
					m_addItems[j].SetEmpty();
				}
			}
			SetFuseBtnEnable(m_addItems.Count <= addDatas.Count);
		}
	}

	/// <summary>
	/// Greys the button and disables its collider together, so a disabled button takes no clicks.
	/// </summary>
	private void SetFuseBtnEnable(bool enable)
	{
		if (enable)
		{
			m_fuseBtn.SetState(UIButtonColor.State.Normal, true);
			m_fuseCollider.enabled = true;
		}
		else
		{
			m_fuseBtn.SetState(UIButtonColor.State.Disabled, true);
			m_fuseCollider.enabled = false;
		}
	}

	/// <summary>
	/// For any type other than Empty, fuseData must not be null.
	/// </summary>
	public void RefreshFuseFashion(FashionEquipType type, FashionItemData fuseData)
	{
		if (type == FashionEquipType.Empty)
		{
			m_fuseItem.SetEmpty();
		}
		else
		{
			m_fuseItem.Refresh(fuseData.Quality, fuseData.Atlas, fuseData.Icon);
		}
	}

	/// <summary>
	/// Same pooling as the bag grid, but with m_minCount (15) as the floor. For example, 3 items
	/// give 15 cells with 12 blank. Cells here keep their instance names.
	/// </summary>
	public void RefreshFashionList(List<FashionItemData> datas)
	{
		int cellCount = Mathf.Max(datas.Count, m_minCount);
		if (cellCount > m_bagItems.Count)
		{
			for (int i = m_bagItems.Count; i < cellCount; i++)
			{
				GameObject bagItemGo = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionBagItem", m_fashionGrid.gameObject);
				m_bagItems.Add(new PlayerFashionBagItem(bagItemGo));
				int index = i;
				TGCommonFunc.AddBtnMsg(bagItemGo, delegate
				{
					m_callback.OnClickFashionItems(index);
				}, UIButtonMsg.Trigger.OnClick, AudioType.Click);
			}
		}
		else
		{
			for (int j = cellCount; j < m_bagItems.Count; j++)
			{
				m_bagItems[j].Show(false);
			}
		}
		for (int k = 0; k < cellCount; k++)
		{
			m_bagItems[k].Show(true);
			if (datas.Count > k)
			{
				m_bagItems[k].Refresh(datas[k]);
			}
			else
			{
				m_bagItems[k].SetEmpty();
			}
		}
		m_fashionGrid.Reposition();
		m_fashionScrollView.ResetPosition();
	}

	/// <summary>
	/// selectList holds cell indices; each cell does a linear Contains check, and indices with no
	/// visible cell are ignored.
	/// </summary>
	public void RefreshSelectFashions(List<int> selectList)
	{
		for (int i = 0; i < m_bagItems.Count; i++)
		{
			m_bagItems[i].SetSelected(selectList.Contains(i));
		}
	}

	/// <summary>
	/// Only the matching index is highlighted; any other value clears every cell.
	/// </summary>
	public void SetCurSelect(int select)
	{
		for (int i = 0; i < m_bagItems.Count; i++)
		{
			m_bagItems[i].SetCurSelect(select == i);
		}
	}

	/// <summary>
	/// Sets each toggle to on only when its key matches, so -1 or any unlisted value turns every
	/// filter off.
	/// </summary>
	public void SetSelectQuality(int quality)
	{
		foreach (int key in m_qualityToggles.Keys)
		{
			m_qualityToggles[key].value = (key == quality);
		}
	}

	/// <summary>
	/// Turning the effect off first means an effect that is already active is switched off and on
	/// again rather than left as it is.
	/// </summary>
	public void PlayFuseParticle()
	{
		m_particle.SetActive(false);
		m_particle.SetActive(true);
	}

	/// <summary>
	/// Clears references, calls Destroy on the slot, cell and sub-view wrappers, and empties every
	/// list and dictionary, including the quality list.
	/// </summary>
	public void Destroy()
	{
		m_panel = null;
		m_callback = null;
		m_fashionInfo = null;
		m_fashionItem = null;
		m_infoTable = null;
		m_infoScrollView = null;
		m_fashionList = null;
		m_fashionGrid = null;
		m_fashionScrollView = null;
		m_tips = null;
		m_fuseBtn = null;
		m_fuseCollider = null;
		m_lines = null;
		m_fashionItemTween = null;
		m_fashionListTween = null;
		m_particle = null;
		if (m_itemHeader != null)
		{
			m_itemHeader.Destroy();
			m_itemHeader = null;
		}
		if (m_basePropertyList != null)
		{
			m_basePropertyList.Destroy();
			m_basePropertyList = null;
		}
		if (m_cardPropertyList != null)
		{
			m_cardPropertyList.Destroy();
			m_cardPropertyList = null;
		}
		if (m_effectList != null)
		{
			m_effectList.Destroy();
			m_effectList = null;
		}
		if (m_fuseItem != null)
		{
			m_fuseItem.Destroy();
			m_fuseItem = null;
		}
		if (m_addColliders != null)
		{
			m_addColliders.Clear();
			m_addColliders = null;
		}
		if (m_addItems != null)
		{
			for (int i = 0; i < m_addItems.Count; i++)
			{
				m_addItems[i].Destroy();
			}
			m_addItems.Clear();
			m_addItems = null;
		}
		if (m_qualityToggles != null)
		{
			m_qualityToggles.Clear();
			m_qualityToggles = null;
		}
		if (m_bagItems != null)
		{
			for (int j = 0; j < m_bagItems.Count; j++)
			{
				m_bagItems[j].Destroy();
			}
			m_bagItems.Clear();
			m_bagItems = null;
		}
		if (m_qualitys != null)
		{
			m_qualitys.Clear();
			m_qualitys = null;
		}
	}
}
