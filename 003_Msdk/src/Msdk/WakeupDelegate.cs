/*
 * Wakeup callback; the wakeup data arrives as a WakeupRet.
 */
namespace Msdk
{
	#region wakeUp回调
	public delegate void WakeupDelegate(WakeupRet ret);
	#endregion
}
