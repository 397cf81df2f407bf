/*
 * Shows a two-choice confirmation dialog under the UI camera, with a currency icon, an amount and
 * a message. Show sets the icon from the currency type, stores both callbacks and makes the dialog
 * visible. OnClick sends the right button to the confirm callback, and the left, close and
 * background buttons to the cancel callback. Clicks never hide the dialog themselves, so the
 * callbacks or the caller must call Hide.
 */
using UnityEngine;


public class UITextDialogPanel
{
    private UIButton m_quitButton;
    private UIButton m_defineButton;
    private GameObject gameObject;
    private System.Action m_quitCB;
    private System.Action m_defineCB;
    private UILabel m_content;
    private GameObject closeBg;
    private UISprite m_icon;

    public UITextDialogPanel()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("TravelInChinaSys/TextDialogOfTravel", parent);
        m_content = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Content");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite");
        // closeBg is reused: it first holds the background button and then the close button, so
        // after construction it refers to Btn_Close.
        closeBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");
        TGCommonFunc.AddBtnMsg(closeBg, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        closeBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        TGCommonFunc.AddBtnMsg(closeBg, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        GameObject leftGo = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Left");
        TGCommonFunc.AddBtnMsg(leftGo, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        GameObject rightGo = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Right");
        TGCommonFunc.AddBtnMsg(rightGo, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);

        gameObject.SetActive(false);
    }


    /// <summary>
    /// 显示对话框
    /// </summary>
    /// <param name="_type">货币类型</param>
    /// <param name="_content">提示内容</param>
    /// <param name="_num">货币数量</param>
    /// <param name="_right">确定回调</param>
    /// <param name="_left">取消回调</param>
    public void Show(int _type, string _content, string _num, System.Action _right, System.Action _left)
    {
        GameClient.PlayerReward reward = new GameClient.PlayerReward();
        reward.reward_type_ = (byte)_type;
        UIAtlas atlas = null;
        string _path = string.Empty, spriteName = string.Empty;
        // The cost type together with a count of 0 selects the icon, and the path out value
        // becomes the sprite name.
        PubMethod.GetIconNameAndAtlas((GameClient.ECostType)_type, 0, out _path, out atlas, out spriteName, false);
        m_icon.atlas = atlas;
        m_icon.spriteName = _path;
        gameObject.SetActive(true);
        m_defineCB = _right;
        m_quitCB = _left;
        // Example: _num "50" and _content "continue" give "[ffdc5a]50[caefff]，continue？". The NGUI
        // colour tags tint the amount and the text differently.
        m_content.text = string.Format("[ffdc5a]{0}[caefff]，{1}？", _num, _content);

    }

    /// <summary>
    /// Buttons are told apart by GameObject name, so renaming them in the prefab breaks this
    /// routing.
    /// </summary>
    public void OnClick(GameObject _go)
    {
        if (_go.name == "Btn_Right")
        {
            if (m_defineCB != null)
            {
                m_defineCB();
            }
        }
        else if (_go.name == "Btn_Left" || _go.name == "Btn_Close" || _go.name == "Btn_CloseBg" )
        {
            if (m_quitCB != null)
            {
                m_quitCB();
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    public void Destory()
    {
        m_quitButton = null;
        m_defineButton = null;
        m_quitCB = null;
        m_defineCB = null;
        m_content = null;
        closeBg = null;
        m_icon = null;
        if (null != gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }
}
