/*
 * Drives one entry of the shop-type list. ShopTypeData holds what the entry shows, and ShopTypeBox
 * binds that data to the widgets found under a given GameObject. Show copies the name, selection,
 * red-dot and discount state into the widgets and activates the box. ShowDiscount also asks the
 * game client for the shop's discount activity and hides the badge once the activity's count is
 * used up.
 */
using UnityEngine;
using static GameClient;


public class ShopTypeData
{
    public EShopType ShopType;
    public string ShopName;
    public bool Select;
    public bool ShowRed;
    public bool bShowDiscount;
    public int  nDiscount;
    public int  nNum;
}

public class ShopTypeBox
{
    GameObject m_boxGO;
    UILabel m_name;
    UISprite m_bgSprtie;
    GameObject m_redTip;
    
    //商城折扣背景
    GameObject m_Discount;
    UILabel m_DiscountLabel;

    ShopTypeData m_typeData;
    /// <summary>
    /// Looks up the widgets by child name. The discount label is taken from the first child of the
    /// discount sprite, and only when that sprite exists.
    /// </summary>
    public ShopTypeBox(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_ShopName");
        m_bgSprtie = boxGO.GetComponent<UISprite>();
        m_redTip = TGCommonFunc.GetGameObjectByName(m_boxGO,"Sprite_RedTip");
        m_Discount = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_discount");

        if (m_Discount)
        {
            m_DiscountLabel = m_Discount.transform.GetChild(0).GetComponent<UILabel>();
        }
    }

    public void Show(ShopTypeData typeData)
    {
        m_typeData = typeData;
        m_name.text = m_typeData.ShopName;
        Select = m_typeData.Select;

        ShowRed(m_typeData.ShowRed);

        ShowDiscount(m_typeData);

        m_boxGO.SetActive(true);
    }

    /// <summary>
    /// The badge starts from bShowDiscount but is hidden when the activity's count minus the used
    /// count is zero or less. With no activity entry the count is 0, so the badge is hidden.
    /// </summary>
    void ShowDiscount(ShopTypeData typeData)
    {
        int activityId = game_client_.getShopDiscountActivityID();
        SShopDiscountActivityUnitData iData = game_client_.getShopDiscountActivityItemByShopType((byte)typeData.ShopType, activityId);   
        m_Discount.SetActive(typeData.bShowDiscount);
        int sellNum = 0;
        if (iData != null)
        {
            sellNum = iData.discount_num_;
        }
        int curDiscountNum = 0;
        int reserve1 = 2;
        game_client_.getShopDiscountActivityStateByShopType((byte)typeData.ShopType, ref curDiscountNum, ref reserve1);
         if ((sellNum - curDiscountNum )<= 0)
        {
            m_Discount.SetActive(false);
            return;
        }

        m_DiscountLabel.text = string.Format("{0}折", m_typeData.nDiscount);

    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }

    /// <summary>
    /// Writes the flag back into the shared data object as well, so Data reflects the shown red-dot
    /// state.
    /// </summary>
    public void ShowRed(bool show)
    {
        m_typeData.ShowRed = show;
        m_redTip.SetActive(show);
    }

    public GameObject BoxGO 
    {
        get
        {
            return m_boxGO;
        }
    }
    public ShopTypeData Data
    {
        get 
        {
            return m_typeData;
        }
    }

    public bool Select
    {
        set
        {
            m_bgSprtie.spriteName = value ?"shopsettingtab1": "shopsettingtab2";
        }
    }
}
