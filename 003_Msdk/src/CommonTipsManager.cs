/*
 * Shows and hides one item tip panel for the whole game through a lazily created singleton. The
 * item-based showTips overloads all lead to the one that turns an ItemNormalData into
 * SignRewardTipsData from cost or reward info, sale price and gift-box state. That overload then
 * calls the SignRewardTipsData overload, which creates or reuses the panel. For a gift box with
 * drop contents the panel is filled but hidden, and hideTips later opens the jewel box dialog from
 * the stored values before destroying the panel.
 */
using static GameClient;
using UnityEngine;

public class CommonTipsManager
{
    private static CommonTipsManager instance = null;
    private SignRewardTips tips = null;
    private static int aa;
    /// <summary>
    /// The constructor is private and throws if an instance already exists; getInstance creates the
    /// instance on first call and returns that same object afterwards.
    /// </summary>
    private CommonTipsManager()
    {
        if (instance != null)
        {
            throw (new System.Exception(""));
        }
    }
    public static CommonTipsManager getInstance()
    {
        if (instance == null)
        {
            instance = new CommonTipsManager();
        }
        return instance;
    }

    //----------------------获得tips方式一------------------
    //显示tips的时候需要调用该接口   data: icon, name, quality      ,一般点击按钮的时候需要调用该接口
    public void showTips(GameObject parent, ItemNormalData data, Vector3 pos, Vector3 offsetPos = default(Vector3), bool useSetPos = true, string getRewardRule = "", int itemCount = 0)
    {
        SignRewardTipsData d = new SignRewardTipsData();

        DropTipsInfoData drop = new DropTipsInfoData();

        if (data.Costype > 0) //用cost信息初始化
        {
            drop = PubMethod.GetDropInfoData(data.ItemId, (ECostType)data.Costype, itemCount);
            // PET cost items become REWARD_PET, and every other cost type becomes REWARD_ITEM.
            d.m_type = (RewardType)(data.Costype == (int)ECostType.PET ? (int)RewardType.REWARD_PET : (int)RewardType.REWARD_ITEM);
        }
        else  //用reward信息初始化
        {
            drop = PubMethod.GetDropInfoData(data.ItemId, (ERewardType)data.RewardType, "", itemCount);
            // ROBOT_PET maps to REWARD_PET, ROBOT_EQUIP to REWARD_EQUIP, and every other reward
            // type to REWARD_ITEM.
            d.m_type = (RewardType)(data.RewardType == (int)ERewardType.ROBOT_PET ? (int)RewardType.REWARD_PET :
                data.RewardType == (int)ERewardType.ROBOT_EQUIP ? (int)RewardType.REWARD_EQUIP : (int)RewardType.REWARD_ITEM);
        }

        // Without drop info no tip is shown, and the current panel is left as it is.
        if (drop == null)
            return;

        d.m_haveCount = drop.HaveCount;
        d.m_needLevel = drop.NeedLevel;
        d.m_rewardInfo = drop.BottomDes;
        // An empty price gives 0; any other SalePrice must be a plain integer string, since
        // int.Parse throws on anything else.
        d.m_money = string.IsNullOrEmpty(drop.SalePrice) ? 0 : int.Parse(drop.SalePrice);
        d.m_getRewardRule = getRewardRule;
        d.ItemNormalData = drop.NormalData;
        d.m_position = pos;
        d.m_positionOffset = offsetPos;

        // Gift boxes also carry their drop id and box description, so hideTips can later open the
        // jewel box dialog.
        d.m_bJewelBox = (PubMethod.GetEItemTypeBySId(data.ItemId) == (int)EItemType.GIFT_BOX);
        d.m_DropId = PubMethod.GetDropIdBySID(data.ItemId);
        if (d.m_bJewelBox)
        {
            d.m_JewelBoxTips = GameClient.game_client_.getItemData((ushort)data.ItemId).sitem_data_.showBoxTipsDesc_;
        }
        showTips(parent, d, useSetPos);
    }

    /// <summary>
    /// useSetPos false sets the panel's local position to zero instead of placing it at a click
    /// point.
    /// </summary>
    public void showTips(GameObject parent, ItemNormalData data)
    {
        showTips(parent, data, Vector3.zero, Vector3.zero, false);
    }

    /// <summary>
    /// Places the tip at the clicked object's world position and passes haveCount on as the item
    /// count for the drop info.
    /// </summary>
    public void showTips(GameObject parent, ItemNormalData data, GameObject clickGo, int haveCount = 0)
    {
        showTips(parent, data, clickGo.transform.position, Vector3.zero, true, "", haveCount);
    }

    public void showTips(GameObject parent, ItemNormalData data, GameObject clickGo, CommonTipsDesc.eShowMode showMode)
    {
        showTips(parent, data, clickGo);
    }

    /// <summary>
    /// The screens a tip is opened from (the recharge screen's VIP items name NormalSysUI); a tip
    /// shows alike from each.
    /// </summary>
    public enum TipGroupType
    {
        NormalSysUI,
    }

    public void showTips(GameObject parent, ItemNormalData data, GameObject clickGo, TipGroupType group)
    {
        showTips(parent, data, clickGo);
    }
    //--------------------获得tips方式二-------------------------
    public void showTips(GameObject parent, SignRewardTipsData data, bool useSetPos)
    {
        // The gameObject == null check also catches a panel whose GameObject Unity has already
        // destroyed, so a fresh panel is built under parent.
        if (tips == null || tips.gameObject == null)
        {
            tips = new SignRewardTips(parent);
        }
        if (data.m_bJewelBox)
        {
            var items = GameClient.game_client_.getAllDropItemCell(data.m_DropId);

            // A gift box with no drop items is shown as an ordinary tip, with m_bJewelBox cleared
            // first.
            if (items == null || items.Count <= 0)
            {
                data.m_bJewelBox = false;
            }
            else
            {
                tips.SetJewelBox(data.m_bJewelBox);
                tips.SetDropId(data.m_DropId);
                tips.SetItemName(data.ItemNormalData.ItemName, data.m_JewelBoxTips);

                // The panel is filled with box values and then hidden, and no SignRewardTipsData
                // is set; hideTips reads these values to open the jewel box dialog.
                NoShowTips();
                return;
            }
        }
        tips.SetSignRewardTipsData(data);
        if (!useSetPos)
        {
            tips.gameObject.transform.localPosition = Vector3.zero;
        }
    }
    //隐藏tips不是destroy而是设为不激活
    private void NoShowTips()
    {
        if (tips == null || tips.gameObject == null)
            return;
        tips.gameObject.SetActive(false);
    }
    //-------------------隐藏tips方式-------------------------
    //隐藏tips
    public void hideTips()
    {
        if (tips == null || tips.gameObject == null)
            return;
        // Only a jewel box panel opens the dialog, using the drop id and names that showTips
        // stored.
        if (tips.m_JewelBox)
        {
            JewelBoxDialog.GetInstance().SetDropId(tips.m_DropId);
            JewelBoxDialog.GetInstance().SetTiltStr(tips.m_ItemName, tips.m_BoxTipsStr);

            JewelBoxDialog.GetInstance().Open();
        }

        // The reference is cleared together with the destroy, so the next showTips builds a new
        // panel.
        GameObject.Destroy(tips.gameObject);
        tips = null;
    }
}
