/*
 * Shows a failure box under the UI camera, created hidden. Show makes it visible and stores a
 * callback. A click on the background button hides the box and then runs that callback. After
 * Destory the gameObject is null, so later Show and Hide calls return at once.
 */
using UnityEngine;


public class UIResultFailPanel
{
    private UIButton m_bgButton;
    private GameObject gameObject;
    private System.Action m_cb;

    public UIResultFailPanel()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("TravelInChinaSys/ResultFailBox", parent);
        GameObject offset = TGCommonFunc.GetGameObjectByName(gameObject, "Offset");
        m_bgButton = TGCommonFunc.GetComponentByName<UIButton>(offset, "BG");
        // The BG button is the only close control, and its click is routed to ButtonClick.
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
