/*
 * Callback for face-to-face group creation, carrying a RelationRet.
 */
namespace Msdk
{
	#region 面对面建群回调
	public delegate void NearbyDelegate(RelationRet ret);
	#endregion
}
