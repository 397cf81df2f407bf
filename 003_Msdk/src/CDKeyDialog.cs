/*
 * Drives the activation-code dialog as one shared instance. Open binds it to a UI object, looks up
 * the close button, submit button and input once, and shows it. The submit button sends the typed
 * code, with blank characters removed, to CDKeyMgr, while the close button only hides the dialog.
 */
using static GameClient;

using UnityEngine;



public class CDkeyDialog 
{
    private GameObject m_obj;
    
    private UIButton m_GetBtn;

    private GameObject m_CloseBtn;
    private UIInput m_InputKey;

    public bool m_isInit = false;
    private static CDkeyDialog _instance = null;
    public static CDkeyDialog GetInstance()
    {
        if (_instance == null)
        {
            _instance = new CDkeyDialog();
        }

        return _instance;
    }

    public void Open(GameObject obj)
    {
        m_obj = obj;
        // Lookups and button hooks run only once, against the first non-null object passed in;
        // later Open calls change only which object Show toggles.
        if (!m_isInit)
            Init();

        Show(true);
    }

    void Init()
    {
        if (null == m_obj )
        {
            return;
        }

        m_CloseBtn = TGCommonFunc.GetGameObjectByName(m_obj, "Btn_CloseBg");
        m_GetBtn = TGCommonFunc.GetComponentByName<UIButton>(m_obj, "btn_submit");
        m_InputKey = TGCommonFunc.GetComponentByName<UIInput>(m_obj, "Input");
        Show(false);
        
        Registered();
        m_isInit = true;
    }

    void Registered()
    {
        if (m_CloseBtn != null)
        {
            TGCommonFunc.AddBtnMsg(m_CloseBtn.gameObject, ClickBtn, UIButtonMsg.Trigger.OnClick, AudioType.Closedialog);
        }
        if (m_GetBtn != null)
        {
            TGCommonFunc.AddBtnMsg(m_GetBtn.gameObject, ClickBtn, UIButtonMsg.Trigger.OnClick, AudioType.Closedialog);
        }
    }

    void ClickBtn(GameObject gb)
    {
        if (null == gb)
        {
            return;
        }

        if (gb == m_CloseBtn.gameObject)
        {
            Show(false);
        }

        // Submitting leaves the dialog open; only the close button hides it.
        if (gb == m_GetBtn.gameObject)
        {
            GotoExchange();
        }
    }

    void Show(bool isShow)
    {
        if (m_obj)
        {
            m_obj.SetActive(isShow);
        }
    }

    void GotoExchange()
    {
        string str = m_InputKey.value;
        str = TGCommonFunc.RemoveBlankChar(str);
        CDKeyMgr.GetInstance().GotoExchange(str);
    }
}
