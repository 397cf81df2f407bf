/*
 * Runs one confirmation dialog that several arena actions share, choosing its content by
 * CheckDialogType. Init instantiates the dialog once and maps each type value to its content
 * panel. ShowDialog stores the confirm action, activates only the matching panel, and writes the
 * cost text for the two types that have a cost. Submit runs the stored action, while Cancel and
 * Close only hide the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRankCheckUI
{
    const string m_checkDialogStr = "ArenaRankSys/ArenaCheckDialog";
    const string m_submitBtnStr = "Button_Submit";
    const string m_cancelBtnStr = "Button_Cancel";
    const string m_costCountLabelStr = "CostCountLabel";
    const string m_noSixCardLabelStr = "NoSixCardLabel";
    const string m_buyChallegeCountStr = "BuyChallegeCount";
    const string m_moneyCountStr = "Label_MoneyCount";
    GameObject m_checkDialog;
    UILabel m_costCountMoney;
    UILabel m_buyChallegeCountMoney;
    System.Action m_callBack;

    Dictionary<int, GameObject> m_dialogGoDic;
    //共用一个确认框，根据传递不同类型显示相应需要物体
    public enum CheckDialogType : byte
    {
        ResetChallegeTime = 0,
        NoSixCard,
        BuyChallegeCount,
        RefreshChallegeCount = ResetChallegeTime,   // ArenaRankSys's name: paying off the cooldown
        /// <summary>
        /// MaxType has no panel in the map, so showing it deactivates every content panel.
        /// </summary>
        MaxType = 0xFF, 
    }
    void Init()
    {
        if (m_checkDialog == null)
        {
            m_checkDialog = PubMethod.GetInstanceGObyPath(m_checkDialogStr, EldaRaCore.GetIntance().GetUICameraGO());
            GameObject resetChallegePanel = TGCommonFunc.GetGameObjectByName(m_checkDialog, m_costCountLabelStr);
            GameObject noEnoughCardPanel = TGCommonFunc.GetGameObjectByName(m_checkDialog, m_noSixCardLabelStr);
            GameObject buyChallegeTimePanel = TGCommonFunc.GetGameObjectByName(m_checkDialog, m_buyChallegeCountStr);
            m_costCountMoney = TGCommonFunc.GetComponentByName<UILabel>(resetChallegePanel, m_moneyCountStr);
            m_buyChallegeCountMoney = TGCommonFunc.GetComponentByName<UILabel>(buyChallegeTimePanel, m_moneyCountStr);
            // Keys are the enum values cast to int, and ShowDialog compares against them the same
            // way.
            m_dialogGoDic = new Dictionary<int, GameObject> 
            {
                {(int)CheckDialogType.ResetChallegeTime, resetChallegePanel},
                {(int)CheckDialogType.NoSixCard, noEnoughCardPanel},
                {(int)CheckDialogType.BuyChallegeCount, buyChallegeTimePanel},
            };
            GameObject submitBtn = TGCommonFunc.GetGameObjectByName(m_checkDialog, m_submitBtnStr);
            GameObject cancelBtn = TGCommonFunc.GetGameObjectByName(m_checkDialog, m_cancelBtnStr);
            TGCommonFunc.AddBtnMsg(submitBtn, OnSubmitBtn);
            TGCommonFunc.AddBtnMsg(cancelBtn, OnCancelBtn);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_checkDialog, "Sprite_CloseBtn"), OnCancelBtn);
        }
    }
    
    
    public void ShowDialog(System.Action callBack, CheckDialogType type, string count = "")
    {
        Init();
        m_checkDialog.SetActive(true);
        m_callBack = callBack;
        foreach (var dic in m_dialogGoDic)
        {
            // For example, NoSixCard (1) leaves only the no-card panel active and hides the other
            // two.
            dic.Value.SetActive(dic.Key == (int)type);
        }
        // The count is used only by the two cost types; NoSixCard ignores it, and it defaults to
        // "".
        if (type == CheckDialogType.ResetChallegeTime)
        {
            m_costCountMoney.text = count;
        }
        else if (type == CheckDialogType.BuyChallegeCount)
        {
            m_buyChallegeCountMoney.text = count;
        }
    }

    public void Destroy()
    {
        // The next ShowDialog rebuilds the dialog through Init.
        Object.Destroy(m_checkDialog);
        m_checkDialog = null;
    }

    public void HideDialog()
    {
        if (m_checkDialog != null)
        {
            m_checkDialog.SetActive(false);
        }
    }

    void OnSubmitBtn(GameObject go)
    {
        // Submit does not hide the dialog; it stays open unless the action calls HideDialog.
        m_callBack();
    }

    void OnCancelBtn(GameObject go)
    {
        HideDialog();
    }

   
}
