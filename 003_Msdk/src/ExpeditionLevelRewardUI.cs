/*
 * Shows a level's reward items in a scrolling grid built from the
 * "ExpeditionSys/ExpeditionLevelReward" prefab. SetData hides every pooled ItemNormalUI, then
 * shows one per reward entry. New items are created from the shared reward item prefab only when
 * the pool runs short, so the pool only grows and leftover items stay hidden. Pressing an item
 * shows its tip through CommonTipsManager, and releasing hides it. After filling, the grid is
 * flagged for reposition and the scroll view is reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 孤胆营关卡奖励UI
/// </summary>
public class ExpeditionLevelRewardUI
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    private GameObject gameObject;
    /// <summary>
    /// Items对象，额外引用缓存
    /// </summary>
    private GameObject Items;
    /// <summary>
    /// ScrollView组件
    /// </summary>
    private UIScrollView Scroll_Items;
    /// <summary>
    /// UIGrid组件
    /// </summary>
    private UIGrid Grid_Items;
    /// <summary>
    /// 奖励物品UI列表
    /// </summary>
    private List<ItemNormalUI> itemNormalUiList;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="parent">父对象</param>
    public ExpeditionLevelRewardUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionLevelReward", parent);
        Items = TGCommonFunc.GetGameObjectByName(gameObject, "Items");
        Scroll_Items = Items.GetComponent<UIScrollView>();
        Grid_Items = Items.GetComponent<UIGrid>();
        itemNormalUiList = new List<ItemNormalUI>();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data">数据</param>
    /// <param name="isDouble">是否双倍</param>
    public void SetData(ExpeditionLevelRewardData data, bool isDouble)
    {
        // Hiding everything first means a shorter list than last time leaves the surplus items
        // hidden instead of showing old rewards.
        for (int i = 0; i < itemNormalUiList.Count; i++)
        {
            itemNormalUiList[i].Hide();
        }
        
        // The data argument itself is dereferenced, so it must not be null. A null item list only
        // hides the items and skips the grid and scroll reset.
        if (data.itemNormalDataList != null)
        {
            for (int i = 0; i < data.itemNormalDataList.Count; i++)
            {
                // An item is created exactly when the loop index reaches the pool size. With 2
                // pooled items and 4 rewards, items are created at i = 2 and i = 3. Press and
                // release handlers are attached only at creation, so reused items keep the ones
                // they already have.
                if (i == itemNormalUiList.Count)
                {
                    GameObject itemGO = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Items);
                    ItemNormalUI itemUi = new ItemNormalUI(itemGO);
                    itemNormalUiList.Add(itemUi);
                    TGCommonFunc.AddBtnMsg(itemGO, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(itemGO, HideTips, UIButtonMsg.Trigger.OnRelease);
                }
                itemNormalUiList[i].Show(data.itemNormalDataList[i]);
                itemNormalUiList[i].nameShow = false;
                // The double tip is set on every refresh, so a reused item matches the current call.
                itemNormalUiList[i].ShowDoubleTips(isDouble);
            }
            
            // Setting repositionNow lets UIGrid lay out newly added children on its next update;
            // the scroll view is then reset to its start.
            Grid_Items.repositionNow = true;
            Scroll_Items.ResetPosition();
        }
    }

    /// <summary>
    /// 显示道具图片的Tips
    /// </summary>
    /// <param name="btn">道具图片GameObject</param>
    private void ShowTips(GameObject btn)
    {
        // Finds the item whose BoxGO is the pressed object and passes this panel's root, that
        // item's dialog data and its BoxGO to the tips manager.
        for (int i = 0; i < itemNormalUiList.Count; i++)
        {
            if (itemNormalUiList[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(gameObject, itemNormalUiList[i].DialogData,
                     itemNormalUiList[i].BoxGO, 0);
            }
        }
    }
    
    /// <summary>
    /// 隐藏Tips
    /// </summary>
    /// <param name="btn">道具图片GamObject</param>
    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        Items = null;
        Scroll_Items = null;
        Grid_Items = null;
        
        // Items are released through their Destory method before the panel's own GameObject is
        // destroyed.
        if (itemNormalUiList != null)
        {
            for (int i = 0; i < itemNormalUiList.Count; i++)
            {
                itemNormalUiList[i].Destory();
            }
            itemNormalUiList.Clear();
            itemNormalUiList = null;
        }
        
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
