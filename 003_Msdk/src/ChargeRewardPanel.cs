/*
 * Builds and updates the recharge gift window. ChargeRewardPanel instantiates its prefab under the
 * UI camera object. On Show it fills the title and description from the welfare index entry and
 * rebuilds one ChargeRewardItem row for each configured gift id that also has server data in
 * ChargeRewardManager, sorted so claimable rows come first. Each row reads its state from the
 * manager, shows a progress count, a claim button or a done sprite, and sends clicks back to the
 * manager's CSGetAward or CSGo. Destroy tears down the rows and the panel object, and TimeUpdate
 * writes the countdown text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

public class ChargeRewardItem
{
    public GameObject objItem;

    /// <summary>
    /// The panel object, used as the parent when reward tips are shown.
    /// </summary>
    private GameObject objRoot;

    private UILabel lblDesc;
    private UILabel lblNum;

    private GameObject gridAward;
    private UIButton btnGet;
    private UIButton btnGo;
    private UISprite spComplete;

    private SRechargeHaveGiftData _itemData;
    /// <summary>
    /// Reward data in the order cells were added to the grid; TipShow relies on this matching the
    /// grid's child order.
    /// </summary>
    private List<ItemNormalData> _awardCellList = new List<ItemNormalData>();

    private ChargeRewardManager _manager;

    /// <summary>
    /// Target systems for the go button, rebuilt on each SetData from the gift's jump text.
    /// </summary>
    private List<ELimitSystemType> _jumpSys;

    public ChargeRewardItem(GameObject item, GameObject root)
    {
        _manager = ChargeRewardManager.Instance();

        objRoot = root;

        objItem = item;
        lblDesc = objItem.GetComponentByName<UILabel>("Label_Desc");
        lblNum = objItem.GetComponentByName<UILabel>("Label_Num");
        gridAward = objItem.GetGameObjectByName("Grid_Award");
        btnGet = objItem.GetComponentByName<UIButton>("Button_Get");
        btnGo = objItem.GetComponentByName<UIButton>("Button_Go");
        spComplete = objItem.GetComponentByName<UISprite>("Sprite_Complete");
        
        _jumpSys = new List<ELimitSystemType>();

        if (btnGet)
        {
            // The click handlers read _itemData and _jumpSys at click time, so they act on the
            // data from the latest SetData call.
            TGCommonFunc.AddBtnMsg(btnGet.gameObject, (GameObject btn) =>
            {
                if (_manager != null)
                {
                    _manager.CSGetAward(_itemData.guid_);
                }
            });
        }

        if (btnGo)
        {
            TGCommonFunc.AddBtnMsg(btnGo.gameObject, (GameObject btn) =>
            {
                if (_manager != null)
                {
                    _manager.CSGo(_jumpSys);
                }
            });
        }
    }

    /// <summary>
    /// A null gift leaves the row's labels and buttons as they were.
    /// </summary>
    public void SetData(SRechargeHaveGiftData data)
    {
        _itemData = data;

        if (_itemData == null)
        {
            return;
        }

        lblDesc.text = _itemData.desc;

        ShowAward();

        RefreshState();

        _jumpSys.Clear();
        if (_itemData != null && !string.IsNullOrEmpty(_itemData.jump))
        {
            // The jump text is parsed as an ELimitSystemType name, ignoring case; Enum.Parse
            // throws if it matches no name. An empty text leaves the go list empty, so CSGo does
            // nothing.
            _jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), _itemData.jump, true));
        }
    }

    public void ShowAward()
    {
        if (gridAward == null || _itemData == null)
        {
            return;
        }

        //清空缓存
        for (int i = 0; i < gridAward.transform.childCount; ++i)
        {
            Transform child = gridAward.transform.GetChild(i);
            if (child != null)
            {
                // Destroy takes effect only at the end of the frame, so childCount stays stable
                // during this loop.
                GameObject.Destroy(child.gameObject);
            }
        }

        _awardCellList.Clear();

        //生成新的
        List<PlayerReward> list = _itemData.getRewards();
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Rewards with a count of zero or less get no cell.
                if (list[i] != null && list[i].reward_count_ > 0.0f)
                {
                    GameObject item = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", gridAward.gameObject);
                    if (item == null)
                    {
                        continue;
                    }
                    
                    ItemNormalUI itemUI = new ItemNormalUI(item);

                    ItemNormalData itemData = PubMethod.GetItemNormalData(list[i], false, "Plan1");
                    _awardCellList.Add(itemData);

                    itemUI.Show(itemData);
                    itemUI.nameShow = false;

                    // Cells are placed by the reward's index in the list, so a skipped reward
                    // leaves a gap; e.g. the third reward sits at x = 200.
                    item.transform.localPosition = new Vector3(i * 100, 0, 0);
                    item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                    // Pressing a cell shows its tip, and releasing it hides the tip.
                    TGCommonFunc.AddBtnMsg(item, TipShow, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(item, TipHide, UIButtonMsg.Trigger.OnRelease);
                }
            }
        }
    }

    public void RefreshState()
    {
        // Every indicator is hidden first and one is turned on for each known state, so a state
        // outside the three cases leaves the row with nothing shown.
        EChargeState state = _manager.GetActivityStatus(_itemData.guid_);

        spComplete.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);
        btnGo.gameObject.SetActive(false);
        lblNum.gameObject.SetActive(false);
        lblNum.text = string.Empty;

        switch (state)
        {
            case EChargeState.CompleteNo:
                btnGo.gameObject.SetActive(true);
                lblNum.gameObject.SetActive(true);
                SActivityReward item = _manager.GetActivityData(_itemData.guid_);
                if (item != null)
                {
                    // Shows progress as current over total, e.g. 3/10; the label stays empty when
                    // the manager has no entry for this gift.
                    lblNum.text = string.Format("{0}/{1}", item.cur_, item.total_);
                }
                break;
            case EChargeState.Complete:
                btnGet.gameObject.SetActive(true);
                break;
            case EChargeState.Award:
                spComplete.gameObject.SetActive(true);
                break;
        }
    }
    
    private void TipShow(GameObject btn)
    {
        // Finds the pressed cell's index among the grid's children and uses that index to pick the
        // tip data.
        for (int i = 0; i < gridAward.transform.childCount; ++i)
        {
            if (gridAward.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(objRoot, _awardCellList[i], btn.transform.position);
                break;
            }
        }
    }

    private void TipHide(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Releases the reward data and drops widget references; the row's GameObject is destroyed by
    /// the panel when it clears the grid or destroys itself.
    /// </summary>
    public void Destory()
    {
        if (_awardCellList != null)
        {
            for (int i = 0; i < _awardCellList.Count; ++i)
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

public class ChargeRewardPanel
{
    public GameObject objPanel;

    private UILabel lblTitle;
    private UILabel lblDesc;
    private UILabel lblTime;
    private UIGrid gridItem;
    
    private List<ChargeRewardItem> _itemList = new List<ChargeRewardItem>();

    public ChargeRewardPanel()
    {
        // The panel prefab is instantiated under the UI camera object, and its labels and grid are
        // looked up by name.
        GameObject objCanvas = EldaRaCore.GetIntance().GetUICameraGO();

        objPanel = PubMethod.GetInstanceGObyPath("WelfareSys/ChargeReward/ChargeRewardPanel", objCanvas);
        lblTitle = objPanel.GetComponentByName<UILabel>("Label_Title");
        lblDesc = objPanel.GetComponentByName<UILabel>("Label_Desc");
        lblTime = objPanel.GetComponentByName<UILabel>("Label_Time");
        gridItem = objPanel.GetComponentByName<UIGrid>("Grid");
    }

    public void Show()
    {
        objPanel.SetActive(true);

        // Title, description and rows are refreshed only when the welfare index has an entry for
        // this activity; otherwise the panel is shown with its previous contents.
        SActivityIndexItem item = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.ACTIVITY_RECHARGEACTIVITY);
        if (item != null)
        {
            lblTitle.text = item.title_;
            lblDesc.text = item.description_;

            ShowItems();
        }
    }

    private void ShowItems()
    {
        // Uses the configured gift ids; a null list or a missing grid leaves the rows as they are.
        List<int> itemList = EldaRaCore.GetIntance().getRechargeHaveGiftDataIds();
        if (itemList == null || gridItem == null)
        {
            return;
        }
        
        // Sorted before building, so the grid order puts claimable rows first.
        itemList.Sort(SortItem);

        //清空缓存
        for (int i = 0; i < gridItem.transform.childCount; ++i)
        {
            Transform child = gridItem.transform.GetChild(i);
            if (child != null)
            {
                GameObject childGo = child.gameObject;
                // Hidden at once because Destroy is deferred to the end of the frame, and the old
                // rows would stay visible until then.
                childGo.SetActive(false);
                GameObject.Destroy(childGo);
            }
        }

        if (_itemList != null)
        {
            _itemList = new List<ChargeRewardItem>();
        }

        for (int i = 0; i < _itemList.Count; ++i)
        {
            _itemList[i].Destory();
        }
        _itemList.Clear();

        //生成
        for (int i = 0; i < itemList.Count; i++)
        {
            // Rows are built only for ids that have both static gift data and a server entry in
            // the manager.
            SRechargeHaveGiftData rechargeHaveGiftData = GameClient.getRechargeHaveGiftItmeData(itemList[i]);
            if (rechargeHaveGiftData == null)
            {
                continue;
            }

            SActivityReward actItemData = ChargeRewardManager.Instance().GetActivityData(rechargeHaveGiftData.guid_);
            if (actItemData == null)
            {
                continue;
            }

            GameObject item = PubMethod.GetInstanceGObyPath("WelfareSys/ChargeReward/ChargeRewardItem", gridItem.gameObject);

            ChargeRewardItem itemData = new ChargeRewardItem(item, objPanel);
            itemData.SetData(rechargeHaveGiftData);

            _itemList.Add(itemData);
        }

        // Lays out the new rows in the grid once all of them are added.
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
        if (_itemList != null)
        {
            for (int i = 0; i < _itemList.Count; ++i)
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

        if (objPanel != null)
        {
            GameObject.Destroy(objPanel);
        }
        objPanel = null;
    }

    public void TimeUpdate(int leftTime)
    {
        // Skips updates while the panel is missing or inactive, which is why Enter shows the panel
        // before its first update.
        if (objPanel == null || objPanel.activeSelf == false)
        {
            return;
        }
        
        // Whole days appear only when there are any; e.g. 3725 gives 01:02:05 and 90061 gives
        // 01天01:01:01.
        TimeSpan ts = TimeSpan.FromSeconds(leftTime);

        if (ts.Days == 0)
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}:{1}:{2}",
            ts.Hours.ToString("D2"),
            ts.Minutes.ToString("D2"),
            ts.Seconds.ToString("D2"));
        }
        else
        {
            lblTime.text = string.Format("倒计时[32ffd1]:{0}天{1}:{2}:{3}",
            ts.Days.ToString("D2"),
            ts.Hours.ToString("D2"),
            ts.Minutes.ToString("D2"),
            ts.Seconds.ToString("D2"));
        }
    }

    private int SortItem(int l, int r)
    {
        // Compares gift ids by their state in the manager, with unknown ids counted as CompleteNo.
        int lState = (int)ChargeRewardManager.Instance().GetActivityStatus(l);
        int rState = (int)ChargeRewardManager.Instance().GetActivityStatus(r);

        if (lState != rState)
        {
            // Complete is mapped to -1 so claimable rows sort before any state with a non-negative
            // value; other differing states are ordered by their enum value.
            if (lState == (int)EChargeState.Complete)
            {
                lState = -1;
            }
            if (rState == (int)EChargeState.Complete)
            {
                rState = -1;
            }
            
            return lState.CompareTo(rState);
        }

        // Equal states fall back to ascending id, e.g. 3 before 7.
        return l.CompareTo(r);
    }
}
