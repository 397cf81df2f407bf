/*
 * Login result callback; the outcome arrives as a LoginRet.
 */
namespace Msdk
{
	#region 登录回调
	public delegate void LoginDelegate(LoginRet ret);
	#endregion
}
