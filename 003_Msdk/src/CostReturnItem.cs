/*
 * Builds one row of the single-consumption rebate window from a CostReturnLocalData entry. Reward
 * cells are cloned from a prefab cached by CostReturnManager. The remaining-count label and the
 * state indicator are read from the manager's _itemDataList and GetActivityStatus. The claim
 * button sends the claim through the manager and then a fresh state request. SetData must run
 * before RefreshState or a click, since both read _itemData.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class CostReturnItem
{
    public GameObject objItem;
    private GameObject objRoot;
    private UILabel lblDesc;
    private UILabel lblNum;
    private GameObject gridAward;
    private UIButton btnGet;
    private UISprite spCompleteNo;
    private UISprite spriteReveiveReward;

    private CostReturnLocalData _itemData;
    private List<ItemNormalData> _awardCellList = new List<ItemNormalData>();

    private CostReturnManager _manager;

    private int curGetTimes = 0; //已领取次数

    public CostReturnItem(GameObject item, GameObject root)
    {
        objRoot = root;
        objItem = item;
        _manager = CostReturnManager.Instance();

        lblDesc = objItem.GetComponentByName<UILabel>("Label_Desc");
        lblNum = objItem.GetComponentByName<UILabel>("Label_Num");
        gridAward = objItem.GetGameObjectByName("Grid_Award");
        btnGet = objItem.GetComponentByName<UIButton>("Button_Get");
        spCompleteNo = objItem.GetComponentByName<UISprite>("Sprite_CompleteNo");
        spriteReveiveReward = objItem.GetComponentByName<UISprite>("Sprite_ReceiveReward");
        
        if (btnGet != null)
        {
            TGCommonFunc.AddBtnMsg(btnGet.gameObject, (GameObject btn) =>
            {
                if (_manager == null)
                {
                    return;
                }
                
                // Claims the gift whose guid this row holds.
                _manager.CSGetAward(_itemData.guid);

                // 领取不会立刻把领取按钮置灰，必须发信息请求
                EldaRaCore.HandleGMCmd("singleconsume_reqstat");
            });
        }
    }

    /// <summary>
    /// The data must not be null, because its desc is read at once.
    /// </summary>
    public void SetData(CostReturnLocalData data)
    {
        _itemData = data;

        lblDesc.text = _itemData.desc;
        
        ShowAward();

        RefreshState();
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
                // Destroy is deferred to the end of the frame, so childCount stays stable during
                // this loop.
                GameObject.Destroy(child.gameObject);
            }
        }

        _awardCellList.Clear();

        for (int i = 0; i < _itemData.awardList.Count; i++)
        {
            if (_itemData.awardList[i] == null)
            {
                continue;
            }
            
            // Each cell is cloned from the prefab cached in CostReturnManager.m_dic under the
            // third entry of pathList; null awards and failed clones are skipped.
            GameObject item = PubMethod.GetInstanceGobyPrefab(CostReturnManager.m_dic[CostReturnManager.Instance().pathList[2]] as GameObject, gridAward.gameObject);
            if (item == null)
            {
                continue;
            }
            
            ItemNormalUI itemUI = new ItemNormalUI(item);

            ItemNormalData itemData = PubMethod.GetItemNormalData(_itemData.awardList[i], false, "Plan1");
            _awardCellList.Add(itemData);

            itemUI.Show(itemData, string.Empty);
            itemUI.nameShow = false;

            // Placed by list index, so a skipped award leaves a 100-unit gap.
            item.transform.localPosition = new Vector3(i * 100, 0, 0);
            item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            TGCommonFunc.AddBtnMsg(item, TipShow, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(item, TipHide, UIButtonMsg.Trigger.OnRelease);
        }
    }

    public void RefreshState()
    {
        ECostReturnState state = _manager.GetActivityStatus(_itemData.guid);

        spCompleteNo.gameObject.SetActive(false);
        spriteReveiveReward.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);
        lblNum.gameObject.SetActive(true);
        // Remaining claims are the limit minus the server's total_; e.g. a limit of 5 and a total
        // of 2 shows 3/5. With no matching entry the label keeps its previous text, and if ids
        // repeat the last match wins.
        for (int i = 0; i < _manager._itemDataList.Count; i++)
        {
            if (_manager._itemDataList[i].item_id_ == _itemData.guid)
            {
                lblNum.text = (_itemData.gift_limit_ - _manager._itemDataList[i].total_).ToString() + '/' + _itemData.gift_limit_.ToString();
            }
        }

        // Exactly one of the unclaimable sprite, the claim button or the claimed sprite is shown
        // for the three known states; any other state shows none.
        switch (state)
        {
            case ECostReturnState.CompleteNo:
                spCompleteNo.gameObject.SetActive(true);
                break;
            case ECostReturnState.Complete:
                btnGet.gameObject.SetActive(true);
                break;
            case ECostReturnState.ReceiveReward:
                spriteReveiveReward.gameObject.SetActive(true);
                break;
        }
    }

    private void TipShow(GameObject btn)
    {
        for (int i = 0; i < gridAward.transform.childCount; ++i)
        {
            // The pressed cell's index among the grid's children picks the matching entry in
            // _awardCellList.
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
    /// Releases the reward data and drops references to the row's data and widgets.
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
    }
}
