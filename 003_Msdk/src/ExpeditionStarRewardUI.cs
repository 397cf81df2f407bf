/*
 * Drives the star reward list screen. It instantiates the screen prefab under the parent, shows
 * the star count and keeps a pool of ExpeditionStarRewardItemUI rows under Items. Rows are created
 * only when the data list outgrows the pool, and extra rows are disabled. When the data asks for
 * it, the grid is laid out again and the scroll view is reset once layout finishes.
 */
using UnityEngine;

public class ExpeditionStarRewardUI {
    private GameObject gameObject;
    //星星数
    private UILabel Label_StarNum;
    //容器
    private GameObject Items;
    //滚动控制
    private UIScrollView ScrollView_Items;
    //排序控制
    private UIGrid Grid_Items;
    //数据列表
    private ExpeditionStarRewardData data;

    private System.Collections.Generic.List<ExpeditionStarRewardItemUI> itemUiList;
    private IExpeditionUICallBack callBack;
    
    //构造函数
    public ExpeditionStarRewardUI(GameObject parent, IExpeditionUICallBack callBack) {
        this.callBack = callBack;
        this.gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionStarReward", parent);
        
        Label_StarNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_StarNum");
        Items = TGCommonFunc.GetGameObjectByName(gameObject, "Items");
        // Items carries both the scroll view and the grid, so both are taken from the same object.
        ScrollView_Items = Items.GetComponent<UIScrollView>();
        Grid_Items = Items.GetComponent<UIGrid>();
        itemUiList = new System.Collections.Generic.List<ExpeditionStarRewardItemUI>();
    }
    
    //获得数值
    public ExpeditionStarRewardData Data {
        get {
            return data;
        }
    }
    //设置数据
    public void SetData(ExpeditionStarRewardData data) {
        if (null != data) {
            this.data = data;
            Label_StarNum.text = data.starNum.ToString();
            if (null != data.rewardDataList) {
                int i = 0;
                for (i = 0; i < data.rewardDataList.Count; i++) {
                    // A row is created only when the index reaches the pool size; otherwise the
                    // existing row is reused.
                    if (itemUiList.Count == i) {
                        ExpeditionStarRewardItemUI itemUi = new ExpeditionStarRewardItemUI(Items, this.callBack);
                        itemUiList.Add(itemUi);
                    }
                    itemUiList[i].SetData(data.rewardDataList[i]);
                }
                for (; i < itemUiList.Count; i++) {
                    // Surplus rows are only disabled. When a later SetData reuses them, the row's
                    // own SetData enables them again.
                    itemUiList[i].Enable(false);
                }

                // The scroll reset is hooked to onReposition so it runs after the grid has laid
                // out the rows on its next update, rather than before.
                if (data.reposition) {
                    Grid_Items.repositionNow = true;
                    Grid_Items.onReposition = () => {
                        ScrollView_Items.ResetPosition();
                    };
                }
            }
        }
    }

    /// <summary>
    /// Destroys every row wrapper, then the screen object itself.
    /// </summary>
    public void Destroy() {
        if (null != itemUiList) {
            for (int i = 0; i < itemUiList.Count; i++) {
                itemUiList[i].Destroy();
            }
            this.itemUiList.Clear();
            this.itemUiList = null;
        }

        Label_StarNum = null;
        Items = null;
        ScrollView_Items = null;
        Grid_Items = null;

        if (null != this.gameObject) {
            GameObject.Destroy(this.gameObject);
            this.gameObject = null;
        }
    }
}
//星级礼包数值VO类定义
public class ExpeditionStarRewardData {
    //星级数
    public int starNum;
    //是否重排
    public bool reposition;
    //锦囊数值列表
    public System.Collections.Generic.List<ExpeditionStarRewardItemData> rewardDataList;
}
