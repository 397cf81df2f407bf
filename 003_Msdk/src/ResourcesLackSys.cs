/*
 * Shared access point for the resource-shortage window. One instance owns a ResourcesLackUI and
 * opens it either as a jump/tip window or as a function window, hiding the buy-coin dialog each
 * time.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class ResourcesLackSys
{
    static ResourcesLackSys m_instance;
    private ResourcesLackUI resLackUI;

    public static string Icon_Coin = "coin";
    public static string Icon_Diamond = "diamond";
    public static string Icon_Bun = "bun";
    public static string Icon_Power = "vit";
    public static string Icon_Exp = "exp";
    public static ResourcesLackSys GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ResourcesLackSys();
        }
        return m_instance;
    }

    public ResourcesLackSys()
    {
       resLackUI = new ResourcesLackUI();
    }

    /// <summary>
    /// NullType shows nothing; otherwise the window is activated before it is filled. The default
    /// button labels read cancel and go.
    /// </summary>
    public void ShowJumpOrTipWindow(ETipWindownType _tipType,string selfPara="",string _leftBtnName = "取 消", string _rightBtnName = "前 往")
    {
        if (_tipType == ETipWindownType.NullType)
            return;
        resLackUI.gameObject.SetActive(true);
        resLackUI.showJumpOrTipWindow(_tipType, selfPara, _leftBtnName, _rightBtnName);
        PublicDialogSys.GetInstance().HideBuyCoinDialog();
    }

    public void ShowFunctionWindow(int id, List<string> countAndDecs, List<string> images, string title, string selfPara = "", string _leftBtnName = "取 消", string _rightBtnName = "前 往")
    {
        if (resLackUI == null)
            return;
        resLackUI.showFunctionWindow(id, countAndDecs, images, title, selfPara, _leftBtnName, _rightBtnName);
        PublicDialogSys.GetInstance().HideBuyCoinDialog();
    }

    /// <summary>
    /// True only while the window object exists and is itself active.
    /// </summary>
    public bool showed()
    {
        return resLackUI!=null && resLackUI.gameObject != null && resLackUI.gameObject.activeSelf;
    }
}
