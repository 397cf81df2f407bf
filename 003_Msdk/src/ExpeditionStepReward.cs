/*
 * Turns a server PlayerReward into icon, atlas, background and name strings plus a count for
 * display, choosing the fields by reward type.
 */
using UnityEngine;
using TG;

public class ExpeditionStepReward
{
    public string m_itemIcon;

    public string m_itemAtlas;

    public string m_itemBack;
  
    public string m_itemName;

    public int m_itemCount;

    public ExpeditionStepReward(GameClient.PlayerReward reward)
    {
        // The count is set first, so it stays filled even when the item lookup below fails.
        m_itemCount = (int)reward.reward_count_;
        Debug.Log("m_itemCount:  " + m_itemCount);

        switch ((GameClient.ERewardType)reward.reward_type_)
        {
            case GameClient.ERewardType.REWARD_ITEM:
                // The item ID is narrowed to ushort before the lookup. When no item is found, the
                // error is logged and the icon, atlas and name stay null.
                GameClient.ItemData item = GameClient.game_client_.getItemData((ushort)reward.reward_id_);
                if (item != null)
                {
                    m_itemIcon = item.itemIcon_;
                    m_itemAtlas = item.itemAtlas_;
                    m_itemName = item.itemName_;
                    Debug.Log("m_itemIcon:  " + m_itemIcon);
                    Debug.Log("m_itemAtlas:  " + m_itemAtlas);
                    Debug.Log("m_itemName:  " + m_itemName);
                }
                else
                {
                    EldaRaCore.LogError(string.Format("EldaRaCore.game_client_.getItemData({0})", reward.reward_id_));
                    return;
                }
                break;

            // Diamonds and gold use fixed icons from the shared atlas with a White background.
            // Items leave the background null, and any other reward type leaves all strings null.
            case GameClient.ERewardType.REWARD_STAR:          // 钻石
                m_itemIcon = "diamond";
                m_itemAtlas = "ShareResources/Share_Atlas";
                m_itemName = "钻石";
                m_itemBack = "White";
                Debug.Log("钻石");
                break;

            case GameClient.ERewardType.REWARD_GOLD:          // 金币
                m_itemIcon = "GoldIcon";
                m_itemAtlas = "ShareResources/Share_Atlas";
                m_itemName = "金币";
                m_itemBack = "White";
                Debug.Log("金币");
                break;
        }
    }
}
