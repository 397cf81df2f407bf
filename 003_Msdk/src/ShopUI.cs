/*
 * Builds the shop screen. ShopUI finds the screen's widgets by child name, fills a left list of
 * shop types and a centre grid of goods, and forwards button presses to the IShopInterface it was
 * given. Both lists reuse their widget objects: they instantiate from the prefabs only when more
 * entries are needed and hide the rest. UIContentItem binds one ContentItemData to a goods cell
 * and, using the game client's shop discount activity, shows either the normal or the discounted
 * price. A cell's discount data must be set before it is shown, because the discounted price reads
 * the shop type and rate stored by SetDiscountDate.
 */
using System.Collections.Generic;
using UnityEngine;
using Telnefen.Code.Logic;
using static GameClient;
/// <summary>
/// Header values for the shop screen, applied all at once by SetBasicData.
/// </summary>
public class ShopBasicData
{
    public bool ShowMoney;
    public bool ShowRefreshTime;
    public bool ShowCloseTime;
    public bool ShowRefreshBtn;
    public string ShopTypeIcon;
    public long HadMoney;
    public string CostSpriteName;
    public UIAtlas CostAtlas;
    public string RefreshTimeStr;
}
public class ShopUI
{
    GameObject m_shopRoot;

    GameObject m_contentPrefab;
    GameObject m_shopTypetPrefab;

    UILabel m_shopRefreshTime;
    UILabel m_shopCloseTime;
    // 玩家是否还有钱、铜
    GameObject m_playerHasMoneyGo;
    UILabel m_labelMoney;
    UISprite m_spriteMoney;
    UISprite m_iconShopSprite;
    // 刷新 按钮
    GameObject m_btnRefresh;

    // 中心商品widgets
    GameObject m_centerGO;
    UIScrollView m_centerScroll;
    UIGrid m_centerGrid;
    List<UIContentItem> m_shopItemObjList;

    // 左侧商店列表widgets
    GameObject m_leftGO;
    UIScrollView m_leftScroll;
    UIGrid m_leftGrid;
    List<ShopTypeBox> m_shopList;
    IShopInterface m_shopInterface;

    GameObject m_moneyTipsParent;

    UILabel m_commercRefreshStore;

    //活动
    UILabel m_labelActivityDes;


    //商城折扣数量
    UILabel Label_DiscountNum;

    /// <summary>
    /// Every lookup is by child name under the shop root, so renaming a child in the prefab leaves
    /// the matching field unset. The money tip button gets two handlers: press shows the tips and
    /// release hides them.
    /// </summary>
    public ShopUI(GameObject shopGO, GameObject contentPrefab, GameObject shopTypePrefab, IShopInterface shopInterface)
    {
        m_shopRoot = shopGO;
        m_contentPrefab = contentPrefab;
        m_shopTypetPrefab = shopTypePrefab;
        m_shopInterface = shopInterface;

        GameObject btnBackToMain = TGCommonFunc.GetGameObjectByName(m_shopRoot, "Button_Back");
        TGCommonFunc.AddBtnMsg(btnBackToMain, OnBtnBack, UIButtonMsg.Trigger.OnClick, AudioType.DefaultClick);

        m_btnRefresh = TGCommonFunc.GetGameObjectByName(m_shopRoot, "Btn_Refresh");
        TGCommonFunc.AddBtnMsg(m_btnRefresh, OnRefresh, UIButtonMsg.Trigger.OnClick, AudioType.DefaultClick);
        m_iconShopSprite = TGCommonFunc.GetComponentByName<UISprite>(m_shopRoot, "Sprite_TitleName");
        m_shopRefreshTime = TGCommonFunc.GetComponentByName<UILabel>(m_shopRoot, "Label_ShopRefreshTime");

        m_shopCloseTime = TGCommonFunc.GetComponentByName<UILabel>(m_shopRoot, "Label_CloseShopTime");
        m_playerHasMoneyGo = TGCommonFunc.GetGameObjectByName(m_shopRoot, "PlayerHasMoney");
        m_labelMoney = TGCommonFunc.GetComponentByName<UILabel>(m_shopRoot, "Label_Money");

        m_spriteMoney = TGCommonFunc.GetComponentByName<UISprite>(m_shopRoot, "Sprite_Money");
        GameObject btngo = TGCommonFunc.GetGameObjectByName(m_playerHasMoneyGo, "Btn_ShowTips");
        TGCommonFunc.AddBtnMsg(btngo, OnShowMoneyTips, UIButtonMsg.Trigger.OnPress, AudioType.DefaultClick);
        TGCommonFunc.AddBtnMsg(btngo, OnHideMoneyTips, UIButtonMsg.Trigger.OnRelease, AudioType.DefaultClick);
        m_moneyTipsParent = TGCommonFunc.GetGameObjectByName(btngo, "TipsParent");

        //中心panel
         m_shopItemObjList = new List<UIContentItem>();
         m_centerGO = TGCommonFunc.GetGameObjectByName(m_shopRoot, "PanelCenter");
         m_centerScroll = m_centerGO.GetComponent<UIScrollView>();
         m_centerGrid = m_centerGO.GetComponent<UIGrid>();

        //左侧panel
         m_shopList = new List<ShopTypeBox>();
         m_leftGO = TGCommonFunc.GetGameObjectByName(m_shopRoot, "PanelLeft");
         m_leftScroll = m_leftGO.GetComponent<UIScrollView>();
         m_leftGrid = m_leftGO.GetComponent<UIGrid>();

         m_labelActivityDes = TGCommonFunc.GetComponentByName<UILabel>(m_shopRoot, "Label_ActivityDes");
         Label_DiscountNum = TGCommonFunc.GetComponentByName<UILabel>(m_shopRoot, "Label_DiscountNum");
         
    }

