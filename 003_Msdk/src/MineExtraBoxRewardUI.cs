/*
 * Shows a confirmation panel for opening an extra mine box. SetExtraBoxDialog fills in the cost
 * and the player's money and shows the panel. The open button then sends mine_miner_lottory when
 * the money covers the cost, or opens the diamond-lack window otherwise.
 */
using UnityEngine;

public class MineExtraBoxRewardData
{
    public double costMoney;
    public double hasMoney;
}

public class MineExtraBoxRewardUI
{
    GameObject gameObject;
    UILabel Label_OpenMoney;
    UILabel Label_HasMoney;
    MineExtraBoxRewardData m_data;

    public MineExtraBoxRewardUI(GameObject parent, IMineSystem callBack)
    {
        gameObject = TGCommonFunc.GetGameObjectByName(parent, "MineExtraBoxRewardUI");
        Label_OpenMoney = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_OpenMoney");
        Label_HasMoney = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_HasMoney");

        GameObject Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        GameObject Btn_Open = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Open");
        TGCommonFunc.AddBtnMsg(Btn_Close, OnCloseDialog, UIButtonMsg.Trigger.OnClick, AudioType.Sound_ClickSome);
        TGCommonFunc.AddBtnMsg(Btn_Open, OnOpenDialog, UIButtonMsg.Trigger.OnClick, AudioType.Sound_ClickSome);

        show = false;
    }

    public void SetExtraBoxDialog(MineExtraBoxRewardData data)
    {
        m_data = data;
        show = true;
        Label_OpenMoney.text = m_data.costMoney.ToString();
        Label_HasMoney.text = m_data.hasMoney.ToString();
    }

    /// <summary>
    /// This property can only be set, and setting it just toggles the panel's active state, so the
    /// panel starts hidden after construction.
    /// </summary>
    public bool show
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    void OnCloseDialog(GameObject go)
    {
        this.show = false;
    }

    void OnOpenDialog(GameObject go)
    {
        // m_data is set only by SetExtraBoxDialog, which must run before the open button is
        // clicked. The panel stays open after the command is sent.
        if (m_data.hasMoney >= m_data.costMoney)
        {
            EldaRaCore.HandleGMCmd("mine_miner_lottory");
        }
        else
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack,string.Empty , "取 消", "前 往");
        }
    }
}
