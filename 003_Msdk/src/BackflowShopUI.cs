/*
 * Runs the UI of the backflow shop, a shop that spends its own point currency. The constructor
 * finds the widgets by name under the given root, wires the buttons, shows the points balance and
 * the next refresh hour, and builds one item per entry that EldaRaCore holds for the current shop
 * type. The owning system pushes updates back through RefreshScore, RefreshItems and
 * InitRollLabel, and receives OnExitUI and ReqRefresh calls. VerticalRollLabel shows the top tips
 * and scrolls them upward in a loop when there are more tips than labels.
 */
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using Proto;
using Protocol;
using UnityEngine;

public class BackflowShopSysUI
{
    UILabel lb_flowScore;
    UILabel lb_freshTime;
    UIButton btn_refresh;
    UIButton btn_exit;
    public UIButton btn_addScore;
    UIButton btn_btn_instruction;
    UIScrollView scroll_goods;
    /// <summary>
    /// Holds the item list that the scroll view shows.
    /// </summary>
    List<UIContentItem> m_shopItemObjList = new List<UIContentItem>();
    /// <summary>
    /// Keyed by the item guid_; a duplicate guid overwrites the earlier entry here, but both
    /// objects stay in itemList.
    /// </summary>
    Dictionary<int, BackflowShopItem> dicGoods = new Dictionary<int, BackflowShopItem>();
    GameObject m_flowShopIns;
    GameObject m_itemObj;
    /// <summary>
    /// Fixed shop type; it selects the item list, the refresh hour and the refresh cost.
    /// </summary>
    GameClient.EShopType currType = GameClient.EShopType.SHOP_SOURCECAVE;
    VerticalRollLabel rollingLabel;
    List<GameObject> itemList = new List<GameObject>();
    public BackflowShopSysUI(GameObject ins_flow, GameObject ins_item)
    {
        m_flowShopIns = ins_flow;
        m_itemObj = ins_item;
        lb_flowScore = TGCommonFunc.GetComponentByName<UILabel>(ins_flow, "lb_flowScore");
        lb_freshTime = TGCommonFunc.GetComponentByName<UILabel>(ins_flow, "lb_freshTime");
        btn_exit = TGCommonFunc.GetComponentByName<UIButton>(ins_flow, "btn_exit");
        btn_refresh = TGCommonFunc.GetComponentByName<UIButton>(ins_flow, "btn_refresh");
        btn_addScore = TGCommonFunc.GetComponentByName<UIButton>(ins_flow, "btn_addScore");
        btn_btn_instruction = TGCommonFunc.GetComponentByName<UIButton>(ins_flow, "btn_btn_instruction");
        scroll_goods = TGCommonFunc.GetComponentByName<UIScrollView>(ins_flow, "scroll_goods");
        rollingLabel = TGCommonFunc.GetComponentByName<VerticalRollLabel>(ins_flow, "VerticalRollLabel");

        TGCommonFunc.AddBtnMsg(btn_exit, OnExit);
        TGCommonFunc.AddBtnMsg(btn_refresh, OnRefresh);
        TGCommonFunc.AddBtnMsg(btn_addScore, OnAddScore);
        TGCommonFunc.AddBtnMsg(btn_btn_instruction, OnCHM);

        lb_flowScore.text = PubMethod.GetHadMoneyByType(GameClient.ECostType.BACKFLOWSHOP_MONEY).ToString();
        int targetRefeshTime = EldaRaCore.GetIntance().getShopTimeCd((byte)currType);
        // The refresh hour counts as today while the local hour is at or before it: with a refresh
        // hour of 5, hour 3 gives today and hour 6 gives tomorrow.
        string day = GameClient.getLocalDateTime().Hour <= targetRefeshTime ? "今日" : "明日";
        string timeStr = day + targetRefeshTime + ":00时";
        lb_freshTime.text = timeStr;
        InitItems();
    }


    public void InitRollLabel(List<string> topTips)
    {
        rollingLabel.SetValue(topTips);
    }

    public void RefreshScore(int leftSocre)
    {
        lb_flowScore.text = leftSocre.ToString();
    }

