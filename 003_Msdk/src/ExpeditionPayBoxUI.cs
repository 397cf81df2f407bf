/*
 * Confirmation popup for opening a single pay box, created under the UI camera object. SetData
 * shows the popup and displays the box's cost. Both buttons go to OnClickBtn, which uses the
 * stored data to ask the callback either to close the box (node id and box id) or to open it (node
 * id, box id and cost). The popup hides itself after an open; the close path does not hide it
 * here.
 */
using UnityEngine;

/// <summary>
/// 孤胆营付费宝箱
/// </summary>
public class ExpeditionPayBoxUI
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 开启按钮
    /// </summary>
    private GameObject Btn_Open;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private GameObject Btn_Close;
    /// <summary>
    /// 花费文本
    /// </summary>
    private UILabel Label_CostMoney;
    /// <summary>
    /// 回调对象
    /// </summary>
    private IExpeditionUICallBack callBack;
    /// <summary>
    /// UI数据
    /// </summary>
    private ExpeditionPayBoxItemData data;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="callBack">回调对象</param>
    public ExpeditionPayBoxUI(IExpeditionUICallBack callBack)
    {
        this.callBack = callBack;
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionPayBox", parent);
        Btn_Open = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Open");
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Label_CostMoney = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_CostMoney");
        // Both buttons share one handler, which tells them apart by comparing the clicked object.
        TGCommonFunc.AddBtnMsg(Btn_Close, OnClickBtn);
        TGCommonFunc.AddBtnMsg(Btn_Open, OnClickBtn);
    }

    /// <summary>
    /// 属性
    /// </summary>
    public ExpeditionPayBoxItemData Data
    {
        get { return data; }
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="go">按钮GameObject</param>
    private void OnClickBtn(GameObject go)
    {
        // Nothing happens before the first SetData or when no callback was given.
        if (callBack != null && data != null)
        {
            if (Btn_Close == go) //关闭面板
            {
                callBack.OnClosePayBox(data.nodeId, data.boxId);
            }
            else if (Btn_Open == go)
            {
                callBack.OnOpenPayBox(data.nodeId, data.boxId, data.costMoney);
                // The popup is hidden only after the callback returns.
                Enable(false);
            }
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data">UI数据</param>
    public void SetData(ExpeditionPayBoxItemData data)
    {
        Enable(true);
        this.data = data;
        // The data is dereferenced here, so SetData expects a non-null argument.
        Label_CostMoney.text = this.data.costMoney.ToString();
    }

    /// <summary>
    /// 设置启用与否
    /// </summary>
    /// <param name="enable">是否启用</param>
    private void Enable(bool enable)
    {
        // Enable is private, so the popup is shown only through SetData and hidden only after an
        // open.
        if (gameObject != null && gameObject.activeSelf != enable)
        {
            gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        Btn_Open = null;
        Btn_Close = null;
        Label_CostMoney = null;
        
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
