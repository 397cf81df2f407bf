/*
 * Drives one row of the VipDay panel. The constructor finds the row's widgets and wires its Get
 * and Go buttons to VipDayManager. SetData binds one configured unit and rebuilds its reward icons
 * and buttons. RefreshState chooses which button or mark to show from the state the manager holds
 * for the unit's guid. Reward icons keep their display data in _awardCellList in creation order,
 * and TipShow relies on that order to find the tip for a pressed icon.
 */
using UnityEngine;
using Module.Log;
using System;
using System.Collections.Generic;
using Utility;
using UI;
using SPELL;
using static GameClient;
using LuaInterface;



public class VipDayItem
{
	/// <summary>
	/// UI物体总父类 
	/// </summary>
	public GameObject objItem;
	private GameObject objRoot;
	private UILabel lblDesc;
	private UILabel lblNum;
	private GameObject gridAward;
    private UIButton btnGet;
    private UIButton btnGo;
    private UISprite spComplete;

	/// <summary>
	/// The config unit currently shown; the button handlers read its guid when clicked, so SetData
	/// must have run before any click.
	/// </summary>
	private SDailyVipActivityUnitData _itemData;
	private List<ItemNormalData> _awardCellList = new List<ItemNormalData>();
	private VipDayManager _manager;

    /// <summary>
    /// A single list reused across SetData calls, because the Go handler captures this instance
    /// rather than a copy.
    /// </summary>
    private List<ELimitSystemType> _jumpSys;

    public VipDayItem(GameObject item,GameObject root)
	{
		_manager = VipDayManager.Instance();
		objRoot = root;
		objItem = item;
		lblDesc = TGCommonFunc.GetComponentByName<UILabel>(objItem, "Label_Desc");
		lblNum = TGCommonFunc.GetComponentByName<UILabel>(objItem, "Label_Num");
		gridAward = TGCommonFunc.GetGameObjectByName(objItem, "Grid_Award");
		btnGet = TGCommonFunc.GetComponentByName<UIButton>(objItem, "Button_Get");
        btnGo = TGCommonFunc.GetComponentByName<UIButton>(objItem, "Button_Go");
        spComplete = TGCommonFunc.GetComponentByName<UISprite>(objItem, "Sprite_Complete");

		TGCommonFunc.AddBtnMsg(btnGet.gameObject, new UIMsgDelegate(delegate(GameObject btn)
		{
            if (_manager != null)
            {
                // Sends the claim request for this unit's guid to the server.
                _manager.CSGetAward(_itemData.guid_);
            }
		}), UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_EXP);

        _jumpSys = new List<ELimitSystemType>();
        TGCommonFunc.AddBtnMsg(btnGo.gameObject, new UIMsgDelegate(delegate(GameObject btn)
        {
            _manager.CSGo(_jumpSys);
        }), UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_EXP);
	}

