/*
 * Shows a box announcing a newly available system. Show fills the icon sprite and a title built
 * from the system name, then keeps the data. The box's button passes that data's LimitType to the
 * click callback given at construction.
 */
using UnityEngine;
using System;

public class OpenDialogBoxData
{
    public int LimitType;
    public string IconName;
    public string SysName;
}

public class OpenDialogBoxUI
{
    private GameObject m_boxGO;

    private UISprite m_showSprite;
    private UILabel m_title;

    private Action<int> m_clickCall;

    private OpenDialogBoxData m_dialogData;

    public OpenDialogBoxUI(GameObject boxGO , Action<int> clickCall)
    {
        m_boxGO = boxGO;
        m_clickCall = clickCall;

        m_showSprite= TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Icon");
        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Title");

        GameObject obj = TGCommonFunc.GetGameObjectByName(m_boxGO, "Button_GO");
        TGCommonFunc.AddBtnMsg(obj, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.AudioMenuBtn);

    }

    public void Show(OpenDialogBoxData data)
    {
        m_boxGO.SetActive(true);
        // The data is kept so that a later button click reports the LimitType of the entry
        // currently shown.
        m_dialogData = data;

        m_showSprite.spriteName = m_dialogData.IconName;
        m_title.text = string.Format("{0}已开启",m_dialogData.SysName);

    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }


    private void OnBtnClick(GameObject go)
    {
        if (m_clickCall != null)
            m_clickCall(m_dialogData.LimitType);
    }
}
