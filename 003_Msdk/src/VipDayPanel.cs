/*
 * Builds the VipDay panel and its rows. The constructor instantiates the panel under the UI camera
 * and finds its labels and grid. Show fills the title and description from the welfare index and
 * rebuilds the rows. TimeUpdate writes the countdown that VipDayManager feeds it. Rows are
 * VipDayItem instances built from config ids that also have server data, ordered by SortItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Module.Log;
using static GameClient;


public class VipDayPanel
{
	/// <summary>
	/// UI物体总父类
	/// </summary>
	public GameObject objPanel;
	private UILabel lblTitle;
	private UILabel lblDesc;
	private UILabel lblTime;
	private UIGrid gridItem;
	
	private List<VipDayItem> _itemList = new List<VipDayItem>();
	
	public VipDayPanel()
	{
		GameObject objParent = EldaRaCore.GetIntance().GetUICameraGO();
		objPanel = PubMethod.GetInstanceGObyPath(VipDayData.PATH_PREFAB_PANEL, objParent);
		lblTitle = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Title");
		lblDesc = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Desc");
        lblTime = TGCommonFunc.GetComponentByName<UILabel>(objPanel, "Label_Time");
		gridItem = TGCommonFunc.GetComponentByName<UIGrid>(objPanel, "Grid");
	}
	
	public void Show()
	{
		objPanel.SetActive(true);

		SActivityIndexItem indexItem = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.VipDay);
		// Rows are rebuilt only when the welfare index has an entry for VipDay; otherwise the
		// panel opens with its earlier rows.
		if (indexItem != null)
		{
			lblTitle.text = indexItem.title_;
			lblDesc.text = indexItem.description_;
			ShowItems();
		}
	}
	
	void ShowItems()
	{
        List<int> dataIdList = GameClient.getDailyVipDataIds();
		if (dataIdList == null || gridItem == null)
			return;

        // Sorting reads the manager's current states, so calling Show after a state change
        // reorders the rows.
        dataIdList.Sort(SortItem);

		for (var i=0; i<gridItem.transform.childCount; i++)
		{
			Transform tranCell = gridItem.transform.GetChild(i);
			if (tranCell != null)
			{
				GameObject objCell = tranCell.gameObject;
				// Deactivated first because Destroy takes effect only at the end of the frame, and
				// the old rows would otherwise stay visible until then.
				objCell.SetActive(false);
				UnityEngine.Object.Destroy(objCell);
			}
		}
		
		if (_itemList != null)
			_itemList = new List<VipDayItem>();
		
		for (int idx = 0; idx < _itemList.Count; idx++)
		{
			_itemList[idx].Destory();
		}
		_itemList.Clear();
		
		for (int idx = 0; idx < dataIdList.Count; idx++)
		{
			SDailyVipActivityUnitData itemData = GameClient.getDailyVipData(dataIdList[idx]);
			if (itemData == null)
				continue;
            // Ids present in the config but missing from the server list get no row.
            SActivityReward actReward = VipDayManager.Instance().GetActivityData(itemData.guid_);
			if (actReward == null)
				continue;

			GameObject objItem = PubMethod.GetInstanceGObyPath(VipDayData.PATH_PREFAB_ITEM, gridItem.gameObject);
			VipDayItem vipItem = new VipDayItem(objItem, objPanel);
			vipItem.SetData(itemData);
			_itemList.Add(vipItem);
		}

		// Lays out the new rows in the grid once all of them have been added.
		gridItem.Reposition();
	}

	public void Enable(bool enable)
	{
		if (objPanel != null)
			objPanel.SetActive(enable);
	}

	/// <summary>
	/// 游戏内存
	/// </summary>
	public void Destroy()
	{
		if (_itemList != null)
		{
			for (int idx = 0; idx < _itemList.Count; idx++)
			{
				_itemList[idx].Destory();
			}
			_itemList.Clear();
			_itemList = null;
		}

		lblTitle = null;
		lblDesc = null;
        lblTime = null;
		gridItem = null;

		if (objPanel != null)
			GameObject.Destroy(objPanel);
		objPanel = null;
	}

	public void TimeUpdate(int leftTime)
	{
		// Skipped while the panel is gone or inactive.
		if (objPanel == null || !objPanel.activeSelf)
			return;

		TimeSpan span = TimeSpan.FromSeconds(leftTime);
		// Days appear only when nonzero; for example, 90061 s gives 01天01:01:01 and 3661 s gives
		// 01:01:01.
		if (span.Days == 0)
		{
			lblTime.text = string.Format("倒计时[32ffd1]:{0}:{1}:{2}",
			                             span.Hours.ToString("D2"), span.Minutes.ToString("D2"), span.Seconds.ToString("D2"));
		}
		else
		{
			lblTime.text = string.Format("倒计时[32ffd1]:{0}天{1}:{2}:{3}",
			                             span.Days.ToString("D2"), span.Hours.ToString("D2"), span.Minutes.ToString("D2"), span.Seconds.ToString("D2"));
		}
	}

    /// <summary>
    /// 排序，已达成>未达成>已领取
    /// </summary>
    int SortItem(int l, int r)
    {
        // Complete is remapped to -1 so claimable items sort first; other states order by their
        // enum values, and equal states order by id ascending, so two Complete items 7 and 4 give
        // 4 then 7.
        int stateL = (int)VipDayManager.Instance().GetActivityStatus(l);
        int stateR = (int)VipDayManager.Instance().GetActivityStatus(r);

        if (stateL != stateR)
        {
            //强制修改进度ID，直接让已完成排在已领取的前面
            if (stateL == (int)EVipDayState.Complete)
                stateL = -1;
            if (stateR == (int)EVipDayState.Complete)
                stateR = -1;
            
            return stateL.CompareTo(stateR);
        }
        else
        {
            return l.CompareTo(r);
        }
    }
}
