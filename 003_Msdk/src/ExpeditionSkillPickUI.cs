/*
 * Drives the skill-pick screen. It instantiates the screen prefab under the parent and shows the
 * star count and a remaining-purchases text. It creates ExpeditionSkillPickItemUI wrappers lazily
 * over the existing slot children of Items and fills them from the data list. The final slot's
 * visibility and the animation chosen both depend on the remaining times, and every option gets
 * the same callback.
 */
using UnityEngine;
/// <summary>
/// 锦囊妙计界面
/// </summary>
public class ExpeditionSkillPickUI {
    /// <summary>
    /// ANIMATION1 is played when times is 1 or less, ANIMATION2 otherwise. Either is played only if
    /// playAnimation is set.
    /// </summary>
    private const string ANIMATION1 = "FXU_ExpeditionSkillPick_Position";
    private const string ANIMATION2 = "FXU_ExpeditionSkillPick_Position_1";

    private GameObject gameObject;

    //星级数
    private UILabel Label_StarNum;
    //剩余购买次数
    private UILabel Label_Times;
    //购买项
    private GameObject Items;
    private Animation Animation_Items;
    //数值VO
    private ExpeditionSkillPickData data;

    private System.Collections.Generic.List<ExpeditionSkillPickItemUI> itemUiList;
    private IExpeditionUICallBack callBack;
    private int itemCount;
    
    //构造函数
    public ExpeditionSkillPickUI(GameObject parent, IExpeditionUICallBack callBack)
    {
        this.callBack = callBack;
        this.gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionSkillPick", parent);
        
        Label_StarNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_StarNum");
        Label_Times = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Times");
        Items = TGCommonFunc.GetGameObjectByName(gameObject, "Items");
        itemUiList = new System.Collections.Generic.List<ExpeditionSkillPickItemUI>();
        
        Animation_Items = Items.GetComponent<Animation>();
        // The number of slot children in the prefab, which caps how many option wrappers can be
        // created.
        itemCount = Items.transform.childCount;
    }
    
    public ExpeditionSkillPickData Data {
        get {
            return data;
        }
    }
    //设置数据
    public void SetData(ExpeditionSkillPickData data) {
        if (null != data) {
            this.data = data;
            Label_StarNum.text = data.starNum.ToString();
            // The text shows times minus one. For example, times 3 reads "还可购买 2 关锦囊"; times 1 or
            // less leaves the label empty.
            Label_Times.text = data.times > 1 ? string.Format("还可购买 [ffe957]{0}[-] 关锦囊", (data.times - 1)) : string.Empty;
        
            if (null != data.skillDataList) {
                string aniName = ANIMATION1;
                for (int i = 0; i < data.skillDataList.Count; i++) {
                    // A wrapper is created for slot i only when the list has exactly i entries and
                    // the slot exists. On later calls the existing wrappers are reused.
                    if (itemUiList.Count == i && itemCount > i) {
                        GameObject go = Items.transform.GetChild(i).gameObject;
                        ExpeditionSkillPickItemUI itemUi = new ExpeditionSkillPickItemUI(go, this.callBack);
                        itemUiList.Add(itemUi);
                    }
                    itemUiList[i].SetData(data.skillDataList[i]);
                    // The last slot is shown only when times is 1 or less; otherwise Enable(false)
                    // hides it after SetData has shown it. With 3 slots and times 2, slot 2 is
                    // hidden and ANIMATION2 is chosen.
                    if (i == itemCount - 1) {
                        itemUiList[i].Enable(data.times <= 1);
                        aniName = data.times <= 1 ? ANIMATION1 : ANIMATION2;
                    }
                }
                if (data.playAnimation) {
                    Animation_Items.Play(aniName);
                }
            }
        }
    }

    /// <summary>
    /// Destroys every option wrapper, then the screen object itself.
    /// </summary>
    public void Destroy() {
        if (null != this.itemUiList) {
            for (int i = 0; i < itemUiList.Count; i++) {
                itemUiList[i].Destroy();
            }
            this.itemUiList.Clear();
            this.itemUiList = null;
        }

        Label_StarNum = null;
        Label_Times = null;
        Items = null;
        Animation_Items = null;

        if (null != this.gameObject) {
            GameObject.Destroy(this.gameObject);
            this.gameObject = null;
        }
    }
}
//锦囊妙计数值VO类定义
public class ExpeditionSkillPickData {
    //星级数
    public int starNum;
    //剩余次数
    public int times;
    /// <summary>
    /// When false, the data is shown without playing the slot animation.
    /// </summary>
    public bool playAnimation;
    //锦囊数值列表
    public System.Collections.Generic.List<ExpeditionSkillPickItemData> skillDataList;
}
