/*
 * Binds one row of the play-point reward panel to its prefab. The constructor finds the labels,
 * award grid and buttons by child name and wires the Get and Go buttons to the manager singleton.
 * SetData stores the config entry, then ShowAward rebuilds one reward cell per award and
 * RefreshState chooses the visible control from the state the manager holds for that id. Pressing
 * a reward cell shows a tip for the matching _awardCellList entry and releasing hides it. After
 * Destory the row holds no references and must not be used again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayPointRewardItem
{
    /// <summary>
    /// Panel root passed to the tips manager when a reward tip is shown.
    /// </summary>
    private GameObject objRoot;
    public GameObject objItem;

    // item
    private UILabel lblDesc;
    private UILabel lblNum;
    private GameObject gridAward;
    private UIButton btnGet;
    private UIButton btnGo;
    private UISprite spComplete;

    /// <summary>
    /// Set by SetData; both button handlers read it at click time, so SetData must run before
    /// either button can be pressed.
    /// </summary>
    private PlayPointItemData _itemData = null;
    /// <summary>
    /// Display data for each created reward cell in creation order; TipShow indexes it by the
    /// pressed cell's grid child position.
    /// </summary>
    List<ItemNormalData> _awardCellList = new List<ItemNormalData>();

    public PlayPointRewardItem(GameObject item, GameObject root)
    {
        objRoot = root;
        objItem = item;

        lblDesc = TGCommonFunc.GetComponentByName<UILabel>(objItem, "Label_Desc");
        lblNum = TGCommonFunc.GetComponentByName<UILabel>(objItem, "Label_Num");
        gridAward = TGCommonFunc.GetGameObjectByName(objItem, "Grid_Award");
        btnGet = TGCommonFunc.GetComponentByName<UIButton>(objItem, "Button_Get");
        btnGo = TGCommonFunc.GetComponentByName<UIButton>(objItem, "Button_Go");
        spComplete = TGCommonFunc.GetComponentByName<UISprite>(objItem, "Sprite_Complete");

        TGCommonFunc.AddBtnMsg(btnGet.gameObject, delegate(GameObject btn) {
            // Sends a claim for this row's id; the row changes only when the server refresh
            // reaches the manager and the panel is redrawn.
            PlayPointRewardManager.Instance().CSGetPlayPointAward(_itemData.id);
        });

        TGCommonFunc.AddBtnMsg(btnGo.gameObject, delegate(GameObject btn) {
            // Passes the whole jump list; the manager tries the targets in order and opens the
            // first one allowed.
            PlayPointRewardManager.Instance().CSPlayPointGo(_itemData.JumpSys);
        });
    }

    public void SetData(PlayPointItemData data)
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
        // Without a grid or data nothing is cleared or built, so any existing cells stay as they
        // are.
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
            // Show the entry just added to _awardCellList.
            goodsCell.Show(data, string.Empty);
            goodsCell.nameShow = false;
            // Cells are placed by hand 100 units apart by award index, e.g. index 2 sits at x =
            // 200; a skipped null award leaves its slot empty.
            gameObj.transform.localPosition = new Vector3(100 * i, 0, 0);
            gameObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // Press shows the tip for this cell and release hides it, so the tip lasts only while
            // the cell is held.
            TGCommonFunc.AddBtnMsg(gameObj, TipShow, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(gameObj, TipHide, UIButtonMsg.Trigger.OnRelease);
        }
    }

    public void RefreshState()
    {
        // The manager reports CompleteNo for an id it has no entry for, so such a row shows the Go
        // button with an empty count.
        EPlayPointState state = PlayPointRewardManager.Instance().GetActivityStatus(_itemData.id);
        // Every control is hidden and the count cleared first, so each state turns on just its
        // own; a state outside the three cases leaves the row with none shown.
        spComplete.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);
        btnGo.gameObject.SetActive(false);
        lblNum.gameObject.SetActive(false);
        lblNum.text = string.Empty;
        switch (state)
        {
            case EPlayPointState.CompleteNo:
                btnGo.gameObject.SetActive(true);
                lblNum.gameObject.SetActive(true);
                GameClient.SActivityReward data = PlayPointRewardManager.Instance().GetActivityData(_itemData.id);
                if (data != null)
                {
                    // E.g. cur_ 3 and total_ 5 show "3/5".
                    lblNum.text = string.Format("{0}/{1}", data.cur_, data.total_);
                }
                break;
            case EPlayPointState.Complete:
                btnGet.gameObject.SetActive(true);
                break;
            case EPlayPointState.Award:
                spComplete.gameObject.SetActive(true);
                break;
        }
    }

    void TipShow(GameObject btn)
    {
        // Locates the pressed cell among the grid children and uses that position as the index
        // into _awardCellList.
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
    /// Releases each cell's data, then drops the list and all widget references; the row's
    /// GameObject itself is not destroyed here.
    /// </summary>
    public void Destory() {
        if(_awardCellList!=null)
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