    /// <summary>
    /// 商城折扣数量
    /// </summary>
    public void SetDiscountNum(bool isShow,EShopType curShopType)
    {
        // Shows the used and total discount counts for the current shop. The label is hidden when
        // isShow is false or no count remains, and emptied when the shop has no entry in the
        // current activity. For example, 5 allowed and 3 used shows 3/5 after the fixed prefix.
        Label_DiscountNum.gameObject.SetActive(isShow);
        if(!isShow)
            return;
        int activityId = game_client_.getShopDiscountActivityID();
        SShopDiscountActivityUnitData iData = game_client_.getShopDiscountActivityItemByShopType((byte)curShopType, activityId);

        if (iData == null)
        {
            Label_DiscountNum.text = string.Empty;
            return;
        }  
        int sellNum = iData.discount_num_;
        int curDiscountNum = 0;
        int reserve1 = 2;
        game_client_.getShopDiscountActivityStateByShopType((byte)curShopType, ref curDiscountNum, ref reserve1);

        if (sellNum - curDiscountNum <= 0)
        {
            Label_DiscountNum.gameObject.SetActive(false);
            return;
        }

        Label_DiscountNum.text = string.Format("扣折次数：{0}/{1}", curDiscountNum.ToString(), sellNum.ToString());
    }
    // 数据
    public void SetBasicData(ShopBasicData data)
    {
        m_playerHasMoneyGo.SetActive(data.ShowMoney);
        m_labelMoney.text = data.HadMoney.ToString();
        m_spriteMoney.spriteName = data.CostSpriteName;
        m_spriteMoney.atlas = data.CostAtlas;
        m_iconShopSprite.spriteName = data.ShopTypeIcon;
        // Makes the title sprite take the native size of whichever icon was just assigned.
        m_iconShopSprite.MakePixelPerfect();
        m_shopRefreshTime.text = data.RefreshTimeStr;
        m_shopRefreshTime.gameObject.SetActive(data.ShowRefreshTime);

        m_btnRefresh.SetActive(data.ShowRefreshBtn);
        m_shopCloseTime.gameObject.SetActive(data.ShowCloseTime);
    }

