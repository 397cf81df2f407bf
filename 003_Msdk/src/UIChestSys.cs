/*
 * View of the senior chest window: it binds the panel's labels, button and reward area, shows
 * cost, remaining opens, countdown and reward pool, and runs the open flow. setData keeps the
 * ChestData passed in, which is the same object ChestSysMgr changes, then refreshes affordability,
 * rebuilds the reward icons and updates the cost and count labels. ChestSysMgr calls update once
 * per second with the seconds left. Open checks remaining time, then the daily count against VIP
 * level, then the skip flag and affordability, and either sends the buy command or shows a dialog.
 * Pressing a reward icon shows its tip, and releasing it hides the tip.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class UIChestSys
{
    UILabel m_countdown;
    public Transform ChestObj;
    /// <summary>
    /// The parent transform given at construction; tips are attached under it.
    /// </summary>
    private Transform m_root;
    UIButton Button_Open;
    GameObject Con_Item;
    ChestData localData;
    UISprite m_iconSprite;
    UILabel m_iconLable;
    UILabel m_openNum;
    /// <summary>
    /// Counts clicks on the confirmation checkbox; an odd count means "skip the dialog next time".
    /// </summary>
    int m_toggleClickNum = 0;
    UILabel m_box;

    /// <summary>
    /// Parallel to the children of Con_Item: showTips uses a child's index to pick its entry here.
    /// </summary>
    List<ItemNormalData> items;

    /// <summary>
    /// Green when opens remain, red when none are left; channels are scaled from 0-255 to 0-1.
    /// </summary>
    Color greenColor = new Color(90.0f / 255, 1, 125.0f / 255);
    Color redColor = new Color(1, 58.0f / 255, 169.0f / 255);
    /// <summary>
    /// Last value passed to update; it stays 0 until update has run once, and Open treats 0 as a
    /// closed activity.
    /// </summary>
    private int m_leftTime;
    public UIChestSys(Transform _go, Transform _parent)
    {
        m_root = _parent;
        ChestObj = _go;
        m_countdown = TGCommonFunc.GetComponentByName<UILabel>(_go.gameObject, "Label_TimeCountDown");
        Button_Open = TGCommonFunc.GetComponentByName<UIButton>(_go.gameObject, "Button_Open");
        GameObject reword = TGCommonFunc.GetGameObjectByName(_go.gameObject, "Reword");
        Con_Item = TGCommonFunc.GetGameObjectByName(reword, "Con_Item");
        GameObject currency = TGCommonFunc.GetGameObjectByName(_go.gameObject, "Currency");
        m_iconSprite = TGCommonFunc.GetComponentByName<UISprite>(currency, "Sprite");
        m_iconLable = TGCommonFunc.GetComponentByName<UILabel>(currency, "Label");
        GameObject openNum = TGCommonFunc.GetGameObjectByName(_go.gameObject, "OpenNum");
        m_openNum = TGCommonFunc.GetComponentByName<UILabel>(openNum, "NumLabel");
        GameObject Container = TGCommonFunc.GetGameObjectByName(ChestObj.gameObject, "BG");
        m_box = TGCommonFunc.GetComponentByName<UILabel>(Container, "Box");
        // The open handler is attached once, here in the constructor.
        TGCommonFunc.AddBtnMsg(Button_Open.gameObject, Open, UIButtonMsg.Trigger.OnClick, AudioType.Com);
        m_box.text = "高级宝箱";
    }

    void showTips(GameObject btn)
    {
        // Finds the pressed icon's position among the children and shows the tip for the item at
        // the same index in items.
        for (int i = 0; i < Con_Item.transform.childCount; i++)
        {
            if (Con_Item.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(m_root.gameObject, items[i], btn.transform.position, Vector3.zero, true);
                break;
            }

        }
    }
    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void setData(ChestData _data)
    {
        // refreshState must run before any click, since Open reads the isOpen flag it sets rather
        // than checking the balance again.
        localData = _data;
        ChestObj.gameObject.SetActive(true);
        refreshState();
        showItems();
        Flash();
    }

    public void refreshState()
    {
        Button_Open.gameObject.SetActive(true);

        // Uses greater-or-equal: a cost of 50 coins with 50 coins held counts as affordable; a
        // cost type other than diamond or coin always gives false.
        if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_DIAMOND && GameClient.game_client_.player_.money_ >= localData.chestCost.num)
        {
            localData.isOpen = true;
        }
        else if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_COIN && GameClient.game_client_.player_.coin_ >= localData.chestCost.num)
        {
            localData.isOpen = true;
        }
        else
        {
            localData.isOpen = false;
        }
    }

    private void showItems()
    {
        if (Con_Item != null)
        {
            // Clears the previous icons before rebuilding; the list below is also replaced,
            // keeping icons and items aligned by index.
            for (int i = 0; i < Con_Item.transform.childCount; i++)
            {
                Transform t = Con_Item.transform.GetChild(i);
                if (t != null)
                {
                    Transform.Destroy(t.gameObject);
                }
            }
            items = new List<ItemNormalData>();
            List<ChestPoolData> pool = null;

            // The pool is looked up by groupID, which ChestSysMgr sets equal to the cost id.
            if (localData != null)
                pool = ChestPoolDataDataMap.getGroupDataById(localData.groupID);
            if (localData != null && pool != null)
            {
                for (int j = 0; j < pool.Count; j++)
                {
                    if (pool[j] != null)
                    { 

                        GameObject itemcopy = PubMethod.GetInstanceGObyPath("ChestSys/ChestRewardItemPrefab", Con_Item.gameObject);
                        if (itemcopy != null)
                        {
                            ItemNormalUI itemui = new ItemNormalUI(itemcopy);
                            ItemNormalData data = PubMethod.GetItemNormalData(pool[j].item, false, "Plan1");

                            items.Add(data);
                            itemui.Show(data, string.Empty);
                            itemui.nameShow = false;

                            // Icons are placed 100 units apart by hand; the grid's repositionNow
                            // flag then re-lays them out on its next update.
                            itemcopy.transform.localPosition = new Vector3(100 * j, 0, 0f);
                            itemcopy.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                            // Press shows the tip and release hides it, so the tip stays visible
                            // only while the icon is held.
                            TGCommonFunc.AddBtnMsg(itemcopy, showTips, UIButtonMsg.Trigger.OnPress, AudioType.Com);
                            TGCommonFunc.AddBtnMsg(itemcopy, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.Com);
                        }
                    }

                }
            }
            Con_Item.GetComponent<UIGrid>().repositionNow = true;
        }

    }

    public void Flash()
    {
        if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_DIAMOND)
        {
            m_iconLable.text = localData.chestCost.num.ToString();
            m_iconSprite.spriteName = "diamond";
        }
        else if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_COIN)
        {
            m_iconLable.text = localData.chestCost.num.ToString();
            m_iconSprite.spriteName = "coin";
        }
        // Example: 0 opens left with a maximum of 3 shows "0/3" in red; 2 left shows "2/3" in
        // green.
        if (localData.openNum == 0)
        {
            m_openNum.color = redColor;
        }
        else
        {
            m_openNum.color = greenColor;
        }
        m_openNum.text = string.Format("{0}/{1}", localData.openNum, localData.MaxNum);
    }

    public ChestData getData()
    {
        return localData;
    }

    public void update(int _leftTime)
    {
        // Skipped while the panel is hidden, so m_leftTime keeps its last value until the panel is
        // shown again.
        if (ChestObj == null || ChestObj.gameObject.activeSelf == false )
        {
            return;
        }
        m_leftTime = _leftTime;
        TimeSpan ts = TimeSpan.FromSeconds(_leftTime);

        // Example: 3725 seconds gives "01:02:05" after the color tag; 90061 seconds gives one day
        // and shows "01天01:01:01".
        if (ts.Days == 0)
        {
            m_countdown.text = string.Format("倒计时" + "[32ffd1]" + ":{0}:{1}:{2}", ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }
        else
        {
            m_countdown.text = string.Format("倒计时" + "[32ffd1]" + ":{0}" + "天" + "{1}:{2}:{3}", ts.Days.ToString("D2"), ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }

    }

    public void Hide()
    {
        // Only hides the panel; the object and its data stay for the next setData.
        ChestObj.gameObject.SetActive(false);
    }

    public void Destory()
    {
        m_root = null;
        m_countdown = null;
        Button_Open = null;
        Con_Item = null;
        localData = null;
        items = null;
        if (null != ChestObj)
        {
            GameObject.Destroy(ChestObj.gameObject);
            ChestObj = null;
        }

    }
    /// <summary>
    /// Checks run in order: activity time, then daily count against the VIP requirement, then the
    /// skip flag, then affordability.
    /// </summary>
    public void Open(GameObject _go)
    {
        if (m_leftTime<=0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("该活动已关闭！");
            return;
        }
        // With no opens left, a VIP level below the requirement leads to the VIP prompt; at or
        // above it, the player only gets the used-up message.
        if (localData.openNum == 0 && GameClient.game_client_.player_.player_vip_level_ < localData.chestCost.vipLevel)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty, "取 消", "前 往");
            return;
        }

        if (localData.openNum == 0 && GameClient.game_client_.player_.player_vip_level_ >= localData.chestCost.vipLevel)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("今日次数已经用完，请明天再来。");
            return;
        }
        // Set from the confirmation checkbox; skips both the dialog and the affordability check.
        if (localData.isNotShowDialog == true)
        {
            EldaRaCore.HandleGMCmd("buySeniorChest");
            return;
        }
        string str = "";
        // The cost amount, currency sprite name and texts are joined with '|' into one string for
        // the tip dialog; for any other currency the string stays empty.
        if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_DIAMOND)
        {
            str = localData.chestCost.num + "|diamond|，开启宝箱？|下次抽取不在提示";

        }
        else if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_COIN)
        {
            str = localData.chestCost.num + "|coin|，开启宝箱？|下次抽取不在提示";
        }
        // Uses the affordability result computed at the last setData, not the current balance.
        if (localData.isOpen == true)
        {
            PublicDialogSys.GetInstance().ShowTipDialog
                (str,
            (DialogEventType type, object para) =>
            {
                if (type == DialogEventType.RightBtn)
                {
                    PublicDialogSys.GetInstance().HideTipDialog();
                    EldaRaCore.HandleGMCmd("buySeniorChest");
                }
                else if (type == DialogEventType.CloseBtn || type == DialogEventType.LeftBtn)
                {
                    PublicDialogSys.GetInstance().HideTipDialog();
                }
                else if (type == DialogEventType.ToggleBtn)
                {
                    // The counter lives on this view, so one click sets the skip flag, a second
                    // click clears it, a third sets it again.
                    m_toggleClickNum++;
                    if (m_toggleClickNum % 2 != 0)
                    {
                        localData.isNotShowDialog = true;
                    }
                    else
                    {
                        localData.isNotShowDialog = false;
                    }
                    
                }
            },
            TextDialogType.BuyPlayPoint);
        }
        else if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_DIAMOND)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
        }
        else if (localData.chestCost.rewardType == GameClient.ECostType.ECostType_COIN)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
        }
    }
}
