/*
 * Shows a reusable confirmation dialog with three content layouts: plain text, shop refresh cost
 * and play-point purchase. The constructor instantiates the dialog prefab under the given parent
 * and finds every widget by name. It also routes each button click through a name-to-event
 * dictionary into the single event callback, tagged as a tip dialog. Callers then use SetContent
 * to show the dialog with a layout and text, and HideUI to hide it. They can also set the panel
 * depth and swap the confirm and cancel captions. The dialog object is kept between uses, and
 * nothing here destroys it.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

/// <summary>
/// 二次确定窗口
/// </summary>
public class UITipDialog
{
    //控件名称
    private const string m_dialogName = "PublicDialog/TipDialog";               //窗口路径
    private const string m_contentLabel = "Label_Content";                      //窗口提示内容
    private const string m_bgBtnName = "Btn_CloseBg";                           //背景按钮名称
    private const string m_closeBtnName = "Btn_Close";                          //关闭按钮名称
    private const string m_leftBtnName = "Btn_Left";                            //左边按钮名称
    private const string m_rightBtnName = "Btn_Right";                          //右边按钮名称
    private const string m_centerBtnName = "Btn_Center";                        //中间按钮名称
    private const string m_normalTypeGoName = "Type_Normal";                    //类型-基础
    private const string m_shopRefreshTypeGoName = "Type_ShopRefresh";          //类型-商店刷新
    private const string m_buyPlayPointTypeGoName = "Type_BuyPlayPoint";        //类型-购买体力
    private const string m_refreshCostTypeName = "Sprite_CostType";             //消耗类型
    private const string m_costName = "Label_Cost";                             //消耗值
    private const string m_ToggleLabelName = "Label";                           //按钮文本
    private const string m_ToggleName = "Toggle";                               //勾选按钮
    private const string m_desLableName = "DesLabel";                           //购买描述文本
    private const string m_iconName = "Sprite";                                 //购买图标

    public bool ManuallyClose { get; set; }                                    //是否手动关闭， 默认自动关闭
    /// <summary>
    /// Receives every click as (dialog type, event type, null); TipDialog is the only dialog type
    /// this class sends.
    /// </summary>
    private System.Action<EDialogType, DialogEventType, object> m_dialogEventCall;  //分发代理事件

    /// <summary>
    /// Maps button object names to events. The same map wires the click handlers and also
    /// translates the clicked object's name back in OnBtnClick, so button object names in the
    /// prefab must match these keys.
    /// </summary>
    private Dictionary<string, DialogEventType> m_btnNameTypeDic;               //按钮类型对应按钮控件名称
    private GameObject m_dialogGO;                                              //界面Go
    private GameObject m_leftBtn;                                               //左边按钮
    private GameObject m_rightBtn;                                              //右边按钮
    private GameObject m_checkBtn;                                              //确认按钮
    private UIPanel m_panel;                                                    //主界面控制
    private GameObject m_normalTypeGo;                                          //类型-基础
    private GameObject m_shopRefreshTypeGo;                                     //类型-商店刷新
    private GameObject m_buyPlayPointTypeGo;                                    //类型-购买体力
    private UILabel m_content;                                                  //弹出内容
    private UISprite m_refreshCostType;                                         //刷新消耗类型
    private UILabel m_refreshCost;                                              //刷新消耗
    private UILabel m_buyCost;                                                  //购买体力消耗
    private UILabel m_buyTime;                                                  //购买次数
    private UILabel m_desLable;                                                 //描述文本
    private UISprite m_icon;                                                    //图标
    private UILabel m_ToggleLabel;                                              //按钮文本
    private UILabel m_leftBtnLabel;                                             //左边按钮内容
    private UILabel m_rightBtnLabel;                                            //右边按钮内容

    public UITipDialog(GameObject parent, System.Action<EDialogType, DialogEventType, object> dialogEventCall, bool customizeContent = false, bool manuallyClose = false)
    {
        ManuallyClose = manuallyClose;
        m_dialogEventCall = dialogEventCall;

        GameResourceMgr resourceManager = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject res = null;
        if (resourceManager != null)
        {
            res = resourceManager.GetResourceByPath<GameObject>(m_dialogName);
        }
        // The prefab must load, because every lookup below searches under m_dialogGO.
        if (null != res)
        {
            m_dialogGO = PubMethod.GetInstanceGobyPrefab(res, parent);
        }
        
        m_normalTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_normalTypeGoName);
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_normalTypeGo, m_contentLabel);
        // Only the plain-text label's color is overridden; the other layouts keep their prefab
        // colors.
        if (customizeContent) m_content.color = Color.white;
        m_shopRefreshTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_shopRefreshTypeGoName);
        m_refreshCostType = TGCommonFunc.GetComponentByName<UISprite>(m_shopRefreshTypeGo, m_refreshCostTypeName);
        // Both layouts hold a child named Label_Cost; searching under different parents keeps the
        // two cost labels apart.
        m_refreshCost = TGCommonFunc.GetComponentByName<UILabel>(m_shopRefreshTypeGo, m_costName);
        m_buyPlayPointTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_buyPlayPointTypeGoName);
        m_buyCost = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_costName);
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_buyPlayPointTypeGo, m_iconName);
        m_desLable = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_desLableName);
        GameObject toggle = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_ToggleName);
        // The toggle text and the left and right button texts all use the child name Label, and
        // each is found under its own parent.
        m_ToggleLabel = TGCommonFunc.GetComponentByName<UILabel>(toggle, m_ToggleLabelName);

        m_btnNameTypeDic = new Dictionary<string, DialogEventType>();
        // The background and the close button both report CloseBtn, so the callback cannot tell
        // which one was clicked.
        m_btnNameTypeDic.Add(m_bgBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_closeBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_leftBtnName, DialogEventType.LeftBtn);
        m_btnNameTypeDic.Add(m_rightBtnName, DialogEventType.RightBtn);
        m_btnNameTypeDic.Add(m_centerBtnName, DialogEventType.CenterBtn);
        m_leftBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_leftBtnName);
        m_rightBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_rightBtnName);
        m_checkBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_centerBtnName);

        m_leftBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftBtn, m_ToggleLabelName);
        m_rightBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rightBtn, m_ToggleLabelName);
        foreach (KeyValuePair<string, DialogEventType> item in m_btnNameTypeDic)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(m_dialogGO, item.Key);
            TGCommonFunc.AddBtnMsg(go, OnBtnClick, UIButtonMsg.Trigger.OnClick);
        }
        TGCommonFunc.AddBtnMsg(toggle.gameObject, OnToggleClick, UIButtonMsg.Trigger.OnClick);

        // The panel is taken from the dialog root, so SetDeapth orders the whole dialog against
        // other panels.
        m_panel = m_dialogGO.GetComponent<UIPanel>();
    }

    /// <summary>
    /// 设置文本框的内容
    /// </summary>
    /// <param name="content">提示内容</param>
    /// <param name="type">窗口显示类型</param>
    public void SetContent(string content, TextDialogType type)
    {
        m_dialogGO.SetActive(true);
        // All three layout groups are hidden first so that SetContentByType leaves only the
        // requested one visible; without this step, a previous layout would stay on screen.
        m_normalTypeGo.SetActive(false);
        m_shopRefreshTypeGo.SetActive(false);
        m_buyPlayPointTypeGo.SetActive(false);
        SetContentByType(content, type);
        // OneBtn shows only the center button; every other type, including ShopRefresh and
        // BuyPlayPoint, shows the left and right pair.
        m_checkBtn.SetActive(type == TextDialogType.OneBtn);
        m_leftBtn.SetActive(type != TextDialogType.OneBtn);
        m_rightBtn.SetActive(type != TextDialogType.OneBtn);
    }

    /// <summary>
    /// 隐藏窗口
    /// </summary>
    public void HideUI()
    {
        // Only deactivates the object; widgets and handlers stay in place for the next SetContent.
        m_dialogGO.SetActive(false);
    }

    private void OnBtnClick(GameObject btnGO)
    {
        // The lookup uses the clicked object's name, which matches because the handlers were
        // attached to objects found by those same names.
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            m_dialogEventCall(EDialogType.TipDialog, m_btnNameTypeDic[btnGO.name], null);
        }
    }

    private void OnToggleClick(GameObject _go)
    {
        // Reports only that the toggle was clicked; the toggle's checked state is neither read nor
        // passed on.
        m_dialogEventCall(EDialogType.TipDialog, DialogEventType.ToggleBtn, null);
    }

    public void SetDeapth(int deapth)
    {
        // NGUI draws panels with a higher depth over those with a lower depth.
        m_panel.depth = deapth;
    }

    public void ReverseBtn(bool reverse)
    {
        if (m_leftBtnLabel != null && m_rightBtnLabel != null)
        {
            // False puts cancel on the left and confirm on the right, and true swaps the two
            // captions. The event types do not change, so LeftBtn still means the left button
            // whatever its caption.
            m_leftBtnLabel.text = reverse ? "确 定" : "取 消";
            m_rightBtnLabel.text = reverse ? "取 消" : "确 定";
        }
    }

    public void SetContentByType(string content, TextDialogType type)
    {
        // Called on its own, this method only turns on its own layout; it neither hides the other
        // layouts nor sets the buttons, which SetContent does.
        switch(type)
        {
            case TextDialogType.OneBtn:
            case TextDialogType.TwoBtn:
                {
                    m_normalTypeGo.SetActive(true);
                    m_content.text = content;
                }
                break;
            case TextDialogType.ShopRefresh:
                {
                    m_shopRefreshTypeGo.SetActive(true);
                    // Expects two fields, a sprite name and a cost text; for example "a|b" sets
                    // sprite a and cost text b. The content must not be null.
                    string[] contents = content.Split('|');
                    if (contents.Length == 2)
                    {
                        m_refreshCostType.spriteName = contents[0];
                        m_refreshCost.text = contents[1];
                    }
                    else
                    {
                        // On a wrong field count, the layout is still shown with whatever values
                        // it held before.
                        Debug.Log("content format error, content = " + content);
                    }
                }
                break;
            case TextDialogType.BuyPlayPoint:
                {
                    m_buyPlayPointTypeGo.SetActive(true);
                    string[] contents = content.Split('|');
                    // Expects four fields in order: cost text, icon sprite name, description text
                    // and toggle caption. For example, "a|b|c" has only 3 fields, so it logs and
                    // sets nothing.
                    if (contents.Length == 4)
                    {
                        m_buyCost.text = contents[0];
                        m_icon.spriteName = contents[1];
                        m_desLable.text = contents[2];
                        m_ToggleLabel.text = contents[3];
                    }
                    else
                    {
                        Debug.Log("content format error, content = " + content);
                    }
                }
                break;
            default:
                {
                    // An unknown type shows no layout, so SetContent displays the dialog with only
                    // its left and right buttons.
                    Debug.Log("can't solve this type, type = " + type);
                }
                break;
        }
    }
}