    // 显示活动描述
    public void ShowActivityDes(EShopType type)
    {
        // Only the ST_ENCHASE_SECRETLY_SHOP type can show a description. The text comes from
        // activity type 30 and is shown only while the store data state returns true. For that
        // shop, when no activity entry exists, the label's visibility is left as it was.
        if (type == EShopType.ST_ENCHASE_SECRETLY_SHOP)
        {
            SActivityIndexItem iData = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType((GameClient.ActivityType)30);
            var des = string.Empty;
            if (iData != null)
            {
                des = iData.description_;
                if( EldaRaCore.GetIntance().GetDataMgr().GetVarietyStoreDataState() )
                {
                    m_labelActivityDes.gameObject.SetActive(true);
                    m_labelActivityDes.text = des;
                }
                else
                {
                    m_labelActivityDes.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            m_labelActivityDes.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when the description label was not found at construction.
    /// </summary>
    public void ShowlabelActivityDes(bool isShow)
    {
        if (m_labelActivityDes == null)
            return;
        m_labelActivityDes.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Only sets the text; SetBasicData decides whether the close-time label is visible.
    /// </summary>
    public void ShowCDTime(string timeStr)
    {
        m_shopCloseTime.text = timeStr;
    }

    /// <summary>
    /// Reuses cells by index: entry i goes to cell i, and a new cell is instantiated under the
    /// centre panel when the pool is short. Cells past the list's end are hidden, not destroyed.
    /// For example, 8 entries on a pool of 10 reuse 8 and hide 2, while 12 entries reuse 10 and
    /// create 2.
    /// </summary>
    public void ShowShopUI(List<ContentItemData> shopItemDataList, bool resetPos, EShopType curShopType)
    {
        int i;
        for (i = 0; i < shopItemDataList.Count; ++i)
        {
            if (i >= m_shopItemObjList.Count)
            {
                // The click handler is attached once, when the cell is created; reused cells keep
                // it.
                GameObject go = PubMethod.GetInstanceGobyPrefab(m_contentPrefab, m_centerGO);
                UIContentItem uiItem = new UIContentItem(go);
                m_shopItemObjList.Add(uiItem);
                TGCommonFunc.AddBtnMsg(go, OnItemBoxClick, UIButtonMsg.Trigger.OnClick, AudioType.DefaultClick);
                
            }
            // Must run before Show, because Show's discount display reads the shop type and rate
            // set here.
            m_shopItemObjList[i].SetDiscountDate(curShopType);
            m_shopItemObjList[i].Show(shopItemDataList[i]);
        }

        for (; i < m_shopItemObjList.Count; ++i)
        {
            m_shopItemObjList[i].Hide();
        }

        // When resetPos is false, the scroll position and grid layout are left as they are.
        if (resetPos)
        {
            m_centerScroll.ResetPosition();
            m_centerGrid.repositionNow = true;
        }
        
    }

    /// <summary>
    /// Uses the same pooling as ShowShopUI for the shop-type boxes, but always resets the scroll
    /// position and grid layout afterwards.
    /// </summary>
    public void ShowShopList(List<ShopTypeData> shopListData)
    {
        int i;
        for (i = 0; i < shopListData.Count; ++i)
        {
            if (i >= m_shopList.Count)
            {
                GameObject go = PubMethod.GetInstanceGobyPrefab(m_shopTypetPrefab, m_leftGO);
                ShopTypeBox shopListItem = new ShopTypeBox(go);
                m_shopList.Add(shopListItem);
                TGCommonFunc.AddBtnMsg(go, OnShopListClick, UIButtonMsg.Trigger.OnClick, AudioType.SelectTab);
            }

            m_shopList[i].Show(shopListData[i]);
        }

        for (; i < m_shopList.Count; ++i)
        {
           m_shopList[i].Hide();
        }

        m_leftScroll.ResetPosition();
        m_leftGrid.repositionNow = true;
    }

    public GameObject GetMoneyTipsParent()
    {
        return m_moneyTipsParent;
    }

    /// <summary>
    /// Finds the clicked cell by comparing root GameObjects, so OnBuyItem receives whatever data
    /// that cell last showed.
    /// </summary>
    void OnItemBoxClick(GameObject btnGO)
    {
        for ( int i = 0; i < m_shopItemObjList.Count; ++i)
        {
            if (m_shopItemObjList[i].BoxGO == btnGO)
            {
                if (m_shopInterface != null)
                {
                    m_shopInterface.OnBuyItem(m_shopItemObjList[i].ItemData);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Uses the same lookup for the shop-type boxes. ChangeShop receives the box's data object, the
    /// same one ShowRed writes into.
    /// </summary>
    void OnShopListClick(GameObject btnGO)
    {
        for (int i = 0; i < m_shopList.Count; ++i)
        {
            if (m_shopList[i].BoxGO == btnGO)
            {
                if (m_shopInterface != null)
                {
                    m_shopInterface.ChangeShop(m_shopList[i].Data);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Each button handler below forwards to the shop interface and does nothing when none was
    /// given.
    /// </summary>
    void OnBtnBack(GameObject btnGO)
    {
        if (m_shopInterface != null)
        {
            m_shopInterface.OnBtnBack();
        }
    }

    void OnRefresh(GameObject btnGO)
    {
        if (m_shopInterface != null)
        {
            m_shopInterface.OnRefresh();
        }
    }

    /// <summary>
    /// Called on press; the matching release calls OnHideMoneyTips, so the tips show only while the
    /// button is held.
    /// </summary>
    void OnShowMoneyTips(GameObject btnGO)
    {
        if (m_shopInterface != null)
        {
            m_shopInterface.ShowMoneyTips(true);
        }
    }

    void OnHideMoneyTips(GameObject btnGO)
    {
        if (m_shopInterface != null)
        {
            m_shopInterface.ShowMoneyTips(false);
        }
    }

    /// <summary>
    /// Destroys the shop root GameObject; the widget references held here are not cleared.
    /// </summary>
    public void DestroyShopUI()
    {
        GameObject.DestroyObject(m_shopRoot);
    }
}

/// <summary>
/// Display data for one goods cell. m_moneyCount is text and may carry a bracketed tag before the
/// number, which the discount price parsing splits off.
/// </summary>
public class ContentItemData
{
    public int m_guid;
    public string m_gridItemName;
    public string m_moenySpriteName;
    public UIAtlas m_moenyAtlas;
    public string m_moneyCount;
    public bool m_bSellout;
    public bool m_isLimited;
    public string m_leftCount;
    public bool m_isNeed;
    public bool m_isHot;
    public ItemNormalData NormalData = new ItemNormalData();
}

/// <summary>
/// Binds one goods cell's widgets. m_ShopType and m_nDiscount are set by SetDiscountDate and read
/// by the discount display.
/// </summary>
public class UIContentItem
{
    GameObject m_contentItemRoot;
    UISprite m_moneyTypeIcon;
    UILabel m_moneyCount;
    GameObject m_selloutObj;
    ItemNormalUI m_itemNormalUI;
    GameObject m_limitInfoGo;
    UILabel m_leftCount;
    GameObject m_needGO;
    ContentItemData m_itemData;
    GameObject m_normalCostGO;
    //打折
    GameObject m_DiscountObj;
    GameObject m_DiscountMoney0;
    GameObject m_DiscountMoney1;
    //打折热卖
    GameObject m_DiscountHot;
    int m_nDiscount;

    public EShopType m_ShopType;
    public UIContentItem(GameObject boxGO)
    {
        m_contentItemRoot = boxGO;
        GameObject icon = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "Sprite_Money");
        m_normalCostGO = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "NormalCost");
        m_moneyTypeIcon = icon.GetComponent<UISprite>();
        GameObject costlabelGo = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "Label_Money");
        m_moneyCount = costlabelGo.GetComponent<UILabel>();
        m_selloutObj = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "Sprite_Over");

        GameObject normalItemParent = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "RewardItem");
        m_limitInfoGo = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "LimitInfo");
        m_leftCount = TGCommonFunc.GetComponentByName<UILabel>(m_contentItemRoot, "Label_LeftCount");
        m_needGO = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "Sprite_Need");
        m_itemNormalUI = new ItemNormalUI(normalItemParent);

        m_DiscountObj = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "Discount_Monety");
        m_DiscountMoney0 = TGCommonFunc.GetGameObjectByName(m_DiscountObj, "Money_0");
        m_DiscountMoney1 = TGCommonFunc.GetGameObjectByName(m_DiscountObj, "Money_1");

        m_DiscountHot = TGCommonFunc.GetGameObjectByName(m_contentItemRoot, "Sprite_hot");
    }

    /// <summary>
    /// Writes every widget from the data and activates the cell. The discount and hot marks are
    /// applied last, so the discount step can swap out the normal price block.
    /// </summary>
    public void Show(ContentItemData itemData)
    {
        m_itemData = itemData;
        m_itemNormalUI.Show(itemData.NormalData, string.Empty);
        m_moneyTypeIcon.spriteName = itemData.m_moenySpriteName;
        m_moneyTypeIcon.atlas = itemData.m_moenyAtlas;
        m_moneyCount.text = itemData.m_moneyCount.ToString();
        m_selloutObj.SetActive(itemData.m_bSellout);
        m_limitInfoGo.SetActive(itemData.m_isLimited);
        m_leftCount.text = itemData.m_leftCount;
        m_needGO.SetActive(itemData.m_isNeed);
        m_contentItemRoot.SetActive(true);


        ShowDiscount(itemData);
        ShowHot(itemData.m_isHot);
    }

    /// <summary>
    /// A discount is shown only when the global discount state is positive and the activity count
    /// minus the used count is above zero. With no activity entry the count is 0, so no discount is
    /// shown.
    /// </summary>
    void ShowDiscount(ContentItemData itemData)
    {
        bool bShowDis = game_client_.getShopDiscountStat() > 0 ? true : false;

        //活动折扣商城检测折扣次数<=
        int activityId = game_client_.getShopDiscountActivityID();
        SShopDiscountActivityUnitData iData = game_client_.getShopDiscountActivityItemByShopType((byte)m_ShopType, activityId);
        int sellNum = 0;
        if (iData!=null)
        {
            sellNum = iData.discount_num_;
        }
        int curDiscountNum = 0;
        int reserve1 = 2;
        game_client_.getShopDiscountActivityStateByShopType((byte)m_ShopType, ref curDiscountNum, ref reserve1);

        if ((sellNum - curDiscountNum) <= 0)
        {
            bShowDis = false;
        }

        // When any of these widgets is missing, the cell keeps whatever price blocks were active
        // before.
        if (m_DiscountObj == null || m_moneyTypeIcon == null || m_moneyCount == null || m_normalCostGO==null)
            return;

        m_normalCostGO.SetActive(!bShowDis);

        m_DiscountObj.SetActive(bShowDis);

        if (bShowDis)
        {
            UISprite desIcon0 = TGCommonFunc.GetComponentByName<UISprite>(m_DiscountMoney0,"Icon");
            UISprite desIcon1 = TGCommonFunc.GetComponentByName<UISprite>(m_DiscountMoney1, "Icon");
            UILabel desLable0 = TGCommonFunc.GetComponentByName<UILabel>(m_DiscountMoney0, "Label");
            UILabel desLable1 = TGCommonFunc.GetComponentByName<UILabel>(m_DiscountMoney1, "Label");

            if (desIcon0 == null || desIcon1 == null || desLable0 == null || desLable1 == null)
                return;

            desIcon0.spriteName = itemData.m_moenySpriteName;
            desIcon0.atlas = itemData.m_moenyAtlas;

            desIcon1.spriteName = itemData.m_moenySpriteName;
            desIcon1.atlas = itemData.m_moenyAtlas;

            desLable0.text = itemData.m_moneyCount.ToString();
 
            // Splits the price text on ']' to drop a leading bracketed tag: "[tag]120" gives
            // "120", while a plain "120" has one part and is parsed as is. If parsing fails, the
            // discounted label is left unchanged.
            string[] tempStr = itemData.m_moneyCount.Split(']');
            int price = -1;
            int indexVal = tempStr.Length > 1 ? 1 : 0;
            if (int.TryParse(tempStr[indexVal], out price))
            {
                // m_nDiscount is in tenths of the full price, so 120 at rate 8 gives 96. Results
                // below 1 are shown as 1, and other results are truncated: 15 at rate 7 gives
                // 10.5, shown as 10.
                desLable1.text = (price * m_nDiscount * 0.1f < 1 ? 1 : (int)(price * m_nDiscount * 0.1f)).ToString();
            }

        }
     
    }
    void ShowHot(bool isShow)
    {
        if (m_DiscountHot)
        {
            m_DiscountHot.SetActive(isShow);
        }
    }

    /// <summary>
    /// Stores the shop type and the rate; a rate of 0 from the activity becomes 10, which is full
    /// price. With no activity entry, the previously stored rate stays.
    /// </summary>
    public void SetDiscountDate(EShopType curShopType)
    {
        m_ShopType = curShopType;
        int activityId = game_client_.getShopDiscountActivityID();
        SShopDiscountActivityUnitData iData = game_client_.getShopDiscountActivityItemByShopType((byte)curShopType, activityId);
        if (iData != null)
        {
            m_nDiscount = iData.discount_val_ == 0 ? 10 : iData.discount_val_;
        }
    }

    public void Hide()
    {
        m_contentItemRoot.SetActive(false);
    }

    public GameObject BoxGO
    {
        get
        {
            return m_contentItemRoot;
        }
    }

    public ContentItemData ItemData
    {
        get
        {
            return m_itemData;
        }
    }

    /// <summary>
    /// Clears the reference after destroying, so a second call does nothing.
    /// </summary>
    public void DestroyContentItem()
    {
        if (m_contentItemRoot != null)
        {
            GameObject.DestroyObject(m_contentItemRoot);
            m_contentItemRoot = null;
        }
    }
}
