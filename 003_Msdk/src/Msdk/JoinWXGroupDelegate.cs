/*
 * Result callback for joining a WeChat group, carrying a GroupRet.
 */
namespace Msdk
{
	#region 加入微信群通知回调
    public delegate void JoinWXGroupDelegate (GroupRet ret);
	#endregion

}
