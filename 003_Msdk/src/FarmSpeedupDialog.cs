/*
 * Wraps a speed-up confirmation dialog that displays a cost and forwards confirmation to the
 * callback's OnCropAction. Cancel and Close only hide it.
 */
using UnityEngine;

public class FarmSpeedupDialog
{
    GameObject m_dialog;
    UILabel m_costLabel;
    public FarmSpeedupDialog(GameObject dialog, IFarmSysCallback callback)
    {
        m_dialog = dialog;
        m_costLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Cost");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Confirm"),
            obj =>
            {
                // Confirm does not hide the dialog itself, unlike Cancel and Close.
                callback.OnCropAction();
            }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Cancel"),
            obj =>
            {
                Show(false);
            }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"),
            obj =>
            {
                Show(false);
            }, UIButtonMsg.Trigger.OnClick, AudioType.Btn_Click);
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void Refresh(int cost)
    {
        // Shows the number as given, with no unit or formatting added.
        m_costLabel.text = cost.ToString();
    }
}
