/*
 * A quantity-purchase dialog. Refresh fills it from an ItemData and shows it. Holding Add or
 * Reduce starts a timer that repeats every 0.1 s and moves the count by one, clamped between 1 and
 * MaxCount; releasing the button kills that timer. The Sale button reports the current count
 * through dialogEventCall as a CenterBtn event. Close hides the dialog and stops any running
 * timer.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class BuyItemDialogUI
{
    /// <summary>
    /// Count is the starting quantity, MaxCount the upper clamp, and BuyType selects the currency
    /// icon.
    /// </summary>
    public class ItemData
    {
        public string QualityBgName;
        public UIAtlas UseAtlas;
        public string ItemIcon;
        public int Count;
        public int MaxCount;
        public string ItemName;
        public int Price;
        public int OwnCount;
        public byte Quality;
        public EBuyType BuyType = EBuyType.MALL_MONEY_PROP_TYPE;
    }

    private UnityEngine.GameObject m_dialog;
    private UISprite m_qualitySprite;
    private UISprite m_itemIcon;
    private UISprite m_priceIcon;
    private UISprite m_totalIcon;
    private UILabel m_itemName;
    private UILabel m_ownItemCount;
    private UILabel m_onePrice;
    private UILabel m_totalPrice;
    private UILabel m_buyCount;
    private int m_count;
    /// <summary>
    /// Unit price, cached by Refresh so that AddItemCount can recompute the total.
    /// </summary>
    private int m_price;
    private int m_maxCount;
	/// <summary>
	/// One timer id is shared by both buttons, so only the most recently pressed repeat timer can
	/// be killed through it.
	/// </summary>
	private int m_timeId;
    private const int m_minCount = 1;

    /// <summary>
    /// Buy types not listed here leave the price and total icons as they were.
    /// </summary>
    private readonly Dictionary<int, string> m_moneyIconDic = new Dictionary<int, string>
    {
        {(int) EBuyType.MALL_TICKET_TYPE, "diamond"},
        {(int) EBuyType.MALL_MONEY_BUY_TYPE, "coin"},
        {(int) EBuyType.MALL_INTEGRAL_BUY_TYPE, "fashionable"}
    };

    public BuyItemDialogUI(UnityEngine.GameObject parent, Action<EDialogType, DialogEventType, object> dialogEventCall)
    {
        var resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        var resObj = resMgr.GetResourceByPath<UnityEngine.GameObject>("PublicDialog/BuyItemDialog");
        m_dialog = PubMethod.GetInstanceGobyPrefab(resObj, parent);

        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_dialog, "Sprite_Quality");
        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_dialog, "Sprite_ItemIcon");
        m_priceIcon = TGCommonFunc.GetComponentByName<UISprite>(m_dialog, "Sprite_SalePrice");
        m_totalIcon = TGCommonFunc.GetComponentByName<UISprite>(m_dialog, "Sprite_SaleTotal");

        m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_ItemName");
        m_ownItemCount = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_ItemCount");
        m_onePrice = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_SalePrice");
        m_totalPrice = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_SaleRecieveCount");
        m_buyCount = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_SaleCount");

        var addBtn = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Add");
        var reduceBtn = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Reduce");
        // A press starts the repeat timer and stores its id; the OnRelease handler below kills
        // that id.
        TGCommonFunc.AddBtnMsg(addBtn, go => m_timeId = TimerHelper.SetRepeatTimer(() => AddItemCount(1), 0.1f), UIButtonMsg.Trigger.OnPress,AudioType.BTN);
        TGCommonFunc.AddBtnMsg(addBtn, go => TimerHelper.KillTimer(m_timeId), UIButtonMsg.Trigger.OnRelease,AudioType.BTN);
        TGCommonFunc.AddBtnMsg(reduceBtn, go => m_timeId = TimerHelper.SetRepeatTimer(() => AddItemCount(-1), 0.1f), UIButtonMsg.Trigger.OnPress,AudioType.BTN);
        TGCommonFunc.AddBtnMsg(reduceBtn, go => TimerHelper.KillTimer(m_timeId), UIButtonMsg.Trigger.OnRelease,AudioType.BTN);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"), go => HideUI(), UIButtonMsg.Trigger.OnClick,AudioType.BTN);
        // The current m_count is passed as the object payload of the event.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Sale"), go => dialogEventCall(EDialogType.BuyItemDialog, DialogEventType.CenterBtn, m_count),
                               UIButtonMsg.Trigger.OnClick,AudioType.BTN);
    }

    private void AddItemCount(int add)
    {
        // For example, count 5 with max 5 stays 5 on +1, and count 1 stays 1 on -1.
        m_count = Mathf.Clamp(m_count + add, m_minCount, m_maxCount);
        m_buyCount.text = m_count.ToString();
        // For example, a count of 3 at a price of 20 shows 60.
        m_totalPrice.text = (m_count * m_price).ToString();
    }

    public void HideUI()
    {
        m_dialog.SetActive(false);
        // Stops the repeat timer in case the dialog is hidden while a button is still held.
        TimerHelper.KillTimer(m_timeId);
    }

    public void Refresh(ItemData data)
    {
        // The starting count is used as given and is not clamped until the first Add or Reduce.
        m_count = data.Count;
        m_price = data.Price;
        m_maxCount = data.MaxCount;
        m_qualitySprite.spriteName = data.QualityBgName;
        m_itemIcon.atlas = data.UseAtlas;
        m_itemIcon.spriteName = data.ItemIcon;
        m_itemName.text = data.ItemName;
        m_itemName.color = PubMethod.GetQualityColor(data.Quality);
        m_ownItemCount.text = string.Format("[85d8ff]拥有[e0edf3]{0}[85d8ff]个", data.OwnCount);
        m_onePrice.text = data.Price.ToString();
        m_totalPrice.text = (m_count * data.Price).ToString();
        m_buyCount.text = m_count.ToString();

        string moneyIcon;
        // TryGetValue keeps an unmapped buy type from throwing.
        if (m_moneyIconDic.TryGetValue((int) data.BuyType, out moneyIcon))
        {
            m_priceIcon.spriteName = moneyIcon;
            m_totalIcon.spriteName = moneyIcon;
        }

        m_dialog.SetActive(true);
    }
}
