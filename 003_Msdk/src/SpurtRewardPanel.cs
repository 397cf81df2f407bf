/*
 * Builds and updates the spurt reward panel. The constructor instantiates the panel under the UI
 * camera root and caches its labels and grid. Show fills the title and description from the
 * activity index entry and rebuilds the reward rows in SortItem order. TimeUpdate rewrites the
 * countdown from a seconds value supplied by the caller. Destroy frees the rows and the panel and
 * nulls every reference, so no other member should be called after it.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;

public class SpurtRewardPanel
{
    public GameObject objPanel;
    UILabel lblTitle;
    UILabel lblDesc;
    UILabel lblTime;
    UIGrid gridItem;
    /// <summary>
    /// Row wrappers are kept here so Destroy can call each one's Destory before the panel goes
    /// away.
    /// </summary>
    List<SpurtRewardItem> itemList = new List<SpurtRewardItem>();

    public SpurtRewardPanel() {
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        objPanel = PubMethod.GetInstanceGObyPath("WelfareSys/SpurtReward/SpurtRewardPanel", uiRoot);
        
        lblTitle = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Title");
        lblDesc = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Desc");
        lblTime = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Time");
        gridItem = TGCommonFunc.GetComponentByName<UIGrid>(objPanel, "Grid");
    }

    public void Show() {
        objPanel.SetActive(true);
        // If no index entry exists for this activity type, the panel is still activated but its
        // labels and rows stay as they were.
        GameClient.SActivityIndexItem actInfo = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(GameClient.ActivityType.ACTIVITY_TYPE_SPURT_REWARD);
        if (actInfo != null)
        {
            lblTitle.text = actInfo.title_;
            lblDesc.text = actInfo.description_;
            ShowItems(0);
        }
    }

    /// <summary>
    /// The index only acts as a bound: with 0, the rebuild stops when the configured list is null
    /// or empty. A larger value needs more than index entries before any rows are rebuilt.
    /// </summary>
    void ShowItems(int index)
    {

        if (gridItem == null) {
            return;
        }

        List<SpurtItemData> list = SpurtItemDataMap.ItemDataList;
        if (list == null || list.Count <= index) {
            return;
        }

        List<int> idList = new List<int>();
        for (int i = 0; i < SpurtItemDataMap.ItemDataList.Count; i++) {
            idList.Add(SpurtItemDataMap.ItemDataList[i].id);
        }
        // Ids are sorted before any rows are created, so the order of the grid's children follows
        // SortItem.
        idList.Sort(SortItem);
        // Old rows are hidden at once because Unity's Destroy only takes effect at the end of the
        // frame, so they would otherwise stay visible beside the new rows until then.
        for (int j = 0; j < gridItem.transform.childCount; j++)
        {
            Transform tran = gridItem.transform.GetChild(j);
            if (tran != null)
            {
                GameObject go = tran.gameObject;
                go.SetActive(false);
                GameObject.Destroy(go);
            }
        }
        if (itemList != null) {
            itemList = new List<SpurtRewardItem>();
        }

        for (int i = 0; i < itemList.Count; i++) {
            itemList[i].Destory();
        }
        itemList.Clear();
        
        for (int i = 0; i < idList.Count; i++) {
            SpurtItemData config = SpurtItemDataMap.getDataById(idList[i]);
            if (config == null) {
                continue;
            }
            // Configs without server data for their id are skipped, so the grid can hold fewer
            // rows than the config list.
            GameClient.SActivityReward serverData = SpurtRewardManager.Instance().GetActivityData(config.id);
            if (serverData == null) {
                continue;
            }
            GameObject item = PubMethod.GetInstanceGObyPath("WelfareSys/SpurtReward/SpurtRewardItem", gridItem.gameObject);
            SpurtRewardItem script = new SpurtRewardItem(item, objPanel);
            script.SetData(config);
            itemList.Add(script);
        }

        // Reposition lays out the newly created rows in their creation order, which is the sorted
        // id order.
        gridItem.Reposition();
    }
    
    public void Enable(bool enable)
    {
        if (objPanel != null)
        {
            objPanel.SetActive(enable);
        }
    }

    public void Destroy()
    {
        if (itemList != null) {
            for (int i = 0; i < itemList.Count; i++) {
                itemList[i].Destory();
            }
            itemList.Clear();
            itemList = null;
        }

        lblTitle = null;
        lblDesc = null;
        lblTime = null;
        gridItem = null;
        if(objPanel != null)
        {
            GameObject.Destroy(objPanel);
        }
        objPanel = null;
    }

    /// <summary>
    /// The panel must still exist and be active, or the call does nothing. The day count is shown
    /// only when it is non-zero.
    /// </summary>
    public void TimeUpdate(int leftTime)
    {
        if (objPanel == null || !objPanel.activeSelf) return;
        // Example: a leftTime of 90061 gives 1 day, 1 hour, 1 minute and 1 second. That takes the
        // day branch, which writes 01, then 01:01:01. The NGUI color tag colors the text that
        // follows it.
        TimeSpan timeSpan = TimeSpan.FromSeconds(leftTime);
        if (timeSpan.Days == 0)
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}:{1}:{2}", timeSpan.Hours.ToString("D2"), timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
        }
        else
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}天{1}:{2}:{3}", timeSpan.Days.ToString("D2"), timeSpan.Hours.ToString("D2"), timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
        }
    }

    /// <summary>
    /// Ids are ordered by their numeric status. When two statuses differ, Complete counts as -1, so
    /// it sorts ahead of any status whose value is zero or more. Ids with equal status are ordered
    /// by ascending id.
    /// </summary>
    int SortItem(int l, int r)
    {
        int leftSortNum = (int)SpurtRewardManager.Instance().GetActivityStatus(l);
        int rightSortNum = (int)SpurtRewardManager.Instance().GetActivityStatus(r);
        if (leftSortNum != rightSortNum)
        {
            if (leftSortNum == (int)ESpurtState.Complete)
            {
                leftSortNum = -1;
            }
            if (rightSortNum == (int)ESpurtState.Complete)
            {
                rightSortNum = -1;
            }
            return leftSortNum.CompareTo(rightSortNum);
        }
        else
        {
            return l.CompareTo(r);
        }
    }
}
