/*
 * Drives one option of the skill-pick screen. The constructor instantiates the option prefab under
 * the given parent, caches its widgets and wires a click. The click reports the skill id, node id
 * and cost of the current data to the callback. SetData shows the option and fills it; a bought
 * option shows its stamp and loses its collider, so it can no longer be clicked.
 */
using UnityEngine;

public class ExpeditionSkillPickItemUI {
    private GameObject gameObject;
    //背景图
    private UITexture Texture_Bg;
    //技能文字
    private UISprite Sprite_SkillName;
    //技能图
    private UISprite Sprite_SkillIcon;
    //技能数值 
    private UILabel Label_SkillValue;
    //技能描述
    private UILabel Label_SkillDesc;
    //价格
    private UILabel Label_Cost;
    //已购买的印章
    private UISprite Sprite_HasBuy;
    //点击区域
    private Collider2D collider2D_gameObject;
    //数值VO
    private ExpeditionSkillPickItemData data;
    /// <summary>
    /// Receives OnSkillPick when this option is clicked.
    /// </summary>
    private IExpeditionUICallBack callBack;
    
    //构造函数
    public ExpeditionSkillPickItemUI(GameObject parent, IExpeditionUICallBack callBack) {
        this.callBack = callBack;
        this.gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionSkillPickItem", parent);

        Texture_Bg = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Bg");
        Sprite_SkillName = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_SkillName");
        Sprite_SkillIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_SkillIcon");
        Label_SkillValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_SkillValue");
        Label_SkillDesc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_SkillDesc");
        Label_Cost = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Cost");
        Sprite_HasBuy = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_HasBuy");
        collider2D_gameObject = gameObject.GetComponent<Collider2D>();

        // data is read at click time, so the click reports whatever SetData stored last. Before
        // the first SetData, a click does nothing.
        TGCommonFunc.AddBtnMsg(gameObject, (GameObject go) => {
            if (this.callBack != null && this.data != null) {
                this.callBack.OnSkillPick(data.skillId, data.nodeId, data.cost);
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.SELECT_BUTTON);
    }

    public void Destroy() {
        Texture_Bg = null;
        Sprite_SkillName = null;
        Sprite_SkillIcon = null;
        Label_SkillValue = null;
        Label_SkillDesc = null;
        Label_Cost = null;
        Sprite_HasBuy = null;
        collider2D_gameObject = null;

        if (null != this.gameObject) {
            GameObject.Destroy(this.gameObject);
            this.gameObject = null;
        }
    }

    //设置数据
    public void SetData(ExpeditionSkillPickItemData data) {
        // The option is shown even when data is null. In that case the previous data and widgets
        // stay as they were.
        Enable(true);
        if (null != data) {
            this.data = data;

            // The background material is loaded from the Expedition resource folder, using bgName
            // as the file name.
            Texture_Bg.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("Expedition/" + this.data.bgName);
            Sprite_SkillName.spriteName = this.data.skillName;
            Sprite_SkillIcon.spriteName = this.data.skillIcon;
            Label_SkillValue.text = this.data.skillValue;
            Label_SkillDesc.text = this.data.skillDesc;
            Label_Cost.text = this.data.cost.ToString();
            Sprite_HasBuy.enabled = this.data.hasBuy;
            // Disabling the collider once bought stops further clicks, so the callback cannot fire
            // again for this option.
            collider2D_gameObject.enabled = !this.data.hasBuy;
        }
    }
    //使能显示和停用
    public void Enable(bool enable) {
        // SetActive is only called when the active state actually changes.
        if (null != this.gameObject && gameObject.activeSelf != enable) {
            gameObject.SetActive(enable);
        }
    }
}
//锦囊妙计中每个选项的数据VO
public class ExpeditionSkillPickItemData {
    /// <summary>
    /// nodeId, skillId and cost are passed back to the callback on click. hasBuy controls the stamp
    /// and whether the option can be clicked.
    /// </summary>
    public int nodeId;
    public int skillId;
    public string bgName;
    public string skillName;
    public string skillIcon;
    public string skillValue;
    public string skillDesc;
    public int cost;
    public bool hasBuy;
}
