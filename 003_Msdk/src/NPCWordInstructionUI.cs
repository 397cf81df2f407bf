/*
 * Runs an instruction popup that is instantiated under the UI camera as soon as the object is
 * constructed and stays alive until Destroy. Show puts text into a scrolling label and activates
 * the popup. Either close widget goes through OnCloseHandle to Hide, which deactivates the popup
 * and then runs the callback given at construction.
 */
using System;
using static GameClient;
using UnityEngine;

public class NPCWordInstructionUI
{
    private const string m_dialogStr = "SharePrefab/NPCWordInstruction";
    private const string m_closeBtnStr = "Sprite_CloseBtn";
    private const string m_closeBgStr = "Sprite_CloseBg";

    private GameObject m_dialogGo;
    private Action m_callBack;

    private UILabel m_content;
    private UIScrollView m_scrollView;

    public NPCWordInstructionUI(Action callBack)
    {
        m_callBack = callBack;

        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_dialogGo = PubMethod.GetInstanceGObyPath(m_dialogStr, parent);

        // The background sprite and the close button get the same handler, so closing by either
        // path hides the popup and runs the callback.
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBgStr);
        GameObject defCloseBtn = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBtnStr);
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGo, "Label_Content");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_dialogGo, "ScrollView");

        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseHandle, UIButtonMsg.Trigger.OnClick, AudioType.AT_UI_BUTTON);
        TGCommonFunc.AddBtnMsg(defCloseBtn, OnCloseHandle, UIButtonMsg.Trigger.OnClick, AudioType.AT_UI_BUTTON);
    }

    public void Destroy()
    {
        if (m_dialogGo != null)
        {
            GameObject.Destroy(m_dialogGo);
            m_dialogGo = null;
        }
    }

    public void Show(string content)
    {
        // A null or empty text leaves the popup as it is, so it is never opened blank.
        if (!string.IsNullOrEmpty(content))
        {

            m_dialogGo.SetActive(true);
            m_content.text = content;
            // The scroll view is reset after the new text is set, so a long text does not open at
            // the old scroll offset.
            m_scrollView.ResetPosition();
        }
    }

    public void Hide()
    {
        m_dialogGo.SetActive(false);
        if (m_callBack != null)
        {
            m_callBack();
        }
    }

    private void OnCloseHandle(GameObject go)
    {
        Hide();
    }
}
