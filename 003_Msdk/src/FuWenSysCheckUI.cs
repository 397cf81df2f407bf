/*
 * One-shot confirmation dialog. ShowDialog shows the sub-panel for the given FuWenSysCheckType and
 * stores the action; submit runs it and destroys the dialog, while cancel and close only destroy
 * it. After either button the instance holds no UI, so each confirmation needs a new
 * FuWenSysCheckUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ultimate;

public class FuWenSysCheckUI
{
    public  GameObject m_checkDialogGo;

    private UILabel m_content;

    private System.Action m_callBack;

    /// <summary>
    /// Keyed by the integer value of FuWenSysCheckType that ShowDialog compares against.
    /// </summary>
    private Dictionary<int, GameObject> m_typeGoDic;

    public FuWenSysCheckUI()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();

        m_checkDialogGo = PubMethod.GetInstanceGObyPath("FuWenSys/FuWenSysCheckUI", parent);

        m_typeGoDic = new Dictionary<int, GameObject>();
        m_typeGoDic.Add(0, TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "SaleGo"));
        m_typeGoDic.Add(1, TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "ResolveGo"));
        m_typeGoDic.Add(2, TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "EquipGo"));
        m_typeGoDic.Add(3, TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "ReplaceGo"));
        m_typeGoDic.Add(4, TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "UnEquipGo"));

        GameObject btn_sureGo = TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "Button_Submit");
        GameObject btn_cancelGo = TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "Button_Cancel");
        GameObject btn_closeGo = TGCommonFunc.GetGameObjectByName(m_checkDialogGo, "Sprite_Close");

        TGCommonFunc.AddBtnMsg(btn_sureGo, OnSubmitBtn);
        TGCommonFunc.AddBtnMsg(btn_cancelGo, OnCancelBtn);
        TGCommonFunc.AddBtnMsg(btn_closeGo, OnCancelBtn);
        // Hidden until ShowDialog.
        m_checkDialogGo.SetActive(false);
    }

    public void Destroy()
    {
        if (m_checkDialogGo != null)
        {
            GameObject.Destroy(m_checkDialogGo);
            m_checkDialogGo = null;
        }
    }

    public void ShowDialog(FuWenSysCheckType type,string coinCost, System.Action callBack)
    {
        m_callBack = callBack;
        m_checkDialogGo.SetActive(true);
        foreach (var item in m_typeGoDic)
        {
            item.Value.SetActive(item.Key == (int)type);

            // Only Sale, Replace and UnEquip show a cost; coinCost goes into the Label_CoinValue
            // of the chosen sub-panel.
            if (type == FuWenSysCheckType.Sale || type == FuWenSysCheckType.Replace || type == FuWenSysCheckType.UnEquip)
            {
                UILabel coinLab = TGCommonFunc.GetComponentByName<UILabel>(m_typeGoDic[(int)type],"Label_CoinValue");
                coinLab.text = coinCost;
            }
        }

    }

    /// <summary>
    /// The action runs before Destroy, so it still sees the dialog alive.
    /// </summary>
    void OnSubmitBtn(GameObject go) { m_callBack(); Destroy(); }
    void OnCancelBtn(GameObject go) { Destroy(); }
}
