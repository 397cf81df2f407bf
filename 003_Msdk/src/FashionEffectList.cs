/*
 * Builds and updates NGUI-style panels for a character's fashion effects and for a stone-fusing
 * dialog. FashionEffectList keeps a pool of FashionEffectItem rows under a UITable, and
 * FashionFuseStoneDialog keeps pools of FashionComposeStoneItem cells and arrow sprites under two
 * UIGrids. Both grow their pools by instantiating prefabs, hide surplus entries instead of
 * removing them, and then relayout. Clicks are forwarded to IPlayerFashionSysCallback with the
 * clicked row or stone index. Destroy methods clear references and lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 时装特效列表
/// </summary>
public class FashionEffectList
{
    private GameObject m_gameObject = null;
    private IPlayerFashionSysCallback m_callback = null;
    private UITable m_table = null;
    private List<FashionEffectItem> m_fashionEffectItems = null;
    /// <summary>
    /// Stored so that rows created later in Refresh get the same lock-icon visibility that ShowLock
    /// last set.
    /// </summary>
    private bool m_showLock;
	private bool m_isShort;

	/// <summary>
	/// isShort picks which of two row prefabs Refresh instantiates. The gameObject must carry a
	/// UITable, which is initialized here before any rows are added.
	/// </summary>
	public FashionEffectList(GameObject gameObject, bool isShort, IPlayerFashionSysCallback callback)
    {
        m_gameObject = gameObject;
        m_callback = callback;
		m_isShort = isShort;
        m_showLock = false;
        m_table = gameObject.GetComponent<UITable>();
        m_table.ManuallyInit();
        m_fashionEffectItems = new List<FashionEffectItem>();
    }

    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }

    public void ResetPosition()
    {
        m_table.Reposition();
    }

    /// <summary>
    /// Rows are pooled and never removed. With 5 rows and 3 effects, rows 3 and 4 are hidden, then
    /// rows 0–2 are shown and filled. With 3 rows and 5 effects, rows 3 and 4 are created first.
    /// </summary>
    public void Refresh(List<FashionEffectData> effects)
    {
        if (m_fashionEffectItems.Count < effects.Count)
        {
            for (int i = m_fashionEffectItems.Count, max = effects.Count; i < max; ++i)
            {
                FashionEffectItem item;
				if (m_isShort)
				{
					GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/EffectItem_Short", m_table.gameObject);					
					// The index i is the row's fixed position, which the row later reports through
					// OnLockEffect.
					item = new FashionEffectItem(go, i, m_callback);
				}
				else
				{
					GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/EffectItem", m_table.gameObject);
					item = new FashionEffectItem(go, i, m_callback);
				}              
                // New rows take the stored visibility, so a ShowLock call made before they existed
                // still applies to them.
                item.ShowLock(m_showLock);
                m_fashionEffectItems.Add(item);
            }
        }
        else
        {
            for (int i = effects.Count, max = m_fashionEffectItems.Count; i < max; ++i)
            {
                m_fashionEffectItems[i].Show(false);
            }
        }

        // By this point the pool holds at least effects.Count rows, so indexing up to
        // effects.Count is in range.
        for (int i = 0, max = effects.Count; i < max; ++i)
        {
            m_fashionEffectItems[i].Show(true);
            m_fashionEffectItems[i].Refresh(effects[i]);
        }
        // Relayout after rows are added, shown or hidden.
        m_table.Reposition();
    }

    public void ShowLock(bool show)
    {
        m_showLock = show;
        for (int i = 0; i < m_fashionEffectItems.Count; ++i)
        {
            m_fashionEffectItems[i].ShowLock(show);
        }
    }

    /// <summary>
    /// Row i shows the closed padlock sprite when lockList contains i and the open one otherwise.
    /// Only rows that already exist are touched, so call this after Refresh.
    /// </summary>
    public void SetLock(List<int> lockList)
    {
        for (int i = 0; i < m_fashionEffectItems.Count; ++i)
        {
            m_fashionEffectItems[i].SetLock(lockList.Contains(i));
        }
    }

    /// <summary>
    /// Each row's Destroy only nulls that row's own fields.
    /// </summary>
    public void Destroy()
    {
        m_gameObject = null;
        m_callback = null;
        m_table = null;
        if (m_fashionEffectItems != null)
        {
            for (int i = 0; i < m_fashionEffectItems.Count; ++i)
            {
                m_fashionEffectItems[i].Destroy();
            }
            m_fashionEffectItems.Clear();
            m_fashionEffectItems = null;
        }
    }
}

/// <summary>
/// 时装特效项
/// </summary>
public class FashionEffectItem
{
    private GameObject m_item;
    private UILabel m_effectLabel;
    private UISprite m_lockSprite;

    public FashionEffectItem(GameObject item, int index, IPlayerFashionSysCallback callback)
    {
        m_item = item;
        m_effectLabel = item.GetComponentByName<UILabel>("Label_Effect");
        m_lockSprite = item.GetComponentByName<UISprite>("Sprite_Lock");
        // index is captured per row, so a click on the lock icon reports that row's position.
        TGCommonFunc.AddBtnMsg(m_lockSprite.gameObject, (GameObject obj) => { callback.OnLockEffect(index); });
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void ShowLock(bool show)
    {
        m_lockSprite.gameObject.SetActive(show);
    }

    public void SetLock(bool isLock)
    {
        m_lockSprite.spriteName = isLock ? "icon_suozi" : "icon_suozikai";
    }

    public void Refresh(FashionEffectData data)
    {
        m_effectLabel.text = data.Effect;
        // Quality is narrowed to byte for the colour lookup.
        m_effectLabel.color = PubMethod.GetQualityColor((byte)data.Quality);
    }

    public void Destroy()
    {
        m_item = null;
        m_effectLabel = null;
        m_lockSprite = null;
    }
}

/// <summary>
/// 时装打造石头数据
/// </summary>
public class FashionStoneData
{
    public int Id = 0;
    public UIAtlas Atlas = null;
    public string Icon;
    public int Quality = 0;
    public string Name;
    /// <summary>
    /// This is the stone consumed to make this one. The dialog's Refresh reads its Id and displays
    /// it, so it must be set for any stone that can be selected.
    /// </summary>
    public FashionStoneData PreItem = null;
    /// <summary>
    /// The number of PreItem stones needed. Refresh compares it with the bag count.
    /// </summary>
    public int ComposeCost = 0;
}

/// <summary>
/// 时装打造石合成面板
/// </summary>
public class FashionFuseStoneDialog
{
    private GameObject m_dialog = null;
    private IPlayerFashionSysCallback m_callback = null;
    private List<FashionComposeStoneItem> m_itemList = null;
    private List<GameObject> m_arrowList = null;
    private UIGrid m_itemGrid = null;
    private UIGrid m_arrowGrid = null;
    private FashionComposeStoneItem m_preItem = null;
    private FashionComposeStoneItem m_nextItem = null;
    private UILabel m_nameLabel = null;
    private UILabel m_costLable = null;

    public FashionFuseStoneDialog(GameObject gameObject, IPlayerFashionSysCallback callback)
    {
        m_dialog = gameObject;
        m_callback = callback;
        m_itemList = new List<FashionComposeStoneItem>();
        m_arrowList = new List<GameObject>();
        m_itemGrid = m_dialog.GetComponentByName<UIGrid>("ItemList");
        m_arrowGrid = m_dialog.GetComponentByName<UIGrid>("ArrowList");
        m_preItem = new FashionComposeStoneItem(m_dialog.GetGameObjectByName("Item_Pre"));
        m_nextItem = new FashionComposeStoneItem(m_dialog.GetGameObjectByName("Item_Next"));
        m_nameLabel = m_dialog.GetComponentByName<UILabel>("Label_Name");
        m_costLable = m_dialog.GetComponentByName<UILabel>("Label_Count");
        TGCommonFunc.AddBtnMsg(m_dialog.GetGameObjectByName("Btn_Compose"), (GameObject obj) => { callback.OnFuseStone(); });
        TGCommonFunc.AddBtnMsg(m_dialog.GetGameObjectByName("Btn_Fragment"), (GameObject obj) => { callback.OnFuseStoneFragment(); });
        TGCommonFunc.AddBtnMsg(m_dialog.GetGameObjectByName("Btn_Close"), (GameObject obj) => { Show(false); });
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    /// <summary>
    /// Stones are laid out in a grid with the select entry highlighted. If select is out of range
    /// (for example -1), no cell is highlighted and the name, pre/next and cost area keeps its
    /// previous content.
    /// </summary>
    public void Refresh(List<FashionStoneData> items, int select)
    {
        if (m_itemList.Count < items.Count)
        {
            for (int i = m_itemList.Count, max = items.Count; i < max; ++i)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/RandomItem", m_itemGrid.gameObject);
                m_itemList.Add(new FashionComposeStoneItem(go));
                // The loop variable is shared across iterations of a C# for loop, so it is copied
                // to give each closure its own index.
                int index = i;
                TGCommonFunc.AddBtnMsg(go, (GameObject btn) => { m_callback.OnSelectStone(index); });
            }
        }
        else
        {
            for (int i = items.Count, max = m_itemList.Count; i < max; ++i)
            {
                m_itemList[i].Show(false);
            }
        }

        for (int i = 0; i < items.Count; ++i)
        {
            m_itemList[i].Show(true);
            m_itemList[i].Refresh(items[i]);
            m_itemList[i].SetSelect(i == select);
        }
        m_itemGrid.Reposition();

        if (select >= 0 && select < items.Count)
        {
            FashionStoneData data = items[select];
            m_preItem.Refresh(data.PreItem);
            m_nextItem.Refresh(data);
            m_nameLabel.text = data.Name;
            // The bag is queried with the Id narrowed to ushort.
            int itemCount = EldaRaCore.GetIntance().item_bag_.getItemCount((ushort)data.PreItem.Id);
            string color = "[ffffff]";
            // For example, with cost 5 and 3 in the bag, the label becomes "[ff3a68]3[-]/5" in
            // red. With 5 in the bag it stays white, because only a shortfall switches the colour.
            if (data.ComposeCost > itemCount)
            {
                color = "[ff3a68]";
            }
            m_costLable.text = string.Format("{0}{1}[-]/{2}", color, itemCount.ToString(), data.ComposeCost.ToString());
        }

        // One arrow sits between each neighbouring pair of stones, so n stones need n-1 arrows.
        // For example, 4 stones need 3 arrows.
        if (m_arrowList.Count < items.Count - 1)
        {
            for (int i = m_arrowList.Count, max = items.Count - 1; i < max; ++i)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/Sprite_Arrow", m_arrowGrid.gameObject);
                m_arrowList.Add(go);
            }
        }
        else
        {
            // Mathf.Max keeps the start at 0 when items is empty. Otherwise it would start at -1
            // and index out of range; with the clamp, every arrow is hidden.
            for (int i = Mathf.Max(items.Count - 1, 0), max = m_arrowList.Count; i < max; ++i)
            {
                m_arrowList[i].SetActive(false);
            }
        }
        // Mathf.Min bounds the loop by the pool size. With an empty items list the bound is -1, so
        // nothing is shown.
        for (int i = 0, max = Mathf.Min(items.Count - 1, m_arrowList.Count); i < max; ++i)
        {
            m_arrowList[i].SetActive(true);
        }
        m_arrowGrid.Reposition();
    }

    /// <summary>
    /// Pooled stone cells are only dropped from the list. Destroy is called just on the pre and
    /// next cells.
    /// </summary>
    public void Destroy()
    {
        m_dialog = null;
        m_callback = null;
        m_itemGrid = null;
        m_arrowGrid = null;
        m_nameLabel = null;
        m_costLable = null;
        if (m_itemList != null)
        {
            m_itemList.Clear();
            m_itemList = null;
        }
        if (m_arrowList != null)
        {
            m_arrowList.Clear();
            m_arrowList = null;
        }
        if (m_preItem != null)
        {
            m_preItem.Destroy();
            m_preItem = null;
        }
        if (m_nextItem != null)
        {
            m_nextItem.Destroy();
            m_nextItem = null;
        }
    }
}

/// <summary>
/// 时装打造石合成面板界面
/// </summary>
public class FashionComposeStoneItem
{
    private GameObject m_item = null;
    private UISprite m_itemSprite = null;
    private UISprite m_qualitySprite = null;
    private GameObject m_selectSprite = null;

    /// <summary>
    /// The item needs children named Sprite_Item, Sprite_Quality and Sprite_Select.
    /// </summary>
    public FashionComposeStoneItem(GameObject item)
    {
        m_item = item;
        m_itemSprite = m_item.GetComponentByName<UISprite>("Sprite_Item");
        m_qualitySprite = m_item.GetComponentByName<UISprite>("Sprite_Quality");
        m_selectSprite = m_item.GetGameObjectByName("Sprite_Select");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void Refresh(FashionStoneData data)
    {
        m_itemSprite.atlas = data.Atlas;
        m_itemSprite.spriteName = data.Icon;
        // The sprite is resized to the new icon's native size, since icons may come from different
        // atlases.
        m_itemSprite.MakePixelPerfect();
        // The quality frame sprite is looked up from Quality narrowed to byte.
        m_qualitySprite.spriteName = PubMethod.GetQualityBGName((byte)data.Quality, 0, false);
    }

    public void SetSelect(bool select)
    {
        m_selectSprite.SetActive(select);
    }

    public void Destroy()
    {
        m_item = null;
        m_itemSprite = null;
        m_qualitySprite = null;
        m_selectSprite = null;
    }
}