    /// <summary>
    /// Rebuilds the whole item list; it destroys the old objects first so that repeated calls do
    /// not stack duplicates.
    /// </summary>
    public void InitItems()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            NGUITools.DestroyImmediate(itemList[i]);
        }
        itemList.Clear();
        dicGoods.Clear();
        // If the shop type has no entry, the list is left empty.
        if (EldaRaCore.GetIntance().shop_items_.ContainsKey((byte)currType))
        {
            List<GameClient.SShopRefreshedItem> cfgList = EldaRaCore.GetIntance().shop_items_[(byte)currType];
            for (int i = 0; i < cfgList.Count; i++)
            {
                GameObject go = PubMethod.GetInstanceGobyPrefab(m_itemObj, scroll_goods.gameObject);
                BackflowShopItem item = new BackflowShopItem(go, cfgList[i]);
                itemList.Add(go);
                dicGoods[cfgList[i].guid_] = item;
            }
        }
        //重新设置位置
        scroll_goods.GetComponent<UIGrid>().repositionNow = true;
        // After the grid is repositioned, the scroll view is reset so the new list starts at its
        // top.
        scroll_goods.ResetPosition();
    }


    public void RefreshItems()
    {
        InitItems();
    }

    /// <summary>
    /// Destroys the root and the item template, tells the system the UI closed, then unhooks each
    /// item's button events.
    /// </summary>
    void OnExit()
    {
        NGUITools.Destroy(m_flowShopIns);
        NGUITools.Destroy(m_itemObj);
        BackflowShopSys.GetIns().OnExitUI();
        foreach (KeyValuePair<int, BackflowShopItem> pair in dicGoods)
        {
            pair.Value.UnRegisterBtnEvt();
        }

    }

    void OnRefresh()
    {
        int cost = 0;
        string textNum = string.Empty, iconName = string.Empty;
        GameClient.ECostType costType = (GameClient.ECostType)GameClient.game_client_.getShopRefreshCostType((int)currType);
  
        GameClient.SShopRefreshSubstitudeItem sItem = GameClient.game_client_.getShopRefreshSubstitudeItem((int)currType);
        // Without a substitute-item config the refresh does nothing.
        if (sItem == null)
            return;

        bool useScroll = false;
        // A refresh scroll, when allowed, sets the cost in scrolls; otherwise the cost is in the
        // shop's currency.
        if (PubMethod.CanRefreshWithShopScroll((int)currType))
        {
            cost = sItem.substitude_num_;
            useScroll = true;
        }
        else
        {
            cost = GameClient.game_client_.getShopRefreshCost((int)currType);
        }
        
        UIAtlas itemIconAtlas = null;
        string tempstr = string.Empty;
        PubMethod.GetIconNameAndAtlas(costType, -1, out iconName, out itemIconAtlas, out tempstr, false);

        int scrollCount = 0;
        if (useScroll)
        {
            scrollCount = GameClient.game_client_.item_bag_.getItemCount((ushort)sItem.substitude_id_);
            // When scrolls are used, the scroll icon replaces the currency icon found above.
            PubMethod.GetShopRefreshScrollIconNameAndAtlas(currType, out iconName, out itemIconAtlas);

            // Dialog text is "icon|owned/needed" for scrolls, so owning 1 of 2 gives "icon|1/2".
            textNum = iconName + "|" + scrollCount + "/" + cost;
        }
        else
        {
            textNum = iconName + "|" + cost;
        }
        
        TextDialogType dialogType = TextDialogType.ShopRefresh;
        // The red-text dialog marks too few scrolls: with cost 2 and count 1 it is chosen.
        if (useScroll && cost > scrollCount)
        {
            dialogType = TextDialogType.ShopRefreshWithRedText;
        }

        PublicDialogSys.GetInstance().SetTextDialogAtlas(itemIconAtlas);
        PublicDialogSys.GetInstance().ShowTextDialog(textNum, (type,obj) =>
            {
                //cost comfirm
                if (type == DialogEventType.RightBtn)
                {
                    bool canRefresh = true;
                    // Here canRefresh set to false means the player can pay, which sends the
                    // refresh request below; enough scrolls or enough currency, compared against
                    // the same cost, both lead there.
                    if (useScroll && PubMethod.CanRefreshWithShopScroll((int)currType) && scrollCount >= cost)
                    {
                        canRefresh = false;
                    }
                    else if (PubMethod.GetHadMoneyByType(costType) >= cost)
                    {
                        canRefresh = false;
                    }
                    // The lack message depends on the currency: gold and diamond open the
                    // jump-or-tip window, and any other type shows a flash message.
                    if (canRefresh)
                    {
                        if (costType == GameClient.ECostType.MONEY_GOLD)
                        {
                            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                        }
                        else if (costType == GameClient.ECostType.MONEY_DIAMOND)
                        {
                            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("积分不足,无法刷新");
                        }
                    }
                    else
                    {
                        BackflowShopSys.GetIns().ReqRefresh();

                    }
                }
            }, dialogType, 100, false, false, false, false, "确定");
    }

    void OnAddScore()
    {
        SummonFriendsSys.GetIns().OpenUI();
    }

    void OnCHM()
    {
        // Shows the instruction text only when the "backflow_shop" key exists; otherwise the
        // button does nothing.
        Dictionary<string, string> strDict = TGLocalDataManager.GetLocalDataMap<NPCWordInstruction>().m_npcInstructionDic;
        if (strDict.ContainsKey("backflow_shop"))
        {
            new NPCWordInstructionUI(HideExplain).Show(strDict["backflow_shop"]);
        }
    }

    /// <summary>
    /// Empty close callback handed to the instruction window.
    /// </summary>
    void HideExplain()
    {

    }
}

