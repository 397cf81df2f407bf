/*
 * Shows a shared text dialog and reports its button clicks through a callback. One constructor
 * loads the dialog prefab by path from the resource manager, and the other instantiates a given
 * object. Both cache child labels, sprites and buttons by name and attach a click handler to each
 * named button. SetContent activates the dialog, resets the bottom text and button labels, and
 * hides every type panel. SetContentByType then shows one panel, filled from a '|'-separated
 * content string, and SetContent finally picks either the center button or the left and right
 * pair. Clicks are mapped to an event type by button name, and background clicks count only once
 * BgCloseEnable is true.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TextDialogUI
{
    private const string m_dialogName = "PublicDialog/TextDialogOfPublic";
    private const string m_contentLabel = "Label_Content";

    private const string m_bgBtnName = "Btn_CloseBg";
    private const string m_closeBtnName = "Btn_Close";
    private const string m_leftBtnName = "Btn_Left";
    private const string m_rightBtnName = "Btn_Right";
    private const string m_centerBtnName = "Btn_Center";

    private const string m_normalTypeGoName = "Type_Normal";
    private const string m_shopRefreshTypeGoName = "Type_ShopRefresh";
    private const string m_buyPlayPointTypeGoName = "Type_BuyPlayPoint";

    private const string m_refreshCostTypeName = "Sprite_CostType";
    private const string m_costName = "Label_Cost";
    private const string m_playPointName = "Label_PlayPoint";
    private const string m_buyTimeName = "Label_Time";
    private const string m_buyDiscountName = "Label_Discount";

    /// <summary>
    /// Called on each accepted click with EDialogType.TextDialog, the event type mapped from the
    /// button name, and null.
    /// </summary>
    private Action<EDialogType, DialogEventType, object> m_dialogEventCall;

    /// <summary>
    /// Used twice: in the constructor to attach click handlers, and in OnBtnClick to turn a button
    /// name into an event type. The background button and the close button both map to CloseBtn.
    /// </summary>
    private Dictionary<string, DialogEventType> m_btnNameTypeDic;

    private GameObject m_dialogGO;
    private GameObject m_leftBtn;
    private GameObject m_rightBtn;
    /// <summary>
    /// Holds the center button (Btn_Center), which is shown only for single-button dialogs.
    /// </summary>
    private GameObject m_checkBtn;

    private UIPanel m_panel;
    private GameObject m_normalTypeGo;
    private GameObject m_shopRefreshTypeGo;
    private GameObject m_buyPlayPointTypeGo;
    private GameObject m_buyFishvitalityGo;
    private GameObject m_buyFishRodGo;
    private GameObject m_moneyShowGo;

    private UILabel m_content;
    private UISprite m_refreshCostType;
    private UILabel m_refreshCost;
    private UILabel m_buyCost;
    private UILabel m_playPoint;
    private UILabel m_buyTime;
    private UILabel m_buyDiscount;
    private UILabel m_vitalityCost;
    private UILabel m_vitalityPoint;
    private UISprite m_coinIcon;
    private UILabel m_coinLabel;
    private UILabel m_moneyShowDesc1;
    private UILabel m_moneyCount;
    private UILabel m_moneyShowDesc2;
    private UILabel m_leftBtnLabel;
    private UILabel m_rightBtnLabel;
    private UILabel m_centerBtnLable;

    private UILabel m_bottomLabel;

    private UIToggle m_toggle;

    public bool ManuallyClose { get; set; }
    /// <summary>
    /// Starts false, so clicks on the background button are ignored until HideUI, Destroy or a
    /// caller sets this to true.
    /// </summary>
    public bool BgCloseEnable = false;

    public void SetCenterString(string _str)
    {
        m_centerBtnLable.text = _str;
    }
    /// <summary>
    /// Loads the dialog prefab by path from the resource manager and instantiates it under parent.
    /// The rest of the setup looks children up inside that instance.
    /// </summary>
    public TextDialogUI(GameObject parent, Action<EDialogType, DialogEventType, object> dialogEventCall,
        bool customizeContent = false, bool manuallyClose = false)
    {
        ManuallyClose = manuallyClose;

        this.m_dialogEventCall = dialogEventCall;
        GameObject dialogPrefab = null;
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        if (resMgr != null)
        {
            dialogPrefab = resMgr.GetResourceByPath<GameObject>(m_dialogName);
        }
        if (null != dialogPrefab)
        {
            m_dialogGO = PubMethod.GetInstanceGobyPrefab(dialogPrefab, parent);
        }

        m_normalTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_normalTypeGoName);
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_normalTypeGo, m_contentLabel);
        // customizeContent only forces the normal content label to white.
        if (customizeContent)
        {
            m_content.color = Color.white;
        }
        m_shopRefreshTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_shopRefreshTypeGoName);
        m_refreshCostType = TGCommonFunc.GetComponentByName<UISprite>(m_shopRefreshTypeGo, m_refreshCostTypeName);
        m_refreshCost = TGCommonFunc.GetComponentByName<UILabel>(m_shopRefreshTypeGo, m_costName);

        m_buyPlayPointTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_buyPlayPointTypeGoName);
        m_buyCost = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_costName);
        m_playPoint = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_playPointName);
        m_buyTime = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_buyTimeName);
        m_buyDiscount = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_buyDiscountName);

        m_buyFishvitalityGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Type_BuyFishvitality");
        m_vitalityCost = TGCommonFunc.GetComponentByName<UILabel>(m_buyFishvitalityGo, m_costName);
        m_vitalityPoint = TGCommonFunc.GetComponentByName<UILabel>(m_buyFishvitalityGo, m_playPointName);

        m_buyFishRodGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Type_BuyFishRod");
        m_coinIcon = TGCommonFunc.GetComponentByName<UISprite>(m_buyFishRodGo, "CoinIcon");
        m_coinLabel = TGCommonFunc.GetComponentByName<UILabel>(m_buyFishRodGo, "CoinLabel");

        m_moneyShowGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Type_MoneyShow");
        m_moneyShowDesc1 = TGCommonFunc.GetComponentByName<UILabel>(m_moneyShowGo, "Desc1");
        m_moneyCount = TGCommonFunc.GetComponentByName<UILabel>(m_moneyShowGo, "moneyCount");
        m_moneyShowDesc2 = TGCommonFunc.GetComponentByName<UILabel>(m_moneyShowGo, "Desc2");

        // Both the background and the close button report CloseBtn, so the callback cannot tell
        // them apart.
        m_btnNameTypeDic = new Dictionary<string, DialogEventType>()
        {
            { m_bgBtnName, DialogEventType.CloseBtn },
            { m_closeBtnName, DialogEventType.CloseBtn },
            { m_leftBtnName, DialogEventType.LeftBtn },
            { m_rightBtnName, DialogEventType.RightBtn },
			{ m_centerBtnName, DialogEventType.CenterBtn },
        };

        m_leftBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_leftBtnName);
        m_rightBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_rightBtnName);
        m_checkBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_centerBtnName);
        m_leftBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftBtn, "Label");
        m_rightBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rightBtn, "Label");
        m_centerBtnLable = TGCommonFunc.GetComponentByName<UILabel>(m_checkBtn, "Label");
        m_bottomLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Bottom");

        // Each mapped button gets OnBtnClick on click, with the surface button sound.
        foreach (var iter in m_btnNameTypeDic)
        {
            GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, iter.Key);
            TGCommonFunc.AddBtnMsg(btnGO, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.SurfaceButton);
        }
        m_toggle = TGCommonFunc.GetComponentByName<UIToggle>(m_dialogGO, "Toggle0");
        // The toggle starts hidden, and ShowToggle reveals it.
        m_toggle.gameObject.SetActive(false);

        m_panel = m_dialogGO.GetComponent<UIPanel>();
    }

    /// <summary>
    /// Builds the same dialog as the other constructor from an object the caller supplies, then
    /// places it under parent. If obj is null it returns at once and every field keeps its default.
    /// </summary>
    public TextDialogUI(UnityEngine.Object obj, GameObject parent, Action<EDialogType, DialogEventType, object> dialogEventCall,
        bool customizeContent = false, bool manuallyClose = false)
    {
        if (obj == null)
        {
            return;
        }

        ManuallyClose = manuallyClose;

        this.m_dialogEventCall = dialogEventCall;

        m_dialogGO = UnityEngine.Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(m_dialogGO, parent);

        m_normalTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_normalTypeGoName);
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_normalTypeGo, m_contentLabel);
        if (customizeContent)
        {
            m_content.color = Color.white;
        }
        m_shopRefreshTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_shopRefreshTypeGoName);
        m_refreshCostType = TGCommonFunc.GetComponentByName<UISprite>(m_shopRefreshTypeGo, m_refreshCostTypeName);
        m_refreshCost = TGCommonFunc.GetComponentByName<UILabel>(m_shopRefreshTypeGo, m_costName);

        m_buyPlayPointTypeGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_buyPlayPointTypeGoName);
        m_buyCost = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_costName);
        m_playPoint = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_playPointName);
        m_buyTime = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_buyTimeName);
        m_buyDiscount = TGCommonFunc.GetComponentByName<UILabel>(m_buyPlayPointTypeGo, m_buyDiscountName);

        m_buyFishvitalityGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Type_BuyFishvitality");
        m_vitalityCost = TGCommonFunc.GetComponentByName<UILabel>(m_buyFishvitalityGo, m_costName);
        m_vitalityPoint = TGCommonFunc.GetComponentByName<UILabel>(m_buyFishvitalityGo, m_playPointName);

        m_buyFishRodGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Type_BuyFishRod");
        m_coinIcon = TGCommonFunc.GetComponentByName<UISprite>(m_buyFishRodGo, "CoinIcon");
        m_coinLabel = TGCommonFunc.GetComponentByName<UILabel>(m_buyFishRodGo, "CoinLabel");

        m_moneyShowGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Type_MoneyShow");
        m_moneyShowDesc1 = TGCommonFunc.GetComponentByName<UILabel>(m_moneyShowGo, "Desc1");
        m_moneyCount = TGCommonFunc.GetComponentByName<UILabel>(m_moneyShowGo, "moneyCount");
        m_moneyShowDesc2 = TGCommonFunc.GetComponentByName<UILabel>(m_moneyShowGo, "Desc2");

        m_btnNameTypeDic = new Dictionary<string, DialogEventType>()
        {
            { m_bgBtnName, DialogEventType.CloseBtn },
            { m_closeBtnName, DialogEventType.CloseBtn },
            { m_leftBtnName, DialogEventType.LeftBtn },
            { m_rightBtnName, DialogEventType.RightBtn },
			{ m_centerBtnName, DialogEventType.CenterBtn },
        };

        m_leftBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_leftBtnName);
        m_rightBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_rightBtnName);
        m_checkBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_centerBtnName);
        m_leftBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftBtn, "Label");
        m_rightBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rightBtn, "Label");
        m_centerBtnLable = TGCommonFunc.GetComponentByName<UILabel>(m_checkBtn, "Label");
        m_bottomLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Bottom");

        foreach (var iter in m_btnNameTypeDic)
        {
            GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, iter.Key);
            TGCommonFunc.AddBtnMsg(btnGO, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.SurfaceButton);
        }
        m_toggle = TGCommonFunc.GetComponentByName<UIToggle>(m_dialogGO, "Toggle0");
        m_toggle.gameObject.SetActive(false);
        m_panel = m_dialogGO.GetComponent<UIPanel>();
    }

    public void SetTextAtls(UIAtlas atlas)
    {
        m_refreshCostType.atlas = atlas;
    }

    /// <summary>
    /// 设置对话框内容
    /// </summary>
    public void SetContent(string content, TextDialogType type)
    {
        // The order matters here. The dialog is activated, the bottom text and the default button
        // labels are reset, and all type panels are hidden before one is shown. Without the
        // hiding, a panel from an earlier call would stay visible next to the new one.
        m_dialogGO.SetActive(true);

        SetBottomContent(string.Empty);
        // This is the same default pair that ReverseBtn swaps.
        SetTwoBtnName("取 消","确 定");

        m_normalTypeGo.SetActive(false);
        m_shopRefreshTypeGo.SetActive(false);
        m_buyPlayPointTypeGo.SetActive(false);
        m_buyFishvitalityGo.SetActive(false);
        m_buyFishRodGo.SetActive(false);
        m_moneyShowGo.SetActive(false);

        SetContentByType(content, type);

        // OneBtn shows only the center button. Every other type, including the panel types such as
        // ShopRefresh, shows the left and right buttons.
        m_checkBtn.SetActive(type == TextDialogType.OneBtn);
        m_leftBtn.SetActive(!(type == TextDialogType.OneBtn));
        m_rightBtn.SetActive(!(type == TextDialogType.OneBtn));
    }

    public void SetBottomContent(string conent)
    {
        if (m_bottomLabel != null)
        {
            m_bottomLabel.text = conent;
        }
    }

    /// <summary>
    /// Turns on the panel for the type and fills it from content, but hides no other panel. Called
    /// directly, it leaves panels from earlier calls visible. Field counts that don't match are
    /// logged, and the panel stays shown with its old values.
    /// </summary>
    public void SetContentByType(string content, TextDialogType type)
    {
        switch (type)
        {
            case TextDialogType.OneBtn:
            case TextDialogType.TwoBtn:
                m_normalTypeGo.SetActive(true);
                m_content.text = content;
                break;
            case TextDialogType.ShopRefresh:
            case TextDialogType.ShopRefreshWithRedText:
                m_shopRefreshTypeGo.SetActive(true);

                // The expected format is "sprite|cost". For example, "a|120" sets sprite name a
                // and cost text 120. The cost is yellow for ShopRefresh and red for
                // ShopRefreshWithRedText.
                string[] refreshValue = content.Split('|');
                if (refreshValue.Length == 2)
                {
                    m_refreshCostType.spriteName = refreshValue[0];
                    m_refreshCost.text = refreshValue[1];
                    m_refreshCost.color = type == TextDialogType.ShopRefresh ? Color.yellow : Color.red;
                }
                else
                {
                    Debug.Log("content format error, content = " + content);
                }
                break;
            case TextDialogType.BuyPlayPoint:
                m_buyPlayPointTypeGo.SetActive(true);
                // The expected format is "cost|points|time", split into three labels.
                string[] playPointValue = content.Split('|');
                if (playPointValue.Length == 3)
                {
                    // The discount label is activated only when backflow info exists, its open
                    // flag is 1, and the logout days reach level2Days.
                    if (GameClient.game_client_.backflow_info != null
                        && GameClient.game_client_.backflow_info.is_open == 1
                        && GameClient.game_client_.backflow_info.logout_days_ >= GameClient.game_client_.backflow_info.level2Days)
                    {
                        m_buyDiscount.gameObject.SetActive(true);
                    }
                    m_buyCost.text = playPointValue[0];
                    m_playPoint.text = playPointValue[1];
                    m_buyTime.text = playPointValue[2];
                }
                else
                {
                    Debug.Log("content format error, content = " + content);
                }
                break;
            case TextDialogType.BuyFishVitality:
                m_buyFishvitalityGo.SetActive(true);
                // The expected format is "cost|points". The child label names are the same ones
                // the play point panel uses, looked up under the vitality panel.
                string[] vitalityPointValue = content.Split('|');
                if (vitalityPointValue.Length == 2)
                {
                    m_vitalityCost.text = vitalityPointValue[0];
                    m_vitalityPoint.text = vitalityPointValue[1];
                }
                else
                {
                    Debug.Log("content format error, content = " + content);
                }
                break;
            case TextDialogType.BuyFishRod:
                m_buyFishRodGo.SetActive(true);
                // The expected format is "spriteName|coinText", for the coin icon and its label.
                string[] fishRodCostArr = content.Split('|');
                if (fishRodCostArr.Length == 2)
                {
                    m_coinIcon.spriteName = fishRodCostArr[0];
                    m_coinLabel.text = fishRodCostArr[1];
                }
                else
                {
                    Debug.Log("content format error, content = " + content);
                }
                break;
            case TextDialogType.MoneyShow:
                m_moneyShowGo.SetActive(true);
                // The expected format is "desc1|count|desc2", filling the three labels in order.
                string[] moneyShowValue = content.Split('|');
                if (moneyShowValue.Length == 3)
                {
                    m_moneyShowDesc1.text = moneyShowValue[0];
                    m_moneyCount.text = moneyShowValue[1];
                    m_moneyShowDesc2.text = moneyShowValue[2];
                }
                else
                {
                    Debug.Log("content format error, content = " + content);
                }
                break;
            default:
                // An unknown type shows no panel and only logs.
                Debug.Log("can't solve this type, type = " + type);
                break;
        }
    }

    /// <summary>
    /// 设置按钮名字
    /// </summary>
    public void SetTwoBtnName(string left, string right)
    {
        // Both labels must exist, otherwise neither one changes.
        if (m_leftBtnLabel != null && m_rightBtnLabel != null)
        {
            m_leftBtnLabel.text = left;
            m_rightBtnLabel.text = right;
        }
    }

    public void HideUI()
    {
        // Hiding also turns on background closing, so the background button counts on the next
        // show unless the flag is reset.
        m_dialogGO.SetActive(false);
        BgCloseEnable = true;
    }

    /// <summary>
    /// 销毁主界面
    /// </summary>
    public void Destroy()
    {
        // The null check and the reset below make a second call do nothing. The resource manager
        // clears its resources with false only when a dialog was actually destroyed.
        if (m_dialogGO != null)
        {
            BgCloseEnable = true;
            UnityEngine.Object.Destroy(m_dialogGO);

            m_dialogGO = null;

            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }
    }

    private void OnBtnClick(GameObject btnGO)
    {
        // A background click is dropped while BgCloseEnable is false, but Btn_Close always reports
        // CloseBtn.
        if (btnGO.name == m_bgBtnName && !BgCloseEnable)
        {
            return;
        }
        // Clicks from buttons whose names are not in the map are ignored.
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            m_dialogEventCall(EDialogType.TextDialog, m_btnNameTypeDic[btnGO.name], null);
        }
    }

    public void SetDeapth(int deapth)
    {
        // Sets the panel depth, which decides whether this dialog draws above or below other UI
        // panels.
        m_panel.depth = deapth;
    }

    public void ReverseBtn(bool reverse)
    {
        if (m_leftBtnLabel != null && m_rightBtnLabel != null)
        {
            // Only the label texts swap: with reverse true, the left button shows the text
            // SetContent puts on the right. The left button still reports LeftBtn, so the callback
            // has to account for the swap.
            m_leftBtnLabel.text = reverse ? "确 定" : "取 消";
            m_rightBtnLabel.text = reverse ? "取 消" : "确 定";
        }
    }

    public void ShowToggle(bool showToggle)
    {
        // The toggle comes back unchecked every time this runs, even when it is hidden.
        m_toggle.gameObject.SetActive(showToggle);
        m_toggle.value = false;
    }

    public bool GetToggleValue()
    {
        // Returns false when no toggle was found, such as after the constructor returned early on
        // a null object.
        if (m_toggle == null)
        {
            return false;
        }
        return m_toggle.value;
    }
}
