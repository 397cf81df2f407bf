/*
 * Drives a charge (top-up) screen and its VIP privilege page under one UI root object. The
 * constructor finds each widget by child name and wires the buttons so that clicks are forwarded
 * to an IChargeCallBack; the caller then pushes data back in through Freshen, ShowPriority and
 * ShowCurrentContent. ShowCurrentContent rebuilds the numbered privilege rows for one level, sets
 * the previous and next arrows, and calls ShowCurVipItems to fill a pooled grid of reward items.
 * ChargeItemPrefab binds one charge option's data to a row, and ChargeItemInfo and VipPriority
 * hold plain data. Destroy drops the references, so no other method may run after it.
 */
using UnityEngine;
using Protocol;
using ProtoTable;
using static GameClient;
using System;
using System.Collections.Generic;
using Network;
using Games.GlobeDefine;

/// <summary>
/// Holds the widget references for one screen instance; they are looked up once in the constructor
/// and then only read or refilled.
/// </summary>
public class ChargesysUI
{
    /// <summary>
    /// Receives every user action from this screen; this class does not act on charges itself and
    /// only forwards clicks.
    /// </summary>
    private IChargeCallBack m_callBack;

    private GameObject m_sysGo;

    private GameObject m_listParent;

    /// <summary>
    /// Shows the current level; Freshen sets its LabelText and raises Refresh, while m_after is set
    /// through text.
    /// </summary>
    private UISpriteLabel m_before;

    private UISpriteLabel m_after;

    private UILabel m_cost;

    private UILabel m_expLable;

    private UISlider m_exp;

    /// <summary>
    /// Parent of the privilege description rows; ShowCurrentContent clears and refills it for each
    /// level shown.
    /// </summary>
    private UIGrid Grid ;

    /// <summary>
    /// Charge option rows, built once by FreshenCallBack and later updated in place by matching Id.
    /// </summary>
    List<ChargeItemPrefab> m_chargeUIList;

    /// <summary>
    /// Set after the first build of charge rows, so later calls update the existing rows instead of
    /// instantiating duplicates.
    /// </summary>
    private bool initItem = false;
    #region 特权右移
    private GameObject m_Vip_Priority;
    private GameObject panel_content;
    private GameObject m_vipLogo1;
    private GameObject m_vipLogo2;
    private UISpriteLabel m_spriteLable_Left;
    private UISpriteLabel m_spriteLabel_Right;
    private UISpriteLabel m_spriteLable_Last;
    private UISpriteLabel m_spriteLable_Next;

    private GameObject m_chargePanel;
    private UILabel m_btnLabel;
    private GameObject m_lastBtn;
    private GameObject m_nextBtn;

    private UIGrid m_vipGrid;
    private UIScrollView m_scrollView;

    /// <summary>
    /// Pool of reward item widgets for the VIP shop group; it only grows, and slots beyond the
    /// current group's size are hidden rather than destroyed.
    /// </summary>
    List<ItemNormalUI> m_vipItems;

    private UILabel m_originalPriceLabel;
    private UILabel m_presentPriceLabel;

    private GameObject m_vipItemPanel;
    #endregion

    private BoxCollider2D m_buyBtnCollider;
    private UISprite m_buyButtonSprite;
    private UIButton m_buyButton;
    GameObject m_btnCharge = null;

    private GameObject m_nextVipInfo; //提示下一级VIP需要充值信息
    public ChargesysUI(GameObject sysGo, IChargeCallBack callBack)
    {
        m_callBack = callBack;
        m_sysGo = sysGo;

        m_chargeUIList = new List<ChargeItemPrefab>();

        // Widgets are located by child name, so renaming an object in the prefab breaks the
        // matching lookup here.
        m_chargePanel = TGCommonFunc.GetGameObjectByName(m_sysGo, "ChargePanel");

        m_listParent = TGCommonFunc.GetGameObjectByName(m_sysGo, "Panel_chargeItemList");

        m_before = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_sysGo, "SpriteLable_before");

