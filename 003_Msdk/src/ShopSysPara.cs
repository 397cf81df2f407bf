using UnityEngine;

/// <summary>
/// 商店界面传参
/// </summary>
public class ShopSysPara : ChangeSysPara
{
    /// <summary>
    /// 是否需要打开刷新商店兑换的界面
    /// </summary>
    public readonly bool OpenRefreshDlg;
    /// <summary>
    /// 构造函数
    /// </summary>
    public ShopSysPara(bool openRefreshDlg = false,int type = 0)
        : base(true, ESubSys.SHop)
    {
        // Defaults open no refresh dialog and use child type 0.
        OpenRefreshDlg = openRefreshDlg;
        m_childSysType = type;
    }
}
