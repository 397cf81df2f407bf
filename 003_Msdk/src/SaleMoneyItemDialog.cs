/*
 * Offers to sell every bag item marked sellable for coin through one shared dialog. Show scans the
 * bag, totals the coin value and opens SaleMoneyItemDialogUI. The sell button issues
 * sellArtwareItem, and the HandleSellArtwareItem reply flashes a success message and tears the
 * dialog down. Cancel tears it down without selling, and Destroy both removes the UI and
 * unregisters the handler.
 */
using static GameClient;
using System.Collections.Generic;
using UnityEngine;

public class SaleMoneyItemDialog : IEventHandler
{
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            if (serverData.m_cmd == "HandleSellArtwareItem")
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("出售成功");
                this.Destroy();
            }
        }
        // Always reports the event as handled, whatever its type.
        return true;
    }

    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return true;
    }

    public static SaleMoneyItemDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new SaleMoneyItemDialog();
        }

        return m_instance;
    }

    private void Init()
    {
        // The dialog UI is built once and reused until Destroy clears it.
        if (m_dialogUI == null)
        {
            GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
            GameObject itemPrefab = resMgr.GetResourceByPath<GameObject>("SharePrefab/RewardItemPrefab");
            GameObject dialogGo = PubMethod.GetInstanceGObyPath("SaleMoneyItemDialog/SaleMoneyItemDialog", EldaRaCore.GetIntance().GetUICameraGO());
            m_dialogUI = new SaleMoneyItemDialogUI(dialogGo, itemPrefab, OnBtnClick);
        }
    }

    public void Show()
    {
        // Unregistering first keeps repeated Show calls to one registration.
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[1]
        {
            EventMainType.FromServer
        });
        var iter = GameClient.game_client_.item_bag_.items_.GetEnumerator();
        List<ItemNormalData> normalData = new List<ItemNormalData>();
        int count = 0;
        while (iter.MoveNext())
        {
            GameItem item = iter.Current.Value;
            // Only items with sell_type_ 1 are offered.
            if (item != null && item.item_data_.sitem_data_.sell_type_ == 1)
            {
                ItemNormalData itemData = PubMethod.GetItemNormalData((int)item.item_data_.sitem_data_.item_sid_, false);
                normalData.Add(itemData);
                // Total coin adds sell price times count, e.g. price 50 with 3 items adds 150.
                count += item.item_data_.sitem_data_.sell_coin_ * itemData.ItemCount;
            }
        }
        // With nothing to sell, no dialog is built and the handler is released unless a dialog is open.
        if (normalData.Count > 0)
        {
            this.Init();
            m_dialogUI.Show(normalData, count);
        }
        else if (m_dialogUI == null)
        {
            EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
        }
    }

    private void OnBtnClick(bool isSale)
    {
        if (isSale)
        {
            // The dialog stays open until the server reply arrives in HandleMessage.
            EldaRaCore.HandleGMCmd("sellArtwareItem");
        }
        else
        {
            this.Destroy();
        }
    }

    private void Destroy()
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.Destroy();
            m_dialogUI = null;
        }

        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    private static SaleMoneyItemDialog m_instance;
    private SaleMoneyItemDialogUI m_dialogUI;
}
