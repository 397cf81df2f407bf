/*
 * Drives the field warning overlay. For the entry's show type, Show either plays a timed main
 * dialog or shows a small button with toggleable tips. A dialog show starts a coroutine on the
 * core object; it waits out the dialog's animation, hides the dialog, falls back to the button
 * view and then fires the callback. A button-only show fires the callback immediately. A callback
 * still pending from an earlier Show is run before a new one replaces it. Main dialogs are cached
 * per prefab path in the FIELD UI cache, while the button and tips objects are built once under
 * this object's root, which is parented to the UI camera.
 */
using UnityEngine;
using System.Collections;

using static GameClient;
using System;

public class FieldWarnningDialogUI : IInteractedSysUiCallback
{
    private GameObject m_root;
    private FieldWarnningMainDialogUI m_fieldWarnningMainDialogUI;
    /// <summary>
    /// Seconds of real time the main dialog stays up, taken from its clip, or 1 when it has none.
    /// </summary>
    private float animationLength;
    /// <summary>
    /// Close coroutine last started; Show and ShowDialog stop it before another dialog takes over.
    /// </summary>
    private IEnumerator dialogCloseCoroutine;

    private GameObject BtnAndTipsGameObject;
    private GameObject BtnGameObject;
    private UISprite Sprite_BtnGameObject;
    private GameObject TipsGameObject;
    private UILabel Label_Tips;

    private FieldWarnningData data;
    private object para;
    /// <summary>
    /// callbackHandled is false from Show until the stored callback runs, and callbackWait is true
    /// while the close coroutine is responsible for running it.
    /// </summary>
    private bool callbackHandled;
    private Action callback;
    private bool callbackWait;

	public FieldWarnningDialogUI()
	{
        m_root = new GameObject("FieldWarnningDialogRoot");
	    GameObject cameraNode = EldaRaCore.GetIntance().GetUICameraGO();
	    if (cameraNode != null)
	    {
            m_root.transform.SetParent(cameraNode.transform, false);
	    }
        // No callback is pending at start, so the first Show has nothing to flush.
        callbackHandled = true;
        callbackWait = false;
    }

    void IInteractedSysUiCallback.Enable(bool enable)
    {
        Enable(enable);
    }

    void IInteractedSysUiCallback.Destroy()
    {
        Destroy();
    }

    public GameObject gameObject
    {
        get
        {
            return m_root;
        }
    }

    public void Show(FieldWarnningData data, object para, Action callback)
    {
        // A callback still waiting from the previous Show runs now, before its slot is
        // overwritten, so that caller is not left waiting when a new warning interrupts the old
        // one.
        if (!callbackHandled)
        {
            HandleCallBack();
        }
        // Cancel the earlier dialog's close timer and hide it. Otherwise that coroutine would
        // later hide the new dialog and fire the new callback early.
        if (dialogCloseCoroutine != null)
        {
            EldaRaCore.GetIntance().StopCoroutine(dialogCloseCoroutine);
            dialogCloseCoroutine = null;
            DestroyDialogGameObject();
        }
        this.data = data;
        this.para = para;
        this.callback = callback;
        callbackHandled = false;
        callbackWait = false;
        // With no entry the whole root is hidden and nothing else is built, but the callback still
        // runs below.
        Enable(this.data != null);
        if (this.data != null)
        {
            this.data = data;
            // None means button-only. Any other show type plays a main dialog first and reaches
            // the button view only after it closes.
            if (this.data.showType != EFieldWarnningShowType.None)
            {
                ShowDialog(this.data, para, callback);
            }
            else
            {
                ShowBtn(this.data, para);
            }
        }
        //如果没有callback等待,则回调处理完成.
        if (!callbackWait)
        {
            HandleCallBack();
        }
    }

    /// <summary>
    /// Runs and clears the stored callback. With none stored it leaves the flags untouched, so
    /// callbackHandled stays false until a callback actually runs.
    /// </summary>
    private void HandleCallBack()
    {
            //如果执行了callback，则删除callback，不再引用
        if (callback != null)
        {
            callback();
            callback = null;
            callbackHandled = true;
            callbackWait = false;
        }
    }

    private void ShowBtn(FieldWarnningData data, object para)
    {
            // Does nothing when the entry asks for no button. The button, tips and their
            // components are looked up once, on first use, and the tips start hidden so the first
            // click reveals them.
            if (data.showBtn)
            {
                if (BtnGameObject == null)
                {
                BtnAndTipsGameObject = PubMethod.GetInstanceGObyPath("FieldWarnningDialog/FieldWarnningBtnAndTips", m_root);
                BtnGameObject = TGCommonFunc.GetGameObjectByName(BtnAndTipsGameObject, "FieldWarnningBtn");
                Sprite_BtnGameObject = BtnGameObject.GetComponent<UISprite>();
                    TGCommonFunc.AddBtnMsg(BtnGameObject, ShowTips, UIButtonMsg.Trigger.OnClick);
                    TipsGameObject = TGCommonFunc.GetGameObjectByName(BtnAndTipsGameObject, "FieldWarnningTips");
                    Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(TipsGameObject, "Label_Tips");
                    EnableGo(TipsGameObject, false);
                }
                // The tips text is refreshed for every entry, even when the objects already exist.
                SetData(data, para);
            EnableGo(BtnAndTipsGameObject, true);
            }
    }

