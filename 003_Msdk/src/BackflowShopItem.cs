/*
 * Binds one backflow shop entry to its prefab instance. The constructor finds the sprites and
 * labels by child name, puts a click handler on the root object and fills the widgets through
 * OnRefreshItem. A click opens the shared buy dialog with the item's effect text, count and
 * displayed price. Confirming sends the purchase through the BackflowShopSys singleton and plays a
 * cost sound. OnRefreshItem can be called again later to redraw the same instance, and
 * UnRegisterBtnEvt removes the click handler from the stored root.
 */
using UnityEngine;
using ProtoTable;
using static GameClient;

public class BackflowShopItem
{
    #region Ui组件
    private UISprite spt_quality;//物品品阶
    private UISprite spt_icon;//物品图标
    private UISprite spt_iconBg;//物品背景框
    private UISprite spt_bought;//已经购买
    private UILabel lb_name;//物品名字
    private UILabel lb_count;//物品数量
    private UILabel lb_cost;//物品积分
    #endregion

    /// <summary>
    /// Total price (unit price times count) from the last successful refresh.
    /// </summary>
    int m_costMoney;//物品要花费的消耗品
    /// <summary>
    /// Balance of the price's currency, read during the same refresh.
    /// </summary>
    long m_haveMoney;//当前拥有的消耗品
    ItemNormalData m_nomalData;
    SShopItem m_shopItem;
    SShopRefreshedItem m_itemInfo;
    GameObject m_itemIns;
    //注册到父物体的事件
    public BackflowShopItem(GameObject itemIns, SShopRefreshedItem itemInfo)
    {
        TGCommonFunc.AddBtnMsg(itemIns, OnItemBoxClick);

        spt_quality = TGCommonFunc.GetComponentByName<UISprite>(itemIns, "spt_quality");
        spt_icon = TGCommonFunc.GetComponentByName<UISprite>(itemIns, "spt_icon");
        spt_bought = TGCommonFunc.GetComponentByName<UISprite>(itemIns, "spt_bought");
        spt_iconBg = TGCommonFunc.GetComponentByName<UISprite>(itemIns, "spt_iconBg");
        lb_count = TGCommonFunc.GetComponentByName<UILabel>(itemIns, "lb_count");
        lb_name = TGCommonFunc.GetComponentByName<UILabel>(itemIns, "lb_name");
        lb_cost = TGCommonFunc.GetComponentByName<UILabel>(itemIns, "lb_cost");
        OnRefreshItem(itemInfo);
        // The root is stored only after the first refresh, and UnRegisterBtnEvt relies on it.
        m_itemIns = itemIns;
    }

    void OnItemBoxClick(GameObject btnGO)
    {
        ShopBuyItemDialogData tempData = new ShopBuyItemDialogData();
        tempData.ItemNormalData = m_nomalData;
        // The item definition is looked up by the shop item's id narrowed to ushort; with no
        // definition, no dialog opens.
        ItemData data = EldaRaCore.GetIntance().getItemData((ushort)m_shopItem.item_id_);
        if (data == null)
        {
            return;
        }
        tempData.Cotent1 = PubMethod.GetEquipEffectStringUseForDialog(data.item_effects_, data.itemDesc_, true);
        tempData.Cotent2 = data.itemOtherDesc_;
        tempData.BuyCount = m_shopItem.item_num_.ToString();
        // The price string reuses the label text, so it keeps the red markup when the player
        // cannot afford the item.
        tempData.Price = lb_cost.text;
        string tempSptName = string.Empty;
        UIAtlas tempAtlas = null;
        string reward_name = string.Empty;
        // The dialog's price icon is taken for the credit cost type.
        PubMethod.GetIconNameAndAtlas(ECostType.COST_CREDIT, -1, out tempSptName, out tempAtlas, out reward_name, false);
        tempData.PriceSprite = tempSptName;
        tempData.PriceAtlas = tempAtlas;
        // OnBuyItemRequest is the confirm callback; the request it sends uses the stored
        // refreshed-item guid and item id.
        ShopDialogControl.ShowShopBuyItemDialog(tempData, OnBuyItemRequest);
    }

    void OnBuyItemRequest(int guid)
    {
        // Sends the purchase; BackflowShopSys marks it as a buy, so the next refresh reply redraws
        // the items instead of rebuilding them.
        BackflowShopSys.GetIns().ReqBuy(m_itemInfo.guid_, m_shopItem.item_id_);
        var audioType = AudioTypeConvert.GetAudioTyep(ECostType.COST_CREDIT.ToString());
        // When the converter returns MaxCount, the default cost sound is played instead.
        if (audioType == AudioType.MaxCount)
        {
            audioType = AudioType.CostDefault;
        }

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(audioType));
    }

    //刷新物品
    public void OnRefreshItem(SShopRefreshedItem itemInfo)
    {
        // Both lookups must succeed; otherwise the method returns before touching any stored field
        // or widget, leaving the previous display.
        SShopItem shopItemInfo = EldaRaCore.GetIntance().getShopItemData(itemInfo.guid_);
        if (shopItemInfo == null)
        {
            return;
        }
        ItemNormalData tempData = PubMethod.GetItemNormalData(shopItemInfo.item_id_);
        if (tempData == null)
        {
            return;
        }
        m_nomalData = tempData;
        m_shopItem = shopItemInfo;
        m_itemInfo = itemInfo;
        int costType = (int)ECostType.COST_CREDIT;
        int costValue = 0;
        // costType and costValue are overwritten by the call; the initial credit type only
        // names the intent.
        EldaRaCore.GetIntance().getShopItemPrice((byte)GameClient.EShopType.EShopType_Backflow, shopItemInfo.item_id_, ref costType, ref costValue);
        long HadMoney = PubMethod.GetHadMoneyByType((ECostType)costType);
        // Example: a unit price of 50 and item_num_ 3 give 150. With a balance of 120 the label
        // shows [ff0000]150[-], NGUI's red markup; with 150 or more it shows plain 150.
        int realPrice = costValue * shopItemInfo.item_num_;
        lb_cost.text = HadMoney >= realPrice ? realPrice.ToString() : string.Format("[ff0000]{0}[-]", realPrice);
        m_costMoney = realPrice;
        m_haveMoney = HadMoney;
        spt_icon.atlas = tempData.UseAtlas;
        spt_icon.spriteName = tempData.ItemIcon;
        spt_iconBg.spriteName = tempData.BgSprite;
        lb_count.text = shopItemInfo.item_num_.ToString();
        lb_name.text = tempData.ItemName;
        spt_quality.spriteName = tempData.QualityBgName;
        // The bought marker is shown whenever had_buy_ is positive.
        NGUITools.SetActive(spt_bought.gameObject, itemInfo.had_buy_ > 0);
    }

    public void UnRegisterBtnEvt()
    {
        TGCommonFunc.DelBtnMsg(m_itemIns);
    }

}
