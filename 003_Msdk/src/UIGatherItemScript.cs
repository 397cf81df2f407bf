/// <summary>
/// Drives one row of a collection-style activity list. The constructor finds the child widgets and
/// wires the Get and Go buttons to ActivityMixSysManager; both handlers read m_localData, m_jumpSys
/// and dialogType when clicked, not when wired. setData stores a table row, writes the description,
/// and refreshes the row. refreshState then picks which of the done sprite, Get button and Go
/// button is visible. showItems rebuilds the icon strip: the required items, then an arrow, then
/// the rewards. Each icon shows a tip while pressed and hides it on release.
/// </summary>
public class UIGatherItemScript
{
    /// <summary>
    /// Parent object passed to the tips manager when a tip is shown.
    /// </summary>
    private UnityEngine.GameObject Root;
    private UILabel Label_Description;
    private UIButton Button_Get;
    private UIButton Button_Go;
    private UISprite Sprite_Complete;
    private UnityEngine.GameObject Con_Item;

    /// <summary>
    /// m_items and m_itemObjs are parallel: entry i of one belongs to entry i of the other, and
    /// showTips relies on that pairing.
    /// </summary>
    private System.Collections.Generic.List<ItemNormalData> m_items;
    private System.Collections.Generic.List<UnityEngine.GameObject> m_itemObjs;

    private GameClient.SGatherItemTable m_localData;

    /// <summary>
    /// Cleared and refilled in place by setData; it holds at most one system, parsed from
    /// c_jumpSys_.
    /// </summary>
    private System.Collections.Generic.List<GameClient.ELimitSystemType> m_jumpSys;
    /// <summary>
    /// Starts as Null and is overwritten only when c_jumpTalk_ is non-empty, so a row without it
    /// keeps the previous row's value.
    /// </summary>
    private ActivityShowDialogType dialogType;