    private void ShowDialog(FieldWarnningData data, object para, Action callback)
    {
        if (data != null)
        {
            // Hide whatever main dialog was shown before and stop its timer, since the new type
            // may map to a different cached dialog.
            DestroyDialogGameObject();
            if (dialogCloseCoroutine != null)
            {
                EldaRaCore.GetIntance().StopCoroutine(dialogCloseCoroutine);
            }
            string dialogGoName = GetDialogGoNameByType(data.showType);
            // An empty name leaves callbackWait false, so Show runs the callback at once instead
            // of waiting.
            if (!string.IsNullOrEmpty(dialogGoName))
            {
                // The cache key includes the prefab path, so each show type keeps its own dialog
                // instance and reuses it on later shows.
                m_fieldWarnningMainDialogUI = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "FieldWarnningMainDialogUI_" + dialogGoName) as FieldWarnningMainDialogUI;
                if (m_fieldWarnningMainDialogUI == null)
                {
                    m_fieldWarnningMainDialogUI = new FieldWarnningMainDialogUI(dialogGoName, m_root);
                    InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, m_fieldWarnningMainDialogUI, "FieldWarnningMainDialogUI_" + dialogGoName);
                }
                ((IInteractedSysUiCallback)m_fieldWarnningMainDialogUI).Enable(true);
                
                // Read before the coroutine starts, so the wait matches this dialog's clip.
                animationLength = m_fieldWarnningMainDialogUI.GetAnimationLength();
                SetData(data, para);

                PubMethod.IgnoreTimeScale(m_fieldWarnningMainDialogUI.gameObject);
                dialogCloseCoroutine = CloseWarnning(callback);
                // Marks the callback as owned by the close coroutine, so Show does not fire it
                // now.
                callbackWait = true;
                EldaRaCore.GetIntance().StartCoroutine(dialogCloseCoroutine);
            }
        }
    }

    /// <summary>
    /// Maps a show type to its prefab path. BossComing uses the base dialog, None yields an empty
    /// string, and any other value appends its enum name, so a type named X loads
    /// FieldWarnningDialog/FieldWarnningDialog_X.
    /// </summary>
    private string GetDialogGoNameByType(EFieldWarnningShowType type)
    {
        string dialogGoName = string.Empty;
        switch (type)
        {
            case EFieldWarnningShowType.BossComing:
                dialogGoName = "FieldWarnningDialog/FieldWarnningDialog";
                break;
            case EFieldWarnningShowType.None:
                break;
            default:
                dialogGoName = "FieldWarnningDialog/FieldWarnningDialog_" + type.ToString();
                break;
        }
        return dialogGoName;
    }

    /// <summary>
    /// Pushes the entry's texts into whichever views exist so far: the warning text to the main
    /// dialog and the tips text to the tips label. A null entry changes nothing.
    /// </summary>
    private void SetData(FieldWarnningData data, object para)
    {
        if (data != null)
        {
            if (m_fieldWarnningMainDialogUI != null)
            {
                m_fieldWarnningMainDialogUI.SetTarget(data.warnningText);
            }

            if (Label_Tips != null)
            {
                Label_Tips.text = data.tipsText;
            }
        }
    }

    private IEnumerator CloseWarnning(Action callback)
    {
        // WaitForSeconds counts scaled time, so multiplying by the time scale makes the wait last
        // about animationLength real seconds. With a 2 second clip and a time scale of 0.5, it
        // waits 1 scaled second, which is 2 real seconds.
        yield return new WaitForSeconds(animationLength*Time.timeScale);
        DestroyDialogGameObject();
        // After the dialog closes, the same entry falls back to its button view, if it has one,
        // before the callback runs.
        ShowBtn(data, para);
        HandleCallBack();
    }
    private void DestroyDialogGameObject()
    {
        if (m_fieldWarnningMainDialogUI != null)
        {
            ((IInteractedSysUiCallback)m_fieldWarnningMainDialogUI).Enable(false);
        }
    }

    public void Enable(bool enable)
    {
        EnableGo(m_root, enable);
    }

    /// <summary>
    /// Accepts a null object and calls SetActive only when the state actually changes.
    /// </summary>
    private void EnableGo(GameObject go, bool enable)
    {
        if (go != null && go.activeSelf != enable)
        {
            go.SetActive(enable);
        }
    }

    /// <summary>
    /// Drops the button and label references and hides the main dialog, which is registered in the
    /// FIELD cache, instead of destroying it. It then destroys the button tree and the root.
    /// </summary>
    public void Destroy()
    {
        BtnGameObject = null;
        TipsGameObject = null;
        Sprite_BtnGameObject = null;
        Label_Tips = null;

        DestroyDialogGameObject();
        if (BtnAndTipsGameObject != null)
        {
            GameObject.Destroy(BtnAndTipsGameObject);
            BtnAndTipsGameObject = null;
        }
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    /// <summary>
    /// Click handler for the button. It flips the tips panel and sets the sprite to
    /// bosscoming_button_1 while the tips are shown and to bosscoming_button while they are hidden.
    /// </summary>
    private void ShowTips(GameObject go)
    {
        EnableGo(TipsGameObject, !TipsGameObject.activeSelf);
        Sprite_BtnGameObject.spriteName = TipsGameObject.activeSelf ? "bosscoming_button_1" : "bosscoming_button";
    }
}
