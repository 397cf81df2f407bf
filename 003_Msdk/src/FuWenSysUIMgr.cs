/*
 * Owns the rune system screens. The main FuWenSysUI is built in the constructor, while the bag,
 * item, card selection and check dialogs are created lazily by their properties. Each property
 * rebuilds its dialog whenever the cached instance or its root object is null, and Destroy tears
 * down the main screen and each dialog that was created.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuWenSysUIData
{

}

// 符文系统UI逻辑控制
public class FuWenSysUIMgr
{
    private FuWenSysUI m_fuWenSysUI = null; // 主界面
    private FuWenSysCardsUI m_cardsUI = null; // 选择卡牌界面
    private FuWenSysBagUI m_bagUI = null;
    private FuWenSysCheckUI m_checkUI = null;
    private FuWenItemUI m_itemUI = null;
    public int m_dialogType;

    private IFuWenHandler m_callBack = null;
    public FuWenSysUIMgr(IFuWenHandler callBack)
    {
        // A null handler logs and returns, so neither m_callBack nor the main screen is set.
        if (null == callBack)
        {
            EldaRaCore.LogError("callBack is null");
            return;
        }
        m_callBack = callBack;

        m_fuWenSysUI = new FuWenSysUI(callBack);
    }

    public FuWenSysUI FuWenSysUI { get { return m_fuWenSysUI; } }

    public FuWenSysBagUI FuWenBagUI
    {
        get 
        {
            // A new bag UI is built whenever none exists or its m_ui is null, so a dialog whose
            // root was cleared is recreated on next access.
            if (m_bagUI == null || m_bagUI.m_ui == null)
            {
                m_bagUI = new FuWenSysBagUI(m_callBack, true, 8);
            }
            return m_bagUI; 
        }
    }

    public FuWenItemUI FuWenItemUI
    {
        get
        {
            if (m_itemUI == null || m_itemUI.m_ui == null)
            {
                m_itemUI = new FuWenItemUI(m_callBack);
            }
            return m_itemUI;
        }
    }

    public FuWenSysCardsUI FuWenCarsUI
    {
        get
        {
            if (m_cardsUI == null || m_cardsUI.m_ui == null)
            {
                m_cardsUI = new FuWenSysCardsUI(m_callBack);
            }
            return m_cardsUI;
        }
    }

    public FuWenSysCheckUI FuWenCheckUI
    {
        get
        {
            // The check dialog is tested through m_checkDialogGo rather than m_ui.
            if (m_checkUI == null || m_checkUI.m_checkDialogGo == null)
            {
                m_checkUI = new FuWenSysCheckUI();
            }
            return m_checkUI;
        }
    }

    public void Destroy()
    {
        // The main screen is destroyed unconditionally, while each lazily created dialog is
        // destroyed only if it exists; nulling every reference makes a later property access build
        // a fresh dialog.
        m_fuWenSysUI.Destroy(); m_fuWenSysUI = null;

        if (null != m_bagUI)
        {
            m_bagUI.Destroy(); m_bagUI = null;
        }
        if (null != m_cardsUI)
        {
            m_cardsUI.Destroy(); m_cardsUI = null;
        }
        if (null != m_checkUI)
        {
            m_checkUI.Destroy(); m_checkUI = null;
        }
        if (null != m_itemUI)
        {
            m_itemUI.Destroy(); m_itemUI = null;
        }
    }
}
