/*
 * Binds one row of the spurt reward panel to its prefab. The constructor finds the widgets by
 * child name and wires the Get button to the manager singleton's claim request. SetData stores the
 * item, then ShowAward rebuilds one reward cell per award and RefreshState shows the count, the
 * Get button or the completion sprite from the state the manager holds for that id. Pressing a
 * reward cell shows a tip for the matching _awardCellList entry, releasing hides it, and Destory
 * drops every reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpurtRewardItem
{
    private GameObject objRoot;
    public GameObject objItem;

    // item
    private UILabel lblDesc;
    private UILabel lblNum;
    private GameObject gridAward;
    private UIButton btnGet;
    private UISprite spComplete;
    /// <summary>
    /// RefreshState hides this sprite and no branch turns it back on.
    /// </summary>
    private UISprite spCompleteNo;

    /// <summary>
    /// Set by SetData; the Get handler reads its id at click time, so SetData must run first.
    /// </summary>
    private SpurtItemData _itemData = null;
    /// <summary>
    /// Display data for each created cell in creation order, indexed by TipShow through the pressed
    /// cell's grid child position.
    /// </summary>
    List<ItemNormalData> _awardCellList = new List<ItemNormalData>();

    public SpurtRewardItem(GameObject item, GameObject root)
    {
        objRoot = root;
        objItem = item;

        lblDesc = TGCommonFunc.GetComponentByName<UILabel>(objItem, "Label_Desc");
        lblNum = TGCommonFunc.GetComponentByName<UILabel>(objItem, "Label_Num");
        gridAward = TGCommonFunc.GetGameObjectByName(objItem, "Grid_Award");
        btnGet = TGCommonFunc.GetComponentByName<UIButton>(objItem, "Button_Get");
        spComplete = TGCommonFunc.GetComponentByName<UISprite>(objItem, "Sprite_Complete");
        spCompleteNo = TGCommonFunc.GetComponentByName<UISprite>(objItem, "Sprite_CompleteNo");

        TGCommonFunc.AddBtnMsg(btnGet.gameObject, delegate(GameObject btn)
        {
            // Sends a claim for this row's id; the row changes once the server's answer reaches
            // the manager and the panel is redrawn.
            SpurtRewardManager.Instance().CSGetSpurtAward(_itemData.id);
        });
    }

    public void SetData(SpurtItemData data)
    {
        _itemData = data;

        lblDesc.text = _itemData.Desc;
        // Cells are built before RefreshState so that the row's controls are set after its
        // contents.
        ShowAward();
        RefreshState();
    }

    public void ShowAward()
    {
        if (gridAward == null || _itemData == null)
        {
            return;
        }
        //clear childs
        for (int index = 0; index < gridAward.transform.childCount; index++)
        {
            Transform child = gridAward.transform.GetChild(index);
            if (child != null)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
        _awardCellList.Clear();
        // set childs
        for (int i = 0; i < _itemData.AwardList.Count; ++i)
        {
            if (_itemData.AwardList[i] == null)
            {
                continue;
            }

            GameObject gameObj = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", gridAward.gameObject);

            if (gameObj == null)
            {
                continue;
            }
            ItemNormalUI goodsCell = new ItemNormalUI(gameObj);
            ItemNormalData data = PubMethod.GetItemNormalData(_itemData.AwardList[i], false, "Plan1");
            _awardCellList.Add(data);
            // Each cell shows the data just added for it, so a skipped award shifts nothing.
            goodsCell.Show(data, string.Empty);
            goodsCell.nameShow = false;
            // Placed by award index 100 units apart, e.g. index 3 at x = 300; a skipped null award
            // leaves its slot empty.
            gameObj.transform.localPosition = new Vector3(100 * i, 0, 0);
            gameObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            TGCommonFunc.AddBtnMsg(gameObj, TipShow, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(gameObj, TipHide, UIButtonMsg.Trigger.OnRelease);
        }
    }

    public void RefreshState()
    {
        // Ids the manager has no entry for come back as CompleteNo, which shows the count label
        // with empty text.
        ESpurtState state = SpurtRewardManager.Instance().GetActivityStatus(_itemData.id);
        // All controls are hidden first so each state turns on only its own; any other state
        // leaves the row with none shown.
        spComplete.gameObject.SetActive(false);
        spCompleteNo.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);
        lblNum.gameObject.SetActive(false);
        lblNum.text = string.Empty;
        switch (state)
        {
            case ESpurtState.CompleteNo:
                lblNum.gameObject.SetActive(true);
                GameClient.SActivityReward data = SpurtRewardManager.Instance().GetActivityData(_itemData.id);
                if (data != null)
                {
                    // E.g. cur_ 40 and total_ 100 show "40/100".
                    lblNum.text = string.Format("{0}/{1}", data.cur_, data.total_);
                }
                break;
            case ESpurtState.Complete:
                btnGet.gameObject.SetActive(true);
                break;
            case ESpurtState.Award:
                spComplete.gameObject.SetActive(true);
                break;
        }
    }

    void TipShow(GameObject btn)
    {
        // The pressed cell's grid child position is used as the index into _awardCellList.
        for (int i = 0; i < gridAward.transform.childCount; ++i)
        {
            if (gridAward.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(objRoot, _awardCellList[i], btn.transform.position, Vector3.zero);
                break;
            }
        }
    }
    void TipHide(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Releases each cell's data and drops all references; the row's GameObject is not destroyed
    /// here.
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
        spCompleteNo = null;
    }
}
