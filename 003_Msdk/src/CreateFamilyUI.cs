/*
 * Drives the create-family window. The constructor looks up the name and notice inputs, the cost
 * labels and the buttons under the given root, and wires each button. Closing the window goes to
 * IFamilyListCall.OnCancelCreate, and creating goes to OnCreateFamily. The same instance also
 * drives a confirmation dialog and a success panel that are passed in separately: ShowCheckDialog
 * stores the single callback that the dialog's right button fires, and SetSuccessUIActive shows
 * the success panel and hides it again through a self-cancelling timer. SetActive fills the cost
 * labels when data is supplied, and Destroy destroys the window root and drops every reference.
 */
using UnityEngine;
using System;
using FamilyList;

public class CreateFamilyUI
{
    /// <summary>
    /// Public, unlike the child names below, which are only looked up inside this class.
    /// </summary>
    public const string m_createFamilyPath = "FamilySys/FamilyListSys/CreateFamilySys";
    const string m_closeBgStr = "Sprite_WinBg";
    const string m_closeBtnStr = "Button_Close";
    const string m_familyNameStr = "FamilyName";
    const string m_familyNoticeStr = "FamilyNotice";
    const string m_inputInfoStr = "Input_Info";
    const string m_createCostStr = "Label_CreateCost";
    const string m_curHaveStr = "Label_CurHave";
    const string m_createBtnStr = "Button_Create";
    const string m_cancelBtnStr = "Button_Cancel";
    public const string m_successUIStr = "FamilySys/FamilyListSys/CreateFamilySuccessUI";
    public const string m_TextDialog = "FamilySys/FamilyListSys/TextDialogOfFamily";
    private const string m_createFamilyGoStr = "CreateFamilyGo";

    private GameObject m_ui;
    private GameObject m_createFamilyGo;
    private UIInput m_familyNameInput;
    private UIInput m_familyNoticeInput;
    private UILabel m_createCost;
    private UILabel m_curHave;

    private IFamilyListCall m_callBack = null;

    private GameObject m_successUI;
    private GameObject m_checkDialog;
    private UILabel m_content;
    private Action<DialogEventType, object> m_call;

    /// <summary>
    /// Both null checks return before any field is set, so a failed construction leaves m_ui null,
    /// and SetActive and GetActive then do nothing and report inactive.
    /// </summary>
    public CreateFamilyUI(GameObject ui, GameObject successUI, GameObject checkDialog, IFamilyListCall callBack)
    {
        if (ui == null)
        {
            EldaRaCore.LogError("ui is null!!");
            return;
        }

        if (callBack == null)
        {
            EldaRaCore.LogError("callBack is null!!");
            return;
        }

        m_callBack = callBack;

        m_ui = ui;
        m_createFamilyGo = TGCommonFunc.GetGameObjectByName(m_ui, m_createFamilyGoStr);
        // The name and notice fields share the child name Input_Info, so each one is found under
        // its own parent object rather than from the root.
        GameObject temp = TGCommonFunc.GetGameObjectByName(m_ui, m_familyNameStr);
        m_familyNameInput = TGCommonFunc.GetComponentByName<UIInput>(temp, m_inputInfoStr);

        temp = TGCommonFunc.GetGameObjectByName(m_ui, m_familyNoticeStr);
        m_familyNoticeInput = TGCommonFunc.GetComponentByName<UIInput>(temp, m_inputInfoStr);

        m_createCost = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_createCostStr);

