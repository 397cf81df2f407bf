/*
 * Builds and refreshes the consumption-rebate panel from prefabs cached in
 * CostReturnManager.m_dic. The constructor instantiates the panel under the UI camera and finds
 * its labels and grid. Show fills the title and description from the activity index and calls
 * ShowItems, which sorts the guids by reward state, clears the grid and creates one CostReturnItem
 * per entry that has both local config and server state. TimeUpdate formats the remaining seconds,
 * and Destroy releases the rows and the panel object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class CostReturnPanel
{
    public GameObject objPanel = null;
    private UILabel lblTitle = null;
    private UILabel lblDesc = null;
    private UILabel lblTime = null;
    private UIGrid gridItem = null;
    private List<CostReturnItem> _itemList = new List<CostReturnItem>();

    public CostReturnPanel()
    {
        GameObject UICamera = EldaRaCore.GetIntance().GetUICameraGO();
        // Requires m_dic to hold the panel prefab already; a missing key makes the dictionary
        // indexer throw KeyNotFoundException.
        objPanel = PubMethod.GetInstanceGobyPrefab(CostReturnManager.m_dic[CostReturnManager.Instance().pathList[0]] as GameObject, UICamera);
        lblTitle = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Title");
        lblDesc = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Desc");
        lblTime = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Time");
        gridItem = TGCommonFunc.GetComponentByName<UIGrid>(objPanel, "Grid");
    }

    public void Show(List<CostReturnLocalData> costDataList)
    {
        objPanel.SetActive(true);

        SActivityIndexItem indexItem = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.Consume);
        // Without activity index data the panel is activated but its labels and rows are left as
        // they were.
        if (indexItem != null)
        {
            lblTitle.text = indexItem.title_;
            lblDesc.text = indexItem.description_;

            ShowItems(costDataList, 0);
        }
    }

    private void ShowItems(List<CostReturnLocalData> costDataList, int index)
    {
        if (null == costDataList || null == gridItem)
        {
            return;
        }

        List<CostReturnLocalData> cfg = costDataList;
        if (cfg == null && cfg.Count <= index)
        {
            return;
        }

        // 对列表进行状态排序
        var sortList = new List<int>();
        for (int i = 0; i < costDataList.Count; i++)
        {
            sortList.Add(costDataList[i].guid);
        }
        // Guids are sorted rather than the entries, so SortItem can look up each state through the
        // manager.
        sortList.Sort(SortItem);
        // 清除原来格子中的物品
        for (int i = 0; i < gridItem.transform.childCount; ++i)
        {
            Transform trans = gridItem.transform.GetChild(i);
            if (null != trans)
            {
                GameObject go = trans.gameObject;
                go.SetActive(false);
                // Unity destroys at the end of the frame, so the child count stays stable during
                // this loop; SetActive(false) hides each child right away.
                GameObject.Destroy(go);
            }
        }

        if (_itemList != null)
        {
            _itemList = new List<CostReturnItem>();
        }
        else
        {
            for (int i = 0; i < _itemList.Count; i++)
            {
                _itemList[i].Destory();
            }
            _itemList.Clear();
        }

        // 生成物品
        for (int i = 0; i < sortList.Count; i++)
        {
            // Entries missing either their local config or their server state are skipped, so they
            // get no row.
            CostReturnLocalData itemCfg = CostReturnManager.Instance().GetCostReturnData(sortList[i]);
            if (itemCfg == null)
            {
                continue;
            }
            var data = CostReturnManager.Instance().GetActivityData(itemCfg.guid);
            if (null == data)
            {
                continue;
            }
            // Each row is instantiated from the cached item prefab, pathList[1], under the grid.
            GameObject itemObj = PubMethod.GetInstanceGobyPrefab(CostReturnManager.m_dic[CostReturnManager.Instance().pathList[1]] as GameObject, gridItem.gameObject);
            CostReturnItem item = new CostReturnItem(itemObj, objPanel);
            item.SetData(itemCfg);
            _itemList.Add(item);
        }

        // Lays out the newly created children in the grid.
        gridItem.Reposition();
    }

    public void Enable(bool enable)
    {
        if (null != objPanel)
        {
            objPanel.SetActive(enable);
        }
    }

    public void Destroy()
    {
        if (_itemList != null)
        {
            for (int i = 0; i < _itemList.Count; i++)
            {
                _itemList[i].Destory();
            }
            _itemList.Clear();
            _itemList = null;
        }

        lblTitle = null;
        lblDesc = null;
        lblTime = null;
        gridItem = null;

        if (null != objPanel)
        {
            GameObject.Destroy(objPanel);
        }
        objPanel = null;
    }

    public void TimeUpdate(int leftTime)
    {
        // Skipped while the panel is hidden, so a hidden panel keeps showing an old value.
        if (null == objPanel || !objPanel.activeSelf)
        {
            return;
        }

        TimeSpan ts = TimeSpan.FromSeconds(leftTime);

        // Under one day the label shows hh:mm:ss, e.g. 3725 s gives 01:02:05. From one day up a
        // day count is prefixed, e.g. 90061 s gives 01天01:01:01.
        if (ts.Days == 0)
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}:{1}:{2}", ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }
        else
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}天{1}:{2}:{3}", ts.Days.ToString("D2"), ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }
    }

    /// <summary>
    /// Comparator for guids. Complete is remapped to -1, so it sorts ahead of any non-negative
    /// state; other states sort by ascending value, and equal states fall back to ascending guid.
    /// </summary>
    private int SortItem(int l, int r)
    {
        int lState = (int)(CostReturnManager.Instance().GetActivityStatus(l));
        int rState = (int)(CostReturnManager.Instance().GetActivityStatus(r));

        if (lState != rState)
        {
            // 如果是已完成但是未领取,优先改为第一位
            if (lState == (int)ECostReturnState.Complete)
            {
                lState = -1;
            }
            if (rState == (int)ECostReturnState.Complete)
            {
                rState = -1;
            }
            return lState.CompareTo(rState);
        }

        return l.CompareTo(r);
    }
}
