/*
 * Shows a victory box under the UI camera, created hidden. Show makes it visible and keeps the
 * optional callback. A background click hides the box and then runs that callback, if one was
 * given. Destory destroys the instance and clears the references, after which Show and Hide do
 * nothing.
 */
using UnityEngine;




public class UIResultWinPanel
{
    private UIButton m_bgButton;
    private GameObject gameObject;
    private System.Action m_cb;

    public UIResultWinPanel()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("TravelInChinaSys/ResultWinBox", parent);
        GameObject offset = TGCommonFunc.GetGameObjectByName(gameObject, "Offset");
        m_bgButton = TGCommonFunc.GetComponentByName<UIButton>(offset, "BG");
        // Clicking the BG button, found under the Offset child, is the only way this box closes
        // itself.
        TGCommonFunc.AddBtnMsg(m_bgButton.gameObject, ButtonClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);

        gameObject.SetActive(false);
    }


    /// <summary>
    /// 显示面板
    /// </summary>
    /// <param name="_cb">点击关闭后的回调</param>
    public void Show(System.Action _cb = null)
    {

        
        if (null == gameObject)
        {
            return;
        }

        gameObject.SetActive(true);
        m_cb = _cb;
    }


    public void ButtonClick(GameObject _go)
    {
        Hide();
        if (m_cb != null)
        {
            m_cb();
        }
    }

    public void Hide()
    {
        if (null == gameObject)
        {
            return;
        }
        gameObject.SetActive(false);
    }


    public void Destory()
    {
        m_bgButton = null;
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        gameObject = null;
        m_cb = null;
    }
}
