/*
 * Share result callback; the outcome arrives as a ShareRet.
 */
namespace Msdk
{
	#region 分享回调
	public delegate void ShareDelegate(ShareRet ret);
	#endregion
}