    /// <summary>
    /// A null unit is ignored, leaving the previous binding and display. The jump list receives at
    /// most one system, parsed case-insensitively from jumpSys_.
    /// </summary>
    public void SetData(SDailyVipActivityUnitData data)
	{
		if (data == null)
			return;
		_itemData = data;
		lblDesc.text = _itemData.desc_;
		
		ShowAward();
		RefreshState();

        _jumpSys.Clear();
        if (null != _itemData && !string.IsNullOrEmpty(_itemData.jumpSys_))
        {
            _jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), _itemData.jumpSys_, true));
        }
	}

	public void ShowAward()
	{
		if (gridAward == null || _itemData == null)
			return;

		//以前的奖励物品
		for (int idx = 0; idx < gridAward.transform.childCount; idx++)
		{
			// Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
			// during this loop and indexing by idx reaches every old cell.
			Transform objCell = gridAward.transform.GetChild(idx);
			if (objCell != null)
				GameObject.Destroy(objCell.gameObject);
		}
		_awardCellList.Clear();
		
		List<PlayerReward> awardList = _itemData.getRewards();
		if (awardList != null)
		{
			for (int idx = 0; idx < awardList.Count; idx++)
			{
				// Rewards with a zero or negative count get no icon.
				if (awardList[idx] != null && awardList[idx].reward_count_ > 0)
				{
					GameObject objCell = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", gridAward.gameObject);
					if (objCell == null)
						continue;
					ItemNormalUI tmpNomUI = new ItemNormalUI(objCell);
					ItemNormalData tmpItemData = PubMethod.GetItemNormalData(awardList[idx], false, "Plan1");
					_awardCellList.Add(tmpItemData);
					tmpNomUI.Show(tmpItemData, "");
					tmpNomUI.nameShow = false;
					// The offset uses the reward's index in the list rather than the number of
					// icons created so far, so a skipped reward leaves a 100-unit gap.
					objCell.transform.localPosition = new Vector3(100 * idx, 0, 0);
					objCell.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
					// Pressing an icon shows its tip, and releasing hides it.
					TGCommonFunc.AddBtnMsg(objCell, new UIMsgDelegate(TipShow), UIButtonMsg.Trigger.OnPress, AudioType.AUDIO_EXP);
					TGCommonFunc.AddBtnMsg(objCell, new UIMsgDelegate(TipHide), UIButtonMsg.Trigger.OnRelease, AudioType.AUDIO_EXP);
				}
			}
		}
	}

	public void RefreshState()
	{
        // Every widget is hidden first so that only the one for the current state shows; a state
        // outside the three cases leaves the row with no button, label or mark.
        EVipDayState state = _manager.GetActivityStatus(_itemData.guid_);
		spComplete.gameObject.SetActive(false);
		btnGet.gameObject.SetActive(false);
        btnGo.gameObject.SetActive(false);
		lblNum.gameObject.SetActive(false);
		lblNum.text = string.Empty;
		switch (state)
		{
            case EVipDayState.CompleteNo:
                btnGo.gameObject.SetActive(true);
                lblNum.gameObject.SetActive(true);
                {
                    SActivityReward data = _manager.GetActivityData(_itemData.guid_);
                    if (null != data)
                    {
                        int curValue = VipDayManager.Instance().GetCurValue(_itemData.guid_);
                        // Progress is the current value over vip_lvl_; for example, 2 reached of 5
                        // shows "2/5". When the manager holds no data for the guid, the label
                        // stays empty.
                        lblNum.text = string.Format("{0}/{1}", curValue.ToString(), _itemData.vip_lvl_.ToString());
                    }
                    
                }
                break;
			case EVipDayState.Complete:
				btnGet.gameObject.SetActive(true);
				break;
			case EVipDayState.Award:
				spComplete.gameObject.SetActive(true);
				break;
		}
	}

	private void TipShow(GameObject btn)
	{
		for (int idx = 0; idx < gridAward.transform.childCount; idx++)
		{
			// The child index doubles as the index into _awardCellList, because both are filled in
			// the same order in ShowAward.
			if (gridAward.transform.GetChild(idx).gameObject == btn)
			{
				CommonTipsManager.getInstance().showTips(objRoot, _awardCellList[idx], btn.transform.position, new Vector3(), true, "", 0);
				break;
			}
		}
	}

	private void TipHide(GameObject btn)
	{
		CommonTipsManager.getInstance().hideTips();
	}

    /// <summary>
    /// Releases the reward display data and drops the widget references; the row object itself is
    /// removed along with the grid children by VipDayPanel.
    /// </summary>
    public void Destory()
    {
        if (_awardCellList != null)
        {
            for (int i = 0; i < _awardCellList.Count; i++)
            {
                _awardCellList[i].Destory();
            }
            _awardCellList.Clear();
            _awardCellList = null;
        }
        _itemData = null;
        
        lblDesc = null;
        lblNum = null;
        gridAward = null;
        btnGet = null;
        spComplete = null;
        btnGo = null;
    }
}
