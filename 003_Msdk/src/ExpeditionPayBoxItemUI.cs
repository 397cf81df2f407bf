/*
 * A single box entry in the pay-box list. It instantiates the "ExpeditionSys/ExpeditionPayBoxItem"
 * prefab under the given parent and shows the box's opened count over its max count. A click on
 * the box sprite is forwarded to the callback's OnClickPayBox together with the last data set.
 */
using UnityEngine;

/// <summary>
/// 孤胆营付费宝箱UI
/// </summary>
public class ExpeditionPayBoxItemUI
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    private GameObject gameObject;
    /// <summary>
    /// 开启次数UI
    /// </summary>
    private UILabel Label_OpenTimes;
    /// <summary>
    /// 宝箱图片UI
    /// </summary>
    private UISprite Sprite_Box;
    /// <summary>
    /// UI数据
    /// </summary>
    private ExpeditionPayBoxItemData data;
    /// <summary>
    /// 回调对象
    /// </summary>
    private IExpeditionUICallBack callBack;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="parent">父物体</param>
    /// <param name="callBack">回调对象</param>
    public ExpeditionPayBoxItemUI(GameObject parent, IExpeditionUICallBack callBack)
    {
        this.callBack = callBack;
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionPayBoxItem", parent);
        Label_OpenTimes = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_OpenTimes");
        Sprite_Box = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Box");
        // Data is read at click time. A click before SetData, or with no callback, does nothing.
        TGCommonFunc.AddBtnMsg(Sprite_Box.gameObject, (go) =>
        {
            if (this.callBack != null && data != null)
            {
                this.callBack.OnClickPayBox(data);
            }
        });
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        Label_OpenTimes = null;
        Sprite_Box = null;
        
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data">UI数据</param>
    public void SetData(ExpeditionPayBoxItemData data)
    {
        // A null argument is ignored, and the previous data stays shown.
        if (data != null)
        {
            this.data = data;
            // The format wraps the counts in NGUI color markup. For example, usedTimes 2 and
            // maxTimes 5 shows "2/5".
            Label_OpenTimes.text = string.Format("[85d8ff]已开启  [5aff7d]{0}/{1}[-]次", this.data.usedTimes, this.data.maxTimes);
        }
    }
}