/// <summary>
/// Shows a list of strings in a fixed set of labels and rolls them upward when there are more
/// strings than showLbCount.
/// </summary>
public class VerticalRollLabel : MonoBehaviour
{
    //每个的间隔时间
    public float SpacingTime = 3;
    //间隔距离 应为lb的高度
    public float SpacingDistance;
    public List<UILabel> lb_des;
    public int showLbCount = 2;
    private List<string> str_des;

    /// <summary>
    /// Expects lb_des to hold at least as many labels as are indexed from des.
    /// </summary>
    public void SetValue(List<string> des)
    {
        if (des.Count <= showLbCount)
        {
            for (int i = 0; i < des.Count; i++)
            {
                lb_des[i].text = des[i];
            }
            // A single line is moved down by half the spacing so it sits centered between the two
            // label slots.
            if(des.Count == 1)
            {
                lb_des[0].transform.localPosition = new Vector2(lb_des[0].transform.localPosition.x, lb_des[0].transform.localPosition.y - SpacingDistance / 2);
            }
            return;
        }
        // Rolling reads from this stored list; it needs at least lb_des.Count strings to fill the
        // first labels.
        str_des = des;
        for (int i = 0; i < lb_des.Count; i++)
        {
            lb_des[i].text = des[i];
        }
        StartCoroutine(RollingLabels());
    }

    /// <summary>
    /// Each cycle gives every label the next string in turn and moves it up; with 3 strings and 2
    /// labels the pairs go (0,1), (2,0), (1,2).
    /// </summary>
    IEnumerator RollingLabels()
    {
        yield return new WaitForSeconds(SpacingTime);
        int index = -1;
        int desIndex = 0;
        while(true)
        {
            for (int i = 0; i < lb_des.Count; i++)
            {
                lb_des[i].text = str_des[desIndex];
                StartCoroutine(MoveText(lb_des[i]));
                desIndex++;
                if (desIndex >= str_des.Count)
                {
                    desIndex = 0;
                }
            }

            yield return new WaitForSeconds(SpacingTime);
            index++;
            if (index >= lb_des.Count)
            {
                index = 0;
            }
            // After each step one label, chosen in turn, is sent down by the full column height so
            // it re-enters from the bottom; this assumes the first child's children match the
            // order of lb_des.
            transform.GetChild(0).GetChild(index).transform.localPosition = new Vector3(0, lb_des[index].transform.localPosition.y - SpacingDistance * lb_des.Count, 0);
        }

    }

    /// <summary>
    /// Moves the label up one unit per frame until it has risen SpacingDistance, so the speed
    /// depends on the frame rate.
    /// </summary>
    IEnumerator MoveText(UILabel lb)
    {
        float begain = lb.transform.localPosition.y;
        while (lb.transform.localPosition.y - begain < SpacingDistance)
        {
            lb.transform.localPosition = new Vector2(lb.transform.localPosition.x, lb.transform.localPosition.y + 1);
            yield return 0;
        }
    }
}
