/*
 * Builds and updates the play-point reward panel under the UI camera object. Show activates it,
 * fills title and description from the welfare system's index entry for this activity, and
 * rebuilds one PlayPointRewardItem per config entry that also has server data in the manager,
 * ordered by SortItem. TimeUpdate writes the countdown text, and Destroy releases the rows and
 * destroys the prefab instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayPointRewardPanel
{
    #region define

    #endregion


    #region veriable
    /// <summary>
    /// Instantiated once in the constructor; null after Destroy.
    /// </summary>
    public GameObject objPanel;

    private UILabel lblTitle;
    private UILabel lblDesc;
    private UILabel lblTime;
    private UIGrid gridItem;

    /// <summary>
    /// Row wrappers for the current grid children, rebuilt on each ShowItems call.
    /// </summary>
    private List<PlayPointRewardItem> itemList = new List<PlayPointRewardItem>();

    #endregion

    #region override
    public PlayPointRewardPanel() {
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        objPanel = PubMethod.GetInstanceGObyPath("WelfareSys/PlayPointReward/PlayPointRewardPanel", uiRoot);
        this.lblTitle = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Title");
        this.lblDesc = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Desc");
        this.lblTime = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Time");
        this.gridItem = TGCommonFunc.GetComponentByName<UIGrid>(objPanel, "Grid");
    }

    #endregion

    #region General function

    public void Show()
    {
        this.objPanel.SetActive(true);        
        GameClient.SActivityIndexItem data = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(GameClient.ActivityType.ACTIVITY_PLAY_POINT_REWARD);
        // Without an index entry the panel is activated but title, description and rows keep what
        // they last showed.
        if (data != null)
        {
            lblTitle.text = data.title_;
            lblDesc.text = data.description_;
            ShowItems(TGLocalDataManager.getInstance().GetDataMap<PlayPointItemDataMap>(), 0);
        }
    }

    private void ShowItems(PlayPointItemDataMap configData, int index)
    {
        // index only feeds the length check below: with 0, an empty config list returns before any
        // row is cleared.
        if (configData == null || gridItem == null)
        {
            return ;
        }

        List<PlayPointItemData> dataList = configData.ItemDataList;
        if (dataList == null || dataList.Count <= index)
        {
            return ;
        }

        List<int> idList = new List<int>();
        for (int i = 0; i < configData.ItemDataList.Count; i++)
        {
            idList.Add(configData.ItemDataList[i].id);
        }
        // SortItem reads the manager's current states, so rows in state 1 come first.
        idList.Sort(SortItem);

        for (int ii = 0; ii < gridItem.transform.childCount; ii++)
        {
            Transform trasItem = gridItem.transform.GetChild(ii);
            if (trasItem != null)
            {
                GameObject obj = trasItem.gameObject;
                obj.SetActive(false);
                // Hidden at once because Destroy takes effect only at the end of the frame, while
                // new rows are added in this same frame.
                GameObject.Destroy(obj);
            }
        }
        //粗犷型清空
        if (itemList != null)
        {
            itemList = new List<PlayPointRewardItem>();
        }

        for (int ii = 0; ii < itemList.Count; ii++)
        {
            itemList[ii].Destory();
        }
		itemList.Clear();

        for (int j = 0; j < idList.Count; j++)
        {
            PlayPointItemData itemData = TGLocalDataManager.getInstance().GetDataMap<PlayPointItemDataMap>().getDataById(idList[j]);
            if (itemData == null)
            {
                continue;
            }
            // Config entries with no server entry are skipped, so the panel lists only ids known
            // to both.
            GameClient.SActivityReward state = PlayPointRewardManager.Instance().GetActivityData(itemData.id);            
            if (state == null)
            {
                continue;
            }

            GameObject go = PubMethod.GetInstanceGObyPath("WelfareSys/PlayPointReward/PlayPointRewardItem", gridItem.gameObject);
            PlayPointRewardItem item = new PlayPointRewardItem(go, this.objPanel);            
            item.SetData(itemData);
            itemList.Add(item);

        }
        // Lays out the rows just added in the UIGrid.
        gridItem.Reposition();
    }

    public void Enable(bool enable)
    {
        if (objPanel != null)
        {
            objPanel.SetActive(enable);
        }
    }

    /// <summary>
    /// Rows release their data first, then the panel's own instance is destroyed and every
    /// reference dropped.
    /// </summary>
    public void Destroy()
    {
        // free itemList
        if (itemList != null)
        {
            for (int ii = 0; ii < itemList.Count; ii++)
            {
                itemList[ii].Destory();
            }
            itemList.Clear();
            itemList = null;
        }
        lblTitle = null;
        lblDesc = null;
        lblTime = null;
        gridItem = null;

        if (objPanel != null)
        {
            GameObject.Destroy(objPanel);
        }
        objPanel = null;
    }

    #endregion

    #region interface function

    #endregion

    #region other function

    #endregion

    public void TimeUpdate(int leftTime)
    {
        // Updates are skipped while the panel is missing or inactive.
        if (this.objPanel == null || !objPanel.activeSelf)
        {
            return;
        }

        // E.g. 90061 seconds is 1 day 01:01:01 and is written with the day field, while 3725 gives
        // 01:02:05 without it.
        TimeSpan startTime = TimeSpan.FromSeconds(leftTime);
        if (startTime.Days == 0)
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}:{1}:{2}", startTime.Hours.ToString("D2"), startTime.Minutes.ToString("D2"), startTime.Seconds.ToString("D2"));
        }
        else
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}天{1}:{2}:{3}", startTime.Days.ToString("D2"), startTime.Hours.ToString("D2"), startTime.Minutes.ToString("D2"), startTime.Seconds.ToString("D2"));
        }
    }

    /// <summary>
    /// Comparer for ids: state 1 is mapped to -1 so it sorts before every other state, other states
    /// sort ascending and equal states fall back to ascending id. E.g. ids 4, 2, 9 with states 2,
    /// 1, 0 give keys 2, -1, 0 and the order 2, 9, 4.
    /// </summary>
    private int SortItem(int l, int r)
    {
        int stateL = (int)PlayPointRewardManager.Instance().GetActivityStatus(l);
        int stateR = (int)PlayPointRewardManager.Instance().GetActivityStatus(r);
        if (stateL != stateR)
        {
            if (stateL == 1)
            {
                stateL = -1;
            }
            if (stateR == 1)
            {
                stateR = -1;
            }
            return stateL.CompareTo(stateR);
        }
        return l.CompareTo(r);
    }
}
