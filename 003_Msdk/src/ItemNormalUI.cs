/*
 * Binds one reward or item slot GameObject to an ItemNormalData. The constructor finds the child
 * sprites, labels, collider and particle objects by name once. Show or ShowByTenkin then copy the
 * icon, count, name, quality, corner and badge values into them, and pick which particle and star
 * widgets to turn on from the reward type. The same box is reused between calls, so each Show
 * turns on what applies and turns off what a previous call may have left visible. The frame effect
 * and double tips are loaded on first need and after that only toggled.
 */
using UnityEngine;

//道具
public class ItemNormalUI
{
    private const string m_qualitySpriteName = "Sprite_Quality";
    private const string m_itemIconName = "Sprite_ItemIcon";
    private const string m_itemCountName = "Label_ItemCount";
    private const string m_cornerName = "Panel_Corner";
    private const string m_itemNameName = "Label_ItemName";
    private const string m_bgSpriteName = "Sprite_Bg";
    private const string m_fragParticleStr = "FXU_RewardItemPrefab";
    private const string m_rewardParticleStr = "FXU_RewardItemPrefab01";
    /// <summary>
    /// Name given to the cloned corner sprite. The constructor looks this name up before cloning,
    /// so building a second ItemNormalUI on the same box reuses the earlier clone instead of adding
    /// another.
    /// </summary>
    private const string m_AddNumStr = "addNum(Clone)";
    private const string m_doubleStr = "";
    private GameObject m_boxGO;
    private UISprite m_qualitySprite;
	private UISprite m_itemIcon;
	private UILabel m_itemCount;
    private UISprite m_corner;
    private UILabel m_itemName;
    private UISprite m_bgSprite;

    private BoxCollider2D m_collider = null;
    /// <summary>
    /// Set by each Show or ShowByTenkin call before the null check, so a call with null data clears
    /// it too.
    /// </summary>
    private ItemNormalData m_dialogData = null;
    

    //云游商团碎片特效
    private GameObject m_fragParticleGo = null;
    //装备颜色特效
    private GameObject m_itemParticleGo = null; //rewardid = 9
    //碎片闪烁框
    private GameObject m_kuangParticle = null;   //rewardid = 9
    //碎片颜色
    private UISprite[] m_starIcons = null;  //rewardid = 9
    private UIGrid m_starIconGrid = null;
    //是否是碎片
    private bool m_isCardFragment = false;
    //角标
    private UISprite m_AddNum = null;
    //双倍角标
    private GameObject m_doubleTipsGo = null;

