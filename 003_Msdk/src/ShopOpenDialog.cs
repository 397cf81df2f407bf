/*
 * Lazily creates one shared dialog that announces a system opened through an NPC. ShowDialog
 * builds the UI on first use, shows the system name, picks one of two NPC pictures by guid_, and
 * keeps the callback and the NPC name. A background click reports false and the center button
 * reports true; each clears the callback after one use. GetMoveNpc hands out the stored name once
 * and then empties it.
 */
using UnityEngine;
using static GameClient;

/// <summary>
/// 开启限制系统 之 npc打开对话框
/// qianbaiwan dialog 
/// </summary>
public class ShopOpenDialog
{
	public ShopOpenDialog(){}

    static ShopOpenDialog m_dialogInstance;

    GameObject m_sysGO;

    UILabel m_sysName;
    UILabel m_titleName;

    GameObject m_mysticNpcGO;
    GameObject m_moneyNpcGO;

    System.Action<bool> m_callback;

    string m_npcName;

    public static ShopOpenDialog GetInstance()
    {
        if (m_dialogInstance == null)
        {
            m_dialogInstance = new ShopOpenDialog();
        }

        return m_dialogInstance;
    }

    /// <summary>
    /// Builds only while m_sysGO is null, so later ShowDialog calls reuse the same objects.
    /// </summary>
    void Init()
    {
        if (m_sysGO == null)
        {
            GameObject parentGO = EldaRaCore.GetIntance().GetUICameraGO();
            m_sysGO = PubMethod.GetInstanceGObyPath("PublicDialog/ShopOpenDialog", parentGO);

            m_mysticNpcGO = TGCommonFunc.GetGameObjectByName(m_sysGO, "Texture_Mystic");
            m_moneyNpcGO = TGCommonFunc.GetGameObjectByName(m_sysGO, "Texture_Money");

            m_sysName = TGCommonFunc.GetComponentByName<UILabel>(m_sysGO, "Label_SysName");
            m_titleName = TGCommonFunc.GetComponentByName<UILabel>(m_sysGO, "Label_Title");

            GameObject btn = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_GrayBg");
            TGCommonFunc.AddBtnMsg(btn, OnCloseBtn, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

            btn = TGCommonFunc.GetGameObjectByName(m_sysGO, "Btn_Center");
            TGCommonFunc.AddBtnMsg(btn, OnCenterBtn, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

            ShowNpc(false, false);

            m_sysGO.SetActive(false);
        }
    }

    public void ShowDialog(System.Action<bool> callback, SLimitSystemData openInfo)
    {
        Init();

        m_callback = callback;

        m_sysName.text = openInfo.system_name_;
        m_titleName.text = openInfo.system_name_;
        m_npcName = openInfo.npc_name_;
        // guid_ 3 shows the second picture and replaces the title with fixed text. Any other value
        // shows the first picture, with the system name as the title.
        ShowNpc(openInfo.guid_ == 3, true);
        if (openInfo.guid_ == 3)
        {
            m_titleName.text = "钱百万";
        }

        m_sysGO.SetActive(true);
    }

    void ShowNpc(bool isMoney, bool show)
    {
        m_mysticNpcGO.SetActive(!isMoney && show);
        m_moneyNpcGO.SetActive(isMoney && show);
    }

    /// <summary>
    /// Closing also clears the NPC name, so GetMoveNpc then returns an empty string. The center
    /// button keeps the name.
    /// </summary>
    void OnCloseBtn(GameObject btnGO)
    {
        m_sysGO.SetActive(false);
        m_npcName = string.Empty;

        if (m_callback != null)
        {
            m_callback(false);
            m_callback = null;
        }
    }

    /// <summary>
    /// Returns the name once. A second call gives string.Empty until ShowDialog stores a new name.
    /// </summary>
    public string GetMoveNpc()
    {
        string name = m_npcName;
        m_npcName = string.Empty;
        return name;
    }

    void OnCenterBtn(GameObject btnGO)
    {
        m_sysGO.SetActive(false);

        if (m_callback != null)
        {
            m_callback(true);
            m_callback = null;
        }
    }

}
