/*
 * Wraps the GeneralSys/rulePanel prefab, instantiated under the given parent. Show only plays the
 * open clip and does not activate the object. The close button plays the same close clip the
 * addition panel uses, then destroys the object once that clip's length has passed.
 */
using UnityEngine;

public class GeneralRulePanel
{
    GameObject gameObject;
    #region 动画相关
    Animation animation;
    #endregion
    GameObject btn_close;
    public GeneralRulePanel(GameObject go)
    {
        gameObject = PubMethod.GetInstanceGObyPath("GeneralSys/rulePanel", go);
        animation = gameObject.GetComponent<Animation>();
        btn_close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_close");
        TGCommonFunc.AddBtnMsg(btn_close, btnClick, UIButtonMsg.Trigger.OnClick, AudioType.ATN_COMMON_1);
    }
    void btnClick(GameObject btn)
    {
        if (btn == btn_close)
        {
            animation.Play("FXU_GeneralTeamPane_Addition_Close");
            TimerHelper.SetTimer(() =>
            {
                GameObject.Destroy(gameObject);
            }, animation.GetClip("FXU_GeneralTeamPane_Addition_Close").length);
        }
    }
    public void Show()
    {
        animation.Play("FXU_GeneralTeamPane_Addition_Open");
    }
}
