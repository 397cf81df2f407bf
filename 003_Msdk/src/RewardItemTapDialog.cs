/*
 * Shows reward items one at a time in a tap-to-close dialog, through a lazily created singleton.
 * SetRewardItems builds the UI and the queue on first use and appends the items; if nothing is on
 * screen, it starts the display. Each close of the dialog calls back into OnCloseDialog, which
 * shows the next queued item or hides the dialog once the queue is empty. m_isShowing records
 * whether an item is on screen, so new items join the queue instead of replacing the current one.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class RewardItemTapDialog  {

    private static RewardItemTapDialog m_instance;

    RewardItemsTapDialogUI m_dialogUI;
    Queue<ItemNormalData> m_itemQueue;
    bool m_isShowing;

    public RewardItemTapDialog()
    {

    }

    public static RewardItemTapDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new RewardItemTapDialog();
        }
        return m_instance;
    }

    private void Init()
    {
        if (m_dialogUI == null)
        {
            GameObject uiObj = EldaRaCore.GetIntance().GetUICameraGO();
            m_dialogUI = new RewardItemsTapDialogUI(uiObj, OnCloseDialog);
            m_itemQueue = new Queue<ItemNormalData>();
        }
    }

    /// <summary>
    /// After Destroy, the next Init creates both a new UI and a new queue, so items still waiting
    /// in the old queue are dropped.
    /// </summary>
    public void Destroy()
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.Destroy();
            m_dialogUI = null;
            m_isShowing = false;
        }
    }

    public static ItemNormalData GetNormalItemData(int itemID, int count, bool isFuse = false , bool isMoney = false)
    {
        ItemNormalData data = new ItemNormalData();
        // For money, itemID is ignored and the diamond icon, name and orange quality background
        // are fixed.
        if (isMoney)
        {
            data.IsDebris = false;
            data.UseAtlas = PubMethod.GetAtlasByAtlasName("Share_Atlas", false, false);
            data.ItemCount = count;
            data.ItemIcon = "diamond";
            data.ItemName = "钻石";
            data.QualityBgName = PubMethod.GetQualityBGName((byte)GameClient.ItemData.quality_type.TOOL_Q_orange, 0, false);
            data.BgSprite = PubMethod.GetDebrisBg(1);//获得碎片
        
        }
        else
        {
            GameClient.ItemData item = GameClient.game_client_.getItemData((ushort)itemID);
            // An unknown itemID returns data left at its default values rather than null.
            if (item != null)
            {
                data.IsDebris = false;
                data.UseAtlas = PubMethod.GetAtlasByAtlasName(item.sitem_data_.itemAtlas_, PubMethod.IsCardDebris(item.sitem_data_.item_type_), false);
                data.ItemCount = count;
                data.ItemIcon = item.sitem_data_.itemIcon_;
                data.ItemName = item.itemName_;
                data.QualityBgName = PubMethod.GetQualityBGName(item.sitem_data_.quality_level_, 0, false);
                data.BgSprite = PubMethod.GetDebrisBg(1);//获得碎片
            }
        }
        return data;
    }

    public void SetRewardItems(List<ItemNormalData> itemList)
    {
        // Init runs even for an empty list, so the first call always creates the UI and starts its
        // prefab load.
        Init();
        if (itemList == null || itemList.Count == 0)
                return;
        for (int i = 0; i < itemList.Count; i++)
        {
            m_itemQueue.Enqueue(itemList[i]);       
        }
        // If no item is shown, this shows the first queued item. Each later close of the dialog calls OnCloseDialog
        // again to show the next item or hide the dialog.
        if (!m_isShowing)
            OnCloseDialog();
    }

    private void OnCloseDialog()
    {
        if (m_itemQueue.Count > 0)
        {
            ItemNormalData data = new ItemNormalData(m_itemQueue.Dequeue());
            m_isShowing = true;
            m_dialogUI.ShowRewardItemDialog(data);
        }
        else
        {
            m_isShowing = false;
            m_dialogUI.HideDialog();
        }

    }

}
