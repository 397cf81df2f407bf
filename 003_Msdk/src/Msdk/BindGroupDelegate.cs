/*
 * Result callback for binding a group, delivered as a GroupRet.
 */
namespace Msdk
{
	#region 绑定群回调
    public delegate void BindGroupDelegate (GroupRet ret);
    #endregion
}
