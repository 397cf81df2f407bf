/*
 * Result callback for unbinding a group, carrying a GroupRet.
 */
namespace Msdk
{
	#region 解绑群回调
    public delegate void UnbindGroupDelegate (GroupRet ret);
    #endregion
}