        m_after = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_sysGo, "SpriteLable_after");

        m_cost = TGCommonFunc.GetComponentByName<UILabel>(m_sysGo, "Label_chargeMoney");

        m_expLable = TGCommonFunc.GetComponentByName<UILabel>(m_sysGo, "Label_exp");

        m_exp = TGCommonFunc.GetComponentByName<UISlider>(m_sysGo, "ExpSlider");

        GameObject btn = TGCommonFunc.GetGameObjectByName(m_sysGo, "Button_priority");

        m_btnLabel = TGCommonFunc.GetComponentByName<UILabel>(btn, "Label");

        // The same button switches between the privilege view and the charge view; OnPriority
        // decides which one based on the manager's state.
        TGCommonFunc.AddBtnMsg(btn, OnPriority);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_sysGo, "Charge_CloseBtn"), OnClose);
        #region 特权右移
        m_Vip_Priority = TGCommonFunc.GetGameObjectByName(m_sysGo, "Vip_ShowPriority");

        // Both arrow buttons share one handler, which tells them apart by GameObject name.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "Button_LastVipLevel"), ShowLastOrNextContent);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "Button_NextVipLevel"), ShowLastOrNextContent);
        panel_content = TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "Panel_Content");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(panel_content, "Grid");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_Vip_Priority, "Panel_Content");
        m_vipLogo1 = TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "VIPLogo1");
        m_vipLogo2 = TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "VIPLogo2");
        m_spriteLable_Left = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_Vip_Priority, "SpriteLable_Left");
        m_spriteLabel_Right = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_Vip_Priority, "SpriteLable_Right");
        m_spriteLable_Last = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_Vip_Priority, "SpriteLable_Last");
        m_spriteLable_Next = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_Vip_Priority, "SpriteLable_Next");
        m_nextBtn = TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "Button_NextVipLevel");
        m_lastBtn = TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "Button_LastVipLevel");
        m_vipGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_Vip_Priority, "ItemList");
        m_vipItems = new List<ItemNormalUI>();
        m_originalPriceLabel = TGCommonFunc.GetComponentByName<UILabel>(m_Vip_Priority, "Label_OriginalPrice");
        m_presentPriceLabel = TGCommonFunc.GetComponentByName<UILabel>(m_Vip_Priority, "Label_PresentPrice");

        GameObject buyBtn = TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "Button_Buy");
        m_buyBtnCollider = buyBtn.GetComponent<BoxCollider2D>();
        m_buyButtonSprite = TGCommonFunc.GetComponentByName<UISprite>(buyBtn, "Background");
        m_buyButton = buyBtn.GetComponent<UIButton>();

        // The buy action carries no level, so the callback must know which group is on display.
        TGCommonFunc.AddBtnMsg(buyBtn, delegate(GameObject go)
        {
            m_callBack.OnBuyVipItems();
        });


        m_vipItemPanel = TGCommonFunc.GetGameObjectByName(m_Vip_Priority, "VipItemPanel");
        #endregion
        // After these toggles the charge button ends active and the charge item list parent ends
        // hidden.
        m_btnCharge = TGCommonFunc.GetGameObjectByName(m_sysGo, "Button_Charge");
        m_btnCharge.SetActive(false);
        m_listParent.SetActive(false);
        m_btnCharge.SetActive(true);
        TGCommonFunc.AddBtnMsg(m_btnCharge, OnCharge);

        // The rule button ends hidden and its handler does nothing.
        GameObject BtnRule = TGCommonFunc.GetGameObjectByName(m_sysGo, "Btn_Rule");
        BtnRule.SetActive(true);
        BtnRule.SetActive(false);
        TGCommonFunc.AddBtnMsg(BtnRule, delegate(GameObject btngo)
            {
            });

        m_nextVipInfo = TGCommonFunc.GetGameObjectByName(m_sysGo, "NextVipInfo");
    }

    /// <summary>
    /// Updates the progress bar and the level labels. Example: charged 300 against a required 500
    /// gives "300/500", a slider value of 0.6 and a remaining cost of "200"; charged 600 against
    /// 500 shows a cost of "0". infoList is not read here.
    /// </summary>
    public void Freshen(int vipLv, long charged_money_, int need_allMoney, List<ChargeItemInfo> infoList)
    {
        #region 特权右移

        m_expLable.text = charged_money_ + "/" + need_allMoney;

        // Casting need_allMoney to float makes this a floating-point division, so 300 / 500 yields
        // 0.6 instead of the 0 that integer division would give.
        m_exp.value = (float)(charged_money_ / (float)need_allMoney);
        if (need_allMoney >= charged_money_)
        {
            m_cost.text = (need_allMoney - charged_money_).ToString();
        }
        else
        {
            m_cost.text = 0.ToString();
        }

        m_before.LabelText = vipLv.ToString();
        m_before.Refresh = true;
        // At level 15 the next-level hint is hidden, but the after label is still set to vipLv +
        // 1.
        if (vipLv == 15)
        {
            m_nextVipInfo.SetActive(false);
        }
        else
        {
            m_nextVipInfo.SetActive(true);
        }
        m_after.text = (vipLv + 1).ToString();
        #endregion

    }

    /// <summary>
    /// Performs the same update as Freshen and also builds or refreshes the charge rows; obj is the
    /// template instantiated once per row, and a null obj returns before any widget changes.
    /// _params holds the level, the charged amount, the required amount and the item list, in that
    /// order; each number is parsed from its ToString, so boxed numbers and numeric strings both
    /// work.
    /// </summary>
    void FreshenCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        int vipLv = int.Parse(_params[0].ToString());
        long charged_money_ = long.Parse(_params[1].ToString());
        int need_allMoney = int.Parse(_params[2].ToString());
        // The as cast yields null for a value of the wrong type, and the row handling below is
        // then skipped.
        List<ChargeItemInfo> infoList = _params[3] as List<ChargeItemInfo>;
        #region 特权右移

        m_expLable.text = charged_money_ + "/" + need_allMoney;

        m_exp.value = (float)(charged_money_ / (float)need_allMoney);
        if (need_allMoney >= charged_money_)
        {
            m_cost.text = (need_allMoney - charged_money_).ToString();
        }
        else
        {
            m_cost.text = 0.ToString();
        }

        m_before.LabelText = vipLv.ToString();
        m_before.Refresh = true;
        // Unlike Freshen, level 15 leaves the next-level hint visible and keeps the after label at
        // 15.
        if (vipLv == 15)
        {
            m_after.text = vipLv.ToString();
        }
        else
        {
            m_after.text = (vipLv + 1).ToString();
        }
        #endregion
        if (infoList != null)
        {
            // On the first call this builds one row per info entry, names it "chargeItem" plus its
            // Id, and passes on the index so the row can pick its effect.
            if (!initItem)
            {
                for (int i = 0; i < infoList.Count; i++)
                {
                    GameObject no = (GameObject)GameObject.Instantiate(obj);

                    PubMethod.DefineChildPosition(no, m_listParent);

                    // Every row sends the same OnCharge(0) as the main button, so the callback is
                    // not told which row was pressed.
                    TGCommonFunc.AddBtnMsg(no, OnCharge);
                    no.name = "chargeItem" + infoList[i].Id;
                    ChargeItemPrefab chargeItem = new ChargeItemPrefab(no, infoList[i], i);
                    m_chargeUIList.Add(chargeItem);
                }

                initItem = true;
            }
            else
            {
                // Later calls update the rows whose Id matches; rows with no matching entry keep
                // their old data, and entries with no row get none.
                for (int i = 0; i < infoList.Count; i++)
                {
                    for (int j = 0; j < m_chargeUIList.Count; j++)
                    {
                        if (infoList[i].Id == m_chargeUIList[j].m_Id)
                        {
                            m_chargeUIList[j].FreshenItemData(infoList[i]);
                        }
                    }
                }
            }
        }
        // Resets the scroll position and asks the grid to lay out again on its next update.
        m_listParent.GetComponent<UIScrollView>().ResetPosition();
        m_listParent.GetComponent<UIGrid>().repositionNow = true;
    }

    private void OnCharge(GameObject go)
    {
        // Always passes 0; no amount or item is selected here.
        m_callBack.OnCharge(0);
    }

    private void OnPriority(GameObject go)
    {
        // When the manager reports that the privilege page is already shown, the button acts as a
        // charge button; otherwise it requests the privilege page.
        if (TChargeSysMgr.GetInstance().bShowPriority)
        {
            m_callBack.OnCharge(0);
        }
        else
        {
            m_callBack.OnPriority();
        }
    }

    private void OnClose(GameObject go)
    {
        m_callBack.OnClose();
    }
    #region 特权右移
    private void ShowLastOrNextContent(GameObject _go)
    {
        // Matches the exact button name, and any other name, including a renamed last-level
        // button, is treated as next.
        if (_go.name == "Button_LastVipLevel")
        {
            Debug.Log("last");
            m_callBack.OnPageUpDown(EPageUpDown.last);
        }
        else
        {
            Debug.Log("next");
            m_callBack.OnPageUpDown(EPageUpDown.next);
        }
    }
    /// <summary>
    /// Swaps between the privilege page and the charge panel, hides the charge button on the
    /// privilege page, and relabels the toggle button to match.
    /// </summary>
    public void ShowPriority(bool showPriority)
    {
        if (showPriority)
        {
            m_Vip_Priority.SetActive(true);
            m_chargePanel.SetActive(false);
            m_btnCharge.SetActive(false);
            m_btnLabel.text = "储 值";
        }
        else
        {
            m_Vip_Priority.SetActive(false);
            m_chargePanel.SetActive(true);
            m_btnCharge.SetActive(true);
            m_btnLabel.text = "查看特权";
        }
    }
    /// <summary>
    /// Shows the privileges and reward items for one level. canBuy sets the buy button's collider,
    /// sprite and state together, so the button both looks and acts disabled or enabled. If
    /// getSVipFunc returns -1, the labels and rows are left as they were, but the reward items are
    /// still refreshed for vip.
    /// </summary>
    public void ShowCurrentContent(int vip, bool canBuy)
    {
        if (!canBuy)
        {
            m_buyBtnCollider.enabled = false;
            m_buyButtonSprite.spriteName = "button1_0";
            // All four state sprites get the same name, so hovering or pressing cannot bring back
            // an enabled look.
            m_buyButton.normalSprite = m_buyButton.disabledSprite = m_buyButton.pressedSprite = m_buyButton.hoverSprite =  "button1_0";
            m_buyButton.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            m_buyBtnCollider.enabled = true;
            m_buyButtonSprite.spriteName = "button1";
            m_buyButton.normalSprite = m_buyButton.disabledSprite = m_buyButton.pressedSprite = m_buyButton.hoverSprite = "button1";
            m_buyButton.SetState(UIButtonColor.State.Normal, true);
        }
        List<SVipFunc> list;
        int funcCount = EldaRaCore.GetIntance().getSVipFunc(vip, out list);
        if (funcCount != -1)
        {
            m_spriteLable_Left.text = vip.ToString();
            m_spriteLabel_Right.text = vip.ToString();
            // Level 0 or below has no previous level, so its label, logo and arrow are hidden;
            // otherwise they show vip - 1.
            if (vip <= 0)
            {
                m_spriteLable_Last.gameObject.SetActive(false);
                m_vipLogo1.SetActive(false);
                m_lastBtn.SetActive(false);
            }
            else
            {
                m_spriteLable_Last.gameObject.SetActive(true);
                m_vipLogo1.SetActive(true);
                m_lastBtn.SetActive(true);
                m_spriteLable_Last.text = (vip - 1).ToString();
            }

            List<SVipFunc> nextVipFuncs;
            // The next arrow shows only if level vip + 1 has a positive function count.
            int nextCount = EldaRaCore.GetIntance().getSVipFunc(vip + 1, out nextVipFuncs);
            if (nextCount > 0)
            {
                m_spriteLable_Next.gameObject.SetActive(true);
                m_vipLogo2.SetActive(true);
                m_nextBtn.SetActive(true);
                m_spriteLable_Next.text = (vip + 1).ToString();
            }
            else
            {
                m_vipLogo2.SetActive(false);
                m_spriteLable_Next.gameObject.SetActive(false);
                m_nextBtn.SetActive(false);
            }
            // Destroy is deferred until the end of the frame, so the old rows are hidden and
            // detached first; Reposition below then lays out only the new rows.
            for (int i = Grid.transform.childCount - 1; i >= 0; i--)
            {
                GameObject oldRow = Grid.transform.GetChild(i).gameObject;
                oldRow.SetActive(false);
                NGUITools.Destroy(oldRow);
            }
            int j = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    // Entries whose value is 0 are skipped and do not use up a row number.
                    if (list[i].vip_func_num == 0.0f)
                    {
                        continue;
                    }
                    GameObject gameObject = PubMethod.GetInstanceGObyPath("ChargeSystem/VipPriorityItem", Grid.gameObject);
                    UILabel label = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label");
                    string text = list[i].func_desc_;
                    // "##" is checked first because a text with "##" also contains "#", and
                    // replacing "#" first would insert the value twice. "##" shows the value as a
                    // percentage, so 0.5 becomes "50%"; "#" shows it as it is, for example 3. The
                    // colour tags highlight the number and then return to the row's base colour.
                    if (text.Contains("##"))
                    {
                        text = text.Replace("##", "[-][ffe957]" + list[i].vip_func_num * 100f + "%[-][e0edf3]");
                    }
                    else
                    {
                        if (text.Contains("#"))
                        {
                            text = text.Replace("#", "[-][ffe957]" + list[i].vip_func_num + "[-][e0edf3]");
                        }
                    }
                    // Rows are numbered by j, which counts only the entries shown: values 0, 2 and
                    // 0.5 give the rows "1," and "2,".
                    label.text = "[e0edf3]" + (j + 1) + "," + text;
                    j++;
                }
            }
            // Reposition lays out the new rows at once, and the scroll view is moved back to its
            // start.
            Grid.Reposition();
            m_scrollView.ResetPosition();
        }
        ShowCurVipItems(vip);
    }
    /// <summary>
    /// Callback form of ShowCurrentContent that instantiates rows from obj instead of loading a
    /// prefab by path; a null obj returns before anything changes. _params holds the level and
    /// canBuy, each parsed from its ToString.
    /// </summary>
    void ShowCurrentContentCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        int vip = int.Parse(_params[0].ToString());
        bool canBuy = bool.Parse(_params[1].ToString());
        int funcCount;
        if (!canBuy)
        {
            m_buyBtnCollider.enabled = false;
            m_buyButtonSprite.spriteName = "button1_0";
            m_buyButton.normalSprite = m_buyButton.disabledSprite = m_buyButton.pressedSprite = m_buyButton.hoverSprite = "button1_0";
            m_buyButton.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            m_buyBtnCollider.enabled = true;
            m_buyButtonSprite.spriteName = "button1";
            m_buyButton.normalSprite = m_buyButton.disabledSprite = m_buyButton.pressedSprite = m_buyButton.hoverSprite = "button1";
            m_buyButton.SetState(UIButtonColor.State.Normal, true);
        }
        List<SVipFunc> list;
        funcCount = EldaRaCore.GetIntance().getSVipFunc(vip, out list);
        if (funcCount != -1)
        {
            m_spriteLable_Left.text = vip.ToString();
            m_spriteLabel_Right.text = vip.ToString();
            if (vip <= 0)
            {
                m_spriteLable_Last.gameObject.SetActive(false);
                m_vipLogo1.SetActive(false);
                m_lastBtn.SetActive(false);
            }
            else
            {
                m_spriteLable_Last.gameObject.SetActive(true);
                m_vipLogo1.SetActive(true);
                m_lastBtn.SetActive(true);
                m_spriteLable_Last.text = (vip - 1).ToString();
            }

            // Here the next arrow shows when vip is at most the number of function entries for
            // this level, not when level vip + 1 has entries.
            if (vip <= list.Count)
            {
                m_spriteLable_Next.gameObject.SetActive(true);
                m_vipLogo2.SetActive(true);
                m_nextBtn.SetActive(true);
                m_spriteLable_Next.text = (vip + 1).ToString();
            }
            else
            {
                m_vipLogo2.SetActive(false);
                m_spriteLable_Next.gameObject.SetActive(false);
                m_nextBtn.SetActive(false);
            }
            // Object.Destroy takes effect at the end of the frame, so the child count stays fixed
            // while this loop runs.
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(Grid.transform.GetChild(i).gameObject);
            }
            int j = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    if (list[i].vip_func_num == 0.0f)
                    {
                        continue;
                    }
                    // Each row is a fresh copy of obj, placed under the grid.
                    GameObject gameObject = (GameObject)GameObject.Instantiate(obj);
                    PubMethod.DefineChildPosition(gameObject, Grid.gameObject);
                    UILabel label = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label");
                    string text = list[i].func_desc_;
                    if (text.Contains("##"))
                    {
                        text = text.Replace("##", "[-][ffe957]" + list[i].vip_func_num * 100f + "%[-][e0edf3]");
                    }
                    else
                    {
                        if (text.Contains("#"))
                        {
                            text = text.Replace("#", "[-][ffe957]" + list[i].vip_func_num + "[-][e0edf3]");
                        }
                    }
                    label.text = "[e0edf3]" + (j + 1) + "," + text;
                    j++;
                }
            }
            Grid.Reposition();
            m_scrollView.ResetPosition();
        }
        ShowCurVipItems(vip);
    }
    /// <summary>
    /// Finds the VIP shop group whose level equals vip, taking the first match. For a group with
    /// items, the pool is grown or trimmed to the group's size, each slot is filled and both prices
    /// are shown; when there is no group, or its item list is null or empty, the whole item panel
    /// is hidden.
    /// </summary>
    private void ShowCurVipItems(int vip)
    {
        List<VipShopItemGroup> itemGroupList = EldaRaCore.GetIntance().getVipShopItemGroupList();
        VipShopItemGroup drawGroup = null;
        if (itemGroupList != null)
        {
            for (int index = 0; index < itemGroupList.Count; index++)
            {
                if (itemGroupList[index].vip_level_ == vip)
                {
                    drawGroup = itemGroupList[index];
                    break;
                }
            }
        }
        if (drawGroup != null && drawGroup.vip_items_ != null && drawGroup.vip_items_.Count > 0)
        {
            m_vipItemPanel.SetActive(true);
            // Pool sizing example: with 5 widgets and 3 items, slots 3 and 4 are hidden; with 5
            // widgets and 7 items, 2 new widgets are added, each set to show its tip on press and
            // hide it on release.
            if (m_vipItems.Count < drawGroup.vip_items_.Count)
            {
                for (int index = m_vipItems.Count, count = drawGroup.vip_items_.Count; index < count; index++)
                {
                    GameObject itemUIInst = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", m_vipGrid.gameObject);
                    m_vipItems.Add(new ItemNormalUI(itemUIInst));
                    TGCommonFunc.AddBtnMsg(itemUIInst, showTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(itemUIInst, hideTips, UIButtonMsg.Trigger.OnRelease);
                }

            }
            else
            {
                for (int index = drawGroup.vip_items_.Count, count = m_vipItems.Count; index < count; index++)
                {
                    m_vipItems[index].Hide();
                }
            }

            for (int index = 0; index < drawGroup.vip_items_.Count; index++)
            {
                // A null entry leaves its slot untouched.
                if (drawGroup.vip_items_[index] != null)
                {
                    // Builds a reward record from the shop entry so the shared item-data helper
                    // can produce the icon, the count and the tip data.
                    PlayerReward item = new PlayerReward()
                    {
                        reward_count_ = drawGroup.vip_items_[index].item_count_,
                        reward_id_ = drawGroup.vip_items_[index].item_id_,
                        reward_type_ = (byte)drawGroup.vip_items_[index].item_type_,
                    };
                    ItemNormalData itemData = PubMethod.GetItemNormalData(item, false, "");
                    m_vipItems[index].Show(itemData, "");
                    m_vipItems[index].nameShow = false;
                }
            }
            m_vipGrid.Reposition();
            // The int cast drops any fractional part, so 98.6 shows as "98".
            m_originalPriceLabel.text = ((int)drawGroup.original_price_).ToString();
            m_presentPriceLabel.text = ((int)drawGroup.present_price_).ToString();
        }
        else
        {
            m_vipItemPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Callback form of ShowCurVipItems that instantiates new widgets from obj; a null obj returns
    /// at once, and _params[0] is the level, parsed from its ToString.
    /// </summary>
    void ShowCurVipItemsCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return; 
        }
        int vip = int.Parse(_params[0].ToString());
        List<VipShopItemGroup> itemGroupList = EldaRaCore.GetIntance().getVipShopItemGroupList();
        VipShopItemGroup drawGroup = null;
        if (itemGroupList != null)
        {
            for (int index = 0; index < itemGroupList.Count; index++)
            {
                if (itemGroupList[index].vip_level_ == vip)
                {
                    drawGroup = itemGroupList[index];
                    break;
                }
            }
        }
        if (drawGroup != null && drawGroup.vip_items_ != null && drawGroup.vip_items_.Count > 0)
        {
            m_vipItemPanel.SetActive(true);
            if (m_vipItems.Count < drawGroup.vip_items_.Count)
            {
                for (int index = m_vipItems.Count, count = drawGroup.vip_items_.Count; index < count; index++)
                {
                    GameObject itemUIInst = (GameObject)GameObject.Instantiate(obj);
                    PubMethod.DefineChildPosition(itemUIInst, m_vipGrid.gameObject);
                    m_vipItems.Add(new ItemNormalUI(itemUIInst));
                    TGCommonFunc.AddBtnMsg(itemUIInst, showTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(itemUIInst, hideTips, UIButtonMsg.Trigger.OnRelease);
                }

            }
            else
            {
                for (int index = drawGroup.vip_items_.Count, count = m_vipItems.Count; index < count; index++)
                {
                    m_vipItems[index].Hide();
                }
            }

            for (int index = 0; index < drawGroup.vip_items_.Count; index++)
            {
                if (drawGroup.vip_items_[index] != null)
                {
                    PlayerReward item = new PlayerReward()
                    {
                        reward_count_ = drawGroup.vip_items_[index].item_count_,
                        reward_id_ = drawGroup.vip_items_[index].item_id_,
                        reward_type_ = (byte)drawGroup.vip_items_[index].item_type_,
                    };
                    ItemNormalData itemData = PubMethod.GetItemNormalData(item, false, "");
                    m_vipItems[index].Show(itemData, "");
                    m_vipItems[index].nameShow = false;
                }
            }
            m_vipGrid.Reposition();
            m_originalPriceLabel.text = ((int)drawGroup.original_price_).ToString();
            m_presentPriceLabel.text = ((int)drawGroup.present_price_).ToString();
        }
        else
        {
            m_vipItemPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Searches the pool for the widget whose box object was pressed; a press that matches no
    /// widget shows no tip.
    /// </summary>
    private void showTips(GameObject btn)
    {
        for (int index = 0; index < m_vipItems.Count; index++)
        {
            if (m_vipItems[index].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(m_sysGo, m_vipItems[index].DialogData, btn, CommonTipsManager.TipGroupType.NormalSysUI);
                break;
            }
        }
    }
    /// <summary>
    /// Hides whatever tip is open, whichever widget was released.
    /// </summary>
    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
    #endregion

    /// <summary>
    /// Releases the charge rows and the reward widgets through their own Destroy methods and sets
    /// every reference to null, so any later call into this instance would dereference null fields.
    /// The null checks let a second call skip the lists.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;

        m_sysGo = null;

        m_listParent = null;

        m_before = null;

        m_after = null;

        m_cost = null;

        m_expLable = null;

        m_exp = null;

        Grid = null;
        #region 特权右移

        m_Vip_Priority = null;
        panel_content = null;
        m_vipLogo1 = null;
        m_vipLogo2 = null;
        m_spriteLable_Left = null;
        m_spriteLabel_Right = null;
        m_spriteLable_Last = null;
        m_spriteLable_Next = null;

        m_chargePanel = null;
        m_btnLabel = null;
        m_lastBtn = null;
        m_nextBtn = null;


        m_vipGrid = null;
        m_scrollView = null;


        m_originalPriceLabel = null;
        m_presentPriceLabel = null;

        m_vipItemPanel = null;
        #endregion
        m_buyBtnCollider = null;
        m_buyButtonSprite = null;
        m_buyButton = null;
        if (m_chargeUIList != null)
        {
            for (int i = 0; i < m_chargeUIList.Count; i++)
            {
                m_chargeUIList[i].Destroy();
            }
            m_chargeUIList.Clear();
            m_chargeUIList = null;
        }
        if (m_vipItems != null)
        {
            for (int i = 0; i < m_vipItems.Count; i++)
            {
                m_vipItems[i].Destory();
            }
            m_vipItems.Clear();
            m_vipItems = null;
        }
    }
}


/// <summary>
/// Binds one charge option to a row: the constructor looks up the row's widgets, records the Id,
/// fills in the data and attaches an effect chosen by the row's position.
/// </summary>
public class ChargeItemPrefab
{
    /// <summary>
    /// Key that FreshenCallBack uses to match refreshed data to this row.
    /// </summary>
    public int m_Id;
    UITexture m_chargeSprite;

    UILabel m_chargeCost;

    UILabel m_description;

    UISpriteLabel m_diamondsCount;

    GameObject m_tag;
    public ChargeItemPrefab(GameObject prefab, ChargeItemInfo info, int index)
    {
        m_chargeSprite = TGCommonFunc.GetComponentByName<UITexture>(prefab, "Texture_Item");

        m_chargeCost = TGCommonFunc.GetComponentByName<UILabel>(prefab, "Label_chargeCost");

        m_description = TGCommonFunc.GetComponentByName<UILabel>(prefab, "Label_description");

        m_diamondsCount = TGCommonFunc.GetComponentByName<UISpriteLabel>(prefab, "DiamondsCount");

        m_tag = TGCommonFunc.GetGameObjectByName(prefab, "Sprite_chargeTag");

        m_Id = info.Id;

        FreshenItemData(info);
        /*特效*/
        GameObject ef = PubMethod.GetInstanceGObyPath("ChargeSystem/FXU_vip_zuanshi_" + (index+1), prefab);
        ParticleRenderQSetter pqs = ef.GetComponent<ParticleRenderQSetter>();
        // The effect is given this row's texture widget to use.
        pqs.m_useTexture = m_chargeSprite;
        /*特效*/
    }

    public void FreshenItemData(ChargeItemInfo info)
    {
        // Clearing mainTexture lets the widget draw from the newly assigned material instead of a
        // texture set earlier.
        m_chargeSprite.mainTexture = null;
        m_chargeSprite.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(info.IconName);
        // The cost gets the "元" suffix, and the diamond count gets a trailing "z", so 60 becomes
        // "60z".
        m_chargeCost.text = info.Cost + "元";
        m_description.text = info.Description;
        m_diamondsCount.text = string.Format("{0}z", info.Diamonds);
        // Tag 0 hides the tag sprite; any other value, not just 1, shows it.
        if (info.Tag == 0)
        {
            m_tag.SetActive(false);
        }
        else
        {
            m_tag.SetActive(true);
        }
    }

    /// <summary>
    /// Only sets the references to null; the row's GameObject itself is not destroyed here.
    /// </summary>
    public void Destroy()
    {
        m_chargeSprite = null;

        m_chargeCost = null;

        m_description = null;

        m_diamondsCount = null;

        m_tag = null;
    }
}

/// <summary>
/// Carries one charge option; ChargeItemPrefab displays IconName, Cost, Description, Diamonds and
/// Tag, and Id links refreshed data to an existing row.
/// </summary>
public class ChargeItemInfo
{
    /// <summary>
    /// 唯一Id
    /// </summary>
    public int Id
    {
        get;
        set;
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
        get;
        set;
    }

    /// <summary>
    /// 费用
    /// </summary>
    public int Cost
    {
        get;
        set;
    }

    /// <summary>
    /// 描述
    /// </summary>
    public string Description
    {
        get;
        set;
    }

    /// <summary>
    /// tag，0则不显示，1则显示
    /// </summary>
    public int Tag
    {
        get;
        set;
    }

    /// <summary>
    /// 储值图片地址,合成图集
    /// </summary>
    public string AtlasName
    {
        get;
        set;
    }

    /// <summary>
    /// 储值对应图片
    /// </summary>
    public string IconName
    {
        get;
        set;
    }

    /// <summary>
    /// 储值对应的钻石数量【不包括首充翻倍】
    /// </summary>
    public int Diamonds
    {
        get;
        set;
    }

    /// <summary>
    /// 赠送的数量【仅首次使用】  
    /// </summary>
    public int GiveDiamonds
    {
        get;
        set;
    }

    /// <summary>
    /// 是首充还是非首充
    /// </summary>
    public bool First
    {
        get;
        set;
    }
}
#region 特权右移
/// <summary>
/// Holds per-level privilege values as plain settable integers, with no checks on them.
/// </summary>
public class VipPriority
{
    /// <summary>
    /// vip级数
    /// </summary>
    public int vipLevel
    {
        get;
        set;
    }

    /// <summary>
    /// 扫荡券
    /// </summary>
    public int mopTicketNum
    {
        get;
        set;
    }

    /// <summary>
    /// 点金
    /// </summary>
    public int point
    {
        get;
        set;
    }

    /// <summary>
    /// 点金时间奖励
    /// </summary>
    public int coinTime
    {
        get;
        set;
    }

    /// <summary>
    /// 扫荡翻倍
    /// </summary>
    public int multiMop
    {
        get;
        set;
    }

    /// <summary>
    /// nem购买次数
    /// </summary>
    public int friendNem
    {
        get;
        set;
    }

    /// <summary>
    /// 精英副本购买次数
    /// </summary>
    public int eliteChallenge
    {
        get;
        set;
    }

    /// <summary>
    /// 竞技场购买次数
    /// </summary>
    public int arenaChallenge
    {
        get;
        set;
    }

    /// <summary>
    /// 军团副本购买次数
    /// </summary>
    public int misShop
    {
        get;
        set;
    }

    /// <summary>
    /// 怪物攻城购买次数
    /// </summary>
    public int monShop
    {
        get;
        set;
    }

    /// <summary>
    /// 远征购买次数
    /// </summary>
    public int expeditionTime
    {
        get;
        set;
    }

    /// <summary>
    /// 远征奖励倍数
    /// </summary>
    public int expeditionReward
    {
        get;
        set;
    }
}
#endregion
