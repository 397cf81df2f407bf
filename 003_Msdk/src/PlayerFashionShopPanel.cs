/*
 * Runs the fashion shop screen. PlayerFashionShopPanel owns a growing list of
 * PlayerFashionShopItem rows created under the ShopList grid. Each Refresh writes the player name,
 * one row per FashionItemData and the title sprite for the type. Rows report clicks to the
 * callback by their list index, and the revert button and role drag go straight to the callback
 * too. Rows are created on the first Refresh that needs them, hidden when surplus, and released
 * only by Destroy.
 */
using static GameClient;
using ProtoTable;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shop row: it caches five child widgets and holds no click handling of its own; the panel
/// adds that.
/// </summary>
public class PlayerFashionShopItem
{
    private GameObject m_item;

    private UISprite m_qualitySprite;
    private UISprite m_fashionSprite;
    private UILabel m_nameLabel;
    private UILabel m_btnLabel;
    private UISprite m_btnSprite;

    public PlayerFashionShopItem(GameObject item)
    {
        m_item = item;

        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Quality");
        m_fashionSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Item");
        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Name");
        m_btnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Btn");
        m_btnSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Btn_Buy");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    /// <summary>
    /// Items whose LockedType is EDGT_SellShop get the buy text and button4 sprite. Every other
    /// lock type gets the preview text and button2 sprite.
    /// </summary>
    public void Refresh(FashionItemData data)
    {
        // Quality is cast to byte, so a value outside 0 to 255 wraps before the lookup.
        m_qualitySprite.spriteName = PubMethod.GetQualityBGName((byte)data.Quality);
        m_fashionSprite.atlas = PubMethod.GetAtlasByAtlasName(data.Atlas);
        m_fashionSprite.spriteName = data.Icon;
        m_nameLabel.text = data.Name;
        if (data.LockedType == EDisplayGetType.EDGT_SellShop)
        {
            m_btnLabel.text = "购买";
            m_btnSprite.spriteName = "button4";
        }
        else
        {
            m_btnLabel.text = "预览";
            m_btnSprite.spriteName = "button2";
        }
    }
    public void Destroy()
    {
        m_item = null;
        m_qualitySprite = null;
        m_fashionSprite = null;
        m_nameLabel = null;
        m_btnLabel = null;
        m_btnSprite = null;
    }
}
public class PlayerFashionShopPanel
{
    private GameObject m_panel = null;
    private IPlayerFashionSysCallback m_callback;

    private UILabel m_nameLabel;
    private UISprite m_shopSprite;
    private UIGrid m_shopGrid;
    private UIScrollView m_shopScrollView;
    /// <summary>
    /// Rows are only appended, so row i always shows datas[i] and reports index i.
    /// </summary>
    private List<PlayerFashionShopItem> m_shopItems;

    public PlayerFashionShopPanel(GameObject panel,IPlayerFashionSysCallback callback)
    {
        m_panel = panel;
        m_callback = callback;

        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_RoleName");
        var roleTexture = TGCommonFunc.GetComponentByName<RotateTexture>(m_panel, "Texture_Role");
        roleTexture.OnDragAction = callback.OnRotatePlayer;

        m_shopSprite = TGCommonFunc.GetComponentByName<UISprite>(m_panel, "Shop_Title");
        m_shopGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_panel, "ShopList");
        m_shopScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_panel, "ShopList");
        m_shopItems = new List<PlayerFashionShopItem>();

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Btn_Revert"), (GameObject obj) =>
        {
            callback.OnRevertFashion();
        }, UIButtonMsg.Trigger.OnClick);
    }
    public void Show(bool show)
    {
        m_panel.SetActive(show);
    }

    public void Refresh(string playerName, List<FashionItemData> datas, PlayerFashionType type)
    {
        m_nameLabel.text = playerName;

        if(datas.Count > m_shopItems.Count)
        {
            for(int i = m_shopItems.Count, count = datas.Count;i < count;i++)
            {
                var newGO = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/FashionShopItem", m_shopGrid.gameObject);
                m_shopItems.Add(new PlayerFashionShopItem(newGO));
                // Copying i into a fresh local gives each handler its own value; the for variable
                // is shared across iterations, so capturing it directly would give every row the
                // final count.
                int index = i;
                TGCommonFunc.AddBtnMsg(newGO, (GameObject obj) =>
                {
                    m_callback.OnClickFashionItems(index);
                }, UIButtonMsg.Trigger.OnClick);
            }
        }
        else
        {
            // Surplus rows are hidden and kept for reuse.
            for(int i = datas.Count, count = m_shopItems.Count;i < count;i++)
            {
                m_shopItems[i].Show(false);
            }
        }

        // Example: a first call with 5 items creates rows 0 to 4. A call with 3 items then hides
        // rows 3 and 4 and refreshes rows 0 to 2. A call with 7 items adds rows 5 and 6 and shows
        // all of them.
        for(int i = 0,count = datas.Count;i < count;i++)
        {
            m_shopItems[i].Show(true);
            m_shopItems[i].Refresh(datas[i]);
        }

        // Setting repositionNow makes the grid lay out on its next update instead of right away.
        m_shopGrid.repositionNow = true;
        m_shopScrollView.ResetPosition();

        string spriteName;
        // MakePixelPerfect resizes the sprite to the new sprite's native size, because the title
        // sprites can differ in size.
        if(PlayerFashionPredefine.ShopTitle.TryGetValue((int)type,out spriteName))
        {
            m_shopSprite.spriteName = spriteName;
            m_shopSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// The null check means a repeated call skips the row cleanup once the list has been cleared
    /// and set to null.
    /// </summary>
    public void Destroy()
    {
        m_panel = null;
        m_callback = null;
        m_nameLabel = null;
        m_shopSprite = null;
        m_shopGrid = null;
        m_shopScrollView = null;

        if(m_shopItems != null)
        {
            for(int i = 0;i < m_shopItems.Count;i++)
            {
                m_shopItems[i].Destroy();
            }
            m_shopItems.Clear();
            m_shopItems = null;
        }
    }
}