    public UIGatherItemScript(UnityEngine.GameObject obj, UnityEngine.GameObject root)
    {
        Root = root;
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(obj, "Label_Description");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(obj, "Button_Get");
        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(obj, "Button_Go");
        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(obj, "Sprite_Complete");
        Con_Item = TGCommonFunc.GetGameObjectByName(obj, "Con_Item");
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, delegate(UnityEngine.GameObject btn)
        {
            ActivityMixSysManager.getInstance().ClickGetReward(m_localData.guid_);
        }, UIButtonMsg.Trigger.OnClick, AudioType.AT_Click);
        m_jumpSys = new System.Collections.Generic.List<GameClient.ELimitSystemType>();
        dialogType = ActivityShowDialogType.Null;
        TGCommonFunc.AddBtnMsg(Button_Go.gameObject, delegate(UnityEngine.GameObject btn)
        {
            ActivityMixSysManager.getInstance().ClickChangeSys(m_jumpSys, dialogType);
        }, UIButtonMsg.Trigger.OnClick, AudioType.AT_Click);
    }

    void showTips(UnityEngine.GameObject btn)
    {
        // Finds the pressed icon by linear search and shows the tip for the matching item; an
        // unmatched object shows nothing.
        for (int i = 0; i < m_itemObjs.Count; i++)
        {
            if (btn == m_itemObjs[i])
            {
                CommonTipsManager.getInstance().showTips(Root, m_items[i], btn.transform.position, UnityEngine.Vector3.zero, true, string.Empty, 0);
                break;
            }
        }
    }

    void hideTips(UnityEngine.GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void setData(GameClient.SGatherItemTable _data)
    {
        // A null row is ignored, and the previous data, icons and jump settings stay as they were.
        if (_data != null)
        {
            m_localData = _data;
            Label_Description.text = m_localData.c_desc_;
            refreshState();
            showItems();

            m_jumpSys.Clear();
            if (m_localData != null)
            {
                if (!string.IsNullOrEmpty(m_localData.c_jumpSys_))
                {
                    // Enum.Parse is case-insensitive here and throws ArgumentException for a name
                    // that is not in the enum.
                    GameClient.ELimitSystemType system_type = (GameClient.ELimitSystemType)System.Enum.Parse(typeof(GameClient.ELimitSystemType), m_localData.c_jumpSys_, true);
                    m_jumpSys.Add(system_type);
                }
                if (!string.IsNullOrEmpty(m_localData.c_jumpTalk_))
                {
                    dialogType = (ActivityShowDialogType)System.Enum.Parse(typeof(ActivityShowDialogType), m_localData.c_jumpTalk_, true);
                }
            }
        }
    }

    public void refreshState()
    {
        // At most one widget becomes visible; a state other than the three checked below leaves
        // all three hidden.
        ActivityMixRewardState state = ActivityMixSysManager.getInstance().GetActivityStatus(m_localData.guid_);
        Sprite_Complete.gameObject.SetActive(false);
        Button_Get.gameObject.SetActive(false);
        Button_Go.gameObject.SetActive(false);
        if (state == ActivityMixRewardState.Received)
        {
            Sprite_Complete.gameObject.SetActive(true);
        }
        else if (state == ActivityMixRewardState.Complete)
        {
            Button_Get.gameObject.SetActive(true);
        }
        else if (state == ActivityMixRewardState.NotComplete)
        {
            // For an unfinished task, the Go button appears only when the table row's showGoBtn_
            // is 1.
            Button_Go.gameObject.SetActive(m_localData.showGoBtn_ == 1);
        }
    }

    void showItems()
    {
        // Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
        // during this loop and every old child is visited.
        for (int i = 0; i < Con_Item.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(Con_Item.transform.GetChild(i).gameObject);
        }
        m_items = new System.Collections.Generic.List<ItemNormalData>();
        m_itemObjs = new System.Collections.Generic.List<UnityEngine.GameObject>();
        if (m_localData != null)
        {
            int index = 0;
            System.Collections.Generic.List<GameClient.GatherItemInfo> gatherinfos_ = m_localData.getGatherInfos();
            if (gatherinfos_ != null)
            {
                for (int i = 0; i < gatherinfos_.Count; i++)
                {
                    UnityEngine.GameObject InstanceObj = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Item);
                    ItemNormalUI normalUI = new ItemNormalUI(InstanceObj);
                    ItemNormalData newData = GetItemNormalData(gatherinfos_[i]);
                    if (newData != null)
                    {
                        m_items.Add(newData);
                        m_itemObjs.Add(InstanceObj);
                        normalUI.Show(newData, string.Empty);
                        normalUI.nameShow = false;
                        // Items are spaced 100 apart. With two required items they sit at x 0 and
                        // 100, the arrow at 250, and the rewards start at 100*2+200 = 400, then
                        // 500.
                        InstanceObj.transform.localPosition = new UnityEngine.Vector3(100 * index, 0);
                        index++;
                        InstanceObj.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                        TGCommonFunc.AddBtnMsg(InstanceObj, showTips, UIButtonMsg.Trigger.OnPress, AudioType.AT_Click);
                        TGCommonFunc.AddBtnMsg(InstanceObj, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.AT_Click);// OnRelease
                    }
                }
            }
            UnityEngine.GameObject gatherObj = PubMethod.GetInstanceGObyPath("ActivityMixSys/GatherArrow", Con_Item);
            gatherObj.transform.localPosition = new UnityEngine.Vector3(100 * index + 50, 0);
            System.Collections.Generic.List<GameClient.PlayerReward> rewards_ = m_localData.getRewards();
            if (rewards_ != null)
            {
                for (int i = 0; i < rewards_.Count; i++)
                {
                    // Rewards with a count of 0 get no icon and do not advance index, so there are
                    // no gaps.
                    if (rewards_[i].reward_count_ > 0)
                    {
                        UnityEngine.GameObject InstanceObj = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Item);
                        ItemNormalUI normalUI = new ItemNormalUI(InstanceObj);
                        ItemNormalData newData = PubMethod.GetItemNormalData(rewards_[i], false, "Plan1");
                        m_items.Add(newData);
                        m_itemObjs.Add(InstanceObj);
                        normalUI.Show(newData, string.Empty);
                        normalUI.nameShow = false;
                        InstanceObj.transform.localPosition = new UnityEngine.Vector3(100 * index + 200, 0);
                        index++;
                        InstanceObj.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                        TGCommonFunc.AddBtnMsg(InstanceObj, showTips, UIButtonMsg.Trigger.OnPress, AudioType.AT_Click);
                        TGCommonFunc.AddBtnMsg(InstanceObj, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.AT_Click);
                    }
                }
            }
        }
    }
    private ItemNormalData GetItemNormalData(GameClient.GatherItemInfo data)
    {
        if (data != null)
        {
            // Reuses the reward-item builder by wrapping the gather entry as a PlayerReward; the
            // item type is narrowed to a byte.
            GameClient.PlayerReward rankData = new GameClient.PlayerReward() { reward_id_ = data.item_id_, reward_count_ = data.item_count_, reward_type_ = (byte)data.item_type_ };
            ItemNormalData newData = PubMethod.GetItemNormalData(rankData, false, "Plan1");
            if (newData != null)
            {
                // For id 0, types 15, 14 and 8 get a fixed generic icon and atlas; other types
                // keep what the builder set.
                if (data.item_id_ == 0)
                {
                    if (data.item_type_ == 15)
                    {
                        newData.UseAtlas = PubMethod.GetAtlasByAtlasName("ShareResources/Appearace_Atlas", false, false);
                        newData.ItemIcon = "shoujishizhuang";
                    }
                    else if (data.item_type_ == 14)
                    {
                        newData.UseAtlas = PubMethod.GetAtlasByAtlasName("ShareResources/Appearace_Atlas", false, false);
                        newData.ItemIcon = "shoujiyuyi";
                    }
                    else if (data.item_type_ == 8)
                    {
                        newData.UseAtlas = PubMethod.GetAtlasByAtlasName("ShareResources/Props_Atlas", false, false);
                        newData.ItemIcon = "shoujifuwen";
                    }
                }
                if (data.quality_ > 0)
                {
                    // Any positive quality gets the same background from GetQualityBGName(7, 0,
                    // false), whatever the quality value.
                    newData.QualityBgName = PubMethod.GetQualityBGName(7, 0, false);
                }
            }
            return newData;
        }
        // A null entry yields null, which showItems skips without listing it.
        return null;
    }
}
