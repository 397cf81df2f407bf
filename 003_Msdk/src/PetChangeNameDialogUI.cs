/*
 * Shows a pet renaming dialog loaded from its prefab. The background, close and cancel controls
 * hide it, and the confirm button passes the typed text to the callback given at construction.
 * Show makes the dialog visible and empties the input each time it opens.
 */
using UnityEngine;

/// <summary>
/// 宠物命名界面
/// </summary>
public class PetChangeNameDialogUI : UIBase
{
    GameObject Sprite_BlackBg;
    GameObject Btn_Close;
    /// <summary>
    /// 输入框
    /// </summary>
    UIInput Input_Name;
    GameObject Btn_Cancel;
    GameObject Btn_Confirm;
    public PetChangeNameDialogUI(IPetChangeNameCallback callback)
        : base("PetSys/PetChangeNameDialog")
    {
        Sprite_BlackBg = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_BlackBg");
        Btn_Close = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close");
        Input_Name = TGCommonFunc.GetComponentByName<UIInput>(m_root, "Input_Name");
        Btn_Cancel = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Cancel");
        Btn_Confirm = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Confirm");

        TGCommonFunc.AddBtnMsg(Sprite_BlackBg, go => { Enable(false); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(Btn_Close, go => { Enable(false); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(Btn_Cancel, go => { Enable(false); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        // Input_Name.value is read at click time, and confirm does not hide the dialog itself,
        // unlike the other three controls.
        TGCommonFunc.AddBtnMsg(Btn_Confirm, go => { callback.OnChangeName(Input_Name.value); }, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
    }

    /// <summary>
    /// 释放
    /// </summary>
    public override void Destroy()
    {
        Sprite_BlackBg = null;
        Btn_Close = null;
        Input_Name = null;
        Btn_Cancel = null;
        Btn_Confirm = null;
        base.Destroy();
    }

    public void Show()
    {
        Enable(true);
        // Clearing after enabling means a reopened dialog starts with an empty name.
        Input_Name.value = string.Empty;
    }
}