        m_curHave = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_curHaveStr);

        GameObject bg = TGCommonFunc.GetGameObjectByName(m_ui, m_closeBgStr);

        // The background, the close button and the cancel button all end in the same
        // OnCancelCreate call, and none of them hides the window itself.
        TGCommonFunc.AddBtnMsg(bg, delegate(GameObject obj)
        {
            m_callBack.OnCancelCreate();
        });

        GameObject close = TGCommonFunc.GetGameObjectByName(m_ui, m_closeBtnStr);

        TGCommonFunc.AddBtnMsg(close, delegate(GameObject obj)
        {
            m_callBack.OnCancelCreate();
        });

        GameObject createBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_createBtnStr);

        TGCommonFunc.AddBtnMsg(createBtn, delegate(GameObject obj)
        {
            // An empty name is rejected with a flash message before the callback runs. The notice
            // may be empty and is passed as is, and the last argument is always 1.
            if (string.IsNullOrEmpty(m_familyNameInput.value))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("军团名称不能为空！");
                return;
            }
            m_callBack.OnCreateFamily(m_familyNameInput.value, m_familyNoticeInput.value, 1);
        });

        GameObject cancel = TGCommonFunc.GetGameObjectByName(m_ui, m_cancelBtnStr);

        TGCommonFunc.AddBtnMsg(cancel, delegate(GameObject obj)
        {
            m_callBack.OnCancelCreate();
        });
        // The success panel and the check dialog are wired from here on; they come from outside
        // the window root and Destroy does not destroy them.
        m_successUI = successUI;
        m_checkDialog = checkDialog;
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_checkDialog, "Label_Content");

        GameObject closeBg = TGCommonFunc.GetGameObjectByName(m_checkDialog, "Btn_CloseBg");

        TGCommonFunc.AddBtnMsg(closeBg, delegate(GameObject obj)
        {
            m_checkDialog.SetActive(false);
        });

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_checkDialog, "Btn_Close");

        TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject obj)
        {
            m_checkDialog.SetActive(false);
        });

        GameObject leftBtn = TGCommonFunc.GetGameObjectByName(m_checkDialog, "Btn_Left");

        TGCommonFunc.AddBtnMsg(leftBtn, delegate(GameObject obj)
        {
            m_checkDialog.SetActive(false);
        });

        GameObject rightBtn = TGCommonFunc.GetGameObjectByName(m_checkDialog, "Btn_Right");

        // Only the right button runs the stored callback. If none has been set it returns early
        // and the dialog stays open, while the other three buttons just hide the dialog.
        TGCommonFunc.AddBtnMsg(rightBtn, delegate(GameObject obj)
        {
            if (m_call == null)
            {
                return;
            }
            m_call(DialogEventType.RightBtn, null);
            m_checkDialog.SetActive(false);
        });
    }

    /// <summary>
    /// Visibility is set first, and the labels are refreshed only when data is given. That path
    /// also hides the success panel, so a plain SetActive call leaves the success panel as it is.
    /// </summary>
    public void SetActive(bool active, FamilyCreateData data = null)
    {
        if (m_ui == null)
        {
            return;
        }
        m_ui.SetActive(active);

        if (data == null)
        {
            return;
        }
        m_successUI.SetActive(false);
        m_createCost.text = data.m_costMoney.ToString();
        m_curHave.text = data.m_totalMoney.ToString();
    }

    public bool GetActive()
    {
        if (m_ui == null)
        {
            return false;
        }

        return m_ui.activeSelf;
    }

    public void Destroy()
    {
        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
        m_createFamilyGo = null;
        m_familyNameInput = null;
        m_familyNoticeInput = null;
        m_createCost = null;
        m_curHave = null;
        m_callBack = null;
        m_successUI = null;
        m_checkDialog = null;
        m_content = null;
        m_call = null;
    }

    /// <summary>
    /// Each call replaces the previous callback, so only the latest caller is notified when the
    /// right button is pressed.
    /// </summary>
    public void ShowCheckDialog(string content, Action<DialogEventType, object> call)
    {
        m_checkDialog.SetActive(true);
        m_call = call;
        m_content.text = content;
    }

    public void SetSuccessUIActive(bool active, Action<bool> callBack)
    {
        if (m_successUI != null)
        {
            m_successUI.SetActive(active);
        }
        // Passing false only touches the success panel; passing true also hides the CreateFamilyGo
        // child, which nothing here shows again.
        if (active)
        {
            m_createFamilyGo.SetActive(false);
            // The lambda reads HideSuccessId when the timer fires. By then SetTimer has returned
            // and the variable holds the real id, so the timer kills itself after hiding the panel
            // once.
            int HideSuccessId = -1;
            HideSuccessId = TimerHelper.SetTimer(() =>
            {
                if (m_successUI != null)
                {
                    m_successUI.SetActive(false);
                }
                TimerHelper.KillTimer(HideSuccessId);
            }, 2);
        }
    }
}
