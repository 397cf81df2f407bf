/*
 * Wraps one bottom button of the pay-box panel, using an existing child object passed in rather
 * than an instantiated prefab. The owner stores an open count through SetTimes and a total cost
 * through SetCost. On click, the button asks the callback to open pay boxes that many times, but
 * only if the count is positive and PubMethod.CheckCanCost approves the cost as COST_DIAMOND.
 * EnableBtn changes the button's look and collider, while Enable shows or hides the whole entry.
 */
using UnityEngine;

/// <summary>
/// 带按钮和花费的孤胆营付费宝箱UI
/// </summary>
public class ExpeditionPayBoxInMopupBtnAndCostUI
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 花费文本
    /// </summary>
    private UILabel Label_CostMoney;
    /// <summary>
    /// 按钮游戏物体
    /// </summary>
    private GameObject Btn_Open;
    /// <summary>
    /// 按钮文本
    /// </summary>
    private UILabel Label_Btn_Open;
    /// <summary>
    /// 按钮图片
    /// </summary>
    private UISprite Sprite_Btn_Open;
    /// <summary>
    /// 按钮碰撞器
    /// </summary>
    private Collider2D Collider_Btn_Open;
    /// <summary>
    /// 按钮代表的开启次数
    /// </summary>
    private int times;
    /// <summary>
    /// 总花费
    /// </summary>
    private int cost;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go">游戏物体</param>
    /// <param name="callBack">回调对象</param>
    public ExpeditionPayBoxInMopupBtnAndCostUI(GameObject go, IExpeditionUICallBack callBack)
    {
        gameObject = go;
        Label_CostMoney = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_CostMoney");
        Btn_Open = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Open");
        Label_Btn_Open = TGCommonFunc.GetComponentByName<UILabel>(Btn_Open, "Label_BtnName");
        Sprite_Btn_Open = TGCommonFunc.GetComponentByName<UISprite>(Btn_Open, "Sprite");
        Collider_Btn_Open = Btn_Open.GetComponent<Collider2D>();
        // The lambda reads times and cost at click time, so it uses whatever SetTimes and SetCost
        // last stored. With times still 0, nothing is sent.
        TGCommonFunc.AddBtnMsg(Btn_Open, (g) =>
        {
            if (times > 0 && PubMethod.CheckCanCost(GameClient.ECostType.COST_DIAMOND, cost) && callBack != null)
            {
                callBack.OnOpenPayBoxs(times);
            }
        });
    }

    /// <summary>
    /// 开启次数
    /// </summary>
    public int Times
    {
        get { return times; }
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        Label_CostMoney = null;
        Btn_Open = null;
        Label_Btn_Open = null;
        Sprite_Btn_Open = null;
        Collider_Btn_Open = null;
        
        // The GameObject came from the caller but is still destroyed here.
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// 设置开启次数
    /// </summary>
    /// <param name="times">开启次数</param>
    public void SetTimes(int times)
    {
        this.times = times;
        // For example, times 5 shows "全开5次".
        Label_Btn_Open.text = "全开" + times + "次";
    }
    
    /// <summary>
    /// 设置花费
    /// </summary>
    /// <param name="cost">花费</param>
    public void SetCost(int cost)
    {
        this.cost = cost;
        // The cost is shown as a plain integer with no grouping or unit.
        Label_CostMoney.text = cost.ToString();
    }

    /// <summary>
    /// 设置是否可用
    /// </summary>
    /// <param name="enable">是否可用</param>
    public void EnableBtn(bool enable)
    {
        // Toggling the collider is what blocks clicks; the sprite and color only change the look.
        Sprite_Btn_Open.spriteName = enable ? "button4" : "button2_0";
        Label_Btn_Open.color = enable ? new Color(0.9607843f, 0.9607843f, 0.9607843f) : new Color(0.5294118f, 0.5882353f, 0.63529414f);
        Collider_Btn_Open.enabled = enable;
    }

    /// <summary>
    /// 设置启用与否
    /// </summary>
    /// <param name="enable">是否启用</param>
    public void Enable(bool enable)
    {
        // Comparing with activeSelf skips the SetActive call when the state already matches.
        if (gameObject != null && gameObject.activeSelf != enable)
        {
            gameObject.SetActive(enable);
        }
    }
}
