/*
 * Builds and fills the exchange window for ChaosFightSys. ChaosFightUI instantiates the window
 * prefab and creates one ChaosFightCellUI per exchange entry under the scroll view. On show it
 * sorts the list it is given and hands each entry to the cell at the same position. Each cell
 * fills reusable ChaosFightItemUI icons for its cost and reward lists, and its button passes the
 * entry's item id back through ChaosFightCall. Button states also set the FightSysRedTips player
 * preference that ChaosFightSys.HaveReward reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using System.Collections;

public class ChaosFightUI
{
    /// <summary>
    /// Holds the list last passed to show; this is the caller's list object, not a copy.
    /// </summary>
    private List<SActivityDropItemsInfo> data;

    public GameObject gameObject;
    private UILabel Label_Title;
    private UILabel Label_Description;
    private UILabel Label_Time;
    UIGrid Grid;
    UIScrollView m_exchangeCell;

    ChaosFightCall calls;

    UITexture titleTex;

    /// <summary>
    /// One cell per entry, created only in the constructor; show and SetBtnsState index this list
    /// in step with the data list.
    /// </summary>
    public List<ChaosFightCellUI> items = new List<ChaosFightCellUI>();

    public ChaosFightUI(int listCount, ChaosFightCall calls)
    {
        init(calls);

        for(int i = 0; i < listCount; ++i)
        {
            // Cells are parented to the scroll view object, whose UIGrid lays them out in rePos.
            items.Add(new ChaosFightCellUI(m_exchangeCell.gameObject, this.calls));
        }
    }

    void init(ChaosFightCall calls)
    {
        this.calls = calls;
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        if (ChaosFightSys.getInstance().IsOpenFistival())
        {
            gameObject = PubMethod.GetInstanceGObyPath("ChaosFightSys/FestivalUI", parent);
            titleTex = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "TitleTex");
            EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("FestivalTtile.mat", "Festival/FestivalTtile", AssetType.AT_Material, delegate(UnityEngine.Object texture)
            {
                if (titleTex != null && texture != null)
                {
                    titleTex.mainTexture = null;
                    titleTex.material = texture as UnityEngine.Material;
                }      
            }, true);
        }
        else
        {
            gameObject = PubMethod.GetInstanceGObyPath("ChaosFightSys/ChaosFightUI", parent);
        }
        
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Time");
        m_exchangeCell = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Scroll_Items");
    }

    /// <summary>
    /// 展示界面
    /// </summary>
    /// <param name="data"></param>
    public void show(List<SActivityDropItemsInfo> data)
    {
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(true);

        this.data = data;

        // Title and description come from the welfare system's index entry for this activity type,
        // and they keep their old text when no entry exists.
        SActivityIndexItem dataIndex = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.ACT_EXCHANGE_DROP_ITEMS);

        if (dataIndex != null)
        {
            Label_Title.text = dataIndex.title_;
            Label_Description.text = dataIndex.description_;
        }
        // Cells are filled only when the list size equals the number of cells built; otherwise the
        // window shows its titles but keeps its old cell contents.
        if (data == null || data.Count <= 0 || data.Count != items.Count)
        {
            return;
        }
        // The sort runs in place on the caller's list, so code that later indexes that list by
        // position reaches the same entry as the cell at that position.
        data.Sort(SortByStatu);
        for(int i = 0;i < items.Count; ++i)
        {
            items[i].SetData(data[i]);
        }

        EldaRaCore.GetIntance().StartCoroutine(rePos());    
    }

    /// <summary>
    /// Orders by state, highest first, after treating state 2 as -1, so state-2 entries go last;
    /// ties fall back to item id, highest first. E.g. states 0, 2 and 1 with ids 3, 4 and 5 sort as
    /// id 5, then id 3, then id 4.
    /// </summary>
    int SortByStatu(SActivityDropItemsInfo x, SActivityDropItemsInfo y)
    {
        int xStatu = x.state_;
        int yStatu = y.state_;
        if (xStatu == 2)
        {
            xStatu = -1;
        }
        if (yStatu == 2)
        {
            yStatu = -1;
        }
        if (yStatu != xStatu)
        {
            return yStatu.CompareTo(xStatu);
        }
        return y.item_sid_.CompareTo(x.item_sid_);
    }

    IEnumerator rePos()
    {

        // Waits one frame so the grid lays out the newly filled cells before the scroll view
        // position is reset.
        yield return 0;
        if (m_exchangeCell != null)
        {
            m_exchangeCell.gameObject.GetComponent<UIGrid>().repositionNow = true;
            m_exchangeCell.gameObject.GetComponent<UIGrid>().Reposition();
            m_exchangeCell.ResetPosition();
        }
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="data"></param>
    public void SetBtnsState(List<SActivityDropItemsInfo> data)
    {
        if (data != null)
        {
            // The red-tips flag is cleared first and set again by SetBtnState for any entry still
            // in REWARD_NO, so after the pass it reflects only the current list.
            PlayerPrefs.SetInt("FightSysRedTips", 0);
            for(int i = 0; i < data.Count; ++i)
            {
                if (items != null)
                {
                    // Expects at least as many cells as entries, because the loop runs over data
                    // rather than items.
                    items[i].SetBtnState(data[i].state_);
                }
            }
        }
    }

    /// <summary>
    /// 刷新倒计时
    /// </summary>
    /// <param name="times"></param>
    public void UpdateTime(TimeSpan times)
    {
        if (gameObject == null)
        {
            return;
        }
        if (ChaosFightSys.getInstance().IsOpenFistival())
        {
            // Both branches print the days followed by zero-padded hours, minutes and seconds
            // inside a colour tag; e.g. 90061 seconds shows as 1天01:01:01. Only the prefix text
            // differs between festival and normal mode.
            Label_Time.text = string.Format("活动时间：[32ffd1]{0}天{1}:{2}:{3}[-]", times.Days.ToString(), times.Hours.ToString("00"), times.Minutes.ToString("00"), times.Seconds.ToString("00"));  
        }
        else
        {
            Label_Time.text = string.Format("活动倒计时：[32ffd1]{0}天{1}:{2}:{3}[-]", times.Days.ToString(), times.Hours.ToString("00"), times.Minutes.ToString("00"), times.Seconds.ToString("00"));  
        }  
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void destroy()
    {
        GameObject.Destroy(gameObject);
        // ChaosFightSys checks for this null reference to see that the window is gone.
        gameObject = null;
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }
}

/// <summary>
/// One exchange row: cost icons in ItemGrid_0, reward icons in ItemGrid_1, a remaining-count label
/// and an exchange button.
/// </summary>
public class ChaosFightCellUI
{
    ChaosFightCall calls;
    GameObject root;
    UIGrid grid_0;
    UIGrid grid_1;
    GameObject btn;
    UILabel remainCntLabel;
    UISprite btnSpr;

    SActivityDropItemsInfo profile;

    List<ChaosFightItemUI> costItems = new List<ChaosFightItemUI>();
    List<ChaosFightItemUI> rewardItems = new List<ChaosFightItemUI>();

    UITexture bgTex;

    public ChaosFightCellUI(GameObject parent, ChaosFightCall calls)
    {
        this.calls = calls;
        if (ChaosFightSys.getInstance().IsOpenFistival())
        {
            root = PubMethod.GetInstanceGObyPath("ChaosFightSys/FestivalCell", parent);
            bgTex = TGCommonFunc.GetComponentByName<UITexture>(root, "bgTex");

            EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("FestivalBg.mat", "Festival/FestivalBg", AssetType.AT_Material, delegate(UnityEngine.Object texture)
            {
                if (bgTex != null && texture != null)
                {
                    bgTex.mainTexture = null;
                    bgTex.material = texture as UnityEngine.Material;
                }
            }, true);
        }
        else
        { 
            root = PubMethod.GetInstanceGObyPath("ChaosFightSys/ExchangeCell", parent);
        }
        
        grid_0 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_0");
        grid_1 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_1");
        btn = TGCommonFunc.GetGameObjectByName(root, "Button_Exchange");
        btnSpr = TGCommonFunc.GetComponentByName<UISprite>(root, "Sprite_Exchange");
        remainCntLabel = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_LastTimes");

        // A click calls itemSelect, which does nothing until SetData has given the cell an entry.
        TGCommonFunc.AddBtnMsg(btn, itemSelect, UIButtonMsg.Trigger.OnClick, AudioType.AT_Null);
    }

    void itemSelect(GameObject go)
    {
        if (calls != null && profile != null)
        {
            // Sends the entry's item id, which ChaosFightSys turns into a getDropReward command.
            calls.OnClickBtn(profile.item_sid_);
        }
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="profile"></param>
    public void SetData(SActivityDropItemsInfo profile)
    {
        if (profile == null)
        {
            return;
        }
        this.profile = profile;
        List<ItemNormalData> costItemList = PubMethod.GetItemNormalDataList(profile.cost_items_,false,"Plan1");
        List<ItemNormalData> rewardItemList = PubMethod.GetItemNormalDataList(profile.reward_items_, false, "Plan1");
        
        if (costItemList != null)
        {
            for (int i = 0; i < costItemList.Count; ++i)
            {
                ChaosFightItemUI chaosFightItemUI = null;
                // Icon widgets are reused across calls, and new ones are added only when the list
                // grows; e.g. if the cell held 3 icons and the new list has 1, slot 0 is reused
                // and the loop below hides slots 1 and 2.
                if (i >= costItems.Count)
                {
                    chaosFightItemUI = new ChaosFightItemUI(grid_0.gameObject, i);
                    costItems.Add(chaosFightItemUI);
                }
                else
                { 
                    chaosFightItemUI = costItems[i];
                }
                chaosFightItemUI.SetData(costItemList[i]);    
                chaosFightItemUI.HideItemNames();
            }    
        }
        // Starts after the last filled slot, or at 0 when the conversion returned null, and hides
        // every leftover icon.
        for (int i = costItemList != null ? costItemList.Count : 0; i < costItems.Count; ++i)
        {
            costItems[i].SetData(null);
        }
        
        if (rewardItemList != null)
        {
            for (int i = 0; i < rewardItemList.Count; ++i)
            {
                ChaosFightItemUI chaosFightItemUI = null;
                if (i >= rewardItems.Count)
                {
                    chaosFightItemUI = new ChaosFightItemUI(grid_1.gameObject, i);
                    rewardItems.Add(chaosFightItemUI);
                }
                else
                { 
                    chaosFightItemUI = rewardItems[i];
                }
                chaosFightItemUI.SetData(rewardItemList[i]);    
                chaosFightItemUI.HideItemNames();
            }    
        }
        for (int i = rewardItemList != null ? rewardItemList.Count : 0; i < rewardItems.Count; ++i)
        {
            rewardItems[i].SetData(null);
        }
        
        if (profile != null && remainCntLabel != null)
        {
            remainCntLabel.text = string.Format("剩余次数：{0}", profile.remain_counts_.ToString());
        }
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="state">状态</param>
    public void SetBtnState(int state)
    {
        if (btnSpr != null)
        {
            // Can-claim and already-claimed use the same sprite; only REWARD_NO gets the other
            // sprite and raises the red-tips flag, and any other state leaves the sprite
            // unchanged.
            if (state == (int)reward_state.REWARD_CAN)
            {
                btnSpr.spriteName = "button1_0";
            }
            if (state == (int)reward_state.REWARD_NO)
            {
                btnSpr.spriteName = "button1";
                PlayerPrefs.SetInt("FightSysRedTips", 1);
            }
            if (state == (int)reward_state.REWARD_GOTTEN)
            {
                btnSpr.spriteName = "button1_0";
            }
        }
    }

    public void SetRemainCnt(string cnt)
    {
        if (remainCntLabel != null)
        {
            remainCntLabel.text = string.Format("剩余次数：{0}", cnt);    
        }
    }
}

/// <summary>
/// One item icon built from the shared reward item prefab at 0.9 scale; it shows a tip while
/// pressed and hides the tip on release.
/// </summary>
public class ChaosFightItemUI
{
    GameObject root;
    ItemNormalUI m_itemNormalUI;
    UILabel itemNameLab;
    int index = -1;

    public ChaosFightItemUI(GameObject parent, int index)
    {
        this.index = index;
        if (root == null)
        {
            root = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", parent);
        }
        
        root.transform.localScale = Vector3.one * 0.9f;
        m_itemNormalUI = new ItemNormalUI(root);
        itemNameLab = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_ItemName");

        UIDragScrollView dragSV = root.GetComponent<UIDragScrollView>();
        // Dragging on the icon scrolls an enclosing scroll view named RewardList; if no such view
        // is found, the field is set to null.
        dragSV.scrollView = GetTopScrollView();
        TGCommonFunc.AddBtnMsg(root, UnShowTip, UIButtonMsg.Trigger.OnRelease, AudioType.AT_Null);
        TGCommonFunc.AddBtnMsg(root, ShowTip, UIButtonMsg.Trigger.OnPress, AudioType.AT_Null);
    }

    void ShowTip(GameObject go)
    {

        if (index >= 0)
        {
            CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, go, 0);
        }
    }

    void UnShowTip(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }
    UIScrollView GetTopScrollView()
    {
        UIScrollView[] root1 = root.GetComponentsInParent<UIScrollView>();

        foreach (UIScrollView scroll in root1)
        {
            if (scroll.name == "RewardList")
            {
                return scroll;
            }
        }
        return null;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="profile"></param>
    public void SetData(ItemNormalData profile)
    {
        // A null entry hides the icon rather than clearing it, and the cell relies on this to hide
        // its unused slots.
        if (profile == null)
        {
            root.SetActive(false);
            return;
        }
        root.SetActive(true);
        m_itemNormalUI.Show(profile, string.Empty);
    }

    /// <summary>
    /// 隐藏物品名
    /// </summary>
    public void HideItemNames()
    {
        if (itemNameLab != null)
        {
            itemNameLab.gameObject.SetActive(false);
        }
    }
    
}
