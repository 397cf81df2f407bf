/*
 * Drives one tier of the star reward list. The constructor instantiates the tier prefab, caches
 * its widgets and wires a click. The click claims the tier through the callback, but only while
 * its data says it can be claimed. SetData shows the threshold, the received stamp and a glow when
 * claimable, and fills a pooled list of reward item views: views are added only when more are
 * needed and surplus ones are hidden. Pressing a reward view shows its tip, and releasing hides
 * it.
 */
using UnityEngine;
using CSProtocol;
using System.Collections.Generic;

public class ExpeditionStarRewardItemUI {
    private GameObject gameObject;
    //价格
    private UILabel Label_Cost;
    //已获得的印章
    private UISprite Sprite_HasGet;
    //闪动效果
    private GameObject FXU_LiuGuang;
    //点击区域
    private UnityEngine.Collider2D collider2D_gameObject;
    //奖励列表容器
    private GameObject Rewards;
    //奖励列表排序控制
    private UIGrid Grid_Rewards;

    /// <summary>
    /// Pool of reward views. Its entries are reused across SetData calls and only destroyed in
    /// Destroy.
    /// </summary>
    private List<ItemNormalUI> m_itemUiList;
    //数据VO
    private ExpeditionStarRewardItemData data;
    private IExpeditionUICallBack callBack;
    
    //构造函数
    public ExpeditionStarRewardItemUI(GameObject parent, IExpeditionUICallBack callBack) {
        this.callBack = callBack;
        this.gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionStarRewardItem", parent);
        
        Label_Cost = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Cost");
        Sprite_HasGet = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_HasGet");
        FXU_LiuGuang = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_LiuGuang");
        collider2D_gameObject = gameObject.GetComponent<Collider2D>();
        Rewards = TGCommonFunc.GetGameObjectByName(gameObject, "Rewards");
        Grid_Rewards = Rewards.GetComponent<UIGrid>();
        m_itemUiList = new List<ItemNormalUI>();

        TGCommonFunc.AddBtnMsg(gameObject, (GameObject go) => {
            // canGet is checked at click time. Once hasGet is set, the collider is also off, so no
            // click arrives.
            if (this.callBack != null && this.data != null && this.data.canGet) {
                this.callBack.OnGetStartReward(data.id);
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.SELECT_BUTTON);
    }

    public void Destroy() {
        if (null != m_itemUiList) {
            for (int i = 0; i < m_itemUiList.Count; i++) {
                m_itemUiList[i].Destory();
            }
            m_itemUiList.Clear();
            m_itemUiList = null;
        }
        
        Label_Cost = null;
        Sprite_HasGet = null;
        FXU_LiuGuang = null;
        collider2D_gameObject = null;
        Rewards = null;
        Grid_Rewards = null;

        if (null != this.gameObject) {
            GameObject.Destroy(this.gameObject);
            this.gameObject = null;
        }
    }

    //设置数据
    public void SetData(ExpeditionStarRewardItemData data) {
        Enable(true);
        if (null != data) {
            this.data = data;

            // For example, a cost of 30 reads "达到30".
            Label_Cost.text = "达到" + this.data.cost;
            Sprite_HasGet.enabled = this.data.hasGet;
            // The glow effect is shown only while the tier can be claimed.
            FXU_LiuGuang.SetActive(this.data.canGet);
            collider2D_gameObject.enabled = !this.data.hasGet;

            if (null != data.itemNormalDataList) {
                int i = 0;
                for (i = 0; i < data.itemNormalDataList.Count; i++) {
                    // A new view is created only when the index reaches the pool size. Going from
                    // 3 rewards to 5 creates views 3 and 4; going back to 2 later shows views 0
                    // and 1 and hides view 2.
                    if (i == m_itemUiList.Count) {
                        GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Rewards);
                        ItemNormalUI itemUi = new ItemNormalUI(go);

                        m_itemUiList.Add(itemUi);
                        // Press shows a tip and release hides it. Both handlers are wired only
                        // once, when the view is created.
                        TGCommonFunc.AddBtnMsg(go, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.SELECT_BUTTON);
                        TGCommonFunc.AddBtnMsg(go, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.SELECT_BUTTON);
                    }
                    m_itemUiList[i].Show(data.itemNormalDataList[i], string.Empty);
                    // The item name is hidden after every Show.
                    m_itemUiList[i].nameShow = false;
                }
                // Leftover views are hidden rather than destroyed, so a later, longer list reuses
                // them.
                for (; i < m_itemUiList.Count; i++) {
                    m_itemUiList[i].Hide();
                }
                // Asks the grid to lay out the visible reward views again.
                Grid_Rewards.repositionNow = true;
            }
        }
    }

    private void ShowTips(GameObject btn) {
        for (int i = 0; i < m_itemUiList.Count; i++) {
            if (m_itemUiList[i].BoxGO == btn) {
                // Finds the pressed view by its BoxGO and shows its dialog data as a tip under the
                // UI camera, anchored at that box.
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemUiList[i].DialogData, m_itemUiList[i].BoxGO, 0);
            }
        }
    }

    private void HideTips(GameObject btn) {
        // Hides the current tip whichever view was released.
        CommonTipsManager.getInstance().hideTips();
    }

    //使能显示和停用
    public void Enable(bool enable) {
        // SetActive is only called when the active state actually changes.
        if (null != this.gameObject && gameObject.activeSelf != enable) {
            gameObject.SetActive(enable);
        }
    }
}
//星级礼包中每个选项的数据VO
public class ExpeditionStarRewardItemData {
    /// <summary>
    /// id is sent with the claim. canGet allows the click and the glow; hasGet shows the stamp and
    /// disables the click.
    /// </summary>
    public int id;
    public int cost;
    public bool hasGet;
    public bool canGet;
    public List<ItemNormalData> itemNormalDataList;
}
