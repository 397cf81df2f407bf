/*
 * Result callback for creating a WeChat group, carrying a GroupRet.
 */
namespace Msdk
{
	#region 发起微信群通知回调
    public delegate void CreateWXGroupDelegate (GroupRet ret);
    #endregion
}