    /// <summary>
    /// A missing child leaves its field null. Most later steps check for null, but HideItemName,
    /// HideCount, changeAtlas, EnableBoxCollider and the name and count setters use their fields
    /// directly.
    /// </summary>
    public ItemNormalUI(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_qualitySpriteName);
        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_itemIconName);
        m_itemCount = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_itemCountName);
        m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_itemNameName);

        m_corner = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_cornerName);
        m_bgSprite = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_bgSpriteName);
        m_collider = m_boxGO.GetComponent<BoxCollider2D>();

        m_fragParticleGo = TGCommonFunc.GetGameObjectByName(m_boxGO, m_fragParticleStr);
        m_itemParticleGo = TGCommonFunc.GetGameObjectByName(m_boxGO, m_rewardParticleStr);

        m_AddNum = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_AddNumStr);
        // When the box has no badge yet, the corner sprite is copied under the same parent with
        // the same local position and scale, so the badge sits over the corner. It stays hidden
        // until Show gets badge data.
        if (null == m_AddNum && null != m_corner)
        {
            GameObject fragImg = Object.Instantiate(m_corner.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            fragImg.transform.parent = m_corner.transform.parent;
            fragImg.transform.localPosition = m_corner.transform.localPosition;
            fragImg.transform.localScale = m_corner.transform.localScale;
            fragImg.name = m_AddNumStr;
            
            m_AddNum = fragImg.GetComponent<UISprite>();
        }
        if (null != m_AddNum)
        {
            m_AddNum.gameObject.SetActive(false);
        }

        // Both particle effects start hidden, so nothing plays before Show decides which one
        // applies.
        HideParticleGo();

        m_isCardFragment = false;

        m_starIconGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_boxGO, "StarInfo");
        if (null != m_starIconGrid)
        {
            // Show indexes all five entries, so the grid needs children Sprite_Star0 through
            // Sprite_Star4; the grid starts hidden and only the soul reward type turns it on.
            m_starIcons = new UISprite[5];
            for (int i = 0; i < 5; ++i)
            {
                m_starIcons[i] = TGCommonFunc.GetComponentByName<UISprite>(m_starIconGrid.gameObject, "Sprite_Star" + i);
            }
            m_starIconGrid.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only drops references held by the view; no GameObject is destroyed, and the badge and
    /// double-tips fields keep theirs. Other methods use these fields, so this must be the last
    /// call on the instance.
    /// </summary>
    public void Destory()
    {
        this.m_collider = null;
        this.m_dialogData = null;

        this.m_fragParticleGo = null;
        this.m_kuangParticle = null;
        this.m_starIcons = null;
        this.m_starIconGrid = null;
        this.m_itemParticleGo = null;

        this.m_boxGO = null;
        this.m_qualitySprite = null;
	    this.m_itemIcon = null;
	    this.m_itemCount = null;
        this.m_corner = null;
        this.m_itemName = null;
        this.m_bgSprite = null;

    }

    public void HideItemName()
    {
        m_itemName.gameObject.SetActive(false);
    }

    public void HideCount()
    {
        m_itemCount.gameObject.SetActive(false);
    }
    
    public void changeAtlas(UIAtlas atlas)
    {
        m_itemIcon.atlas = atlas;
    }

    /// <summary>
    /// countStr replaces the count text when given: with ItemCount 3, the default empty countStr
    /// shows "3" and countStr "x3" shows "x3". Null data is stored and the method returns without
    /// touching any widget.
    /// </summary>
    public void Show(ItemNormalData dialogData, string countStr = "")
    {
        m_dialogData = dialogData;
        if (m_dialogData == null)
        {
            return;
        }

        // Particle choice runs only when both effects exist. Both are switched off first so a
        // reused box drops the previous item's effect, then the reward type turns on one, both or
        // neither.
        if (null != m_itemParticleGo && null != m_fragParticleGo)
        {
            m_fragParticleGo.SetActive(false);
            m_itemParticleGo.SetActive(false);
            
            switch ((GameClient.ERewardType)dialogData.RewardType)
            {
                case GameClient.ERewardType.ERT_SOUL:  //星魂碎片
                    m_itemParticleGo.SetActive(true);

                    if (null != m_starIconGrid)
                    {
                        m_starIconGrid.gameObject.SetActive(true);
                        for (int i = 0; i < 5; ++i)
                        {
                            // Stars below m_starIconCount are shown with m_starIcon and the rest
                            // hidden: a count of 3 shows stars 0, 1 and 2 and hides 3 and 4, and a
                            // count of 0 or less hides all five.
                            if (i >= dialogData.m_starIconCount)
                            {
                                m_starIcons[i].gameObject.SetActive(false);
                                continue;
                            }
                            else
                            {
                                m_starIcons[i].gameObject.SetActive(true);
                            }
                            m_starIcons[i].spriteName = dialogData.m_starIcon;
                            m_starIconGrid.repositionNow = true;
                        }
                    }
                    break;
                case GameClient.ERewardType.ERT_CARDITEM_DEBRIS:  //卡牌碎片
                    m_fragParticleGo.SetActive(true);
                    m_isCardFragment = true;
                    break;
                case GameClient.ERewardType.ERT_ITEM:  //道具
                    // The item id is cast to ushort for the lookup; when the lookup returns null,
                    // both effects stay off.
                    GameClient.ItemData itemdatadata = GameClient.game_client_.getItemData((ushort)dialogData.ItemId);
                    if (null != itemdatadata)
                    {
                        // The item effect shows only when item_effect_ is 14 and quality_level_ is
                        // 7 to 16 inclusive; quality 6 or 17 leaves it off.
                        if (itemdatadata.sitem_data_.item_effect_ == 14 && ((itemdatadata.sitem_data_.quality_level_ >= 7) && (itemdatadata.sitem_data_.quality_level_ <= 16)))
                        {
                            m_itemParticleGo.SetActive(true);
                        }

                        // Card fraction items also get the fragment effect and mark the slot as a
                        // fragment, so one item can have both effects on.
                        if (itemdatadata.sitem_data_.item_type_ == (byte)GameClient.EItemType.card_fraction)
                        {
                            m_fragParticleGo.SetActive(true);
                            m_isCardFragment = true;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        if (m_qualitySprite != null)
        {
            // An empty or null QualityBgName hides the quality frame instead of showing a blank
            // sprite.
            m_qualitySprite.gameObject.SetActive(!string.IsNullOrEmpty(dialogData.QualityBgName));
            m_qualitySprite.spriteName = dialogData.QualityBgName;
        }
        if (null != m_itemIcon)
        {
            // A null UseAtlas keeps the atlas the icon already has (from the prefab, changeAtlas
            // or an earlier Show), so ItemIcon must name a sprite in that atlas.
            if (null != dialogData.UseAtlas)
            {
                m_itemIcon.atlas = dialogData.UseAtlas;
            }
            m_itemIcon.spriteName = dialogData.ItemIcon;
        }
        if (null != m_itemCount)
        {
            string count = countStr == string.Empty ?  dialogData.ItemCount.ToString() : countStr;
            m_itemCount.text = count;
        }
        if (null != m_corner)
        {
            // The corner shows only for debris data, but its sprite name is set either way.
            m_corner.gameObject.SetActive(dialogData.IsDebris);
            m_corner.spriteName = dialogData.DebrisIcon;
        }
        if (null != m_AddNum)
        {
            // The badge needs both an atlas and a sprite name; otherwise it is hidden and cleared
            // so a reused box loses the last item's badge.
            if (null != dialogData.m_leftNumAtlas && !string.IsNullOrEmpty(dialogData.m_leftNumSprit))
            {
                m_AddNum.gameObject.SetActive(true);
                m_AddNum.atlas = dialogData.m_leftNumAtlas;
                m_AddNum.spriteName = dialogData.m_leftNumSprit;
            }
            else
            {
                m_AddNum.gameObject.SetActive(false);
                m_AddNum.atlas = null;
                m_AddNum.spriteName = string.Empty;
            }

        }
        if (null != m_itemName)
        {
            m_itemName.text = dialogData.ItemName;
            // An unset QualityColor counts as no color: a default Color has alpha 0, so the label
            // keeps its current color, and any alpha above 0.05 replaces it.
            if (dialogData.QualityColor.a > 0.05f)
            {
                m_itemName.color = dialogData.QualityColor;
            }
            m_itemName.gameObject.SetActive(!string.IsNullOrEmpty(dialogData.ItemName));
        }
        if (null != m_bgSprite)
        {
            m_bgSprite.spriteName = dialogData.BgSprite;
        }

        m_boxGO.SetActive(true);

        // This second pass runs even when the particle objects are missing. It lays out the stars
        // again and handles the frame effect for soul rewards; every other type hides the star
        // grid and frame effect, which the first pass leaves alone.
        switch ((GameClient.ERewardType)dialogData.RewardType)
        {
            case GameClient.ERewardType.ERT_SOUL:
                if (null != m_starIconGrid)
                {
                    m_starIconGrid.gameObject.SetActive(true);
                    for (int i = 0; i < 5; ++i)
                    {
                        if (i >= dialogData.m_starIconCount)
                        {
                            m_starIcons[i].gameObject.SetActive(false);
                            continue;
                        }
                        else
                        {
                            m_starIcons[i].gameObject.SetActive(true);
                        }
                        m_starIcons[i].spriteName = dialogData.m_starIcon;
                        m_starIconGrid.repositionNow = true;
                    }
                    // The frame effect is loaded from the prefab path the first time and shown
                    // again on later soul calls; if the load returns null, the next soul call
                    // tries again.
                    if (null == m_kuangParticle)
                    {
                        m_kuangParticle = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Sprite_Kuang", m_boxGO);
                    }
                    else
                    {
                        m_kuangParticle.SetActive(true);
                    }

                }
                break;
            default:
                if (null != m_starIconGrid)
                {
                    m_starIconGrid.gameObject.SetActive(false);
                }
                if (null != m_kuangParticle)
                {
                    m_kuangParticle.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Same flow as Show, except the quality and background sprites are always hidden, plain items
    /// also hide the count label, and the badge is cleared before it is set. A later Show on the
    /// same box shows the quality sprite again from QualityBgName, but never the background or
    /// count objects.
    /// </summary>
    public void ShowByTenkin(ItemNormalData dialogData, string countStr = "")
    {
        m_dialogData = dialogData;
        if (m_dialogData == null)
        {
            return;
        }

        if (null != m_itemParticleGo && null != m_fragParticleGo)
        {
            m_fragParticleGo.SetActive(false);
            m_itemParticleGo.SetActive(false);
            switch ((GameClient.ERewardType)dialogData.RewardType)
            {
                case GameClient.ERewardType.ERT_SOUL:  //星魂碎片
                    m_itemParticleGo.SetActive(true);

                    if (null != m_starIconGrid)
                    {
                        m_starIconGrid.gameObject.SetActive(true);
                        for (int i = 0; i < 5; ++i)
                        {
                            if (i >= dialogData.m_starIconCount)
                            {
                                m_starIcons[i].gameObject.SetActive(false);
                                continue;
                            }
                            else
                            {
                                m_starIcons[i].gameObject.SetActive(true);
                            }
                            m_starIcons[i].spriteName = dialogData.m_starIcon;
                            m_starIconGrid.repositionNow = true;
                        }
                    }
                    break;
                case GameClient.ERewardType.ERT_CARDITEM_DEBRIS:  //卡牌碎片
                    m_fragParticleGo.SetActive(true);
                    m_isCardFragment = true;
                    break;
                case GameClient.ERewardType.ERT_ITEM:  //道具
                    GameClient.ItemData itemdatadata = GameClient.game_client_.getItemData((ushort)dialogData.ItemId);
                    if (null != itemdatadata)
                    {
                        if (itemdatadata.sitem_data_.item_effect_ == 14 && ((itemdatadata.sitem_data_.quality_level_ >= 7) && (itemdatadata.sitem_data_.quality_level_ <= 16)))
                        {
                            m_itemParticleGo.SetActive(true);
                        }

                        if (itemdatadata.sitem_data_.item_type_ == (byte)GameClient.EItemType.card_fraction)
                        {
                            m_fragParticleGo.SetActive(true);
                            m_isCardFragment = true;
                        }
                    }
                    // These hides happen only for plain items and only when both particle objects
                    // exist; the count text below is still written, but its label stays hidden.
                    if (null != m_qualitySprite)
                    {
                        m_qualitySprite.gameObject.SetActive(false);
                    }
                    if (null != m_itemCount)
                    {
                        m_itemCount.gameObject.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }

        if (m_qualitySprite != null)
        {
            m_qualitySprite.gameObject.SetActive(false);
        }
        if (null != m_itemIcon)
        {
            if (null != dialogData.UseAtlas)
            {
                m_itemIcon.atlas = dialogData.UseAtlas;
            }
            m_itemIcon.spriteName = dialogData.ItemIcon;
        }
        if (null != m_itemCount)
        {
            string count = countStr == string.Empty ? dialogData.ItemCount.ToString() : countStr;
            m_itemCount.text = count;
        }
        if (null != m_corner)
        {
            m_corner.gameObject.SetActive(dialogData.IsDebris);
            m_corner.spriteName = dialogData.DebrisIcon;
        }
        // Clearing first and then setting when both atlas and sprite exist ends in the same state
        // as the if/else in Show.
        if (null != m_AddNum)
        {
            m_AddNum.gameObject.SetActive(false);
            m_AddNum.atlas = null;
            m_AddNum.spriteName = string.Empty;
            if (null != dialogData.m_leftNumAtlas && !string.IsNullOrEmpty(dialogData.m_leftNumSprit))
            {
                m_AddNum.gameObject.SetActive(true);
                m_AddNum.atlas = dialogData.m_leftNumAtlas;
                m_AddNum.spriteName = dialogData.m_leftNumSprit;
            }
        }
        if (null != m_itemName)
        {
            m_itemName.text = dialogData.ItemName;
            if (dialogData.QualityColor.a > 0.05f)
            {
                m_itemName.color = dialogData.QualityColor;
            }
            m_itemName.gameObject.SetActive(!string.IsNullOrEmpty(dialogData.ItemName));
        }
        if (null != m_bgSprite)
        {
            m_bgSprite.gameObject.SetActive(false);
        }

        m_boxGO.SetActive(true);

        switch ((GameClient.ERewardType)dialogData.RewardType)
        {
            case GameClient.ERewardType.ERT_SOUL:
                if (null != m_starIconGrid)
                {
                    m_starIconGrid.gameObject.SetActive(true);
                    for (int i = 0; i < 5; ++i)
                    {
                        if (i >= dialogData.m_starIconCount)
                        {
                            m_starIcons[i].gameObject.SetActive(false);
                            continue;
                        }
                        else
                        {
                            m_starIcons[i].gameObject.SetActive(true);
                        }
                        m_starIcons[i].spriteName = dialogData.m_starIcon;
                        m_starIconGrid.repositionNow = true;
                    }
                    if (null == m_kuangParticle)
                    {
                        m_kuangParticle = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Sprite_Kuang", m_boxGO);
                    }
                    else
                    {
                        m_kuangParticle.SetActive(true);
                    }

                }
                break;
            default:
                if (null != m_starIconGrid)
                {
                    m_starIconGrid.gameObject.SetActive(false);
                }
                if (null != m_kuangParticle)
                {
                    m_kuangParticle.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// The first call with true adds the tips object at (28, 36); later calls show or hide that
    /// one object, so a reused box shows it only while the current call says double.
    /// </summary>
    public void ShowDoubleTips(bool isDouble)
    {
        if (isDouble && null == m_doubleTipsGo)
        {
            m_doubleTipsGo = PubMethod.GetInstanceGObyPath("DoubleRevenueSysPrefab/DoubleTips", m_boxGO);
            if (m_doubleTipsGo != null)
            {
                m_doubleTipsGo.transform.localPosition = new Vector3(28, 36, 0);
                m_doubleTipsGo.transform.localScale = Vector3.one;
            }
        }
        // If the prefab load returned null, nothing is shown and the next true call tries again; a
        // false call before any true call creates nothing.
        if (null != m_doubleTipsGo)
        {
            m_doubleTipsGo.SetActive(isDouble);
        }
    }

    /// <summary>
    /// Turns one effect on whatever Show chose: the fragment effect if a Show call marked the slot
    /// as a card fragment and that effect exists, else the item effect. After a plain item with no
    /// effect, this still turns the item effect on.
    /// </summary>
    public void ShowParticleGoAlways()
    {
        if (m_isCardFragment == true && null != m_fragParticleGo)
        {
            m_fragParticleGo.SetActive(true);
        }
        else if (null != m_itemParticleGo)
        {
            m_itemParticleGo.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivates only effects that are themselves active; the constructor also calls it.
    /// </summary>
    public void HideParticleGo()
    {
        if (null != m_fragParticleGo && true == m_fragParticleGo.activeSelf)
        {
            m_fragParticleGo.SetActive(false);
        }
        if (null != m_itemParticleGo && true == m_itemParticleGo.activeSelf)
        {
            m_itemParticleGo.SetActive(false);
        }
    }

    public ItemNormalData DialogData
    {
        get { return m_dialogData; }
    }

    public GameObject BoxGO
    {
        get { return m_boxGO; }
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }
    /// <summary>
    /// m_collider comes from GetComponent on the box in the constructor, so the box must carry a
    /// BoxCollider2D for this call.
    /// </summary>
    public void EnableBoxCollider(bool enale)
    {
        m_collider.enabled = enale;
    }

    /// <summary>
    /// Write-only switch for both labels; unlike Show, it ignores whether ItemName is empty.
    /// </summary>
    public bool nameAndCountShow
    {
        set
        {
            m_itemName.gameObject.SetActive(value);
            m_itemCount.gameObject.SetActive(value);
        }
    }

    public bool nameShow
    {
        set
        {
            m_itemName.gameObject.SetActive(value);
        }
    }
}

//道具view数据
public class ItemNormalData
{
    public int ItemId;
    /// <summary>
    /// ItemNormalUI casts this to GameClient.ERewardType to pick particle and star behaviour; -1 is
    /// the value a new instance and Destory give it.
    /// </summary>
    public int RewardType = -1;
    public int Costype = -1;
    public string QualityBgName;
    public UIAtlas UseAtlas;
    public string ItemIcon;
    public int ItemCount;
    public bool IsDebris;
    public string DebrisIcon;
    public string ItemName;
    public Color QualityColor;
    public string BgSprite;

    //特殊需求
    public bool m_showFragParticle;
    public bool m_showItemParticle;

    public string m_starIcon;
    /// <summary>
    /// How many of the five stars ItemNormalUI shows for soul rewards, counted from the first.
    /// </summary>
    public int m_starIconCount;
    public UIAtlas m_leftNumAtlas;
    /// <summary>
    /// ItemNormalUI shows the badge only when both this sprite name and m_leftNumAtlas are set.
    /// </summary>
    public string m_leftNumSprit;
    
    public ItemNormalData() { }
    /// <summary>
    /// Copies the display fields from another instance, which must not be null. Costype, the two
    /// particle flags, m_starIcon and m_starIconCount keep their defaults, so a copied soul reward
    /// shows no stars until they are set.
    /// </summary>
    public ItemNormalData(ItemNormalData dialogData)
    {
        this.ItemId = dialogData.ItemId;
        this.RewardType = dialogData.RewardType;
        this.QualityBgName = dialogData.QualityBgName;
        this.UseAtlas = dialogData.UseAtlas;
        this.ItemIcon = dialogData.ItemIcon;
        this.ItemCount = dialogData.ItemCount;
        this.IsDebris = dialogData.IsDebris;
        this.DebrisIcon = dialogData.DebrisIcon;
        this.ItemName = dialogData.ItemName;
        this.QualityColor = dialogData.QualityColor;
        this.BgSprite = dialogData.BgSprite;
        this.m_leftNumAtlas = dialogData.m_leftNumAtlas;
        this.m_leftNumSprit = dialogData.m_leftNumSprit;
    }

    /// <summary>
    /// Resets fields for reuse; strings become string.Empty, which Show treats like null wherever
    /// it uses IsNullOrEmpty. QualityColor is left unchanged.
    /// </summary>
    public void Destory()
    {
        this.ItemId = 0;
        this.RewardType = -1;
        this.Costype = -1;
        this.QualityBgName = string.Empty;
        this.UseAtlas = null;
        this.ItemIcon = string.Empty;
        this.ItemCount = 0;
        this.IsDebris = false;
        this.DebrisIcon = string.Empty;
        this.ItemName = string.Empty;
        this.BgSprite = string.Empty;

        this.m_showFragParticle = false;
        this.m_showItemParticle = false;
        this.m_starIcon = string.Empty;
        this.m_starIconCount = 0;
        this.m_leftNumAtlas = null;
        this.m_leftNumSprit = string.Empty;
    }
}
